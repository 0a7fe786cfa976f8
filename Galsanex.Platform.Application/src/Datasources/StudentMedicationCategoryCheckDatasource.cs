/*
 * Builds rows for a medication check report from students matched by term, program, birthday and
 * medication category filters. GetRawData reads the filter values from the parameter dictionary
 * and passes them, with the query modifiers, to Student.App.GetStudentsWithMedicationCategories.
 * It keeps only entries whose join ID appears in the selected list and copies their fields into
 * new rows. The remaining overrides supply the fixed ID, HealthInfoView as the view, the title, a
 * default sort and HealthInfoID as the metadata parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class StudentMedicationCategoryCheckDatasource : GalsanexDatasourceBase<HealthInfo, StudentMedicationCategoryCheckDatasource, StudentMedicationCategoryCheckDatasource>
    {
        /// <summary>
        /// Returns an empty list unless selected has at least one entry, because rows are built
        /// only from entries whose HealthMedicationCategoryJoinHealthInfoID appears in selected.
        /// </summary>
        public override List<StudentMedicationCategoryCheckDatasource> GetRawData(ParameterDictionary parameters, QueryModifier modifiers, List<Guid> selected)
        {
            // When a key is missing, GetValueOr falls back to null, so unset filters reach the
            // lookup as null. Keys are matched exactly as written, including "BrithdayAfter".
            var students = Student.App.GetStudentsWithMedicationCategories(
                parameters.GetValueOr<Guid?>("TermID", null), 
                parameters.GetValueOr<Guid?>("SuperTermID", null), 
                parameters.GetValueOr<Guid?>("ProgramID", null), 
                parameters.GetValueOr<string>("ChooseTermType", null), 
                parameters.GetValueOr<Guid?>("ProgramGroupID", null), 
                parameters.GetValueOr<Guid?>("StartProgramID", null), 
                parameters.GetValueOr<Guid?>("EndProgramID", null), 
                parameters.GetValueOr<string>("ChooseProgramType", null), 
                parameters.GetValueOr<string>("BirthdayBefore", null), 
                parameters.GetValueOr<string>("BrithdayAfter", null), 
                parameters.GetValueOr<List<HealthMedicationCategory.Full>>("MedicationCategories", null), 
                modifiers);
            // Starts empty, so a null or empty selection yields no rows rather than every entry
            // the lookup returned.
            var selectedStudents = new List<Student.Full>();

            if (selected != null && selected.Count > 0)
            {
                // Matching uses the join ID, not HealthInfoID. For example, if selected holds two
                // IDs, every returned entry whose join ID equals either one is kept, in the order
                // the lookup returned them.
                selectedStudents = students.Where(x=>selected.Contains(x.HealthMedicationCategoryJoinHealthInfoID)).ToList();
            }

            var result = new List<StudentMedicationCategoryCheckDatasource>();
            foreach (var study in selectedStudents)
            {
                // Each kept entry becomes one row. Name fields come from the ForExport variants,
                // the enrollment columns from the current program, academic year and term titles,
                // and the medication columns from the matching HealthMedicationCategory fields.
                var item = new StudentMedicationCategoryCheckDatasource
                {
                    DateofBirth = study.DateOfBirth,
                    Firstname = study.FirstNameForExport,
                    GovernmentIdentification = study.GovernmentIdentification,
                    LastName = study.LastNameForExport,
                    MiddleName = study.MiddleName,
                    NickName = study.NickName,
                    StudentIdentification = study.StudentIdentification,
                    HealthInfoID = study.HealthInfoID,
                    Title = study.HealthMedicationCategoryTitle,
                    Description = study.HealthMedicationCategoryDescription,
                    MedicationName = study.HealthMedicationCategoryMedicationName,
                    Type = study.HealthMedicationCategoryType,
                    Verified = study.HealthMedicationCategoryVerified,
                    Instructions = study.HealthMedicationCategoryInstructions,
                    Frequency = study.HealthMedicationCategoryFrequency,
                    Warnings = study.HealthMedicationCategoryWarnings,
                    SideEffects = study.HealthMedicationCategorySideEffects,
                    PrescribedDate = study.HealthMedicationCategoryPrescribedDate,
                    ExpirationDate = study.HealthMedicationCategoryExpirationDate,
                    Refridgerate = study.HealthMedicationCategoryRefridgerate,
                    Active = study.HealthMedicationCategoryActive,
                    CurrentEnrollmentProgram = study.CurrentProgramTitle,
                    CurrentEnrollmentAcademicYear = study.CurrentSuperTermTitle,
                    CurrentEnrollmentTerm = study.CurrentTermJoinProgramTitle
                };
                result.Add(item);
            }
            return result;
        }
        public override Guid DatasourceID()
        {
            return new Guid("4E390E19-8638-4CB9-BD6F-7C7E6FB3628E");
        }

        public override Type ViewName()
        {
            return typeof(HealthInfoView);
        }

        public override string DatasourceTitle()
        {
            return "Student Medication Check";
        }

        public override SortBy SortIfNone()
        {
            return new SortBy
            {
                PropertyName = "Lastname"
            };
        }
        public override string MetaDataParentPropertyName()
        {
            // Names the nullable HealthInfoID property, whereas the student guardian and basic
            // student datasources name StudentID.
            return "HealthInfoID";
        }

        public Guid? HealthInfoID { get; set; }
        public string Firstname { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        public string DateofBirth { get; set; }
        public string StudentIdentification { get; set; }
        public string GovernmentIdentification { get; set; }
        public string CurrentEnrollmentProgram { get; set; }
        public string CurrentEnrollmentAcademicYear { get; set; }
        public string CurrentEnrollmentTerm { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string MedicationName { get; set; }
        public string Form { get; set; }
        public string Verified { get; set; }
        public string Instructions { get; set; }
        public string Frequency { get; set; }
        public string Warnings { get; set; }
        public string SideEffects { get; set; }
        public string PrescribedDate { get; set; }
        public string ExpirationDate { get; set; }
        /// <summary>
        /// Refridgerate and Active are non-nullable bools, so every row holds true or false for
        /// them.
        /// </summary>
        public bool Refridgerate { get; set; }
        public bool Active { get; set; }
    }
}
