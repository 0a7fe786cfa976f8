/*
 * Builds one end-of-semester report per student from ByTermAndProgramQuery rows, each holding
 * course Items with matrices, comparison matrices, gradebook categories and narratives.
 * InitializeComponent lays out the bands, and Init registers the parameters their bindings read.
 * The parameter metadata (pick lists, help text, initial values) drives the parameter form, and
 * WriteToDisk publishes a finished report. At print time, EndOfSemesterStyle1Report_BeforePrint
 * runs once and turns parameter values into control visibility, fonts and the combined scale-key
 * page. Per-row BeforePrint handlers then fill subreports and rewrite narrative and description
 * HTML. Detail_BeforePrint and xrLabel17_BeforePrint share actual_student_title, and the duplex
 * hooks pass each page's label to the wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;
using System.Collections.Generic;
using Galsanex.Platform.Application.ClientSettings;
using EvaluationMatrixJoin = Galsanex.Platform.Application.EvaluationMatrixJoin;
using System.IO;
using System.Drawing.Imaging;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterMatrixAboveReport : DevExpressReportWrapper
    {
        #region properties & constructor
        /// <summary>
        /// Backing value for the document type; WriteToDisk appends "_FORCOURSE" to it when a
        /// single course is printed.
        /// </summary>
        string _reporttype = "END OF SEMESTER";
        public override string DocumentMetaDataReportType
        {
            get
            {
                return _reporttype;
            }
            set
            {
                _reporttype = value;
            }
        }
        /// <summary>
        /// Returns a new, empty query object on every read; no instance is cached here.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get
            {
                return new ByTermAndProgramQuery();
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
        /// InitializeComponent must run before Init, because it creates the controls. Init then
        /// adds the parameters that the designer bindings such as [Parameters.ReportTitle] and
        /// [Parameters.NarrativeHeader] look up. DuplexList starts empty for the duplex steps
        /// called from xrLabel17_PrintOnPage and AfterPrint.
        /// </summary>
        public EndOfSemesterMatrixAboveReport()
        {
            InitializeComponent();

            Init();

            DuplexList = new List<DuplexShape>();

            // Logo loading needs a live web request to map the virtual paths. With no HttpContext,
            // a missing file or any exception, the swallowed catch leaves both pictures at their
            // designer default of hidden.
            try
            {
                System.Drawing.Bitmap logo = null;
                System.Drawing.Bitmap mainLogo = null;
                var context = System.Web.HttpContext.Current;
                if (context != null)
                {
                    // The small logo goes in the per-student Detail band's top-left box, and the
                    // large one on the cover header. Each becomes visible only once its file was
                    // found and loaded.
                    var logopath = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");
                    if (System.IO.File.Exists(logopath))
                    {
                        logo = new System.Drawing.Bitmap(logopath);
                        this.picLogo1.Image = logo;
                        this.picLogo1.Visible = true;
                    }

                    var mainLogoPath = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-lg.png");
                    if (System.IO.File.Exists(mainLogoPath))
                    {
                        mainLogo = new System.Drawing.Bitmap(mainLogoPath);
                        this.picMainLogo.Image = mainLogo;
                        this.picMainLogo.Visible = true;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Registers every report parameter by name and type. Visible=false keeps a parameter off
        /// the built-in DevExpress parameter panel. Names must match the lookups in the BeforePrint
        /// handlers and the keys in the metadata dictionaries below, since all access is by string.
        /// </summary>
        private void Init()
        {
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "Style",
                Type = typeof(int),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "TermID",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "AssessmentPeriodID",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ProgramID",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "EnrollmentID",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "CourseID",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "CoverSheet",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowReportTitleOnCover",
                Type = typeof(bool),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowCourseAttendance",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowAttendance",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowAttendanceStyle",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "Inhouse",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowAbsentAndTardy",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowTeacher",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowTeacherSalutation",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowSemester",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowGrades",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowCourseDescription",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "CourseDescriptionHeader",
                Type = typeof(string),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ItalicizeCourseDescription",
                Type = typeof(bool),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowNarrative",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "NarrativeHeader",
                Type = typeof(string),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowMatrixes",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowComparisonMatrixes",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowKey",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "PrintMatrixKeysOnSeparatePage",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "MatrixTitleFontSize",
                Type = typeof(string),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "MatrixAbbreviationTitleFontSize",
                Type = typeof(string),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowGradebooks",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowLogo",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowSchoolName",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowTranscriptSemesterSummary",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowTranscriptFullSummary",
                Type = typeof(bool),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "TranscriptFullStartProgramID",
                Type = typeof(string),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "TranscriptFullEndProgramID",
                Type = typeof(string),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ForceCourseSectionGrouping",
                Type = typeof(bool),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ForceMatrixToNewPageToFit",
                Type = typeof(bool),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ReportMessageHeader",
                Type = typeof(string),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ReportMessageFooter",
                Type = typeof(string),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "BlockTitle",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ClassesTitle",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ReportTitle",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "TitleFont",
                Type = typeof(string),
                Visible=false,
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ReportFileName",
                Type = typeof(string),
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "DuplexPrint",
                Type = typeof(bool),
                Visible=false,
            }
            });
        }

        /// <summary>
        /// These two parameters are the free-text ones, rendered by xrLabel16 at the top of each
        /// student and xrLabel1 in the student footer.
        /// </summary>
        public override List<string> TextAreas
        {
            get
            {
                return new List<string> { "ReportMessageHeader", "ReportMessageFooter" };
            }
        }
        #endregion
        #region MetaData Hooks 

        public override string NiceReportTitle
        {
            get
            {
                return "Student End of Semester Report";
            }
        }

        /// <summary>
        /// Viewing is gated by VIEW rights on Enrollment rather than on a report-specific type.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                return new ViewSecurity(typeof(Enrollment), "VIEW");
            }
        }

        /// <summary>
        /// Publishes one student's report through DevExpressReportHelper.WriteReportToDocuments
        /// under the STUDENTREPORT category. The display title and a unique key come from the
        /// file-name parameter plus the student, program and term titles. The student, term,
        /// program and assessment-period ids are passed as lookup parameters, and a CourseID
        /// narrows both the title and the document type.
        /// </summary>
        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            // DataObject is assumed to be one ByTermAndProgramQuery; its fields are used without a
            // null check.
            var data = DataObject as ByTermAndProgramQuery;

            var term = data.TermTitle;
            var program = data.ProgramTitle;
            var student = data.StudentDisplayTitle;

            // Convert.ToString of a null value gives an empty string, so an unset ReportFileName
            // falls through to the default wording below.
            var filename = Convert.ToString(this.Parameters["ReportFileName"].Value) ?? "";
            if (string.IsNullOrEmpty(filename))
            {
                filename = "End of Semester report for";
            }

            // Example: filename "End of Semester report for", student "Student 1", program "Grade
            // 5", term "Fall" gives the title "End of Semester report for Student 1, Grade 5 -
            // Fall". The unique key becomes "End_of_Semester_report_for_Student_1_Grade_5_Fall"
            // once spaces are replaced.
            var title = $"{filename} {student}, {program} - {term}";
            var unique = $"{filename}_{student}_{program}_{term}".Replace(" ", "_");

            var studentID = data.StudentID;
            var termID = data.TermID;
            var programID = data.ProgramID;
            var assesmentPeriodID = data.AssessmentPeriodID;

            Dictionary<string, string> specializedParameters = new Dictionary<string, string>();
            specializedParameters["StudentID"] = studentID.ToString();
            specializedParameters["TermID"] = termID.ToString();
            specializedParameters["ProgramID"] = programID.ToString();
            specializedParameters["AssessmentPeriodID"] = assesmentPeriodID.ToString();
            // Here Parameters is the method argument, which hides the report's own this.Parameters
            // used above for ReportFileName. CourseID is therefore read from the dictionary passed
            // in.
            var courseID = Parameters.GetValueOr<Guid?>("CourseID");
            if (courseID.HasValue)
            {
                specializedParameters["CourseID"] = courseID.Value.ToString();
                // The course is loaded only to append its title. Each call also appends
                // "_FORCOURSE" to the instance's document type.
                var course = Course.App.Get(courseID.Value);
                title = title + " - " + course.Title;
                this.DocumentMetaDataReportType = this.DocumentMetaDataReportType + "_FORCOURSE";
            }

            var result = DevExpressReportHelper.WriteReportToDocuments(this, "STUDENTREPORT", title, unique, specializedParameters);

            // On success the message tells the user whether the assessment period is released to
            // parents. If the period can't be found, the helper's own message is kept.
            if (result.WasSuccessful)
            {
                var assessmentPeriod = AssessmentPeriod.App.Get(assesmentPeriodID);
                if(assessmentPeriod != null)
                {
                    if (assessmentPeriod.ReleaseToParents)
                        result.Message = "Reports have been published and released to portals.";
                    else
                        result.Message = "Reports have been published BUT have not been released to portal.  To release reports to portal, set Assessment Period to Release to Parents.";
                }
            }

            return result;
        }

        /// <summary>
        /// Before a published copy is written, Inhouse is forced on and PrintConfig to Single, so a
        /// published run yields one copy per student. The passed dictionary is changed in place and
        /// returned.
        /// </summary>
        public override ParameterDictionary AdjustReportParametersBeforeWriteToDisk(ParameterDictionary Parameters)
        {
            Parameters["Inhouse"] = true;
            Parameters["PrintConfig"] = "Single";
            return Parameters;
        }

        public override List<string> RequiredParameters
        {
            get
            {
                return new List<string>
                {
                    "TermID",
                    "AssessmentPeriodID",
                    "ProgramID"
                };
            }
        }

        /// <summary>
        /// The stored values are the constants, not the display text.
        /// EndOfSemesterStyle1Report_BeforePrint compares ShowAttendance against BEGINNING and END,
        /// and "No" leaves both attendance labels hidden.
        /// </summary>
        public class ShowAttendancePickList : PickList
        {
            public const string NONE = "No";
            public const string BEGINNING = "Beginning";
            public const string END = "End";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem> {
                        new PickListItem("Don't Show", NONE),
                        new PickListItem("Show at Beginning", BEGINNING),
                        new PickListItem("Show at End", END)
                };
            }
        }

        /// <summary>
        /// The cover-sheet handler in EndOfSemesterStyle1Report_BeforePrint compares against the
        /// literals "No" and "Only", which must stay equal to NONE and ONLY here. "Yes" or any
        /// other value leaves every band as designed.
        /// </summary>
        public class CoverSheetPickList : PickList
        {
            public const string NONE = "No";
            public const string YES = "Yes";
            public const string ONLY = "Only";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem> {
                    new PickListItem("No Cover Sheet", NONE),
                    new PickListItem("With Cover Sheet", YES),
                    new PickListItem("Only Cover Sheet", ONLY),
                };
            }
        }

        public class AttendanceStylePickList : PickList
        {
            public const string TERM = "Term";
            public const string SUMMARY = "Summary";
            public const string YEAR = "YearOnly";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem> {
                    new PickListItem("Show Term Only", TERM),
                    new PickListItem("Show Term plus School Year Summary", SUMMARY),
                    new PickListItem("Show School Year Only", YEAR),
                };
            }
        }
        /// <summary>
        /// Maps each parameter name to the pick-list type that supplies its choices. PrintConfig
        /// appears here though Init doesn't register it as a report parameter.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap => new Dictionary<string, Type> {
            { "Style",typeof(EndOfSemesterStylePickList) },
            { "TermID",typeof(Term.TermPickList) },
            { "AssessmentPeriodID",typeof(AssessmentPeriodsInTermPickList) },
            {"ProgramID",typeof(ProgramsInTermForReportsPickList) },
            { "EnrollmentID",typeof(EnrollmentsForTermAndProgramPickList) },
            { "ShowAttendance",typeof(ShowAttendancePickList) },
            { "CoverSheet",typeof(CoverSheetPickList) },
            { "PrintConfig",typeof(PrintConfigPickList) },
            { "ShowAttendanceStyle",typeof(AttendanceStylePickList) },
            { "ShowKey",typeof(ShowKeyPickList) },
            { "TitleFont",typeof(FontPickList) },
            { "CourseID",typeof(CoursesInTermPickList) },
            { "TranscriptFullStartProgramID",typeof(Program.ProgramPickList) },
            { "TranscriptFullEndProgramID",typeof(Program.ProgramPickList) }
       };

        public class TitleFontPickList : PickList
        {
            public const string ARIAL = "Arial";
            public const string TIMESNEWROMAN = "Times New Roman";
            public const string SAGITTAR = "Sagittar";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem> {
                    new PickListItem(ARIAL, ARIAL),
                    new PickListItem(TIMESNEWROMAN, TIMESNEWROMAN),
                    new PickListItem(SAGITTAR, SAGITTAR)
                };
            }
        }

        /// <summary>
        /// Each entry ties a change of the keyed parameter to another property (PropertyName) with
        /// a change Type and Value. Here ProgramID is tied to TermID, and either transcript range
        /// bound to ShowTranscriptFullSummary.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness => new Dictionary<string, DataAwareChangeConfiguration>
        {
            { "ProgramID", new DataAwareChangeConfiguration(){
                Type = DataAwareChangeTypeEnum.Nullify,
                    Value = "null",
                    PropertyName="TermID"
                }
            },
            { "TranscriptFullStartProgramID", new DataAwareChangeConfiguration(){
                    PropertyName="ShowTranscriptFullSummary",
                    Value = true,
                    Type = DataAwareChangeTypeEnum.EmbiggenOnly
                }
            },

            { "TranscriptFullEndProgramID", new DataAwareChangeConfiguration(){
                    PropertyName="ShowTranscriptFullSummary",
                    Value = true,
                    Type = DataAwareChangeTypeEnum.EmbiggenOnly
                }
            },
        };

        /// <summary>
        /// Lists, as a comma-separated string, the parameters each pick list is filtered by. For
        /// example, the EnrollmentID choices depend on both ProgramID and TermID.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
            => new Dictionary<string, string>
            {
                { "ProgramID","TermID" },
                {"EnrollmentID","ProgramID,TermID" },
                { "CourseID","TermID" },
                { "AssessmentPeriodID","TermID" }
            };

        public override Dictionary<string, string> PropertyNiceNameMap => new Dictionary<string, string>{
                {"CoverSheet","Show a Cover Sheet" },
                {"Inhouse","In-House Copy" },
                {"EnrollmentID","Student" },
                {"ShowSemester","Show Term (Semester)" },
                {"ShowGrades","Show Assessements (Grades)" },
                {"ShowKey","Show Matrix Keys" },
                {"ShowAbsentAndTardy","Show Blank Absent and Tardy Fields" },
                {"ReportFileName","Filename when saved for Parents" },
                {"TranscriptFullStartProgramID","Starting Program for inclusion in Full Transcript Summary" },
                {"TranscriptFullEndProgramID","Ending Program for inclusion in Full Transcript Summary" },
                {"ShowCourseAttendance","Show Course Attendance" },
                {"ShowAttendance","Show Daily Attendance" },
                {"ShowAttendanceStyle","Daily Attendance Style" }
        };

        public override Dictionary<string, string> PropertyHelpText => new Dictionary<string, string>{
                {"AssessmentPeriodID","Pick the Assessment Period you would like to print for. This is used because you might " +
                "have a mid-semester report as well as one at the end of the semester (Term) and you can pick which one you " +
                "would like to print here" },
                {"BlockTitle","The name for courses with 'Block Schedules' (e.g. 'Main Lessons')" },
                {"ClassesTitle","The name for courses without 'Block Schedules' (e.g. 'Track Classes')" },
                {"CourseID","If you would like to only print one course, use this option. Just make sure that " +
                "course is actually offered to the program you selected or you will have an empty report" },
                {"CoverSheet","Allows you to specify whether or not to include a Cover Sheet (or use this to print ONLY Cover Sheets)" },
                {"EnrollmentID","Use this option to print only the report for one student. If left blank (default) all the students in the Program will be printed" },
                {"HideMatrixKey" ,"" },
                {"Inhouse","Normally, when you run a term assessment report, students who are members of different households or split families—such as " +
                "when the student's guardians live at separate addresses—will have one report printed for each household. " +
                "If you check this box, then even if a student has guardians living at different addresses, the report will generate only a single " +
                "copy of the student's report regardless of the number of households the student belongs to." },
                {"ProgramID","" },
                {"ReportMessageHeader","The text you enter here will display at the top of the report for each student (on the first page after the cover page, " +
                "just below the logo and just above the top attendance summary, if the attendance is shown) " +
                "and will span the entire width of the report" },
                {"ReportMessageFooter","The text you enter here will display at the end of the report for each student (on the last page, just after " +
                "the final class and any transcript or attendance notes are listed on the report) " +
                "and will span the entire width of the report" },
                {"ReportTitle","This is the title that shows in the upper right of the report, right under the student's name" },
                {"ShowCourseAttendance" ,"Note: This option only works if you have elected to take attendance by course (rather than or in addition to daily attendance). This option will display attendance summary for courses." },
                {"ShowAttendance","This option will display daily attendance summary for each student." },
                {"ShowCourseDescription","This option allows you to print the report without the Course Descriptions showing. This would be helpful for " },
                {"ShowGradebooks","" },
                {"ShowGrades","" },
                {"ShowKey","Show the keys for the Evaluation Matrices (choose above the matrix, below, or not at all)" },
                {"ShowAbsentAndTardy","The purpose of this field is to create blank spaces where you can manually enter handwritten absent and tardy counts. If you have been using JalmeVo to track attendance, then you don't need these fields. Instead, choose one of the other attendance parameters above to display your attendance data automatically on the report (rather than have to enter it manually)." },
                {"ShowLogo","" },
                {"ShowMatrixes","" },
                {"ShowNarrative","" },
                {"ShowSchoolName","" },
                {"ShowSemester","" },
                {"ShowTeacher","Select to show the Teacher's name next to the Course title" },
                {"ShowTeacherSalutation","Would you like to show the salutation (from the People table) for the Teachers? If you select then the teacher will " +
                "be displayed as 'Mr. John Smith' instead of just 'John Smith'" },
                {"Style","Pick the style of the report. We will be adding more styles as needed" },
                {"TermID","Pick the Term you would like to run this report for. This defaults to your Current Term" },
                {"TitleFont","What font would you like to use for the main titles in the report? Let us know if you would like us to add your font to this list" },
                {"ReportFileName","This is the title that Parents & Guardians will see when they see the report in the Portal" },
                {"ForceCourseSectionGrouping","Important! If the report is printing with odd page spacing or huge blanks, " +
                "try turning this option off to resolve the issue. This option helps to keep all of the course section grouped. The course section " +
                "may include the department title, course title, assessment (grade), course description, student narrative, etc. This option helps to prevent " +
                "situations such as where a <strong>course title appears as an orphan</strong> at the bottom of a page with the course description (and/or student narrative) forced onto a second page. " +
                "(Note: this option affects only orphans (i.e., a word or few words in its own row that end a paragraph) " +
                "and has no effect on widows (i.e., an opening line of a paragraph at the bottom of the column or a page); widows are always allowed)" },
                {"ForceMatrixToNewPageToFit","Important! If the report is printing with odd page spacing or huge blanks, " +
                "try turning this option off to resolve the issue. This option helps to prevent matrixes from getting cut off at the bottom of the page when " +
                "the matrix does not completely fit on the page. Matrixes that are too long to fit on a page will be forced onto a new page. " +
                "Note: if the matrix is over a page long, then there is no choice but to cut if off. A good tip to avoid this issue is to split " +
                "really long matrixes into multiple matrixes instead." },
                {"CourseDescriptionHeader", "Leave empty to show no header for course description" }
        };

        /// <summary>
        /// Defaults for the parameter form. Style is given as the string "0" though the parameter
        /// is typed int, and TermID and the two transcript program bounds come from client settings
        /// at the time of the read.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                return new Dictionary<string, object>
                {
                    { "Style",0.ToString() },
                    { "TermID", ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue() },
                    {"ClassesTitle","Classes" },
                    {"BlockTitle","Main Lessons" },
                    {"ReportTitle","Block Reports" },
                    {"ShowAttendance","No" },
                    {"ShowCourseDescription",true },
                    {"ShowNarrative",true },
                    {"NarrativeHeader","Comments:" },
                    {"ShowMatrixes",true },
                    {"HideMatrixKey", false },
                    {"PrintConfig","Single" },
                    {"CoverSheet","Yes" },
                    {"ShowReportTitleOnCover",false },
                    {"ShowAttendanceStyle", AttendanceStylePickList.TERM },
                    {"ShowLogo",true },
                    {"ShowSchoolName",true },
                    {"ShowSemester",false },
                    {"ShowGrades",false },
                    {"ShowTeacher",true },
                    {"ShowTeacherSalutation",true },
                    {"ShowTranscriptSemesterSummary",false },
                    {"ShowTranscriptFullSummary",false },
                    {"Inhouse",false },
                    {"ShowKey","Above" },
                    {"TitleFont",TitleFontPickList.ARIAL },
                    {"ReportFileName","End of Semester Report" },
                    {"TranscriptFullStartProgramID", ClientSettingBase<Guid?, QuickTranscriptStartProgram>.GetValue() },
                    {"TranscriptFullEndProgramID", ClientSettingBase<Guid?,QuickTranscriptEndProgram>.GetValue() },
                    {"ForceCourseSectionGrouping",true },
                    {"ForceMatrixToNewPageToFit", true },
                    {"MatrixTitleFontSize","10" },
                    {"MatrixAbbreviationTitleFontSize","10" },
                    {"ItalicizeCourseDescription", true }
                };
            }
        }

        #endregion

        private void TopMargin_BeforePrint(object sender, PrintEventArgs e)
        {

        }

        /// <summary>
        /// Shared between Detail_BeforePrint, which sets it per student row, and the page-footer
        /// label, which prints it. The footer therefore shows whichever student's Detail band
        /// printed most recently.
        /// </summary>
        string actual_student_title = "";
        /// <summary>
        /// Overrides the label's own StudentDisplayTitle binding with the cached title. It also
        /// stores the row's UniqueDuplexerID in Tag, where the label is handed to
        /// DuplexPrintOnPageStep from xrLabel17_PrintOnPage.
        /// </summary>
        private void xrLabel17_BeforePrint(object sender, PrintEventArgs e)
        {
            XRLabel n = sender as XRLabel;
            n.Text = actual_student_title;
            var source = n.Report.GetCurrentRow() as ByTermAndProgramQuery;
            if (source != null)
                n.Tag = source.UniqueDuplexerID;

        }

        private void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            var detail = sender as DetailBand;
            // Detail sits on the top-level report, so its current row is the student's
            // ByTermAndProgramQuery. Other row types leave the cached title unchanged.
            var header = detail.Report.GetCurrentRow() as ByTermAndProgramQuery;
            if (header != null)
                actual_student_title = header.StudentDisplayTitle;
        }

        /// <summary>
        /// Runs for each course item of DetailReportForItems. Having no comparison matrices (null
        /// or count 0) cancels the subreport so it takes no space. Otherwise a new
        /// ComparisonMatrixSubreport gets the item's list and the two font-size parameters. If the
        /// row isn't an EndOfSemesterItem, the subreport is left untouched.
        /// </summary>
        private void subreportComparisonMatrices_BeforePrint(object sender, PrintEventArgs e)
        {
            var report = sender as XRSubreport;
            var oo = DetailReportForItems.GetCurrentRow();
            var reportSource = oo as EndOfSemesterItem;
            if (reportSource != null)
            {
                var items = reportSource.ComparisonMatrices;
                if (items == null || items.Count == 0)
                {
                    e.Cancel = true;
                }
                else
                {
                    // A fresh subreport per item keeps one item's data source and parameters from
                    // carrying into the next.
                    var subreport = new Subreports.ComparisonMatrixSubreport();
                    subreport.Parameters["MatrixAbbreviationTitleFontSize"].Value = Parameters["MatrixAbbreviationTitleFontSize"].Value;
                    subreport.Parameters["MatrixTitleFontSize"].Value = Parameters["MatrixTitleFontSize"].Value;
                    subreport.DataSource = items;
                    report.ReportSource = subreport;
                }
            }
        }

        /// <summary>
        /// Same pattern as the comparison handler, but uses the item's Matrices with
        /// MatrixSubreport. An empty or null list cancels printing for that course.
        /// </summary>
        private void subreportMatrices_BeforePrint(object sender, PrintEventArgs e)
        {
            var report = sender as XRSubreport;
            var oo = DetailReportForItems.GetCurrentRow();
            var reportSource = oo as EndOfSemesterItem;
            if (reportSource != null)
            {
                var items = reportSource.Matrices;
                if (items == null || items.Count == 0)
                {
                    e.Cancel = true;
                }
                else
                {
                    var subreport = new Subreports.MatrixSubreport();
                    subreport.Parameters["MatrixAbbreviationTitleFontSize"].Value = Parameters["MatrixAbbreviationTitleFontSize"].Value;
                    subreport.Parameters["MatrixTitleFontSize"].Value = Parameters["MatrixTitleFontSize"].Value;
                    subreport.DataSource = items;
                    report.ReportSource = subreport;
                }
            }
        }

        private void Detail1_BeforePrint(object sender, PrintEventArgs e)
        {
        }

        private void xrLabel20_BeforePrint(object sender, PrintEventArgs e)
        {

        }

        /// <summary>
        /// Runs for each course item before its controls print, and prepares them. It shows the
        /// comments panel only for a non-empty narrative, and rewrites CourseDescription and
        /// NarrativeText into HTML in the item object itself. The rich-text controls bind those
        /// fields in their own BeforePrint, so they read the rewritten values.
        /// </summary>
        private void Detail1_BeforePrint_1(object sender, PrintEventArgs e)
        {
            var detail = sender as DetailBand;
            // An empty NarrativeHeader means no comments heading, so the comments panel is left at
            // its designer default of hidden.
            var noTextArea = string.IsNullOrEmpty(Convert.ToString(this.Parameters["NarrativeHeader"].Value));
            var source = detail.Report.GetCurrentRow() as EndOfSemesterItem;
            if (Convert.ToBoolean(Parameters["ShowNarrative"].Value) && !noTextArea)
            {
                var panel = ((DevExpress.XtraReports.UI.XRControl)detail).FindControl("panelComments", true) as XRPanel;

                if (source != null && !string.IsNullOrEmpty(source.NarrativeText))
                    panel.Visible = true;
                else
                    panel.Visible = false;
            }

            // A null or non-bool value falls back to italic. Example: "Intro" with italic on
            // becomes <font size="2" face="arial"><em>Intro</em></font>.
            var italic = this.Parameters["ItalicizeCourseDescription"].Value as bool? ?? true;
            if (italic)
                source.CourseDescription = "<em>" + source.CourseDescription + "</em>";

            source.CourseDescription = "<font size=\"2\" face=\"arial\">" + source.CourseDescription + "</font>";

            // The header label's text comes from the CourseDescriptionHeader parameter through its
            // expression binding; here only its visibility is set.
            var header = this.Parameters["CourseDescriptionHeader"].Value as string;
            if (string.IsNullOrEmpty(header))
                this.txtCourseDescriptionHeader.Visible = false;
            else
                this.txtCourseDescriptionHeader.Visible = true;

            source.NarrativeText = "<font size=\"2\" face=\"arial\">" + source.NarrativeText + "</font>";
        }

        /// <summary>
        /// Report-level BeforePrint, run once before any band. It turns parameter values into
        /// fonts, visibility and grouping. Each branch only moves a control away from its designer
        /// default (for example showing a hidden panel), so a default is kept whenever a parameter
        /// is null or unexpected.
        /// </summary>
        private void EndOfSemesterStyle1Report_BeforePrint(object sender, PrintEventArgs e)
        {
            // SetFont comes from the wrapper base class and is applied to the cover, student,
            // course, department and teacher titles only when a font name is given.
            var titleFont = this.Parameters["TitleFont"].Value as string;
            if (!string.IsNullOrEmpty(titleFont))
            {
                SetFont(txtCoverStudentTitle, titleFont);
                SetFont(txtCoverSchoolAddress, titleFont);
                SetFont(txtCoverSchoolName, titleFont);
                SetFont(txtCoverTermProgramDisplay, titleFont);
                SetFont(txtStudentTitle, titleFont);
                SetFont(txtCourseTitle, titleFont);
                SetFont(txtDepartmentTitle, titleFont);
                SetFont(txtTeacherTitle, titleFont);
            }

            // Only an explicit false hides the logos. Null keeps whatever the constructor managed
            // to load.
            var showLogo = this.Parameters["ShowLogo"].Value as bool?;
            if (showLogo == false)
            {
                picLogo1.Visible = false;
                picMainLogo.Visible = false;
            }

            // Unless explicitly true, the scale-key sub band of the student header stays hidden.
            // When true, every distinct matrix scale across all students is gathered into one HTML
            // block for txtAllScaleKeys.
            var ShowKeyOnDedicatedPage = this.Parameters["PrintMatrixKeysOnSeparatePage"].Value as bool?;
            if (ShowKeyOnDedicatedPage != true)
            {
                this.bandMatrixScaleKeys.Visible = false;
            }
            else
            {
                bandMatrixScaleKeys.Visible = true;

                var rAttempt = (sender as DevExpressReportWrapper);
                var s = rAttempt.DataSource;
                var t = s.GetType();
                // Only a List<ByTermAndProgramQuery> data source is walked. Any other type leaves
                // txtAllScaleKeys with its designer content.
                var z = s as List<ByTermAndProgramQuery>;
                if (z != null)
                {
                    var sb = new StringBuilder();
                    var ids = new List<Guid>();

                    foreach (var y in z)
                    {
                        if (y.Items == null)
                            continue;
                        foreach (var eachitem in y.Items)
                        {
                            // An item with neither matrices nor comparison matrices adds no
                            // scales. Comparison matrices add the rows of their Items lists.
                            if (eachitem.Matrices == null && eachitem.ComparisonMatrices == null)
                                continue;

                            var eachScales = new List<EvaluationMatrixJoin.Full>();

                            if (eachitem.Matrices != null)
                            {
                                eachScales.AddRange(eachitem.Matrices);
                            }
                            if (eachitem.ComparisonMatrices != null)
                            {
                                foreach (var each1 in eachitem.ComparisonMatrices)
                                    eachScales.AddRange(each1.Items);
                            }

                            // ids deduplicates scales across every item and student, so a scale
                            // shared by many courses is described once, in the order first met.
                            // Scales without an id or without any scale items are skipped and not
                            // recorded.
                            foreach (var m in eachScales)
                            {
                                if (m.EvaluationMatrixScaleID == null)
                                    continue;
                                if (ids.Contains(m.EvaluationMatrixScaleID.Value))
                                {
                                    continue;
                                }
                                if (m.ScaleItems == null || m.ScaleItems.Count == 0)
                                {
                                    continue;
                                }
                                var title = m.EvaluationMatrixScaleTitle;
                                var sd = m.ScaleDescription;
                                var d = m.EvaluationMatrixScaleDescription;
                                var items2 = new StringBuilder();
                                // Scale items are listed by Order, using Description when present
                                // and Title otherwise. Example: A (order 1, "Advanced") and B
                                // (order 2, no description, title "Basic") give "A:
                                // Advanced<br/>B: Basic<br/>".
                                foreach (var eachScale in m.ScaleItems.OrderBy(x => x.Order))
                                {
                                    items2.AppendFormat("{0}: {1}<br/>", eachScale.Abbreviation, string.IsNullOrEmpty(eachScale.Description) ? eachScale.Title : eachScale.Description);
                                }
                                // The optional scale description is italicised, with its newlines
                                // turned into HTML breaks. When empty, nothing is written before
                                // the underlined Key heading.
                                if (!string.IsNullOrEmpty(d))
                                    d = string.Format("<span style='font-style:italic;display: inline-block;margin-bottom: 2px;'>Description: {0}</span><br/>", d.Replace("\n", "<br />"));
                                sb.AppendFormat("<span style='font-family: arial;font-size: 10pt;'><span style='font-size: 12pt;font-weight: bold;'>Title: {0}</span><br />" +
                                "{1}<span style='text-decoration: underline;'>Key</span><br />" +
                                "{2}<br/></span>", title, d, items2.ToString());

                                ids.Add(m.EvaluationMatrixScaleID.Value);
                            }

                            // After collection, ScaleDescription is nulled on every comparison
                            // matrix and matrix of the item, so this data no longer carries its
                            // own scale descriptions.
                            if (eachitem.ComparisonMatrices != null)
                            {
                                foreach (var eachComparisonMatrix in eachitem.ComparisonMatrices)
                                {
                                    eachComparisonMatrix.ScaleDescription = null;
                                }
                            }

                            if (eachitem.Matrices != null)
                            {
                                foreach (var m in eachitem.Matrices)
                                    m.ScaleDescription = null;

                            }
                        }
                    }

                    this.txtAllScaleKeys.Html = sb.ToString();
                }
            }

            // panelAbsent holds the Absent and Tardy labels with blank lines and is hidden by
            // default; only an explicit true shows it.
            var ShowAbsentAndTardy = this.Parameters["ShowAbsentAndTardy"].Value as bool?;
            if (ShowAbsentAndTardy == true)
            {
                this.panelAbsent.Visible = true;
            }

            // Only an explicit false hides the cover's school name and address.
            var ShowSchoolName = this.Parameters["ShowSchoolName"].Value as bool?;
            if (ShowSchoolName == false)
            {
                this.txtCoverSchoolName.Visible = false;
                this.txtCoverSchoolAddress.Visible = false;
            }

            // "No" hides the whole cover header. "Only" keeps the cover but hides the per-student
            // detail, course items and student footer.
            if (this.Parameters["CoverSheet"].Value as string == "No")
                this.headerStudent.Visible = false;
            else if (this.Parameters["CoverSheet"].Value as string == "Only")
            {
                this.Detail.Visible = false;
                this.DetailReportForItems.Visible = false;
                this.footerStudent.Visible = false;
            }


            // The cover's report-title label is hidden on false; null leaves it shown.
            var ShowReportTitle = this.Parameters["ShowReportTitleOnCover"].Value as bool?;
            if (ShowReportTitle == false)
                this.xrLabel23.Visible = false;


            // Removing the Text binding leaves the teacher label with no text, since the designer
            // gives it none, so it prints blank.
            var ShowTeacher = this.Parameters["ShowTeacher"].Value as bool?;
            if (ShowTeacher == false)
                this.txtTeacherTitle.DataBindings.Remove(this.txtTeacherTitle.DataBindings["Text"]);

            // Both attendance labels start hidden: END shows the footer copy and BEGINNING the one
            // under the header. The footer panel is still subject to HideNoAttendanceSummary.
            var ShowAttendance = this.Parameters["ShowAttendance"].Value as string;
            if (ShowAttendance == ShowAttendancePickList.END)
                this.txtAttendanceBottom.Visible = true;
            else if (ShowAttendance == ShowAttendancePickList.BEGINNING)
                this.txtAttendanceTop.Visible = true;

            var ShowGrades = this.Parameters["ShowGrades"].Value as bool?;
            if (ShowGrades == false)
                this.txtAssessment.Visible = false;

            // Hides the course description panel with its header and rich text for every course.
            var ShowCourseDescription = this.Parameters["ShowCourseDescription"].Value as bool?;
            if (ShowCourseDescription == false)
                this.pnlCourseDescription.Visible = false;


            // The gradebook detail report is hidden by default. Its own BeforePrint re-checks the
            // parameter and cancels when there are no categories.
            var ShowGradebooks = this.Parameters["ShowGradebooks"].Value as bool?;
            if (ShowGradebooks == true)
                this.DetailReportGradebook.Visible = true;

            // With GroupUnion.None, the department header no longer has to stay on the same page
            // as the first course under it.
            var ForceC = this.Parameters["ForceCourseSectionGrouping"].Value as bool?;
            if (ForceC == false)
                this.headerDepartment.GroupUnion = GroupUnion.None;
        }

        /// <summary>
        /// Runs per course item. It cancels the gradebook section unless ShowGradebooks is
        /// explicitly true, and also when the item has no categories (null or count 0).
        /// </summary>
        private void DetailReportGradebook_BeforePrint(object sender, PrintEventArgs e)
        {

            var showGB = this.Parameters["ShowGradebooks"].Value as bool?;
            if (showGB != true)
            {
                e.Cancel = true;
                return;
            }

            var report = sender as DetailReportBand;
            // The band's Report is the enclosing course-item report, so the current row is the
            // EndOfSemesterItem being printed.
            var source = report.Report.GetCurrentRow() as EndOfSemesterItem;

            if (source.GradebookCategories == null || source.GradebookCategories.Count == 0)
                e.Cancel = true;

        }

        /// <summary>
        /// Wired in the designer to panelComments' BeforePrint; that panel's visibility is set in
        /// Detail1_BeforePrint_1.
        /// </summary>
        private void Detail2_BeforePrint(object sender, PrintEventArgs e)
        {

        }



        private void Detail6_BeforePrint(object sender, PrintEventArgs e)
        {

        }

        /// <summary>
        /// PrintOnPage fires after BeforePrint has set the label's Tag. With DuplexPrint on, each
        /// page's footer label and page index go to the wrapper's duplex step.
        /// </summary>
        private void xrLabel17_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            if ((this.Parameters["DuplexPrint"].Value as bool?) == true)
            {
                this.DuplexPrintOnPageStep(sender as XRLabel, e.PageIndex);
            }
        }

        /// <summary>
        /// With DuplexPrint on, the wrapper's final duplex step runs once the whole document has
        /// been printed.
        /// </summary>
        private void EndOfSemesterMatrixAboveReport_AfterPrint(object sender, EventArgs e)
        {
            if ((this.Parameters["DuplexPrint"].Value as bool?) == true)
            {
                ((DevExpressReportWrapper) sender).DuplexAfterPrintStep();
            }
        }
    }
}
