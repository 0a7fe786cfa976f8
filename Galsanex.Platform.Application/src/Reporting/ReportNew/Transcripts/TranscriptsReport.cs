/*
 * Defines a DevExpress report that prints a transcript for each student and files those
 * transcripts as documents. The constructor builds the bands in InitializeComponent and then
 * registers the report parameters in Init. The designer's expressions, the BeforePrint handlers
 * and CalculateFileName all read those parameters by name. The report-wide BeforePrint handler
 * runs once to load the logo, apply decimal places and honors text from client settings, and hide
 * header and footer controls. The per-band handlers switch the community service columns on or off
 * each time their band prints. DoWriteFor stamps the student's AdmissionID into the caller's
 * parameters, derives a per-student file name and hands the report to DevExpressReportHelper,
 * while the remaining properties feed the parameter screen with pick lists and their dependencies,
 * starting values, labels, help text and the one validation rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts;
using DevExpress.XtraReports.UI;
using System.IO;
using Galsanex.Platform.Application.ClientSettings;
using System.Web.Script.Serialization;
using DevExpress.XtraReports.Parameters;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Transcripts
{
    using System.Drawing.Printing;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Data;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraPrinting;
    
    /// <summary>
    /// Transcript report over Transcript objects, grouped per student by last name, first name and
    /// admission. Each student gets their programs, with course lines grouped by department and
    /// sorted by term start then class title, and each program's term summaries. A closing footer
    /// holds the overall totals, notes and signature. That footer breaks the page after every
    /// student except the last, and the page count restarts with each student group.
    /// </summary>
    public class TranscriptsReport : DevExpressReportWrapper
    {

        /// <summary>
        /// A fresh TranscriptsQuery is built on every read, so no query object is shared between
        /// callers or runs.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get { return new TranscriptsQuery(); }
        }

        /// <summary>
        /// Both flags are fixed to true, with no check of the user or the parameters.
        /// </summary>
        public override bool CanDesign { get { return true; } }

        public override bool CanPublish { get { return true; } }

        /// <summary>
        /// The TRANSCRIPTREPORT enum name, as text, is this report's document type. DoWriteFor
        /// files each student's copy under STUDENTREPORT, so the two types differ for the same
        /// report.
        /// </summary>
        public override string DocumentMetaDataReportType
        {
            get
            {
                return ReportType.TRANSCRIPTREPORT.ToString();
            }
        }

        /// <summary>
        /// Files one student's transcript as a document. DataObject must be a Transcript and
        /// Parameters must hold GatherTermID, since both are dereferenced without checks. The
        /// document is written under the student report type, with the student and admission IDs as
        /// extra data.
        /// </summary>
        public static ValidationResultCollection DoWriteFor(object DataObject, ParameterDictionary Parameters, DevExpressReportWrapper THIS, string TitleWord)
        {
            var t = DataObject as Reporting.ReportDatasources.Transcripts.Transcript;
            var runForTermID = Parameters.GetValueOr<Guid?>("GatherTermID", null);
            // The term is used only for its Title at the end of the document title. A missing
            // GatherTermID makes .Value throw InvalidOperationException before anything is
            // written.
            var runForTerm = Term.App.Get(runForTermID.Value);
            var admissionID = t.AdmissionID;
            // The student ID is not on the Transcript, so it comes from the admission record,
            // which costs one lookup per student written.
            var admission = Admission.App.Get(admissionID);
            var studentID = admission.StudentID;

            var extraData = new Dictionary<string, string>();

            // Both IDs go out as strings under these fixed keys, and anything that reads the extra
            // data back must use the same names.
            extraData["StudentID"] = studentID.ToString();
            extraData["AdmissionID"] = admissionID.ToString();
            // E.g. TitleWord "Transcript" and a term titled "Fall 2014" give "Transcript for
            // <student name> - Fall 2014".
            string title = String.Format("{1} for {0} - {2}", t.StudentNameDisplay, TitleWord, runForTerm.Title);

            //modify the parameters so that filename is customized for this particular student, so that they will not overwrite each other as they are all written at the same time
            ((Dictionary<string, object>)Parameters)["AdmissionID"] = admissionID;
            // Parameters now carries this student's AdmissionID, so the file name starts with the
            // student's first and last name rather than the program title. The change is made on
            // the caller's own dictionary and is still there after this returns.
            var filename = new TranscriptsReport().CalculateFileName(Parameters);

            // THIS is the report that is actually written; the new TranscriptsReport above only
            // computes the name. The helper's ValidationResultCollection is passed back to the
            // caller as is.
            var validationCollection = DevExpressReportHelper.WriteReportToDocuments(THIS, ReportType.STUDENTREPORT.ToString(), title, filename, extraData);

            return validationCollection;
        }

        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            // DoWriteFor is static and takes the report and the title word as arguments, so
            // another DevExpressReportWrapper can file its own copies through the same steps with
            // a different word.
            return DoWriteFor(DataObject, Parameters, this, "Transcript");
        }

        /// <summary>
        /// Builds the file name from whichever parameters are present and skips the rest. E.g. an
        /// admission for First Last, start term code FA14 and end term code SP15 give
        /// "First_Last-Transcript-FA14-SP15". With no terms the name ends in "Transcript-".
        /// </summary>
        public override string CalculateFileName(ParameterDictionary Parameters)
        {
            // Every parameter is read as Guid? with null as the fallback, and each lookup below
            // runs only when its ID is present.
            var admissionID = Parameters.GetValueOr<Guid?>("AdmissionID", null);
            var runForProgramID = Parameters.GetValueOr<Guid?>("RunForProgramID", null);
            var startTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptStartTermID", null);
            var endTermID = Parameters.GetValueOr<Guid?>("IncludeOnTranscriptEndTermID", null);
            // The admission is resolved to a person only to get Firstname and Lastname for the
            // name prefix.
            var admissionObject = admissionID == null ? null : Person.App.GetByAdmissionID(admissionID.Value);
            var runForProgram = runForProgramID == null ? null : Program.App.Get(runForProgramID.Value);
            // Start and end terms are looked up separately and either may be absent. E.g. with
            // only a start term coded FA14 and no admission or program, the result is
            // "Transcript-FA14".
            var startTerm = startTermID == null ? null : Term.App.Get(startTermID.Value);
            var endTerm = endTermID == null ? null : Term.App.Get(endTermID.Value);

            // The name is built in three parts: an optional prefix, the fixed word, then optional
            // term codes or titles.
            string filename = "";
            // The student's name takes precedence; the program title is used only when no
            // admission is given.
            if (admissionObject != null)
                filename += string.Format("{0}_{1}", admissionObject.Firstname, admissionObject.Lastname);
            else if (runForProgram != null)
                filename += runForProgram.Title;

            // Without a prefix the name starts at "Transcript-".
            if(!String.IsNullOrEmpty(filename))
                filename += "-";

            filename += "Transcript-";
            if (startTerm != null)
            {
                // The term code is preferred; the title is the fallback when the code is null or
                // empty.
                if (!String.IsNullOrEmpty(startTerm.Code))
                    filename += startTerm.Code;
                else
                    filename += startTerm.Title;
            }

            if (endTerm != null)
            {
                // The name already ends in a dash when no start term was written, so this avoids
                // "--".
                if (!filename.EndsWith("-"))
                    filename += "-";

                if (!String.IsNullOrEmpty(endTerm.Code))
                    filename += endTerm.Code;
                else
                    filename += endTerm.Title;
            }

            // E.g. program "Grade 12", no admission, no start term and end term code SP15: "Grade
            // 12" plus "-" plus "Transcript-", then SP15 with no extra dash, giving "Grade
            // 12-Transcript-SP15".
            return filename;
        }

        /// <summary>
        /// Runs once before the report prints. All steps share one try block, so an exception in
        /// any step skips every step after it, and those controls print as the designer set them.
        /// </summary>
        private void TranscriptsReport_BeforePrint(object sender, PrintEventArgs e)
        {

            try
            {
                // Parameters here is the report's DevExpress parameter collection filled in Init,
                // so each lookup returns a Parameter whose Value is read below.
                var param = Parameters["ShowLogoInHeader"];
                // The logo needs an explicit true. Null or any non-bool value leaves the picture
                // box without an image.
                if (param != null && param.Value as Nullable<bool> == true)
                {
                    Bitmap logo = null;

                    //get hosting environment root dir and filename
                    HttpContext context = HttpContext.Current;

                    //if running inside of website, use logo loaded from file on drive.
                    if (context != null)
                    {
                        // HttpContext.Current is null outside a web request, so reports built
                        // elsewhere get no logo. The path is mapped from the site root, and
                        // nothing is shown if the file is not on disk.
                        string url = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");

                        //load the logo from the file on the disk.
                        if (File.Exists(url))
                        {
                            // A file that exists but cannot be read as an image throws here. That
                            // ends the try block before any decimal or visibility setting is
                            // applied.
                            logo = new Bitmap(url);
                            picLogo1.Image = logo;
                            // The designer gives picLogo1 no image and no Visible value, so only
                            // this step puts the logo on the page.
                            picLogo1.Visible = true;
                        }
                    }
                    
                }

                
                // Neither place count is bounded here. A negative value makes new string throw,
                // which skips all later steps. A value of 0 gives "{0:0.}", which prints whole
                // numbers, e.g. 3.456 as "3".
                var decimalSetting = ClientSettingBase<int, TranscriptCreditsEarnedDecimalPlaces>.GetValue();
                var gpaDecimalPlaces = ClientSettingBase<int, TranscriptGPADecimalPlaces>.GetValue();
                // Builds a custom numeric format from the client setting. E.g. 2 places give
                // "{0:0.00}", and 3.456 prints as 3.46. This replaces the "{0:0.000}" set on these
                // bindings in the designer.
                var formatString = "{0:0."+ new string('0', decimalSetting) + "}";
                // GPA has its own count. E.g. 1 credit place and 3 GPA places give "{0:0.0}" and
                // "{0:0.000}" side by side.
                var gpaFormatString = "{0:0." + new string('0', gpaDecimalPlaces) + "}";
                // Each of the eight labels set here has a Text binding in the designer, and the
                // indexer finds it by property name.
                txtCreditsEarned.DataBindings["Text"].FormatString = formatString;
                txtSummaryCreditsEarned.DataBindings["Text"].FormatString = formatString;
                // This label and txtOverallSummaryCreditsEarned also carry an XRSummary with its
                // own "{0:0.000}" format. Only the binding's format string is changed here.
                txtSummaryTotalCreditsEarned.DataBindings["Text"].FormatString = formatString;
                txtOverallSummaryCreditsEarned.DataBindings["Text"].FormatString = formatString;
                // txtGPA is bound to the line item's ClassCredits, so the Class Credits column
                // follows the GPA place count, not the credits one.
                txtGPA.DataBindings["Text"].FormatString = gpaFormatString;
                txtSummaryGPA.DataBindings["Text"].FormatString = gpaFormatString;
                // txtOverallGPA shows Programs.Summaries.OverallGPA through an Avg summary in the
                // program footer.
                txtOverallGPA.DataBindings["Text"].FormatString = gpaFormatString;
                txtOverallSummaryGPA.DataBindings["Text"].FormatString = gpaFormatString;


                // Replaces the designer placeholder text with the client setting.
                var HonorsTextString = ClientSettingBase<string, TranscriptHonorsMessage>.GetValue();
                txtHonorsText.Text = HonorsTextString;

                // Only an explicit false hides the control. A null or non-bool value leaves it as
                // the designer set it.
                param = Parameters["ShowStudentBirthdayInHeader"];
                // xrLabel35 is the DOB value. The HideDOBLabelIfDOBNotVisible rule hides it and
                // its "DOB:" caption, xrLabel29, on the same false condition, so the caption goes
                // too.
                if (param.Value as Nullable<bool> == false)
                    xrLabel35.Visible = false;

                param = Parameters["ShowGraduationDateInHeader"];
                // xrLabel47 is the "Graduation Date:" caption. The date itself, xrLabel46, is
                // hidden by the HideGraduationDateIfNotVisible rule, which also covers this
                // caption.
                if (param.Value as Nullable<bool> == false)
                    xrLabel47.Visible = false;

                param = Parameters["ShowStudentPrimaryAddressInHeader"];
                // xrLabel25 holds the student's primary address and is the only control in
                // xrPanel8, which can shrink.
                if (param.Value as Nullable<bool> == false)
                    xrLabel25.Visible = false;

                // xrPageInfo1 is the "Printed:" date; the rest of the footer line stays.
                param = Parameters["ShowPrintedOnDateInFooter"];
                if (param.Value as Nullable<bool> == false)
                    xrPageInfo1.Visible = false;

                param = Parameters["ShowDenotesHonorsCreditMessage"];
                // txtHonorsText sits in the header of the program summaries, so hiding it removes
                // the message above each program's summary rows.
                if (param.Value as Nullable<bool> == false)
                    txtHonorsText.Visible = false;

                // xrPanel10 holds the printed date, the "Detailed Transcript for" label and the
                // page numbers, so hiding it hides all three.
                param = Parameters["ShowFooterLine"];
                if (param.Value as Nullable<bool> == false)
                    xrPanel10.Visible = false;

            }
            catch
            {

            }
        }


        /// <summary>
        /// Container for non-visual components. objectDataSource1 is created inside it and is
        /// released through Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Typed to Transcript. The report and every detail band bind to it, and each band's
        /// DataMember, such as Programs.LineItems, picks the nested list that band repeats over.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel5;
        /// <summary>
        /// Repeats once per program of the student. It holds the column header Detail1, then the
        /// line items at level 0 and the summaries at level 1, so the summaries print after the
        /// courses.
        /// </summary>
        private DetailReportBand detailPrograms;
        private DetailBand Detail1;
        private DetailReportBand detailProgramLineItems;
        private DetailBand Detail2;
        /// <summary>
        /// Groups line items by DepartmentOrder, then DepartmentID. Departments print in their set
        /// order, and two departments that share an order value still form separate groups.
        /// </summary>
        private GroupHeaderBand headerDepartment;
        private DetailReportBand detailProgramSummaries;
        private DetailBand Detail3;
        private GroupFooterBand footerDepartment;
        private ReportHeaderBand reportheaderProgramSummary;
        private XRLabel xrLabel9;
        private XRLabel xrLabel14;
        private XRLabel xrLabel10;
        private XRLabel xrLabel11;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel txtCreditsEarned;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel txtGPA;
        private XRLabel xrLabel20;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel txtSummaryGPA;
        private XRLabel txtSummaryCreditsEarned;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel22;
        private XRPanel xrPanel2;
        private XRLabel xrLabel25;
        private XRPanel xrPanel8;
        private XRLabel xrLabel27;
        private XRLabel txtSummaryTotalCreditsEarned;
        private XRLabel txtOverallGPA;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private XRLine xrLine1;
        private XRCrossBandBox xrCrossBandBox1;
        /// <summary>
        /// KeepTogether keeps this footer's totals, notes and signature on one page.
        /// </summary>
        private GroupFooterBand footerStudent;
        private XRPanel xrPanel5;
        private XRPanel xrPanel6;
        private XRLine xrLine2;
        private XRLabel xrLabel28;
        private XRLabel xrLabel26;
        private XRLabel txtOverallSummaryCreditsEarned;
        private XRLabel xrLabel32;
        private XRLabel txtOverallSummaryGPA;
        private XRLabel xrLabel8;
        private XRLabel xrLabel33;
        /// <summary>
        /// Has height 0 and prints nothing. It exists for its grouping fields and as the
        /// RunningBand of xrPageInfo2, which ties the page numbers to each student.
        /// </summary>
        private GroupHeaderBand headerStudent;
        private PageFooterBand PageFooter;
        private XRPanel xrPanel10;
        private XRPageInfo xrPageInfo1;
        private XRPageInfo xrPageInfo2;
        private XRLabel xrLabel6;
        private XRLabel xrLabel19;
        private PageHeaderBand PageHeader;
        private XRPanel xrPanel7;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRLine xrLine4;
        private XRPanel xrPanel4;
        private XRLabel xrLabel35;
        private XRLabel xrLabel29;
        private XRControlStyle EvenRow;
        private XRControlStyle ReportTitles;
        private XRControlStyle TopMarginStyle;
        private XRControlStyle OddRow;
        private XRControlStyle ReportTitle;
        private XRControlStyle CenteredVeryLargeTitle;
        private XRControlStyle ProgramTitle;
        private XRControlStyle GroupTitleA;
        private XRControlStyle GroupTitleB;
        private XRControlStyle GroupHeader1BoldItalic;
        private XRControlStyle GroupHeader1;
        private XRControlStyle GroupHeader4;
        private XRControlStyle GroupText;
        private XRControlStyle GroupHeader2;
        private XRControlStyle GroupHeader3;
        private XRControlStyle TranscriptMainHeaders;
        private XRControlStyle TranscriptSummaryHeaderGrey;
        private XRControlStyle TranscriptSummaryHeaderBlack;
        private XRControlStyle TranscriptSchoolTitle;
        private XRControlStyle FootnoteText;
        private XRControlStyle MiniText;
        private XRControlStyle GroupTextBoldItalic;
        private XRControlStyle GroupTextBold;
        private XRControlStyle GroupHeader3Bold;
        private XRControlStyle GroupHeader3BoldItalic;
        private XRControlStyle GroupHeader4Bold;
        private XRControlStyle GroupHeader4BoldItalic;
        private XRControlStyle TitleVeryLarge;
        private XRControlStyle TitleMedium;
        private XRControlStyle TitleLarge;
        private XRControlStyle GroupTextBigger;
        private XRControlStyle GreyBackground;
        private XRPanel xrPanel1;
        /// <summary>
        /// xrCrossBandBox1 runs from this header to ProgramSummaryGroupFooter and draws one
        /// 550-wide box around the summary rows.
        /// </summary>
        private GroupHeaderBand ProgramSummaryGroupHeader;
        private GroupFooterBand ProgramSummaryGroupFooter;
        private FormattingRule HidAdmissionNotesIfNullOrEmpty;
        private FormattingRule HideEnrollmentNotesWhenEmpty;
        private XRLabel xrLabel21;
        private XRPanel xrPanel3;
        private XRLabel txtHonorsText;
        private XRLabel xrLabel7;
        private XRLabel xrLabel36;
        private XRLabel termCommunityServiceLable;
        private XRLabel xrLabel37;
        private XRPanel programCommunityServicePanel;
        private XRPanel overallCommunityServiceHoursPanel;
        /// <summary>
        /// Despite the name, the rule's condition is true when SignatureText is null or empty, and
        /// it then hides the signature label xrLabel33.
        /// </summary>
        private FormattingRule SignatureTextNotEmpty;
        private XRPictureBox picLogo1;
        private FormattingRule HideDOBLabelIfDOBNotVisible;
        /// <summary>
        /// Detail3_BeforePrint finds this panel by its Name string, so the designer Name must stay
        /// "termCommunityServicePanel".
        /// </summary>
        private XRPanel termCommunityServicePanel;
        private FormattingRule HideGraduationDateIfNotVisible;
        private XRLabel communityServiceLabel;
        private XRLabel totalCommunityServiceLabel;
        private XRLine totalCommunityServiceLine;
        private XRLine communityServiceLine;

        /// <summary>
        /// The designer expressions and the handlers read parameters by the names added in Init. A
        /// name changed there must change in both places.
        /// </summary>
        public TranscriptsReport()
        {
            // Every instance, including the one DoWriteFor makes only to compute a file name,
            // builds its full band tree and parameter set.
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            // IDs are declared as strings and read back as Guid? through GetValueOr. Flags added
            // with no Value start null. The BeforePrint handler treats a null flag as shown, but
            // the community service handlers treat it as hidden.
            Parameters.AddRange(
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "GatherTermID", Visible = false, Type = typeof(String)},
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "RunForProgramID", Visible = false, Type = typeof(String)},
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "AdmissionID", Visible = false, Type = typeof(String) },
            
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "StartProgramID", Visible = false, Type = typeof(string) },
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "EndProgramID", Visible = false, Type = typeof(string)},

            new DevExpress.XtraReports.Parameters.Parameter() { Name = "IncludeOnTranscriptStartTermID", Visible = false, Type = typeof(String)},
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "IncludeOnTranscriptEndTermID", Visible = false, Type = typeof(String)},

            new DevExpress.XtraReports.Parameters.Parameter() { Name = "ShowLogoInHeader", Visible = false, Type = typeof(bool), Value = false},
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "ShowStudentBirthdayInHeader", Visible = false, Value = true, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "ShowGraduationDateInHeader", Visible = false, Value = true, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "ShowStudentPrimaryAddressInHeader", Visible = false, Value = true, Type = typeof(bool)},

            new DevExpress.XtraReports.Parameters.Parameter() { Visible = false, Name = "ShowPrintedOnDateInFooter", Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter() { Visible = false, Name = "ShowDenotesHonorsCreditMessage", Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter() { Visible = false, Name = "ShowCommunityServiceHours", Type = typeof(bool)},


            new DevExpress.XtraReports.Parameters.Parameter() { Visible = false, Name = "ShowFooterLine", Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "ReportMessage", Type = typeof(string)},
            new DevExpress.XtraReports.Parameters.Parameter() { Name = "SignatureText", Type = typeof(string)}
                );
        }

        /// <summary>
        /// ReportMessage is printed in the student footer through xrLabel20, whose text is
        /// "[Parameters.ReportMessage]".
        /// </summary>
        public override List<string> TextAreas
        {
            get
            {
                return new List<string>
                {
                    "ReportMessage"
                };
            }
        }
        /// <summary>
        /// Only five parameters get a label here. The rest, such as GatherTermID and the Show
        /// flags, have no entry in this map.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap { get { return new Dictionary<string, string>() { { "StartProgramID", "Beginning Program on Transcript" }, { "EndProgramID", "Ending Program on Transcript (optional)" }, { "IncludeOnTranscriptStartTermID", "Beginning Term on Transcript (optional)" }, { "IncludeOnTranscriptEndTermID", "Ending Term on Transcript (optional)" }, { "AdmissionID", "Run for Student" } }; } }

        /// <summary>
        /// Only StartProgramID is checked here, although DoWriteFor also reads GatherTermID with
        /// .Value.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary Parameters)
        {
            var v = ValidationResultCollection.Success;
            var programID = Parameters.GetValueOr<Guid?>("StartProgramID", null);

            if (!programID.HasValue)
            {
                v.AddResult("StartProgramID", "Please provide a program.");
            }

            return v;
        }

        public override List<string> RequiredParameters
        {
            get
            {
                return new List<string>()
                {
                    "StartProgramID",
                    "GatherTermID",
                    "RunProgramID"
                };
            }
        }
        /// <summary>
        /// Access follows the VIEW right on the Registration type.
        /// </summary>
        public override ViewSecurity SecureWith { get { return new ViewSecurity(typeof(Registration), "VIEW"); } }

        /// <summary>
        /// Each selectable ID gets a pick list type. The chosen IDs come back through
        /// GetValueOr&lt;Guid?&gt; in CalculateFileName, Validate and DoWriteFor.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap { get { var v = new Dictionary<string, Type>(); v.Add("StartProgramID", typeof(Program.ProgramPickList)); v.Add("EndProgramID", typeof(Program.ProgramPickList)); v.Add("RunForProgramID", typeof(ProgramsInTermPickList)); v.Add("GatherTermID", typeof(Term.TermPickList)); v.Add("IncludeOnTranscriptStartTermID", typeof(Term.TermPickList)); v.Add("IncludeOnTranscriptEndTermID", typeof(Term.TermPickList)); v.Add("AdmissionID", typeof(AdmissionsForTermAndProgramPickList)); return v; } }

        /// <summary>
        /// Maps each pick list to the parameters it depends on. Programs depend on the gather term,
        /// and students depend on both the program and the term.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList { get { return new Dictionary<string, string>() { { "RunForProgramID", "GatherTermID" }, { "AdmissionID", "RunForProgramID,GatherTermID" } }; } }

        /// <summary>
        /// Defaults come from client settings where one exists; the remaining display flags are
        /// fixed here.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                return new Dictionary<string, object>
                {
                    {"StartProgramID", ClientSettingBase<Guid?, QuickTranscriptStartProgram>.GetValue()},
                    {"EndProgramID", ClientSettingBase<Guid?, QuickTranscriptEndProgram>.GetValue()},
                    {"ShowLogoInHeader", ClientSettingBase<bool, TranscriptShowLogo>.GetValue()},
                    {"GatherTermID", ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue()},
                    {"ShowStudentBirthdayInHeader", "false"},
                    {"ShowGraduationDateInHeader", "false"},
                    {"ShowStudentPrimaryAddressInHeader", false},
                    {"ShowPrintedOnDateInFooter", true},
                    {"ShowDenotesHonorsCreditMessage", true},
                    {"ShowFooterLine", true}
                    
                };
            }
        }

        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                // Help text is keyed by parameter name. Flags such as ShowCommunityServiceHours
                // and the header toggles have no entry.
                return new Dictionary<string, string>()
                {
                    { "GatherTermID", "This is the term (semester, quarter, etc.) when the students you want to run the report for were enrolled. For current enrolled students, you select the current term (e.g., FA14 or SP15). For past students no longer enrolled, select a past term when they were enrolled (Tip: for past students, it is best to select the term when they left the school)."},
                    { "RunForProgramID", "After selecting the gather term (above), use this dropdown to pick the program you would like to pull the transcripts for. Most likely, you'll be pulling transcripts for students who graduated or left the school in the 'gather' term you selected (e.g., 11th and 12th graders). For example, to pull transcripts for your current 12th graders, select the current term (above) and then select 12th grade here. For last years 11th graders, select a term from last year (above) and then select the 11th grade here." },
                    { "AdmissionID", "After selecting the gather term (above) and a program in that term, you can use this to pull a transcript for a single student from that term and program. If you leave this blank JalmeVo will pull all students enrolled in the program for the term you selected above." },
                    {"StartProgramID", "Use this to limit which programs are included on the transcript. For example, if you only want to print the grades that the student(s) earned in the 11th and 12th grade (but not their grades for the 9th grade or 10th grade), you can do that by putting '11th grade' here and '12th grade' in the next field."},
                    {"EndProgramID", "Use this to limit which programs are included on the transcript. For example, if you only want to print the grades that the student(s) earned in the 11th and 12th grade (but not their grades for the 9th grade or 10th grade), you can do that by putting '11th grade' in the field above and '12th grade' here."},
                    {"IncludeOnTranscriptStartTermID", "Use this to limit which terms are included on the transcript. An example of when this might be helpful is if you are pulling transcripts for the current semester and teachers may have only partially completed grades. You may use this option to include only grades up to the last term. Select the starting term you want included on the transcript here (e.g. Fall 2011) and the final term you want included in the field below (e.g. Fall 2014)."},
                    {"IncludeOnTranscriptEndTermID", "Use this to limit which terms are included on the transcript. An example of when this might be helpful is if you are pulling transcripts for the current semester and teachers may have only partially completed grades. You may use this option to include only grades up to the last term. Select the starting term you want included on the transcript in the field above (e.g. Fall 2011) and the final term you want included here (e.g. Fall 2014)."},
                    {"ShowLogoInHeader", "Select this if you would like to show your school logo in the upper left of the transcript."},
                    {"ShowDenotesHonorsCreditMessage", "This setting allows you to show/hide the message that denotes honors credit."},
                    {"ShowFooterLine", "This is the line that appears at the very bottom of the transcript page. It include a printed on date, the title of the transcript, and the page number."},
                };
            }
        }

        private void txtHonorsText_BeforePrint(object sender, PrintEventArgs e)
        {
            
        }

        /// <summary>
        /// Runs for each term summary row. A null ShowCommunityServiceHours counts as false, and
        /// the panel starts hidden in the designer. The panel is looked up by name, so renaming it
        /// in the designer makes the lookup return null and this handler throw.
        /// </summary>
        private void Detail3_BeforePrint(object sender, PrintEventArgs e)
        {
            DetailBand band = sender as DetailBand;
            // InitialValues gives this flag no starting value, so the term hours stay hidden
            // unless a caller sets the flag to true.
            var communityServiceShowSetting = Parameters["ShowCommunityServiceHours"].Value as Nullable<bool>;
            bool showCommunityService = communityServiceShowSetting.GetValueOrDefault();

            var test = band.FindControl("termCommunityServicePanel", true) as XRPanel;
            // The if/else sets Visible to the value of showCommunityService.
            if (showCommunityService)
                test.Visible = true;
            else
                test.Visible = false;

        }



        /// <summary>
        /// Runs for each program summary footer. It shows the program's hours total and the line
        /// above it only when the flag is true. Both controls are looked up by name.
        /// </summary>
        private void ProgramSummaryGroupFooter_BeforePrint(object sender, PrintEventArgs e)
        {
            GroupFooterBand band = sender as GroupFooterBand;
            var communityServicesShowSetting = Parameters["ShowCommunityServiceHours"].Value as Nullable<bool>;
            bool showCommunityService = communityServicesShowSetting.GetValueOrDefault();

            var test = band.FindControl("programCommunityServicePanel", true) as XRPanel;
            // communityServiceLine sits over the hours column at x 225, alongside xrLine1 over the
            // credits and GPA columns.
            var labelTwo = band.FindControl("communityServiceLine", true) as XRLine;

            if (showCommunityService) 
            {
                test.Visible = true;
                labelTwo.Visible = true;
            }
            else
            {
                test.Visible = false;
                labelTwo.Visible = false;
            }
        }

        /// <summary>
        /// Runs for each student's closing footer. The overall hours, their heading and their line
        /// follow the same flag, and all three are looked up by name.
        /// </summary>
        private void footerStudent_BeforePrint(object sender, PrintEventArgs e)
        {
            GroupFooterBand band = sender as GroupFooterBand;
            var communityServiceShowSetting = Parameters["ShowCommunityServiceHours"].Value as Nullable<bool>;
            bool showCommunityService = communityServiceShowSetting.GetValueOrDefault();

            // This panel starts visible in the designer, unlike the term and program hours panels,
            // so only this handler hides it when the flag is off.
            var test = band.FindControl("overallCommunityServiceHoursPanel", true) as XRPanel;
            var labelOne = band.FindControl("totalCommunityServiceLabel", true) as XRLabel;
            var labelTwo = band.FindControl("totalCommunityServiceLine", true) as XRLine;

            if (showCommunityService)
            {
                test.Visible = true;
                labelOne.Visible = true;
                labelTwo.Visible = true;
            }
            else
            {
                test.Visible = false;
                labelOne.Visible = false;
                labelTwo.Visible = false;
            }
        }

        /// <summary>
        /// Shows the Community Service column heading of each program summary only when the flag is
        /// true, so the heading matches the term rows set in Detail3_BeforePrint.
        /// </summary>
        private void ProgramSummaryGroupHeader_BeforePrint(object sender, PrintEventArgs e)
        {
            GroupHeaderBand band = sender as GroupHeaderBand;
            var communityServicesShowSetting = Parameters["ShowCommunityServiceHours"].Value as Nullable<bool>;
            bool showCommunityService = communityServicesShowSetting.GetValueOrDefault();

            // communityServiceLabel heads the column at x 225 where termCommunityServicePanel
            // prints each term's hours in Detail3.
            var test = band.FindControl("communityServiceLabel", true) as XRLabel;

            if (showCommunityService)
                test.Visible = true;
            else
                test.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            // objectDataSource1 was created with components as its container, so disposing
            // components releases it as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.picLogo1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.detailPrograms = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.detailProgramLineItems = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCreditsEarned = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.headerDepartment = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.footerDepartment = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.detailProgramSummaries = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            this.txtSummaryGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSummaryCreditsEarned = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            this.termCommunityServicePanel = new DevExpress.XtraReports.UI.XRPanel();
            this.termCommunityServiceLable = new DevExpress.XtraReports.UI.XRLabel();
            this.reportheaderProgramSummary = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtHonorsText = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            this.ProgramSummaryGroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.communityServiceLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.ProgramSummaryGroupFooter = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.txtOverallGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSummaryTotalCreditsEarned = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            this.programCommunityServicePanel = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            this.HideEnrollmentNotesWhenEmpty = new DevExpress.XtraReports.UI.FormattingRule();
            this.xrCrossBandBox1 = new DevExpress.XtraReports.UI.XRCrossBandBox();
            this.footerStudent = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtOverallSummaryCreditsEarned = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtOverallSummaryGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.overallCommunityServiceHoursPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel36 = new DevExpress.XtraReports.UI.XRLabel();
            this.totalCommunityServiceLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.HidAdmissionNotesIfNullOrEmpty = new DevExpress.XtraReports.UI.FormattingRule();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            this.SignatureTextNotEmpty = new DevExpress.XtraReports.UI.FormattingRule();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            this.HideDOBLabelIfDOBNotVisible = new DevExpress.XtraReports.UI.FormattingRule();
            this.xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            this.headerStudent = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel46 = new DevExpress.XtraReports.UI.XRLabel();
            this.HideGraduationDateIfNotVisible = new DevExpress.XtraReports.UI.FormattingRule();
            this.xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine4 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPanel8 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.EvenRow = new DevExpress.XtraReports.UI.XRControlStyle();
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
            this.communityServiceLine = new DevExpress.XtraReports.UI.XRLine();
            this.totalCommunityServiceLine = new DevExpress.XtraReports.UI.XRLine();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Expanded = false;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(623.7502F, 55.20995F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(86.25F, 23F);
            this.xrLabel4.StyleName = "GroupHeader3Bold";
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Class of:";
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ClassOfTitle")});
            this.xrLabel3.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(710.0002F, 55.20995F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(40F, 23F);
            this.xrLabel3.StyleName = "GroupHeader3Bold";
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // picLogo1
            // 
            this.picLogo1.LocationFloat = new DevExpress.Utils.PointFloat(3.178914E-05F, 0F);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.SizeF = new System.Drawing.SizeF(200F, 78.20834F);
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SchoolTitle")});
            this.xrLabel1.Font = new System.Drawing.Font("Arial", 18F);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(221.875F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(528.12F, 32.21F);
            this.xrLabel1.StyleName = "TranscriptSchoolTitle";
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SchoolAddressDisplay")});
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(221.8752F, 32.21F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(528.125F, 23F);
            this.xrLabel2.StyleName = "GroupHeader3";
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            this.xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentNameDisplay")});
            this.xrLabel5.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(221.8752F, 55.20999F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(401.875F, 23F);
            this.xrLabel5.StyleName = "GroupHeader3Bold";
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 25F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts.Transcript);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // detailPrograms
            // 
            this.detailPrograms.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.detailProgramLineItems,
            this.detailProgramSummaries});
            this.detailPrograms.DataMember = "Programs";
            this.detailPrograms.DataSource = this.objectDataSource1;
            this.detailPrograms.Level = 0;
            this.detailPrograms.Name = "detailPrograms";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel9,
            this.xrLabel14,
            this.xrLabel10,
            this.xrLabel11,
            this.xrLabel13,
            this.xrLabel12});
            this.Detail1.HeightF = 80.5F;
            this.Detail1.KeepTogether = true;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel9
            // 
            this.xrLabel9.BackColor = System.Drawing.Color.Black;
            this.xrLabel9.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Italic);
            this.xrLabel9.ForeColor = System.Drawing.Color.White;
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(404F, 35.5F);
            this.xrLabel9.StyleName = "TranscriptMainHeaders";
            this.xrLabel9.Text = "Subject/Course";
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel14
            // 
            this.xrLabel14.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.Title")});
            this.xrLabel14.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(0F, 55.5F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(750F, 25F);
            this.xrLabel14.StyleName = "GroupHeader3BoldItalic";
            this.xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel10
            // 
            this.xrLabel10.BackColor = System.Drawing.Color.Black;
            this.xrLabel10.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Italic);
            this.xrLabel10.ForeColor = System.Drawing.Color.White;
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(415F, 10F);
            this.xrLabel10.Multiline = true;
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(78.125F, 35.5F);
            this.xrLabel10.StyleName = "TranscriptMainHeaders";
            this.xrLabel10.Text = "Semester\r\nCode";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.BackColor = System.Drawing.Color.Black;
            this.xrLabel11.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Italic);
            this.xrLabel11.ForeColor = System.Drawing.Color.White;
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(504F, 10F);
            this.xrLabel11.Multiline = true;
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(83.33331F, 35.5F);
            this.xrLabel11.StyleName = "TranscriptMainHeaders";
            this.xrLabel11.Text = "Grade\r\nEarned";
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel13
            // 
            this.xrLabel13.BackColor = System.Drawing.Color.Black;
            this.xrLabel13.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Italic);
            this.xrLabel13.ForeColor = System.Drawing.Color.White;
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(597F, 10F);
            this.xrLabel13.Multiline = true;
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(79.16669F, 35.5F);
            this.xrLabel13.StyleName = "TranscriptMainHeaders";
            this.xrLabel13.Text = "Credits\r\nEarned";
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BackColor = System.Drawing.Color.Black;
            this.xrLabel12.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Italic);
            this.xrLabel12.ForeColor = System.Drawing.Color.White;
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(687.5002F, 10F);
            this.xrLabel12.Multiline = true;
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(62.5F, 35.5F);
            this.xrLabel12.StyleName = "TranscriptMainHeaders";
            this.xrLabel12.Text = "Class\r\nCredits";
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // detailProgramLineItems
            // 
            this.detailProgramLineItems.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2,
            this.headerDepartment,
            this.footerDepartment});
            this.detailProgramLineItems.DataMember = "Programs.LineItems";
            this.detailProgramLineItems.DataSource = this.objectDataSource1;
            this.detailProgramLineItems.Level = 0;
            this.detailProgramLineItems.Name = "detailProgramLineItems";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel1});
            this.Detail2.HeightF = 16.75F;
            this.Detail2.Name = "Detail2";
            this.Detail2.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("TermBegins", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("ClassTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            // 
            // xrPanel1
            // 
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtGPA,
            this.xrLabel17,
            this.xrLabel18,
            this.txtCreditsEarned,
            this.xrLabel16});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(3.178914E-05F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(750.0001F, 16.75F);
            this.xrPanel1.StylePriority.UseBorders = false;
            // 
            // txtGPA
            // 
            this.txtGPA.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.LineItems.ClassCredits", "{0:0.000}")});
            this.txtGPA.LocationFloat = new DevExpress.Utils.PointFloat(687.5F, 0F);
            this.txtGPA.Name = "txtGPA";
            this.txtGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.txtGPA.SizeF = new System.Drawing.SizeF(62.5F, 16.75F);
            this.txtGPA.StyleName = "GroupText";
            this.txtGPA.StylePriority.UsePadding = false;
            this.txtGPA.StylePriority.UseTextAlignment = false;
            this.txtGPA.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel17
            // 
            this.xrLabel17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.LineItems.TermCode")});
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(415F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 100F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(78.125F, 16.75F);
            this.xrLabel17.StyleName = "GroupText";
            this.xrLabel17.StylePriority.UsePadding = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.LineItems.AssessmentAbbreviation")});
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(504F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 100F);
            this.xrLabel18.SizeF = new System.Drawing.SizeF(83.33328F, 16.75F);
            this.xrLabel18.StyleName = "GroupText";
            this.xrLabel18.StylePriority.UsePadding = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // txtCreditsEarned
            // 
            this.txtCreditsEarned.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.LineItems.CreditsEarned", "{0:0.000}")});
            this.txtCreditsEarned.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            this.txtCreditsEarned.LocationFloat = new DevExpress.Utils.PointFloat(596.9999F, 0F);
            this.txtCreditsEarned.Name = "txtCreditsEarned";
            this.txtCreditsEarned.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.txtCreditsEarned.SizeF = new System.Drawing.SizeF(79.16669F, 16.75F);
            this.txtCreditsEarned.StyleName = "GroupTextBold";
            this.txtCreditsEarned.StylePriority.UsePadding = false;
            this.txtCreditsEarned.StylePriority.UseTextAlignment = false;
            this.txtCreditsEarned.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel16
            // 
            this.xrLabel16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.LineItems.ClassTitle")});
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 0, 0, 100F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(404F, 16.75F);
            this.xrLabel16.StyleName = "GroupText";
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // headerDepartment
            // 
            this.headerDepartment.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel15});
            this.headerDepartment.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("DepartmentID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.headerDepartment.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WholePage;
            this.headerDepartment.HeightF = 24F;
            this.headerDepartment.KeepTogether = true;
            this.headerDepartment.Name = "headerDepartment";
            // 
            // xrLabel15
            // 
            this.xrLabel15.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.LineItems.DepartmentTitle")});
            this.xrLabel15.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(3.178914E-05F, 5.166658F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(750.0001F, 18.83333F);
            this.xrLabel15.StyleName = "GroupTextBold";
            this.xrLabel15.StylePriority.UsePadding = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // footerDepartment
            // 
            this.footerDepartment.HeightF = 0F;
            this.footerDepartment.Name = "footerDepartment";
            // 
            // detailProgramSummaries
            // 
            this.detailProgramSummaries.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail3,
            this.reportheaderProgramSummary,
            this.ReportFooter,
            this.ProgramSummaryGroupHeader,
            this.ProgramSummaryGroupFooter});
            this.detailProgramSummaries.DataMember = "Programs.Summaries";
            this.detailProgramSummaries.DataSource = this.objectDataSource1;
            this.detailProgramSummaries.Level = 1;
            this.detailProgramSummaries.Name = "detailProgramSummaries";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtSummaryGPA,
            this.txtSummaryCreditsEarned,
            this.xrLabel24,
            this.termCommunityServicePanel});
            this.Detail3.HeightF = 22.95833F;
            this.Detail3.KeepTogether = true;
            this.Detail3.Name = "Detail3";
            this.Detail3.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail3_BeforePrint);
            // 
            // txtSummaryGPA
            // 
            this.txtSummaryGPA.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.Summaries.GPA")});
            this.txtSummaryGPA.LocationFloat = new DevExpress.Utils.PointFloat(640F, 2F);
            this.txtSummaryGPA.Name = "txtSummaryGPA";
            this.txtSummaryGPA.NullValueText = "n/a";
            this.txtSummaryGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.txtSummaryGPA.SizeF = new System.Drawing.SizeF(100F, 18F);
            this.txtSummaryGPA.StyleName = "GroupText";
            this.txtSummaryGPA.StylePriority.UsePadding = false;
            this.txtSummaryGPA.StylePriority.UseTextAlignment = false;
            this.txtSummaryGPA.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // txtSummaryCreditsEarned
            // 
            this.txtSummaryCreditsEarned.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.Summaries.CreditsEarned")});
            this.txtSummaryCreditsEarned.LocationFloat = new DevExpress.Utils.PointFloat(525.0001F, 2F);
            this.txtSummaryCreditsEarned.Name = "txtSummaryCreditsEarned";
            this.txtSummaryCreditsEarned.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.txtSummaryCreditsEarned.SizeF = new System.Drawing.SizeF(100F, 18F);
            this.txtSummaryCreditsEarned.StyleName = "GroupText";
            this.txtSummaryCreditsEarned.StylePriority.UsePadding = false;
            this.txtSummaryCreditsEarned.StylePriority.UseTextAlignment = false;
            this.txtSummaryCreditsEarned.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel24
            // 
            this.xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel24.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.Summaries.TermTitle")});
            this.xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(325F, 2F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 0, 100F);
            this.xrLabel24.SizeF = new System.Drawing.SizeF(185F, 18F);
            this.xrLabel24.StyleName = "GroupText";
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UsePadding = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // termCommunityServicePanel
            // 
            this.termCommunityServicePanel.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.termCommunityServicePanel.CanShrink = true;
            this.termCommunityServicePanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.termCommunityServiceLable});
            this.termCommunityServicePanel.LocationFloat = new DevExpress.Utils.PointFloat(219.792F, 1.999996F);
            this.termCommunityServicePanel.Name = "termCommunityServicePanel";
            this.termCommunityServicePanel.SizeF = new System.Drawing.SizeF(105.208F, 19.22222F);
            this.termCommunityServicePanel.StylePriority.UseBorders = false;
            this.termCommunityServicePanel.Visible = false;
            // 
            // termCommunityServiceLable
            // 
            this.termCommunityServiceLable.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.Summaries.CommunityServiceHours")});
            this.termCommunityServiceLable.LocationFloat = new DevExpress.Utils.PointFloat(5.20805F, 0F);
            this.termCommunityServiceLable.Name = "termCommunityServiceLable";
            this.termCommunityServiceLable.NullValueText = "n/a";
            this.termCommunityServiceLable.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.termCommunityServiceLable.SizeF = new System.Drawing.SizeF(100F, 18F);
            this.termCommunityServiceLable.StyleName = "GroupText";
            this.termCommunityServiceLable.StylePriority.UsePadding = false;
            this.termCommunityServiceLable.StylePriority.UseTextAlignment = false;
            this.termCommunityServiceLable.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // reportheaderProgramSummary
            // 
            this.reportheaderProgramSummary.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel21,
            this.xrPanel3});
            this.reportheaderProgramSummary.HeightF = 40F;
            this.reportheaderProgramSummary.KeepTogether = true;
            this.reportheaderProgramSummary.Name = "reportheaderProgramSummary";
            // 
            // xrLabel21
            // 
            this.xrLabel21.CanGrow = false;
            this.xrLabel21.CanShrink = true;
            this.xrLabel21.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.xrLabel21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 10, 0, 100F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(750.0001F, 20F);
            this.xrLabel21.StyleName = "FootnoteText";
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UseForeColor = false;
            this.xrLabel21.StylePriority.UsePadding = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "* Class not counted in GPA.";
            this.xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.xrLabel21.WordWrap = false;
            // 
            // xrPanel3
            // 
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtHonorsText});
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 20F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(750F, 20F);
            // 
            // txtHonorsText
            // 
            this.txtHonorsText.CanShrink = true;
            this.txtHonorsText.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.txtHonorsText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.txtHonorsText.LocationFloat = new DevExpress.Utils.PointFloat(0.0003496806F, 0F);
            this.txtHonorsText.Name = "txtHonorsText";
            this.txtHonorsText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 10, 0, 100F);
            this.txtHonorsText.SizeF = new System.Drawing.SizeF(750.0001F, 20F);
            this.txtHonorsText.StyleName = "GroupText";
            this.txtHonorsText.StylePriority.UseFont = false;
            this.txtHonorsText.StylePriority.UseForeColor = false;
            this.txtHonorsText.StylePriority.UsePadding = false;
            this.txtHonorsText.StylePriority.UseTextAlignment = false;
            this.txtHonorsText.Text = "txtHonorsText";
            this.txtHonorsText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel2});
            this.ReportFooter.HeightF = 26.75F;
            this.ReportFooter.KeepTogether = true;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrPanel2
            // 
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel22});
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(200F, 10F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.SizeF = new System.Drawing.SizeF(550F, 16.75F);
            // 
            // xrLabel22
            // 
            this.xrLabel22.CanShrink = true;
            this.xrLabel22.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.EnrollmentNotes", "{0}")});
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel22.Multiline = true;
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel22.SizeF = new System.Drawing.SizeF(550F, 16.75F);
            this.xrLabel22.StyleName = "GroupText";
            this.xrLabel22.StylePriority.UsePadding = false;
            // 
            // ProgramSummaryGroupHeader
            // 
            this.ProgramSummaryGroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.communityServiceLabel,
            this.xrLabel31,
            this.xrLabel30,
            this.xrLabel23});
            this.ProgramSummaryGroupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WholePage;
            this.ProgramSummaryGroupHeader.HeightF = 73.00002F;
            this.ProgramSummaryGroupHeader.KeepTogether = true;
            this.ProgramSummaryGroupHeader.Name = "ProgramSummaryGroupHeader";
            this.ProgramSummaryGroupHeader.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.ProgramSummaryGroupHeader_BeforePrint);
            // 
            // communityServiceLabel
            // 
            this.communityServiceLabel.Font = new System.Drawing.Font("Arial", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.communityServiceLabel.LocationFloat = new DevExpress.Utils.PointFloat(225.0001F, 50.00001F);
            this.communityServiceLabel.Name = "communityServiceLabel";
            this.communityServiceLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.communityServiceLabel.SizeF = new System.Drawing.SizeF(100F, 23F);
            this.communityServiceLabel.StyleName = "TranscriptSummaryHeaderGrey";
            this.communityServiceLabel.StylePriority.UseFont = false;
            this.communityServiceLabel.Text = "Community Service";
            this.communityServiceLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.communityServiceLabel.Visible = false;
            // 
            // xrLabel31
            // 
            this.xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(640F, 50F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel31.SizeF = new System.Drawing.SizeF(100F, 23F);
            this.xrLabel31.StyleName = "TranscriptSummaryHeaderGrey";
            this.xrLabel31.Text = "GPA";
            this.xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel30
            // 
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(525.0036F, 50F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(100F, 23F);
            this.xrLabel30.StyleName = "TranscriptSummaryHeaderGrey";
            this.xrLabel30.Text = "# Credits Earned";
            this.xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel23
            // 
            this.xrLabel23.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.Title", "{0} Summary")});
            this.xrLabel23.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(200F, 10F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(550.0002F, 20.00002F);
            this.xrLabel23.StyleName = "GroupTextBoldItalic";
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // ProgramSummaryGroupFooter
            // 
            this.ProgramSummaryGroupFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.communityServiceLine,
            this.xrLine1,
            this.txtOverallGPA,
            this.txtSummaryTotalCreditsEarned,
            this.xrLabel27,
            this.programCommunityServicePanel});
            this.ProgramSummaryGroupFooter.HeightF = 31.375F;
            this.ProgramSummaryGroupFooter.Name = "ProgramSummaryGroupFooter";
            this.ProgramSummaryGroupFooter.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.ProgramSummaryGroupFooter_BeforePrint);
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(525.0037F, 0F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(215F, 5F);
            // 
            // txtOverallGPA
            // 
            this.txtOverallGPA.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.Summaries.OverallGPA")});
            this.txtOverallGPA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.txtOverallGPA.LocationFloat = new DevExpress.Utils.PointFloat(640F, 7F);
            this.txtOverallGPA.Name = "txtOverallGPA";
            this.txtOverallGPA.NullValueText = "n/a";
            this.txtOverallGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.txtOverallGPA.SizeF = new System.Drawing.SizeF(100F, 20F);
            this.txtOverallGPA.StyleName = "GroupText";
            this.txtOverallGPA.StylePriority.UseFont = false;
            this.txtOverallGPA.StylePriority.UsePadding = false;
            this.txtOverallGPA.StylePriority.UseTextAlignment = false;
            xrSummary2.Func = DevExpress.XtraReports.UI.SummaryFunc.Avg;
            this.txtOverallGPA.Summary = xrSummary2;
            this.txtOverallGPA.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // txtSummaryTotalCreditsEarned
            // 
            this.txtSummaryTotalCreditsEarned.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.Summaries.CreditsEarned")});
            this.txtSummaryTotalCreditsEarned.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.txtSummaryTotalCreditsEarned.LocationFloat = new DevExpress.Utils.PointFloat(525.0037F, 7F);
            this.txtSummaryTotalCreditsEarned.Name = "txtSummaryTotalCreditsEarned";
            this.txtSummaryTotalCreditsEarned.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.txtSummaryTotalCreditsEarned.SizeF = new System.Drawing.SizeF(100F, 20F);
            this.txtSummaryTotalCreditsEarned.StyleName = "GroupText";
            this.txtSummaryTotalCreditsEarned.StylePriority.UseFont = false;
            this.txtSummaryTotalCreditsEarned.StylePriority.UsePadding = false;
            this.txtSummaryTotalCreditsEarned.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:0.000}";
            xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.txtSummaryTotalCreditsEarned.Summary = xrSummary3;
            this.txtSummaryTotalCreditsEarned.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel27
            // 
            this.xrLabel27.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.Title")});
            this.xrLabel27.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(325F, 7F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 0, 100F);
            this.xrLabel27.SizeF = new System.Drawing.SizeF(185F, 20F);
            this.xrLabel27.StyleName = "GroupText";
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UsePadding = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // programCommunityServicePanel
            // 
            this.programCommunityServicePanel.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.programCommunityServicePanel.CanShrink = true;
            this.programCommunityServicePanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel37});
            this.programCommunityServicePanel.LocationFloat = new DevExpress.Utils.PointFloat(219.792F, 6.999969F);
            this.programCommunityServicePanel.Name = "programCommunityServicePanel";
            this.programCommunityServicePanel.SizeF = new System.Drawing.SizeF(105.208F, 23.04166F);
            this.programCommunityServicePanel.StylePriority.UseBorders = false;
            this.programCommunityServicePanel.Visible = false;
            // 
            // xrLabel37
            // 
            this.xrLabel37.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Programs.CommunityServiceHours")});
            this.xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(5.208047F, 0F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.NullValueText = "n/a";
            this.xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrLabel37.SizeF = new System.Drawing.SizeF(99.99999F, 19.29169F);
            this.xrLabel37.StyleName = "GroupText";
            this.xrLabel37.StylePriority.UsePadding = false;
            this.xrLabel37.StylePriority.UseTextAlignment = false;
            this.xrLabel37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // HideEnrollmentNotesWhenEmpty
            // 
            this.HideEnrollmentNotesWhenEmpty.Condition = "IsNullOrEmpty([Programs.EnrollmentNotes])";
            this.HideEnrollmentNotesWhenEmpty.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.HideEnrollmentNotesWhenEmpty.Name = "HideEnrollmentNotesWhenEmpty";
            // 
            // xrCrossBandBox1
            // 
            this.xrCrossBandBox1.BorderWidth = 1F;
            this.xrCrossBandBox1.EndBand = this.ProgramSummaryGroupFooter;
            this.xrCrossBandBox1.EndPointFloat = new DevExpress.Utils.PointFloat(200F, 31.125F);
            this.xrCrossBandBox1.LocationFloat = new DevExpress.Utils.PointFloat(200F, 40F);
            this.xrCrossBandBox1.Name = "xrCrossBandBox1";
            this.xrCrossBandBox1.StartBand = this.ProgramSummaryGroupHeader;
            this.xrCrossBandBox1.StartPointFloat = new DevExpress.Utils.PointFloat(200F, 40F);
            this.xrCrossBandBox1.WidthF = 550F;
            // 
            // footerStudent
            // 
            this.footerStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel5});
            this.footerStudent.HeightF = 245F;
            this.footerStudent.KeepTogether = true;
            this.footerStudent.Name = "footerStudent";
            this.footerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            this.footerStudent.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.footerStudent_BeforePrint);
            // 
            // xrPanel5
            // 
            this.xrPanel5.CanShrink = true;
            this.xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel6,
            this.xrLabel8,
            this.xrLabel20,
            this.xrLabel33});
            this.xrPanel5.LocationFloat = new DevExpress.Utils.PointFloat(200F, 9.999974F);
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.SizeF = new System.Drawing.SizeF(550.0005F, 235F);
            // 
            // xrPanel6
            // 
            this.xrPanel6.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel6.CanShrink = true;
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine2,
            this.xrLabel28,
            this.xrLabel26,
            this.txtOverallSummaryCreditsEarned,
            this.xrLabel32,
            this.txtOverallSummaryGPA,
            this.overallCommunityServiceHoursPanel,
            this.totalCommunityServiceLabel,
            this.totalCommunityServiceLine});
            this.xrPanel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.SizeF = new System.Drawing.SizeF(550F, 72F);
            this.xrPanel6.StylePriority.UseBorders = false;
            // 
            // xrLine2
            // 
            this.xrLine2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(325F, 35F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(215F, 4.999989F);
            this.xrLine2.StylePriority.UseBorders = false;
            // 
            // xrLabel28
            // 
            this.xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(440F, 10F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel28.SizeF = new System.Drawing.SizeF(99.99994F, 22.99999F);
            this.xrLabel28.StyleName = "TranscriptSummaryHeaderBlack";
            this.xrLabel28.Text = "GPA";
            this.xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel26
            // 
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(325F, 10F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(100F, 23F);
            this.xrLabel26.StyleName = "TranscriptSummaryHeaderBlack";
            this.xrLabel26.Text = "# Credits Earned";
            this.xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtOverallSummaryCreditsEarned
            // 
            this.txtOverallSummaryCreditsEarned.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtOverallSummaryCreditsEarned.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "OverallSummary.CreditsEarned")});
            this.txtOverallSummaryCreditsEarned.LocationFloat = new DevExpress.Utils.PointFloat(325.0033F, 42F);
            this.txtOverallSummaryCreditsEarned.Name = "txtOverallSummaryCreditsEarned";
            this.txtOverallSummaryCreditsEarned.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.txtOverallSummaryCreditsEarned.SizeF = new System.Drawing.SizeF(100F, 26F);
            this.txtOverallSummaryCreditsEarned.StyleName = "GroupTextBold";
            this.txtOverallSummaryCreditsEarned.StylePriority.UseBorders = false;
            this.txtOverallSummaryCreditsEarned.StylePriority.UsePadding = false;
            this.txtOverallSummaryCreditsEarned.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:0.000}";
            this.txtOverallSummaryCreditsEarned.Summary = xrSummary4;
            this.txtOverallSummaryCreditsEarned.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel32
            // 
            this.xrLabel32.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(124.9996F, 41.99998F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 0, 100F);
            this.xrLabel32.SizeF = new System.Drawing.SizeF(187.08F, 26F);
            this.xrLabel32.StyleName = "GroupTextBold";
            this.xrLabel32.StylePriority.UseBorders = false;
            this.xrLabel32.StylePriority.UsePadding = false;
            this.xrLabel32.StylePriority.UseTextAlignment = false;
            this.xrLabel32.Text = "Overall Summary";
            this.xrLabel32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // txtOverallSummaryGPA
            // 
            this.txtOverallSummaryGPA.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtOverallSummaryGPA.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "OverallSummary.GPA")});
            this.txtOverallSummaryGPA.LocationFloat = new DevExpress.Utils.PointFloat(440F, 41.99998F);
            this.txtOverallSummaryGPA.Name = "txtOverallSummaryGPA";
            this.txtOverallSummaryGPA.NullValueText = "n/a";
            this.txtOverallSummaryGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.txtOverallSummaryGPA.SizeF = new System.Drawing.SizeF(100F, 26F);
            this.txtOverallSummaryGPA.StyleName = "GroupTextBold";
            this.txtOverallSummaryGPA.StylePriority.UseBorders = false;
            this.txtOverallSummaryGPA.StylePriority.UsePadding = false;
            this.txtOverallSummaryGPA.StylePriority.UseTextAlignment = false;
            xrSummary5.Func = DevExpress.XtraReports.UI.SummaryFunc.Avg;
            this.txtOverallSummaryGPA.Summary = xrSummary5;
            this.txtOverallSummaryGPA.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // overallCommunityServiceHoursPanel
            // 
            this.overallCommunityServiceHoursPanel.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.overallCommunityServiceHoursPanel.CanShrink = true;
            this.overallCommunityServiceHoursPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel36});
            this.overallCommunityServiceHoursPanel.LocationFloat = new DevExpress.Utils.PointFloat(21.09416F, 41.99997F);
            this.overallCommunityServiceHoursPanel.Name = "overallCommunityServiceHoursPanel";
            this.overallCommunityServiceHoursPanel.SizeF = new System.Drawing.SizeF(103.9059F, 20.4375F);
            this.overallCommunityServiceHoursPanel.StylePriority.UseBorders = false;
            // 
            // xrLabel36
            // 
            this.xrLabel36.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CommunitServiceHoursTotal")});
            this.xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(3.905912F, 0F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrLabel36.SizeF = new System.Drawing.SizeF(100F, 18F);
            this.xrLabel36.StyleName = "GroupText";
            this.xrLabel36.StylePriority.UsePadding = false;
            this.xrLabel36.StylePriority.UseTextAlignment = false;
            this.xrLabel36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // totalCommunityServiceLabel
            // 
            this.totalCommunityServiceLabel.Font = new System.Drawing.Font("Arial", 7.5F, System.Drawing.FontStyle.Bold);
            this.totalCommunityServiceLabel.LocationFloat = new DevExpress.Utils.PointFloat(25.00009F, 9.99999F);
            this.totalCommunityServiceLabel.Name = "totalCommunityServiceLabel";
            this.totalCommunityServiceLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.totalCommunityServiceLabel.SizeF = new System.Drawing.SizeF(100F, 23F);
            this.totalCommunityServiceLabel.StyleName = "TranscriptSummaryHeaderBlack";
            this.totalCommunityServiceLabel.StylePriority.UseFont = false;
            this.totalCommunityServiceLabel.Text = "Community Service";
            this.totalCommunityServiceLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.totalCommunityServiceLabel.Visible = false;
            // 
            // xrLabel8
            // 
            this.xrLabel8.CanShrink = true;
            this.xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AdmissionNotes", "Admission Notes: {0}")});
            this.xrLabel8.FormattingRules.Add(this.HidAdmissionNotesIfNullOrEmpty);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 78.00001F);
            this.xrLabel8.Multiline = true;
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(550F, 16.75F);
            this.xrLabel8.StyleName = "GroupText";
            // 
            // HidAdmissionNotesIfNullOrEmpty
            // 
            this.HidAdmissionNotesIfNullOrEmpty.Condition = "IsNullOrEmpty([AdmissionNotes])";
            this.HidAdmissionNotesIfNullOrEmpty.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.HidAdmissionNotesIfNullOrEmpty.Name = "HidAdmissionNotesIfNullOrEmpty";
            // 
            // xrLabel20
            // 
            this.xrLabel20.CanShrink = true;
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(0F, 94.75002F);
            this.xrLabel20.Multiline = true;
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(550F, 16.75F);
            this.xrLabel20.StyleName = "GroupText";
            this.xrLabel20.StylePriority.UsePadding = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "[Parameters.ReportMessage]";
            this.xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel33
            // 
            this.xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel33.FormattingRules.Add(this.SignatureTextNotEmpty);
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(0F, 212F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 2, 0, 100F);
            this.xrLabel33.SizeF = new System.Drawing.SizeF(550.0005F, 23F);
            this.xrLabel33.StyleName = "GroupText";
            this.xrLabel33.StylePriority.UseBorderColor = false;
            this.xrLabel33.StylePriority.UseBorders = false;
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UsePadding = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.Text = "[Parameters.SignatureText]";
            this.xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // SignatureTextNotEmpty
            // 
            this.SignatureTextNotEmpty.Condition = "IsNullOrEmpty([Parameters.SignatureText])";
            this.SignatureTextNotEmpty.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.SignatureTextNotEmpty.Name = "SignatureTextNotEmpty";
            // 
            // xrPanel4
            // 
            this.xrPanel4.CanShrink = true;
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel35,
            this.xrLabel29});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 124.21F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.SizeF = new System.Drawing.SizeF(750F, 23F);
            // 
            // xrLabel35
            // 
            this.xrLabel35.CanShrink = true;
            this.xrLabel35.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DateOfBirth")});
            this.xrLabel35.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel35.FormattingRules.Add(this.HideDOBLabelIfDOBNotVisible);
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(658.0006F, 0F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel35.SizeF = new System.Drawing.SizeF(91.99982F, 23F);
            this.xrLabel35.StyleName = "GroupHeader3";
            this.xrLabel35.StylePriority.UseTextAlignment = false;
            this.xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // HideDOBLabelIfDOBNotVisible
            // 
            this.HideDOBLabelIfDOBNotVisible.Condition = "[Parameters.ShowStudentBirthdayInHeader] == false";
            this.HideDOBLabelIfDOBNotVisible.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.HideDOBLabelIfDOBNotVisible.Name = "HideDOBLabelIfDOBNotVisible";
            // 
            // xrLabel29
            // 
            this.xrLabel29.CanShrink = true;
            this.xrLabel29.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel29.FormattingRules.Add(this.HideDOBLabelIfDOBNotVisible);
            this.xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(554.7918F, 3.178914E-05F);
            this.xrLabel29.Multiline = true;
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel29.SizeF = new System.Drawing.SizeF(103.2082F, 23F);
            this.xrLabel29.StyleName = "GroupHeader3";
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "DOB:";
            this.xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // headerStudent
            // 
            this.headerStudent.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("Lastname", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("Firstname", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("AdmissionID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.headerStudent.HeightF = 0F;
            this.headerStudent.Name = "headerStudent";
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel10,
            this.xrLabel7,
            this.xrLabel19});
            this.PageFooter.HeightF = 62.25F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrPanel10
            // 
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo1,
            this.xrPageInfo2,
            this.xrLabel6});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 45.5F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new System.Drawing.SizeF(750F, 16.75F);
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Format = "Printed: {0:d}";
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(131F, 16.75F);
            this.xrPageInfo1.StyleName = "GroupText";
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Tag", null, "StudentNameDisplay")});
            this.xrPageInfo2.Format = "Page {0} of {1}";
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(658.0004F, 0F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo2.RunningBand = this.headerStudent;
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(92F, 16.75F);
            this.xrPageInfo2.StyleName = "GroupText";
            this.xrPageInfo2.StylePriority.UseTextAlignment = false;
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrLabel6
            // 
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(131.0004F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(527F, 16.75F);
            this.xrLabel6.StyleName = "GroupText";
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "Detailed Transcript for: [StudentNameDisplay]";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrLabel7.CanShrink = true;
            this.xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AssessmentSummary")});
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(750F, 18.75F);
            this.xrLabel7.StyleName = "MiniText";
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel19
            // 
            this.xrLabel19.CanShrink = true;
            this.xrLabel19.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TranscriptMessage")});
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(0F, 18.75F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(750F, 16.75F);
            this.xrLabel19.StyleName = "GroupText";
            this.xrLabel19.StylePriority.UsePadding = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel7,
            this.xrLine4,
            this.xrLabel1,
            this.xrLabel2,
            this.xrLabel5,
            this.picLogo1,
            this.xrLabel3,
            this.xrLabel4,
            this.xrPanel4,
            this.xrPanel8});
            this.PageHeader.HeightF = 149.3852F;
            this.PageHeader.Name = "PageHeader";
            // 
            // xrPanel7
            // 
            this.xrPanel7.CanShrink = true;
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel46,
            this.xrLabel47});
            this.xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 101.21F);
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.SizeF = new System.Drawing.SizeF(750.0002F, 22.9999F);
            // 
            // xrLabel46
            // 
            this.xrLabel46.CanShrink = true;
            this.xrLabel46.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Graduated")});
            this.xrLabel46.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel46.FormattingRules.Add(this.HideGraduationDateIfNotVisible);
            this.xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(657.9998F, 0F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel46.SizeF = new System.Drawing.SizeF(91.99976F, 23F);
            this.xrLabel46.StyleName = "GroupHeader3";
            this.xrLabel46.StylePriority.UseTextAlignment = false;
            this.xrLabel46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // HideGraduationDateIfNotVisible
            // 
            this.HideGraduationDateIfNotVisible.Condition = "[Parameters.ShowGraduationDateInHeader] == false";
            this.HideGraduationDateIfNotVisible.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.HideGraduationDateIfNotVisible.Name = "HideGraduationDateIfNotVisible";
            // 
            // xrLabel47
            // 
            this.xrLabel47.CanShrink = true;
            this.xrLabel47.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel47.FormattingRules.Add(this.HideGraduationDateIfNotVisible);
            this.xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(513.1249F, 0F);
            this.xrLabel47.Multiline = true;
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel47.SizeF = new System.Drawing.SizeF(144.8748F, 23F);
            this.xrLabel47.StyleName = "GroupHeader3";
            this.xrLabel47.StylePriority.UseTextAlignment = false;
            this.xrLabel47.Text = "Graduation Date:";
            this.xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLine4
            // 
            this.xrLine4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 147.21F);
            this.xrLine4.Name = "xrLine4";
            this.xrLine4.SizeF = new System.Drawing.SizeF(750.0002F, 2.175148F);
            // 
            // xrPanel8
            // 
            this.xrPanel8.CanShrink = true;
            this.xrPanel8.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel25});
            this.xrPanel8.LocationFloat = new DevExpress.Utils.PointFloat(221.8752F, 78.2101F);
            this.xrPanel8.Name = "xrPanel8";
            this.xrPanel8.SizeF = new System.Drawing.SizeF(528.1253F, 22.9999F);
            // 
            // xrLabel25
            // 
            this.xrLabel25.CanShrink = true;
            this.xrLabel25.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentPrimaryAddressForDisplay")});
            this.xrLabel25.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(528.1253F, 23F);
            this.xrLabel25.StyleName = "GroupHeader3";
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // EvenRow
            // 
            this.EvenRow.BackColor = System.Drawing.Color.Gainsboro;
            this.EvenRow.Name = "EvenRow";
            this.EvenRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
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
            this.ReportTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.GroupHeader1BoldItalic.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.GroupHeader3.Font = new System.Drawing.Font("Arial", 12F);
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // TranscriptMainHeaders
            // 
            this.TranscriptMainHeaders.BackColor = System.Drawing.Color.Black;
            this.TranscriptMainHeaders.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic);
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
            this.TranscriptSchoolTitle.Font = new System.Drawing.Font("Times New Roman", 18F);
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
            this.GroupTextBoldItalic.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.GroupHeader3BoldItalic.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.GroupHeader4BoldItalic.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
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
            // communityServiceLine
            // 
            this.communityServiceLine.LocationFloat = new DevExpress.Utils.PointFloat(225.0001F, 0F);
            this.communityServiceLine.Name = "communityServiceLine";
            this.communityServiceLine.SizeF = new System.Drawing.SizeF(99.99991F, 5F);
            // 
            // totalCommunityServiceLine
            // 
            this.totalCommunityServiceLine.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.totalCommunityServiceLine.LocationFloat = new DevExpress.Utils.PointFloat(25.00022F, 35F);
            this.totalCommunityServiceLine.Name = "totalCommunityServiceLine";
            this.totalCommunityServiceLine.SizeF = new System.Drawing.SizeF(99.99991F, 5F);
            this.totalCommunityServiceLine.StylePriority.UseBorders = false;
            // 
            // TranscriptsReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.detailPrograms,
            this.headerStudent,
            this.footerStudent,
            this.PageFooter,
            this.PageHeader});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.CrossBandControls.AddRange(new DevExpress.XtraReports.UI.XRCrossBandControl[] {
            this.xrCrossBandBox1});
            this.DataSource = this.objectDataSource1;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.HidAdmissionNotesIfNullOrEmpty,
            this.HideEnrollmentNotesWhenEmpty,
            this.SignatureTextNotEmpty,
            this.HideDOBLabelIfDOBNotVisible,
            this.HideGraduationDateIfNotVisible});
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 25, 25);
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.EvenRow,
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
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.TranscriptsReport_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }


        #endregion
    }
}
