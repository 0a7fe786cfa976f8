using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Student
    {
        public partial class App : GalsanexCrudApplicationLogic<Student, tw_Student, Full, Guid, App>
        {
            /// <summary>
            /// One row per medication entry on the health info of each student enrolled in the
            /// chosen terms and programs (Enrollment.App.CreateSuperTermAndTermLogicForEnrollments),
            /// born before BirthdayBefore and after BirthdayAfter when given; categories marked
            /// ExcludeCategory are left out. The enrollment fields are the student's latest one
            /// among those chosen.
            /// </summary>
            public static PagedResult<Full> GetStudentsWithMedicationCategories(Guid? TermID, Guid? SuperTermID, Guid? ProgramID, string ChooseTermType, Guid? ProgramGroupID, Guid? StartProgramID, Guid? EndProgramID, string ChooseProgramType, string BirthdayBefore, string BirthdayAfter, List<HealthMedicationCategory.Full> MedicationCategories, QueryModifier modifier)
            {
                var excluded = MedicationCategories == null ? new List<Guid>() : MedicationCategories.Where(x => x.ExcludeCategory).Select(x => x.HealthMedicationCategoryID).ToList();
                var before = BirthdayBefore.ToDateTimeNullable();
                var after = BirthdayAfter.ToDateTimeNullable();
                var before_str = before.ToProperString();
                var after_str = after.ToProperString();
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, ChooseTermType, TermID, SuperTermID, null, ChooseProgramType, ProgramID, ProgramGroupID, StartProgramID, EndProgramID,
                        true, true, true, false, false, true, true, true, false, false);
                    var enrollments = ctx.tw_Enrollments.Where(e => enrollment_ids.Contains(e.EnrollmentID));

                    var q = from s in ctx.tw_Students
                            where enrollments.Any(e => e.tw_Admission.StudentID == s.StudentID)
                            join p in ctx.tw_Persons on s.PersonID equals p.PersonID
                            join hi in ctx.tw_HealthInfos on p.PersonID equals hi.PersonID
                            join m in ctx.tw_HealthMedicationCategoryJoinHealthInfos on hi.HealthInfoID equals m.HealthInfoID
                            join c in ctx.tw_HealthMedicationCategories on m.HealthMedicationCategoryID equals c.HealthMedicationCategoryID
                            where !excluded.Contains(m.HealthMedicationCategoryID)
                            where before == null || p.DateOfBirth.CompareTo(before_str) < 0
                            where after == null || p.DateOfBirth.CompareTo(after_str) > 0
                            let latest = enrollments.Where(e => e.tw_Admission.StudentID == s.StudentID).OrderByDescending(e => e.tw_TermJoinProgram.tw_Term.BeginDate).FirstOrDefault()
                            select new Full(s)
                            {
                                DateOfBirth = p.DateOfBirth,
                                FirstNameForExport = p.Firstname,
                                LastNameForExport = p.Lastname,
                                MiddleName = p.MiddleName,
                                NickName = p.Nickname,
                                HealthInfoID = hi.HealthInfoID,
                                HealthMedicationCategoryJoinHealthInfoID = m.HealthMedicationCategoryJoinHealthInfoID,
                                HealthMedicationCategoryID = m.HealthMedicationCategoryID,
                                HealthMedicationCategoryTitle = c.Title,
                                HealthMedicationCategoryDescription = c.Description,
                                HealthMedicationCategoryMedicationName = m.MedicationName,
                                HealthMedicationCategoryType = m.Type,
                                HealthMedicationCategoryForm = m.Form,
                                HealthMedicationCategoryVerified = m.Verified,
                                HealthMedicationCategoryInstructions = m.Instructions,
                                HealthMedicationCategoryFrequency = m.Frequency,
                                HealthMedicationCategoryWarnings = m.Warnings,
                                HealthMedicationCategorySideEffects = m.SideEffects,
                                HealthMedicationCategoryPrescribedDate = m.PrescribedDate,
                                HealthMedicationCategoryExpirationDate = m.ExpirationDate,
                                HealthMedicationCategoryRefridgerate = m.Refridgerate,
                                HealthMedicationCategoryActive = m.Active,
                                CurrentProgramTitle = latest.tw_TermJoinProgram.tw_Program.Title,
                                CurrentTermJoinProgramTitle = latest.tw_TermJoinProgram.tw_Term.Title,
                                CurrentSuperTermTitle = ctx.tw_SuperTerms.Where(st => st.SuperTermID == latest.tw_TermJoinProgram.tw_Term.SuperTermID).Select(st => st.Title).FirstOrDefault()
                            };
                    return q.Apply(ctx, modifier);
                }
            }
        }
    }
}
