/*
 * Builds two health reports over students enrolled in a chosen set of terms and programs,
 * optionally narrowed by birth date. Both methods get enrollment ids from
 * Enrollment.App.CreateSuperTermAndTermLogicForEnrollments and keep only students with at least
 * one of those enrollments. They take the current program, term and super term titles from the
 * latest such enrollment by term begin date. The medication report is a single deferred database
 * query. The vaccination report loads students and doses into memory and builds one row for each
 * student and vaccine there. Both pass the result to Apply with the caller's QueryModifier while
 * the data context is still open.
 */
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
                // A null list excludes nothing. Only entries flagged ExcludeCategory feed the NOT
                // IN filter below, so listing a category without the flag does not limit the
                // results to it.
                var excluded = MedicationCategories == null ? new List<Guid>() : MedicationCategories.Where(x => x.ExcludeCategory).Select(x => x.HealthMedicationCategoryID).ToList();
                // A null result turns off the matching birthday filter in the query.
                var before = BirthdayBefore.ToDateTimeNullable();
                var after = BirthdayAfter.ToDateTimeNullable();
                // The bounds become strings again because DateOfBirth is a string column, which
                // quick add also fills with ToProperString. Both comparisons are strict, so a
                // birth date equal to a bound is left out.
                var before_str = before.ToProperString();
                var after_str = after.ToProperString();
                // The query stays deferred until Apply, so Apply must run before this context is
                // disposed.
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // The ten boolean flags are passed exactly as the vaccination report passes
                    // them. The result is only read through Contains.
                    var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, ChooseTermType, TermID, SuperTermID, null, ChooseProgramType, ProgramID, ProgramGroupID, StartProgramID, EndProgramID,
                        true, true, true, false, false, true, true, true, false, false);
                    // This is still a deferred query. It is composed into both the Any filter and
                    // the latest subquery rather than run on its own.
                    var enrollments = ctx.tw_Enrollments.Where(e => enrollment_ids.Contains(e.EnrollmentID));

                    // These are inner joins, so a student without a person, a health info or at
                    // least one medication join row yields no rows. A person with two health infos
                    // yields rows under each of them.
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
                                // The where clause guarantees at least one chosen enrollment, so
                                // latest has a value. The super term title comes from a separate
                                // lookup by id and is null when no super term matches.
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
                    // The query is still unexecuted, so the modifier's paging and sorting run in
                    // the database.
                    return q.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// One row per student and vaccine for the students enrolled in the chosen terms and
            /// programs, born before BirthdayBefore and after BirthdayAfter when given, and every
            /// vaccine of HealthVaccinations not marked ExcludeVaccination (all vaccines when none
            /// are given), with the student's doses of it. A vaccine's own filters keep only rows
            /// whose required doses are all given or not (DoseCompletionStatus "true"/"false"),
            /// whose doses are all verified or not (DosesVerified "true"/"false") and whose latest
            /// dose expires before LatestDoseExpirationBefore.
            /// </summary>
            public static PagedResult<Full> GetStudentsWithVaccinations(Guid? TermID, Guid? SuperTermID, Guid? ProgramID, string ChooseTermType, Guid? ProgramGroupID, Guid? StartProgramID, Guid? EndProgramID, string ChooseProgramType, string BirthdayBefore, string BirthdayAfter, List<HealthVaccination.Full> HealthVaccinations, QueryModifier modifier)
            {
                // These bounds and their string forms work exactly as in the medication report.
                var before = BirthdayBefore.ToDateTimeNullable();
                var after = BirthdayAfter.ToDateTimeNullable();
                var before_str = before.ToProperString();
                var after_str = after.ToProperString();
                // The student rows and doses are materialised inside this using block, and Apply
                // also runs inside it.
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // A null list means every vaccine from search_query. An empty list, or one
                    // where every entry is excluded, leaves no vaccines, so no rows come back.
                    var vaccinations = HealthVaccinations != null ? HealthVaccinations.Where(x => !x.ExcludeVaccination).ToList() : HealthVaccination.App.search_query(ctx).ToList();
                    // The flags match those of the medication report, so both reports cover the
                    // same enrollments.
                    var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, ChooseTermType, TermID, SuperTermID, null, ChooseProgramType, ProgramID, ProgramGroupID, StartProgramID, EndProgramID,
                        true, true, true, false, false, true, true, true, false, false);
                    var enrollments = ctx.tw_Enrollments.Where(e => enrollment_ids.Contains(e.EnrollmentID));

                    // ToList runs the query now. It returns one entry per student with a person,
                    // whether or not the student has any health info.
                    var students = (from s in ctx.tw_Students
                                    where enrollments.Any(e => e.tw_Admission.StudentID == s.StudentID)
                                    join p in ctx.tw_Persons on s.PersonID equals p.PersonID
                                    where before == null || p.DateOfBirth.CompareTo(before_str) < 0
                                    where after == null || p.DateOfBirth.CompareTo(after_str) > 0
                                    let latest = enrollments.Where(e => e.tw_Admission.StudentID == s.StudentID).OrderByDescending(e => e.tw_TermJoinProgram.tw_Term.BeginDate).FirstOrDefault()
                                    select new
                                    {
                                        // Only the first health info of the person is used. When
                                        // there is none, HealthInfoID is null and the student
                                        // still gets a row for each vaccine, with no doses.
                                        s,
                                        p,
                                        HealthInfoID = ctx.tw_HealthInfos.Where(hi => hi.PersonID == p.PersonID).Select(hi => (Guid?)hi.HealthInfoID).FirstOrDefault(),
                                        Program = latest.tw_TermJoinProgram.tw_Program.Title,
                                        Term = latest.tw_TermJoinProgram.tw_Term.Title,
                                        SuperTerm = ctx.tw_SuperTerms.Where(st => st.SuperTermID == latest.tw_TermJoinProgram.tw_Term.SuperTermID).Select(st => st.Title).FirstOrDefault()
                                    }).ToList();
                    // Null ids are dropped so that the Contains list holds only real values.
                    var healthInfoIDs = students.Where(x => x.HealthInfoID != null).Select(x => x.HealthInfoID.Value).ToList();
                    // All doses are fetched in a single query and then split per student and
                    // vaccine in memory, rather than querying once per pair.
                    var allDoses = HealthVaccinationJoinHealthInfo.App.search_query(ctx).Where(d => healthInfoIDs.Contains(d.HealthInfoID)).ToList();

                    var rows = new List<Full>();
                    // The loops make one candidate row per pair. For example, 30 students and 4
                    // vaccines give up to 120 rows before the filters.
                    foreach (var student in students)
                    {
                        foreach (var vaccination in vaccinations)
                        {
                            // Sorting by DoseInt and then by VaccinatedDate makes the last element
                            // the highest-numbered dose. A null HealthInfoID matches no dose.
                            var doses = allDoses.Where(d => d.HealthInfoID == student.HealthInfoID && d.HealthVaccinationID == vaccination.HealthVaccinationID).OrderBy(d => d.DoseInt).ThenBy(d => d.VaccinatedDate).ToList();
                            // This is null when the student has no doses of this vaccine.
                            var last = doses.LastOrDefault();
                            // With 2 doses and RequiredDoses 3, DoseInfo reads "2 of 3" and
                            // Completed is false. With no doses and RequiredDoses 0, Completed is
                            // true. AllVerified is false when there are no doses.
                            var row = new Full(student.s)
                            {
                                DateOfBirth = student.p.DateOfBirth,
                                FirstNameForExport = student.p.Firstname,
                                LastNameForExport = student.p.Lastname,
                                MiddleName = student.p.MiddleName,
                                NickName = student.p.Nickname,
                                HealthInfoID = student.HealthInfoID,
                                VaccineTitle = vaccination.Title,
                                IsRequired = vaccination.IsRequired,
                                Doses = doses,
                                DoseInfo = string.Format("{0} of {1}", doses.Count, vaccination.RequiredDoses),
                                Completed = doses.Count >= vaccination.RequiredDoses,
                                AllVerified = doses.Count > 0 && doses.All(d => !string.IsNullOrEmpty(d.Verified)),
                                VaccinatedDate = last != null ? last.VaccinatedDate : null,
                                ExpirationDate = last != null ? last.ExpirationDate : null,
                                CurrentProgramTitle = student.Program,
                                CurrentTermJoinProgramTitle = student.Term,
                                CurrentSuperTermTitle = student.SuperTerm
                            };
                            // AllVerified requires at least one dose, so last is non-null whenever
                            // it is read here.
                            row.Verified = row.AllVerified ? last.Verified : null;
                            // The filters come from each vaccine's own settings. Any status other
                            // than the four compared values keeps the row.
                            if (vaccination.DoseCompletionStatus == HealthVaccinationDoseStatusPickList.COMPLETE && !row.Completed) continue;
                            if (vaccination.DoseCompletionStatus == HealthVaccinationDoseStatusPickList.INCOMPLETE && row.Completed) continue;
                            if (vaccination.DosesVerified == HealthVaccinationVerificationStatusPickList.YES && !row.AllVerified) continue;
                            if (vaccination.DosesVerified == HealthVaccinationVerificationStatusPickList.NO && row.AllVerified) continue;
                            // A null bound keeps every row.
                            var expiresBefore = vaccination.LatestDoseExpirationBefore.ToDateTimeNullable();
                            // When the bound is set and the last dose has no expiration date, the
                            // lifted comparison gives false, so the row is skipped. For example,
                            // with a bound of 2024-06-01, an expiration of 2024-05-01 is kept and
                            // an expiration of 2024-07-01 is skipped.
                            if (expiresBefore != null && !(row.ExpirationDate.ToDateTimeNullable() < expiresBefore)) continue;
                            rows.Add(row);
                        }
                    }
                    // The rows are already in memory, so Apply pages and sorts them in memory
                    // rather than in the database.
                    return rows.AsQueryable().Apply(ctx, modifier);
                }
            }
        }
    }
}
