/*
 * Defines a DevExpress transcript report grouped by department, program and super term, with
 * transfer credit, and shows how it is checked, published and named. The constructor builds the
 * layout and, when running inside a web request, loads a logo image. Validate requires three term
 * and program IDs before a run. DoWriteFor stores a rendered report in the document store, tagged
 * with the student and admission. CalculateFileName builds the stored name from the student or
 * program and the start and end terms. DoWriteFor sets AdmissionID in the parameters before
 * naming, so the name starts with the student rather than the program.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Drawing;

using DevExpress.XtraReports.UI;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting.ReportDatasources.TranscriptVersion2;
using Galsanex.Platform.Application.Reporting.ReportDatasources.TranscriptVersion2.WithTransferCredit;

using Galsanex.Platform.Application.Reporting;

using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartmentAndProgramAndSuperTerm;
namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    /// <summary>
    /// Summary description for TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport.
    /// </summary>
    public partial class TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport : DevExpressReportWrapper
    {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRLabel xrLabel33;
        /// <summary>
        /// Public, unlike the other controls, so code outside this class can set the school code
        /// text directly.
        /// </summary>
        public XRLabel txtSchoolCode;
        private XRPictureBox picMainLogo;
        private XRLabel xrLabel52;
        private XRLabel xrLabel51;
        private XRLabel xrLabel34;
        private XRLabel xrLabel17;
        private XRLabel txtGuardians;
        private XRLabel txtStudentPrimaryAddress;
        private XRLabel xrLabel1;
        private XRLabel txtGuardianInfoLabel;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel txtProgramAndSuperTermGroupTitle;
        private CalculatedField calculatedField1;
        private XRLabel txtDepartmentTitle;
        private SubBand SubBand1;
        private PageHeaderBand PageHeader;
        private XRLabel duplexLabel;
        private GroupFooterBand GroupFooter1;
        private XRLabel txtCommunityServiceHours3;
        private XRPanel xrPanel3;
        private XRLabel txtGpaExplanation3;
        private XRPanel xrPanel10;
        private XRLabel txtCumulativeCredits3;
        private XRLabel txtCollegeAdmissionWeightedGPA3;
        private XRLabel txtWeightedGPA3;
        private XRLabel txtGPA3;
        private XRLabel txtCollegeAdmissionGPA3;
        private XRPanel pnlSignature3;
        private XRPanel xrPanel9;
        private XRLabel xrLabel7;
        private XRLabel xrLabel9;
        private XRLabel txtSignatureDate3;
        private XRLabel txtOverallSummaryLabel;
        private ReportFooterBand ReportFooter;
        private XRLabel stCWGPA;
        private XRLabel stGPA;
        private XRLabel stWGPA;
        private XRLabel stCGPA;
        private XRLabel stCredits;
        private XRLabel txtAcademicYearSummaryTitle;
        private XRLine xrLine2;
        private XRTable tableTermColumnHeaders;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRLabel txtCourseTitleHeader;
        private XRLabel txtCourseNumberHeader;
        private XRLabel txtCourseTitle;
        private XRLabel txtAttemptedCredits;
        private XRTable tableCourseTermAssessments;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRLabel txtCourseNumber;
        private XRLabel txtEarnedCredits;
        private XRLabel txtEnrollmentTranscriptNotes;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private XRLabel xrLabel35;
        private XRLabel txtAttemptedCreditsHeader;
        private XRLabel txtEarnedCreditsHeader;
        private XRPanel xrAdmissionNotesAndTranscriptMessage;
        private XRLabel txtTranscriptNotes;
        private XRLabel txtTranscriptMessage3;
        private XRPanel xrPanel11;
        private XRPanel pnlGraduationLabelAndDate;
        private XRLabel txtAltGraduationDate;
        private XRLabel txtAltGraduationLabel;
        private XRLabel txtLabelGraduationDate;
        private XRLabel txtGraduationDate;
        private XRLabel txtLabelWithdrawDate;
        private XRLabel txtWithdrawDate;
        private XRLabel xrLabel2;

        private IOrderedEnumerable<TermColumn> CurrentColumnHeaders = null;

        /// <summary>
        /// Builds the layout first so that picMainLogo exists before the logo is assigned to it.
        /// </summary>
        public TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport()
        {
            InitializeComponent();
            Init();
            DuplexList = new List<DuplexShape>();

            try
            {
                Bitmap Logo = null;
                // HttpContext.Current is null outside an ASP.NET request, such as in a background
                // job, so the logo step is then skipped.
                HttpContext Context = HttpContext.Current;
                if (Context != null)
                {
                    // MapPath turns the app-relative "~/" path into a physical path on the server;
                    // the File.Exists check skips a missing logo file without raising an error.
                    string LogoPath = Context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                    if (File.Exists(LogoPath))
                    {
                        Logo = new Bitmap(LogoPath);
                        picMainLogo.Image = Logo;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each read returns a new datasource instance rather than a shared one.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get
            {
                return new ByDepartmentAndProgramAndSuperTermWithTransferCreditReportDatasource();
            }
        }

        /// <summary>
        /// Checks all three IDs without stopping at the first gap, so one call reports every
        /// missing parameter, each keyed by its parameter name.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary Parameters)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;

            Guid? GatherTermID = Parameters.GetValueOr<Guid?>("GatherTermID", null);
            if (!GatherTermID.HasValue)
                vrc.AddResult("GatherTermID", "Please provide a gather term.");


            Guid? RunForProgramID = Parameters.GetValueOr<Guid?>("RunForProgramID", null);
            if (!RunForProgramID.HasValue)
                vrc.AddResult("RunForProgramID", "Please provide a program to run for.");


            Guid? StartProgramID = Parameters.GetValueOr<Guid?>("StartProgramID", null);
            if (!StartProgramID.HasValue)
                vrc.AddResult("StartProgramID", "Please provide a program to run for.");


            return vrc;
        }

        public override bool CanPublish
        {
            get
            {
                return true;
            }
        }

        public override string DocumentMetaDataReportType
        {
            get
            {
                return "TRANSCRIPTREPORT";
            }
        }

        /// <summary>
        /// Static, and writes the wrapper passed in as THIS rather than a new one, so other
        /// transcript wrappers can reuse it with their own TitleWord. It expects DataObject to be a
        /// TranscriptByDepartmentAndProgramAndSuperTerm and GatherTermID to be set, as Validate
        /// requires.
        /// </summary>
        public static ValidationResultCollection DoWriteFor(object DataObject, ParameterDictionary Parameters, DevExpressReportWrapper THIS, string TitleWord)
        {
            TranscriptByDepartmentAndProgramAndSuperTerm TranscriptObject = DataObject as TranscriptByDepartmentAndProgramAndSuperTerm;

            Guid? GatherTermID = Parameters.GetValueOr<Guid?>("GatherTermID", null);
            Term GatherTerm = Term.App.Get(GatherTermID.Value);

            Guid AdmissionID = TranscriptObject.AdmissionID;
            Admission Admission = Admission.App.Get(AdmissionID);
            Guid StudentID = Admission.StudentID;


            Dictionary<string, string> Tags = new Dictionary<string, string>();
            Tags["StudentID"] = StudentID.ToString();
            Tags["AdmissionID"] = AdmissionID.ToString();
            // These tags are stored with the document, so the saved transcript can later be found
            // by student, by admission or by this layout type.
            Tags["Type"] = "DepartmentProgramSuperTerm";

            // Format slots are reordered: TitleWord "Department Academic Year Transcript", names
            // "A" and "B" and term "Fall" give "Department Academic Year Transcript for A B -
            // Fall".
            string PublishTitle = string.Format("{1} for {0} {3} - {2}", TranscriptObject.StudentFirstName, TitleWord, GatherTerm.Title, TranscriptObject.StudentLastName);

            // Writes into the caller's dictionary so CalculateFileName below finds an AdmissionID
            // and names the file after the student.
            Parameters["AdmissionID"] = AdmissionID;

            var Report = new TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport();


            // The name comes from this class's scheme even when THIS is another wrapper, because
            // CalculateFileName is called on a new instance of this report.
            string FileName = Report.CalculateFileName(Parameters);

            // The document is stored with type "STUDENTREPORT", not the "TRANSCRIPTREPORT" value
            // returned by DocumentMetaDataReportType.
            ValidationResultCollection vr = DevExpressReportHelper.WriteReportToDocuments(
                THIS,
                "STUDENTREPORT",
                PublishTitle,
                FileName,
                Tags);

            return vr;
        }

        public override ValidationResultCollection WriteToDisk(
            object DataObject,
            ParameterDictionary Parameters)
        {
            return DoWriteFor(DataObject, Parameters, this, "Department Academic Year Transcript");
        }

        /// <summary>
        /// Builds a name of the form prefix-fixed text-start-end. With student First Last and term
        /// codes F24 and S25, the result is
        /// "First_Last-Department-Program-AcademicYear-Transcript-F24-S25". With no IDs at all it
        /// is "Department-Program-AcademicYear-Transcript-".
        /// </summary>
        public override string CalculateFileName(ParameterDictionary Parameters)
        {
            Guid? AdmissionID = Parameters.GetValueOr<Guid?>("AdmissionID", null);
            Guid? ProgramID = Parameters.GetValueOr<Guid?>("RunForProgramID", null);

            Guid? StartTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptStartTermID", null);
            Guid? EndTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptEndTermID", null);

            Person Person = AdmissionID.HasValue ? Person.App.GetByAdmissionID(AdmissionID.Value) : null;
            Program Program = ProgramID.HasValue ? Program.App.Get(ProgramID.Value) : null;

            Term StartTerm = StartTermID.HasValue ? Term.App.Get(StartTermID.Value) : null;
            Term EndTerm = EndTermID.HasValue ? Term.App.Get(EndTermID.Value) : null;

            string rvalue = "";

            // The student name takes precedence; the program title is used only when no admission
            // ID was given.
            if (Person != null)
                rvalue += String.Format("{0}_{1}", Person.Firstname, Person.Lastname);
            else if (Program != null)
                rvalue += Program.Title;


            // Adds a separator only after a prefix, so a name with no student or program does not
            // start with "-".
            if (!String.IsNullOrEmpty(rvalue))
                rvalue += "-";


            rvalue += "Department-Program-AcademicYear-Transcript-";

            if (StartTerm != null)
            {
                // Uses the term code when it has one and falls back to the title when the code is
                // empty.
                if (!String.IsNullOrEmpty(StartTerm.Code))
                    rvalue += StartTerm.Code;
                else
                    rvalue += StartTerm.Title;
            }

            if (EndTerm != null)
            {
                // When there is no start term the name already ends with "-", so a second dash is
                // not added before the end term.
                if (!rvalue.EndsWith("-"))
                    rvalue += "-";
                if (!String.IsNullOrEmpty(EndTerm.Code))
                    rvalue += EndTerm.Code;
                else
                    rvalue += EndTerm.Title;
            }
            return rvalue;
        }
    }
}
