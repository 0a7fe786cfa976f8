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
            /// Enrolls the qualifying students of the selected programs of ExistingTermID into EnrollInTermID:
            /// each in the program the action gives (ReenrollmentActionsPickList: the same program, its
            /// Upgrade Program, or the program whose Upgrade Program it is) where the new term offers it,
            /// with the credit type of the enrollment it comes from and the enrollment date given; a
            /// student who does not qualify (see NotQualifiedFor) is left as is. Contracts, leads and
            /// signatories are not made here.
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
                        if (NotQualifiedFor(ctx, e, EnrollInTermID) != null)
                            continue;
                        // New sets today's date, so the date given is set after it.
                        var enrollment = New(new ParameterDictionary()
                            .AddTo("AdmissionID", e.AdmissionID)
                            .AddTo("TermJoinProgramID", tjp.TermJoinProgramID)
                            .AddTo("CreditTypeID", e.CreditTypeID)
                            .AddTo("SchoolDistrictID", e.SchoolDistrictID));
                        enrollment.EnrollmentDate = (EnrollmentDate ?? DateTime.Now).ToProperString();
                        results += Update(enrollment);
                    }
                }
                return results;
            }

            /// <summary>
            /// Why the student of an enrollment does not qualify for re-enrollment into EnrollInTermID, as
            /// "name (reason)": the admission is currently left (its status), or the student is already
            /// enrolled in that term; null when the student qualifies.
            /// </summary>
            internal static string NotQualifiedFor(PlatformDataContext ctx, tw_Enrollment e, Guid EnrollInTermID)
            {
                var admission = Admission.App.GetFull(e.AdmissionID);
                if (admission.CurrentlyLeft)
                    return admission.StudentTitle + " (" + admission.MatriculationStatusTitle + ")";
                if (ctx.tw_Enrollments.Any(x => x.AdmissionID == e.AdmissionID && x.tw_TermJoinProgram.TermID == EnrollInTermID))
                    return admission.StudentTitle + " (already enrolled)";
                return null;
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
            /// the action: the same program, its Upgrade Program (promote), or the program whose Upgrade
            /// Program it is (demote), where the new term offers it.
            /// </summary>
            internal static Dictionary<Guid, Guid> ReenrollmentTargets(PlatformDataContext ctx, Guid ExistingTermID, Guid EnrollInTermID, string ProgramAction)
            {
                var offered = ctx.tw_TermJoinPrograms.Where(t => t.TermID == EnrollInTermID).Select(t => t.ProgramID).ToList();
                var targets = new Dictionary<Guid, Guid>();
                foreach (var program in ctx.tw_TermJoinPrograms.Where(t => t.TermID == ExistingTermID).Select(t => t.ProgramID).Distinct().ToList())
                {
                    var target = ProgramAction == ReenrollmentActionsPickList.Upgrade ? ctx.tw_Programs.Where(p => p.ProgramID == program).Select(p => p.UpgradeProgramID).FirstOrDefault()
                        : ProgramAction == ReenrollmentActionsPickList.Downgrade ? ctx.tw_Programs.Where(p => p.UpgradeProgramID == program).Select(p => (Guid?)p.ProgramID).FirstOrDefault()
                        : program;
                    if (target.HasValue && offered.Contains(target.Value))
                        targets[program] = target.Value;
                }
                return targets;
            }

            /// <summary>
            /// The programs of ExistingTermID whose students can go on to EnrollInTermID by the action, each
            /// with its students in ExistingTermID (AllStudentsCount), those who qualify (ReenrollmentCount)
            /// and those who do not (NotQualified), the program they go into (UpgradeProgramTitle) and its
            /// Upgrade and Downgrade Programs.
            /// </summary>
            public static List<Program.Full> ExistInBothTermsForReenrollment(Guid ExistingTermID, Guid EnrollInTermID, string ProgramAction)
            {
                using (var ctx = NewDataContext)
                {
                    var targets = ReenrollmentTargets(ctx, ExistingTermID, EnrollInTermID, ProgramAction);
                    var sources = targets.Keys.ToList();
                    var programs = search_query(ctx, null).Where(p => sources.Contains(p.ProgramID)).ToList();
                    foreach (var program in programs)
                    {
                        var enrollments = ctx.tw_Enrollments.Where(e => e.tw_TermJoinProgram.TermID == ExistingTermID && e.tw_TermJoinProgram.ProgramID == program.ProgramID).ToList();
                        var notQualified = enrollments.Select(e => Enrollment.App.NotQualifiedFor(ctx, e, EnrollInTermID)).Where(n => n != null).ToList();
                        program.AllStudentsCount = enrollments.Count;
                        program.ReenrollmentCount = enrollments.Count - notQualified.Count;
                        program.NotQualified = String.Join(", ", notQualified);
                        program.UpgradeProgram = program.UpgradeProgramID.HasValue ? Get(program.UpgradeProgramID.Value) : null;
                        var downgrade = ctx.tw_Programs.Where(p => p.UpgradeProgramID == program.ProgramID).Select(p => (Guid?)p.ProgramID).FirstOrDefault();
                        program.DowngradeProgram = downgrade.HasValue ? Get(downgrade.Value) : null;
                        program.UpgradeProgramTitle = ctx.tw_Programs.Where(p => p.ProgramID == targets[program.ProgramID]).Select(p => p.Title).FirstOrDefault();
                    }
                    return programs;
                }
            }
        }
    }
}
