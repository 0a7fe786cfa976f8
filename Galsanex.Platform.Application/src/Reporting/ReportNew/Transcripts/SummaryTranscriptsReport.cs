/*
 * Builds a printable summary transcript for each student: a page header with school and student
 * details, then for each program a row per department and a boxed table of term credits and GPA,
 * then an overall summary with notes and a signature line. The constructor runs
 * InitializeComponent to build the layout, then Init to register the parameters the layout refers
 * to by name. It then applies the client decimal-place settings to the credit and GPA labels and
 * loads the logo when a web request is present. The overridden properties give the base wrapper
 * the parameter form: labels, pick lists, dependencies, defaults, help text and validation. At
 * print time, SummaryTranscriptsReport_BeforePrint turns the Show* parameters into control
 * visibility, and txtHonorsText_BeforePrint decides the honors note for each program.
 */
namespace Galsanex.Platform.Application.Reporting.ReportNew.Transcripts
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Printing;
	using System.Linq;
	using System.Transactions;
	using System.Data;
	using System.Linq;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Validation;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts;
	using System.Data;
	using DevExpress.XtraReports.UI;
	using DevExpress.XtraReports.Parameters;
	using Parameter = DevExpress.XtraReports.Parameters.Parameter;
	using DevExpress.XtraPrinting;
	using DevExpress.Utils;

	/// <summary>
	/// Every overridden list and dictionary property builds a new object on each read, so a caller
	/// that changes what it receives does not affect later reads.
	/// </summary>
	public class SummaryTranscriptsReport : DevExpressReportWrapper
    {
        /// <summary>
        /// The root detail band has height 0, so each student's content comes from headerStudent,
        /// detailPrograms and footerStudent rather than from this band.
        /// </summary>
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// Typed to Transcript, and shared as the data source of the report and of all three detail
        /// reports. Binding paths such as "Programs.Summaries.GPA" resolve against this type.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// The level-0 detail report over Programs. txtHonorsText_BeforePrint reads its current
        /// row, so that row must be a TranscriptProgram.
        /// </summary>
        private DetailReportBand detailPrograms;
        private DetailBand Detail1;
        /// <summary>
        /// Bound to Programs.DepartmentSummaries. Each department summary prints one Detail2 row
        /// with title, GPA, average grade, credits earned and class credits.
        /// </summary>
        private DetailReportBand detailProgramLineItems;
        private DetailBand Detail2;
        /// <summary>
        /// Groups department rows by DepartmentID. With height 0 it prints nothing itself and only
        /// drives the grouping.
        /// </summary>
        private GroupHeaderBand headerDepartment;
        /// <summary>
        /// The level-1 detail report over Programs.Summaries. Because its level is higher, it
        /// prints after the department rows of the same program.
        /// </summary>
        private DetailReportBand detailProgramSummaries;
        private DetailBand Detail3;
        private GroupFooterBand footerDepartment;
        /// <summary>
        /// Holds only txtHonorsText. It is the report header of the summaries detail report, so it
        /// prints at most once per program.
        /// </summary>
        private ReportHeaderBand reportheaderProgramSummary;
        private XRLabel xrLabel23;
        /// <summary>
        /// One of the seven labels whose format the constructor replaces from the decimal-place
        /// settings.
        /// </summary>
        private XRLabel txtSummaryGPA;
        private XRLabel txtSummaryCreditsEarned;
        private XRLabel xrLabel24;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel27;
        private XRLabel txtSummaryTotalCreditsEarned;
        private XRLabel txtOverallGPA;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        /// <summary>
        /// Draws one 550-wide frame starting at x = 200, from ProgramSummaryGroupHeader down to
        /// ProgramSummaryGroupFooter, around each program's term-summary table.
        /// </summary>
        private XRCrossBandBox xrCrossBandBox1;
        /// <summary>
        /// Holds xrPanel5: the overall summary box, admission notes, the ReportMessage text and the
        /// signature line.
        /// </summary>
        private GroupFooterBand footerStudent;
        /// <summary>
        /// Its controls are the birth date, gender, enrolled and graduation rows and the address
        /// panel. The student-block toggles in BeforePrint hide them.
        /// </summary>
        private GroupHeaderBand headerStudent;
        /// <summary>
        /// Prints the AssessmentSummary box, the TranscriptMessage text and the xrPanel10 strip on
        /// every page.
        /// </summary>
        private PageFooterBand PageFooter;
        private XRLabel xrLabel14;
        private XRLabel xrLabel9;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel12;
        private XRLabel xrLabel15;
        /// <summary>
        /// txtClassCredits, txtAverageGrade and txtGPA2 are not in the constructor's list, so they
        /// keep the designer format "{0:0.000}" whatever the settings say.
        /// </summary>
        private XRLabel txtCreditsEarned;
        private XRLabel txtClassCredits;
        private XRLabel txtAverageGrade;
        private XRLabel txtGPA2;
        private XRLabel xrLabel33;
        private XRLabel xrLabel25;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private XRLabel xrLabel37;
        private XRLabel xrLabel36;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        /// <summary>
        /// The address panel with primary and secondary salutations and addresses.
        /// ShowStudentAddressInStudentInfoBlock = false hides it as a whole.
        /// </summary>
        private XRPanel xrPanel9;
        private XRLabel xrLabel3;
        private XRLabel xrLabel5;
        private XRLabel xrLabel2;
        private XRLabel xrLabel21;
        private XRLabel xrLabel1;
        private XRLabel xrLabel6;
        private XRLine xrLine1;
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
        private XRLabel xrLabel7;
        private XRPanel xrPanel1;
        private XRLabel xrLabel22;
        /// <summary>
        /// GroupUnion.WholePage asks the engine to keep the summary header and its term rows on one
        /// page when they fit.
        /// </summary>
        private GroupHeaderBand ProgramSummaryGroupHeader;
        /// <summary>
        /// Shows the program title, the credits total and the GPA under a 215-wide rule, closing
        /// the cross-band box.
        /// </summary>
        private GroupFooterBand ProgramSummaryGroupFooter;
        /// <summary>
        /// Attached to xrLabel8. When AdmissionNotes is null or empty the label is hidden, so no
        /// "Admission Notes:" caption prints alone.
        /// </summary>
        private FormattingRule HideAdmissionNotesWhenEmpty;
        private FormattingRule HideEnrollmentNotesWhenEmpty;
        /// <summary>
        /// Repeated on every page: logo, school title and address, student name, class and the
        /// optional graduation and DOB panels.
        /// </summary>
        private PageHeaderBand PageHeader;
        private XRLabel xrLabel42;
        private XRLabel xrLabel41;
        private XRLabel xrLabel18;
        /// <summary>
        /// 200 x 78 at the top left of the page header. Both the constructor and BeforePrint may
        /// set its image and visibility.
        /// </summary>
        private XRPictureBox picLogo1;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLine xrLine4;
        private FormattingRule HideDOBLabelIfDOBNotVisible;
        /// <summary>
        /// Holds the DOB caption and value. BeforePrint hides the whole panel when
        /// ShowStudentBirthdayInSchoolInfoHeader is false.
        /// </summary>
        private XRPanel xrPanel4;
        private XRLabel xrLabel29;
        private XRLabel xrLabel20;
        /// <summary>
        /// Holds the "Graduation Date:" caption (xrLabel47) and the bound Graduated value
        /// (xrLabel46).
        /// </summary>
        private XRPanel xrPanel7;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRPanel xrPanel5;
        private XRLabel xrLabel51;
        private XRPanel xrPanel6;
        /// <summary>
        /// Both overall labels bind to OverallSummary on the Transcript row, not to the per-program
        /// summaries.
        /// </summary>
        private XRLabel txtOverallSummaryCreditsEarned;
        private XRLabel txtOverallSummaryGPA;
        private XRLabel xrLabel32;
        private XRLabel xrLabel26;
        private XRLabel xrLabel28;
        private XRLine xrLine2;
        private XRLabel xrLabel8;
        private XRLabel xrLabel19;
        /// <summary>
        /// Attached to xrLabel51. When SignatureText is null or empty the label and its top border
        /// are hidden, so no bare signature rule prints.
        /// </summary>
        private FormattingRule SignatureTextNotEmpty;
        /// <summary>
        /// The bottom strip: printed date, "Summary Transcript for:" caption and page counter.
        /// ShowFooterLine = false hides all three together.
        /// </summary>
        private XRPanel xrPanel10;
        private XRPageInfo xrPageInfo1;
        /// <summary>
        /// RunningBand is headerStudent, so "Page {0} of {1}" counts the pages of the current
        /// student only.
        /// </summary>
        private XRPageInfo xrPageInfo2;
        private XRLabel xrLabel4;
        private XRLabel txtHonorsText;

        /// <summary>
        /// Owns objectDataSource1, which is created with this container, and is released in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Steps run in a fixed order: layout, parameters, formats, logo. Settings are read here,
        /// so a later settings change only affects reports built after it.
        /// </summary>
        public SummaryTranscriptsReport()
        {
            // Controls are created in InitializeComponent, so it must run before anything below
            // touches a label's bindings or the logo box.
            this.InitializeComponent();
            // Parameters are added after the layout. [Parameters.X] expressions in labels and
            // rules resolve when the report prints, by which time these names exist.
            this.Init();

            // Both settings give the number of decimal places. A negative value makes the string
            // constructor below throw, and the report cannot be built.
            int creditsEarnedDecimalPoints = ClientSettingBase<int, Galsanex.Platform.Application.ClientSettings.TranscriptCreditsEarnedDecimalPlaces>.GetValue();
            int gpaDecimalPoints = ClientSettingBase<int, Galsanex.Platform.Application.ClientSettings.TranscriptGPADecimalPlaces>.GetValue();

            // With 2 places this gives "{0:0.00}", so 12.5 prints as "12.50". With 3 places it
            // matches the "{0:0.000}" set in the designer.
            string creditsEarnedFormat = "{0:0." + new string('0', creditsEarnedDecimalPoints) + "}";
            string gpaLBFormat = "{0:0." + new string('0', gpaDecimalPoints) + "}";

            // These replace the format strings given to the bindings in InitializeComponent. The
            // indexer finds the existing "Text" binding on each label, so each label here must
            // keep a Text binding in the designer.
            txtCreditsEarned.DataBindings["Text"].FormatString = creditsEarnedFormat;
            txtSummaryCreditsEarned.DataBindings["Text"].FormatString = creditsEarnedFormat;
            txtSummaryTotalCreditsEarned.DataBindings["Text"].FormatString = creditsEarnedFormat;
            txtOverallSummaryCreditsEarned.DataBindings["Text"].FormatString = creditsEarnedFormat;

            txtSummaryGPA.DataBindings["Text"].FormatString = gpaLBFormat;
            txtOverallGPA.DataBindings["Text"].FormatString = gpaLBFormat;
            txtOverallSummaryGPA.DataBindings["Text"].FormatString = gpaLBFormat;


            // logo: optional
            Bitmap logo = null;
            // Outside an ASP.NET request there is no current context, and the report prints
            // without a logo.
            var ctx = System.Web.HttpContext.Current;
            if (ctx != null)
            {
                // MapPath turns the app-relative logo path into a physical file path. BeforePrint
                // uses the same path.
                var path = ctx.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                // When the file is missing the box keeps the designer state, with no image.
                if (System.IO.File.Exists(path))
                {
                    // GDI+ keeps the image file open while this Bitmap is alive.
                    logo = new Bitmap(path);
                    // The constructor shows the logo whenever the file exists. BeforePrint
                    // reassigns the image when ShowLogoInSchoolInfoHeader is true and hides the
                    // box otherwise.
                    this.picLogo1.Image = logo;
                    this.picLogo1.Visible = true;
                }
            }
        }

        /// <summary>
        /// Every parameter the layout and BeforePrint read by name is registered here. The names
        /// must match those used in the pick-list, help-text and initial-value maps and in the
        /// [Parameters.X] expressions. Visible = false keeps a parameter out of the built-in
        /// parameter prompt.
        /// </summary>
        private void Init()
        {
            var p = this.Parameters;
            // Only ShowLogoInSchoolInfoHeader, ReportMessage and SignatureText stay visible in the
            // built-in prompt. The ID parameters are typed string, while Validate reads
            // StartProgramID through GetValueOr<Guid?>.
            p.AddRange(new Parameter[]
            {
                new Parameter { Name = "GatherTermID", Visible = false, Type = typeof(string) },
                new Parameter { Name = "RunForProgramID", Visible = false, Type = typeof(string) },
                new Parameter { Name = "AdmissionID", Visible = false, Type = typeof(string) },
                new Parameter { Name = "StartProgramID", Visible = false, Type = typeof(string) },
                new Parameter { Name = "EndProgramID", Visible = false, Type = typeof(string) },
                new Parameter { Name = "IncludeOnTranscriptStartTermID", Visible = false, Type = typeof(string) },
                new Parameter { Name = "IncludeOnTranscriptEndTermID", Visible = false, Type = typeof(string) },
                new Parameter { Name = "ShowLogoInSchoolInfoHeader", Type = typeof(bool) },
                new Parameter { Name = "ShowStudentBirthdayInSchoolInfoHeader", Visible = false, Value = true, Type = typeof(bool) },
                new Parameter { Name = "ShowGraduationDateInSchoolInfoHeader", Visible = false, Value = true, Type = typeof(bool) },
                new Parameter { Name = "ShowPrintedOnDateInFooter", Visible = false, Type = typeof(bool) },
                new Parameter { Name = "ShowDenotesHonorsCreditMessage", Visible = false, Type = typeof(bool) },
                new Parameter { Name = "ShowFooterLine", Visible = false, Type = typeof(bool) },
                new Parameter { Name = "ShowBirthDateInStudentInfoBlock", Visible = false, Value = true, Type = typeof(bool) },
                new Parameter { Name = "ShowGenderInStudentInfoBlock", Visible = false, Value = true, Type = typeof(bool) },
                new Parameter { Name = "ShowEnrollmentDateInStudentInfoBlock", Visible = false, Value = true, Type = typeof(bool) },
                new Parameter { Name = "ShowDateOfGraduationInStudentInfoBlock", Visible = false, Value = true, Type = typeof(bool) },
                new Parameter { Name = "ShowStudentAddressInStudentInfoBlock", Visible = false, Value = true, Type = typeof(bool) },
                new Parameter { Name = "ReportMessage", Type = typeof(string) },
                new Parameter { Name = "SignatureText", Type = typeof(string) }
            });
        }

        /// <summary>
        /// A fresh query object is returned on every read, so nothing is cached between runs.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get
            {
                return new TranscriptsQuery();
            }
        }

        public override bool CanDesign
        {
            get
            {
                return true;
            }
        }

        public override bool CanPublish
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Names ReportMessage, the parameter printed by xrLabel19 in the student footer through
        /// "[Parameters.ReportMessage]".
        /// </summary>
        public override List<string> TextAreas
        {
            get
            {
                return new List<string>() { "ReportMessage" };
            }
        }

        /// <summary>
        /// Display labels for five parameters, keyed by the names registered in Init.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                return new Dictionary<string, string>()
                {
                    { "StartProgramID", "Beginning Program on Transcript" },
                    { "EndProgramID", "Ending Program on Transcript (optional)" },
                    { "IncludeOnTranscriptStartTermID", "Beginning Term on Transcript (optional)" },
                    { "IncludeOnTranscriptEndTermID", "Ending Term on Transcript (optional)" },
                    { "AdmissionID", "Run for Student" }
                };
            }
        }

        /// <summary>
        /// A fixed tag identifying documents from this report as the summary transcript type.
        /// </summary>
        public override string DocumentMetaDataReportType
        {
            get
            {
                return "TRANSCRIPTREPORT_SUMMARY";
            }
        }

        // this property defines that when RunForProgramID is set, we should pull based on the values of the GatherTermID and RunForProgramID params
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                // Key is the parameter whose pick list is filtered. Value is the comma-separated
                // list of parameters it is filtered by. The AdmissionID list therefore needs both
                // the term and the program chosen first.
                return new Dictionary<string, string>() 
                {
                    { "RunForProgramID", "GatherTermID" },
                    { "AdmissionID", "RunForProgramID,GatherTermID" }
                };
            }
        }

        /// <summary>
        /// Only the start program is checked here. Every other parameter passes, including an end
        /// program or term range that is empty.
        /// </summary>
        public override ValidationResultCollection Validate(ParameterDictionary Parameters)
        {
            var resultCollection = ValidationResultCollection.Success;

            // With null as the fallback, a StartProgramID that is absent is treated the same as
            // one with no value, and both add the error.
            var StartProgram = Parameters.GetValueOr<Guid?>("StartProgramID", null);

            // validate StartProgram
            if (!StartProgram.HasValue)
            {
                // The result is keyed by the parameter name, which ties the message to that field.
                resultCollection.AddResult("StartProgramID", "Please provide a program.");
            }

            return resultCollection;
        }

        /// <summary>
        /// Validate checks only StartProgramID, so the other names listed here get no check from
        /// this class.
        /// </summary>
        public override List<string> RequiredParameters
        {
            get
            {
                return new List<string>() { "StartProgramID", "GatherTermID", "RunProgramID" };
            }
        }

        /// <summary>
        /// Access requires the "VIEW" right on the Registration type.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                return new ViewSecurity(typeof(Registration), "VIEW");
            }
        }
       
        /// <summary>
        /// Writing to disk goes through the shared transcript writer, with this report instance and
        /// its display title.
        /// </summary>
        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            return TranscriptsReport.DoWriteFor(DataObject, Parameters, this, "Summary Transcript");
        }

        /// <summary>
        /// Keys must match the parameter names registered in Init, or the field gets no pick list.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        { 
		    get 
            { 
                // Dictionary.Add throws on a repeated key, so each parameter name may appear only
                // once here.
                var d = new Dictionary<string, Type>();
                d.Add("StartProgramID", typeof(Program.ProgramPickList));
                d.Add("EndProgramID", typeof(Program.ProgramPickList));
                d.Add("RunForProgramID", typeof(Program.ProgramPickList));
                d.Add("GatherTermID", typeof(Term.TermPickList));
                d.Add("IncludeOnTranscriptStartTermID", typeof(Term.TermPickList));
                d.Add("IncludeOnTranscriptEndTermID", typeof(Term.TermPickList));
                // The admission pick list depends on both term and program, the same pair that
                // DynamicPickList declares for AdmissionID.
                d.Add("AdmissionID", typeof(AdmissionsForTermAndProgramPickList));
                return d;
            }
        }

        /// <summary>
        /// Values come from client settings when the report form opens. The Show* flags here
        /// override the Value = true defaults set in Init.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // Example: ShowStudentBirthdayInSchoolInfoHeader and
                // ShowGraduationDateInSchoolInfoHeader start false, so a run with defaults hides
                // xrPanel4 and both graduation-date labels in BeforePrint.
                return new Dictionary<string, object>()
                {
                    { "StartProgramID", ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.QuickTranscriptStartProgram>.GetValue() },
                    { "EndProgramID", ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.QuickTranscriptEndProgram>.GetValue() },
                    { "ShowLogoInSchoolInfoHeader", ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.TranscriptShowLogo>.GetValue() },
                    { "GatherTermID", ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.CurrentTerm>.GetOtherOrValue() },
                    { "ShowStudentBirthdayInSchoolInfoHeader", false },
                    { "ShowGraduationDateInSchoolInfoHeader", false },
                    { "ShowPrintedOnDateInFooter", true },
                    { "ShowDenotesHonorsCreditMessage", true},
                    { "ShowFooterLine", true},
                    { "ShowBirthDateInStudentInfoBlock", true},
                    { "ShowGenderInStudentInfoBlock", true},
                    { "ShowEnrollmentDateInStudentInfoBlock", true},
                    { "ShowDateOfGraduationInStudentInfoBlock", true},
                    { "ShowStudentAddressInStudentInfoBlock", true},

                };
            }
        }

        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                // Only ten parameters have help text. Keys must match the names registered in Init
                // to reach the right field.
                return new Dictionary<string, string>()
                {
                    { 
                        "GatherTermID", 
                        "This is the term (semester, quarter, etc.) when the students you want to run the report for were enrolled. " +
                        "For current enrolled students, you select the current term (e.g., FA14 or SP15). For past students no longer enrolled, select a past term when they were enrolled (Tip: for past students, it is best to select the term when they left " + 
                        "the school)."
                    },
                    { 
                        "RunForProgramID", 
                        "After selecting the gather term (above), use this dropdown to pick the program you would like to pull the transcripts for. " + 
                        "Most likely, you'll be pulling transcripts for students who graduated or left the school in the 'gather' term you selected (e.g., 11th and 12th graders). For example, to pull transcripts for your current 12th graders, " +
                        "select the current term (above) and then select 12th grade here. For last years 11th graders, select a term from last year (above) and then select the 11th grade here." 
                    },
                    { 
                        "AdmissionID", 
                        "After selecting the gather term (above) and a program in that term, you can use this to pull a transcript for a single student from that term and program. " +
                        "If you leave this blank JalmeVo will pull all students enrolled in the program for the term you selected above."
                    },
                    { 
                        "StartProgramID", 
                        "Use this to limit which programs are included on the transcript. For example, if you only want to print the grades that the student(s) " + 
                        "earned in the 11th and 12th grade (but not their grades for the 9th grade or 10th grade), you can do that by putting '11th grade' here and '12th grade' in the next field."
                    },
                    { 
                        "EndProgramID", 
                        "Use this to limit which programs are included on the transcript. For example, if you only want to print the grades that the student(s) " + 
                        "earned in the 11th and 12th grade (but not their grades for the 9th grade or 10th grade), you can do that by putting '11th grade' in the field above and '12th grade' here."
                    },
                    { 
                        "IncludeOnTranscriptStartTermID", 
                        "Use this to limit which terms are included on the transcript. An example of when this might be helpful is if you are pulling transcripts for the current semester and teachers " +
                        "may have only partially completed grades. You may use this option to include only grades up to the last term. Select the starting term you want included on the transcript here (e.g. Fall 2011) " +
                        "and the final term you want included in the field below (e.g. Fall 2014)."
                    },
                    { 
                        "IncludeOnTranscriptEndTermID", 
                        "Use this to limit which terms are included on the transcript. An example of when this might be helpful is if you are pulling transcripts for the current semester and teachers " +
                        "may have only partially completed grades. You may use this option to include only grades up to the last term. Select the starting term you want included on the transcript in the field above (e.g. Fall 2011) " +
                        "and the final term you want included here (e.g. Fall 2014)."
                    },
                    { 
                        "ShowLogoInSchoolInfoHeader", 
                        "Select this if you would like to show your school logo in the upper left of the transcript."
                    },
                    { "ShowDenotesHonorsCreditMessage","This setting allows you to show/hide the message that denotes honors credit."},
                    { "ShowFooterLine","This is the line that appears at the very bottom of the transcript page. It include a printed on date, the title of the transcript, and the page number."}
                };
            }
        }

        /// <summary>
        /// Runs against the current program row. It hides the honors note only when that program
        /// has line items and none of them are honors. With null LineItems the note stays as
        /// designed.
        /// </summary>
        private void txtHonorsText_BeforePrint(object sender, PrintEventArgs e)
        {
            // Setting e.Cancel stops this label printing for the current program only. The next
            // program's header fires this handler again and decides afresh.
            XRLabel lb = sender as XRLabel;
            // The current row must be a TranscriptProgram. Any other row type gives null here, and
            // the next line throws.
            var item = this.detailPrograms.GetCurrentRow() as TranscriptProgram;
            // Example: three line items, none with IsHonors, gives a count of 0 and hides the
            // label. One honors item keeps it shown.
            if (item.LineItems != null && item.LineItems.Where(x => x.IsHonors).Count() == 0)
                e.Cancel = true;
        }

        /// <summary>
        /// Applies the show/hide parameters once, before the report prints. Each flag other than the
        /// logo flag hides its controls only when its value is a bool equal to false. Apart from the
        /// logo, nothing here sets Visible back to true, so on a reused instance a control hidden by
        /// an earlier run stays hidden.
        /// </summary>
        private void SummaryTranscriptsReport_BeforePrint(object sender, PrintEventArgs e)
        {
            // Any exception is swallowed, and every toggle after the failing one is skipped. Keep
            // cheap, independent steps in this block, and put anything that may throw after the
            // toggles that must always apply.
            try
            {
                // A missing logo parameter is tolerated here through the null check. The lookups
                // below dereference the parameter directly, and a missing name ends the block.
                Parameter shl = base.Parameters["ShowLogoInSchoolInfoHeader"];
                // Unlike the other flags, the logo needs a value that is exactly true. Null, false
                // or a non-bool value all take the else branch and hide the box.
                if (shl != null && shl.Value as bool? == true)
                {
                    // Each print loads the file again into a new Bitmap and replaces the image the
                    // constructor set.
                    Bitmap logo = null;
                    var ctx = System.Web.HttpContext.Current;
                    // With no request context or no file, the box keeps whatever the constructor
                    // left: visible with the logo, or in its designer state.
                    if (ctx != null)
                    {
                        var path = ctx.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                        if (System.IO.File.Exists(path))
                        {
                            logo = new Bitmap(path);
                            this.picLogo1.Image = logo;
                            this.picLogo1.Visible = true;
                        }
                    }
                }
                else
                    this.picLogo1.Visible = false;
                // "as bool?" yields null for any value that is not a bool. A string value leaves
                // the control visible, the same as an unset value.
                var showStudentBirthdayInSchoolInfoHeader = base.Parameters["ShowStudentBirthdayInSchoolInfoHeader"].Value as bool?;
                if (showStudentBirthdayInSchoolInfoHeader.HasValue && showStudentBirthdayInSchoolInfoHeader == false)
                    this.xrPanel4.Visible = false;

                // Hides both the "Graduation Date:" caption and its bound value in the page
                // header.
                var showGraduationDateInSchoolInfoHeaderValue = base.Parameters["ShowGraduationDateInSchoolInfoHeader"].Value as bool?;
                if (showGraduationDateInSchoolInfoHeaderValue.HasValue && showGraduationDateInSchoolInfoHeaderValue == false)
                {
                    this.xrLabel47.Visible = false;
                    this.xrLabel46.Visible = false;
                }
                // Hides only the printed date. The caption and page counter in the same strip
                // stay.
                var showPrintedOnDateInFooterValue = base.Parameters["ShowPrintedOnDateInFooter"].Value as bool?;
                if (showPrintedOnDateInFooterValue.HasValue && showPrintedOnDateInFooterValue == false)
                    this.xrPageInfo1.Visible = false;

                // Hides the honors note for every program, whatever its line items, whereas
                // txtHonorsText_BeforePrint decides per program.
                var showDenotesHonorsCreditMessageValue = base.Parameters["ShowDenotesHonorsCreditMessage"].Value as bool?;
                if (showDenotesHonorsCreditMessageValue.HasValue && showDenotesHonorsCreditMessageValue == false)
                    this.txtHonorsText.Visible = false;

                // Because this hides the whole strip that contains xrPageInfo1,
                // ShowPrintedOnDateInFooter has no visible effect once ShowFooterLine is false.
                var showFooterLineValue = base.Parameters["ShowFooterLine"].Value as bool?;
                if (showFooterLineValue.HasValue && showFooterLineValue == false)
                    this.xrPanel10.Visible = false;

                // Each student-block toggle hides a caption and its value together, so neither is
                // left alone on the page.
                var showBirthDateInStudentInfoBlockValue = base.Parameters["ShowBirthDateInStudentInfoBlock"].Value as bool?;
                if (showBirthDateInStudentInfoBlockValue.HasValue && showBirthDateInStudentInfoBlockValue == false)
                {
                    this.xrLabel33.Visible = false;
                    this.xrLabel25.Visible = false;
                }

                // Example: ShowGenderInStudentInfoBlock = false hides the "Gender:" caption
                // (xrLabel34) and the bound Gender value (xrLabel35) in every student header.
                var showGenderInStudentInfoBlockValue = base.Parameters["ShowGenderInStudentInfoBlock"].Value as bool?;
                if (showGenderInStudentInfoBlockValue.HasValue && showGenderInStudentInfoBlockValue == false)
                {
                    this.xrLabel34.Visible = false;
                    this.xrLabel35.Visible = false;
                }

                // Hides the "Enrolled:" caption and the Enrolled value.
                var showEnrollmentDateInStudentInfoBlockValue = base.Parameters["ShowEnrollmentDateInStudentInfoBlock"].Value as bool?;
                if (showEnrollmentDateInStudentInfoBlockValue.HasValue && showEnrollmentDateInStudentInfoBlockValue == false)
                {
                    this.xrLabel36.Visible = false;
                    this.xrLabel37.Visible = false;
                }

                // Hides the "Date of Graduation:" caption and the Graduated value in the student
                // block. The page-header pair is controlled separately by
                // ShowGraduationDateInSchoolInfoHeader.
                var showDateOfGraduationInStudentInfoBlockValue = base.Parameters["ShowDateOfGraduationInStudentInfoBlock"].Value as bool?;
                if (showDateOfGraduationInStudentInfoBlockValue.HasValue && showDateOfGraduationInStudentInfoBlockValue == false)
                {
                    this.xrLabel38.Visible = false;
                    this.xrLabel39.Visible = false;
                }

                // The whole address panel goes: primary and secondary salutations and addresses
                // together.
                var showStudentAddressInStudentInfoBlockValue = base.Parameters["ShowStudentAddressInStudentInfoBlock"].Value as bool?;
                if (showStudentAddressInStudentInfoBlockValue.HasValue && showStudentAddressInStudentInfoBlockValue == false)
                {
                    this.xrPanel9.Visible = false;
                }

            }
            catch
            {
                // don't do anything
            }
        }

        /// <summary>
        /// The standard dispose pattern: managed components are released only when disposing is
        /// true, and base.Dispose always runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout summary. Programs is the level-0 detail report. Inside it, department rows are
        /// sorted by DepartmentOrder and grouped by DepartmentID, and each program's term summaries
        /// form a level-1 detail report after them. Students are grouped by Lastname, Firstname,
        /// then AdmissionID, so two students with the same name still get separate transcripts. The
        /// student footer forces a page break after every student but the last, and the page
        /// counter runs per student. The printable width is 750: the default Letter width of 850
        /// hundredths of an inch minus the 50 + 50 margins, which matches the 750-wide controls.
        /// The credits total in the program summary footer sums over that program's whole Summaries
        /// list. For example, terms with 3.5 and 4.0 credits give 7.500. GPA labels print "n/a"
        /// when their value is null.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.detailPrograms = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLabel14 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.detailProgramLineItems = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.xrLabel15 = new XRLabel();
            this.txtCreditsEarned = new XRLabel();
            this.txtClassCredits = new XRLabel();
            this.txtAverageGrade = new XRLabel();
            this.txtGPA2 = new XRLabel();
            this.headerDepartment = new GroupHeaderBand();
            this.footerDepartment = new GroupFooterBand();
            this.detailProgramSummaries = new DetailReportBand();
            this.Detail3 = new DetailBand();
            this.txtSummaryGPA = new XRLabel();
            this.txtSummaryCreditsEarned = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.reportheaderProgramSummary = new ReportHeaderBand();
            this.txtHonorsText = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.xrPanel1 = new XRPanel();
            this.xrLabel22 = new XRLabel();
            this.ProgramSummaryGroupHeader = new GroupHeaderBand();
            this.xrLabel31 = new XRLabel();
            this.xrLabel30 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.ProgramSummaryGroupFooter = new GroupFooterBand();
            this.xrLabel27 = new XRLabel();
            this.txtSummaryTotalCreditsEarned = new XRLabel();
            this.txtOverallGPA = new XRLabel();
            this.xrLine1 = new XRLine();
            this.HideEnrollmentNotesWhenEmpty = new FormattingRule();
            this.xrCrossBandBox1 = new XRCrossBandBox();
            this.footerStudent = new GroupFooterBand();
            this.xrPanel5 = new XRPanel();
            this.xrLabel51 = new XRLabel();
            this.SignatureTextNotEmpty = new FormattingRule();
            this.xrPanel6 = new XRPanel();
            this.txtOverallSummaryCreditsEarned = new XRLabel();
            this.txtOverallSummaryGPA = new XRLabel();
            this.xrLabel32 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.xrLine2 = new XRLine();
            this.xrLabel8 = new XRLabel();
            this.HideAdmissionNotesWhenEmpty = new FormattingRule();
            this.xrLabel19 = new XRLabel();
            this.headerStudent = new GroupHeaderBand();
            this.xrLabel33 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel35 = new XRLabel();
            this.xrLabel34 = new XRLabel();
            this.xrLabel37 = new XRLabel();
            this.xrLabel36 = new XRLabel();
            this.xrLabel39 = new XRLabel();
            this.xrLabel38 = new XRLabel();
            this.xrPanel9 = new XRPanel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.PageFooter = new PageFooterBand();
            this.xrPanel10 = new XRPanel();
            this.xrPageInfo1 = new XRPageInfo();
            this.xrPageInfo2 = new XRPageInfo();
            this.xrLabel4 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.ReportTitles = new XRControlStyle();
            this.TopMarginStyle = new XRControlStyle();
            this.OddRow = new XRControlStyle();
            this.ReportTitle = new XRControlStyle();
            this.CenteredVeryLargeTitle = new XRControlStyle();
            this.ProgramTitle = new XRControlStyle();
            this.GroupTitleA = new XRControlStyle();
            this.GroupTitleB = new XRControlStyle();
            this.GroupHeader1BoldItalic = new XRControlStyle();
            this.GroupHeader1 = new XRControlStyle();
            this.GroupHeader4 = new XRControlStyle();
            this.GroupText = new XRControlStyle();
            this.GroupHeader2 = new XRControlStyle();
            this.GroupHeader3 = new XRControlStyle();
            this.TranscriptMainHeaders = new XRControlStyle();
            this.TranscriptSummaryHeaderGrey = new XRControlStyle();
            this.TranscriptSummaryHeaderBlack = new XRControlStyle();
            this.TranscriptSchoolTitle = new XRControlStyle();
            this.FootnoteText = new XRControlStyle();
            this.MiniText = new XRControlStyle();
            this.GroupTextBoldItalic = new XRControlStyle();
            this.GroupTextBold = new XRControlStyle();
            this.GroupHeader3Bold = new XRControlStyle();
            this.GroupHeader3BoldItalic = new XRControlStyle();
            this.GroupHeader4Bold = new XRControlStyle();
            this.GroupHeader4BoldItalic = new XRControlStyle();
            this.TitleVeryLarge = new XRControlStyle();
            this.TitleMedium = new XRControlStyle();
            this.TitleLarge = new XRControlStyle();
            this.GroupTextBigger = new XRControlStyle();
            this.GreyBackground = new XRControlStyle();
            this.PageHeader = new PageHeaderBand();
            this.xrPanel7 = new XRPanel();
            this.xrLabel46 = new XRLabel();
            this.xrLabel47 = new XRLabel();
            this.xrPanel4 = new XRPanel();
            this.xrLabel29 = new XRLabel();
            this.HideDOBLabelIfDOBNotVisible = new FormattingRule();
            this.xrLabel20 = new XRLabel();
            this.xrLine4 = new XRLine();
            this.xrLabel42 = new XRLabel();
            this.xrLabel41 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.picLogo1 = new XRPictureBox();
            this.xrLabel17 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 25F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Transcript);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // detailPrograms
            // 
            this.detailPrograms.Bands.AddRange(new Band[] {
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
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel14,
            this.xrLabel9,
            this.xrLabel13,
            this.xrLabel11,
            this.xrLabel10,
            this.xrLabel12});
            this.Detail1.HeightF = 80.5F;
            this.Detail1.KeepTogether = true;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel14
            // 
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.Title")});
            this.xrLabel14.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
            this.xrLabel14.LocationFloat = new PointFloat(0F, 55.5F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.SizeF = new SizeF(750F, 25F);
            this.xrLabel14.StyleName = "GroupHeader3BoldItalic";
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.BackColor = Color.Black;
            this.xrLabel9.Font = new Font("Times New Roman", 9.75F, FontStyle.Italic);
            this.xrLabel9.ForeColor = Color.White;
            this.xrLabel9.LocationFloat = new PointFloat(0F, 10.00001F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new SizeF(404F, 35.5F);
            this.xrLabel9.StyleName = "TranscriptMainHeaders";
            this.xrLabel9.StylePriority.UseBackColor = false;
            this.xrLabel9.StylePriority.UsePadding = false;
            this.xrLabel9.Text = "Subject/Course";
            this.xrLabel9.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel13
            // 
            this.xrLabel13.BackColor = Color.Black;
            this.xrLabel13.Font = new Font("Times New Roman", 9.75F, FontStyle.Italic);
            this.xrLabel13.ForeColor = Color.White;
            this.xrLabel13.LocationFloat = new PointFloat(415F, 10.00001F);
            this.xrLabel13.Multiline = true;
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new SizeF(78.12003F, 35.5F);
            this.xrLabel13.StyleName = "TranscriptMainHeaders";
            this.xrLabel13.StylePriority.UseBackColor = false;
            this.xrLabel13.StylePriority.UsePadding = false;
            this.xrLabel13.Text = "GPA";
            this.xrLabel13.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.BackColor = Color.Black;
            this.xrLabel11.Font = new Font("Times New Roman", 9.75F, FontStyle.Italic);
            this.xrLabel11.ForeColor = Color.White;
            this.xrLabel11.LocationFloat = new PointFloat(597.0001F, 10.00001F);
            this.xrLabel11.Multiline = true;
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new SizeF(79.16992F, 35.5F);
            this.xrLabel11.StyleName = "TranscriptMainHeaders";
            this.xrLabel11.StylePriority.UseBackColor = false;
            this.xrLabel11.StylePriority.UsePadding = false;
            this.xrLabel11.Text = "Credits Earned";
            this.xrLabel11.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            this.xrLabel10.BackColor = Color.Black;
            this.xrLabel10.Font = new Font("Times New Roman", 9.75F, FontStyle.Italic);
            this.xrLabel10.ForeColor = Color.White;
            this.xrLabel10.LocationFloat = new PointFloat(687.5F, 10.00001F);
            this.xrLabel10.Multiline = true;
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new SizeF(62.50024F, 35.5F);
            this.xrLabel10.StyleName = "TranscriptMainHeaders";
            this.xrLabel10.StylePriority.UseBackColor = false;
            this.xrLabel10.StylePriority.UsePadding = false;
            this.xrLabel10.Text = "Class Credits";
            this.xrLabel10.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BackColor = Color.Black;
            this.xrLabel12.Font = new Font("Times New Roman", 9.75F, FontStyle.Italic);
            this.xrLabel12.ForeColor = Color.White;
            this.xrLabel12.LocationFloat = new PointFloat(504F, 10.00001F);
            this.xrLabel12.Multiline = true;
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new SizeF(83.33F, 35.5F);
            this.xrLabel12.StyleName = "TranscriptMainHeaders";
            this.xrLabel12.StylePriority.UseBackColor = false;
            this.xrLabel12.StylePriority.UsePadding = false;
            this.xrLabel12.Text = "Average Grade";
            this.xrLabel12.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // detailProgramLineItems
            // 
            this.detailProgramLineItems.Bands.AddRange(new Band[] {
            this.Detail2,
            this.headerDepartment,
            this.footerDepartment});
            this.detailProgramLineItems.DataMember = "Programs.DepartmentSummaries";
            this.detailProgramLineItems.DataSource = this.objectDataSource1;
            this.detailProgramLineItems.Level = 0;
            this.detailProgramLineItems.Name = "detailProgramLineItems";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new XRControl[] {
            this.xrLabel15,
            this.txtCreditsEarned,
            this.txtClassCredits,
            this.txtAverageGrade,
            this.txtGPA2});
            this.Detail2.HeightF = 16.75F;
            this.Detail2.Name = "Detail2";
            this.Detail2.SortFields.AddRange(new GroupField[] {
            new GroupField("DepartmentOrder", XRColumnSortOrder.Ascending)});
            // 
            // xrLabel15
            // 
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.DepartmentSummaries.DepartmentTitle")});
            this.xrLabel15.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
            this.xrLabel15.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(10, 0, 0, 0, 100F);
            this.xrLabel15.SizeF = new SizeF(404.4167F, 16.75F);
            this.xrLabel15.StyleName = "GroupTextBold";
            this.xrLabel15.StylePriority.UsePadding = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // txtCreditsEarned
            // 
            this.txtCreditsEarned.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.DepartmentSummaries.CreditsEarned", "{0:0.000}")});
            this.txtCreditsEarned.LocationFloat = new PointFloat(597F, 0F);
            this.txtCreditsEarned.Name = "txtCreditsEarned";
            this.txtCreditsEarned.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            this.txtCreditsEarned.SizeF = new SizeF(79.16998F, 16.75F);
            this.txtCreditsEarned.StyleName = "GroupText";
            this.txtCreditsEarned.StylePriority.UsePadding = false;
            this.txtCreditsEarned.StylePriority.UseTextAlignment = false;
            this.txtCreditsEarned.TextAlignment = TextAlignment.MiddleRight;
            // 
            // txtClassCredits
            // 
            this.txtClassCredits.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.DepartmentSummaries.ClassCredits", "{0:0.000}")});
            this.txtClassCredits.LocationFloat = new PointFloat(687.5F, 0F);
            this.txtClassCredits.Name = "txtClassCredits";
            this.txtClassCredits.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            this.txtClassCredits.SizeF = new SizeF(62.50024F, 16.75F);
            this.txtClassCredits.StyleName = "GroupText";
            this.txtClassCredits.StylePriority.UsePadding = false;
            this.txtClassCredits.StylePriority.UseTextAlignment = false;
            this.txtClassCredits.TextAlignment = TextAlignment.MiddleRight;
            // 
            // txtAverageGrade
            // 
            this.txtAverageGrade.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.DepartmentSummaries.AverageAssessmentAbbrev", "{0:0.000}")});
            this.txtAverageGrade.LocationFloat = new PointFloat(504F, 0F);
            this.txtAverageGrade.Name = "txtAverageGrade";
            this.txtAverageGrade.Padding = new PaddingInfo(5, 0, 0, 0, 100F);
            this.txtAverageGrade.SizeF = new SizeF(83.33005F, 16.75F);
            this.txtAverageGrade.StyleName = "GroupText";
            this.txtAverageGrade.StylePriority.UsePadding = false;
            this.txtAverageGrade.StylePriority.UseTextAlignment = false;
            this.txtAverageGrade.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // txtGPA2
            // 
            this.txtGPA2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.DepartmentSummaries.GPA", "{0:0.000}")});
            this.txtGPA2.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
            this.txtGPA2.LocationFloat = new PointFloat(415F, 0F);
            this.txtGPA2.Name = "txtGPA2";
            this.txtGPA2.NullValueText = "n/a";
            this.txtGPA2.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            this.txtGPA2.SizeF = new SizeF(78.11996F, 16.75F);
            this.txtGPA2.StyleName = "GroupTextBold";
            this.txtGPA2.StylePriority.UsePadding = false;
            this.txtGPA2.StylePriority.UseTextAlignment = false;
            this.txtGPA2.TextAlignment = TextAlignment.MiddleRight;
            // 
            // headerDepartment
            // 
            this.headerDepartment.GroupFields.AddRange(new GroupField[] {
            new GroupField("DepartmentID", XRColumnSortOrder.Ascending)});
            this.headerDepartment.HeightF = 0F;
            this.headerDepartment.Name = "headerDepartment";
            // 
            // footerDepartment
            // 
            this.footerDepartment.HeightF = 0F;
            this.footerDepartment.Name = "footerDepartment";
            // 
            // detailProgramSummaries
            // 
            this.detailProgramSummaries.Bands.AddRange(new Band[] {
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
            this.Detail3.Controls.AddRange(new XRControl[] {
            this.txtSummaryGPA,
            this.txtSummaryCreditsEarned,
            this.xrLabel24});
            this.Detail3.HeightF = 22F;
            this.Detail3.KeepTogether = true;
            this.Detail3.Name = "Detail3";
            // 
            // txtSummaryGPA
            // 
            this.txtSummaryGPA.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.Summaries.GPA")});
            this.txtSummaryGPA.LocationFloat = new PointFloat(640F, 2F);
            this.txtSummaryGPA.Name = "txtSummaryGPA";
            this.txtSummaryGPA.NullValueText = "n/a";
            this.txtSummaryGPA.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            this.txtSummaryGPA.SizeF = new SizeF(100F, 18F);
            this.txtSummaryGPA.StyleName = "GroupText";
            this.txtSummaryGPA.StylePriority.UsePadding = false;
            this.txtSummaryGPA.StylePriority.UseTextAlignment = false;
            this.txtSummaryGPA.TextAlignment = TextAlignment.MiddleRight;
            // 
            // txtSummaryCreditsEarned
            // 
            this.txtSummaryCreditsEarned.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.Summaries.CreditsEarned")});
            this.txtSummaryCreditsEarned.LocationFloat = new PointFloat(525F, 2F);
            this.txtSummaryCreditsEarned.Name = "txtSummaryCreditsEarned";
            this.txtSummaryCreditsEarned.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            this.txtSummaryCreditsEarned.SizeF = new SizeF(100F, 18F);
            this.txtSummaryCreditsEarned.StyleName = "GroupText";
            this.txtSummaryCreditsEarned.StylePriority.UsePadding = false;
            this.txtSummaryCreditsEarned.StylePriority.UseTextAlignment = false;
            this.txtSummaryCreditsEarned.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel24
            // 
            this.xrLabel24.Borders = BorderSide.None;
            this.xrLabel24.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.Summaries.TermTitle")});
            this.xrLabel24.LocationFloat = new PointFloat(325F, 2F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            this.xrLabel24.SizeF = new SizeF(185F, 18F);
            this.xrLabel24.StyleName = "GroupText";
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UsePadding = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.TextAlignment = TextAlignment.MiddleRight;
            // 
            // reportheaderProgramSummary
            // 
            this.reportheaderProgramSummary.Controls.AddRange(new XRControl[] {
            this.txtHonorsText});
            this.reportheaderProgramSummary.HeightF = 20F;
            this.reportheaderProgramSummary.KeepTogether = true;
            this.reportheaderProgramSummary.Name = "reportheaderProgramSummary";
            // 
            // txtHonorsText
            // 
            this.txtHonorsText.CanShrink = true;
            this.txtHonorsText.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.txtHonorsText.ForeColor = Color.FromArgb(128, 64, 0);
            this.txtHonorsText.LocationFloat = new PointFloat(0F, 0F);
            this.txtHonorsText.Name = "txtHonorsText";
            this.txtHonorsText.Padding = new PaddingInfo(0, 0, 10, 0, 100F);
            this.txtHonorsText.SizeF = new SizeF(750F, 20F);
            this.txtHonorsText.StyleName = "GroupText";
            this.txtHonorsText.StylePriority.UseFont = false;
            this.txtHonorsText.StylePriority.UseForeColor = false;
            this.txtHonorsText.StylePriority.UsePadding = false;
            this.txtHonorsText.StylePriority.UseTextAlignment = false;
            this.txtHonorsText.Text = "txtHonorsText";
            this.txtHonorsText.TextAlignment = TextAlignment.BottomLeft;
            this.txtHonorsText.BeforePrint += new PrintEventHandler(this.txtHonorsText_BeforePrint);
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.xrPanel1});
            this.ReportFooter.HeightF = 26.75F;
            this.ReportFooter.KeepTogether = true;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrPanel1
            // 
            this.xrPanel1.CanShrink = true;
            this.xrPanel1.Controls.AddRange(new XRControl[] {
            this.xrLabel22});
            this.xrPanel1.LocationFloat = new PointFloat(200F, 9.999974F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new SizeF(550F, 16.75F);
            // 
            // xrLabel22
            // 
            this.xrLabel22.CanShrink = true;
            this.xrLabel22.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.EnrollmentNotes", "{0}")});
            this.xrLabel22.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel22.Multiline = true;
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(0, 0, 0, 10, 100F);
            this.xrLabel22.SizeF = new SizeF(550F, 16.75F);
            this.xrLabel22.StyleName = "GroupText";
            this.xrLabel22.StylePriority.UsePadding = false;
            // 
            // ProgramSummaryGroupHeader
            // 
            this.ProgramSummaryGroupHeader.Controls.AddRange(new XRControl[] {
            this.xrLabel31,
            this.xrLabel30,
            this.xrLabel23});
            this.ProgramSummaryGroupHeader.GroupUnion = GroupUnion.WholePage;
            this.ProgramSummaryGroupHeader.HeightF = 73F;
            this.ProgramSummaryGroupHeader.KeepTogether = true;
            this.ProgramSummaryGroupHeader.Name = "ProgramSummaryGroupHeader";
            // 
            // xrLabel31
            // 
            this.xrLabel31.LocationFloat = new PointFloat(640F, 50F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel31.SizeF = new SizeF(100F, 23F);
            this.xrLabel31.StyleName = "TranscriptSummaryHeaderGrey";
            this.xrLabel31.Text = "GPA";
            this.xrLabel31.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel30
            // 
            this.xrLabel30.LocationFloat = new PointFloat(525F, 50F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel30.SizeF = new SizeF(100F, 23F);
            this.xrLabel30.StyleName = "TranscriptSummaryHeaderGrey";
            this.xrLabel30.Text = "# Credits Earned";
            this.xrLabel30.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel23
            // 
            this.xrLabel23.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.Title", "{0} Summary")});
            this.xrLabel23.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold | FontStyle.Italic);
            this.xrLabel23.LocationFloat = new PointFloat(200F, 10F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel23.SizeF = new SizeF(550F, 20F);
            this.xrLabel23.StyleName = "GroupTextBoldItalic";
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.TextAlignment = TextAlignment.BottomLeft;
            // 
            // ProgramSummaryGroupFooter
            // 
            this.ProgramSummaryGroupFooter.Controls.AddRange(new XRControl[] {
            this.xrLabel27,
            this.txtSummaryTotalCreditsEarned,
            this.txtOverallGPA,
            this.xrLine1});
            this.ProgramSummaryGroupFooter.HeightF = 31F;
            this.ProgramSummaryGroupFooter.Name = "ProgramSummaryGroupFooter";
            // 
            // xrLabel27
            // 
            this.xrLabel27.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.Title")});
            this.xrLabel27.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.xrLabel27.LocationFloat = new PointFloat(325F, 7F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(0, 2, 0, 0, 100F);
            this.xrLabel27.SizeF = new SizeF(185F, 20F);
            this.xrLabel27.StyleName = "GroupText";
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UsePadding = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.TextAlignment = TextAlignment.MiddleRight;
            // 
            // txtSummaryTotalCreditsEarned
            // 
            this.txtSummaryTotalCreditsEarned.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.Summaries.CreditsEarned")});
            this.txtSummaryTotalCreditsEarned.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.txtSummaryTotalCreditsEarned.LocationFloat = new PointFloat(524.9998F, 7F);
            this.txtSummaryTotalCreditsEarned.Name = "txtSummaryTotalCreditsEarned";
            this.txtSummaryTotalCreditsEarned.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            this.txtSummaryTotalCreditsEarned.SizeF = new SizeF(100F, 20F);
            this.txtSummaryTotalCreditsEarned.StyleName = "GroupText";
            this.txtSummaryTotalCreditsEarned.StylePriority.UseFont = false;
            this.txtSummaryTotalCreditsEarned.StylePriority.UsePadding = false;
            this.txtSummaryTotalCreditsEarned.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:0.000}";
            xrSummary1.Running = SummaryRunning.Report;
            this.txtSummaryTotalCreditsEarned.Summary = xrSummary1;
            this.txtSummaryTotalCreditsEarned.TextAlignment = TextAlignment.MiddleRight;
            // 
            // txtOverallGPA
            // 
            this.txtOverallGPA.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Programs.Summaries.OverallGPA")});
            this.txtOverallGPA.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.txtOverallGPA.LocationFloat = new PointFloat(640F, 7F);
            this.txtOverallGPA.Name = "txtOverallGPA";
            this.txtOverallGPA.NullValueText = "n/a";
            this.txtOverallGPA.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            this.txtOverallGPA.SizeF = new SizeF(100F, 20F);
            this.txtOverallGPA.StyleName = "GroupText";
            this.txtOverallGPA.StylePriority.UseFont = false;
            this.txtOverallGPA.StylePriority.UsePadding = false;
            this.txtOverallGPA.StylePriority.UseTextAlignment = false;
            xrSummary2.Func = SummaryFunc.Avg;
            this.txtOverallGPA.Summary = xrSummary2;
            this.txtOverallGPA.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new PointFloat(524.9998F, 0F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new SizeF(215F, 5F);
            // 
            // HideEnrollmentNotesWhenEmpty
            // 
            this.HideEnrollmentNotesWhenEmpty.Condition = "IsNullOrEmpty([Programs.EnrollmentNotes])";
            this.HideEnrollmentNotesWhenEmpty.Formatting.Visible = DefaultBoolean.True;
            this.HideEnrollmentNotesWhenEmpty.Name = "HideEnrollmentNotesWhenEmpty";
            // 
            // xrCrossBandBox1
            // 
            this.xrCrossBandBox1.BorderWidth = 1F;
            this.xrCrossBandBox1.EndBand = this.ProgramSummaryGroupFooter;
            this.xrCrossBandBox1.EndPointFloat = new PointFloat(200F, 30.75F);
            this.xrCrossBandBox1.LocationFloat = new PointFloat(200F, 40.00003F);
            this.xrCrossBandBox1.Name = "xrCrossBandBox1";
            this.xrCrossBandBox1.StartBand = this.ProgramSummaryGroupHeader;
            this.xrCrossBandBox1.StartPointFloat = new PointFloat(200F, 40.00003F);
            this.xrCrossBandBox1.WidthF = 550F;
            // 
            // footerStudent
            // 
            this.footerStudent.Controls.AddRange(new XRControl[] {
            this.xrPanel5});
            this.footerStudent.HeightF = 245F;
            this.footerStudent.KeepTogether = true;
            this.footerStudent.Name = "footerStudent";
            this.footerStudent.PageBreak = PageBreak.AfterBandExceptLastEntry;
            // 
            // xrPanel5
            // 
            this.xrPanel5.CanShrink = true;
            this.xrPanel5.Controls.AddRange(new XRControl[] {
            this.xrLabel51,
            this.xrPanel6,
            this.xrLabel8,
            this.xrLabel19});
            this.xrPanel5.LocationFloat = new PointFloat(198.9579F, 10F);
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.SizeF = new SizeF(550.0005F, 235F);
            // 
            // xrLabel51
            // 
            this.xrLabel51.Borders = BorderSide.Top;
            this.xrLabel51.FormattingRules.Add(this.SignatureTextNotEmpty);
            this.xrLabel51.LocationFloat = new PointFloat(0F, 212F);
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new PaddingInfo(0, 0, 2, 0, 100F);
            this.xrLabel51.SizeF = new SizeF(550.0005F, 23F);
            this.xrLabel51.StyleName = "GroupText";
            this.xrLabel51.StylePriority.UseBorderColor = false;
            this.xrLabel51.StylePriority.UseBorders = false;
            this.xrLabel51.StylePriority.UseFont = false;
            this.xrLabel51.StylePriority.UsePadding = false;
            this.xrLabel51.StylePriority.UseTextAlignment = false;
            this.xrLabel51.Text = "[Parameters.SignatureText]";
            this.xrLabel51.TextAlignment = TextAlignment.TopRight;
            // 
            // SignatureTextNotEmpty
            // 
            this.SignatureTextNotEmpty.Condition = "IsNullOrEmpty([Parameters.SignatureText])";
            this.SignatureTextNotEmpty.Formatting.Visible = DefaultBoolean.False;
            this.SignatureTextNotEmpty.Name = "SignatureTextNotEmpty";
            // 
            // xrPanel6
            // 
            this.xrPanel6.Borders = BorderSide.All;
            this.xrPanel6.CanShrink = true;
            this.xrPanel6.Controls.AddRange(new XRControl[] {
            this.txtOverallSummaryCreditsEarned,
            this.txtOverallSummaryGPA,
            this.xrLabel32,
            this.xrLabel26,
            this.xrLabel28,
            this.xrLine2});
            this.xrPanel6.LocationFloat = new PointFloat(0F, 10.00004F);
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.SizeF = new SizeF(550F, 72F);
            this.xrPanel6.StylePriority.UseBorders = false;
            // 
            // txtOverallSummaryCreditsEarned
            // 
            this.txtOverallSummaryCreditsEarned.Borders = BorderSide.Bottom;
            this.txtOverallSummaryCreditsEarned.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "OverallSummary.CreditsEarned", "{0:0.000}")});
            this.txtOverallSummaryCreditsEarned.LocationFloat = new PointFloat(325F, 41.99992F);
            this.txtOverallSummaryCreditsEarned.Name = "txtOverallSummaryCreditsEarned";
            this.txtOverallSummaryCreditsEarned.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            this.txtOverallSummaryCreditsEarned.SizeF = new SizeF(100F, 26F);
            this.txtOverallSummaryCreditsEarned.StyleName = "GroupTextBold";
            this.txtOverallSummaryCreditsEarned.StylePriority.UseBorders = false;
            this.txtOverallSummaryCreditsEarned.StylePriority.UseFont = false;
            this.txtOverallSummaryCreditsEarned.StylePriority.UsePadding = false;
            this.txtOverallSummaryCreditsEarned.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:0.000}";
            this.txtOverallSummaryCreditsEarned.Summary = xrSummary3;
            this.txtOverallSummaryCreditsEarned.TextAlignment = TextAlignment.MiddleRight;
            // 
            // txtOverallSummaryGPA
            // 
            this.txtOverallSummaryGPA.Borders = BorderSide.Bottom;
            this.txtOverallSummaryGPA.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "OverallSummary.GPA", "{0:0.000}")});
            this.txtOverallSummaryGPA.LocationFloat = new PointFloat(440F, 41.99998F);
            this.txtOverallSummaryGPA.Name = "txtOverallSummaryGPA";
            this.txtOverallSummaryGPA.NullValueText = "n/a";
            this.txtOverallSummaryGPA.Padding = new PaddingInfo(0, 5, 0, 0, 100F);
            this.txtOverallSummaryGPA.SizeF = new SizeF(100F, 26F);
            this.txtOverallSummaryGPA.StyleName = "GroupTextBold";
            this.txtOverallSummaryGPA.StylePriority.UseBorders = false;
            this.txtOverallSummaryGPA.StylePriority.UseFont = false;
            this.txtOverallSummaryGPA.StylePriority.UsePadding = false;
            this.txtOverallSummaryGPA.StylePriority.UseTextAlignment = false;
            xrSummary4.Func = SummaryFunc.Avg;
            this.txtOverallSummaryGPA.Summary = xrSummary4;
            this.txtOverallSummaryGPA.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel32
            // 
            this.xrLabel32.Borders = BorderSide.Bottom;
            this.xrLabel32.LocationFloat = new PointFloat(125F, 41.99993F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel32.SizeF = new SizeF(185F, 26F);
            this.xrLabel32.StyleName = "GroupTextBold";
            this.xrLabel32.StylePriority.UseBorders = false;
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.StylePriority.UsePadding = false;
            this.xrLabel32.StylePriority.UseTextAlignment = false;
            this.xrLabel32.Text = "Overall Summary";
            this.xrLabel32.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel26
            // 
            this.xrLabel26.BackColor = Color.Black;
            this.xrLabel26.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel26.ForeColor = Color.White;
            this.xrLabel26.LocationFloat = new PointFloat(325F, 9.999994F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel26.SizeF = new SizeF(100F, 23F);
            this.xrLabel26.StyleName = "TranscriptSummaryHeaderBlack";
            this.xrLabel26.StylePriority.UseBackColor = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UseForeColor = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "# Credits Earned";
            this.xrLabel26.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel28
            // 
            this.xrLabel28.BackColor = Color.Black;
            this.xrLabel28.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel28.ForeColor = Color.White;
            this.xrLabel28.LocationFloat = new PointFloat(440.0001F, 10.00002F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel28.SizeF = new SizeF(99.99994F, 22.99999F);
            this.xrLabel28.StyleName = "TranscriptSummaryHeaderBlack";
            this.xrLabel28.Text = "GPA";
            this.xrLabel28.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLine2
            // 
            this.xrLine2.Borders = BorderSide.None;
            this.xrLine2.LocationFloat = new PointFloat(324.9998F, 35F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new SizeF(215F, 5F);
            this.xrLine2.StylePriority.UseBorders = false;
            // 
            // xrLabel8
            // 
            this.xrLabel8.CanShrink = true;
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AdmissionNotes", "Admission Notes: {0}")});
            this.xrLabel8.FormattingRules.Add(this.HideAdmissionNotesWhenEmpty);
            this.xrLabel8.LocationFloat = new PointFloat(0F, 88.00005F);
            this.xrLabel8.Multiline = true;
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new SizeF(550F, 16.75F);
            this.xrLabel8.StyleName = "GroupText";
            // 
            // HideAdmissionNotesWhenEmpty
            // 
            this.HideAdmissionNotesWhenEmpty.Condition = "IsNullOrEmpty([AdmissionNotes])";
            this.HideAdmissionNotesWhenEmpty.Formatting.Visible = DefaultBoolean.False;
            this.HideAdmissionNotesWhenEmpty.Name = "HideAdmissionNotesWhenEmpty";
            // 
            // xrLabel19
            // 
            this.xrLabel19.CanShrink = true;
            this.xrLabel19.LocationFloat = new PointFloat(0F, 104.7501F);
            this.xrLabel19.Multiline = true;
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(0, 0, 10, 0, 100F);
            this.xrLabel19.SizeF = new SizeF(550F, 16.75F);
            this.xrLabel19.StyleName = "GroupText";
            this.xrLabel19.StylePriority.UsePadding = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.Text = "[Parameters.ReportMessage]";
            this.xrLabel19.TextAlignment = TextAlignment.BottomLeft;
            // 
            // headerStudent
            // 
            this.headerStudent.Controls.AddRange(new XRControl[] {
            this.xrLabel33,
            this.xrLabel25,
            this.xrLabel35,
            this.xrLabel34,
            this.xrLabel37,
            this.xrLabel36,
            this.xrLabel39,
            this.xrLabel38,
            this.xrPanel9});
            this.headerStudent.GroupFields.AddRange(new GroupField[] {
            new GroupField("Lastname", XRColumnSortOrder.Ascending),
            new GroupField("Firstname", XRColumnSortOrder.Ascending),
            new GroupField("AdmissionID", XRColumnSortOrder.Ascending)});
            this.headerStudent.HeightF = 92F;
            this.headerStudent.Name = "headerStudent";
            // 
            // xrLabel33
            // 
            this.xrLabel33.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DateOfBirth")});
            this.xrLabel33.LocationFloat = new PointFloat(149.9999F, 0F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel33.SizeF = new SizeF(206.1251F, 23F);
            this.xrLabel33.StyleName = "GroupText";
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel25
            // 
            this.xrLabel25.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new SizeF(150F, 23F);
            this.xrLabel25.StyleName = "GroupTextBold";
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "Birth Date:";
            this.xrLabel25.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel35
            // 
            this.xrLabel35.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Gender")});
            this.xrLabel35.LocationFloat = new PointFloat(149.9999F, 22.99998F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel35.SizeF = new SizeF(206.1251F, 23F);
            this.xrLabel35.StyleName = "GroupText";
            this.xrLabel35.StylePriority.UseTextAlignment = false;
            this.xrLabel35.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel34
            // 
            this.xrLabel34.LocationFloat = new PointFloat(0F, 22.99998F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel34.SizeF = new SizeF(150F, 23F);
            this.xrLabel34.StyleName = "GroupTextBold";
            this.xrLabel34.StylePriority.UseTextAlignment = false;
            this.xrLabel34.Text = "Gender:";
            this.xrLabel34.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel37
            // 
            this.xrLabel37.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Enrolled")});
            this.xrLabel37.LocationFloat = new PointFloat(149.9999F, 46F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel37.SizeF = new SizeF(206.1251F, 23F);
            this.xrLabel37.StyleName = "GroupText";
            this.xrLabel37.StylePriority.UseTextAlignment = false;
            this.xrLabel37.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel36
            // 
            this.xrLabel36.LocationFloat = new PointFloat(0F, 46F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel36.SizeF = new SizeF(150F, 23F);
            this.xrLabel36.StyleName = "GroupTextBold";
            this.xrLabel36.StylePriority.UseTextAlignment = false;
            this.xrLabel36.Text = "Enrolled:";
            this.xrLabel36.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel39
            // 
            this.xrLabel39.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Graduated")});
            this.xrLabel39.LocationFloat = new PointFloat(149.9999F, 69F);
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel39.SizeF = new SizeF(206.1251F, 23F);
            this.xrLabel39.StyleName = "GroupText";
            this.xrLabel39.StylePriority.UseTextAlignment = false;
            this.xrLabel39.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel38
            // 
            this.xrLabel38.LocationFloat = new PointFloat(0F, 69F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel38.SizeF = new SizeF(150F, 23F);
            this.xrLabel38.StyleName = "GroupTextBold";
            this.xrLabel38.StylePriority.UseTextAlignment = false;
            this.xrLabel38.Text = "Date of Graduation:";
            this.xrLabel38.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrPanel9
            // 
            this.xrPanel9.Controls.AddRange(new XRControl[] {
            this.xrLabel3,
            this.xrLabel5,
            this.xrLabel2,
            this.xrLabel21,
            this.xrLabel1});
            this.xrPanel9.LocationFloat = new PointFloat(361.583F, 0F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new SizeF(388.4171F, 91.99999F);
            // 
            // xrLabel3
            // 
            this.xrLabel3.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new SizeF(90.54163F, 23F);
            this.xrLabel3.StyleName = "GroupTextBold";
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Address:";
            this.xrLabel3.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "StudentPrimaryAddressForDisplay")});
            this.xrLabel5.LocationFloat = new PointFloat(90.54169F, 23F);
            this.xrLabel5.Multiline = true;
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new SizeF(297.8756F, 16.99996F);
            this.xrLabel5.StyleName = "MiniText";
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "StudentPrimaryAddressSalutation")});
            this.xrLabel2.LocationFloat = new PointFloat(90.54172F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new SizeF(297.8755F, 23F);
            this.xrLabel2.StyleName = "GroupTextBold";
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "StudentSecondaryAddressSalutation")});
            this.xrLabel21.LocationFloat = new PointFloat(90.54221F, 39.99996F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel21.SizeF = new SizeF(297.8751F, 21.00003F);
            this.xrLabel21.StyleName = "GroupTextBold";
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "StudentSecondaryAddressForDisplay")});
            this.xrLabel1.LocationFloat = new PointFloat(90.54239F, 61F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new SizeF(297.8749F, 31F);
            this.xrLabel1.StyleName = "MiniText";
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = TextAlignment.TopLeft;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new XRControl[] {
            this.xrPanel10,
            this.xrLabel6,
            this.xrLabel7});
            this.PageFooter.HeightF = 62.25F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrPanel10
            // 
            this.xrPanel10.Controls.AddRange(new XRControl[] {
            this.xrPageInfo1,
            this.xrPageInfo2,
            this.xrLabel4});
            this.xrPanel10.LocationFloat = new PointFloat(0F, 45.5F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new SizeF(750F, 16.75F);
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Format = "Printed: {0:d}";
            this.xrPageInfo1.LocationFloat = new PointFloat(0F, 0F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new SizeF(131F, 16.75F);
            this.xrPageInfo1.StyleName = "GroupText";
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Tag", null, "StudentNameDisplay")});
            this.xrPageInfo2.Format = "Page {0} of {1}";
            this.xrPageInfo2.LocationFloat = new PointFloat(658.0004F, 0F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo2.RunningBand = this.headerStudent;
            this.xrPageInfo2.SizeF = new SizeF(92F, 16.75F);
            this.xrPageInfo2.StyleName = "GroupText";
            this.xrPageInfo2.StylePriority.UseTextAlignment = false;
            this.xrPageInfo2.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel4
            // 
            this.xrLabel4.LocationFloat = new PointFloat(131.0004F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new SizeF(527F, 16.75F);
            this.xrLabel4.StyleName = "GroupText";
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Summary Transcript for: [StudentNameDisplay]";
            this.xrLabel4.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel6
            // 
            this.xrLabel6.CanShrink = true;
            this.xrLabel6.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TranscriptMessage")});
            this.xrLabel6.LocationFloat = new PointFloat(0F, 18.75F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(0, 0, 10, 0, 100F);
            this.xrLabel6.SizeF = new SizeF(750F, 16.75F);
            this.xrLabel6.StyleName = "GroupText";
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.All;
            this.xrLabel7.CanShrink = true;
            this.xrLabel7.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "AssessmentSummary")});
            this.xrLabel7.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 100F);
            this.xrLabel7.SizeF = new SizeF(750F, 18.75F);
            this.xrLabel7.StyleName = "MiniText";
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // ReportTitles
            // 
            this.ReportTitles.BackColor = Color.FromArgb(255, 255, 192);
            this.ReportTitles.BorderColor = Color.FromArgb(255, 128, 0);
            this.ReportTitles.Font = new Font("Arial", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitles.ForeColor = Color.FromArgb(0, 128, 0);
            this.ReportTitles.Name = "ReportTitles";
            // 
            // TopMarginStyle
            // 
            this.TopMarginStyle.Name = "TopMarginStyle";
            this.TopMarginStyle.Padding = new PaddingInfo(0, 0, 150, 0, 100F);
            // 
            // OddRow
            // 
            this.OddRow.BackColor = Color.Gainsboro;
            this.OddRow.Name = "OddRow";
            this.OddRow.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // ReportTitle
            // 
            this.ReportTitle.Font = new Font("Arial", 16F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitle.Name = "ReportTitle";
            // 
            // CenteredVeryLargeTitle
            // 
            this.CenteredVeryLargeTitle.Font = new Font("Arial", 36F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.CenteredVeryLargeTitle.Name = "CenteredVeryLargeTitle";
            this.CenteredVeryLargeTitle.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // ProgramTitle
            // 
            this.ProgramTitle.Font = new Font("Arial", 16F);
            this.ProgramTitle.Name = "ProgramTitle";
            this.ProgramTitle.Padding = new PaddingInfo(15, 0, 0, 0, 100F);
            this.ProgramTitle.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupTitleA
            // 
            this.GroupTitleA.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleA.Padding = new PaddingInfo(20, 0, 1, 0, 100F);
            // 
            // GroupTitleB
            // 
            this.GroupTitleB.Font = new Font("Arial", 10F);
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupTitleB.Padding = new PaddingInfo(0, 0, 1, 0, 100F);
            // 
            // GroupHeader1BoldItalic
            // 
            this.GroupHeader1BoldItalic.Font = new Font("Arial", 16F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Font = new Font("Arial", 16F);
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new PaddingInfo(15, 0, 0, 0, 100F);
            this.GroupHeader1.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Font = new Font("Arial", 10F);
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupText
            // 
            this.GroupText.Font = new Font("Arial", 9F);
            this.GroupText.Name = "GroupText";
            this.GroupText.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupText.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Font = new Font("Arial", 14F, FontStyle.Bold);
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // TranscriptMainHeaders
            // 
            this.TranscriptMainHeaders.BackColor = Color.Black;
            this.TranscriptMainHeaders.Font = new Font("Arial", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptMainHeaders.ForeColor = Color.White;
            this.TranscriptMainHeaders.Name = "TranscriptMainHeaders";
            this.TranscriptMainHeaders.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptMainHeaders.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderGrey
            // 
            this.TranscriptSummaryHeaderGrey.BackColor = Color.Gray;
            this.TranscriptSummaryHeaderGrey.BorderColor = Color.Gray;
            this.TranscriptSummaryHeaderGrey.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSummaryHeaderGrey.ForeColor = Color.White;
            this.TranscriptSummaryHeaderGrey.Name = "TranscriptSummaryHeaderGrey";
            this.TranscriptSummaryHeaderGrey.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderGrey.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderBlack
            // 
            this.TranscriptSummaryHeaderBlack.BackColor = Color.Black;
            this.TranscriptSummaryHeaderBlack.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.TranscriptSummaryHeaderBlack.ForeColor = Color.White;
            this.TranscriptSummaryHeaderBlack.Name = "TranscriptSummaryHeaderBlack";
            this.TranscriptSummaryHeaderBlack.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderBlack.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // TranscriptSchoolTitle
            // 
            this.TranscriptSchoolTitle.Font = new Font("Times New Roman", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSchoolTitle.Name = "TranscriptSchoolTitle";
            this.TranscriptSchoolTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.TranscriptSchoolTitle.TextAlignment = TextAlignment.TopRight;
            // 
            // FootnoteText
            // 
            this.FootnoteText.Font = new Font("Arial", 8F);
            this.FootnoteText.ForeColor = Color.FromArgb(0, 0, 0);
            this.FootnoteText.Name = "FootnoteText";
            this.FootnoteText.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.FootnoteText.TextAlignment = TextAlignment.TopLeft;
            // 
            // MiniText
            // 
            this.MiniText.Font = new Font("Arial", 8F);
            this.MiniText.Name = "MiniText";
            this.MiniText.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBoldItalic
            // 
            this.GroupTextBoldItalic.Font = new Font("Arial", 9F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBoldItalic.ForeColor = Color.Black;
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBoldItalic.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBold
            // 
            this.GroupTextBold.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBold.ForeColor = Color.Black;
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupTextBold.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3Bold
            // 
            this.GroupHeader3Bold.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3Bold.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3BoldItalic
            // 
            this.GroupHeader3BoldItalic.Font = new Font("Arial", 12F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3BoldItalic.Name = "GroupHeader3BoldItalic";
            this.GroupHeader3BoldItalic.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4Bold
            // 
            this.GroupHeader4Bold.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4Bold.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4BoldItalic
            // 
            this.GroupHeader4BoldItalic.Font = new Font("Arial", 10F, FontStyle.Bold | FontStyle.Italic);
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.GroupHeader4BoldItalic.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TitleVeryLarge
            // 
            this.TitleVeryLarge.Font = new Font("Arial", 36F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleVeryLarge.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // TitleMedium
            // 
            this.TitleMedium.Font = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.TitleMedium.Name = "TitleMedium";
            this.TitleMedium.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // TitleLarge
            // 
            this.TitleLarge.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            // 
            // GroupTextBigger
            // 
            this.GroupTextBigger.Font = new Font("Arial", 10F);
            this.GroupTextBigger.Name = "GroupTextBigger";
            this.GroupTextBigger.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupTextBigger.TextAlignment = TextAlignment.TopLeft;
            // 
            // GreyBackground
            // 
            this.GreyBackground.BackColor = Color.Gainsboro;
            this.GreyBackground.Name = "GreyBackground";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new XRControl[] {
            this.xrPanel7,
            this.xrPanel4,
            this.xrLine4,
            this.xrLabel42,
            this.xrLabel41,
            this.xrLabel18,
            this.picLogo1,
            this.xrLabel17,
            this.xrLabel16});
            this.PageHeader.HeightF = 126.3834F;
            this.PageHeader.Name = "PageHeader";
            // 
            // xrPanel7
            // 
            this.xrPanel7.CanShrink = true;
            this.xrPanel7.Controls.AddRange(new XRControl[] {
            this.xrLabel46,
            this.xrLabel47});
            this.xrPanel7.LocationFloat = new PointFloat(0.0001220703F, 78.20849F);
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.SizeF = new SizeF(750.0002F, 22.9999F);
            // 
            // xrLabel46
            // 
            this.xrLabel46.CanShrink = true;
            this.xrLabel46.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Graduated")});
            this.xrLabel46.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold | FontStyle.Italic);
            this.xrLabel46.LocationFloat = new PointFloat(657.9998F, 0F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel46.SizeF = new SizeF(91.99976F, 23F);
            this.xrLabel46.StyleName = "GroupHeader3Bold";
            this.xrLabel46.StylePriority.UseTextAlignment = false;
            this.xrLabel46.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel47
            // 
            this.xrLabel47.CanShrink = true;
            this.xrLabel47.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold | FontStyle.Italic);
            this.xrLabel47.LocationFloat = new PointFloat(513.1249F, 0F);
            this.xrLabel47.Multiline = true;
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel47.SizeF = new SizeF(144.8748F, 23F);
            this.xrLabel47.StyleName = "GroupHeader3Bold";
            this.xrLabel47.StylePriority.UseTextAlignment = false;
            this.xrLabel47.Text = "Graduation Date:";
            this.xrLabel47.TextAlignment = TextAlignment.TopRight;
            // 
            // xrPanel4
            // 
            this.xrPanel4.CanShrink = true;
            this.xrPanel4.Controls.AddRange(new XRControl[] {
            this.xrLabel29,
            this.xrLabel20});
            this.xrPanel4.LocationFloat = new PointFloat(0F, 101.2083F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.SizeF = new SizeF(750F, 23F);
            // 
            // xrLabel29
            // 
            this.xrLabel29.CanShrink = true;
            this.xrLabel29.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold | FontStyle.Italic);
            this.xrLabel29.FormattingRules.Add(this.HideDOBLabelIfDOBNotVisible);
            this.xrLabel29.LocationFloat = new PointFloat(554.7919F, 0.0001068115F);
            this.xrLabel29.Multiline = true;
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel29.SizeF = new SizeF(103.2079F, 22.99999F);
            this.xrLabel29.StyleName = "GroupHeader3Bold";
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "DOB:";
            this.xrLabel29.TextAlignment = TextAlignment.TopRight;
            // 
            // HideDOBLabelIfDOBNotVisible
            // 
            this.HideDOBLabelIfDOBNotVisible.Condition = "[Parameters.ShowStudentBirthdayInHeader] == false";
            this.HideDOBLabelIfDOBNotVisible.Formatting.Visible = DefaultBoolean.False;
            this.HideDOBLabelIfDOBNotVisible.Name = "HideDOBLabelIfDOBNotVisible";
            // 
            // xrLabel20
            // 
            this.xrLabel20.CanShrink = true;
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DateOfBirth")});
            this.xrLabel20.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold | FontStyle.Italic);
            this.xrLabel20.FormattingRules.Add(this.HideDOBLabelIfDOBNotVisible);
            this.xrLabel20.LocationFloat = new PointFloat(658F, 7.629395E-06F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel20.SizeF = new SizeF(91.99988F, 23F);
            this.xrLabel20.StyleName = "GroupHeader3Bold";
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLine4
            // 
            this.xrLine4.LocationFloat = new PointFloat(0F, 124.2083F);
            this.xrLine4.Name = "xrLine4";
            this.xrLine4.SizeF = new SizeF(750.0002F, 2.175148F);
            // 
            // xrLabel42
            // 
            this.xrLabel42.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SchoolTitle")});
            this.xrLabel42.Font = new Font("Times New Roman", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel42.LocationFloat = new PointFloat(221.8749F, 0F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel42.SizeF = new SizeF(528.125F, 32.20831F);
            this.xrLabel42.StyleName = "TranscriptSchoolTitle";
            this.xrLabel42.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel41
            // 
            this.xrLabel41.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel41.LocationFloat = new PointFloat(623.7498F, 55.20829F);
            this.xrLabel41.Multiline = true;
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel41.SizeF = new SizeF(86.25006F, 23.00001F);
            this.xrLabel41.StyleName = "GroupHeader3Bold";
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.Text = "Class of:";
            this.xrLabel41.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "StudentNameDisplay")});
            this.xrLabel18.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel18.LocationFloat = new PointFloat(221.8749F, 55.20833F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel18.SizeF = new SizeF(401.8748F, 23F);
            this.xrLabel18.StyleName = "GroupHeader3Bold";
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.TextAlignment = TextAlignment.TopRight;
            // 
            // picLogo1
            // 
            this.picLogo1.LocationFloat = new PointFloat(0F, 0F);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.SizeF = new SizeF(200F, 78.20834F);
            // 
            // xrLabel17
            // 
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ClassOfTitle")});
            this.xrLabel17.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel17.LocationFloat = new PointFloat(709.9998F, 55.20829F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new SizeF(40F, 23F);
            this.xrLabel17.StyleName = "GroupHeader3Bold";
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SchoolAddressDisplay")});
            this.xrLabel16.LocationFloat = new PointFloat(221.8749F, 32.20831F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel16.SizeF = new SizeF(528.1251F, 23F);
            this.xrLabel16.StyleName = "GroupHeader3";
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.TextAlignment = TextAlignment.TopRight;
            // 
            // SummaryTranscriptsReport
            // 
            this.Bands.AddRange(new Band[] {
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
            this.CrossBandControls.AddRange(new XRCrossBandControl[] {
            this.xrCrossBandBox1});
            this.DataSource = this.objectDataSource1;
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
            this.HideAdmissionNotesWhenEmpty,
            this.HideEnrollmentNotesWhenEmpty,
            this.HideDOBLabelIfDOBNotVisible,
            this.SignatureTextNotEmpty});
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 25, 25);
            this.StyleSheet.AddRange(new XRControlStyle[] {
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
            this.BeforePrint += new PrintEventHandler(this.SummaryTranscriptsReport_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
