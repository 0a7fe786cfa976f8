/*
 * Defines a DevExpress short-form transcript report. It declares its parameters, pick lists,
 * starting values and validation for the parameter form, builds a file name, and files the
 * rendered output into the student's documents. A fresh TranscriptShortFormQuery supplies
 * Transcript rows. A Programs detail report prints each program's heading and term columns, a
 * nested line-item report prints one row per course, and a per-transcript footer prints totals and
 * the core requirement summary. The report-level BeforePrint applies parameter-driven visibility
 * and formats first. The band handlers then clear and rebuild their tables from the current row
 * each time their band prints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts;
using DevExpress.XtraPrinting;
using System.Web;
using System.IO;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Transcripts {
    /// <summary>
    /// Short-form transcript report. Rows are Transcript objects grouped by Lastname, Firstname and
    /// AdmissionID, so each student prints as one block. The "Page {0} of {1}" footer runs on that
    /// group, so numbering restarts for every student. Each transcript holds Programs, and each
    /// program holds ShortFormLineItems.
    /// </summary>
    public class TranscriptShortFormReport : Galsanex.Platform.Application.Reporting.DevExpressReportWrapper {
        /// <summary>
        /// Has zero height, so each Transcript row adds nothing here. What prints for a student
        /// comes from the page bands, the group header and the Programs detail report.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        /// <summary>
        /// Height 24 matches the report's top margin of 24.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        /// <summary>
        /// Height 9.89 fits within the report's bottom margin of 10.
        /// </summary>
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        /// <summary>
        /// Typed to Transcript and shared by the report and both detail reports. Their DataMember
        /// paths, Programs and Programs.ShortFormLineItems, walk down from the same object.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// Bound to StudentNameDisplay. txtStudentInfo_BeforePrint uses its bottom edge to place
        /// the info line when no address prints.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtStudentName;
        /// <summary>
        /// Bound to SchoolAddressDisplay. It is multiline and can shrink, and it moves to x 0 with
        /// the title when no logo prints.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtSchoolAddress;
        /// <summary>
        /// Starts at x 129.4 to leave room for the logo, and is moved to x 0 when the logo stays
        /// hidden.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtSchoolTitle;
        /// <summary>
        /// A 385.12 wide rule in Detail1 at y 42.87, under the course title, term and credit
        /// captions.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLine xrLine4;
        /// <summary>
        /// Holds txtStudentAddressDisplay at y 14 with height 14. It is hidden when
        /// ShowStudentPrimaryAddressInHeader is false.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel panelStudentAddress;
        /// <summary>
        /// Has zero height, so it prints nothing. Its group fields also sort the transcripts
        /// ascending by Lastname, then Firstname, then AdmissionID.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand headerStudentAdmission;
        /// <summary>
        /// Iterates the current transcript's Programs. It holds the program heading band, the
        /// nested line-item report and the per-transcript footer, in that order.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        /// <summary>
        /// Prints once per program: the program title, the course and Credits captions and the term
        /// header table that Detail1_BeforePrint rebuilds. It is kept together with its detail
        /// reports.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        /// <summary>
        /// Bound to Programs.ShortFormDisplay and styled TranscriptSummaryHeaderBlack as the
        /// program's title bar.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        /// <summary>
        /// Rebuilt for every course line by Detail2_BeforePrint. It sits at the same x and width as
        /// tblTermHeaders, so grade cells fall under their term headers.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tblTermAssessments;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        /// <summary>
        /// Iterates Programs.ShortFormLineItems for the current program, then prints ReportFooter1
        /// with that program's totals.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport2;
        /// <summary>
        /// Prints one course line. Its BeforePrint handler is Detail2_BeforePrint.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail3;
        /// <summary>
        /// Sits at x 173.1 with width 164.93. Detail1_BeforePrint clears it and adds one header
        /// cell per term entry.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tblTermHeaders;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        /// <summary>
        /// Has zero height and closes each student group without printing anything.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupFooterBand footerStudentAdmission;
        /// <summary>
        /// Belongs to DetailReport, so it prints after each transcript's programs, not once per
        /// run. It holds the summary panel, the cumulative GPA, ReportMessage and the signature
        /// line, and is kept together.
        /// </summary>
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        /// <summary>
        /// Bound to StudentInfoDisplayForShortForm and can shrink. Its designed top of 28 sits just
        /// below the address panel. Both the report's BeforePrint and its own handler may move it.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtStudentInfo;
        /// <summary>
        /// Prints after a program's line items with that program's GPA and credit descriptions,
        /// kept together.
        /// </summary>
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        /// <summary>
        /// Bound to Programs.ProgramTotalCreditsDesciprtion and right-aligned beside xrLabel12.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        /// <summary>
        /// The styles below are registered on the report's style sheet and applied by StyleName.
        /// Controls such as xrLabel8, txtHonorsText and xrLabel18 refer to them that way.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitles;
        private DevExpress.XtraReports.UI.XRControlStyle TopMarginStyle;
        private DevExpress.XtraReports.UI.XRControlStyle OddRow;
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitle;
        private DevExpress.XtraReports.UI.XRControlStyle CenteredVeryLargeTitle;
        private DevExpress.XtraReports.UI.XRControlStyle ProgramTitle;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTitleA;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTitleB;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader1BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader1;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4;
        private DevExpress.XtraReports.UI.XRControlStyle GroupText;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader2;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptMainHeaders;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderGrey;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderBlack;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSchoolTitle;
        private DevExpress.XtraReports.UI.XRControlStyle FootnoteText;
        private DevExpress.XtraReports.UI.XRControlStyle MiniText;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3Bold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4Bold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle TitleVeryLarge;
        private DevExpress.XtraReports.UI.XRControlStyle TitleMedium;
        private DevExpress.XtraReports.UI.XRControlStyle TitleLarge;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBigger;
        private DevExpress.XtraReports.UI.XRControlStyle GreyBackground;
        /// <summary>
        /// Bound to Programs.ProgramGPADescription on the left of ReportFooter1.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        /// <summary>
        /// Hidden for the whole run when ShowCoreRequirementJoinID is empty. Otherwise
        /// ReportFooter_BeforePrint fills its two tables per transcript.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel panelCoreRequirement;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        /// <summary>
        /// The right half of the core requirement summary, 187.59 wide at x 197.5. It receives the
        /// later areas.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tblCoreRequirementRight;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        /// <summary>
        /// The left half, 186.59 wide. Its width sets the column widths for both halves.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tblCoreRequirementLeft;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        /// <summary>
        /// Bound to CoreRequirementSummary.SummaryDescription, to the right of the Summary:
        /// caption.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        /// <summary>
        /// Bound to CummulativeGPADescription, multiline, on the right side of ReportFooter.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        /// <summary>
        /// Bound to ReportMessage and can shrink, so an empty message takes little space.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        /// <summary>
        /// Shows [Parameters.SignatureText] above a top border, anchored to the bottom of
        /// ReportFooter.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtSignatureText;
        /// <summary>
        /// Squeezes the image into 113.98 by 42. It is shown only when the logo file is loaded at
        /// print time.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox picLogo1;
        /// <summary>
        /// Bound to StudentPrimaryAddressForDisplay inside panelStudentAddress.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtStudentAddressDisplay;
        /// <summary>
        /// Prints on every page: the not-in-GPA footnote, the honors text, AssessmentSummary,
        /// TranscriptMessage and the footer line panel.
        /// </summary>
        private DevExpress.XtraReports.UI.PageFooterBand footerPageFooter;
        /// <summary>
        /// Bound to TranscriptMessage with 10 units of top padding, bottom-aligned.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        /// <summary>
        /// Bound to AssessmentSummary with a border on all sides, styled MiniText.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        /// <summary>
        /// Groups the printed date, the transcript title line and the page counter, so
        /// ShowFooterLine hides all three together.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel panelFooterLine;
        /// <summary>
        /// Formats the print time with {0:d}, the short date pattern of the current culture.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPageInfo pageinfoPrintedDate;
        /// <summary>
        /// Prints the student name through the [StudentNameDisplay] expression in its text.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        /// <summary>
        /// Its placeholder text is replaced by the TranscriptHonorsMessage client setting in the
        /// report's BeforePrint.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtHonorsText;
        /// <summary>
        /// Holds fixed footnote text. Word wrap is off and it cannot grow, so text wider than 800
        /// is clipped.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        /// <summary>
        /// Bound to Programs.CourseHeaderTitle, to the left of the term headers.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtCourseTitleHeader;
        /// <summary>
        /// Bound to Programs.ShortFormLineItems.CreditsEarned. Its format string is set at print
        /// time from a client setting.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtCourseCredits;
        /// <summary>
        /// Bound to CourseTitle and cannot grow, so every course line keeps the 14.3 row height.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtCourseTitle;
        /// <summary>
        /// Holds fixed community service text in xrLabel1 and xrLabel2.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel panelCommunityService;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        /// <summary>
        /// Owns objectDataSource1, which is created with this container, and is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// A new query object is returned on every read, so no state is shared between runs.
        /// </summary>
        public override IReportDatasource ReportDatasource {
            get { return new TranscriptShortFormQuery(); }
        }


        public override bool CanDesign {
            get {
                return true;
            }
        }

        public override bool CanPublish {
            get {
                return true;
            }
        }

        public override string DocumentMetaDataReportType {
            get { return "TRANSCRIPTREPORT"; }
        }

        /// <summary>
        /// Files the rendered report into the student's documents. It is static so other wrappers
        /// can reuse it with their own TitleWord. DataObject must be a Transcript, and GatherTermID
        /// must be set, because its Value is read without a check.
        /// </summary>
        public static ValidationResultCollection DoWriteFor(object DataObject, ParameterDictionary Parameters, DevExpressReportWrapper THIS, string TitleWord) {
            // A DataObject of any other type becomes null here, and the AdmissionID read below
            // then throws.
            var transcriptRow = (DataObject as ReportDatasources.Transcripts.Transcript);
            var gatherTermID = Parameters.GetValueOr<Guid?>("GatherTermID");
            var term = Term.App.Get(gatherTermID.Value);

            var admissionID = transcriptRow.AdmissionID;
            // The admission is loaded only for its StudentID, which goes into the document
            // meta-data.
            var admission = Admission.App.Get(admissionID);
            var admission_StudentID = admission.StudentID;

            // These two keys are stored with the document alongside its title and file name.
            var metaData = new Dictionary<string, string>();
            metaData["StudentID"] = admission_StudentID.ToString();
            metaData["AdmissionID"] = admissionID.ToString();

            // The title reads "{TitleWord} for {StudentNameDisplay} - {term title}". For example,
            // "Transcript for <name> - FA14" when the term title is FA14.
            var title = string.Format("{1} for {0} - {2}", transcriptRow.StudentNameDisplay, TitleWord, term.Title);
            // This writes AdmissionID into the caller's dictionary, so the file name below is
            // built for this one student. The caller keeps the changed value afterwards.
            Parameters["AdmissionID"] = admissionID;
            // The name comes from a new TranscriptsReport instance, not from this class's own
            // CalculateFileName, so it follows that class's naming.
            var filename = new TranscriptsReport().CalculateFileName(Parameters);

            // THIS is the report instance that gets rendered. The document is filed under the
            // STUDENTREPORT category, and the result is returned as the helper gives it.
            var result = DevExpressReportHelper.WriteReportToDocuments(THIS, "STUDENTREPORT", title, filename, metaData);
            return result;
        }

        public override Galsanex.Common.Lib.Validation.ValidationResultCollection WriteToDisk(object DataObject, Galsanex.Common.Lib.ParameterDictionary Parameters) {
            // Passes this report as the one to render.
            return DoWriteFor(DataObject, Parameters, this, "Transcript");
        }

        /// <summary>
        /// Builds "&lt;name or program&gt;-Transcript-&lt;start&gt;-&lt;end&gt;". The student name
        /// wins over the program. A term's Code is used before its Title. For example, Firstname
        /// "A", Lastname "B", start FA14 and end SP15 give "A_B-Transcript-FA14-SP15". With no
        /// student, program or terms the result is just "Transcript-".
        /// </summary>
        public override string CalculateFileName(ParameterDictionary Parameters) {
            // A null ID skips its lookup below, so any of these four may be left empty.
            var admissionID = Parameters.GetValueOr<Guid?>("AdmissionID");
            var programID = Parameters.GetValueOr<Guid?>("RunForProgramID");
            var startTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptStartTermID");
            var endTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptEndTermID");

            // The person is found through the admission, so the name is the student's own
            // Firstname and Lastname.
            Person person = admissionID != null ? Person.App.GetByAdmissionID(admissionID.Value) : null;
            Program program = programID != null ? Program.App.Get(programID.Value) : null;
            Term startTerm = startTermID != null ? Term.App.Get(startTermID.Value) : null;
            Term endTerm = endTermID != null ? Term.App.Get(endTermID.Value) : null;
            var filename = "";
            // The two names are joined with an underscore and used as stored, spaces included.
            if (person != null) { filename += string.Format("{0}_{1}",person.Firstname, person.Lastname); }
            else if (program != null) filename += program.Title;
            // With a program title such as "Grade 12" and no student, the prefix becomes "Grade
            // 12-".
            if (!string.IsNullOrEmpty(filename)) filename += "-";
            filename += "Transcript-";
            // With only a start term the result ends without a dash, for example
            // "A_B-Transcript-FA14".
            if (startTerm != null) {
                if (!string.IsNullOrEmpty(startTerm.Code)) filename += startTerm.Code;
                else filename += startTerm.Title;
            }
            if (endTerm != null) {
                // With no start term the name already ends in "-", so no second dash is added. For
                // example, "A_B-Transcript-SP15".
                if (!filename.EndsWith("-")) filename += "-";
                if (!string.IsNullOrEmpty(endTerm.Code)) filename += endTerm.Code;
                else filename += endTerm.Title;
            }
           // No file extension is added here.
           return filename;
        }

        /// <summary>
        /// The layout is built first. Init then adds the report parameters that the BeforePrint
        /// handlers look up by name.
        /// </summary>
        public TranscriptShortFormReport() {
            InitializeComponent();
            this.Init();

        }


        /// <summary>
        /// The ID parameters are declared as strings and read back as Guid? through GetValueOr. The
        /// hidden ones are filled by the picker UI or by the caller, not typed by the user.
        /// </summary>
        private void Init() {
            // Parameters with Visible set to false stay out of the report's own parameter prompt.
            // ReportMessage and SignatureText keep the default visibility. A Value given here is
            // the parameter's default until a caller assigns another.
            this.Parameters.AddRange(new Parameter[] { 
				new Parameter { Name = "GatherTermID", Visible=false, Type=typeof(string) }, 
				new Parameter { Name = "RunForProgramID", Visible=false, Type=typeof(string) },
				new Parameter { Name = "AdmissionID", Visible=false, Type=typeof(string) },
				new Parameter { Name = "StartProgramID", Visible=false, Type=typeof(string) },
				new Parameter { Name = "EndProgramID", Visible=false, Type=typeof(string) },
				new Parameter { Name = "IncludeOnTranscriptStartTermID", Visible=false, Type=typeof(string) },
				new Parameter { Name = "IncludeOnTranscriptEndTermID", Visible=false, Type=typeof(string) },
				new Parameter { Name = "ShowLogoInHeader", Visible=false, Type=typeof(bool), Value=false },
				new Parameter { Name = "ShowStudentBirthdayInHeader", Visible=false, Value=true, Type=typeof(bool) },
				new Parameter { Name = "ShowGraduationDateInHeader", Visible=false, Value=true, Type=typeof(bool) },
				new Parameter { Name = "ShowStudentPrimaryAddressInHeader", Visible=false, Value=true, Type=typeof(bool) },
				new Parameter { Name = "ShowPrintedOnDateInFooter", Visible=false, Type=typeof(bool) },
				new Parameter { Name = "ShowDenotesHonorsCreditMessage", Visible=false, Type=typeof(bool) },
				new Parameter { Name = "ShowSuperTermAverage", Visible=true, Type=typeof(bool) },
				new Parameter { Name = "ShowTerms", Visible=true, Type=typeof(bool) },
				new Parameter { Name = "ShowCourseNumbers", Visible=true, Type=typeof(bool) },
				new Parameter { Name = "ShowOutsideTranscript", Visible=true, Type=typeof(bool) },
				new Parameter { Name = "ShowCollegeAdmissionGPA", Visible=true, Type=typeof(bool) },
				new Parameter { Name = "ShowCoreRequirementJoinID", Visible=true, Type=typeof(string) },
				new Parameter { Name = "ShowFooterLine", Visible=false, Type=typeof(bool) },
				new Parameter { Name = "ReportMessage", Type=typeof(string) },
				new Parameter { Name = "SignatureText", Type=typeof(string) }
            });
        }

        /// <summary>
        /// ReportMessage is edited as a multi-line text area.
        /// </summary>
        public override List<string> TextAreas {
            // Each name must match a parameter declared in Init.
            get {
                return new List<string>() { "ReportMessage" };
            }
        }

        /// <summary>
        /// Maps parameter names to form labels. Parameters not listed have no label entry here.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap {
            get {
                var dic = new Dictionary<string, string>();
                dic["StartProgramID"] = "Beginning Program on Transcript";
                dic["EndProgramID"] = "Ending Program on Transcript (optional)";
                dic["IncludeOnTranscriptStartTermID"] = "Beginning Term on Transcript (optional)";
                dic["IncludeOnTranscriptEndTermID"] = "Ending Term on Transcript (optional)";
                dic["AdmissionID"] = "Run for Student";
                dic["ShowSuperTermAverage"] = "Show School Year Average Column";
                dic["ShowCollegeAdmissionGPA"] = "Show College Admission GPA";
                dic["ShowCoreRequirementJoinID"] = "Core Requirements to Display on Report (Optional)";
                dic["ShowOutsideTranscript"] = "Include Transfer Credit in Transcript and GPA Calculation";
                return dic;
            }
        }

        /// <summary>
        /// Only StartProgramID is checked here. Every other parameter may be empty.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate(Galsanex.Common.Lib.ParameterDictionary Parameters) {
            var result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
            var startProgramID = Parameters.GetValueOr<Guid?>("StartProgramID");
            // HasValue is false when the start program is missing, and the error is filed under
            // the StartProgramID key.
            if (!startProgramID.HasValue) {
                result.AddResult("StartProgramID", "Please provide a program.");
            }



            return result;
        }

        public override List<string> RequiredParameters {
            get { return new List<string>() { "StartProgramID", "GatherTermID", "RunProgramID" }; }
        }

        /// <summary>
        /// Running this report is gated on VIEW rights for Registration.
        /// </summary>
        public override ViewSecurity SecureWith {
            get {
                return new ViewSecurity(typeof(Registration), "VIEW");
            }
        }

        /// <summary>
        /// Each listed parameter is picked from the given list type. Both ends of the program range
        /// share one list type, and so do both ends of the term range.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap {
            get {
                Dictionary<string, Type> dic = new Dictionary<string, Type>();
                dic.Add("StartProgramID", typeof(Program.ProgramPickList));
                dic.Add("EndProgramID", typeof(Program.ProgramPickList));
                dic.Add("RunForProgramID", typeof(ProgramsInTermPickList));
                dic.Add("GatherTermID", typeof(Term.TermPickList));
                dic.Add("IncludeOnTranscriptStartTermID", typeof(Term.TermPickList));
                dic.Add("IncludeOnTranscriptEndTermID", typeof(Term.TermPickList));
                // The student list depends on the gather term and the program, which
                // DynamicPickList below links.
                dic.Add("AdmissionID", typeof(AdmissionsForTermAndProgramPickList));
                dic.Add("ShowCoreRequirementJoinID", typeof(CoreRequirementJoinsFullPickList));
                return dic;
            }
        }

        /// <summary>
        /// Each key's pick list is reloaded from the listed parameters. Changing the gather term
        /// refreshes the program list. Changing the term or the program refreshes the student list.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList {
            get {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // The value names the parameters a list depends on, comma-separated with no
                // spaces.
                dic.Add("RunForProgramID", "GatherTermID");
                dic.Add("AdmissionID", "RunForProgramID,GatherTermID");
                return dic;
            }
        }

        /// <summary>
        /// Program range and logo defaults come from client settings. The gather term defaults to
        /// the current term.
        /// </summary>
        public override Dictionary<string, object> InitialValues {
            // ShowCoreRequirementJoinID, ReportMessage and SignatureText get no starting value
            // here. Unless they are set, the core requirement panel and the signature line are
            // hidden at print time.
            get {
                Dictionary<string, object> Values = new Dictionary<string, object>(){
					{ "StartProgramID", ClientSettingBase<Guid?, Platform.Application.ClientSettings.QuickTranscriptStartProgram>.GetValue() },
					{ "EndProgramID", ClientSettingBase<Guid?, Platform.Application.ClientSettings.QuickTranscriptEndProgram>.GetValue() },
					{ "ShowLogoInHeader", ClientSettingBase<bool,Platform.Application.ClientSettings.TranscriptShowLogo>.GetValue() },
					{ "GatherTermID", ClientSettingBase<Guid?, Platform.Application.ClientSettings.CurrentTerm>.GetOtherOrValue() },
					{ "ShowStudentBirthdayInHeader", "false" },
					{ "ShowGraduationDateInHeader", "false" },
					{ "ShowStudentPrimaryAddressInHeader", false },
					{ "ShowPrintedOnDateInFooter", true },
					{ "ShowDenotesHonorsCreditMessage", true },
					{ "ShowFooterLine", true },
					{ "ShowSuperTermAverage", false },
					{ "ShowOutsideTranscript", true },
					{ "ShowTerms", true },
					{ "ShowCourseNumbers", true }
				};
                return Values;
            }
        }

        /// <summary>
        /// Keys match parameter names. Parameters without an entry have no help text here.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText {
            get {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("GatherTermID", "This is the term (semester, quarter, etc.) when the students you want to run the report for were enrolled. For current enrolled students, you select the current term (e.g., FA14 or SP15). For past students no longer enrolled, select a past term when they were enrolled (Tip: for past students, it is best to select the term when they left the school).");
                dic.Add("RunForProgramID", "After selecting the gather term (above), use this dropdown to pick the program you would like to pull the transcripts for. Most likely, you'll be pulling transcripts for students who graduated or left the school in the 'gather' term you selected (e.g., 11th and 12th graders). For example, to pull transcripts for your current 12th graders, select the current term (above) and then select 12th grade here. For last years 11th graders, select a term from last year (above) and then select the 11th grade here.");
                dic.Add("AdmissionID", "After selecting the gather term (above) and a program in that term, you can use this to pull a transcript for a single student from that term and program. If you leave this blank JalmeVo will pull all students enrolled in the program for the term you selected above.");
                dic.Add("StartProgramID", "Use this to limit which programs are included on the transcript. For example, if you only want to print the grades that the student(s) earned in the 11th and 12th grade (but not their grades for the 9th grade or 10th grade), you can do that by putting '11th grade' here and '12th grade' in the next field.");
                dic.Add("EndProgramID", "Use this to limit which programs are included on the transcript. For example, if you only want to print the grades that the student(s) earned in the 11th and 12th grade (but not their grades for the 9th grade or 10th grade), you can do that by putting '11th grade' in the field above and '12th grade' here.");
                dic.Add("IncludeOnTranscriptStartTermID", "Use this to limit which terms are included on the transcript. An example of when this might be helpful is if you are pulling transcripts for the current semester and teachers may have only partially completed grades. You may use this option to include only grades up to the last term. Select the starting term you want included on the transcript here (e.g. Fall 2011) and the final term you want included in the field below (e.g. Fall 2014).");
                dic.Add("IncludeOnTranscriptEndTermID", "Use this to limit which terms are included on the transcript. An example of when this might be helpful is if you are pulling transcripts for the current semester and teachers may have only partially completed grades. You may use this option to include only grades up to the last term. Select the starting term you want included on the transcript in the field above (e.g. Fall 2011) and the final term you want included here (e.g. Fall 2014).");
                dic.Add("ShowLogoInHeader", "Select this if you would like to show your school logo in the upper left of the transcript.");
                dic.Add("ShowDenotesHonorsCreditMessage", "This setting allows you to show/hide the message that denotes honors credit.");
                dic.Add("ShowFooterLine", "This is the line that appears at the very bottom of the transcript page. It include a printed on date, the title of the transcript, and the page number.");
                return dic;
            }
        }
        /// <summary>
        /// Runs once before the whole report, so every visibility and layout change here applies to
        /// all students in the run.
        /// </summary>
        private void TranscriptShortFormReport_BeforePrint(object sender, PrintEventArgs e) {

            // Any value that is not a string, null included, counts as empty.
            var signatureText = Parameters["SignatureText"].Value as string;
            // With no signature text, the top-bordered label would print as an empty signature
            // line, so it is hidden.
            if (string.IsNullOrEmpty(signatureText)) this.txtSignatureText.Visible = false;

            // No core requirement join was chosen, so the whole summary panel is dropped.
            var showCoreRequirement = Parameters["ShowCoreRequirementJoinID"].Value as string;
            if (string.IsNullOrEmpty(showCoreRequirement)) this.panelCoreRequirement.Visible = false;

            // This runs on every print, so the fixed community service text never shows.
            this.panelCommunityService.Visible = false;

            // The logo starts hidden and is shown only when the option is exactly true, an HTTP
            // request is current, and the file exists. A background run or a missing file leaves
            // it hidden without an error.
            this.picLogo1.Visible = false;
            // Read with as and checked for null, so a missing parameter leaves the logo hidden
            // instead of throwing.
            var ShowLogoInHeader = Parameters["ShowLogoInHeader"] as DevExpress.XtraReports.Parameters.Parameter;
            // The value must be a boxed bool true. A string "true" fails the as bool? test.
            if (ShowLogoInHeader != null && (ShowLogoInHeader.Value as bool?) == true) {
                Bitmap b = null;
                HttpContext context = HttpContext.Current;
                if (context != null) {
                    // MapPath turns the app-relative path into a file path on the server.
                    String physicalLogoImageLocation = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                    if (File.Exists(physicalLogoImageLocation)) {
                        b = new Bitmap(physicalLogoImageLocation);
                        picLogo1.Image = b;
                        picLogo1.Visible = true;
                    }
                }
            }
            // Without a logo, the school title and address move to the left edge to take its
            // space.
            if (!this.picLogo1.Visible) {
                // The title and address start at x 129.4, just right of the 113.98 wide logo.
                // Moving them to 0 removes the gap.
                this.txtSchoolAddress.LeftF = 0;
                this.txtSchoolTitle.LeftF = 0; ;
            }

            var GPADecimalPlaces = ClientSettingBase<int, Galsanex.Platform.Application.ClientSettings.TranscriptCreditsEarnedDecimalPlaces>.GetValue();
            var CreditsEarnedDecimalPlaces = ClientSettingBase<int, Galsanex.Platform.Application.ClientSettings.TranscriptGPADecimalPlaces>.GetValue();
            // Course credits use the place count from the TranscriptCreditsEarnedDecimalPlaces
            // setting. For example, 2 gives "{0:0.00}", so 3.5 prints as 3.50. This replaces the
            // "{0:#.0000}" set in the designer.
            var crEarnPlaces = "{0:0." + new string('0', GPADecimalPlaces) + "}";
            var GPAPlaces = "{0:0." + new string('0', CreditsEarnedDecimalPlaces) + "}";
            // The format is set on the shared binding before any row prints, so every course line
            // in the run uses it.
            this.txtCourseCredits.DataBindings["Text"].FormatString = crEarnPlaces;

            var ShowStudentPrimaryAddressInHeader = Parameters["ShowStudentPrimaryAddressInHeader"].Value as bool?;
            // Only an explicit false hides the address. When it is hidden, the student info line
            // moves up to 2 units below the name.
            if (ShowStudentPrimaryAddressInHeader == false) {
                this.panelStudentAddress.Visible = false;
                // With the name at y 0 and 14 high, the info line moves from its designed 28 to
                // 16.
                this.txtStudentInfo.TopF = this.txtStudentName.BottomF + 2f;

            }


            // Only an explicit false hides the printed date. A null value keeps it.
            var ShowPrintedOnDateInFooter = Parameters["ShowPrintedOnDateInFooter"].Value as bool?;
            if (ShowPrintedOnDateInFooter == false) this.pageinfoPrintedDate.Visible = false;

            // Read as bool? like the other flags, so null keeps the footer line.
            var ShowFooterLine = Parameters["ShowFooterLine"].Value as bool?;
            if (ShowFooterLine == false) this.panelFooterLine.Visible = false;

            var HonorsMessage = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.TranscriptHonorsMessage>.GetValue();
            // Set on every run, so an empty setting prints an empty label, which can shrink.
            this.txtHonorsText.Text = HonorsMessage;

            var ShowDenotesHonorsCreditMessage = Parameters["ShowDenotesHonorsCreditMessage"].Value as bool?;
            // The honors text always comes from the client setting. Only an explicit false hides
            // it.
            if (ShowDenotesHonorsCreditMessage == false) this.txtHonorsText.Visible = false;
        }

        /// <summary>
        /// This footer belongs to the Programs detail report, so it prints once after all programs
        /// of the current transcript. GetCurrentRow() on the main report yields that Transcript.
        /// Both tables are cleared first, because the band repeats for every student and still
        /// holds the designer rows.
        /// </summary>
        private void ReportFooter_BeforePrint(object sender, PrintEventArgs e) {
            // The sender is the ReportFooter band itself. Its controls are searched below.
            var footer = (sender as DevExpress.XtraReports.UI.ReportFooterBand);
            var transcript = (GetCurrentRow() as ReportDatasources.Transcripts.Transcript);
            // The search is recursive because both tables sit inside panelCoreRequirement, not
            // directly on the band.
            var tableCore = ((XRControl)footer).FindControl("tblCoreRequirementLeft", true) as XRTable;
            tableCore.Rows.Clear();

            var tableCoreRight = ((XRControl)footer).FindControl("tblCoreRequirementRight", true) as XRTable;
            tableCoreRight.Rows.Clear();

            var coreData = transcript.CoreRequirementSummary;
            // With no areas both tables are hidden. The panel and its summary caption stay visible
            // when a core requirement join was chosen.
            if (coreData == null || coreData.Areas == null || coreData.Areas.Count == 0) {
                tableCoreRight.Visible = false;
                tableCore.Visible = false;
            }
            else {
                // Summary credits always show one decimal, whatever the client setting says.
                var CreditsEarnedDecimalPlaces = 1;
                var GPADecimalPlaces = ClientSettingBase<int, Galsanex.Platform.Application.ClientSettings.TranscriptGPADecimalPlaces>.GetValue();

                var creditsFormat = "{0:0." + new string('0', CreditsEarnedDecimalPlaces) + "}";
                var gpaFormat = "{0:0." + new string('0', GPADecimalPlaces) + "}";

                // Columns split the left table's width 40/40/20. The right table reuses these
                // widths. For example, 186.5885 gives about 74.6, 74.6 and 37.3.
                var TotalWidth = tableCore.WidthF;
                var widthSubjectTitle = TotalWidth * 0.4f;
                var widthEarned = TotalWidth * 0.4f;
                var widthNeed = TotalWidth * 0.2f;

                // Fonts are created on each footer print. Headers use 9 bold, amounts 9 regular
                // and area titles 8.5.
                System.Drawing.Font fontHeader = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
                System.Drawing.Font fontBodyLarger = new System.Drawing.Font("Arial", 9f);
                System.Drawing.Font fontBody = new System.Drawing.Font("Arial", 8.5f);

                // Padding order is left, right, top, bottom, so this gives 1 left, 2 top and 1
                // bottom.
                DevExpress.XtraPrinting.PaddingInfo summaryCaptionPadding = new DevExpress.XtraPrinting.PaddingInfo(1, 0, 2, 1);
                // A header row is built separately for each table, because a row can belong to
                // only one table.
                var row = new XRTableRow() {
                    Cells = {
                        new XRTableCell() {
                            Text="Subject",
                            Font=fontHeader,
                            WidthF = widthSubjectTitle,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom
                        },
                        new XRTableCell() {
                            Text="Earn/Req'd",
                            Font=fontHeader,
                            WidthF = widthEarned,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                            TextAlignment= DevExpress.XtraPrinting.TextAlignment.TopRight
                        },
                        new XRTableCell() {
                            Text="Need",
                            Font=fontHeader,
                            WidthF = widthNeed,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                            TextAlignment= DevExpress.XtraPrinting.TextAlignment.TopRight
                        }
                    }
                };
                // The header row goes in first, so the area rows appear under it.
                tableCore.Rows.Add(row);

                // The variable is reused, but this is a new row object with its own cells.
                row = new XRTableRow() {
                    Cells = {
                        new XRTableCell() {
                            Text="Subject",
                            Font=fontHeader,
                            WidthF = widthSubjectTitle,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom
                        },
                        new XRTableCell() {
                            Text="Earn/Req'd",
                            Font=fontHeader,
                            WidthF = widthEarned,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                            TextAlignment= DevExpress.XtraPrinting.TextAlignment.TopRight
                        },
                        new XRTableCell() {
                            Text="Need",
                            Font=fontHeader,
                            WidthF = widthNeed,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                            TextAlignment= DevExpress.XtraPrinting.TextAlignment.TopRight
                        }
                    }
                };
                tableCoreRight.Rows.Add(row);

                // The left table gets the larger half. For example, 5 areas give rowCount2 = 2 + 1
                // = 3, so 3 areas go left and 2 go right.
                var overflowRows = coreData.Areas.Count % 2;
                var rowCount1 = coreData.Areas.Count / 2;
                var rowCount2 = rowCount1 + overflowRows;

                // i counts areas across both tables, so the switch to the right table happens only
                // once.
                var i = 0;
                foreach (var area in coreData.Areas) {
                    // Areas keep their order: the first rowCount2 fill the left column, and the
                    // rest fill the right.
                    var table = i < rowCount2 ? tableCore : tableCoreRight;
                    var TR = new XRTableRow();
                    // Need is never negative, so an area with extra credits shows 0 in black. Red
                    // marks only areas still short.
                    var need = area.CreditsRequired - area.Earned;
                    if (need < 0) need = 0;
                    var needColor = need > 0 ? Color.Red : Color.Black;
                    var cells = TR.Cells;

                    var tableCellAreaTitle = new XRTableCell() {
                        Text = area.Title,
                        Font = fontBody,
                        WidthF = widthSubjectTitle,
                        Padding = summaryCaptionPadding
                    };

                    // Shows earned over required. For example, earned 3.5 and required 4 print
                    // "3.5/4.0", with need 0.5 in red.
                    var tableCellAreaData = new XRTableCell() {
                        Text = string.Format("{0}/{1}", String.Format(creditsFormat, area.Earned), String.Format(creditsFormat, area.CreditsRequired)),
                        Font = fontBodyLarger,
                        WidthF = widthEarned,
                        Padding = summaryCaptionPadding,
                        TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight
                    };

                    // Uses the clamped need, so an area with 4.5 earned of 4 required prints 0.0
                    // in black.
                    var tableCellAreaTitleNeed = new XRTableCell() {
                        Text = string.Format(creditsFormat, need),
                        Font = fontBodyLarger,
                        WidthF = widthNeed,
                        ForeColor=needColor,
                        Padding = summaryCaptionPadding,
                        TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight
                    };
                    // Cells are added in header order: subject, earned over required, then need.
                    cells.AddRange(new XRTableCell[] { tableCellAreaTitle, tableCellAreaData, tableCellAreaTitleNeed });

                    table.Rows.Add(TR);
                    i++;

                }
            }
        }

        /// <summary>
        /// Builds the term header row for one program block. The header cells come from the first
        /// line item's TermAssessments. Every line item in the program is expected to carry the
        /// same term columns. With no line items, the header row stays empty.
        /// </summary>
        private void Detail1_BeforePrint(object sender, PrintEventArgs e) {
            // The sender is Detail1. Its Report is DetailReport, whose current row is the program
            // being printed.
            var theBand = sender as DevExpress.XtraReports.UI.DetailBand;
            var program = (theBand.Report.GetCurrentRow() as TranscriptProgram);
            // The count check comes first, so TermAssessments is never read from the null that
            // FirstOrDefault returns for an empty list.
            var terms = program.ShortFormLineItems == null || program.ShortFormLineItems.Count == 0
                ? null
                : program.ShortFormLineItems.FirstOrDefault().TermAssessments;


            var table = ((XRControl)theBand).FindControl("tblTermHeaders", true) as XRTable;
            // Clears the designer placeholder row and the previous program's headers before
            // building new ones.
            table.Rows.Clear();

            var txtCourseTitleHeader = ((XRControl)theBand).FindControl("txtCourseTitleHeader", true) as XRLabel;

            // With the designed width of 164.93, the label column is 57.73 and 107.2 remains for
            // the terms.
            var TotalWidth = (float)table.WidthF;
            var TR = new XRTableRow() { WidthF = TotalWidth };

            if (terms != null && terms.Count > 0) {
                var labelWidthWidth = TotalWidth * 0.35f;
                // The course-number entry takes the 35% label width. Only the other entries share
                // the rest.
                var TermCount = (terms.Where(x => !x.IsCourseNumber)).Count();
                var termTitleWidth = (TotalWidth - labelWidthWidth) / TermCount;
                // Left padding shrinks as the number of terms grows. With a 164.93 wide table, the
                // label width is 57.73 and each of 3 terms gets 35.73. That term width times
                // (6-3)/15 = 0.2 gives an indent of 7. With 6 terms the indent is 0.
                var titleWidth = (int)(termTitleWidth * ((6 - (float)TermCount) / (6 + 9)));

                // Only the left padding varies. Top and bottom stay 1.
                var padding = new DevExpress.XtraPrinting.PaddingInfo(titleWidth, 0, 1, 1);
                var templatePadding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 1, 1);

                // Header cells are sorted by TermOrder. The grade row below adds cells in list
                // order, so the lists must already be in TermOrder for the columns to line up.
                foreach (var o in terms.OrderBy((x) => x.TermOrder)) {
                    // The course-number entry takes the label width and a fixed left padding of 2.
                    // Each term gets termTitleWidth and the computed indent.
                    var td = new XRTableCell() {
                        Text = o.TermAbbreviation,
                        WidthF = o.IsCourseNumber ? labelWidthWidth : termTitleWidth,
                        TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft,
                        Padding = o.IsCourseNumber ? templatePadding : padding
                    };
                    TR.Cells.Add(td);
                }
                table.Rows.Add(TR);
            }
        }


        /// <summary>
        /// Fills the grade cells for one course line. It is wired to Detail3, which prints once per
        /// line item, sorted by CourseTitle.
        /// </summary>
        private void Detail2_BeforePrint(object sender, PrintEventArgs e) {
            var theBand = sender as DevExpress.XtraReports.UI.DetailBand;
            // The current row of DetailReport2 is the line item being printed.
            var o = theBand.Report.GetCurrentRow();
            var ob = o as TranscriptMasterCourseLineItem;
            var table = ((XRControl)theBand).FindControl("tblTermAssessments", true) as XRTable;
            // Cleared before the type check, so no cells from the previous course are left over.
            table.Rows.Clear();
            // A row that is not a course line item leaves the table empty, with no placeholder
            // cells.
            if (ob == null) return;
            // An empty TermAssessments list also leaves the table empty.
            if (ob.TermAssessments != null && ob.TermAssessments.Count > 0) {
                var TotalWidth = (float)table.WidthF;
                // Uses the same formula and nearly the same table width as Detail1_BeforePrint.
                // With 3 terms, each grade cell is 35.73 wide and indented 7, like its header.
                var labelWidthWidth = TotalWidth * 0.35f;

                var TR = new XRTableRow() { WidthF = TotalWidth };
                var TermCount = (ob.TermAssessments.Where(x => !x.IsCourseNumber)).Count();
                var termTitleWidth = (TotalWidth - labelWidthWidth) / TermCount;
                var titleWidth = (int)(termTitleWidth * ((6 - (float)TermCount) / (6 + 9)));

                var padding = new DevExpress.XtraPrinting.PaddingInfo(titleWidth, 0, 1, 1);
                var templatePadding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 1, 1);

                foreach (var summaryAssessment in ob.TermAssessments) {
                    var TD = new XRTableCell();
                    var assessment = summaryAssessment.AssessmentDisplay;
                    // A letter grade derived from the percentage takes precedence over the raw
                    // AssessmentDisplay whenever it is non-empty.
                    if (!string.IsNullOrEmpty(summaryAssessment.AssessmentPercentageAsLetterGrade)) assessment = summaryAssessment.AssessmentPercentageAsLetterGrade;
                    TD.Text = assessment;
                    TD.WidthF = summaryAssessment.IsCourseNumber ? labelWidthWidth : termTitleWidth;
                    TD.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
                    TD.Padding = summaryAssessment.IsCourseNumber ? templatePadding : padding;
                    TR.Cells.Add(TD);
                }
                table.Rows.Add(TR);
            }
        }

        /// <summary>
        /// Runs per page header. When the address is shown, the info line sits 2 units below the
        /// address panel. When this student has no address, it sits below the name, so no blank gap
        /// is left.
        /// </summary>
        private void txtStudentInfo_BeforePrint(object sender, PrintEventArgs e) {
            // Only an explicit true moves the label here. False is handled once in the report's
            // BeforePrint, and null keeps the designed top of 28.
            var ShowStudentPrimaryAddressInHeader = Parameters["ShowStudentPrimaryAddressInHeader"].Value as bool?;
            if (ShowStudentPrimaryAddressInHeader == true) {
                // The sender is the label itself, despite the variable's name.
                var theBand = sender as XRLabel;
                var transcript = (GetCurrentRow() as ReportDatasources.Transcripts.Transcript);
                if (string.IsNullOrEmpty(transcript.StudentPrimaryAddressForDisplay)) {
                    // Searched from the report root because the name label sits in PageHeader, not
                    // inside this label.
                    var labelStudentName = ((XRControl)theBand.Report).FindControl("txtStudentName", true) as XRLabel;
                    theBand.TopF = labelStudentName.BottomF + 2f;
                }
                else {
                    var panelStudentAddress = ((XRControl)theBand.Report).FindControl("panelStudentAddress", true) as XRPanel;
                    // With the panel at y 14 and 14 high, the info line sits at 30.
                    theBand.TopF = panelStudentAddress.BottomF + 2f;
                }
            }
        }


        private void txtHonorsText_BeforePrint(object sender, PrintEventArgs e) {

        }

        /// <summary>
        /// The container holds objectDataSource1, so it is disposed before the base report.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The placeholder rows in tblTermHeaders, tblTermAssessments and both
        /// core requirement tables are cleared and rebuilt at print time. Their cells and weights
        /// here only affect the designer view.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.picLogo1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtStudentInfo = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentName = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSchoolAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSchoolTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.panelStudentAddress = new DevExpress.XtraReports.UI.XRPanel();
            this.txtStudentAddressDisplay = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine4 = new DevExpress.XtraReports.UI.XRLine();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.headerStudentAdmission = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.tblTermHeaders = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitleHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport2 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            this.txtCourseCredits = new DevExpress.XtraReports.UI.XRLabel();
            this.tblTermAssessments = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.txtCourseTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter1 = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.panelCommunityService = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.panelCoreRequirement = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.tblCoreRequirementRight = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.tblCoreRequirementLeft = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSignatureText = new DevExpress.XtraReports.UI.XRLabel();
            this.footerStudentAdmission = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.ReportTitles = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TopMarginStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.OddRow = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ReportTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.CenteredVeryLargeTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ProgramTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleA = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleB = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptMainHeaders = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSummaryHeaderGrey = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSummaryHeaderBlack = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSchoolTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.FootnoteText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.MiniText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleVeryLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleMedium = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBigger = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GreyBackground = new DevExpress.XtraReports.UI.XRControlStyle();
            this.footerPageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.txtHonorsText = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.panelFooterLine = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.pageinfoPrintedDate = new DevExpress.XtraReports.UI.XRPageInfo();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblTermHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblTermAssessments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblCoreRequirementRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblCoreRequirementLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.HeightF = 0F;
            this.Detail.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 24F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 9.892826F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.picLogo1,
            this.txtStudentInfo,
            this.txtStudentName,
            this.txtSchoolAddress,
            this.txtSchoolTitle,
            this.panelStudentAddress});
            this.PageHeader.HeightF = 50.29167F;
            this.PageHeader.Name = "PageHeader";
            // 
            // picLogo1
            // 
            this.picLogo1.LocationFloat = new DevExpress.Utils.PointFloat(0.0001589457F, 0F);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.SizeF = new System.Drawing.SizeF(113.9756F, 41.99997F);
            this.picLogo1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
            // 
            // txtStudentInfo
            // 
            this.txtStudentInfo.CanShrink = true;
            this.txtStudentInfo.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentInfoDisplayForShortForm")});
            this.txtStudentInfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStudentInfo.LocationFloat = new DevExpress.Utils.PointFloat(385.1192F, 27.99997F);
            this.txtStudentInfo.Name = "txtStudentInfo";
            this.txtStudentInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtStudentInfo.SizeF = new System.Drawing.SizeF(404.8806F, 14F);
            this.txtStudentInfo.StylePriority.UseFont = false;
            this.txtStudentInfo.StylePriority.UseTextAlignment = false;
            this.txtStudentInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtStudentInfo.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.txtStudentInfo_BeforePrint);
            // 
            // txtStudentName
            // 
            this.txtStudentName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentNameDisplay")});
            this.txtStudentName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStudentName.LocationFloat = new DevExpress.Utils.PointFloat(410.1612F, 0F);
            this.txtStudentName.Name = "txtStudentName";
            this.txtStudentName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtStudentName.SizeF = new System.Drawing.SizeF(379.8389F, 14F);
            this.txtStudentName.StylePriority.UseFont = false;
            this.txtStudentName.StylePriority.UseTextAlignment = false;
            this.txtStudentName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtSchoolAddress
            // 
            this.txtSchoolAddress.CanShrink = true;
            this.txtSchoolAddress.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SchoolAddressDisplay")});
            this.txtSchoolAddress.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSchoolAddress.LocationFloat = new DevExpress.Utils.PointFloat(129.4068F, 16F);
            this.txtSchoolAddress.Multiline = true;
            this.txtSchoolAddress.Name = "txtSchoolAddress";
            this.txtSchoolAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtSchoolAddress.SizeF = new System.Drawing.SizeF(255.7124F, 25.99997F);
            this.txtSchoolAddress.StylePriority.UseFont = false;
            this.txtSchoolAddress.StylePriority.UsePadding = false;
            this.txtSchoolAddress.StylePriority.UseTextAlignment = false;
            this.txtSchoolAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // txtSchoolTitle
            // 
            this.txtSchoolTitle.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SchoolTitle")});
            this.txtSchoolTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSchoolTitle.LocationFloat = new DevExpress.Utils.PointFloat(129.4068F, 0F);
            this.txtSchoolTitle.Name = "txtSchoolTitle";
            this.txtSchoolTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtSchoolTitle.SizeF = new System.Drawing.SizeF(280.7541F, 16F);
            this.txtSchoolTitle.StylePriority.UseFont = false;
            this.txtSchoolTitle.StylePriority.UsePadding = false;
            this.txtSchoolTitle.StylePriority.UseTextAlignment = false;
            this.txtSchoolTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // panelStudentAddress
            // 
            this.panelStudentAddress.AnchorHorizontal = DevExpress.XtraReports.UI.HorizontalAnchorStyles.Right;
            this.panelStudentAddress.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtStudentAddressDisplay});
            this.panelStudentAddress.LocationFloat = new DevExpress.Utils.PointFloat(410.1608F, 14F);
            this.panelStudentAddress.Name = "panelStudentAddress";
            this.panelStudentAddress.SizeF = new System.Drawing.SizeF(389.8393F, 14F);
            this.panelStudentAddress.SnapLinePadding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // txtStudentAddressDisplay
            // 
            this.txtStudentAddressDisplay.CanShrink = true;
            this.txtStudentAddressDisplay.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentPrimaryAddressForDisplay")});
            this.txtStudentAddressDisplay.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStudentAddressDisplay.LocationFloat = new DevExpress.Utils.PointFloat(13.48077F, 1.239777E-05F);
            this.txtStudentAddressDisplay.Name = "txtStudentAddressDisplay";
            this.txtStudentAddressDisplay.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtStudentAddressDisplay.SizeF = new System.Drawing.SizeF(366.3586F, 14F);
            this.txtStudentAddressDisplay.StylePriority.UseFont = false;
            this.txtStudentAddressDisplay.StylePriority.UseTextAlignment = false;
            this.txtStudentAddressDisplay.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLine4
            // 
            this.xrLine4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 42.87497F);
            this.xrLine4.Name = "xrLine4";
            this.xrLine4.SizeF = new System.Drawing.SizeF(385.119F, 2F);
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Transcript);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // headerStudentAdmission
            // 
            this.headerStudentAdmission.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("Lastname", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("Firstname", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("AdmissionID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.headerStudentAdmission.HeightF = 0F;
            this.headerStudentAdmission.Name = "headerStudentAdmission";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.DetailReport2,
            this.ReportFooter});
            this.DetailReport.DataMember = "Programs";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBandExceptFirstEntry;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.tblTermHeaders,
            this.xrLabel8,
            this.txtCourseTitleHeader,
            this.xrLine4});
            this.Detail1.HeightF = 49F;
            this.Detail1.KeepTogetherWithDetailReports = true;
            this.Detail1.MultiColumn.ColumnCount = 2;
            this.Detail1.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail1.Name = "Detail1";
            this.Detail1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail1_BeforePrint);
            // 
            // xrLabel4
            // 
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(338.0367F, 22.99999F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(47.08237F, 19.87501F);
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Credits";
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // tblTermHeaders
            // 
            this.tblTermHeaders.LocationFloat = new DevExpress.Utils.PointFloat(173.1081F, 23.00001F);
            this.tblTermHeaders.Name = "tblTermHeaders";
            this.tblTermHeaders.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.tblTermHeaders.SizeF = new System.Drawing.SizeF(164.9286F, 19.87499F);
            this.tblTermHeaders.StylePriority.UseTextAlignment = false;
            this.tblTermHeaders.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Text = "xrTableCell1";
            this.xrTableCell4.Weight = 1D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Text = "xrTableCell2";
            this.xrTableCell5.Weight = 1D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Text = "xrTableCell3";
            this.xrTableCell6.Weight = 1.4229007164326015D;
            // 
            // xrLabel8
            // 
            this.xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.ShortFormDisplay")});
            this.xrLabel8.Font = new System.Drawing.Font("Arial", 9F);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(385.119F, 20.91667F);
            this.xrLabel8.StyleName = "TranscriptSummaryHeaderBlack";
            this.xrLabel8.StylePriority.UseFont = false;
            // 
            // txtCourseTitleHeader
            // 
            this.txtCourseTitleHeader.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.CourseHeaderTitle")});
            this.txtCourseTitleHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 22.99999F);
            this.txtCourseTitleHeader.Name = "txtCourseTitleHeader";
            this.txtCourseTitleHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCourseTitleHeader.SizeF = new System.Drawing.SizeF(173.1081F, 19.875F);
            this.txtCourseTitleHeader.StylePriority.UseTextAlignment = false;
            this.txtCourseTitleHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // DetailReport2
            // 
            this.DetailReport2.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail3,
            this.ReportFooter1});
            this.DetailReport2.DataMember = "Programs.ShortFormLineItems";
            this.DetailReport2.DataSource = this.objectDataSource1;
            this.DetailReport2.Level = 0;
            this.DetailReport2.Name = "DetailReport2";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCourseCredits,
            this.tblTermAssessments,
            this.txtCourseTitle});
            this.Detail3.HeightF = 14.29901F;
            this.Detail3.Name = "Detail3";
            this.Detail3.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("CourseTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail3.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint);
            // 
            // txtCourseCredits
            // 
            this.txtCourseCredits.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.ShortFormLineItems.CreditsEarned", "{0:#.0000}")});
            this.txtCourseCredits.Font = new System.Drawing.Font("Arial", 8.25F);
            this.txtCourseCredits.LocationFloat = new DevExpress.Utils.PointFloat(338.0368F, 0F);
            this.txtCourseCredits.Name = "txtCourseCredits";
            this.txtCourseCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCourseCredits.SizeF = new System.Drawing.SizeF(47.08237F, 14.29901F);
            this.txtCourseCredits.StylePriority.UseFont = false;
            this.txtCourseCredits.StylePriority.UseTextAlignment = false;
            this.txtCourseCredits.Text = " ";
            this.txtCourseCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // tblTermAssessments
            // 
            this.tblTermAssessments.Font = new System.Drawing.Font("Arial", 8.25F);
            this.tblTermAssessments.LocationFloat = new DevExpress.Utils.PointFloat(173.1081F, 0F);
            this.tblTermAssessments.Name = "tblTermAssessments";
            this.tblTermAssessments.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.tblTermAssessments.SizeF = new System.Drawing.SizeF(164.9287F, 14.29901F);
            this.tblTermAssessments.StylePriority.UseFont = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Font = new System.Drawing.Font("Arial", 8F);
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.StylePriority.UseFont = false;
            this.xrTableCell1.Text = "xrTableCell1";
            this.xrTableCell1.Weight = 1D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Text = "xrTableCell2";
            this.xrTableCell2.Weight = 1D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Font = new System.Drawing.Font("Arial", 8.25F);
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StylePriority.UseFont = false;
            this.xrTableCell3.Text = "xrTableCell3";
            this.xrTableCell3.Weight = 0.9602469467150092D;
            // 
            // txtCourseTitle
            // 
            this.txtCourseTitle.CanGrow = false;
            this.txtCourseTitle.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.ShortFormLineItems.CourseTitle")});
            this.txtCourseTitle.Font = new System.Drawing.Font("Arial", 8.25F);
            this.txtCourseTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtCourseTitle.Name = "txtCourseTitle";
            this.txtCourseTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCourseTitle.SizeF = new System.Drawing.SizeF(173.1081F, 14.29901F);
            this.txtCourseTitle.StylePriority.UseFont = false;
            // 
            // ReportFooter1
            // 
            this.ReportFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel12,
            this.xrLabel11});
            this.ReportFooter1.HeightF = 27.27085F;
            this.ReportFooter1.KeepTogether = true;
            this.ReportFooter1.Name = "ReportFooter1";
            // 
            // xrLabel12
            // 
            this.xrLabel12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.ProgramGPADescription")});
            this.xrLabel12.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2.430566F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(221.2919F, 23F);
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel11
            // 
            this.xrLabel11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.ProgramTotalCreditsDesciprtion")});
            this.xrLabel11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(221.2919F, 2.430566F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(163.8272F, 22.99998F);
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.panelCommunityService,
            this.xrLabel17,
            this.xrLabel16,
            this.xrLine1,
            this.panelCoreRequirement,
            this.txtSignatureText});
            this.ReportFooter.HeightF = 80.27357F;
            this.ReportFooter.KeepTogether = true;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.ReportFooter_BeforePrint);
            // 
            // panelCommunityService
            // 
            this.panelCommunityService.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2,
            this.xrLabel1});
            this.panelCommunityService.LocationFloat = new DevExpress.Utils.PointFloat(0.001463974F, 2.000005F);
            this.panelCommunityService.Name = "panelCommunityService";
            this.panelCommunityService.SizeF = new System.Drawing.SizeF(385.1175F, 19.79168F);
            // 
            // xrLabel2
            // 
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(124.3909F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(117.5438F, 19.79168F);
            this.xrLabel2.Text = "20.0 hrs";
            // 
            // xrLabel1
            // 
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(124.3909F, 19.79168F);
            this.xrLabel1.Text = "Community Service:";
            // 
            // xrLabel17
            // 
            this.xrLabel17.CanShrink = true;
            this.xrLabel17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ReportMessage")});
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(397.9171F, 31.7653F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(402.0832F, 22.91669F);
            this.xrLabel17.StylePriority.UsePadding = false;
            // 
            // xrLabel16
            // 
            this.xrLabel16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CummulativeGPADescription")});
            this.xrLabel16.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(397.917F, 13.45838F);
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(402.0832F, 18.30697F);
            this.xrLabel16.StylePriority.UseFont = false;
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(799.9998F, 2F);
            // 
            // panelCoreRequirement
            // 
            this.panelCoreRequirement.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel15,
            this.tblCoreRequirementRight,
            this.tblCoreRequirementLeft,
            this.xrLabel14});
            this.panelCoreRequirement.LocationFloat = new DevExpress.Utils.PointFloat(0F, 21.79169F);
            this.panelCoreRequirement.Name = "panelCoreRequirement";
            this.panelCoreRequirement.SizeF = new System.Drawing.SizeF(385.119F, 58.48188F);
            // 
            // xrLabel15
            // 
            this.xrLabel15.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CoreRequirementSummary.SummaryDescription")});
            this.xrLabel15.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(70.83334F, 9.999996F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(314.2856F, 19.76531F);
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // tblCoreRequirementRight
            // 
            this.tblCoreRequirementRight.LocationFloat = new DevExpress.Utils.PointFloat(197.5261F, 29.7653F);
            this.tblCoreRequirementRight.Name = "tblCoreRequirementRight";
            this.tblCoreRequirementRight.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4});
            this.tblCoreRequirementRight.SizeF = new System.Drawing.SizeF(187.593F, 25F);
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell10,
            this.xrTableCell11,
            this.xrTableCell12});
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.Text = "xrTableCell10";
            this.xrTableCell10.Weight = 1.1219150110375276D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.Text = "xrTableCell11";
            this.xrTableCell11.Weight = 1D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.Text = "xrTableCell12";
            this.xrTableCell12.Weight = 1D;
            // 
            // tblCoreRequirementLeft
            // 
            this.tblCoreRequirementLeft.LocationFloat = new DevExpress.Utils.PointFloat(0F, 29.76533F);
            this.tblCoreRequirementLeft.Name = "tblCoreRequirementLeft";
            this.tblCoreRequirementLeft.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            this.tblCoreRequirementLeft.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.tblCoreRequirementLeft.SizeF = new System.Drawing.SizeF(186.5885F, 25F);
            this.tblCoreRequirementLeft.StylePriority.UsePadding = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCell8,
            this.xrTableCell9});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Text = "xrTableCell7";
            this.xrTableCell7.Weight = 1D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.Text = "xrTableCell8";
            this.xrTableCell8.Weight = 1D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.Text = "xrTableCell9";
            this.xrTableCell9.Weight = 1D;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(70.83334F, 19.76537F);
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UsePadding = false;
            this.xrLabel14.Text = "Summary:";
            // 
            // txtSignatureText
            // 
            this.txtSignatureText.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Bottom;
            this.txtSignatureText.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.txtSignatureText.CanGrow = false;
            this.txtSignatureText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.txtSignatureText.LocationFloat = new DevExpress.Utils.PointFloat(397.9172F, 57.27357F);
            this.txtSignatureText.Name = "txtSignatureText";
            this.txtSignatureText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.txtSignatureText.SizeF = new System.Drawing.SizeF(402.0833F, 23F);
            this.txtSignatureText.StylePriority.UseBorders = false;
            this.txtSignatureText.StylePriority.UseFont = false;
            this.txtSignatureText.StylePriority.UsePadding = false;
            this.txtSignatureText.StylePriority.UseTextAlignment = false;
            this.txtSignatureText.Text = "[Parameters.SignatureText]";
            this.txtSignatureText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // footerStudentAdmission
            // 
            this.footerStudentAdmission.HeightF = 0F;
            this.footerStudentAdmission.Name = "footerStudentAdmission";
            // 
            // ReportTitles
            // 
            this.ReportTitles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ReportTitles.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ReportTitles.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitles.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ReportTitles.Name = "ReportTitles";
            // 
            // TopMarginStyle
            // 
            this.TopMarginStyle.Name = "TopMarginStyle";
            this.TopMarginStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 150, 0, 100F);
            // 
            // OddRow
            // 
            this.OddRow.BackColor = System.Drawing.Color.Gainsboro;
            this.OddRow.Name = "OddRow";
            this.OddRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // ReportTitle
            // 
            this.ReportTitle.Font = new System.Drawing.Font("Arial", 16F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitle.Name = "ReportTitle";
            // 
            // CenteredVeryLargeTitle
            // 
            this.CenteredVeryLargeTitle.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CenteredVeryLargeTitle.Name = "CenteredVeryLargeTitle";
            this.CenteredVeryLargeTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // ProgramTitle
            // 
            this.ProgramTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.ProgramTitle.Name = "ProgramTitle";
            this.ProgramTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.ProgramTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupTitleA
            // 
            this.GroupTitleA.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleA.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 1, 0, 100F);
            // 
            // GroupTitleB
            // 
            this.GroupTitleB.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupTitleB.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 1, 0, 100F);
            // 
            // GroupHeader1BoldItalic
            // 
            this.GroupHeader1BoldItalic.Font = new System.Drawing.Font("Arial", 16F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Font = new System.Drawing.Font("Arial", 16F);
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.GroupHeader1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupText
            // 
            this.GroupText.Font = new System.Drawing.Font("Arial", 9F);
            this.GroupText.Name = "GroupText";
            this.GroupText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // TranscriptMainHeaders
            // 
            this.TranscriptMainHeaders.BackColor = System.Drawing.Color.Black;
            this.TranscriptMainHeaders.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptMainHeaders.ForeColor = System.Drawing.Color.White;
            this.TranscriptMainHeaders.Name = "TranscriptMainHeaders";
            this.TranscriptMainHeaders.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptMainHeaders.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderGrey
            // 
            this.TranscriptSummaryHeaderGrey.BackColor = System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.BorderColor = System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSummaryHeaderGrey.ForeColor = System.Drawing.Color.White;
            this.TranscriptSummaryHeaderGrey.Name = "TranscriptSummaryHeaderGrey";
            this.TranscriptSummaryHeaderGrey.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderGrey.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderBlack
            // 
            this.TranscriptSummaryHeaderBlack.BackColor = System.Drawing.Color.Black;
            this.TranscriptSummaryHeaderBlack.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.TranscriptSummaryHeaderBlack.ForeColor = System.Drawing.Color.White;
            this.TranscriptSummaryHeaderBlack.Name = "TranscriptSummaryHeaderBlack";
            this.TranscriptSummaryHeaderBlack.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderBlack.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSchoolTitle
            // 
            this.TranscriptSchoolTitle.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSchoolTitle.Name = "TranscriptSchoolTitle";
            this.TranscriptSchoolTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.TranscriptSchoolTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // FootnoteText
            // 
            this.FootnoteText.Font = new System.Drawing.Font("Arial", 8F);
            this.FootnoteText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FootnoteText.Name = "FootnoteText";
            this.FootnoteText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.FootnoteText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // MiniText
            // 
            this.MiniText.Font = new System.Drawing.Font("Arial", 8F);
            this.MiniText.Name = "MiniText";
            this.MiniText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBoldItalic
            // 
            this.GroupTextBoldItalic.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBoldItalic.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBold
            // 
            this.GroupTextBold.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBold.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupTextBold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3Bold
            // 
            this.GroupHeader3Bold.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3BoldItalic
            // 
            this.GroupHeader3BoldItalic.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3BoldItalic.Name = "GroupHeader3BoldItalic";
            this.GroupHeader3BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4Bold
            // 
            this.GroupHeader4Bold.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4BoldItalic
            // 
            this.GroupHeader4BoldItalic.Font = new System.Drawing.Font("Arial", 10F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.GroupHeader4BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TitleVeryLarge
            // 
            this.TitleVeryLarge.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleVeryLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleMedium
            // 
            this.TitleMedium.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleMedium.Name = "TitleMedium";
            this.TitleMedium.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleLarge
            // 
            this.TitleLarge.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            // 
            // GroupTextBigger
            // 
            this.GroupTextBigger.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTextBigger.Name = "GroupTextBigger";
            this.GroupTextBigger.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupTextBigger.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GreyBackground
            // 
            this.GreyBackground.BackColor = System.Drawing.Color.Gainsboro;
            this.GreyBackground.Name = "GreyBackground";
            // 
            // footerPageFooter
            // 
            this.footerPageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtHonorsText,
            this.xrLabel21,
            this.xrLabel19,
            this.xrLabel18,
            this.panelFooterLine});
            this.footerPageFooter.HeightF = 93.98612F;
            this.footerPageFooter.Name = "footerPageFooter";
            // 
            // txtHonorsText
            // 
            this.txtHonorsText.CanShrink = true;
            this.txtHonorsText.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.txtHonorsText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.txtHonorsText.LocationFloat = new DevExpress.Utils.PointFloat(0.0001589457F, 20.00001F);
            this.txtHonorsText.Name = "txtHonorsText";
            this.txtHonorsText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtHonorsText.SizeF = new System.Drawing.SizeF(799.9997F, 20F);
            this.txtHonorsText.StyleName = "GroupText";
            this.txtHonorsText.StylePriority.UseFont = false;
            this.txtHonorsText.StylePriority.UseForeColor = false;
            this.txtHonorsText.StylePriority.UsePadding = false;
            this.txtHonorsText.StylePriority.UseTextAlignment = false;
            this.txtHonorsText.Text = "txtHonorsText";
            this.txtHonorsText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.CanGrow = false;
            this.xrLabel21.CanShrink = true;
            this.xrLabel21.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.xrLabel21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(799.9998F, 20F);
            this.xrLabel21.StyleName = "FootnoteText";
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UseForeColor = false;
            this.xrLabel21.StylePriority.UsePadding = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "* Class not counted in GPA.";
            this.xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel21.WordWrap = false;
            // 
            // xrLabel19
            // 
            this.xrLabel19.CanShrink = true;
            this.xrLabel19.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TranscriptMessage")});
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(0.000890096F, 58.75003F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(799.9996F, 16.75F);
            this.xrLabel19.StyleName = "GroupText";
            this.xrLabel19.StylePriority.UsePadding = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel18
            // 
            this.xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel18.CanShrink = true;
            this.xrLabel18.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AssessmentSummary")});
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40.00003F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 100F);
            this.xrLabel18.SizeF = new System.Drawing.SizeF(799.9998F, 18.75F);
            this.xrLabel18.StyleName = "MiniText";
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UsePadding = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // panelFooterLine
            // 
            this.panelFooterLine.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo2,
            this.xrLabel20,
            this.pageinfoPrintedDate});
            this.panelFooterLine.LocationFloat = new DevExpress.Utils.PointFloat(0.001465833F, 75.50002F);
            this.panelFooterLine.Name = "panelFooterLine";
            this.panelFooterLine.SizeF = new System.Drawing.SizeF(799.999F, 18.4861F);
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Tag", null, "StudentNameDisplay")});
            this.xrPageInfo2.Format = "Page {0} of {1}";
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(707.999F, 0F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo2.RunningBand = this.headerStudentAdmission;
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(92F, 16.75F);
            this.xrPageInfo2.StyleName = "GroupText";
            this.xrPageInfo2.StylePriority.UseTextAlignment = false;
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrLabel20
            // 
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(143.4984F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(564.5005F, 16.75F);
            this.xrLabel20.StyleName = "GroupText";
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "Detailed Transcript for: [StudentNameDisplay]";
            this.xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // pageinfoPrintedDate
            // 
            this.pageinfoPrintedDate.Format = "Printed: {0:d}";
            this.pageinfoPrintedDate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.pageinfoPrintedDate.Name = "pageinfoPrintedDate";
            this.pageinfoPrintedDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.pageinfoPrintedDate.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.pageinfoPrintedDate.SizeF = new System.Drawing.SizeF(131F, 16.75F);
            this.pageinfoPrintedDate.StyleName = "GroupText";
            this.pageinfoPrintedDate.StylePriority.UseTextAlignment = false;
            this.pageinfoPrintedDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // TranscriptShortFormReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.PageHeader,
            this.headerStudentAdmission,
            this.DetailReport,
            this.footerStudentAdmission,
            this.footerPageFooter});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margins = new System.Drawing.Printing.Margins(25, 25, 24, 10);
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.ReportTitles,
            this.TopMarginStyle,
            this.OddRow,
            this.ReportTitle,
            this.CenteredVeryLargeTitle,
            this.ProgramTitle,
            this.GroupTitleA,
            this.GroupTitleB,
            this.GroupHeader1BoldItalic,
            this.GroupHeader1,
            this.GroupHeader4,
            this.GroupText,
            this.GroupHeader2,
            this.GroupHeader3,
            this.TranscriptMainHeaders,
            this.TranscriptSummaryHeaderGrey,
            this.TranscriptSummaryHeaderBlack,
            this.TranscriptSchoolTitle,
            this.FootnoteText,
            this.MiniText,
            this.GroupTextBoldItalic,
            this.GroupTextBold,
            this.GroupHeader3Bold,
            this.GroupHeader3BoldItalic,
            this.GroupHeader4Bold,
            this.GroupHeader4BoldItalic,
            this.TitleVeryLarge,
            this.TitleMedium,
            this.TitleLarge,
            this.GroupTextBigger,
            this.GreyBackground});
            this.Version = "15.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.TranscriptShortFormReport_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblTermHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblTermAssessments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblCoreRequirementRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblCoreRequirementLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }

}
