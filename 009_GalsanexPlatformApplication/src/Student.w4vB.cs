using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Student
    {
        public partial class App
        {
            /// <summary>
            /// One row per active condition of each student enrolled by the term and program
            /// choices, limited to the given conditions that are not marked ExcludeCondition (all when none are given) and to the
            /// birthday range (dates of birth are text, compared once read).
            /// </summary>
            public static PagedResult<Full> GetStudentsWithConditions(Guid? TermID, Guid? SuperTermID, Guid? ProgramID, string ChooseTermType, Guid? ProgramGroupID, Guid? StartProgramID, Guid? EndProgramID, string ChooseProgramType, string BirthdayBefore, string BirthdayAfter, List<HealthCondition.Full> HealthConditions, QueryModifier modifier)
            {
                var conditionIDs = HealthConditions == null || HealthConditions.Count == 0 ? null : HealthConditions.Where(x => !x.ExcludeCondition).Select(x => x.HealthConditionID).ToList();
                var severities = new HealthConditionSeverityPickList().GetItems();
                using (var ctx = NewDataContext)
                {
                    var personIDs = EnrolledPersonIDs(ctx, TermID, SuperTermID, ProgramID, ChooseTermType, ProgramGroupID, StartProgramID, EndProgramID, ChooseProgramType);
                    var rows = (from s in ctx.tw_Students
                                join p in ctx.tw_Persons on s.PersonID equals p.PersonID
                                join hi in ctx.tw_HealthInfos on s.PersonID equals hi.PersonID
                                join j in ctx.tw_HealthConditionJoinHealthInfos on hi.HealthInfoID equals j.HealthInfoID
                                join c in ctx.tw_HealthConditions on j.HealthConditionID equals c.HealthConditionID
                                where personIDs.Contains(s.PersonID) && j.Active && (conditionIDs == null || conditionIDs.Contains(c.HealthConditionID))
                                select new Full
                                {
                                    StudentID = s.StudentID,
                                    PersonID = s.PersonID,
                                    Firstname = p.Firstname,
                                    Lastname = p.Lastname,
                                    SearchName = s.SearchName,
                                    DateOfBirth = p.DateOfBirth,
                                    HealthInfoID = hi.HealthInfoID,
                                    HealthConditionJoinHealthInfoID = j.HealthConditionJoinHealthInfoID,
                                    HealthConditionID = c.HealthConditionID,
                                    HealthConditionTitle = c.Title,
                                    HealthConditionType = c.Type,
                                    HealthConditionDescription = c.Description,
                                    HealthConditionSeverity = j.Severity,
                                    HealthConditionSymptoms = j.Symptoms,
                                    HealthConditionTreatment = j.Treatment,
                                    HealthConditionVerified = j.Verified,
                                    HealthConditionNotes = j.Notes,
                                    HealthConditionContactPhysician = j.ContactPhysician,
                                    HealthConditionContactGuardian = j.ContactGuardian,
                                    HealthConditionActive = j.Active
                                }).ToList();
                    // Severity is shown by the pick list's text for its value.
                    foreach (var row in rows)
                        row.HealthConditionSeverityDisplay = severities.Where(x => x.Value == row.HealthConditionSeverity.ToString()).Select(x => x.Text).FirstOrDefault();
                    return InBirthdayRange(rows, BirthdayBefore, BirthdayAfter).AsQueryable().Apply(ctx, modifier, f => f);
                }
            }
            /// <summary>
            /// The persons of the students whose enrollments match the term and program choices,
            /// narrowed by program or program group as EnrollmentDeepSearch does.
            /// </summary>
            static IQueryable<Guid> EnrolledPersonIDs(PlatformDataContext ctx, Guid? TermID, Guid? SuperTermID, Guid? ProgramID, string ChooseTermType, Guid? ProgramGroupID, Guid? StartProgramID, Guid? EndProgramID, string ChooseProgramType)
            {
                var shape = new EnrollmentQueryParameterShape { TermID = TermID, SuperTermID = SuperTermID, ProgramID = ProgramID, ChooseTermType = ChooseTermType, ProgramGroupID = ProgramGroupID, StartProgramID = StartProgramID, EndProgramID = EndProgramID, ChooseProgramType = ChooseProgramType };
                var enrollmentIDs = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, shape, false);
                var enrollments = ctx.tw_Enrollments.Where(e => enrollmentIDs.Contains(e.EnrollmentID));
                if (ChooseProgramType == "By Program" && ProgramID.HasValue) enrollments = enrollments.Where(x => x.tw_TermJoinProgram.ProgramID == ProgramID);
                else if (ChooseProgramType == "By Program Group" && ProgramGroupID.HasValue) enrollments = enrollments.Where(x => ctx.GetTable<tw_ProgramGroupJoinProgram>().Where(pg => pg.ProgramGroupID == ProgramGroupID).Select(pg => pg.ProgramID).Contains(x.tw_TermJoinProgram.ProgramID));
                return enrollments.Select(e => e.tw_Admission.tw_Student.PersonID);
            }

            /// <summary>
            /// Keeps rows born before BirthdayBefore and after BirthdayAfter; an empty bound is no
            /// bound, and a row whose date of birth does not read as a date is dropped by a bound.
            /// </summary>
            static List<Full> InBirthdayRange(List<Full> rows, string BirthdayBefore, string BirthdayAfter)
            {
                var before = BirthdayBefore.ToDateTimeNullable();
                var after = BirthdayAfter.ToDateTimeNullable();
                if (before == null && after == null)
                    return rows;
                return rows.Where(x =>
                {
                    DateTime dob;
                    if (!DateTime.TryParse(x.DateOfBirth, out dob)) return false;
                    return (before == null || dob < before) && (after == null || dob > after);
                }).ToList();
            }
        }
    }
}
