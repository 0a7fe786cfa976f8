/*
 * Defines the parameters of an end-of-semester report and adjusts its bands while it renders. Each
 * configuration property builds a fresh collection keyed by parameter name on every read: which
 * parameters are required, which pick list supplies their choices, which depend on other
 * parameters, their display names, help text and starting values. During rendering,
 * Detail_BeforePrint stores the current student's display title in the shared field
 * actual_student_title, and xrLabel17_BeforePrint copies whatever title was last stored into its
 * label. Detail1_BeforePrint rewrites each course row's description and narrative with HTML-style
 * tags and shows or hides the comments panel and description header from parameter values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Drawing.Printing;
using System.Linq;
using System.Web.Security;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterCanadianReport : DevExpressReportWrapper
    {
        #region Report Configuration
        
        /// <summary>
        /// Builds a new list of three parameter names on each read, so changing the returned list
        /// has no effect on later reads.
        /// </summary>
        public override List<string> RequiredParameters
        {
            get
            {
                List<string> required = new List<string> { "TermID", "AssessmentPeriodID", "ProgramID" };
                return required;
            }
        }

        /// <summary>
        /// Maps each parameter name to the pick-list type that supplies its choices. Both
        /// transcript program parameters share Program.ProgramPickList, so they offer the same
        /// choices. Dictionary.Add throws ArgumentException on a repeated key, so each parameter
        /// name may appear only once here.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {

                Dictionary<string, Type> PickLists = new Dictionary<string, Type>();
                PickLists.Add("Style", typeof(EndOfSemesterStylePickList));
                PickLists.Add("TermID", typeof(Term.TermPickList));
                PickLists.Add("AssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList));
                PickLists.Add("ProgramID", typeof(ProgramsInTermForReportsPickList));
                PickLists.Add("EnrollmentID", typeof(EnrollmentsForTermAndProgramPickList));
                PickLists.Add("ShowAttendance", typeof(ShowAttendancePickList));
                PickLists.Add("CoverSheet", typeof(CoverSheetPickList));
                PickLists.Add("PrintConfig", typeof(PrintConfigPickList));
                PickLists.Add("ShowAttendanceStyle", typeof(AttendanceStylePickList));
                PickLists.Add("ShowKey", typeof(ShowKeyPickList));
                PickLists.Add("TitleFont", typeof(FontPickList));
                PickLists.Add("CourseID", typeof(CoursesInTermAndOneProgramPickList));
                PickLists.Add("TranscriptFullStartProgramID", typeof(Program.ProgramPickList));
                PickLists.Add("TranscriptFullEndProgramID", typeof(Program.ProgramPickList));

                return PickLists;
            }
        }

        /// <summary>
        /// Holds two kinds of entry. ProgramID is a FilterByProperty entry tied to TermID, and its
        /// Value is the four-character string "null", not a null reference. The two transcript
        /// program parameters are EnableProperty entries tied to ShowTranscriptFullSummary with the
        /// boolean true.
        /// </summary>
        public override Dictionary<string, Galsanex.Common.Admin.Views.DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                Dictionary<string, Galsanex.Common.Admin.Views.DataAwareChangeConfiguration> data_aware = new Dictionary<string, Galsanex.Common.Admin.Views.DataAwareChangeConfiguration>();
                data_aware.Add("ProgramID", new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() { Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.FilterByProperty, Value = "null", PropertyName = "TermID" });
                data_aware.Add("TranscriptFullStartProgramID", new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() { PropertyName = "ShowTranscriptFullSummary", Value = true, Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.EnableProperty });
                data_aware.Add("TranscriptFullEndProgramID", new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() { PropertyName = "ShowTranscriptFullSummary", Value = true, Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.EnableProperty });
                return data_aware;
            }
        }

        /// <summary>
        /// Maps a parameter to the names of the parameters its pick list depends on, as one
        /// comma-separated string with no spaces. A parameter with two dependencies, such as
        /// EnrollmentID, lists both names in a single string rather than in two entries.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            { 
                Dictionary<string, string> ThingsWeDependOn = new Dictionary<string, string>();
                ThingsWeDependOn.Add("ProgramID", "TermID");
                ThingsWeDependOn.Add("EnrollmentID", "ProgramID,TermID");
                ThingsWeDependOn.Add("CourseID", "TermID,ProgramID");
                ThingsWeDependOn.Add("AssessmentPeriodID", "TermID");

                return ThingsWeDependOn;
            }
        }

        /// <summary>
        /// Gives display labels to some parameters. Parameters without a key here, such as TermID
        /// or Style, get no label from this map.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                Dictionary<string, string> NiceNames = new Dictionary<string, string>();
                NiceNames.Add("CoverSheet", "Show a Cover Sheet");
                NiceNames.Add("Inhouse", "In-House Copy");
                NiceNames.Add("EnrollmentID", "Student");
                NiceNames.Add("ShowSemester", "Show Term (Semester)");
                NiceNames.Add("ShowGrades", "Show Assessements (Grades)");
                NiceNames.Add("ShowKey", "Show Matrix Keys");
                NiceNames.Add("ShowAbsentAndTardy", "Show Blank Absent and Tardy Fields");
                NiceNames.Add("ReportFileName", "Filename when saved for Parents");
                NiceNames.Add("TranscriptFullStartProgramID", "Starting Program for inclusion in Full Transcript Summary");
                NiceNames.Add("TranscriptFullEndProgramID", "Ending Program for inclusion in Full Transcript Summary");
                NiceNames.Add("ShowCourseAttendance", "Show Course Attendance");
                NiceNames.Add("ShowAttendance", "Show Daily Attendance");
                NiceNames.Add("ShowAttendanceStyle", "Daily Attendance Style");
                NiceNames.Add("ShowGradebookOverallScore", "Show Gradebook Overall Score (Requires Show Gradebooks)");
                NiceNames.Add("ShowGradebookCategories", "Show Gradebook Categories (Requires Show Gradebooks)");
                NiceNames.Add("ShowGradebookCategoryAssignments", "Show Gradebook Category Assignments Score (Requires Show Gradebooks)");
                NiceNames.Add("ShowGradebookCategoryScores", "Show Gradebook Category Scores (Requires Show Gradebooks)");
                NiceNames.Add("HideEmptyMatrixLineItems", "Hide rows on Matrixes where the 'None' or 'Not Answered' option on the scale is selected");
                
                return NiceNames;
            }
        }

        /// <summary>
        /// Maps parameter names to help text. Several keys, such as ProgramID and ShowGrades, are
        /// added with an empty string, so they have an entry but no text. Some texts hold markup
        /// such as &lt;strong&gt;, which is kept as part of the string.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                Dictionary<string, string> HelpTexts = new Dictionary<string, string>();
                HelpTexts.Add("AssessmentPeriodID", "Pick the Assessment Period you would like to print for. This is used because you might have a mid-semester report as well as one at the end of the semester (Term) and you can pick which one you would like to print here");
                HelpTexts.Add("BlockTitle", "The name for courses with 'Block Schedules' (e.g. 'Main Lessons')");
                HelpTexts.Add("ClassesTitle", "The name for courses without 'Block Schedules' (e.g. 'Track Classes')");
                HelpTexts.Add("CourseID", "If you would like to only print one course, use this option. Just make sure that course is actually offered to the program you selected or you will have an empty report");
                HelpTexts.Add("CoverSheet", "Allows you to specify whether or not to include a Cover Sheet (or use this to print ONLY Cover Sheets)");
                HelpTexts.Add("EnrollmentID", "Use this option to print only the report for one student. If left blank (default) all the students in the Program will be printed");
                HelpTexts.Add("HideMatrixKey","");
                HelpTexts.Add("Inhouse", "Normally, when you run a term assessment report, students who are members of different households or split families—such as when the student's guardians live at separate addresses—will have one report printed for each household. If you check this box, then even if a student has guardians living at different addresses, the report will generate only a single copy of the student's report regardless of the number of households the student belongs to.");
                HelpTexts.Add("ProgramID", "");
                HelpTexts.Add("ReportMessageHeader", "The text you enter here will display at the top of the report for each student (on the first page after the cover page, just below the logo and just above the top attendance summary, if the attendance is shown) and will span the entire width of the report");
                HelpTexts.Add("ReportMessageFooter", "The text you enter here will display at the end of the report for each student (on the last page, just after the final class and any transcript or attendance notes are listed on the report) and will span the entire width of the report");
                HelpTexts.Add("ReportTitle", "This is the title that shows in the upper right of the report, right under the student's name");
                HelpTexts.Add("ShowCourseAttendance", "Note: This option only works if you have elected to take attendance by course (rather than or in addition to daily attendance). This option will display attendance summary for courses.");
                HelpTexts.Add("ShowAttendance", "This option will display daily attendance summary for each student.");
                HelpTexts.Add("ShowCourseDescription", "This option allows you to print the report without the Course Descriptions showing. This would be helpful for ");
                HelpTexts.Add("ShowGradebooks", "");
                HelpTexts.Add("ShowGrades", "");
                HelpTexts.Add("ShowKey", "Show the keys for the Evaluation Matrices (choose above the matrix, below, or not at all)");
                HelpTexts.Add("ShowAbsentAndTardy", "The purpose of this field is to create blank spaces where you can manually enter handwritten absent and tardy counts. If you have been using JalmeVo to track attendance, then you don't need these fields. Instead, choose one of the other attendance parameters above to display your attendance data automatically on the report (rather than have to enter it manually).");
                HelpTexts.Add("ShowLogo", "");
                HelpTexts.Add("ShowMatrixes", "");
                HelpTexts.Add("ShowNarrative", "");
                HelpTexts.Add("ShowSchoolName", "");
                HelpTexts.Add("ShowSemester", "");
                HelpTexts.Add("ShowTeacher", "Select to show the Teacher's name next to the Course title");
                HelpTexts.Add("ShowTeacherSalutation", "Would you like to show the salutation (from the People table) for the Teachers? If you select then the teacher will be displayed as 'Mr. John Smith' instead of just 'John Smith'");
                HelpTexts.Add("Style", "Pick the style of the report. We will be adding more styles as needed");
                HelpTexts.Add("TermID", "Pick the Term you would like to run this report for. This defaults to your Current Term");
                HelpTexts.Add("TitleFont", "What font would you like to use for the main titles in the report? Let us know if you would like us to add your font to this list");
                HelpTexts.Add("ReportFileName", "This is the title that Parents & Guardians will see when they see the report in the Portal");
                HelpTexts.Add("ForceCourseSectionGrouping", "Important! If the report is printing with odd page spacing or huge blanks, try turning this option off to resolve the issue. This option helps to keep all of the course section grouped. The course section may include the department title, course title, assessment (grade), course description, student narrative, etc. This option helps to prevent situations such as where a <strong>course title appears as an orphan</strong> at the bottom of a page with the course description (and/or student narrative) forced onto a second page. (Note: this option affects only orphans (i.e., a word or few words in its own row that end a paragraph) and has no effect on widows (i.e., an opening line of a paragraph at the bottom of the column or a page); widows are always allowed)");
                HelpTexts.Add("ForceMatrixToNewPageToFit", "Important! If the report is printing with odd page spacing or huge blanks, try turning this option off to resolve the issue. This option helps to prevent matrixes from getting cut off at the bottom of the page when the matrix does not completely fit on the page. Matrixes that are too long to fit on a page will be forced onto a new page. Note: if the matrix is over a page long, then there is no choice but to cut if off. A good tip to avoid this issue is to split really long matrixes into multiple matrixes instead.");
                HelpTexts.Add("ForceNewPageForEachCourse", "If this option is checked, then there will be a page break after each course.");
                HelpTexts.Add("CourseDescriptionHeader", "Leave empty to show no header for course description");
                return HelpTexts;
            }
        }

        /// <summary>
        /// Supplies starting values of mixed types. Pick-list choices are stored as enum member
        /// names through ToString(), switches as bool, and the matrix font sizes as the strings
        /// "10". The term and both transcript program defaults come from settings objects, which
        /// are read again each time this property is read.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                Dictionary<string, object> initial = new Dictionary<string, object>();
                initial.Add("Style", EndOfSemesterStylePickList.BlockClasses.ToString());
                // The default term comes from the CurrentTerm setting at the moment the property
                // is read.
                initial.Add("TermID", CurrentTerm.GetOtherOrValue());
                initial.Add("ClassesTitle", "Classes");
                initial.Add("BlockTitle", "Main Lessons");
                initial.Add("ReportTitle", "Block Reports");
                initial.Add("ShowAttendance", ShowAttendancePickList.No.ToString());
                initial.Add("ShowCourseDescription", true);
                initial.Add("ShowNarrative", true);
                initial.Add("NarrativeHeader", "Comments:");
                initial.Add("ShowMatrixes", true);
                initial.Add("HideMatrixKey", false);
                initial.Add("PrintConfig", PrintConfigPickList.Single.ToString());
                initial.Add("CoverSheet", CoverSheetPickList.Yes.ToString());
                initial.Add("ShowReportTitleOnCover", false);
                initial.Add("ShowAttendanceStyle", AttendanceStylePickList.Term.ToString());
                initial.Add("ShowLogo", true);
                initial.Add("ShowSchoolName", true);
                initial.Add("ShowSemester", false);
                initial.Add("ShowGrades", false);
                initial.Add("ShowTeacher", true);
                initial.Add("ShowTeacherSalutation", true);
                initial.Add("ShowTranscriptSemesterSummary", false);
                initial.Add("ShowTranscriptFullSummary", false);
                initial.Add("Inhouse", false);
                initial.Add("ShowKey", ShowKeyPickList.Above.ToString());
                initial.Add("TitleFont", FontPickList.Arial.ToString());
                initial.Add("ReportFileName", "End of Semester Report");
                // The start and end programs for the full transcript summary default to the
                // QuickTranscriptStartProgram and QuickTranscriptEndProgram settings.
                initial.Add("TranscriptFullStartProgramID", QuickTranscriptStartProgram.GetValue());
                initial.Add("TranscriptFullEndProgramID", QuickTranscriptEndProgram.GetValue());
                initial.Add("ForceCourseSectionGrouping", true);
                initial.Add("ForceMatrixToNewPageToFit", true);
                // These sizes are strings, not numbers, so code that reads them has to convert
                // them.
                initial.Add("MatrixTitleFontSize","10");
                initial.Add("MatrixAbbreviationTitleFontSize", "10");
                initial.Add("ShowGradebookOverallScore", true);
                initial.Add("ShowGradebookCategories", true);
                initial.Add("ShowGradebookCategoryAssignments", true);
                initial.Add("ShowGradebookCategoryScores", true);
                initial.Add("ForceNewPageForEachCourse", false);
                initial.Add("ShowGovernmentIdentification", true);
                initial.Add("GovernmentIDLabel", "PEN");
                initial.Add("ItalicizeCourseDescription", true);
                return initial;
            }
        }

        #endregion

        #region Details

        private void TopMargin_BeforePrint(object sender, PrintEventArgs e)
        {
        }

        /// <summary>
        /// Shows the title that Detail_BeforePrint last stored in actual_student_title. The sender
        /// is cast with as, so this handler only works when it is attached to an XRLabel.
        /// </summary>
        private void xrLabel17_BeforePrint(object sender, PrintEventArgs e)
        {
            XRLabel lbl = sender as XRLabel;
            lbl.Text =  actual_student_title;
        }

        /// <summary>
        /// Takes the current data row of the band's report. If the row is not a
        /// ByTermAndProgramQuery, the stored title is left unchanged and keeps the previous
        /// student's value.
        /// </summary>
        private void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            DetailBand band = sender as DetailBand;
            ByTermAndProgramQuery byTermAndProgramRow = band.Report.GetCurrentRow() as ByTermAndProgramQuery;
            if (byTermAndProgramRow != null)
                actual_student_title = byTermAndProgramRow.StudentDisplayTitle;
        }

        /// <summary>
        /// Runs for each course row. It decides whether the comments panel is visible, then wraps
        /// the row's description and narrative in markup. The order matters because the narrative
        /// is checked for emptiness before any tags are added to it.
        /// </summary>
        private void Detail1_BeforePrint(object sender, PrintEventArgs e)
        {
            DetailBand band = sender as DetailBand;

            // Convert.ToString turns a null value into an empty string, so a missing
            // NarrativeHeader counts the same as an empty one and makes print_keys false.
            bool print_keys = !string.IsNullOrEmpty(Convert.ToString(base.Parameters["NarrativeHeader"].Value));

            // The row is modified in place, so the wrapped text is the text the bound controls
            // display.
            EndOfSemesterItem row = band.Report.GetCurrentRow() as EndOfSemesterItem;
            // The panel is changed only when ShowNarrative is true and the header is not empty.
            // Otherwise its Visible value stays as it already was. When the block runs, a row with
            // no narrative hides the panel.
            if(Convert.ToBoolean(base.Parameters["ShowNarrative"].Value) && print_keys){
                var panelComments = band.FindControl("panelComments", true) as XRPanel;
                if (!String.IsNullOrEmpty(row.NarrativeText))
                    panelComments.Visible = true;
                else
                    panelComments.Visible = false;
            }

            // The as bool? cast gives null for a missing value or a value of any other type, and
            // ?? then treats it as true. For example, a stored string "false" is not a bool, so
            // the description is still italicized. Only a real false turns italics off.
            if (base.Parameters["ItalicizeCourseDescription"].Value as bool? ?? true)
                row.CourseDescription = "<em>" + row.CourseDescription + "</em>"; //surround with italic tags to have it show in italics

            // This wrapping runs after the italic step, so for a description of Art with italics
            // on the result is <font size="2" face="arial"><em>Art</em></font>.
            row.CourseDescription = "<font size=\"2\" face=\"arial\">" + row.CourseDescription + "</font>"; //wrap in font tags, because fonts. should be configurable

            // The cast with as gives null when the value is not a string, so that case hides the
            // header as well.
            var CourseDecriptionHeader = base.Parameters["CourseDescriptionHeader"].Value as String;

            // Only null or empty hides the header. A header of spaces still counts as text and is
            // shown.
            if (String.IsNullOrEmpty(CourseDecriptionHeader))
                txtCourseDescriptionHeader.Visible = false;
            else
                txtCourseDescriptionHeader.Visible = true;


            // The narrative is wrapped even when it is empty. That does not affect the panel,
            // because its visibility was decided earlier from the raw text.
            row.NarrativeText = "<font size=\"2\" face=\"arial\">" + row.NarrativeText + "</font>"; //wrap in font tags, because fonts. should be configurable
        }

        

        /// <summary>
        /// Shows the signature image only when ShowSignatureImage converts to true.
        /// Convert.ToBoolean gives false for null, parses strings such as "True", and throws
        /// FormatException for any other string.
        /// </summary>
        private void footerStudent_BeforePrint(object sender, PrintEventArgs e)
        {
            if (!Convert.ToBoolean(base.Parameters["ShowSignatureImage"].Value))
                xrPictureBox1.Visible = false;
            else
                xrPictureBox1.Visible = true;

        }
        #endregion

        /// <summary>
        /// Releases the designer components container only during an explicit dispose, and only if
        /// it exists. The base class is disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
