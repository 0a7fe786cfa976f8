/*
 * Builds the rows for a certificate report, one CertificateItem per student card, with school,
 * admission and alumni data and two display strings chosen by picklist parameters. Run takes the
 * student cards from StudentIdentificationReportDatasource and the distinct student IDs from
 * ByTermThenProgramQuery, both run with the same parameters. A single database query then loads
 * each student's latest admission, the default degree type of that admission's latest enrollment,
 * and an alumni graduation date. The cards are walked by position, and each card is paired with
 * the ID at the same index. A chosen graduation program of study filters students out.
 * ValidateParameters rejects parameters that have neither a term nor a school year.
 */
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
    /// One report row. Run starts each item from a student card through
    /// ByTermThenProgramQuery.CopyTo, then sets the school, admission, alumni and display-title
    /// fields itself.
    /// </summary>
    public class CertificateItem
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public int ProgramOrder { get; set; } //this is used when sorting which certificate shows up as primary
        public string DateOfBirth { get; set; }
        public Bitmap Picture { get; set; }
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
        /// <summary>
        /// Holds the admission's ProgramTitleOverride. When it is empty, the
        /// "AdmittedProgramTitleOverride" title source falls back to AdmittedProgram.
        /// </summary>
        public string AdmittedProgramOverride { get; set; }
        public decimal? CumulativeGPA { get; set; }
        public string AdmissionTranscriptNotes { get; set; }
        public string AdmissionGraduationDate { get; set; }
        public string ProgramDegreeType { get; set; }
        public string Program { get; set; }
        public string AlumniGraduationDate { get; set; }
        /// <summary>
        /// Chosen by AwardDateToUse. Any value other than the three named ones gives today's client
        /// date as a short date string.
        /// </summary>
        public string AwardDateDisplayTitle { get; set; }
        /// <summary>
        /// Degree and program joined by " in ", with empty parts dropped. For example, "Diploma"
        /// and "Welding" give "Diploma in Welding", a null degree gives "Welding", and both empty
        /// give "".
        /// </summary>
        public string DegreeAndProgramDisplayTitle { get; set; }
    }

    public class BasicCertificateReportDatasource : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, CertificateItem>
    {
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            var _output = ValidationResultCollection.Success;
            // Either ID alone passes. If both are missing, one error is added, keyed "TermID".
            if(!Parameters.SuperTermID.HasValue&&!Parameters.TermID.HasValue) _output.AddResult("TermID","Please select a school year or term.");
            return _output;
        }

        /// <summary>
        /// One certificate per student card (StudentIdentificationReportDatasource, in the order of
        /// the directory's students), of the
        /// students whose admission has GraduationProgramOfStudyID when one is chosen, with the
        /// school (company) name and place, the admission's and alumni record's details, the
        /// award date of AwardDateToUse and the title line of CertificateTitleSource and
        /// ProgramTitleSource (the picklists of BasicCertificateReport).
        /// </summary>
        public override System.Collections.Generic.List<CertificateItem> Run(ByTermThenProgramQuery.Parameters Parameters)
        {
            // Cards come back in the directory's student order. The loop below relies on that
            // order matching ids.
            var cards = new StudentIdentification.StudentIdentificationReportDatasource().Run(Parameters);
            // Distinct keeps the first occurrence of each ID, so ids follows the directory row
            // order with repeats dropped.
            var ids = new ByTermThenProgramQuery().Run(Parameters).Select(x => x.StudentID.Value).Distinct().ToList();
            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // a is the student's most recently created admission, and e is the most recently
                // created enrollment under that admission.
                var students = (from s in ctx.tw_Students
                                where ids.Contains(s.StudentID)
                                let a = s.tw_Admissions.OrderByDescending(x => x.Created).FirstOrDefault()
                                let e = a.tw_Enrollments.OrderByDescending(x => x.Created).FirstOrDefault()
                                select new
                                {
                                    s.StudentID, a.GraduationProgramOfStudyID, GraduationProgramOfStudy = a.tw_GraduationProgramOfStudy.Title,
                                    DiplomaType = a.tw_DiplomaType.Title, AdmittedProgram = a.tw_Program.Title, a.ProgramTitleOverride, a.CumulativeGPA, a.TranscriptNotes, a.GraduationDate,
                                    DegreeType = ctx.tw_DegreeTypes.Where(d => d.DegreeTypeID == e.tw_TermJoinProgram.tw_Program.DefaultDegreeTypeID).Select(d => d.Title).FirstOrDefault(),
                                    AlumniGraduationDate = s.tw_Alumnus.Select(x => x.GraduationDate).FirstOrDefault()
                                }).ToList();
                string school = Galsanex.Platform.Application.ClientSettings.CompanyName.GetValue();
                // The city and state are joined with a comma and a space, so "Dover" and "DE" give
                // "Dover, DE".
                string place = Galsanex.Platform.Application.ClientSettings.CompanyCity.GetValue() + ", " + Galsanex.Platform.Application.ClientSettings.CompanyState.GetValue();
                var result = new System.Collections.Generic.List<CertificateItem>();
                // Index i is used for both cards and ids, so the i-th card is paired with the i-th
                // distinct student ID.
                for (int i = 0; i < cards.Count; i++)
                {
                    var card = cards[i];
                    var s = students.First(x => x.StudentID == ids[i]);
                    // Without a chosen program of study, every card is kept. With one, students
                    // whose latest admission has a different ID are skipped.
                    if (Parameters.GraduationProgramOfStudyID.HasValue && s.GraduationProgramOfStudyID != Parameters.GraduationProgramOfStudyID) continue;
                    var item = ByTermThenProgramQuery.CopyTo<CertificateItem>(card);
                    item.SchoolName = school; item.SchoolCityAndState = place; item.GraduationProgramOfStudy = s.GraduationProgramOfStudy;
                    item.AdmissionDiplomaType = s.DiplomaType; item.AdmittedProgram = s.AdmittedProgram; item.AdmittedProgramOverride = s.ProgramTitleOverride; item.CumulativeGPA = s.CumulativeGPA;
                    item.AdmissionTranscriptNotes = s.TranscriptNotes; item.AdmissionGraduationDate = s.GraduationDate; item.ProgramDegreeType = s.DegreeType; item.AlumniGraduationDate = s.AlumniGraduationDate;
                    item.AwardDateDisplayTitle = Parameters.AwardDateToUse == "AdmissionGraduationDate" ? s.GraduationDate : Parameters.AwardDateToUse == "AlumniGraduationDate" ? s.AlumniGraduationDate
                        : Parameters.AwardDateToUse == "Custom" ? Parameters.CustomAwardDate : Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNow().ToShortDateString();
                    // An unrecognised CertificateTitleSource gives null, so the display title
                    // falls back to the program alone.
                    string degree = Parameters.CertificateTitleSource == "ProgramDegreeType" ? s.DegreeType : Parameters.CertificateTitleSource == "AdmissionDiplomaType" ? s.DiplomaType
                        : Parameters.CertificateTitleSource == "Custom" ? Parameters.CustomCertificateTitle : null;
                    // "AdmittedProgramTitleOverride" prefers the override and falls back to the
                    // admitted program's title when the override is null or empty. An unrecognised
                    // source gives null.
                    string program = Parameters.ProgramTitleSource == "ProgramTitle" ? card.Program : Parameters.ProgramTitleSource == "GraduationProgramOfStudy" ? s.GraduationProgramOfStudy
                        : Parameters.ProgramTitleSource == "AdmittedProgram" ? s.AdmittedProgram : Parameters.ProgramTitleSource == "AdmittedProgramTitleOverride" ? (string.IsNullOrEmpty(s.ProgramTitleOverride) ? s.AdmittedProgram : s.ProgramTitleOverride)
                        : Parameters.ProgramTitleSource == "Custom" ? Parameters.CustomProgramTitle : null;
                    item.DegreeAndProgramDisplayTitle = string.Join(" in ", new[] { degree, program }.Where(x => !string.IsNullOrEmpty(x)));
                    result.Add(item);
                }
                return result;
            }
        }
    }
}
