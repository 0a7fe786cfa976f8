using System;
using System.Data.SqlClient;



using Galsanex.Platform.Application.Data;

using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByLastnameAndFamilyQuery : GalsanexReportDatasourceBase<ByLastnameAndFamilyQuery.Parameters, ByLastnameAndFamilyObjects.MainGroup>
    {
        public class Parameters
        {
            public Guid? SuperTermID { get; set; }
            public Guid? TermID { get; set; }
            public string RunOnDate { get; set; }
            public string ChooseProgramType { get; set; }
            public string ChooseTermType { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            public string ReportTitle { get; set; }
            public bool? ShowAttritionStudents { get; set; }
            public bool StudentswhoCompletedAcademicYearandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTermOrAcademicYear { get; set; }
            public bool StudentleftafterCompletingAcademicSchoolYearDidntGraduate { get; set; }
            public bool Inmiddleofaterm { get; set; }
            public bool Attheendofatermbutnotinnextterminacademic { get; set; }
            public bool StudentswhoCompletedTermandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTerm { get; set; }
            public bool StudentleftaftercompletingTermDidntGraduate { get; set; }
            public bool InmiddleoftheTerm { get; set; }
            public bool ExceptionNumber2 { get; set; }
        }

        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var result = ValidationResultCollection.Success;

            // A null or empty term type falls back to "By Term" and is written back onto the
            // parameters, so later steps see the default and a term becomes required.
            if (string.IsNullOrEmpty(Parameters.ChooseTermType))
                Parameters.ChooseTermType = "By Term";            

            // The match is exact and case-sensitive. Any other value, including unexpected text,
            // takes the school-year branch.
            if (Parameters.ChooseTermType == "By Term")
            {
                if (!Parameters.TermID.HasValue)
                    result.AddResult("TermID", "Please select a term!");
            }
            else
            {
                // Only the ID chosen by the term type is checked. The other one may be null
                // without an error.
                if (!Parameters.SuperTermID.HasValue)
                    result.AddResult("SuperTermID", "Please select a school year!");
            }
             
            return result;
        }

        string MakeStudentDisplay(ByLastnameAndFamilyObjects.Student student)
        {
            // For example, Firstname "Ann" and Program "K" give "Ann (K)". A null part is shown as
            // empty text, as in "Ann ()".
            return $"{student.Firstname} ({student.Program})";
        }
    }
}
