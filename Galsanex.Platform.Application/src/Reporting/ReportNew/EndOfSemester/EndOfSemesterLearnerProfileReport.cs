/*
 * Builds a printable per-student term assessment document on top of the band layout declared in
 * InitializeComponent, where each student row of the ByTermAndProgramQuery source carries nested
 * course Items, gradebook categories and entries. Init registers every parameter by name, and the
 * report-level BeforePrint reads them once to set title fonts and to hide or show logos,
 * attendance, course descriptions, matrices and scale titles. While the document renders, per-band
 * handlers run in this order: the student Detail band stores the student title, the course band
 * wraps each item's text in HTML, and the two subreport handlers bind that course's matrices. The
 * page footer label reads back the student title stored in actual_student_title. WriteToDisk is a
 * separate path that files the rendered report as a stored document, tagged with the student,
 * term, program and assessment period IDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterLearnerProfileReport : DevExpressReportWrapper
    {
        #region Reporting Fields

        /// <summary>
        /// Backing value for DocumentMetaDataReportType. WriteToDisk extends it with "_FORCOURSE"
        /// when a CourseID parameter is supplied.
        /// </summary>
        private string _reporttype = "END OF SEMESTER";

        #endregion

        #region Designer

        /// <summary>
        /// Gives the query type whose shape the designer's objectDataSource1 declares, so the data
        /// members "Items", "Items.GradebookCategories" and "Items.GradebookCategories.Entries"
        /// bound in InitializeComponent resolve against it.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get
            {
                // A new, empty query instance is returned on each read. No state is shared between
                // callers.
                return new Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery();
            }
        }

        public override string Instructions
        {
            get
            {
                return "The Learner Profile report has a special condensed format that highlights the course description, " +
                    "student narrative, and a very simple matrix. Copy this link and paste it in your browser to view a sample of this report: " +
                    "http://samples.example/learner-profile. This report cannot be used when the matrix is complex " +
                    "or requires a lot of wording. The kind of matrix appropriate for this report is one where a student is assessed between two " +
                    "extremes: a low end and a high end. A student that is underperforming will receive a mark closer to the low end of the scale " +
                    "while a student who is excelling will receive a mark closer to the high end of the scale (see the link above for an example). " +
                    "Also, the instructors listed on this report are the advisors for the program rather than the teachers of any particular " +
                    "course. (Note: this report was commissioned as a custom report and as such is offered AS IS; modifications to this " +
                    "report are not available at this time)";
            }
        }

        public override bool CanDesign { get { return true; } }
        public override bool CanPublish { get { return true; } }

        private void Detail2_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

        }

        private void Detail6_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

        }
        private void DetailReportGradebook_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

        }

        /// <summary>
        /// Runs once before the whole document renders, so each change made here applies to every
        /// student and course. Only explicit parameter values act: a null Boolean? never equals
        /// true or false, so an unset flag leaves the designer defaults in place.
        /// </summary>
        private void EndOfSemesterStyle1Report_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

            /////////////////////////
            /// SET THE FONTS
            /////////////////////////
            string title_font = this.Parameters["TitleFont"].Value as String;
            // An empty or missing TitleFont leaves the designer fonts untouched. Otherwise the
            // same font name is applied to all eight title labels on the cover, the student
            // header, the course and the department bands.
            if (!string.IsNullOrEmpty(title_font))
            {
                base.SetFont(this.txtCoverStudentTitle, title_font);
                base.SetFont(this.txtCoverSchoolAddress, title_font);
                base.SetFont(this.txtCoverSchoolName, title_font);
                base.SetFont(this.txtCoverTermProgramDisplay, title_font);
                base.SetFont(this.txtStudentTitle, title_font);
                base.SetFont(this.txtCourseTitle, title_font);
                base.SetFont(this.txtDepartmentTitle, title_font);
                base.SetFont(this.txtAdvisorTitle, title_font);

            }

            ///////////////////////////////
            /// HIDE / SHOW FIELDS BASED
            /// ON PARAMETERS
            ///////////////////////////////

            /// Deal with the logo's needs...
            if ((this.Parameters["ShowLogo"].Value as Boolean?) == false)
            {
                // The constructor may already have made both logos visible after loading their
                // images. This runs later, so a false ShowLogo still hides them.
                this.picLogo1.Visible = false;
                this.picMainLogo.Visible = false;
            }

            /// If need be, hide the Advisor
            Boolean? show_advisor = this.Parameters["ShowAdvisor"].Value as Boolean?;
            // The advisor label keeps its designer setup unless ShowAdvisor is explicitly false.
            if (show_advisor == false)
                this.txtAdvisorTitle.DataBindings.Remove(this.txtAdvisorTitle.DataBindings["Text"]);


            /// If need be, show the attendance at the top of the document
            string show_attendance = this.Parameters["ShowAttendance"].Value as string;
            // "Beginning" matches ShowAttendancePickList.BEGINNING, the value of its "Show"
            // choice. "No" and any other value leave txtAttendanceTop hidden as designed.
            if (show_attendance == "Beginning")
                this.txtAttendanceTop.Visible = true;

            /// If need be, remove the course description section
            Boolean? show_course_description = this.Parameters["ShowCourseDescription"].Value as Boolean?;
            // Hides the whole description panel for every course. Detail1_BeforePrint_1 only sets
            // this panel visible when ShowCourseDescription is true, so a false value here is not
            // undone later.
            if (show_course_description == false)
                this.pnlCourseDescription.Visible = false;

            /// If need be, stop keeping the department title together with its first course
            Boolean? force_course_section_group = this.Parameters["ForceCourseSectionGrouping"].Value as Boolean?;
            // The designer sets WithFirstDetail, which keeps the department header on the same
            // page as its first course row. Switching to None lets the header print alone at a
            // page bottom.
            if (force_course_section_group == false)
                this.headerDepartment.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.None;

            /// If need be, hide the matrixes
            Boolean? show_matrixes = this.Parameters["ShowMatrixes"].Value as Boolean?;
            // The first-period set covers the October title panels, the first matrix subreport and
            // the first narrative: xrLabel20 holds NarrativeHeader and pnlStudentNarrative holds
            // NarrativeText. The course handler only reveals panelComments when ShowMatrixes is
            // true, so these stay hidden.
            if (show_matrixes == false)
            {
                this.pnlOctoberMatrixTitles1.Visible = false;
                this.pnlOctoberMatrixTitles2.Visible = false;
                this.xrLabel20.Visible = false;
                this.pnlStudentNarrative.Visible = false;
                this.subreportMatrices.Visible = false;
            }

            /// If need be, hide the comparison matrixes
            Boolean? show_comparison_matrixes = this.Parameters["ShowComparisonMatrixes"].Value as Boolean?;
            // The second-period set mirrors the first: the March title panels, the comparison
            // subreport, and the second narrative header (xrLabel30) and text (xrRichText1).
            if (show_comparison_matrixes == false)
            {
                this.pnlMarchMatrixTitles1.Visible = false;
                this.pnlMarchMatrixTitles2.Visible = false;
                this.xrLabel30.Visible = false;
                this.xrRichText1.Visible = false;
                this.subreportComparisonMatrices.Visible = false;
            }

            /// Show/hide the keys (for all matrices) based on the appropriate setting
            Boolean? hide_scales = this.Parameters["HideScales"].Value as Boolean?;
            // Runs after both Show checks and hides the scale titles and both matrix subreports
            // whatever those flags say, while the narratives keep their visibility. For example,
            // ShowMatrixes true with HideScales true still prints the first narrative but no first
            // matrix.
            if (hide_scales == true)
            {
                this.pnlOctoberMatrixTitles1.Visible = false;
                this.pnlOctoberMatrixTitles2.Visible = false;
                this.subreportMatrices.Visible = false;
                this.pnlMarchMatrixTitles1.Visible = false;
                this.pnlMarchMatrixTitles2.Visible = false;
                this.subreportComparisonMatrices.Visible = false;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, because it creates the picture boxes the logo code
        /// below assigns to. Init then registers the parameters the print handlers look up by name.
        /// </summary>
        public EndOfSemesterLearnerProfileReport()
        {
            //// Auto-generated component initializer
            InitializeComponent();

            //// Starter initializer (initializes default parameters & handlers)
            this.Init();

            try
            {
                // A current HttpContext exists only while handling a web request. Without one, no
                // logo is loaded and both picture boxes keep their designer default of hidden.
                System.Web.HttpContext context = System.Web.HttpContext.Current;
                System.Drawing.Bitmap bmp = null;
                System.Drawing.Bitmap bmpMain = null;
                if (context != null)
                {
                    string path = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");

                    // Each logo is shown only when its file exists. The small image goes to the
                    // header beside the student title, and the large image goes to the cover-page
                    // picture box.
                    if (System.IO.File.Exists(path))
                    {
                        bmp = new System.Drawing.Bitmap(path);
                        this.picLogo1.Image = bmp;
                        this.picLogo1.Visible = true;
                    }

                    string mainLogoPath = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-lg.png");
                    if (System.IO.File.Exists(mainLogoPath))
                    {
                        bmpMain = new System.Drawing.Bitmap(mainLogoPath);
                        this.picMainLogo.Image = bmpMain;
                        this.picMainLogo.Visible = true;

                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Written by Detail_BeforePrint for each student row and read by the page-footer label, so
        /// the footer names the student whose Detail band printed last. It is empty until the first
        /// student row prints.
        /// </summary>
        private string actual_student_title = "";

        
        /// <summary>
        /// Each name registered here must match the strings used in Parameters[...] lookups, in the
        /// "[Parameters.X]" label texts of the designer, and in the map properties below.
        /// Parameters with Visible=false are not shown in the DevExpress parameter panel but can
        /// still be set in code.
        /// </summary>
        private void Init()
        {
            //// Add Parameters
            #region Add Parameters
            base.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[]{
                new DevExpress.XtraReports.Parameters.Parameter(){Name="Style", Type=typeof(System.Int32) },

                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="TermID", Type=typeof(System.String)},
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="AssessmentPeriodID", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="SecondAssessmentPeriodID", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="ProgramID", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="EnrollmentID", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="CourseID", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="ShowAttendance", Type=typeof(System.String) }, new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="ShowAttendanceStyle", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="Inhouse", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="ShowAdvisor", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="ShowAdvisorSalutation", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="ShowCourseDescription", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="CourseDescriptionHeader", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ItalicizeCourseDescription", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="NarrativeHeader", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="SecondNarrativeHeader", Type=typeof(System.String) },

                new DevExpress.XtraReports.Parameters.Parameter(){Visible = false, Name="ShowMatrixes", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="MatrixTitle", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="MatrixScaleLeftValue", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="MatrixScaleRightValue", Type=typeof(System.String) },

                new DevExpress.XtraReports.Parameters.Parameter(){Visible = false, Name="ShowComparisonMatrixes", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ComparisonMatrixTitle", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ComparisonMatrixScaleLeftValue", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ComparisonMatrixScaleRightValue", Type=typeof(System.String) },

                new DevExpress.XtraReports.Parameters.Parameter(){Visible = false, Name="HideScales", Type=typeof(System.Boolean) },

                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false,Name="ShowKey", Type=typeof(System.String) },

                new DevExpress.XtraReports.Parameters.Parameter(){Name="MatrixTitleFontSize", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="MatrixAbbreviationTitleFontSize", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ShowMatrixScaleItemAbbreviation", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ShowMatrixTitle", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ShowMatrixItemTitle", Type=typeof(System.Boolean) },

                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false, Name="ShowLogo", Type=typeof(System.Boolean) },

                new DevExpress.XtraReports.Parameters.Parameter(){Name="ForceCourseSectionGrouping", Type=typeof(System.Boolean) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ForceMatrixToNewPageToFit", Type=typeof(System.Boolean) },

                new DevExpress.XtraReports.Parameters.Parameter(){Name="ReportMessageHeader", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ReportMessageFooter", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false, Name="ReportTitle", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){ Visible=false, Name="TitleFont", Type=typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter(){Name="ReportFileName", Type=typeof(System.String) },

                new DevExpress.XtraReports.Parameters.Parameter(){Visible=false, Name="ZipPDFs", Type=typeof(System.Boolean) },
            });
            #endregion
        }

        #endregion

        #region Overrides



        /// <summary>
        /// These are the two long-text parameters printed full-width by the header and footer
        /// message labels in the layout.
        /// </summary>
        public override System.Collections.Generic.List<string> TextAreas
        {
            get
            {
                return new System.Collections.Generic.List<string>() { "ReportMessageHeader", "ReportMessageFooter" };
            }
        }
        public override string NiceReportTitle { get { return "Learner Profile"; } }
        /// <summary>
        /// Access is tied to the VIEW right on Enrollment.
        /// </summary>
        public override ViewSecurity SecureWith { get { return new ViewSecurity(typeof(Enrollment), "VIEW"); } }

        /// <summary>
        /// The setter lets WriteToDisk change the metadata type, and it writes straight through to
        /// _reporttype.
        /// </summary>
        public override string DocumentMetaDataReportType
        {
            get { return _reporttype; }
            set { _reporttype = value; }
        }

        /// <summary>
        /// Derives a display name and a file name from the student, program and term on the data
        /// object. It then adds the reference IDs and an optional course, stores the rendered
        /// report through DevExpressReportHelper, and on success sets a message that depends on the
        /// assessment period's release flag.
        /// </summary>
        public override Common.Lib.Validation.ValidationResultCollection WriteToDisk(Object DataObject, Galsanex.Common.Lib.ParameterDictionary Parameters)
        {
            Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery ds = DataObject as Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery;

            string term = ds.TermTitle;
            string program = ds.ProgramTitle;
            string student = ds.StudentDisplayTitle;
            // Convert.ToString yields an empty string for null. A missing or empty ReportFileName
            // therefore falls back to "End of Semester report for".
            string reportTitle = Convert.ToString(base.Parameters["ReportFileName"].Value) ?? "";
            if (string.IsNullOrEmpty(reportTitle))
                reportTitle = "End of Semester report for";

            // Worked example: with reportTitle "Learner Profile", student "Student One", program
            // "Grade 7" and term "Fall", name becomes "Learner Profile Student One, Grade 7 -
            // Fall".
            string name = string.Format("{3} {0}, {1} - {2}", student, program, term, reportTitle);
            // With the same values the underscore-joined form is "Learner Profile_Student
            // One_Grade 7_Fall". Replacing every space then gives
            // "Learner_Profile_Student_One_Grade_7_Fall".
            string filename = string.Format("{3}_{0}_{1}_{2}", student, program, term, reportTitle).Replace(" ", "_");

            var studentID = ds.StudentID;
            var termID = ds.TermID;
            var programID = ds.ProgramID;
            var assessmentPeriodID = ds.AssessmentPeriodID;
            // These four IDs go to WriteReportToDocuments alongside the name and file name.
            // CourseID is added below only when a course was chosen.
            var referenceProperties = new System.Collections.Generic.Dictionary<string, string>();
            referenceProperties["StudentID"] = studentID.ToString();
            referenceProperties["TermID"] = termID.ToString();
            referenceProperties["ProgramID"] = programID.ToString();
            referenceProperties["AssessmentPeriodID"] = assessmentPeriodID.ToString();

            // A missing CourseID gives null, so a whole-program report keeps its base name and
            // metadata type.
            var course = Parameters.GetValueOr<Guid?>("CourseID", null);
            if (course != null)
            {
                referenceProperties["CourseID"] = course.Value.ToString();
                var c =
                  Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic
                    <Course,
                    Galsanex.Platform.Application.Data.tw_Course,
                    Course.Full,
                    Guid,
                    Course.App>.Get(course.Value);
                // For example, a course titled "Biology" turns the name above into "Learner
                // Profile Student One, Grade 7 - Fall - Biology". The file name is already built
                // and does not change.
                name = name + " - " + c.Title;
                // With the default field value the type becomes "END OF SEMESTER_FORCOURSE".
                this.DocumentMetaDataReportType = this.DocumentMetaDataReportType + "_FORCOURSE";
            }
            // "STUDENTREPORT" is passed as the document category string together with the name,
            // file name and reference properties built above.
            ValidationResultCollection ret = DevExpressReportHelper.WriteReportToDocuments(this, "STUDENTREPORT", name, filename, referenceProperties);

            // The release message is set only after a successful write. A failed result is
            // returned with whatever the helper put in it.
            if (ret.WasSuccessful)
            {
                var assessment =
                    Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic
                        <AssessmentPeriod,
                        Galsanex.Platform.Application.Data.tw_AssessmentPeriod,
                        AssessmentPeriod.Full,
                        Guid,
                        AssessmentPeriod.App>.Get(assessmentPeriodID);
                // If no assessment period is found, the helper's own message is kept.
                if (assessment != null)
                {
                    if (assessment.ReleaseToParents)
                        ret.Message = "Reports have been published and released to portals.";
                    else
                        ret.Message = "Reports have been published BUT have not been released to portal.  To release reports to portal, set Assessment Period to Release to Parents.";
                }
            }

            return ret;
        }

        /// <summary>
        /// Adjusts the caller's dictionary in place and returns that same instance, overwriting any
        /// earlier values of these two keys.
        /// </summary>
        public override Common.Lib.ParameterDictionary AdjustReportParametersBeforeWriteToDisk(Galsanex.Common.Lib.ParameterDictionary Parameters)
        {
            // Per the Inhouse help text, true produces one copy of each student's report rather
            // than one per household. PrintConfig is fixed to "Single" at the same time.
            Parameters["Inhouse"] = true;
            Parameters["PrintConfig"] = "Single";
            return Parameters;
        }

        #endregion

        #region IReport (required)

        /// <summary>
        /// Gets or sets the required parameters.
        /// </summary>
        /// <value>
        /// The required parameters.
        /// </value>
        public override System.Collections.Generic.List<String> RequiredParameters
        {
            // Term, first assessment period and program must be supplied. Every other parameter is
            // optional or has an initial value.
            get
            {
                return
                new List<string>() { "TermID", "AssessmentPeriodID", "ProgramID" };
            }
        }

        /// <summary>
        /// Gets the required picklist map for parameters.
        /// </summary>
        /// <value>
        /// The required picklist map for parameters.
        /// </value>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            // A new dictionary is built on each read. Each key is a parameter name, and each value
            // is the pick-list type that supplies its choices.
            get
            {
                var map = new Dictionary<string, Type>();
                map.Add("Style", typeof(EndOfSemesterStylePickList));
                map.Add("TermID", typeof(Term.TermPickList));
                map.Add("AssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList));
                map.Add("SecondAssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList));
                map.Add("ProgramID", typeof(ProgramsInTermForReportsPickList));
                map.Add("EnrollmentID", typeof(EnrollmentsForTermAndProgramPickList));
                // ShowAttendancePickList offers only "Hide" ("No") and "Show" ("Beginning"). The
                // report's BeforePrint tests for the "Beginning" value.
                map.Add("ShowAttendance", typeof(ShowAttendancePickList));
                map.Add("PrintConfig", typeof(PrintConfigPickList));
                map.Add("ShowAttendanceStyle", typeof(AttendanceStylePickList));
                map.Add("ShowKey", typeof(ShowKeyPickList));
                map.Add("TitleFont", typeof(FontPickList));
                map.Add("CourseID", typeof(CoursesInTermPickList));
                return map;
            }
        }

        /// <summary>
        /// Only ProgramID has an entry here, configured as a FilterPicklist change tied to the
        /// TermID property.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                return new Dictionary<String, DataAwareChangeConfiguration>{
            {"ProgramID", new DataAwareChangeConfiguration(){Type=DataAwareChangeTypeEnum.FilterPicklist, Value="null", PropertyName="TermID"} },
        };

            }
        }
        /// <summary>
        /// Each key is a parameter whose choices are loaded dynamically, and each value lists the
        /// comma-separated parameters it depends on. For example, EnrollmentID lists ProgramID and
        /// TermID, and both assessment period parameters list TermID.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                return
                 new Dictionary<String, String>{
            {"ProgramID","TermID"},
            {"EnrollmentID","ProgramID,TermID"},
            {"CourseID","TermID"},
            { "AssessmentPeriodID", "TermID"},
											   { "SecondAssessmentPeriodID", "TermID"},
											   
        };
            }
        }
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                return
            new Dictionary<String, String>{
            {"CoverSheet","Show a Cover Sheet"},
            {"Inhouse","In-House Copy"},
            {"EnrollmentID","Student"},
            {"ShowKey","Show Matrix Keys"},
            {"ReportFileName","Filename when saved for Parents"},
            {"TranscriptFullStartProgramID","Starting Program for inclusion in Full Transcript Summary"},
            {"TranscriptFullEndProgramID","Ending Program for inclusion in Full Transcript Summary"},
            {"ShowAttendance", "Show Daily Attendance"},
            {"ShowAttendanceStyle", "Daily Attendance Style"},
            {"ZipPDFs", "Zip up PDFs into single Zip File"},
						{"AssessmentPeriodID", "First Assessment Period (Required)"},
						{"SecondAssessmentPeriodID", "Second Assessment Period (Optional)"},
						{"MatrixTitle", "First Assessment Period Matrix Title"},
						{"MatrixScaleLeftValue", "First Assessment Period Matrix Left Value"},
						{"MatrixScaleRightValue", "First Assessment Period Matrix Right Value"},
						{"ComparisonMatrixTitle", "Second Assessment Period Matrix Title"},
						{"ComparisonMatrixScaleLeftValue", "Second Assessment Period Matrix Left Value"},
						{"ComparisonMatrixScaleRightValue", "Second Assessment Period Matrix Right Value"},
			{"ShowMatrixes", "Show First Assessment Period"},
			{"ShowComparisonMatrixes", "Show Second Assessment Period"},
						{"NarrativeHeader", "First Assessment Narrative Header"},
						{"SecondNarrativeHeader", "Second Assessment Narrative Header"},
        };
            }
        }

        /// <summary>
        /// Gets the help text for parameters.
        /// </summary>
        /// <value>
        /// The help text for parameters.
        /// </value>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                return new Dictionary<string, string>()
        {

			{"AssessmentPeriodID","Pick the Assessment Period you would like to print for. This is used because you might have a mid-semester report as well as one at the end of the semester (Term) and you can pick which one you would like to print here"},
			{"SecondAssessmentPeriodID","You may select a second assessment period to display on this report."},
            { "BlockTitle", "The name for courses with 'Block Schedules' (e.g. 'Main Lessons')"},
            { "ClassesTitle", "The name for courses without 'Block Schedules' (e.g. 'Track Classes')"},
            { "CourseID", "If you would like to only print one course, use this option. Just make sure that course is actually offered to the program you selected or you will have an empty report"},
            { "CoverSheet", "Allows you to specify whether or not to include a Cover Sheet (or use this to print ONLY Cover Sheets)"},
            { "EnrollmentID", "Use this option to print only the report for one student. If left blank (default) all the students in the Program will be printed"},
            { "HideMatrixKey", ""},
            { "Inhouse", "Normally, when you run a term assessment report, students who are members of different households or split families—such as when the student's guardians live at separate addresses—will have one report printed for each household. If you check this box, then even if a student has guardians living at different addresses, the report will generate only a single copy of the student's report regardless of the number of households the student belongs to."},
            { "ProgramID", ""},
            { "ReportMessageHeader", "The text you enter here will display at the top of the report for each student (on the first page after the cover page, just below the logo and just above the top attendance summary, if the attendance is shown) and will span the entire width of the report"},
            { "ReportMessageFooter", "The text you enter here will display at the end of the report for each student (on the last page, just after the final class and any transcript or attendance notes are listed on the report) and will span the entire width of the report"},
            { "ReportTitle", "This is the title that shows in the upper right of the report, right under the student's name"},
            { "ShowAttendance", "This option will display daily attendance summary for each student."},
            { "ShowCourseDescription", "This option allows you to print the report without the Course Descriptions showing."},
            { "ShowKey", "Show the keys for the Evaluation Matrices (choose above the matrix, below, or not at all)"},
            { "ShowLogo", "" },
			{ "ShowMatrixes", "The matrix displays the scale on which the student is first evaluated. When thinking of the matrix for this report, think of two extremes, the low end (i.e., the left value) and the high end (i.e., the right value). In this report, a student is evaluated on a scale between the low value and the high value. A student that is underperforming will receive a mark closer to the low value of the scale while a student who is excelling will receive a mark closer to the high value of the scale." },
			{ "ShowComparisonMatrixes", "The second assessment period matrix displays a second scale identical to the first scale. This matrix displays the student's progress later in the year and may be used to compare to the student's prior evaluation earlier in the year." },
			{ "ShowAdvisor", "Select this to display the name(s) of the advisor(s) for the program on the report."},
			{ "ShowAdvisorSalutation", "Would you like to show the salutation (from the People table) for the Teachers? If you select then the teacher will be displayed as 'Mr. John Smith' instead of just 'John Smith'"},
			{ "Style", "Pick the style of the report. We will be adding more styles as needed"},
            { "TermID", "Pick the Term you would like to run this report for. This defaults to your Current Term"},
            { "TitleFont", "What font would you like to use for the main titles in the report? Let us know if you would like us to add your font to this list"},
            { "ReportFileName", "This is the title that Parents & Guardians will see when they see the report in the Portal"},
			{ "ForceCourseSectionGrouping", "Important! If the report is printing with odd page spacing or huge blanks, try turning this option off to resolve the issue. This option helps to keep all of the course section grouped. The course section may include the department title, course title, assessment (grade), course description, student narrative, etc. This option helps to prevent situations such as where a <strong>course title appears as an orphan</strong> at the bottom of a page with the course description (and/or student narrative) forced onto a second page. (Note: this option affects only orphans (i.e., a word or few words in its own row that end a paragraph) and has no effect on widows (i.e., an opening line of a paragraph at the bottom of the column or a page); widows are always allowed)" },
			{ "ForceMatrixToNewPageToFit", "Important! If the report is printing with odd page spacing or huge blanks, try turning this option off to resolve the issue. This option helps to prevent matrixes from getting cut off at the bottom of the page when the matrix does not completely fit on the page. Matrixes that are too long to fit on a page will be forced onto a new page. Note: if the matrix is over a page long, then there is no choice but to cut if off. A good tip to avoid this issue is to split really long matrixes into multiple matrixes instead."},
			{ "MatrixTitle", "This will display to the left of the first assessment period matrix. The title must be fairly short."},
			{ "MatrixScaleLeftValue", "When thinking of the first assessment period matrix for this report, think of two extremes, the low end (i.e., the left value) and the high end (i.e., the right value). In this report, a student is evaluated on a scale between the low value and the high value. A student that is underperforming will receive a mark closer to the low value of the scale while a student who is excelling will receive a mark closer to the high value of the scale. You are free to title the low value (or left value) anything you like such as 'rarely,' 'needs improvement,' etc just keep in mind the space is short so it's best to keep the title short, too. Comparatively, you are welcome to title the high value (or right value) anything you like such as 'consistently,' 'exceeds expectations', etc." },
			{ "MatrixScaleRightValue", "When thinking of the first assessment period matrix for this report, think of two extremes, the low end (i.e., the left value) and the high end (i.e., the right value). In this report, a student is evaluated on a scale between the low value and the high value. A student that is underperforming will receive a mark closer to the low value of the scale while a student who is excelling will receive a mark closer to the high value of the scale. You are free to title the low value (or left value) anything you like such as 'rarely,' 'needs improvement,' etc just keep in mind the space is short so it's best to keep the title short, too. Comparatively, you are welcome to title the high value (or right value) anything you like such as 'consistently,' 'exceeds expectations', etc." },
			{ "ComparisonMatrixTitle", "This will display to the left of the second assessment period matrix. The title must be fairly short."},
			{ "ComparisonMatrixScaleLeftValue", "When thinking of the second assessment period matrix for this report, think of two extremes, the low end (i.e., the left value) and the high end (i.e., the right value). In this report, a student is evaluated on a scale between the low value and the high value. A student that is underperforming will receive a mark closer to the low value of the scale while a student who is excelling will receive a mark closer to the high value of the scale. You are free to title the low value (or left value) anything you like such as 'rarely,' 'needs improvement,' etc just keep in mind the space is short so it's best to keep the title short, too. Comparatively, you are welcome to title the high value (or right value) anything you like such as 'consistently,' 'exceeds expectations', etc." },
			{ "ComparisonMatrixScaleRightValue", "When thinking of the second assessment period matrix for this report, think of two extremes, the low end (i.e., the left value) and the high end (i.e., the right value). In this report, a student is evaluated on a scale between the low value and the high value. A student that is underperforming will receive a mark closer to the low value of the scale while a student who is excelling will receive a mark closer to the high value of the scale. You are free to title the low value (or left value) anything you like such as 'rarely,' 'needs improvement,' etc just keep in mind the space is short so it's best to keep the title short, too. Comparatively, you are welcome to title the high value (or right value) anything you like such as 'consistently,' 'exceeds expectations', etc." },
						{ "ZipPDFs", "When you click 'Download as Pdf' (below), this new option will create individual PDF files (named with student name and your report title) and zip them all up and then give you a single zip file to download." },
						{ "CourseDescriptionHeader", "Leave empty to show no header for course description" },
        };
            }
            
        }
        /// <summary>
        /// Gets the initial values for parameters.
        /// </summary>
        /// <value>
        /// The initial values.
        /// </value>
        public override Dictionary<string, object> InitialValues
        {
            // Values are computed on each read, so the ReportTitle default and the client-setting
            // lookups reflect the moment the property is read. ReportTitle becomes "Learner
            // Profile ", then the four-digit current year, a slash, and the full month name in the
            // current culture.
            get
            {
                return
                      new Dictionary<string, object>()
        { 
             { "Style", 0.ToString() },
             { "TermID",Galsanex.Platform.Application.ClientSettings.CurrentTerm.GetOtherOrValue() },
             { "ReportTitle",  "Learner Profile " + DateTime.Now.ToString("yyyy") + "/" + DateTime.Now.ToString("MMMM") },
             { "ShowAttendance", "Beginning"},
             { "ShowCourseDescription", true},
             { "CourseDescriptionHeader", "A student who fulfills expectations will:"},
             { "NarrativeHeader", "October"},
             { "SecondNarrativeHeader", "March"},

			 { "ShowMatrixes", true },
			 { "HideScales", false },
			{ "ShowComparisonMatrixes", true },

             { "HideMatrixKey", true },
             { "PrintConfig", "Single"},
             { "ShowAttendanceStyle", "Term"},
             { "ShowLogo", true},
             { "ShowAdvisor", true},
             { "ShowAdvisorSalutation", false},
             { "Inhouse", false},
             { "ShowKey", "None"},
             { "TitleFont", "Arial"},
             { "ReportFileName", "Learner Profile"},
             { "TranscriptFullStartProgramID", Galsanex.Platform.Application.ClientSettings.QuickTranscriptStartProgram.GetValue()},
             { "TranscriptFullEndProgramID", Galsanex.Platform.Application.ClientSettings.QuickTranscriptEndProgram.GetValue()},

			 { "ForceCourseSectionGrouping", true },
			 { "ForceMatrixToNewPageToFit", true },

			 { "MatrixTitleFontSize", "10" },
			 { "MatrixAbbreviationTitleFontSize", "10" },
			 { "ShowMatrixTitle", false },
			 { "ShowMatrixItemTitle", false },
			 { "ShowMatrixScaleItemAbbreviation", false },
			 { "MatrixTitle", "October" },
			 { "MatrixScaleLeftValue", "rarely" },
			 { "MatrixScaleRightValue", "consistently" },
			 { "ComparisonMatrixTitle", "March" },
			 { "ComparisonMatrixScaleLeftValue", "rarely" },
			 { "ComparisonMatrixScaleRightValue", "consistently" },


			 { "ReportMessageHeader", "This Learner Profile documents the behaviors, skills, and habits of mind that are integral to high achievement in our unique project-based program. These traits characterize successful students at Riverbend Academy and strong contributors in the 21st century citizen workplace. Therefore, we consider this document essential in evaluating student progress and setting goals. Our un-graded, project-based program encourages students to grow as engaged learners, challenges them to fulfill their role as members of a learning community, and rewards skills and habits that are critical for carrying out collaborative and independent work. Teachers have met with each student to consider the students overall performance, paying special attention to his/her work in project and contributions as a community member." },
			 { "ItalicizeCourseDescription", true},
        };
            }
        }


        #endregion
        private void TopMargin_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

        }

        /// <summary>
        /// Wired to the page-footer student label. It replaces the label's text with the title
        /// stored by Detail_BeforePrint, so the footer shows the student whose Detail band printed
        /// last.
        /// </summary>
        private void xrLabel17_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var ab = sender as DevExpress.XtraReports.UI.XRLabel;
            ab.Text = this.actual_student_title;
        }

        /// <summary>
        /// The Detail band starts each student on a new page (PageBreak.BeforeBand), so the title
        /// stored here belongs to the pages that follow. A row that is not a ByTermAndProgramQuery
        /// leaves the previous title in place.
        /// </summary>
        private void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var db = sender as DevExpress.XtraReports.UI.DetailBand;
            var ds = db.Report.GetCurrentRow() as Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery;
            if (ds != null)
                this.actual_student_title = ds.StudentDisplayTitle;
        }

        /// <summary>
        /// Same flow as subreportMatrices_BeforePrint, but it uses the course item's SecondMatrices
        /// for the comparison (second-period) subreport.
        /// </summary>
        private void subreportComparisonMatrices_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var sr = sender as DevExpress.XtraReports.UI.XRSubreport;
            var row = this.DetailReportForItems.GetCurrentRow();
            var items = row as Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.EndOfSemesterItem;
            if (items != null)
            {
                var matrices = items.SecondMatrices;
                // Setting e.Cancel skips this subreport control for a course with a null or empty
                // list, so that course prints no comparison matrix.
                if (matrices == null || matrices.Count == 0)
                {
                    e.Cancel = true;
                }
                else
                {
                    // A new subreport instance per course keeps each course's matrices and copied
                    // parameters separate. The five display parameters are copied from this report
                    // so both matrices format alike.
                    var sr2 = new Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester.Subreports.LeanerProfileMatrixSubreport();
                    sr2.Parameters["MatrixAbbreviationTitleFontSize"].Value = base.Parameters["MatrixAbbreviationTitleFontSize"].Value;
                    sr2.Parameters["MatrixTitleFontSize"].Value = base.Parameters["MatrixTitleFontSize"].Value;
                    sr2.Parameters["ShowMatrixTitle"].Value = base.Parameters["ShowMatrixTitle"].Value;
                    sr2.Parameters["ShowMatrixItemTitle"].Value = base.Parameters["ShowMatrixItemTitle"].Value;
                    sr2.Parameters["ShowMatrixScaleItemAbbreviation"].Value = base.Parameters["ShowMatrixScaleItemAbbreviation"].Value;
                    sr2.DataSource = matrices;
                    sr.ReportSource = sr2;
                }
            }


        }

        /// <summary>
        /// Reads the course row currently printed by DetailReportForItems, not the outer student
        /// row. That course's Matrices become the data of a freshly built matrix subreport, and
        /// when the row is not an EndOfSemesterItem nothing is changed.
        /// </summary>
        private void subreportMatrices_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var sr = sender as DevExpress.XtraReports.UI.XRSubreport;
            var row = this.DetailReportForItems.GetCurrentRow();
            var items = row as Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.EndOfSemesterItem;
            if (items != null)
            {
                var matrices = items.Matrices;
                if (matrices == null || matrices.Count == 0)
                {
                    // Setting e.Cancel skips this subreport control for a course with a null or
                    // empty Matrices list.
                    e.Cancel = true;
                }
                else
                {
                    var sr2 = new Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester.Subreports.LeanerProfileMatrixSubreport();
                    sr2.Parameters["MatrixAbbreviationTitleFontSize"].Value = base.Parameters["MatrixAbbreviationTitleFontSize"].Value;
                    sr2.Parameters["MatrixTitleFontSize"].Value = base.Parameters["MatrixTitleFontSize"].Value;
                    sr2.Parameters["ShowMatrixTitle"].Value = base.Parameters["ShowMatrixTitle"].Value;
                    sr2.Parameters["ShowMatrixItemTitle"].Value = base.Parameters["ShowMatrixItemTitle"].Value;
                    sr2.Parameters["ShowMatrixScaleItemAbbreviation"].Value = base.Parameters["ShowMatrixScaleItemAbbreviation"].Value;
                    sr2.DataSource = matrices;
                    sr.ReportSource = sr2;
                }
            }

        }

        private void Detail1_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

        }

        private void xrLabel20_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

        }

        /// <summary>
        /// Runs for each course row of DetailReportForItems before its controls print. It decides
        /// the visibility of the narrative and description panels, then rewrites the item's text
        /// fields as HTML for the rich-text controls bound to them.
        /// </summary>
        private void Detail1_BeforePrint_1(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var db = sender as DevExpress.XtraReports.UI.DetailBand;

            // A blank NarrativeHeader means panelComments is not made visible here, whatever
            // narrative text exists.
            bool narrativeHeader = !string.IsNullOrEmpty(Convert.ToString(this.Parameters["NarrativeHeader"].Value));
            var item = db.Report.GetCurrentRow() as Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.EndOfSemesterItem;
            // The narrative header panel is shown only when ShowMatrixes is true, a header is set,
            // and this course has narrative text. The check uses the raw text, because once it is
            // wrapped below it is never empty.
            if (Convert.ToBoolean(this.Parameters["ShowMatrixes"].Value) && narrativeHeader)
            {
                var panel = db.FindControl("panelComments", true) as DevExpress.XtraReports.UI.XRPanel;
                if (!string.IsNullOrEmpty(item.NarrativeText))
                    panel.Visible = true;
                else
                    panel.Visible = false;
            }
            // The description panel follows the same rule: ShowCourseDescription must be true, a
            // header must be set, and this course must have a non-empty description.
            bool showDescription = !string.IsNullOrEmpty(Convert.ToString(this.Parameters["CourseDescriptionHeader"].Value));
            if (Convert.ToBoolean(this.Parameters["ShowCourseDescription"].Value) && showDescription)
            {
                var panel2 = db.FindControl("pnlCourseDescription", true) as DevExpress.XtraReports.UI.XRPanel;
                if (!string.IsNullOrEmpty(item.CourseDescription))
                    panel2.Visible = true;
                else
                    panel2.Visible = false;
            }
            // A null ItalicizeCourseDescription counts as true, so the description is italicized
            // unless the flag is explicitly false.
            if ((this.Parameters["ItalicizeCourseDescription"].Value as Boolean?) ?? true)
                item.CourseDescription = "<em>" + item.CourseDescription + "</em>";

            // Applied after the emptiness checks above. For example, "Builds models" becomes
            // "<font size="2" face="arial"><em>Builds models</em></font>" when italics are on,
            // which rtCourseDescription then renders as HTML.
            item.CourseDescription = "<font size=\"2\" face=\"arial\">" + item.CourseDescription + "</font>";

            // The header label's visibility depends only on whether CourseDescriptionHeader has
            // text, not on the description itself.
            string interims = this.Parameters["CourseDescriptionHeader"].Value as String;
            if (string.IsNullOrEmpty(interims))
                this.txtCourseDescriptionHeader.Visible = false;
            else
                this.txtCourseDescriptionHeader.Visible = true;


            // Both narratives get the same font wrapper as the description, so the HTML rendered
            // by the two narrative rich-text controls shares one size and face.
            item.NarrativeText = "<font size=\"2\" face=\"arial\">" + item.NarrativeText + "</font>";
            item.SecondNarrativeText = "<font size=\"2\" face=\"arial\">" + item.SecondNarrativeText + "</font>";
        }
    }
}
