using System.Data.Linq;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Excel;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.MailChimp.Lib;
using Galsanex.Platform.Application.Data;
using System.Drawing;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

/*this is a dynamicly accessible 
 class which is used by a reporting method to provide 
 data to DevExpress reports
 Note: all datasources must inherit from GalsanexReportDatasourceBase.
*/
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.BasicCertificate
{
    /// <summary>
    /// This is the row type for certificate reports. Every property is a flat value that report
    /// controls bind to by name.
    /// </summary>
    public class CertificateItem
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public int ProgramOrder { get; set; } //this is used when sorting which certificate shows up as primary
        public string DateOfBirth { get; set; }
        public Bitmap Picture { get; set; }
        /// <summary>
        /// Binary is the LINQ to SQL wrapper for a database byte column. It is a separate property
        /// from the Bitmap above, and setting one does not fill the other.
        /// </summary>
        public Binary PictureByteArray { get; set; }
        public string StudentIdentification { get; set; }
        public bool ShowStudentIdentification { get; set; }
        public string GovernmentIdentification { get; set; }
        public bool ShowGovernmentIdentification { get; set; }
        public string SchoolName { get; set; }
        public string SchoolCityAndState { get; set; }
        public string GraduationProgramOfStudy { get; set; }

        public string AdmissionDiplomaType { get; set; }
        public string AdmittedProgram { get; set; }
        public string AdmittedProgramOverride { get; set; }
        public decimal? CumulativeGPA { get; set; }
        public string AdmissionTranscriptNotes { get; set; }
        public string AdmissionGraduationDate { get; set; }
        public string ProgramDegreeType { get; set; }
        public string Program { get; set; }
        public string AlumniGraduationDate { get; set; }
        public string AwardDateDisplayTitle { get; set; }
        public string DegreeAndProgramDisplayTitle { get; set; }
    }

    /// <summary>
    /// This class reuses the directory query's parameters unchanged. It applies no ChooseTermType
    /// default, because validation here ignores the mode.
    /// </summary>
    public class BasicCertificateReportDatasource : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, CertificateItem>
    {
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            var _output = ValidationResultCollection.Success;
            // Either a school year or a term is enough, and having both also passes. The error is
            // filed under TermID even when the school year is what is missing, so a form shows it
            // beside the term field.
            if(!Parameters.SuperTermID.HasValue&&!Parameters.TermID.HasValue) _output.AddResult("TermID","Please select a school year or term.");
            return _output;
        }
    }
}
