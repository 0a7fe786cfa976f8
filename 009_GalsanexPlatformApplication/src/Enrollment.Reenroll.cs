using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Enrollment
    {
        public partial class App
        {
            /// <summary>
            /// Enrolls the students of the selected programs of ExistingTermID into EnrollInTermID: each
            /// in the program the action gives (ReenrollmentActionsPickList: the same, the next or the
            /// previous by the programs' order) where the new term offers it, with the credit type of the
            /// enrollment it comes from and the enrollment date given; a student already enrolled there
            /// is left as is. Contracts, leads and signatories are not made here.
            /// </summary>
            public static ValidationResultCollection Reenroll(Guid ExistingTermID, Guid EnrollInTermID, string ProgramAction, List<Guid> SelectedPrograms, DateTime? EnrollmentDate,
                bool CreateContracts, bool LeadsAlso, string BulkAddRequiredSignatoriesChoice)
            {
                var results = ValidationResultCollection.Success;
                List<tw_Enrollment> from;
                Dictionary<Guid, Guid> targets;
                using (var ctx = NewDataContext)
                {
                    targets = Program.App.ReenrollmentTargets(ctx, ExistingTermID, EnrollInTermID, ProgramAction);
                    from = ctx.tw_Enrollments.Where(e => e.tw_TermJoinProgram.TermID == ExistingTermID && SelectedPrograms.Contains(e.tw_TermJoinProgram.ProgramID)).ToList();
                    foreach (var e in from)
                    {
                        Guid target;
                        if (!targets.TryGetValue(ctx.tw_TermJoinPrograms.First(t => t.TermJoinProgramID == e.TermJoinProgramID).ProgramID, out target))
                            continue;
                        var tjp = ctx.tw_TermJoinPrograms.First(t => t.TermID == EnrollInTermID && t.ProgramID == target);
                        if (ctx.tw_Enrollments.Any(x => x.AdmissionID == e.AdmissionID && x.TermJoinProgramID == tjp.TermJoinProgramID))
                            continue;
                        results += Update(New(new ParameterDictionary()
                            .AddTo("AdmissionID", e.AdmissionID)
                            .AddTo("TermJoinProgramID", tjp.TermJoinProgramID)
                            .AddTo("CreditTypeID", e.CreditTypeID)
                            .AddTo("SchoolDistrictID", e.SchoolDistrictID)
                            .AddTo("EnrollmentDate", (EnrollmentDate ?? DateTime.Now).ToProperString())));
                    }
                }
                return results;
            }

            /// <summary>
            /// The assessment periods of the enrollment's courses, one per period by due date, each with the
            /// period's assessment rows of the enrollment's registrations in QuickAssessments.
            /// </summary>
            public static List<CourseJoinAssessmentPeriod.Full> GetQuickAssessmentsFor(Guid EnrollmentID)
            {
                using (var db = NewDataContext)
                {
                    var courses = db.tw_Registrations.Where(r => r.EnrollmentID == EnrollmentID).Select(r => r.CourseID);
                    var periods = CourseJoinAssessmentPeriod.App.search_query(db).Where(p => courses.Contains(p.CourseID)).ToList()
                        .GroupBy(p => p.AssessmentPeriodID).Select(g => g.First()).OrderBy(p => p.AssessmentPeriodDue).ToList();
                    foreach (var period in periods)
                    {
                        var ids = (from r in db.tw_RegistrationJoinAssessmentPeriods
                                   join reg in db.tw_Registrations on r.RegistrationID equals reg.RegistrationID
                                   where reg.EnrollmentID == EnrollmentID && r.AssessmentPeriodID == period.AssessmentPeriodID
                                   select r.RegistrationJoinAssessmentPeriodID).ToList();
                        period.QuickAssessments = RegistrationJoinAssessmentPeriod.App.search_query(db).Where(x => ids.Contains(x.RegistrationJoinAssessmentPeriodID)).ToList();
                    }
                    return periods;
                }
            }
        }
    }

    public partial class Program
    {
        public partial class App
        {
            /// <summary>
            /// For each program of ExistingTermID, the program its students go on to in EnrollInTermID by
            /// the action (the same, the next or the previous by order), where the new term offers it.
            /// </summary>
            internal static Dictionary<Guid, Guid> ReenrollmentTargets(PlatformDataContext ctx, Guid ExistingTermID, Guid EnrollInTermID, string ProgramAction)
            {
                var ordered = ctx.tw_Programs.OrderBy(p => p.Order).Select(p => p.ProgramID).ToList();
                var offered = ctx.tw_TermJoinPrograms.Where(t => t.TermID == EnrollInTermID).Select(t => t.ProgramID).ToList();
                var step = ProgramAction == ReenrollmentActionsPickList.Upgrade ? 1 : ProgramAction == ReenrollmentActionsPickList.Downgrade ? -1 : 0;
                var targets = new Dictionary<Guid, Guid>();
                foreach (var program in ctx.tw_TermJoinPrograms.Where(t => t.TermID == ExistingTermID).Select(t => t.ProgramID).Distinct().ToList())
                {
                    var at = ordered.IndexOf(program) + step;
                    if (at >= 0 && at < ordered.Count && offered.Contains(ordered[at]))
                        targets[program] = ordered[at];
                }
                return targets;
            }

            /// <summary>The programs of ExistingTermID whose students can go on to EnrollInTermID by the action.</summary>
            public static List<Program.Full> ExistInBothTermsForReenrollment(Guid ExistingTermID, Guid EnrollInTermID, string ProgramAction)
            {
                using (var ctx = NewDataContext)
                {
                    var sources = ReenrollmentTargets(ctx, ExistingTermID, EnrollInTermID, ProgramAction).Keys.ToList();
                    return search_query(ctx, null).Where(p => sources.Contains(p.ProgramID)).ToList();
                }
            }
        }
    }
}
