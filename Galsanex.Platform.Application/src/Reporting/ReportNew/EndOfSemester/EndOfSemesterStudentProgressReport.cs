/*
 * Builds a DevExpress student progress report from ByTermAndProgramQuery rows. Each student gets a
 * cover page, an optional page of matrix scale keys, and then, for each course, a header, its
 * comparison matrices drawn as tables, and a footer with the description and narratives. The
 * constructor loads the logo and Init declares the parameters. At print time the report-level
 * BeforePrint applies the switches once, before any band prints. While the bands print,
 * Detail2_BeforePrint_1 rebuilds the matrix table for each comparison matrix and
 * ReportFooter_BeforePrint_1 rewrites the current course's HTML fields; both edit the data objects
 * in place. WriteToDisk publishes one student's copy, AdjustReportParametersBeforeWriteToDisk
 * fixes the settings for published copies, and the map properties tell the host how to present
 * each parameter.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Serialization;

using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    /// <summary>
    /// Each row of the bound list is one student. DetailReportForItems walks that row's Items, one
    /// per course, and DetailReport, nested inside it, walks each course's ComparisonMatrices.
    /// Handlers look parameters up by name in this.Parameters, so a rename must be made in Init, in
    /// every Parameters["..."] lookup and in the map properties below.
    /// </summary>
    public class EndOfSemesterStudentProgressReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Default document type; WriteToDisk may append a course suffix to it.
        /// </summary>
        private string _reporttype = "END OF SEMESTER";
        /// <summary>
        /// Holds the student title that Detail_BeforePrint took from the row most recently printed;
        /// xrLabel17_BeforePrint copies it into its label. It starts empty, so that label prints
        /// nothing until a detail row has been through Detail_BeforePrint.
        /// </summary>
        private string actual_student_title = "";

        /// <summary>
        /// The logo loads only inside an HTTP request, because the path is resolved with
        /// Server.MapPath. Outside a request, or when the file is missing, both logo boxes stay
        /// hidden as designed.
        /// </summary>
        public EndOfSemesterStudentProgressReport()
        {
            // InitializeComponent creates picLogo1 and picLogoOnCover along with every other
            // control, so it must run before the logo block below assigns them, and before Init
            // adds the parameters.
            InitializeComponent();
            // Parameters are added after the designer setup. The handlers and the designer's
            // "[Parameters.Name]" texts find them by name when the report prints.
            Init();

            // Any failure while loading the logo is swallowed, so the report still builds without
            // it.
            try
            {
                // Stays null unless the file is found. One Bitmap instance then feeds both picture
                // boxes.
                Bitmap logo = null;

                // HttpContext.Current is null when the report is built outside an ASP.NET request,
                // for example from a background job, and the logo is then skipped.
                var http_ctx = System.Web.HttpContext.Current;

                if (http_ctx != null)
                {
                    // MapPath turns the application-relative "~/" path into a physical file path
                    // under the site root.
                    String logo_path = http_ctx.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");

                    // A missing file is not an error: the block is skipped and both boxes keep
                    // Visible = false from the designer.
                    if (System.IO.File.Exists(logo_path))
                    {
                        logo = new Bitmap(logo_path);
                        picLogo1.Image = logo;
                        picLogoOnCover.Image = logo;
                        picLogo1.Visible = true;
                        picLogoOnCover.Visible = true;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Declares every parameter the handlers read. Visible decides whether DevExpress shows a
        /// parameter in its own parameters panel; hidden ones can still be assigned and read.
        /// </summary>
        private void Init()
        {
            // Order here is only the order of declaration. Types matter to the handlers: bool
            // parameters are read with "as Boolean?" or Convert.ToBoolean, and string ones with
            // "as String", so a parameter declared with the wrong type reads as null or throws.
            this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
                NewParameter("Style", typeof(int), true),
                NewParameter("TermID", typeof(string), false),
                NewParameter("AssessmentPeriodID", typeof(string), false),
                NewParameter("SecondAssessmentPeriodID", typeof(string), false),
                NewParameter("SecondMatrixAssessmentPeriodID", typeof(string), false),
                NewParameter("AbbreviationForFirstAssessmentPeriod", typeof(string), false),
                NewParameter("AbbreviationForSecondAssessmentPeriod", typeof(string), false),
                NewParameter("ProgramID", typeof(string), false),
                NewParameter("EnrollmentID", typeof(string), false),
                NewParameter("CourseID", typeof(string), false),
                NewParameter("CoverSheet", typeof(string), false),
                NewParameter("ShowProgramTitleOnCover", typeof(bool), false),
                NewParameter("ShowAdvisorFullTitleLineOnCover", typeof(bool), false),
                NewParameter("ShowAdvisorSalutation", typeof(bool), false),
                NewParameter("CoverSheetTextContent", typeof(string), false),
                NewParameter("CoverSheetCustomInstructions", typeof(string), true),
                NewParameter("ShowAttendance", typeof(string), false),
                NewParameter("ShowAttendanceStyle", typeof(string), false),
                NewParameter("ShowLogo", typeof(bool), false),
                NewParameter("Inhouse", typeof(bool), false),
                NewParameter("ShowProgramTitleOnInnerPages", typeof(bool), false),
                NewParameter("ShowTeacherFullTitleLineOnInnerPages", typeof(bool), false),
                NewParameter("ShowTeacherSalutation", typeof(bool), false),
                NewParameter("ShowCourseDescription", typeof(bool), false),
                NewParameter("CourseDescriptionHeader", typeof(string), true),
                NewParameter("ItalicizeCourseDescription", typeof(bool), true),
                NewParameter("ShowNarrative", typeof(bool), false),
                NewParameter("ShowGrades", typeof(bool), false),
                NewParameter("NarrativeHeader", typeof(string), true),
                NewParameter("SecondNarrativeHeader", typeof(string), true),
                NewParameter("ShowComparisonMatrixes", typeof(bool), false),
                NewParameter("PrintMatrixKeysOnSeparatePage", typeof(bool), false),
                NewParameter("ShowMatrixTitle", typeof(bool), true),
                NewParameter("MatrixTitleFontSize", typeof(string), true),
                NewParameter("MatrixAbbreviationTitleFontSize", typeof(string), true),
                NewParameter("ForceMatrixToNewPageToFit", typeof(bool), true),
                NewParameter("ReportMessageHeader", typeof(string), true),
                NewParameter("ReportMessageFooter", typeof(string), true),
                NewParameter("ReportTitleForCoverPage", typeof(string), false),
                NewParameter("ReportTitleForInnerPages", typeof(string), false),
                NewParameter("TitleFont", typeof(string), false),
                NewParameter("ShowPageFooter", typeof(bool), true),
                NewParameter("ReportFileName", typeof(string), true),
                NewParameter("ZipPDFs", typeof(bool), false)
            });
        }

        /// <summary>
        /// Builds one parameter from its name, type and panel visibility. It sets no description
        /// and no value; values come from the host or from InitialValues.
        /// </summary>
        private static DevExpress.XtraReports.Parameters.Parameter NewParameter(string name, Type type, bool visible)
        {
            return new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = name,
                Type = type,
                Visible = visible
            };
        }

        #region Report Interface overrides

        /// <summary>
        /// A new query object is returned on every read.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get{ return new Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery(); }
        }


        /// <summary>
        /// An empty string means the report offers no extra instructions text.
        /// </summary>
        public override string Instructions
        {
            get{ return ""; }
        }

        public override bool CanDesign
        {
            get{ return true; }
        }

        public override bool CanPublish
        {
            get{ return true;}
        }

        #endregion


        #region Styling events

        private void TopMargin_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
        }

        /// <summary>
        /// Runs once before the document is built, so every toggle here applies to all students.
        /// Because of the nullable comparisons, an unset parameter leaves a control as the designer
        /// set it. PrintMatrixKeysOnSeparatePage is the exception: unset counts as off.
        /// </summary>
        private void EndOfSemesterStudentProgressReport_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

            // Only the student, course and advisor title labels get the new font family. An unset
            // or empty TitleFont leaves their designer fonts, which are Arial 10 bold, 18 and
            // 14.25 respectively.
            String title_font = this.Parameters["TitleFont"].Value as String;

            if(!String.IsNullOrEmpty(title_font))
            {
                SetFont(txtStudentTitle, title_font);
                SetFont(txtCourseTitle, title_font);
                SetFont(txtAdvisorTitle, title_font);
            }

            // Turning the logo off here overrides the constructor, which shows it whenever the
            // file was found.
            if ( (this.Parameters["ShowLogo"].Value as Boolean?) == false)
            {
                // Both boxes are hidden together, so the cover and the course headers never
                // disagree about the logo.
                picLogo1.Visible = false;
                picLogoOnCover.Visible = false;
            }

            // Hides the description panel for all courses. The footer handler still rewrites the
            // description text either way.
            if ( (this.Parameters["ShowCourseDescription"].Value as Boolean?) == false)
                pnlCourseDescription.Visible = false; 

            // Unset counts as off here, unlike the "== false" checks around it.
            if ((this.Parameters["PrintMatrixKeysOnSeparatePage"].Value as Boolean?) != true)
                bandMatrixScaleKeys.Visible = false;
            else
            {
                // The key page is a sub-band of headerStudent and breaks to a new page before it
                // prints, so with this switch on it follows each student's cover page.
                bandMatrixScaleKeys.Visible = true;

                //get datasource
                object data_source_obj = (sender as DevExpressReportWrapper).DataSource;
                // The type is fetched here, but only the "as List<ByTermAndProgramQuery>" cast
                // below decides whether the rows are scanned.
                Type data_source_type = data_source_obj.GetType();
                // Only a List of query rows is scanned. Any other data source leaves
                // txtAllScaleKeys with its designer content.
                List<ByTermAndProgramQuery> query_data = data_source_obj as List<ByTermAndProgramQuery>;

                if (query_data != null)
                {
                    //iterate over results and take each scale key that we find (there could be multiple occurances of the same key because we've got 2 items with the same matrix)
                    StringBuilder scale_keys = new StringBuilder();
                    // Keys are gathered from every row in the data source, so each printed copy of
                    // the key page lists the scales of all students, each scale once.
                    List<Guid> used_scale_ids = new List<Guid>();
                    // Rows are scanned in list order, and the scales of each item's regular
                    // Matrices come before those of its comparison matrices. The key page
                    // therefore lists scales in the order they first appear: the first student,
                    // then the first course, and so on.
                    foreach (ByTermAndProgramQuery row in query_data)
                    {
                        // A student row with a null Items list adds no scales, and its
                        // descriptions are not cleared.
                        if (row.Items == null)
                            continue;

                        // One pass for each course item of the student. The clearing of scale
                        // descriptions at the end of this loop runs even when the item adds no new
                        // scale.
                        foreach (EndOfSemesterItem matrix_items in row.Items)
                        {
                            //bypass if this item does not have a matrix
                            if (matrix_items.Matrices == null && matrix_items.ComparisonMatrices == null)
                                continue;

                            //merge in all kinds of matrixes for this item
                            List<EvaluationMatrixJoin.Full> matrices = new List<EvaluationMatrixJoin.Full>();

                            // Regular matrices go into the merged list first, so when both kinds
                            // share a scale id, the regular matrix supplies the scale's text.
                            if (matrix_items.Matrices != null)
                            {
                                matrices.AddRange(matrix_items.Matrices);
                            }

                            if (matrix_items.ComparisonMatrices != null)
                            {
                                // Each comparison matrix adds every matrix in its Items list,
                                // usually one copy per assessment period. The same scale therefore
                                // often arrives several times, and the id check below keeps only
                                // the first copy.
                                foreach (ComparisonMatrixItem comparison_items in matrix_items.ComparisonMatrices)
                                    matrices.AddRange(comparison_items.Items);
                            }

                            //get the scale for this item
                            foreach (EvaluationMatrixJoin.Full matrix in matrices)
                            {
                                // A matrix without a scale id cannot be deduplicated and is left
                                // off the key page altogether.
                                if (matrix.EvaluationMatrixScaleID == null)
                                    continue;

                                // The first matrix seen with a scale id decides that scale's text.
                                // Later matrices sharing the id add nothing, even if their items
                                // differ.
                                if (used_scale_ids.Contains(matrix.EvaluationMatrixScaleID.Value))
                                    continue;

                                // An empty scale is not marked as used, so a later matrix with the
                                // same id that has items can still supply it.
                                if (matrix.ScaleItems == null || matrix.ScaleItems.Count == 0)
                                    continue;

                                // The title goes inside a 12 pt bold span, e.g. "Title: Effort",
                                // followed by the italic description line if there is one and then
                                // the underlined "Key" heading.
                                var scale_title = matrix.EvaluationMatrixScaleTitle;

                                var scale_description = matrix.ScaleDescription;
                                // EvaluationMatrixScaleDescription is the text printed on the key
                                // page. ScaleDescription is the field that is cleared further down
                                // so that it does not print beside each matrix.
                                var scale_description2 = matrix.EvaluationMatrixScaleDescription;

                                //iterate through keys in scale
                                StringBuilder key_text = new StringBuilder();
                                
                                // OrderBy is stable, so scale items with equal Order keep their
                                // source order.
                                foreach (EvaluationMatrixScaleItem item in matrix.ScaleItems.OrderBy(x => x.Order))
                                {
                                    // Description wins over Title when present, e.g. abbreviation
                                    // "C" with description "Consistently" gives "C:
                                    // Consistently<br/>".
                                    key_text.AppendFormat("{0}: {1}<br/>", item.Abbreviation, string.IsNullOrEmpty(item.Description) ? item.Title : item.Description);
                                }

                                // Raw newlines collapse in HTML, so they become <br /> to keep the
                                // description's line breaks.
                                if (!String.IsNullOrEmpty(scale_description2))
                                    scale_description2 = $"<span style='font-style:italic;display: inline-block;margin-bottom: 2px;'>Description: {scale_description2.Replace("\n", "<br />")}</span><br/>";

                                //add to scale keys html
                                scale_keys.AppendFormat("<span style='font-family: arial;font-size: 10pt;'><span style='font-size: 12pt;font-weight: bold;'>Title: {0}</span><br />{1}<span style='text-decoration: underline;'>Key</span><br />{2}<br/></span>",
                                    scale_title, scale_description2, key_text.ToString());

                                // The id is marked only after its HTML is appended, so scales
                                // skipped above stay eligible.
                                used_scale_ids.Add(matrix.EvaluationMatrixScaleID.Value);
                            }

                            // the scale keys are printed on their own page, so reset the descriptions to avoid duplicate output
                            if (matrix_items.ComparisonMatrices!=null)
                                foreach (ComparisonMatrixItem ci in matrix_items.ComparisonMatrices)
                                {
                                        // This runs in the report-level BeforePrint, before any
                                        // item band prints. Clearing the descriptions here is what
                                        // keeps them from printing again beside each matrix.
                                        ci.ScaleDescription =null;      
                                    // set desc to null in the same way as for matrix below
                                }

                            if (matrix_items.Matrices != null)
                                foreach (EvaluationMatrixJoin.Full  m in matrix_items.Matrices)
                                     m.ScaleDescription=null;  // !! important to reset even those unused in the scales keys pages
                        }
                    }

                    // Setting Html replaces the designer's RTF content. An empty builder leaves
                    // the key page with only its heading.
                    txtAllScaleKeys.Html = scale_keys.ToString();
                }
            }

            // Shows the program line and its "Grade:" caption on the cover together, so the
            // caption never appears alone.
            if ((this.Parameters["ShowProgramTitleOnCover"].Value as Boolean?) == true)
            {
                ProgramTitleOnCover.Visible = true;
                ProgramTitleOnCoverLabel.Visible = true;
            }

            // ProgramTitleInnerPages sits in the course header band Detail1, so when shown it
            // repeats at the top of every course.
            if((this.Parameters["ShowProgramTitleOnInnerPages"].Value as Boolean?) == true)
            {
                ProgramTitleInnerPages.Visible = true;
            }

            // Both NONE constants are "No", so this matches the "No Cover Sheet" choice. Hiding
            // headerStudent removes the cover page for every student.
            if (this.Parameters["CoverSheet"].Value as String == ShowAttendancePickList.NONE)
                this.headerStudent.Visible = false; //don't print cover sheets
            else if(this.Parameters["CoverSheet"].Value as String == CoverSheetPickList.ONLY)
            {
                //only print cover sheets
                this.Detail.Visible = false;
                // Hiding the course detail report also drops every comparison matrix and
                // narrative, leaving only the cover header and its sub-band.
                this.DetailReportForItems.Visible = false;
                this.footerStudent.Visible = false;
            }

            var cover_instructions_mode = this.Parameters["CoverSheetTextContent"].Value as String;

            // NONE, or any value not listed, leaves all four cover texts hidden as set in the
            // designer. CUSTOM is compared against its full label text, which is also its stored
            // value.
            switch(cover_instructions_mode)
            {
                case CoverSheetTextPicklist.PS:
                    this.CoverTextForDukePreSchool.Visible = true;
                    break;
                case CoverSheetTextPicklist.LS:
                    this.CoverTextForDukeLowerSchool.Visible = true;
                    break;
                case CoverSheetTextPicklist.MS:
                    this.CoverTextForDukeMiddleSchool.Visible = true;
                    break;
                // CUSTOM shows a label whose text is the CoverSheetCustomInstructions parameter.
                // The other three cases show fixed rich text stored in the report's resources.
                case CoverSheetTextPicklist.CUSTOM:
                    this.CoverTextCustomInstructions.Visible = true;
                    break;
            }

            bool? show_teacher_title = this.Parameters["ShowTeacherFullTitleLineOnInnerPages"].Value as bool?;

            // Only an explicit false hides the label; null keeps it visible. The removal is
            // guarded by Count because the label is bound through ExpressionBindings and may have
            // no DataBindings entry.
            if(show_teacher_title == false)
            {
                //hide the teacher title on inner pages
                if(this.txtTeacherTitle.DataBindings.Count > 0)
                    this.txtTeacherTitle.DataBindings.Remove(this.txtTeacherTitle.DataBindings["Text"]); //disable data binding on hidden field
                // Visible = false also removes the label's space, since the designer lets it
                // shrink.
                this.txtTeacherTitle.Visible = false;
            }

            bool? show_advisor_title = this.Parameters["ShowAdvisorFullTitleLineOnCover"].Value as bool?;

            // Hides both the value and its "Teacher(s):" caption on the cover, so no caption is
            // left without a value.
            if(show_advisor_title == false)
            {
                //hide the advisor title on the cover page
                if(this.txtAdvisorTitle.DataBindings.Count > 0)
                    this.txtAdvisorTitle.DataBindings.Remove(this.txtAdvisorTitle.DataBindings["Text"]); //disable data binding on hidden field
                // The advisor value and its caption sit side by side at the same height on the
                // cover (y = 70), which is why both are hidden.
                this.txtAdvisorTitle.Visible = false;
                this.txtAdvisorTitleLabel.Visible = false;
            }

            // The top line sits on the cover inside xrPanel6 and prints "Attendance: " followed by
            // AttendanceSummary. ShowAttendanceStyle is not consulted in this handler.
            String attendance_mode = this.Parameters["ShowAttendance"].Value as String;

            // Only BEGINNING turns on the top attendance line; every other value keeps it hidden.
            if (attendance_mode == ShowAttendancePickList.BEGINNING)
                this.txtAttendanceTop.Visible = true;

            bool? show_page_footer = this.Parameters["ShowPageFooter"].Value as bool?;

            // Hides the student name and page number on every page.
            if (show_page_footer == false)
            {
                //hide the footer
                this.PageFooter.Visible = false;
            }
        }
        #endregion


        /// <summary>
        /// Values are what the ShowAttendance parameter stores; only NONE and BEGINNING are
        /// offered. NONE equals CoverSheetPickList.NONE, which the CoverSheet check in BeforePrint
        /// relies on.
        /// </summary>
        public class ShowAttendancePickList : PickList
        {
            /// <summary>
            /// These strings are what ShowAttendance stores and what the handlers compare with ==,
            /// so changing a value breaks saved selections.
            /// </summary>
            public const string NONE = "No";
            public const string BEGINNING = "Beginning";
            public const string END = "End";

            /// <summary>
            /// The key argument is ignored; every caller gets the same two items, Hide and Show.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                    new PickListItem("Hide", NONE),
                    new PickListItem("Show", BEGINNING)
                };
            }
        }

        /// <summary>
        /// YES matches neither branch of the CoverSheet check in BeforePrint, so the cover and the
        /// course pages both print. ONLY hides Detail, the course detail report and footerStudent.
        /// </summary>
        public class CoverSheetPickList : PickList
        {
            public const string NONE = "No";
            public const string YES = "Yes";
            public const string ONLY = "Only";

            /// <summary>
            /// The key argument is ignored; the three choices are fixed.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                    new PickListItem("No Cover Sheet", NONE),
                    new PickListItem("With Cover Sheet", YES),
                    new PickListItem("Only Cover Sheet", ONLY)
                };
            }
        }

        /// <summary>
        /// The labels differ from the stored values; for example "Show School Year Only" stores
        /// "YearOnly". Saved selections therefore depend on the constants, not on the labels.
        /// </summary>
        public class AttendanceStylePickList : PickList
        {
            public const string TERM = "Term";
            public const string SUMMARY = "Summary";
            public const string YEAR = "YearOnly";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                    new PickListItem("Show Term Only", TERM),
                    new PickListItem("Show Term plus School Year Summary", SUMMARY),
                    new PickListItem("Show School Year Only", YEAR)
                };
            }
        }

        /// <summary>
        /// Each label is also the stored value, a font family name.
        /// </summary>
        public class TitleFontPickList : PickList
        {
            public const string ARIAL = "Arial";
            public const string TIMESNEWROMAN = "Times New Roman";
            public const string SAGITTAR = "Sagittar";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                    new PickListItem(ARIAL, ARIAL),
                    new PickListItem(TIMESNEWROMAN, TIMESNEWROMAN),
                    new PickListItem(SAGITTAR, SAGITTAR)
                };
            }
        }

        /// <summary>
        /// Stored values are the label strings themselves, compared verbatim in BeforePrint.
        /// Editing a label changes the stored value, and saved selections stop matching.
        /// </summary>
        public class CoverSheetTextPicklist : PickList
        {
            /// <summary>
            /// Each constant is the full label text, and the switch in BeforePrint compares against
            /// it, so rewording a label here changes what the switch matches.
            /// </summary>
            public const string PS = "Preschool Instructions";
            public const string LS = "Lower School Instructions";
            public const string MS = "Middle School Instructions";
            public const string CUSTOM = "Custom Instructions (Use 'Cover Sheet Custom Instructions' Box)";
            public const string NONE = "None";

            /// <summary>
            /// The key argument is ignored. NONE is offered last and matches no case in the
            /// BeforePrint switch.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>() { 
                    new PickListItem(PS, PS),
                    new PickListItem(LS, LS),
                    new PickListItem(MS, MS),
                    new PickListItem(CUSTOM, CUSTOM),
                    new PickListItem(NONE, NONE),
                };
            }
        }

        #region Inital values
        /// <summary>
        /// The display name for this report.
        /// </summary>
        public override string NiceReportTitle
        {
            get
            {
                return "Student Progress Report";
            }
        }

        /// <summary>
        /// Access is checked against VIEW permission on Enrollment.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                return new ViewSecurity(typeof(Enrollment), "VIEW");
            }
        }

        /// <summary>
        /// Backed by _reporttype, which starts as "END OF SEMESTER". The public setter lets the
        /// host replace it, and WriteToDisk appends "_FORCOURSE" to it when a course is chosen.
        /// </summary>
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
        /// Publishes one student's report. DataObject must be a ByTermAndProgramQuery; anything
        /// else leaves data null, and the first property read throws.
        /// </summary>
        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            //add in parameters for course if appropriate
            ByTermAndProgramQuery data = DataObject as ByTermAndProgramQuery;

            // These titles build both the document title and the file name below. They come
            // straight from the row, with no escaping.
            var termname = data.TermTitle;
            var programname = data.ProgramTitle;
            var studentname = data.StudentDisplayTitle;

            // Reads this report's own ReportFileName through "this.Parameters". The Parameters
            // dictionary passed in is consulted only for CourseID.
            var report_name = Convert.ToString(this.Parameters["ReportFileName"].Value) ?? "";

            // An empty ReportFileName falls back to a fixed prefix.
            if(String.IsNullOrEmpty(report_name))
            {
                // With this prefix, a file name reads
                // "End_of_Semester_report_for_<student>_<program>_<term>" once spaces are
                // replaced.
                report_name = "End of Semester report for";
            }

            // With the default file name, the title reads "Student Progress Report <student>,
            // <program> - <term>" and the file name
            // "Student_Progress_Report_<student>_<program>_<term>". Only spaces are replaced.
            string report_title = $"{report_name} {studentname}, {programname} - {termname}";
            string report_filename = $"{report_name}_{studentname}_{programname}_{termname}".Replace(" ", "_");

            // The row's ids are copied as strings into the parameter values stored with the
            // published document.
            var studentid = data.StudentID;
            var termid = data.TermID;
            var programid = data.ProgramID;
            var apid = data.AssessmentPeriodID;

            // These ids go to WriteReportToDocuments together with the title and file name.
            var report_parameter_values = new Dictionary<string, string> { };
            report_parameter_values["StudentID"] = studentid.ToString();
            report_parameter_values["TermID"] = termid.ToString();
            report_parameter_values["ProgramID"] = programid.ToString();
            report_parameter_values["AssessmentPeriodID"] = apid.ToString();

            // A chosen course narrows the title and adds "_FORCOURSE" to the document type.
            // DocumentMetaDataReportType is an instance field, so the suffix is appended to
            // whatever value it holds at that moment.
            var course_id_val = Parameters.GetValueOr<Guid?>("CourseID", null);

            // Without a CourseID the title, the document type and the parameter values cover the
            // whole program.
            if (course_id_val != null)
            {
                report_parameter_values["CourseID"] = course_id_val.Value.ToString();

                // Looks the course up by id to add its title; for example "... - Fall" becomes
                // "... - Fall - Algebra".
                var course = Course.App.Get(course_id_val.Value);

                report_title += " - " + course.Title;

                this.DocumentMetaDataReportType = this.DocumentMetaDataReportType + "_FORCOURSE";
            }

            // Passes the report, the "STUDENTREPORT" category, the title, the file name and the id
            // values to the helper. Its result carries WasSuccessful and the Message that may be
            // replaced below.
            var wtd_result = DevExpressReportHelper.WriteReportToDocuments(this, "STUDENTREPORT", report_title, report_filename,
                                            report_parameter_values);

            // Publishing has already succeeded at this point. The message only reports whether the
            // assessment period is set to release reports to parents; if the period is not found,
            // the helper's own message stands.
            if(wtd_result.WasSuccessful)
            {
                // Loaded by the row's AssessmentPeriodID, the same id stored in the parameter
                // values.
                var ap = AssessmentPeriod.App.Get(apid);

                if(ap != null)
                {
                    // ReleaseToParents on the period chooses which of the two messages replaces
                    // the helper's.
                    if (ap.ReleaseToParents)
                        wtd_result.Message = "Reports have been published and released to portals.";
                    else
                        wtd_result.Message = "Reports have been published BUT have not been released to portal.  To release reports to portal, set Assessment Period to Release to Parents.";
                }
            }

            return wtd_result;
        }

        /// <summary>
        /// Published copies are always in-house, which by the Inhouse help text means one copy per
        /// student regardless of households, and use the "Single" print configuration.
        /// </summary>
        public override ParameterDictionary AdjustReportParametersBeforeWriteToDisk(ParameterDictionary Parameters)
        {
            // The values are written into the dictionary passed in, which is then returned, so the
            // caller's own dictionary changes too.
            Parameters["Inhouse"] = true;
            Parameters["PrintConfig"] = "Single";

            return Parameters;
        }

        /// <summary>
        /// Each name must match a string parameter declared in Init. ReportMessageHeader feeds
        /// xrLabel16 in the course header and ReportMessageFooter feeds xrLabel1 in footerStudent,
        /// both through "[Parameters.Name]" text.
        /// </summary>
        public override List<string> TextAreas
        {
            get
            {
                return new List<string>() { 
                    "ReportMessageHeader", "ReportMessageFooter", "CoverSheetCustomInstructions"
                };
            }
        }

        /// <summary>
        /// These three must have values before the report runs.
        /// </summary>
        public override List<string> RequiredParameters
        {
            get
            {
                return new List<string>() {
                    "TermID", 
                    "AssessmentPeriodID", 
                    "ProgramID",
                };
            }
        }

        /// <summary>
        /// Maps parameter names to pick-list types. The three assessment-period parameters share
        /// one type, and DynamicPickList ties each of them to TermID.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                // A fresh dictionary is built on each read. Add throws on a duplicate key, so each
                // parameter can appear only once.
                var m = new Dictionary<string, Type>();
                m.Add("Style", typeof(EndOfSemesterStylePickList));
                m.Add("TermID", typeof(Term.TermPickList));
                m.Add("AssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList));
                m.Add("SecondAssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList));
                m.Add("SecondMatrixAssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList));
                m.Add("ProgramID", typeof(ProgramsInTermForReportsPickList));
                m.Add("EnrollmentID", typeof(EnrollmentsForTermAndProgramPickList));
                m.Add("ShowAttendance", typeof(ShowAttendancePickList));
                m.Add("CoverSheet", typeof(CoverSheetPickList));
                m.Add("CoverSheetTextContent", typeof(CoverSheetTextPicklist));
                m.Add("PrintConfig", typeof(PrintConfigPickList));
                m.Add("ShowAttendanceStyle", typeof(AttendanceStylePickList));
                m.Add("TitleFont", typeof(FontPickList));
                m.Add("CourseID", typeof(CoursesInTermPickList));
                return m;
            }
        }

        /// <summary>
        /// A single entry, keyed on ProgramID. Its settings are plain literals, including Value
        /// given as the string "null" rather than a null reference.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                // A new dictionary is returned on every read.
                return new Dictionary<string, DataAwareChangeConfiguration>()
                {
                    { 
                        "ProgramID",
                        new DataAwareChangeConfiguration()
                            {
                                Type = DataAwareChangeTypeEnum.Populate,
                                Value = "null",
                                PropertyName = "TermID"
                            }
                    }
                };
            }

        }
        
        /// <summary>
        /// Each entry lists, comma-separated, the parameters a pick list depends on; EnrollmentID
        /// depends on both program and term.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                // EnrollmentID lists two parameters in one comma-separated string, with no spaces.
                return new Dictionary<string, string>() { 
                    {"ProgramID", "TermID"}, 
                    {"EnrollmentID", "ProgramID,TermID"},
                    {"CourseID", "TermID"},
                    {"AssessmentPeriodID", "TermID"},
                    {"SecondAssessmentPeriodID", "TermID"},
                    {"SecondMatrixAssessmentPeriodID", "TermID"},
                };
            }
        }

        /// <summary>
        /// Display names for the parameter panel. Parameters without an entry here, such as TermID,
        /// keep their declared names.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // Keys must match the names declared in Init exactly, including the "Matrixes"
                // spelling of ShowComparisonMatrixes.
                return new Dictionary<string, string>() { 
                    {"CoverSheet","Show a Cover Sheet"},
                    {"CoverSheetTextContent","Select Content to Display on Cover Sheet"},
                    {"Inhouse","In-House Copy"},
                    {"EnrollmentID","Student"},
                    {"ReportFileName","Filename when saved for Parents"},
                    {"ShowAttendance", "Show Daily Attendance"},
                    {"ShowAttendanceStyle", "Daily Attendance Style"},
                    {"CoverSheetCustomInstructions", "Cover Sheet Custom Instructions (Optional, Select Custom In Previous Field Above)" },
                    {"ShowComparisonMatrixes", "Show Matrix"},
                    { "AssessmentPeriodID", "Current Assessment Period"}, { "SecondAssessmentPeriodID", "First Assessment Period for Comparison (e.g., mid-year)"}, { "SecondMatrixAssessmentPeriodID", "Second Assessment Period for Comparison (e.g., end of year)" },
                    { "ShowGrades", "Show Grade Earned (e.g., A-F, Pass/Fail, Complete/Incomplete, etc.)" }, 
                    { "ZipPDFs", "Zip up PDFs into single Zip File"},
                    {"AbbreviationForFirstAssessmentPeriod", "Abbreviation For First Assessment Period (Optional)"},
                    {"AbbreviationForSecondAssessmentPeriod", "Abbreviation For Second Assessment Period (Optional)"},
                    
                };
            }
        }

        /// <summary>
        /// Help text for each parameter. ProgramID and ShowLogo have empty strings, so they have an
        /// entry but no text.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                // The Inhouse text is built by concatenating string literals, so it is still a
                // single constant string.
                return new Dictionary<string, string>() { 
                    { "AssessmentPeriodID", "Select the current assessment period." },
                    { "SecondAssessmentPeriodID", "Pick the Assessment Period you would like to show first on the Comparison Matrix"},
                    { "SecondMatrixAssessmentPeriodID", "Pick the Assessment Period you would like to show second on the Comparison Matrix"},
                    { "BlockTitle", "The name for courses with 'Block Schedules' (e.g. 'Main Lessons')"},
                    { "ClassesTitle", "The name for courses without 'Block Schedules' (e.g. 'Track Classes')"},
                    { "CourseID", "If you would like to only print one course, use this option. Just make sure that course is actually offered to the program you selected or you will have an empty report"},
                    { "CoverSheet", "Allows you to specify whether or not to include a Cover Sheet (or use this to print ONLY Cover Sheets)"},
                    { "CoverSheetTextContent", "Allows you to specify what set of instructions to display on the cover sheet. Select the custom option if you want to enter your own custom instructions in the box below." },
                    { "CoverSheetCustomInstructions", "The instruction you provide here will only display if you select the CUSTOM option from the 'Cover Sheet Text Content' parameter above." },
                    { "EnrollmentID", "Use this option to print only the report for one student. If left blank (default) all the students in the Program will be printed"},
                    { "Inhouse", "Normally, when you run a term assessment report, students who are members of different " +
                        "households or split families—such as when the student's guardians live at separate addresses—will " +
                        "have one report printed for each household. If you check this box, then even if a student has " +
                        "guardians living at different addresses, the report will generate only a single copy of the " +
                        "student's report regardless of the number of households the student belongs to."},
                    { "ProgramID", ""},
                    { "ReportMessageHeader","The text you enter here will display at the top of the report for each student (on the first page after the cover page, just below the logo and just above the top attendance summary, if the attendance is shown) and will span the entire width of the report"},
                    { "ReportMessageFooter","The text you enter here will display at the end of the report for each student (on the last page, just after the final class and any transcript or attendance notes are listed on the report) and will span the entire width of the report"},
                    { "ShowAttendance", "This option will display daily attendance summary for each student."},
                    { "ShowLogo", ""},
                    { "ShowComparisonMatrixes", "Displays the student's matrix assessment for two assessment periods." },
                    { "ShowCourseDescription", "Displays the course description above the student narrative. If the course description is empty for any course, this field will just be ignored on the report for that course." },
                    { "ShowNarrative", "Displays the long narrative evaluation that a teacher wrote for the student for each course."},
                    { "ShowTeacherFullTitleLineOnInnerPages", "Select this to display the full name(s) of the teacher(s) for the program on the inner pages of the report."},
                    { "ShowAdvisorFullTitleLineOnCover", "Select this to display the full name(s) of the advisor(s) for the program on the cover page of the report."},
                    { "ShowAdvisorSalutation", "Would you like to show the salutation (from the People table) for the Teachers? If you select then the teacher will be displayed as 'Mr. John Smith' instead of just 'John Smith'"},
                    { "Style", "Pick the style of the report. We will be adding more styles as needed"},
                    { "TermID", "Pick the Term you would like to run this report for. This defaults to your Current Term"},
                    { "TitleFont", "What font would you like to use for the main titles in the report? Let us know if you would like us to add your font to this list"},
                    { "ShowPageFooter", "Displays the student name and page number in the footer."},
                    { "ReportFileName", "This is the title that Parents & Guardians will see when they see the report in the Portal"},
                    { "ForceMatrixToNewPageToFit", "Important! If the report is printing with odd page spacing or huge blanks, try turning this option off to resolve the issue. This option helps to prevent matrixes from getting cut off at the bottom of the page when the matrix does not completely fit on the page. Matrixes that are too long to fit on a page will be forced onto a new page. Note: if the matrix is over a page long, then there is no choice but to cut if off. A good tip to avoid this issue is to split really long matrixes into multiple matrixes instead." },
                    { "MatrixTitle", "This will display to the left of the matrix. The title must be fairly short."},
                    { "MatrixScaleLeftValue", "When thinking of the matrix for this report, think of two extremes, the low end (i.e., the left value) and the high end (i.e., the right value). In this report, a student is evaluated on a scale between the low value and the high value. A student that is underperforming will receive a mark closer to the low value of the scale while a student who is excelling will receive a mark closer to the high value of the scale. You are free to title the low value (or left value) anything you like such as 'rarely,' 'needs improvement,' etc just keep in mind the space is short so it's best to keep the title short, too. Comparatively, you are welcome to title the high value (or right value) anything you like such as 'consistently,' 'exceeds expectations', etc." },
                    { "MatrixScaleRightValue", "When thinking of the matrix for this report, think of two extremes, the low end (i.e., the left value) and the high end (i.e., the right value). In this report, a student is evaluated on a scale between the low value and the high value. A student that is underperforming will receive a mark closer to the low value of the scale while a student who is excelling will receive a mark closer to the high value of the scale. You are free to title the low value (or left value) anything you like such as 'rarely,' 'needs improvement,' etc just keep in mind the space is short so it's best to keep the title short, too. Comparatively, you are welcome to title the high value (or right value) anything you like such as 'consistently,' 'exceeds expectations', etc." },
                    { "ComparisonMatrixTitle", "This will display to the left of the comparison matrix. The title must be fairly short."},
                    { "ComparisonMatrixScaleLeftValue", "When thinking of the matrix for this report, think of two extremes, the low end (i.e., the left value) and the high end (i.e., the right value). In this report, a student is evaluated on a scale between the low value and the high value. A student that is underperforming will receive a mark closer to the low value of the scale while a student who is excelling will receive a mark closer to the high value of the scale. You are free to title the low value (or left value) anything you like such as 'rarely,' 'needs improvement,' etc just keep in mind the space is short so it's best to keep the title short, too. Comparatively, you are welcome to title the high value (or right value) anything you like such as 'consistently,' 'exceeds expectations', etc." },
                    { "ComparisonMatrixScaleRightValue", "When thinking of the matrix for this report, think of two extremes, the low end (i.e., the left value) and the high end (i.e., the right value). In this report, a student is evaluated on a scale between the low value and the high value. A student that is underperforming will receive a mark closer to the low value of the scale while a student who is excelling will receive a mark closer to the high value of the scale. You are free to title the low value (or left value) anything you like such as 'rarely,' 'needs improvement,' etc just keep in mind the space is short so it's best to keep the title short, too. Comparatively, you are welcome to title the high value (or right value) anything you like such as 'consistently,' 'exceeds expectations', etc." },
                    { "ZipPDFs","When you click 'Download as Pdf' (below), this new option will create individual PDF files (named with student name and your report title) and zip them all up and then give you a single zip file to download."},
                    { "CourseDescriptionHeader", "Leave empty to show no header for course description" }
                };
            }
        }

        /// <summary>
        /// The defaults are rebuilt on every read. ReportTitleForInnerPages takes the current
        /// four-digit year at that moment, and Style is given as the string "0".
        /// </summary>
        public override Dictionary<string, Object> InitialValues
        {
            get
            {
                // Traced through the handlers: ShowAttendance BEGINNING shows the top attendance
                // line; CoverSheet YES prints covers and course pages; CoverSheetTextContent NONE
                // leaves all four cover texts hidden; and the non-empty NarrativeHeader
                // "Mid-Year:" lets the footer show its narrative header panel.
                return new Dictionary<string, Object>() {
                    {"Style", 0.ToString()},
                    { "TermID", ClientSettings.CurrentTerm.GetOtherOrValue()},
                    { "ReportTitleForCoverPage", "Progress Report"},
                    { "ReportTitleForInnerPages", "Progress Report " + DateTime.Now.ToString("yyyy")},
                    { "ShowAttendance", ShowAttendancePickList.BEGINNING},
                    
                    { "ShowCourseDescription", true},
                    { "ShowNarrative", true},
                    { "ShowGrades", false},

                    { "NarrativeHeader", "Mid-Year:" },
                    { "ShowComparisonMatrixes", true },
                    { "PrintConfig", "Single" },
                    { "CoverSheet", CoverSheetPickList.YES},
                    { "CoverSheetTextContent", CoverSheetTextPicklist.NONE},
                    { "ShowAttendanceStyle", AttendanceStylePickList.TERM},
                    { "ShowLogo", true },
                    { "ShowTeacherFullTitleLineOnInnerPages", true},
                    { "ShowTeacherSalutation", false},
                    { "ShowAdvisorFullTitleLineOnCover", false},
                    { "ShowAdvisorSalutation", false},
                    { "Inhouse", false},
                    { "TitleFont", "Arial" },
                    { "ReportFileName", "Student Progress Report"},
                    { "TranscriptFullStartProgramID", ClientSettings.QuickTranscriptStartProgram.GetValue() },
                    { "TranscriptFullEndProgramID", ClientSettings.QuickTranscriptEndProgram.GetValue() },
                    { "ForceMatrixToNewPageToFit", true },
                    { "MatrixTitleFontSize", "10" },
                    { "MatrixAbbreviationTitleFontSize", "9" },
                    { "ShowMatrixTitle", false }, //hide it by default because the "Rarely/Often" bit is so long that it wastes less column width space to not show the title
                    { "ShowProgramTitleOnInnerPages", false },
                    { "ShowProgramTitleOnCover", true },
                    { "ItalicizeCourseDescription", true },
                    { "AbbreviationForFirstAssessmentPeriod", "" },
                    { "AbbreviationForSecondAssessmentPeriod", "" }
                };
                
            }
        }

        #endregion


        private void xrLabel17_BeforePrint(object sender, PrintEventArgs e)
        {
            // The sender must be an XRLabel. The label then shows the title saved by
            // Detail_BeforePrint, or an empty string before any row.
            XRLabel theLabel = sender as XRLabel;
            theLabel.Text = actual_student_title;
        }

        private void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            DetailBand band = sender as DetailBand;
            // GetCurrentRow returns the student row about to print. A row of any other type makes
            // data null, and the next line throws.
            ByTermAndProgramQuery data = (band.Report.GetCurrentRow() as ByTermAndProgramQuery);
            actual_student_title = data.StudentDisplayTitle;
        }
        /// <summary>
        /// Runs once for each comparison matrix of a course, because DetailReport binds
        /// Items.ComparisonMatrices. It rebuilds tableComparisonMatrix from scratch. Each rubric
        /// item gets a title row, then a row for the first comparison period and a row for the
        /// second, with the description cell spanning both period rows.
        /// </summary>
        private void Detail2_BeforePrint_1(object sender, PrintEventArgs e)
        {
            // The sender is Detail2, whose Report is the nested DetailReport. Its current row is
            // therefore the comparison matrix being printed, not the student or the course.
            DetailBand band = sender as DetailBand;

            var row = (band.Report.GetCurrentRow());

            // A null row cancels printing of this band instance altogether.
            if (row == null)
            {
                e.Cancel = true;
                return;
            }

            // Found by name inside the band each time. It is the designer's table, whose three
            // placeholder cells are dropped when the rows are cleared.
            XRTable table = band.FindControl("tableComparisonMatrix", true) as XRTable;

            // The same XRTable instance is reused for every matrix row. Without this, the
            // designer's placeholder row and every matrix built before would pile up in this one.
            table.Rows.Clear(); //IMPORTANT

            // Visibility is set again for each row, so every matrix starts visible.
            band.Visible = true;

            Bitmap image = null;

            var http_ctx = System.Web.HttpContext.Current;

            if (http_ctx != null)
            {
                String checkmark_image_path = http_ctx.Server.MapPath(
                    "~/client-assets/images/reports/checkmark.png");

                if (System.IO.File.Exists(checkmark_image_path))
                {
                    image = new Bitmap(checkmark_image_path);
                }
            }

            //stylize
            table.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            // The table's bottom border and width are reset each time, because the designer gave
            // the table a top border.
            table.BorderWidth = 1f;

            ComparisonMatrixItem itemsContainer = row as ComparisonMatrixItem;

            // With no container or no periods, the band prints the now-empty table, because its
            // rows were already cleared above.
            if (itemsContainer == null)
                return;

            // The periods this matrix carries. The chosen comparison periods are looked up in this
            // list below.
            List<AssessmentPeriod.Full> assessments = itemsContainer.AssessmentPeriods;

            if (assessments == null || assessments.Count == 0)
                return;

            // The first column holds item titles and descriptions and gets 40% of the table width.
            float first_col_width = table.WidthF * .4f;

            var evaz_padding = new DevExpress.XtraPrinting.PaddingInfo()
            {
                Left = 3,
                Top = 3,
                Bottom = 3,
                Right = 3
            };

            var cell_padding = new DevExpress.XtraPrinting.PaddingInfo()
            {
                Left = 3,
                Top = 3,
                Bottom = 3,
                Right = 3
            };

            // Indents the bulleted description cell 25 from its left edge.
            var matrix_title_padding = new DevExpress.XtraPrinting.PaddingInfo()
            {
                Left = 25,
                Top = 3,
                Right = 3,
                Bottom = 3
            };

            var note_padding = new DevExpress.XtraPrinting.PaddingInfo()
            {
                Left = 40,
                Top = 3,
                Right = 3,
                Bottom = 3
            };

            // Indents item and group titles by 10, so they sit in from the matrix title in the
            // header row.
            var eval_item_padding = new DevExpress.XtraPrinting.PaddingInfo()
            {
                Left = 10,
                Top = 3,
                Right = 3,
                Bottom = 3
            };

            //get all the unique evaluation scale items for the first assessment
            var all_eval_items = new List<EvaluationMatrixItem.Full>();

            // Gathers the evaluation items of every period into one list; later lookups pick a
            // period's rows by AssessmentPeriodID.
            foreach (var item in itemsContainer.Items)
                all_eval_items.AddRange(item.EvaluationMatrixItems);


            //get scale items from one of the eval items
            var all_scale_items = itemsContainer.Items.First().ScaleItems.OrderBy(x => x.Order);

            // Worked example: with the table about 750 wide, the first column is about 300; four
            // scale items give (750 - 300 - 40) / (4 + 2) ≈ 68.3 per level column.
            float level_width = (table.WidthF - first_col_width - 40f /*room for note*/) /
                                                            (Convert.ToSingle(all_scale_items.Count()) + 2); //2 = comment and icon extra

            // Starts from the table's designer font, Arial 10. The bold copy is used for the
            // header title cell and for group title rows.
            var scale_item_font = table.Font;
            var nonsubject_item_font = new Font(scale_item_font, FontStyle.Bold);

            //scale titles row
            XRTableRow textTitles = new XRTableRow();

            // ShowMatrixTitle is compared with true, so an unset value also leaves the cell blank;
            // InitialValues defaults it to false.
            var matrix_title_cell = new XRTableCell()
            {
                Text = (this.Parameters["ShowMatrixTitle"].Value as Boolean?) == true ? itemsContainer.DisplayTitle : "",
                WidthF = first_col_width,
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft,
                Padding = cell_padding,
                Font = nonsubject_item_font
            };

            // The title cell keeps the table font's size unless MatrixTitleFontSize is set; for
            // example "10" gives a 10 pt bold title.
            float matrix_font_size = matrix_title_cell.Font.Size;

            // float.Parse follows the current culture. A value such as "10" gives a 10 pt title;
            // non-numeric text throws FormatException.
            if (!String.IsNullOrEmpty(Parameters["MatrixTitleFontSize"].Value as String))
                matrix_font_size = float.Parse(Parameters["MatrixTitleFontSize"].Value as String);

            //make the font larger so it's easier to see x's
            matrix_title_cell.Font = new Font(matrix_title_cell.Font.Name, matrix_font_size, FontStyle.Bold);

            // The header row's first cell is the matrix title, 40% of the width, e.g. about 300 of
            // 750.
            textTitles.Cells.Add(matrix_title_cell);

            // This cell only carries the header font. A fresh cell's default size applies unless
            // MatrixAbbreviationTitleFontSize overrides it, e.g. "9" gives 9 pt bold.
            var abbreviation_title = new XRTableCell();

            //make the font larger so it's easier to see x's
            abbreviation_title.Font = new Font(matrix_title_cell.Font.Name,
                abbreviation_title.Font.Size, FontStyle.Bold);

            if (!String.IsNullOrEmpty(Parameters["MatrixAbbreviationTitleFontSize"].Value as String))
                abbreviation_title.Font = new Font(matrix_title_cell.Font.Name,
                    float.Parse(Parameters["MatrixAbbreviationTitleFontSize"].Value as String), FontStyle.Bold);

            // A blank header over the column that later holds the period labels. It uses
            // level_width like each level column.
            textTitles.Cells.Add(new XRTableCell()
            {
                Text = "",
                Padding = evaz_padding,
                Font = abbreviation_title.Font,
                WidthF = level_width
            });


            // One header cell per scale level in Order. The label is the first non-null of
            // Abbreviation, DisplayTitle and Title, so a null Abbreviation with DisplayTitle
            // "Often" gives "Often". An empty, non-null Abbreviation is kept as it is.
            foreach (var scale_item in all_scale_items)
            {
                //create a cell to house the title of this part of the rubric
                abbreviation_title = new XRTableCell()
                {
                    Text = scale_item.Abbreviation ?? scale_item.DisplayTitle ?? scale_item.Title,
                    TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                    Padding = evaz_padding,
                    Font = abbreviation_title.Font,
                    WidthF = level_width
                };

                textTitles.Cells.Add(abbreviation_title);
            }

            // The fixed 40-wide Note column, whose width was subtracted when level_width was
            // computed.
            textTitles.Cells.Add(new XRTableCell()
            {
                Text = "Note",
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                Padding = evaz_padding,
                Font = abbreviation_title.Font,
                WidthF = 40f
            });

            // The header row is added first, so it stays above every item block built below.
            table.Rows.Add(textTitles);

            //do the assessments

            var first_ap_param = band.RootReport.Parameters["SecondAssessmentPeriodID"].Value as String;
            // An unset parameter gives null, which matches no period and leads to the exception
            // below. A non-empty string that is not a GUID makes the Guid constructor throw.
            Guid? first_ap_id = !String.IsNullOrEmpty(first_ap_param) ? new Guid(first_ap_param) : (Guid?)null;

            // The query is deferred: Count() and First() below each run it again over
            // AssessmentPeriods.
            var first = (from x in itemsContainer.AssessmentPeriods where x.AssessmentPeriodID == first_ap_id select x);

            // Throwing here aborts the whole report, not just this course, so every matrix must
            // carry the first chosen comparison period.
            if (first == null || first.Count() == 0)
                throw new Exception("One or more Course does not have enough assessment periods to match the chosen assessment periods for comparison");

            // Safe to take the first match after the check above; a duplicate period id uses the
            // first copy.
            AssessmentPeriod.Full first_ap = first.First();

            // Parsed like the first id: empty or unset gives null, and text that is not a GUID
            // throws.
            var second_ap_param = band.RootReport.Parameters["SecondMatrixAssessmentPeriodID"].Value as String;
            Guid? second_ap_id = !String.IsNullOrEmpty(second_ap_param) ? new Guid(second_ap_param) : (Guid?)null;

            // Another deferred query, evaluated by Count() and First() just below.
            var second = (from x in itemsContainer.AssessmentPeriods where x.AssessmentPeriodID == second_ap_id select x);

            AssessmentPeriod.Full second_ap = null;

            // The second period is optional. When it is missing, its rows still print, with an
            // empty label cell, no X marks and no note.
            if (second != null && second.Count() != 0)
                second_ap = second.First();

            //gather main rubric rows (no sub items) to render
            var eval_ids = (from x in all_eval_items select x.EvaluationMatrixItemID).Distinct().ToList();

            // Each distinct EvaluationMatrixItemID becomes one block: an optional group title row,
            // then three rows for each item rendered under it.
            foreach (var parent_eval_id in eval_ids)
            {
                //get actual eval items (including sub items as the actual rows to render)
                var main_eval_items = new List<EvaluationMatrixItem.Full>();

                //work for the first assessment
                var has_sub_items = true;

                // This item's copy for the first comparison period. It decides whether the item is
                // a parent with sub items or a primary item.
                var actual_eval_item = (from x in all_eval_items where x.EvaluationMatrixItemID == parent_eval_id && x.AssessmentPeriodID == first_ap_id select x).FirstOrDefault();

                // An item with no entry for the first comparison period has no rows to render.
                if (actual_eval_item == null)
                    continue;

                // A parent is not printed as a row of its own; its sub items become the rows, and
                // the parent's title goes in the group row.
                if (actual_eval_item.SubItems.Count > 0)
                {
                    // The same filter as above, projected to SubItems; the line below takes only
                    // the first result.
                    var sub_items = from x in all_eval_items where x.EvaluationMatrixItemID == parent_eval_id && x.AssessmentPeriodID == first_ap_id select x.SubItems;

                    // Only the sub items of the first match are used, so a parent id is expected
                    // once per period.
                    main_eval_items.AddRange(sub_items.First()); //there can be only one!
                }
                else
                {
                    //this is not a parent item but rather it is a primary item
                    main_eval_items.Add(actual_eval_item);
                    // A primary copy (one with no sub items) in either period is enough to drop
                    // the group title row for this item.
                    has_sub_items = false;
                }

                //work the second assessment
                var actual_eval_item2 = (from x in all_eval_items where x.EvaluationMatrixItemID == parent_eval_id && x.AssessmentPeriodID == second_ap_id select x).FirstOrDefault();

                // With no copy for the second period, nothing is added, and has_sub_items keeps
                // the value set by the first period.
                if (actual_eval_item2 != null)
                {
                    if (actual_eval_item2.SubItems.Count > 0)
                    {
                        var sub_items2 = from x in all_eval_items where x.EvaluationMatrixItemID == parent_eval_id && x.AssessmentPeriodID == second_ap_id select x.SubItems;

                        main_eval_items.AddRange(sub_items2.First()); //there can be only one!
                    }
                    else
                    {
                        //this is not a parent item but rather it is a primary item
                        main_eval_items.Add(actual_eval_item2);
                        has_sub_items = false;
                    }
                }

                //only parent items get a group title row
                if (has_sub_items)
                {
                    // The group row's title comes from whichever period's copy of the parent
                    // appears first in the combined list.
                    var the_parent_item = (from x in all_eval_items where x.EvaluationMatrixItemID == parent_eval_id select x).First();


                    //create a row for the group title
                    XRTableRow rowGroup = new XRTableRow();
                    // The group row has a bottom border, a bold title in the first column, and
                    // blank cells laid out like the data rows.
                    rowGroup.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                    // The group title cell uses the same width and indent as item titles, but in
                    // the bold font.
                    rowGroup.Cells.Add(new XRTableCell()
                    {
                        Text = the_parent_item.Title,
                        WidthF = first_col_width,
                        Padding = eval_item_padding,
                        Font = nonsubject_item_font
                    });

                    //empty cell
                    rowGroup.Cells.Add(new XRTableCell()
                    {
                        Text = "",
                        WidthF = level_width
                    });

                    //empty cell
                    foreach (var cell in the_parent_item.ScaleItems)
                        rowGroup.Cells.Add(new XRTableCell()
                        {
                            Text = "",
                            WidthF = level_width
                        });

                    // The trailing blank cell lines up with the Note column.
                    rowGroup.Cells.Add(new XRTableCell()
                    {
                        Text = "",
                        WidthF = 40f
                    });

                    // Added before the item rows, so the group title prints directly above its sub
                    // items.
                    table.Rows.Add(rowGroup);
                }

                //for each sub item in this eval
                foreach (var group in from x in main_eval_items orderby x.Order group x by x.EvaluationMatrixItemID)
                {
                    // Every row needs an entry for the first period; First() throws if the item
                    // exists only for the second.
                    var item = (from x in @group where x.AssessmentPeriodID == first_ap.AssessmentPeriodID select x).First();
                    // When a second period was found, every item must also have an entry for it,
                    // or First() throws.
                    var item2 = (second_ap != null) ? (from x in @group where x.AssessmentPeriodID == second_ap.AssessmentPeriodID select x).First() :
                        null;

                    // The first of three rows for one rubric item, a title line. Sorting by Order
                    // before grouping by id yields one group per row, in order of that row's first
                    // entry; each group holds the row's copies for both periods.
                    XRTableRow rowBlank1 = new XRTableRow();

                    // The item's title comes from the first-period copy and sits in the 40% column
                    // with no border.
                    rowBlank1.Cells.Add(new XRTableCell()
                    {
                        Text = item.Title,
                        WidthF = first_col_width,
                        Padding = eval_item_padding,
                        Borders = DevExpress.XtraPrinting.BorderSide.None
                    });

                    rowBlank1.Cells.Add(new XRTableCell()
                    {
                        Text = "",
                        Borders = DevExpress.XtraPrinting.BorderSide.None,
                        WidthF = level_width
                    });

                    // Blank cells follow this item's own ScaleItems, while the header and answer
                    // rows use all_scale_items from the first matrix item. The counts must match
                    // for the columns to line up.
                    foreach (var scale in item.ScaleItems)
                    {
                        rowBlank1.Cells.Add(new XRTableCell()
                        {
                            Text = "",
                            Borders = DevExpress.XtraPrinting.BorderSide.None,
                            WidthF = level_width
                        });
                    }

                    // The last blank cell sits under the Note column.
                    rowBlank1.Cells.Add(new XRTableCell()
                         {
                             Text = "", 
                             Borders = DevExpress.XtraPrinting.BorderSide.None,
                             WidthF = 40f
                         });

                    // The top border separates this rubric item from the one before it.
                    rowBlank1.Borders = DevExpress.XtraPrinting.BorderSide.Top;

                    // The title row prints with only its top border.
                    table.Rows.Add(rowBlank1);

                    //create first assessment row
                    XRTableRow rowFirst = new XRTableRow();
                    // The row gets a bottom border, though each cell below sets Borders to None.
                    rowFirst.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                    rowFirst.BorderWidth = 1f;

                    // Each line of the description becomes a bullet, e.g. "Listens\nShares" prints
                    // as "• Listens" and "• Shares" on separate lines.
                    string item_description = String.IsNullOrEmpty(item.Description) ? "" :
                        String.Join(Environment.NewLine, item.Description.Split(new string[] { "\n" }, StringSplitOptions.None).Select(x => "• " + x));

                    // RowSpan 2 stretches the description down through the next row, whose first
                    // cell is left blank to make room for it.
                    rowFirst.Cells.Add(new XRTableCell()
                    {
                        Multiline = true,
                        WidthF = first_col_width,
                        RowSpan = 2,
                        Text = item_description,
                        Padding = matrix_title_padding
                    });

                    // An empty abbreviation falls back to the period's type title, so "" prints
                    // AssessmentPeriodTypeTitle and "MY" prints "MY".
                    var first_abbreviation = this.Parameters["AbbreviationForFirstAssessmentPeriod"].Value as String;

                    rowFirst.Cells.Add(new XRTableCell()
                    {
                        Text = !String.IsNullOrEmpty(first_abbreviation) ? first_abbreviation : first_ap.AssessmentPeriodTypeTitle,
                        TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter,
                        Borders = DevExpress.XtraPrinting.BorderSide.None,
                        WidthF = level_width
                    });

                    // An X marks the level whose id equals the first-period answer. With no
                    // matching answer, every cell in the row stays blank.
                    foreach (var scale in all_scale_items)
                    {
                        //create X if this the selected item
                        rowFirst.Cells.Add(new XRTableCell()
                        {
                            Text = (item.AnswerEvaluationMatrixItemScaleID == scale.EvaluationMatrixScaleItemID) ? "X" : "",
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter,
                            Borders = DevExpress.XtraPrinting.BorderSide.None,
                            WidthF = level_width
                        });
                    }

                    // The Note column shows the first-period answer's AnswerDescription.
                    rowFirst.Cells.Add(new XRTableCell()
                    {
                        Text = item.AnswerDescription,
                        TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter,
                        Borders = DevExpress.XtraPrinting.BorderSide.None,
                        WidthF = 40f
                    });

                    // The first answer row prints between the title row and the second answer row.
                    table.Rows.Add(rowFirst);

                    //create second assessment row
                    XRTableRow rowBlank2 = new XRTableRow();
                    // The placeholder under the spanning description cell; null Text leaves it
                    // empty.
                    rowBlank2.Cells.Add(new XRTableCell()
                    {
                        Text = null, 
                        WidthF = first_col_width,
                        Borders = DevExpress.XtraPrinting.BorderSide.None
                    });

                    // The label reads from AbbreviationForSecondAssessmentPeriod, falling back to
                    // the second period's type title as for the first row.
                    if (second_ap != null)
                    {
                        // The label falls back to the second period's type title when this is
                        // empty.
                        var second_abbreviation = this.Parameters["AbbreviationForSecondAssessmentPeriod"].Value as String;

                        rowBlank2.Cells.Add(new XRTableCell()
                        {
                            Text = !String.IsNullOrEmpty(second_abbreviation) ? second_abbreviation : second_ap.AssessmentPeriodTypeTitle,
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                            WidthF = level_width
                        });
                    }
                    else
                    {
                        //add empty cell
                        rowBlank2.Cells.Add(new XRTableCell()
                        {
                            Text = "",
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                            WidthF = level_width
                        });
                    }

                    foreach (var scale in all_scale_items)
                    {
                        // Stays empty unless item2's answer matches this level.
                        string xed = "";

                        // With no second-period entry, the row keeps its empty cells and bottom
                        // border, so the item block still closes.
                        if (item2 != null)
                        {
                            xed = (item2.AnswerEvaluationMatrixItemScaleID == scale.EvaluationMatrixScaleItemID) ? "X" : "";
                        }


                        //create X if this the selected item
                        rowBlank2.Cells.Add(new XRTableCell()
                        {
                            Text = xed,
                            WidthF = level_width,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter
                        });
                    }

                    if (item2 != null)
                    {
                        rowBlank2.Cells.Add(new XRTableCell()
                        {
                            Text = item2.AnswerDescription,
                            WidthF = 40f,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter
                        });
                    }
                    else
                    {
                        // An empty Note cell with a bottom border, so the row's line stays
                        // unbroken.
                        rowBlank2.Cells.Add(new XRTableCell()
                        {
                            Text = "",
                            WidthF = 40f,
                            Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter
                        });
                    }

                    // The bottom borders on this row close the item block before the next title
                    // row.
                    table.Rows.Add(rowBlank2);
                }
            }
        }

        #region Footer processing

        /// <summary>
        /// Runs after each course's comparison matrices, since it is the footer of DetailReport. It
        /// edits the current EndOfSemesterItem in place, wrapping its HTML fields before the
        /// rich-text controls bind them on their own BeforePrint.
        /// </summary>
        private void ReportFooter_BeforePrint_1(object sender, PrintEventArgs e)
        {
            // The sender is ReportFooter. The narrative header panel is found inside it by name
            // below.
            ReportFooterBand band = sender as ReportFooterBand;

            // The current course is read from the outer DetailReportForItems, because this footer
            // sits in the nested DetailReport, whose own current row is a comparison matrix.
            var data = (((DetailReportBand)this.DetailReportForItems).GetCurrentRow());

            // "as" works only on reference types, so item_data is the row object itself. The edits
            // below change the values the rich-text controls bind when they print. A row of any
            // other type leaves it null, and the property reads throw.
            EndOfSemesterItem item_data = data as EndOfSemesterItem;

            // Convert.ToBoolean(null) returns false, so unset switches count as off.
            bool showGrades = Convert.ToBoolean(Parameters["ShowGrades"].Value);
            // ShowNarrative only feeds the header decision below. Whether the narrative text
            // prints is decided by the comparison period parameters further down.
            bool showNarrative = Convert.ToBoolean(Parameters["ShowNarrative"].Value);
            bool showCourseDescription = Convert.ToBoolean(Parameters["ShowCourseDescription"].Value);


            if(!showGrades)
            {
                // Both assessment labels are hidden together; there is no per-period choice.
                txtFirstAssessment.Visible = false;
                txtSecondAssessment.Visible = false;
            }

            // The narrative header panel is shown only when NarrativeHeader has text and at least
            // one section is turned on.
            bool showNarrativeHeader = !String.IsNullOrEmpty(Convert.ToString(Parameters["NarrativeHeader"].Value));

            //hide whole section if nothing to show
            if ((showNarrative || showGrades || showCourseDescription)
                && showNarrativeHeader == true)
            {
                // Found by name. The designer keeps it hidden, so it shows only when this branch
                // sets it visible.
                XRPanel pnlNarrativeHeader = band.FindControl("panelNarrativeHeader", true) as XRPanel;

                // Shown first and then possibly hidden again, so the empty case must be tested
                // after this line.
                pnlNarrativeHeader.Visible = true;

                // The header is hidden again when the narrative is on but empty and the course
                // description is also on and empty; any other mix keeps it.
                if (showNarrative //there is a narrative to show
                    && String.IsNullOrEmpty(item_data.NarrativeText) &&
                        (showCourseDescription && String.IsNullOrEmpty(item_data.CourseDescription)))
                    pnlNarrativeHeader.Visible = false;
              
            }

            // An unset ItalicizeCourseDescription counts as true. With italics, "Intro" becomes
            // <font size="2" face="arial"><em>Intro</em></font>. Empty descriptions are wrapped
            // too.
            if (this.Parameters["ItalicizeCourseDescription"].Value as bool? ?? true)
                item_data.CourseDescription = "<em>" + item_data.CourseDescription + "</em>";

            // The font tag wraps whatever the row holds at this point, so each call adds another
            // layer around the text.
            item_data.CourseDescription = "<font size=\"2\" face=\"arial\">" + item_data.CourseDescription + "</font>";

            // Only the label's visibility changes here; its text is bound from this same parameter
            // in the designer.
            var course_description_title = this.Parameters["CourseDescriptionHeader"].Value as String;

            // An empty CourseDescriptionHeader hides only the header label; the description itself
            // still prints.
            if(String.IsNullOrEmpty(course_description_title))
                txtCourseDescriptionHeader.Visible = false;
            else
                txtCourseDescriptionHeader.Visible = true;

            //only show the narrative when both comparison assessment periods are chosen
            var compare_mark_id = this.Parameters["SecondAssessmentPeriodID"].Value as String;
            // Both comparison periods must be chosen. If either is empty, the narrative is
            // replaced with an empty string.
            var compare_matrix_id = this.Parameters["SecondMatrixAssessmentPeriodID"].Value as String;
            // The narrative gets the same font wrapper as the course description; otherwise it is
            // emptied, so xrRichText1 prints nothing.
            if (!String.IsNullOrEmpty(compare_mark_id) && !String.IsNullOrEmpty(compare_matrix_id))
                item_data.NarrativeText = "<font size=\"2\" face=\"arial\">" + item_data.NarrativeText + "</font>";
            else
                item_data.NarrativeText = "";

            // The second narrative feeds rtStudentNarrativeUpper and is wrapped whatever periods
            // are chosen.
            item_data.SecondNarrativeText = "<font size=\"2\" face=\"arial\">" + item_data.SecondNarrativeText + "</font>";
        }

        #endregion

        #region Designer

        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle CenteredVeryLargeTitle;
        private DevExpress.XtraReports.UI.XRControlStyle FootnoteText;
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitles;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTitleB;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle OddRow;
        private DevExpress.XtraReports.UI.XRControlStyle GreyBackground;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitle;
        /// <summary>
        /// Typed to ByTermAndProgramQuery for design time. The two detail reports bind their
        /// DataMember paths, "Items" and "Items.ComparisonMatrices", through it.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderGrey;
        private DevExpress.XtraReports.UI.XRControlStyle TitleVeryLarge;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSchoolTitle;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTitleA;
        /// <summary>
        /// The cover page band: logo, student, grade and teacher lines, the top attendance line,
        /// the four cover texts and the cover title.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand headerStudent;
        /// <summary>
        /// The key page, holding a "Matrix Scale Keys" heading and txtAllScaleKeys. BeforePrint
        /// hides it unless PrintMatrixKeysOnSeparatePage is true.
        /// </summary>
        private DevExpress.XtraReports.UI.SubBand bandMatrixScaleKeys;
        /// <summary>
        /// Starts with RTF from resources. BeforePrint replaces it with HTML when it scans the
        /// rows.
        /// </summary>
        private DevExpress.XtraReports.UI.XRRichText txtAllScaleKeys;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRControlStyle MiniText;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRPanel pnlStudentNarrative;
        private DevExpress.XtraReports.UI.XRPanel xrPanel10;
        private DevExpress.XtraReports.UI.XRPanel panelNarrativeHeader;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRControlStyle TitleLarge;
        private DevExpress.XtraReports.UI.XRLabel txtAttendanceBottom;
        private DevExpress.XtraReports.UI.XRControlStyle GroupText;
        /// <summary>
        /// The page footer's student name, bound to StudentDisplayTitle.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRPanel xrPanel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader1;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3Bold;
        private DevExpress.XtraReports.UI.XRPanel xrPanel9;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3;
        /// <summary>
        /// One pass per course in the row's Items, sorted by Detail1's sort fields,
        /// DepartmentSubOrder and then CourseTitle.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportForItems;
        /// <summary>
        /// The course header: logo, inner title, student and program lines, header message, course
        /// title and teacher line.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLabel txtCourseTitle;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderBlack;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4Bold;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptMainHeaders;
        /// <summary>
        /// Holds the transcript summary, the attendance notes and the footer message. It starts
        /// hidden, and BeforePrint only ever hides it.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupFooterBand footerStudent;
        private DevExpress.XtraReports.UI.XRControlStyle TopMarginStyle;
        private DevExpress.XtraReports.UI.XRControlStyle TitleMedium;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader2;
        private DevExpress.XtraReports.UI.XRControlStyle ProgramTitle;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBigger;
        /// <summary>
        /// The student name and the per-student page count, hidden when ShowPageFooter is false.
        /// </summary>
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader1BoldItalic;
        private DevExpress.XtraReports.UI.XRPictureBox picLogoOnCover;
        private DevExpress.XtraReports.UI.XRLabel txtAdvisorTitleLabel;
        private DevExpress.XtraReports.UI.XRLabel ProgramTitleOnCoverLabel;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.XRPanel xrPanel6;
        /// <summary>
        /// Bound to AttendanceSummary with the format "Attendance: {0}". It is hidden unless
        /// ShowAttendance is BEGINNING.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtAttendanceTop;
        private DevExpress.XtraReports.UI.XRLabel ProgramTitleOnCover;
        private DevExpress.XtraReports.UI.XRLabel txtAdvisorTitle;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel txtTeacherTitle;
        /// <summary>
        /// One of the three fixed cover texts, each holding RTF from resources and shown by the
        /// CoverSheetTextContent switch.
        /// </summary>
        private DevExpress.XtraReports.UI.XRRichText CoverTextForDukePreSchool;
        private DevExpress.XtraReports.UI.XRLabel CoverTextCustomInstructions;
        private DevExpress.XtraReports.UI.XRRichText CoverTextForDukeMiddleSchool;
        /// <summary>
        /// Nested in DetailReportForItems: one Detail2 per comparison matrix, then ReportFooter
        /// once per course. A page break follows each entry except the last.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        /// <summary>
        /// Rebuilt for each matrix by Detail2_BeforePrint_1. Its designer row of three cells is
        /// only a placeholder.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tableComparisonMatrix;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        /// <summary>
        /// Printed for each course after its matrices: the description panel, narrative header,
        /// assessment labels and both narratives.
        /// </summary>
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRRichText CoverTextForDukeLowerSchool;
        private DevExpress.XtraReports.UI.XRPictureBox picLogo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel txtStudentTitle;
        private DevExpress.XtraReports.UI.XRPanel xrPanel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel ProgramTitleInnerPages;
        private DevExpress.XtraReports.UI.XRPanel pnlCourseDescription;
        /// <summary>
        /// Binds Items.CourseDescription as HTML after the footer handler has wrapped it.
        /// </summary>
        private DevExpress.XtraReports.UI.XRRichText rtCourseDescription;
        private DevExpress.XtraReports.UI.XRLabel txtCourseDescriptionHeader;
        /// <summary>
        /// Binds Items.SecondNarrativeText as HTML, which the footer handler always wraps in a font
        /// tag.
        /// </summary>
        private DevExpress.XtraReports.UI.XRRichText rtStudentNarrativeUpper;
        private DevExpress.XtraReports.UI.XRPanel xrPanel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRPanel xrPanel3;
        /// <summary>
        /// Binds Items.NarrativeText as HTML, which the footer handler either wraps or empties.
        /// </summary>
        private DevExpress.XtraReports.UI.XRRichText xrRichText1;
        /// <summary>
        /// Bound to Items.AssessmentTitle. It is hidden with txtFirstAssessment when ShowGrades is
        /// off.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtSecondAssessment;
        private DevExpress.XtraReports.UI.XRPanel xrPanel7;
        /// <summary>
        /// Bound to Items.SecondNarrativeAssessmentTitle with the format "Assessment: {0}".
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtFirstAssessment;

        /// <summary>
        /// The designer container that owns objectDataSource1, and is disposed with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container only on explicit disposal, not when called from a finalizer, and
        /// always calls the base afterwards.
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
        /// Designer layout. headerStudent groups rows by OrderingNumber and breaks the page after
        /// each cover. The key page is its sub-band and starts on a new page. Page numbers run per
        /// headerStudent group, so each student's count restarts. DetailReport breaks the page
        /// after each matrix except the last.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EndOfSemesterStudentProgressReport));
            this.GroupHeader3BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.CenteredVeryLargeTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.FootnoteText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ReportTitles = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleB = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.GroupTextBold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.OddRow = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GreyBackground = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.ReportTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.TranscriptSummaryHeaderGrey = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleVeryLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSchoolTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleA = new DevExpress.XtraReports.UI.XRControlStyle();
            this.headerStudent = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.CoverTextCustomInstructions = new DevExpress.XtraReports.UI.XRLabel();
            this.CoverTextForDukeMiddleSchool = new DevExpress.XtraReports.UI.XRRichText();
            this.CoverTextForDukeLowerSchool = new DevExpress.XtraReports.UI.XRRichText();
            this.CoverTextForDukePreSchool = new DevExpress.XtraReports.UI.XRRichText();
            this.txtAdvisorTitleLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.ProgramTitleOnCoverLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtAttendanceTop = new DevExpress.XtraReports.UI.XRLabel();
            this.ProgramTitleOnCover = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAdvisorTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.picLogoOnCover = new DevExpress.XtraReports.UI.XRPictureBox();
            this.bandMatrixScaleKeys = new DevExpress.XtraReports.UI.SubBand();
            this.txtAllScaleKeys = new DevExpress.XtraReports.UI.XRRichText();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.MiniText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlStudentNarrative = new DevExpress.XtraReports.UI.XRPanel();
            this.rtStudentNarrativeUpper = new DevExpress.XtraReports.UI.XRRichText();
            this.xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            this.panelNarrativeHeader = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.TitleLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.txtAttendanceBottom = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.GroupHeader3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailReportForItems = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.picLogo1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.ProgramTitleInnerPages = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTeacherTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtCourseTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.tableComparisonMatrix = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtFirstAssessment = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrRichText1 = new DevExpress.XtraReports.UI.XRRichText();
            this.txtSecondAssessment = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlCourseDescription = new DevExpress.XtraReports.UI.XRPanel();
            this.rtCourseDescription = new DevExpress.XtraReports.UI.XRRichText();
            this.txtCourseDescriptionHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.TranscriptSummaryHeaderBlack = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptMainHeaders = new DevExpress.XtraReports.UI.XRControlStyle();
            this.footerStudent = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.TopMarginStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleMedium = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ProgramTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBigger = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.GroupTextBoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoverTextForDukeMiddleSchool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoverTextForDukeLowerSchool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoverTextForDukePreSchool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAllScaleKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentNarrativeUpper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableComparisonMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtCourseDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // GroupHeader3BoldItalic
            // 
            this.GroupHeader3BoldItalic.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3BoldItalic.Name = "GroupHeader3BoldItalic";
            this.GroupHeader3BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // CenteredVeryLargeTitle
            // 
            this.CenteredVeryLargeTitle.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CenteredVeryLargeTitle.Name = "CenteredVeryLargeTitle";
            this.CenteredVeryLargeTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // FootnoteText
            // 
            this.FootnoteText.Font = new System.Drawing.Font("Arial", 8F);
            this.FootnoteText.ForeColor = System.Drawing.Color.Black;
            this.FootnoteText.Name = "FootnoteText";
            this.FootnoteText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.FootnoteText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportTitles
            // 
            this.ReportTitles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ReportTitles.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ReportTitles.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitles.ForeColor = System.Drawing.Color.Green;
            this.ReportTitles.Name = "ReportTitles";
            // 
            // GroupTitleB
            // 
            this.GroupTitleB.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupTitleB.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 1, 0, 100F);
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel23
            // 
            this.xrLabel23.CanShrink = true;
            this.xrLabel23.Font = new System.Drawing.Font("Arial", 21F, System.Drawing.FontStyle.Bold);
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0F, 194F);
            this.xrLabel23.Multiline = true;
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(750F, 28F);
            this.xrLabel23.StyleName = "GroupHeader2";
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "[Parameters.ReportTitleForCoverPage]";
            this.xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 25F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupTextBold
            // 
            this.GroupTextBold.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBold.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupTextBold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4BoldItalic
            // 
            this.GroupHeader4BoldItalic.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.GroupHeader4BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // OddRow
            // 
            this.OddRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.OddRow.Name = "OddRow";
            this.OddRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GreyBackground
            // 
            this.GreyBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.GreyBackground.Name = "GreyBackground";
            // 
            // Detail
            // 
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportTitle
            // 
            this.ReportTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitle.Name = "ReportTitle";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery);
            this.objectDataSource1.Name = "objectDataSource1";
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
            // TitleVeryLarge
            // 
            this.TitleVeryLarge.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleVeryLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TranscriptSchoolTitle
            // 
            this.TranscriptSchoolTitle.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSchoolTitle.Name = "TranscriptSchoolTitle";
            this.TranscriptSchoolTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.TranscriptSchoolTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // GroupTitleA
            // 
            this.GroupTitleA.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleA.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 1, 0, 100F);
            // 
            // headerStudent
            // 
            this.headerStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.CoverTextCustomInstructions,
            this.CoverTextForDukeMiddleSchool,
            this.CoverTextForDukeLowerSchool,
            this.CoverTextForDukePreSchool,
            this.txtAdvisorTitleLabel,
            this.ProgramTitleOnCoverLabel,
            this.xrLabel30,
            this.xrPanel6,
            this.ProgramTitleOnCover,
            this.txtAdvisorTitle,
            this.xrLabel7,
            this.picLogoOnCover,
            this.xrLabel23});
            this.headerStudent.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("OrderingNumber", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.headerStudent.HeightF = 844F;
            this.headerStudent.Name = "headerStudent";
            this.headerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBand;
            this.headerStudent.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.bandMatrixScaleKeys});
            // 
            // CoverTextCustomInstructions
            // 
            this.CoverTextCustomInstructions.CanShrink = true;
            this.CoverTextCustomInstructions.LocationFloat = new DevExpress.Utils.PointFloat(24.58986F, 246F);
            this.CoverTextCustomInstructions.Multiline = true;
            this.CoverTextCustomInstructions.Name = "CoverTextCustomInstructions";
            this.CoverTextCustomInstructions.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.CoverTextCustomInstructions.SizeF = new System.Drawing.SizeF(725F, 2F);
            this.CoverTextCustomInstructions.StyleName = "GroupTextBigger";
            this.CoverTextCustomInstructions.StylePriority.UsePadding = false;
            this.CoverTextCustomInstructions.Text = "[Parameters.CoverSheetCustomInstructions]";
            this.CoverTextCustomInstructions.Visible = false;
            // 
            // CoverTextForDukeMiddleSchool
            // 
            this.CoverTextForDukeMiddleSchool.Font = new System.Drawing.Font("Arial", 10F);
            this.CoverTextForDukeMiddleSchool.LocationFloat = new DevExpress.Utils.PointFloat(24.58314F, 244F);
            this.CoverTextForDukeMiddleSchool.Name = "CoverTextForDukeMiddleSchool";
            this.CoverTextForDukeMiddleSchool.SerializableRtfString = resources.GetString("CoverTextForDukeMiddleSchool.SerializableRtfString");
            this.CoverTextForDukeMiddleSchool.SizeF = new System.Drawing.SizeF(725F, 2F);
            this.CoverTextForDukeMiddleSchool.Visible = false;
            // 
            // CoverTextForDukeLowerSchool
            // 
            this.CoverTextForDukeLowerSchool.Font = new System.Drawing.Font("Arial", 10F);
            this.CoverTextForDukeLowerSchool.LocationFloat = new DevExpress.Utils.PointFloat(24.58315F, 242F);
            this.CoverTextForDukeLowerSchool.Name = "CoverTextForDukeLowerSchool";
            this.CoverTextForDukeLowerSchool.SerializableRtfString = resources.GetString("CoverTextForDukeLowerSchool.SerializableRtfString");
            this.CoverTextForDukeLowerSchool.SizeF = new System.Drawing.SizeF(725F, 2F);
            this.CoverTextForDukeLowerSchool.Visible = false;
            // 
            // CoverTextForDukePreSchool
            // 
            this.CoverTextForDukePreSchool.Font = new System.Drawing.Font("Arial", 10F);
            this.CoverTextForDukePreSchool.LocationFloat = new DevExpress.Utils.PointFloat(24.58986F, 240F);
            this.CoverTextForDukePreSchool.Name = "CoverTextForDukePreSchool";
            this.CoverTextForDukePreSchool.SerializableRtfString = resources.GetString("CoverTextForDukePreSchool.SerializableRtfString");
            this.CoverTextForDukePreSchool.SizeF = new System.Drawing.SizeF(725F, 2F);
            this.CoverTextForDukePreSchool.Visible = false;
            // 
            // txtAdvisorTitleLabel
            // 
            this.txtAdvisorTitleLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.txtAdvisorTitleLabel.LocationFloat = new DevExpress.Utils.PointFloat(350.0419F, 70F);
            this.txtAdvisorTitleLabel.Name = "txtAdvisorTitleLabel";
            this.txtAdvisorTitleLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAdvisorTitleLabel.SizeF = new System.Drawing.SizeF(111.4583F, 23.00001F);
            this.txtAdvisorTitleLabel.StylePriority.UseFont = false;
            this.txtAdvisorTitleLabel.Text = "Teacher(s):";
            // 
            // ProgramTitleOnCoverLabel
            // 
            this.ProgramTitleOnCoverLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.ProgramTitleOnCoverLabel.LocationFloat = new DevExpress.Utils.PointFloat(350.04F, 35F);
            this.ProgramTitleOnCoverLabel.Name = "ProgramTitleOnCoverLabel";
            this.ProgramTitleOnCoverLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.ProgramTitleOnCoverLabel.SizeF = new System.Drawing.SizeF(111.4583F, 23F);
            this.ProgramTitleOnCoverLabel.StylePriority.UseFont = false;
            this.ProgramTitleOnCoverLabel.Text = "Grade:";
            // 
            // xrLabel30
            // 
            this.xrLabel30.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(350.0428F, 0F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(111.4583F, 23F);
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.Text = "Student:";
            // 
            // xrPanel6
            // 
            this.xrPanel6.CanShrink = true;
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceTop});
            this.xrPanel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 122F);
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.SizeF = new System.Drawing.SizeF(298F, 60F);
            // 
            // txtAttendanceTop
            // 
            this.txtAttendanceTop.CanShrink = true;
            this.txtAttendanceTop.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AttendanceSummary]")});
            this.txtAttendanceTop.Font = new System.Drawing.Font("Arial", 12F);
            this.txtAttendanceTop.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtAttendanceTop.Name = "txtAttendanceTop";
            this.txtAttendanceTop.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAttendanceTop.SizeF = new System.Drawing.SizeF(298F, 60F);
            this.txtAttendanceTop.StyleName = "GroupTextBigger";
            this.txtAttendanceTop.StylePriority.UseBackColor = false;
            this.txtAttendanceTop.StylePriority.UseFont = false;
            this.txtAttendanceTop.TextFormatString = "Attendance: {0}";
            this.txtAttendanceTop.Visible = false;
            // 
            // ProgramTitleOnCover
            // 
            this.ProgramTitleOnCover.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermProgramDisplay]")});
            this.ProgramTitleOnCover.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProgramTitleOnCover.LocationFloat = new DevExpress.Utils.PointFloat(461.5F, 35F);
            this.ProgramTitleOnCover.Name = "ProgramTitleOnCover";
            this.ProgramTitleOnCover.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.ProgramTitleOnCover.SizeF = new System.Drawing.SizeF(288.4998F, 23F);
            this.ProgramTitleOnCover.StyleName = "GroupTextBold";
            this.ProgramTitleOnCover.StylePriority.UseFont = false;
            this.ProgramTitleOnCover.StylePriority.UsePadding = false;
            this.ProgramTitleOnCover.StylePriority.UseTextAlignment = false;
            this.ProgramTitleOnCover.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.ProgramTitleOnCover.TextFormatString = "{0}";
            // 
            // txtAdvisorTitle
            // 
            this.txtAdvisorTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtAdvisorTitle.CanShrink = true;
            this.txtAdvisorTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AdvisorFullName]")});
            this.txtAdvisorTitle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAdvisorTitle.LocationFloat = new DevExpress.Utils.PointFloat(461.5F, 70F);
            this.txtAdvisorTitle.Multiline = true;
            this.txtAdvisorTitle.Name = "txtAdvisorTitle";
            this.txtAdvisorTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 3, 0, 0, 100F);
            this.txtAdvisorTitle.SizeF = new System.Drawing.SizeF(288.4998F, 23.00001F);
            this.txtAdvisorTitle.StyleName = "GroupTextBold";
            this.txtAdvisorTitle.StylePriority.UseBackColor = false;
            this.txtAdvisorTitle.StylePriority.UseFont = false;
            this.txtAdvisorTitle.StylePriority.UsePadding = false;
            this.txtAdvisorTitle.StylePriority.UseTextAlignment = false;
            this.txtAdvisorTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtAdvisorTitle.TextFormatString = "{0}";
            // 
            // xrLabel7
            // 
            this.xrLabel7.CanShrink = true;
            this.xrLabel7.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.xrLabel7.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(461.5009F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(288.4998F, 23F);
            this.xrLabel7.StyleName = "GroupTextBold";
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel7.TextFormatString = "{0}";
            // 
            // picLogoOnCover
            // 
            this.picLogoOnCover.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947286F, 0F);
            this.picLogoOnCover.Name = "picLogoOnCover";
            this.picLogoOnCover.SizeF = new System.Drawing.SizeF(298F, 110F);
            this.picLogoOnCover.Visible = false;
            // 
            // bandMatrixScaleKeys
            // 
            this.bandMatrixScaleKeys.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAllScaleKeys,
            this.xrLabel19});
            this.bandMatrixScaleKeys.HeightF = 61.62497F;
            this.bandMatrixScaleKeys.Name = "bandMatrixScaleKeys";
            this.bandMatrixScaleKeys.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            // 
            // txtAllScaleKeys
            // 
            this.txtAllScaleKeys.Font = new System.Drawing.Font("Arial", 10F);
            this.txtAllScaleKeys.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947286F, 38.62497F);
            this.txtAllScaleKeys.Name = "txtAllScaleKeys";
            this.txtAllScaleKeys.SerializableRtfString = resources.GetString("txtAllScaleKeys.SerializableRtfString");
            this.txtAllScaleKeys.SizeF = new System.Drawing.SizeF(746.9946F, 23F);
            // 
            // xrLabel19
            // 
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(746.9954F, 32.79165F);
            this.xrLabel19.StyleName = "TitleLarge";
            this.xrLabel19.Text = "Matrix Scale Keys";
            // 
            // MiniText
            // 
            this.MiniText.Font = new System.Drawing.Font("Arial", 8F);
            this.MiniText.Name = "MiniText";
            this.MiniText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel10
            // 
            this.xrLabel10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TranscriptSummary]")});
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0.0001564026F);
            this.xrLabel10.Multiline = true;
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(749.9982F, 17F);
            this.xrLabel10.StyleName = "GroupText";
            this.xrLabel10.StylePriority.UsePadding = false;
            // 
            // pnlStudentNarrative
            // 
            this.pnlStudentNarrative.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.pnlStudentNarrative.CanShrink = true;
            this.pnlStudentNarrative.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtStudentNarrativeUpper});
            this.pnlStudentNarrative.KeepTogether = false;
            this.pnlStudentNarrative.LocationFloat = new DevExpress.Utils.PointFloat(0F, 18.75006F);
            this.pnlStudentNarrative.Name = "pnlStudentNarrative";
            this.pnlStudentNarrative.SizeF = new System.Drawing.SizeF(740F, 16.75002F);
            this.pnlStudentNarrative.StylePriority.UseBorders = false;
            this.pnlStudentNarrative.StylePriority.UsePadding = false;
            // 
            // rtStudentNarrativeUpper
            // 
            this.rtStudentNarrativeUpper.CanShrink = true;
            this.rtStudentNarrativeUpper.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[Items.SecondNarrativeText]")});
            this.rtStudentNarrativeUpper.Font = new System.Drawing.Font("Arial", 10F);
            this.rtStudentNarrativeUpper.LocationFloat = new DevExpress.Utils.PointFloat(1.309725F, 8.477114E-05F);
            this.rtStudentNarrativeUpper.Name = "rtStudentNarrativeUpper";
            this.rtStudentNarrativeUpper.SerializableRtfString = resources.GetString("rtStudentNarrativeUpper.SerializableRtfString");
            this.rtStudentNarrativeUpper.SizeF = new System.Drawing.SizeF(738.6901F, 16.74993F);
            // 
            // xrPanel10
            // 
            this.xrPanel10.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel10.CanShrink = true;
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10});
            this.xrPanel10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(IsNullOrEmpty([TranscriptSummary]), 'False', ?)")});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947286F, 32.99999F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new System.Drawing.SizeF(749.9999F, 26.99991F);
            this.xrPanel10.StylePriority.UseBackColor = false;
            // 
            // panelNarrativeHeader
            // 
            this.panelNarrativeHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel20});
            this.panelNarrativeHeader.KeepTogether = false;
            this.panelNarrativeHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 4.238557E-05F);
            this.panelNarrativeHeader.Name = "panelNarrativeHeader";
            this.panelNarrativeHeader.SizeF = new System.Drawing.SizeF(740F, 16.75F);
            this.panelNarrativeHeader.StylePriority.UseBorders = false;
            this.panelNarrativeHeader.Visible = false;
            // 
            // xrLabel20
            // 
            this.xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel20.CanShrink = true;
            this.xrLabel20.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(1.309725F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(738.6902F, 16.75F);
            this.xrLabel20.StylePriority.UseBorders = false;
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UsePadding = false;
            this.xrLabel20.Text = "[Parameters.NarrativeHeader]";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(658.4481F, 0F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.RunningBand = this.headerStudent;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(91.55096F, 23F);
            this.xrPageInfo1.StyleName = "GroupText";
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrPageInfo1.TextFormatString = "Page {0} of {1}";
            // 
            // TitleLarge
            // 
            this.TitleLarge.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            this.TitleLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtAttendanceBottom
            // 
            this.txtAttendanceBottom.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AttendanceSummary]")});
            this.txtAttendanceBottom.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtAttendanceBottom.Name = "txtAttendanceBottom";
            this.txtAttendanceBottom.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAttendanceBottom.SizeF = new System.Drawing.SizeF(749.9999F, 23F);
            this.txtAttendanceBottom.StyleName = "GroupText";
            this.txtAttendanceBottom.StylePriority.UseTextAlignment = false;
            this.txtAttendanceBottom.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.txtAttendanceBottom.TextFormatString = "Attendance Notes: {0}";
            this.txtAttendanceBottom.Visible = false;
            // 
            // GroupText
            // 
            this.GroupText.Font = new System.Drawing.Font("Arial", 9F);
            this.GroupText.Name = "GroupText";
            this.GroupText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel17
            // 
            this.xrLabel17.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(646.9904F, 23F);
            this.xrLabel17.StyleName = "GroupText";
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel5
            // 
            this.xrPanel5.CanShrink = true;
            this.xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1});
            this.xrPanel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 59.99997F);
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.SizeF = new System.Drawing.SizeF(749.9998F, 16.66667F);
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel1.CanShrink = true;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947286F, 3.814697E-06F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(749.9992F, 16F);
            this.xrLabel1.StyleName = "GroupTextBigger";
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.Text = "[Parameters.ReportMessageFooter]";
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Font = new System.Drawing.Font("Arial", 16F);
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.GroupHeader1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader3Bold
            // 
            this.GroupHeader3Bold.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPanel9
            // 
            this.xrPanel9.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel9.CanShrink = true;
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceBottom});
            this.xrPanel9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(IsNullOrEmpty([AttendanceSummary]), 'False', ?)")});
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947286F, 0F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new System.Drawing.SizeF(749.9998F, 33.00005F);
            this.xrPanel9.StylePriority.UseBackColor = false;
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // DetailReportForItems
            // 
            this.DetailReportForItems.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.DetailReport});
            this.DetailReportForItems.DataMember = "Items";
            this.DetailReportForItems.DataSource = this.objectDataSource1;
            this.DetailReportForItems.Level = 0;
            this.DetailReportForItems.Name = "DetailReportForItems";
            // 
            // Detail1
            // 
            this.Detail1.BackColor = System.Drawing.Color.Transparent;
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.picLogo1,
            this.xrLabel6,
            this.txtStudentTitle,
            this.xrPanel4,
            this.ProgramTitleInnerPages,
            this.txtTeacherTitle,
            this.xrPanel1});
            this.Detail1.HeightF = 185F;
            this.Detail1.Name = "Detail1";
            this.Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentSubOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("CourseTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail1.StylePriority.UseBackColor = false;
            this.Detail1.StylePriority.UseBorders = false;
            // 
            // picLogo1
            // 
            this.picLogo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.SizeF = new System.Drawing.SizeF(298F, 110F);
            this.picLogo1.Visible = false;
            // 
            // xrLabel6
            // 
            this.xrLabel6.CanShrink = true;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(399.9941F, 0F);
            this.xrLabel6.Multiline = true;
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(350F, 26F);
            this.xrLabel6.StyleName = "GroupHeader3Bold";
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "[Parameters.ReportTitleForInnerPages]";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // txtStudentTitle
            // 
            this.txtStudentTitle.CanShrink = true;
            this.txtStudentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.txtStudentTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStudentTitle.LocationFloat = new DevExpress.Utils.PointFloat(399.9941F, 26F);
            this.txtStudentTitle.Name = "txtStudentTitle";
            this.txtStudentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.txtStudentTitle.SizeF = new System.Drawing.SizeF(350F, 18F);
            this.txtStudentTitle.StyleName = "GroupTextBold";
            this.txtStudentTitle.StylePriority.UseFont = false;
            this.txtStudentTitle.StylePriority.UsePadding = false;
            this.txtStudentTitle.StylePriority.UseTextAlignment = false;
            this.txtStudentTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtStudentTitle.TextFormatString = "Student: {0}";
            // 
            // xrPanel4
            // 
            this.xrPanel4.CanShrink = true;
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel16});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 122F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.SizeF = new System.Drawing.SizeF(750F, 2F);
            // 
            // xrLabel16
            // 
            this.xrLabel16.CanShrink = true;
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(750F, 2F);
            this.xrLabel16.StyleName = "GroupTextBigger";
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.Text = "[Parameters.ReportMessageHeader]";
            // 
            // ProgramTitleInnerPages
            // 
            this.ProgramTitleInnerPages.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermProgramDisplay]")});
            this.ProgramTitleInnerPages.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.ProgramTitleInnerPages.LocationFloat = new DevExpress.Utils.PointFloat(399.9942F, 43.99998F);
            this.ProgramTitleInnerPages.Name = "ProgramTitleInnerPages";
            this.ProgramTitleInnerPages.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.ProgramTitleInnerPages.SizeF = new System.Drawing.SizeF(350F, 18F);
            this.ProgramTitleInnerPages.StyleName = "GroupTextBold";
            this.ProgramTitleInnerPages.StylePriority.UseFont = false;
            this.ProgramTitleInnerPages.StylePriority.UsePadding = false;
            this.ProgramTitleInnerPages.StylePriority.UseTextAlignment = false;
            this.ProgramTitleInnerPages.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // txtTeacherTitle
            // 
            this.txtTeacherTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtTeacherTitle.CanShrink = true;
            this.txtTeacherTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TeacherTitle]")});
            this.txtTeacherTitle.LocationFloat = new DevExpress.Utils.PointFloat(0.007583981F, 167F);
            this.txtTeacherTitle.Multiline = true;
            this.txtTeacherTitle.Name = "txtTeacherTitle";
            this.txtTeacherTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 3, 0, 0, 100F);
            this.txtTeacherTitle.SizeF = new System.Drawing.SizeF(350F, 18F);
            this.txtTeacherTitle.StyleName = "GroupTextBigger";
            this.txtTeacherTitle.StylePriority.UseBackColor = false;
            this.txtTeacherTitle.StylePriority.UsePadding = false;
            this.txtTeacherTitle.StylePriority.UseTextAlignment = false;
            this.txtTeacherTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.txtTeacherTitle.TextFormatString = "Teacher(s): {0}";
            // 
            // xrPanel1
            // 
            this.xrPanel1.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel1.CanShrink = true;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCourseTitle});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 132F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPanel1.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.xrPanel1.StylePriority.UseBackColor = false;
            this.xrPanel1.StylePriority.UsePadding = false;
            // 
            // txtCourseTitle
            // 
            this.txtCourseTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtCourseTitle.CanShrink = true;
            this.txtCourseTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CourseTitle]")});
            this.txtCourseTitle.Font = new System.Drawing.Font("Arial", 18F);
            this.txtCourseTitle.LocationFloat = new DevExpress.Utils.PointFloat(2.270564E-06F, 0F);
            this.txtCourseTitle.Multiline = true;
            this.txtCourseTitle.Name = "txtCourseTitle";
            this.txtCourseTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseTitle.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.txtCourseTitle.StyleName = "ProgramTitle";
            this.txtCourseTitle.StylePriority.UseBackColor = false;
            this.txtCourseTitle.StylePriority.UseFont = false;
            this.txtCourseTitle.StylePriority.UsePadding = false;
            this.txtCourseTitle.StylePriority.UseTextAlignment = false;
            this.txtCourseTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2,
            this.ReportFooter});
            this.DetailReport.DataMember = "Items.ComparisonMatrices";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tableComparisonMatrix});
            this.Detail2.HeightF = 25F;
            this.Detail2.Name = "Detail2";
            this.Detail2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint_1);
            // 
            // tableComparisonMatrix
            // 
            this.tableComparisonMatrix.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.tableComparisonMatrix.Font = new System.Drawing.Font("Arial", 10F);
            this.tableComparisonMatrix.LocationFloat = new DevExpress.Utils.PointFloat(0.0009854635F, 0F);
            this.tableComparisonMatrix.Name = "tableComparisonMatrix";
            this.tableComparisonMatrix.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tableComparisonMatrix.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.tableComparisonMatrix.SizeF = new System.Drawing.SizeF(749.9998F, 25F);
            this.tableComparisonMatrix.StylePriority.UseBorders = false;
            this.tableComparisonMatrix.StylePriority.UseFont = false;
            this.tableComparisonMatrix.StylePriority.UsePadding = false;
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
            this.xrTableCell4.KeepTogether = true;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableCell4.StyleName = "GroupTextBigger";
            this.xrTableCell4.StylePriority.UsePadding = false;
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Text = "xrTableCell1";
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell4.Weight = 1D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StyleName = "GroupTextBigger";
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Text = "xrTableCell2";
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell5.Weight = 1D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.CanShrink = true;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StyleName = "GroupTextBigger";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Text = "xrTableCell3";
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell6.Weight = 1.0405435638206595D;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel7,
            this.xrPanel2,
            this.xrPanel3,
            this.txtSecondAssessment,
            this.pnlCourseDescription});
            this.ReportFooter.HeightF = 91.94901F;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.StylePriority.UseBorders = false;
            this.ReportFooter.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.ReportFooter_BeforePrint_1);
            // 
            // xrPanel7
            // 
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtFirstAssessment,
            this.pnlStudentNarrative,
            this.panelNarrativeHeader});
            this.xrPanel7.KeepTogether = false;
            this.xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 20.33795F);
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.SizeF = new System.Drawing.SizeF(750.0008F, 36.11106F);
            // 
            // txtFirstAssessment
            // 
            this.txtFirstAssessment.CanShrink = true;
            this.txtFirstAssessment.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Items.SecondNarrativeAssessmentTitle]")});
            this.txtFirstAssessment.LocationFloat = new DevExpress.Utils.PointFloat(1.309725F, 16.75014F);
            this.txtFirstAssessment.Name = "txtFirstAssessment";
            this.txtFirstAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.txtFirstAssessment.SizeF = new System.Drawing.SizeF(198.6978F, 2.000015F);
            this.txtFirstAssessment.StyleName = "GroupTextBigger";
            this.txtFirstAssessment.StylePriority.UsePadding = false;
            this.txtFirstAssessment.StylePriority.UseTextAlignment = false;
            this.txtFirstAssessment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtFirstAssessment.TextFormatString = "Assessment: {0}";
            // 
            // xrPanel2
            // 
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2});
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 56.449F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.SizeF = new System.Drawing.SizeF(749.5832F, 16.75F);
            this.xrPanel2.StylePriority.UseBorders = false;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel2.CanShrink = true;
            this.xrLabel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(749.5831F, 16.75F);
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.Text = "[Parameters.SecondNarrativeHeader]";
            // 
            // xrPanel3
            // 
            this.xrPanel3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrPanel3.CanShrink = true;
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrRichText1});
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75.199F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(749.9999F, 16.75001F);
            this.xrPanel3.StylePriority.UseBorders = false;
            this.xrPanel3.StylePriority.UsePadding = false;
            // 
            // xrRichText1
            // 
            this.xrRichText1.CanShrink = true;
            this.xrRichText1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[Items.NarrativeText]")});
            this.xrRichText1.Font = new System.Drawing.Font("Arial", 10F);
            this.xrRichText1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 4.768373E-05F);
            this.xrRichText1.Name = "xrRichText1";
            this.xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            this.xrRichText1.SizeF = new System.Drawing.SizeF(749.5756F, 16.74992F);
            // 
            // txtSecondAssessment
            // 
            this.txtSecondAssessment.CanShrink = true;
            this.txtSecondAssessment.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Items.AssessmentTitle]")});
            this.txtSecondAssessment.KeepTogether = true;
            this.txtSecondAssessment.LocationFloat = new DevExpress.Utils.PointFloat(0F, 73.19908F);
            this.txtSecondAssessment.Name = "txtSecondAssessment";
            this.txtSecondAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.txtSecondAssessment.SizeF = new System.Drawing.SizeF(200F, 2F);
            this.txtSecondAssessment.StyleName = "GroupTextBigger";
            this.txtSecondAssessment.StylePriority.UsePadding = false;
            this.txtSecondAssessment.StylePriority.UseTextAlignment = false;
            this.txtSecondAssessment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtSecondAssessment.TextFormatString = "Assessment: {0}";
            // 
            // pnlCourseDescription
            // 
            this.pnlCourseDescription.CanShrink = true;
            this.pnlCourseDescription.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtCourseDescription,
            this.txtCourseDescriptionHeader});
            this.pnlCourseDescription.KeepTogether = false;
            this.pnlCourseDescription.LocationFloat = new DevExpress.Utils.PointFloat(0.007589665F, 0F);
            this.pnlCourseDescription.Name = "pnlCourseDescription";
            this.pnlCourseDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.pnlCourseDescription.SizeF = new System.Drawing.SizeF(749.5831F, 20.33795F);
            this.pnlCourseDescription.StylePriority.UsePadding = false;
            // 
            // rtCourseDescription
            // 
            this.rtCourseDescription.CanShrink = true;
            this.rtCourseDescription.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[Items.CourseDescription]")});
            this.rtCourseDescription.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Italic);
            this.rtCourseDescription.LocationFloat = new DevExpress.Utils.PointFloat(3.973647E-05F, 2.000056F);
            this.rtCourseDescription.Name = "rtCourseDescription";
            this.rtCourseDescription.SerializableRtfString = resources.GetString("rtCourseDescription.SerializableRtfString");
            this.rtCourseDescription.SizeF = new System.Drawing.SizeF(749.5831F, 16.75003F);
            this.rtCourseDescription.StylePriority.UseFont = false;
            // 
            // txtCourseDescriptionHeader
            // 
            this.txtCourseDescriptionHeader.CanShrink = true;
            this.txtCourseDescriptionHeader.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Parameters.CourseDescriptionHeader]")});
            this.txtCourseDescriptionHeader.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.txtCourseDescriptionHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtCourseDescriptionHeader.Name = "txtCourseDescriptionHeader";
            this.txtCourseDescriptionHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCourseDescriptionHeader.SizeF = new System.Drawing.SizeF(749.5831F, 2F);
            this.txtCourseDescriptionHeader.StylePriority.UseFont = false;
            this.txtCourseDescriptionHeader.Text = "txtCourseDescriptionHeader";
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
            // GroupHeader4Bold
            // 
            this.GroupHeader4Bold.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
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
            // footerStudent
            // 
            this.footerStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel10,
            this.xrPanel9,
            this.xrPanel5});
            this.footerStudent.Expanded = false;
            this.footerStudent.HeightF = 76.66667F;
            this.footerStudent.Name = "footerStudent";
            this.footerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            this.footerStudent.Visible = false;
            // 
            // TopMarginStyle
            // 
            this.TopMarginStyle.Name = "TopMarginStyle";
            this.TopMarginStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 150, 0, 100F);
            // 
            // TitleMedium
            // 
            this.TitleMedium.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleMedium.Name = "TitleMedium";
            this.TitleMedium.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // ProgramTitle
            // 
            this.ProgramTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.ProgramTitle.Name = "ProgramTitle";
            this.ProgramTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.ProgramTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupTextBigger
            // 
            this.GroupTextBigger.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTextBigger.Name = "GroupTextBigger";
            this.GroupTextBigger.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupTextBigger.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel17,
            this.xrPageInfo1});
            this.PageFooter.HeightF = 23F;
            this.PageFooter.Name = "PageFooter";
            // 
            // GroupTextBoldItalic
            // 
            this.GroupTextBoldItalic.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBoldItalic.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader1BoldItalic
            // 
            this.GroupHeader1BoldItalic.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            // 
            // EndOfSemesterStudentProgressReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.headerStudent,
            this.footerStudent,
            this.DetailReportForItems,
            this.PageFooter});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Font = new System.Drawing.Font("Arial", 10F);
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 25, 25);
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
            this.Version = "17.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.EndOfSemesterStudentProgressReport_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoverTextForDukeMiddleSchool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoverTextForDukeLowerSchool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoverTextForDukePreSchool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAllScaleKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentNarrativeUpper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableComparisonMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtCourseDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
