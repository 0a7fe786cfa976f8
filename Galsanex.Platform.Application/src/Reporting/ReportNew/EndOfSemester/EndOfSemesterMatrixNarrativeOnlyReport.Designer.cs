using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    partial class EndOfSemesterMatrixNarrativeOnlyReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public EndOfSemesterMatrixNarrativeOnlyReport()
        {
            InitializeComponent();
            Init();

            try
            {
                Bitmap teacher_label_logo = null;
                HttpContext context = HttpContext.Current;
                if (context != null)
                {
                    var path = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");
                    if (File.Exists(path))
                    {
                        teacher_label_logo = new Bitmap(path);
                        this.picLogo1.Image = teacher_label_logo;
                        picLogo1.Visible = true;
                    }
                }
            }
            catch { }

        }

        private void Init()
        {
            Parameters.AddRange(new Parameter[]
            {
                new Parameter {Name="Style", Type = typeof(int)}
                ,new Parameter {Name="TermID", Type = typeof(string), Visible = false}
                ,new Parameter {Name="AssessmentPeriodID", Type = typeof(string), Visible = false}
                ,new Parameter {Name="ProgramID", Type = typeof(string), Visible = false}
                ,new Parameter {Name="EnrollmentID", Type  = typeof(string), Visible = false}
                ,new Parameter {Name="CourseID", Type  = typeof(string), Visible = false}
                ,new Parameter {Name="ShowLogo", Type = typeof(bool), Visible = false}
                ,new Parameter {Name="Inhouse", Type = typeof(bool), Visible = false}
                ,new Parameter {Name="ShowProgramTitle", Type = typeof(bool), Visible = false}
                ,new Parameter {Name="ShowCourseTitle", Type = typeof(bool), Visible = false}
                ,new Parameter {Name="ShowTeacher", Type = typeof(bool), Visible = false}
                ,new Parameter {Name="ShowMatrixes", Type = typeof(bool), Visible = false}
                ,new Parameter {Name="ShowMatrixTitle", Type = typeof(bool)}
                ,new Parameter {Name="MatrixItemTitleFontSize", Type = typeof(String)}
                ,new Parameter {Name="MatrixSubItemTitleFontSize", Type = typeof(String)}
                ,new Parameter {Name="AnswerFontSize", Type = typeof(String)}
                ,new Parameter {Name="ShowPageFooter", Type = typeof(bool)}
                ,new Parameter {Name="ReportMessageHeader", Type = typeof(string)}
                ,new Parameter {Name="ReportMessageFooter", Type = typeof(string)}
                ,new Parameter {Name="ReportTitle", Type = typeof(string), Visible = false }
                ,new Parameter {Name="ReportSubTitle", Type = typeof(string), Visible = false }
                ,new Parameter {Name="TitleFont", Type = typeof(string), Visible = false }
                ,new Parameter {Name="ReportFileName", Type = typeof(string)}
            });
        }
        public override List<string> TextAreas
        {
            get { return new List<string> { "ReportMessageHeader", "ReportMessageFooter" }; }
        }

        private string _reporttype = "END OF SEMESTER";

        public override string NiceReportTitle
        {
            get
            {
                return "Matrix Narrative Only Report";
            }
        }

        public override Common.Admin.Views.ViewSecurity SecureWith
        {
            get
            {
                return new Common.Admin.Views.ViewSecurity(typeof(Enrollment), "VIEW");
            }
        }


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

        public override Common.Lib.Validation.ValidationResultCollection WriteToDisk(object DataObject, Common.Lib.ParameterDictionary Parameters)
        {
            var result = DataObject as ReportDatasources.EndOfSemester.ByTermAndProgramQuery;
            string TermTitle = result.TermTitle;
            string ProgramTitle = result.ProgramTitle;
            string StudentTitle = result.StudentDisplayTitle;
            var filename = Convert.ToString(base.Parameters["ReportFileName"].Value) ?? "";

            if (String.IsNullOrEmpty(filename))
            {
                filename = "Matrix Narrative Only report for";
            }

            string title = string.Format("{3} {0}, {1} - {2}", StudentTitle, ProgramTitle, TermTitle, filename);
            string filetitle = string.Format("{3}_{0}_{1}_{2}", StudentTitle, ProgramTitle, TermTitle, filename).Replace(" ", "_");

            Guid StudentID = result.StudentID;
            Guid TermID = result.TermID;
            Guid ProgramID = result.ProgramID;
            Guid AssessmentPeriodID = result.AssessmentPeriodID;

            var parameters = new Dictionary<string, string>();
            parameters["StudentID"] = StudentID.ToString();
            parameters["TermID"] = TermID.ToString();
            parameters["ProgramID"] = ProgramID.ToString();
            parameters["AssessmentPeriodID"] = AssessmentPeriodID.ToString();

            var courseID = Parameters.GetValueOr<Guid?>("CourseID");
            if (courseID != null)
            {
                parameters["CourseID"] = courseID.Value.ToString();
                var course = GalsanexCrudApplicationLogic<Course, Data.tw_Course, Course.Full, Guid, Course.App>.Get(courseID.Value);
                title += " - " + course.Title;

                DocumentMetaDataReportType += "_FORCOURSE";
            }

            var result_docs = DevExpressReportHelper.WriteReportToDocuments(this, "STUDENTREPORT", title, filetitle, parameters);

            if (result_docs.WasSuccessful)
            {
                var assessmentPeriod = GalsanexCrudApplicationLogic<AssessmentPeriod, Data.tw_AssessmentPeriod, AssessmentPeriod.Full, Guid, AssessmentPeriod.App>.Get(AssessmentPeriodID);
                if (assessmentPeriod != null)
                {
                    if (assessmentPeriod.ReleaseToParents)
                        result_docs.Message = "Reports have been published and released to portals.";
                    else
                        result_docs.Message = "Reports have been published BUT have not been released to portal.  To release reports to portal, set Assessment Period to Release to Parents.";
                }
            }

            return result_docs;
        }

        public override Common.Lib.ParameterDictionary AdjustReportParametersBeforeWriteToDisk(Common.Lib.ParameterDictionary Parameters)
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
                    "TermID", "AssessmentPeriodID", "ProgramID"
                };
            }
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                var list = new Dictionary<string, Type>();

                list.Add("Style", typeof(EndOfSemesterStylePickList));
                list.Add("TermID", typeof(Term.TermPickList));
                list.Add("AssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList));
                list.Add("ProgramID", typeof(ProgramsInTermForReportsPickList));
                list.Add("EnrollmentID", typeof(EnrollmentsForTermAndProgramPickList));
                list.Add("PrintConfig", typeof(PrintConfigPickList));
                list.Add("TitleFont", typeof(FontPickList));
                list.Add("CourseID", typeof(CoursesInTermPickList));

                return list;
            }
        }

        public override Dictionary<string, Common.Admin.Views.DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                return new Dictionary<string, Common.Admin.Views.DataAwareChangeConfiguration>
                {
                    {"ProgramID", new Common.Admin.Views.DataAwareChangeConfiguration{Type = Common.Admin.Views.DataAwareChangeTypeEnum.ClearPropertyValue, Value = "null", PropertyName = "TermID"}}
                    
                };
            }
        }

        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                return new Dictionary<string, string>
                { 
                    
                    {"ProgramID", "TermID"},
                    {"EnrollmentID", "ProgramID,TermID"},
                    {"CourseID", "TermID"},
                    {"AssessmentPeriodID", "TermID"}
                };
            }
        }

        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                var list = new Dictionary<string, string>();


                list.Add("Inhouse", "In-House Copy");
                list.Add("EnrollmentID", "Student");
                list.Add("ReportFileName", "Filename when saved for Parents");
                list.Add("ShowMatrixes", "Show Written Matrix Narratives (Recommended)");
                list.Add("MatrixTitleFontSize", "Matrix Title Font Size (Default is 10)");
                list.Add("MatrixItemTitleFontSize", "Matrix Item Title Font Size (Default is 10)");
                list.Add("MatrixSubItemTitleFontSize", "Matrix Sub Item Title Font Size (Default is 10)");
                list.Add("AnswerFontSize", "Answer Font Size (Default is 9.75)");

                return list;
            }
        }

        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                var list = new Dictionary<string, string>();


                list.Add("BlockTitle", "The name for courses with 'Block Schedules' (e.g. 'Main Lessons')");
                list.Add("ClassesTitle", "The name for courses without 'Block Schedules' (e.g. 'Track Classes')");
                list.Add("CourseID", "If you would like to only print one course, use this option. Just make sure that course is actually offered to the program you selected or you will have an empty report");
                list.Add("EnrollmentID", "Use this option to print only the report for one student. If left blank (default) all the students in the Program will be printed");
                list.Add("Inhouse", "Normally, when you run a term assessment report, students who are members of different households or split families—such as when the student's guardians live at separate addresses—will have one report printed for each household. If you check this box, then even if a student has guardians living at different addresses, the report will generate only a single copy of the student's report regardless of the number of households the student belongs to.");
                list.Add("ProgramID", "");
                list.Add("ReportMessageHeader", "The text you enter here will display at the top of the report for each student (on the first page after the cover page, just below the logo and just above the top attendance summary, if the attendance is shown) and will span the entire width of the report");
                list.Add("ReportMessageFooter", "The text you enter here will display at the end of the report for each student (on the last page, just after the final class and any transcript or attendance notes are listed on the report) and will span the entire width of the report");
                list.Add("ShowLogo", "");
                list.Add("ShowNarrative", "");
                list.Add("Style", "Pick the style of the report. We will be adding more styles as needed");
                list.Add("TermID", "Pick the Term you would like to run this report for. This defaults to your Current Term");
                list.Add("TitleFont", "What font would you like to use for the main titles in the report? Let us know if you would like us to add your font to this list");
                list.Add("ReportFileName", "This is the title that Parents & Guardians will see when they see the report in the Portal");

                return list;
            }
        }

        public override Dictionary<string, object> InitialValues
        {
            get
            {
                return new Dictionary<string, object> { 
                    {"Style", (0).ToString()},
                    {"TermID", Platform.Application.ClientSettings.CurrentTerm.GetOtherOrValue()},
                    {"ShowMatrixes", true}, 
                    {"PrintConfig", "Single"},
                    {"ShowLogo", true}, 
                    {"Inhouse", false}, 
                    {"ShowKey", "None"}, 
                    {"TitleFont", "Arial"}, 
                    {"ReportFileName", "Learning Center Plan"}, 
                    {"MatrixTitleFontSize", "10"}, 
                    {"MatrixItemTitleFontSize", "10"}, 
                    {"MatrixSubItemTitleFontSize", "10"}, 
                    {"AnswerFontSize", "9.75"},
                    {"ShowMatrixTitle", false},
                    {"ShowProgramTitle", false},
                    {"ReportTitle", "Student Support"},
                    {"ReportSubTitle", "Learning Center Plan"}

                };
            }
        }

        private string actual_student_title = "";

        private void xrLabel17_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var label = sender as DevExpress.XtraReports.UI.XRLabel;
            label.Text = actual_student_title;

        }

        private void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var layoutControl = sender as DevExpress.XtraReports.UI.DetailBand;

            var row = layoutControl.Report.GetCurrentRow() as ReportDatasources.EndOfSemester.ByTermAndProgramQuery;

            actual_student_title = row.StudentDisplayTitle;

        }

        private void EndOfSemesterMatrixNarrativeOnlyReport_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var font = (this.Parameters["TitleFont"].Value as string);

            if (!string.IsNullOrEmpty(font))
            {
                this.SetFont(txtStudentTitle, font);
                this.SetFont(txtCourseTitle, font);
            }

            if ((this.Parameters["ShowLogo"].Value as bool?) == false)
                picLogo1.Visible = false;

            if ((this.Parameters["ShowProgramTitle"].Value as bool?) == true)
                ProgramTitleForHeader.Visible = true;

            bool? ShowCourse;
            if ((ShowCourse = (this.Parameters["ShowCourseTitle"].Value as bool?)) == true)
            {
                this.Detail1.Visible = true;
                this.txtCourseTitle.Visible = true;
            }

            bool? ShowTeacher;
            if ((ShowTeacher = (this.Parameters["ShowTeacher"].Value as bool?)) == true)
            {
                this.Detail1.Visible = true;
                this.txtTeacherTitle.Visible = true;
            }

            if ((this.Parameters["ShowPageFooter"].Value as bool?) == false)
                PageFooter.Visible = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TranscriptMainHeaders = new DevExpress.XtraReports.UI.XRControlStyle();
            this.txtCourseTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.TranscriptSchoolTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.picLogo1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.MiniText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSummaryHeaderGrey = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.GroupText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.tableComparisonMatrix = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.ProgramTitleForHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.TranscriptSummaryHeaderBlack = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.GroupHeader1BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GreyBackground = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleB = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.FootnoteText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.ReportTitles = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleA = new DevExpress.XtraReports.UI.XRControlStyle();
            this.txtTeacherTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailMatrix = new DevExpress.XtraReports.UI.DetailReportBand();
            this.ReportTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleMedium = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ProgramTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TopMarginStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.OddRow = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBigger = new DevExpress.XtraReports.UI.XRControlStyle();
            this.footerStudent = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.TitleVeryLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.GroupTextBoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.CenteredVeryLargeTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.DetailReportForItems = new DevExpress.XtraReports.UI.DetailReportBand();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableComparisonMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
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
            // txtCourseTitle
            // 
            this.txtCourseTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtCourseTitle.CanShrink = true;
            this.txtCourseTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CourseTitle]")});
            this.txtCourseTitle.Font = new System.Drawing.Font("Arial", 18F);
            this.txtCourseTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtCourseTitle.Multiline = true;
            this.txtCourseTitle.Name = "txtCourseTitle";
            this.txtCourseTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseTitle.SizeF = new System.Drawing.SizeF(749.9933F, 23F);
            this.txtCourseTitle.StyleName = "ProgramTitle";
            this.txtCourseTitle.StylePriority.UseBackColor = false;
            this.txtCourseTitle.StylePriority.UseFont = false;
            this.txtCourseTitle.StylePriority.UsePadding = false;
            this.txtCourseTitle.StylePriority.UseTextAlignment = false;
            this.txtCourseTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.txtCourseTitle.Visible = false;
            // 
            // TranscriptSchoolTitle
            // 
            this.TranscriptSchoolTitle.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSchoolTitle.Name = "TranscriptSchoolTitle";
            this.TranscriptSchoolTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.TranscriptSchoolTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // picLogo1
            // 
            this.picLogo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.SizeF = new System.Drawing.SizeF(298F, 110F);
            this.picLogo1.Visible = false;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // MiniText
            // 
            this.MiniText.Font = new System.Drawing.Font("Arial", 8F);
            this.MiniText.Name = "MiniText";
            this.MiniText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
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
            // TitleLarge
            // 
            this.TitleLarge.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            this.TitleLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel17,
            this.xrPageInfo1});
            this.PageFooter.HeightF = 23F;
            this.PageFooter.Name = "PageFooter";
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
            this.xrLabel17.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabel17_BeforePrint);
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(658.4481F, 0F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(91.55096F, 23F);
            this.xrPageInfo1.StyleName = "GroupText";
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrPageInfo1.TextFormatString = "Page {0} of {1}";
            // 
            // GroupText
            // 
            this.GroupText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.GroupText.Name = "GroupText";
            this.GroupText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tableComparisonMatrix});
            this.Detail2.HeightF = 25F;
            this.Detail2.Name = "Detail2";
            this.Detail2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint);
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
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3,
            this.xrLabel2,
            this.xrPageInfo2,
            this.ProgramTitleForHeader,
            this.xrPanel4,
            this.txtStudentTitle,
            this.xrLabel6,
            this.picLogo1});
            this.Detail.HeightF = 183.8565F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            // 
            // xrLabel3
            // 
            this.xrLabel3.CanShrink = true;
            this.xrLabel3.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(400.0008F, 26.00001F);
            this.xrLabel3.Multiline = true;
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(350F, 26F);
            this.xrLabel3.StyleName = "GroupHeader3Bold";
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UsePadding = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "[Parameters.ReportSubTitle]";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(597.92F, 126.6667F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(39.5766F, 18.00002F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.Text = "Date:";
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(637.4966F, 126.6667F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo2.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(112.4966F, 18F);
            this.xrPageInfo2.StylePriority.UseFont = false;
            this.xrPageInfo2.TextFormatString = "{0:M/d/yyyy}";
            // 
            // ProgramTitleForHeader
            // 
            this.ProgramTitleForHeader.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermProgramDisplay]")});
            this.ProgramTitleForHeader.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.ProgramTitleForHeader.LocationFloat = new DevExpress.Utils.PointFloat(322.9167F, 126.6667F);
            this.ProgramTitleForHeader.Name = "ProgramTitleForHeader";
            this.ProgramTitleForHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.ProgramTitleForHeader.SizeF = new System.Drawing.SizeF(275.0034F, 18F);
            this.ProgramTitleForHeader.StyleName = "GroupTextBold";
            this.ProgramTitleForHeader.StylePriority.UseFont = false;
            this.ProgramTitleForHeader.StylePriority.UsePadding = false;
            this.ProgramTitleForHeader.StylePriority.UseTextAlignment = false;
            this.ProgramTitleForHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.ProgramTitleForHeader.Visible = false;
            // 
            // xrPanel4
            // 
            this.xrPanel4.CanShrink = true;
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel16});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 156.8565F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.SizeF = new System.Drawing.SizeF(749.9998F, 17F);
            // 
            // xrLabel16
            // 
            this.xrLabel16.CanShrink = true;
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(750F, 17F);
            this.xrLabel16.StyleName = "GroupTextBigger";
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.Text = "[Parameters.ReportMessageHeader]";
            // 
            // txtStudentTitle
            // 
            this.txtStudentTitle.CanShrink = true;
            this.txtStudentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.txtStudentTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStudentTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 126.6667F);
            this.txtStudentTitle.Name = "txtStudentTitle";
            this.txtStudentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.txtStudentTitle.SizeF = new System.Drawing.SizeF(322.9167F, 18F);
            this.txtStudentTitle.StyleName = "GroupTextBold";
            this.txtStudentTitle.StylePriority.UseFont = false;
            this.txtStudentTitle.StylePriority.UsePadding = false;
            this.txtStudentTitle.StylePriority.UseTextAlignment = false;
            this.txtStudentTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtStudentTitle.TextFormatString = "Student: {0}";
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
            this.xrLabel6.Text = "[Parameters.ReportTitle]";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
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
            // GroupHeader3Bold
            // 
            this.GroupHeader3Bold.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPanel1
            // 
            this.xrPanel1.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel1.CanShrink = true;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCourseTitle});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPanel1.SizeF = new System.Drawing.SizeF(749.9932F, 23F);
            this.xrPanel1.StylePriority.UseBackColor = false;
            this.xrPanel1.StylePriority.UsePadding = false;
            // 
            // GroupHeader1BoldItalic
            // 
            this.GroupHeader1BoldItalic.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            // 
            // GreyBackground
            // 
            this.GreyBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.GreyBackground.Name = "GreyBackground";
            // 
            // GroupHeader4Bold
            // 
            this.GroupHeader4Bold.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTitleB
            // 
            this.GroupTitleB.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupTitleB.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 1, 0, 100F);
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // FootnoteText
            // 
            this.FootnoteText.Font = new System.Drawing.Font("Arial", 8F);
            this.FootnoteText.ForeColor = System.Drawing.Color.Black;
            this.FootnoteText.Name = "FootnoteText";
            this.FootnoteText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.FootnoteText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPanel5
            // 
            this.xrPanel5.CanShrink = true;
            this.xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1});
            this.xrPanel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10F);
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
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 25F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportTitles
            // 
            this.ReportTitles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ReportTitles.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ReportTitles.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitles.ForeColor = System.Drawing.Color.Green;
            this.ReportTitles.Name = "ReportTitles";
            // 
            // GroupTitleA
            // 
            this.GroupTitleA.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleA.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 1, 0, 100F);
            // 
            // txtTeacherTitle
            // 
            this.txtTeacherTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtTeacherTitle.CanShrink = true;
            this.txtTeacherTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TeacherTitle]")});
            this.txtTeacherTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 35F);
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
            this.txtTeacherTitle.Visible = false;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Font = new System.Drawing.Font("Arial", 16F);
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.GroupHeader1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // DetailMatrix
            // 
            this.DetailMatrix.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2});
            this.DetailMatrix.DataMember = "Items.Matrices";
            this.DetailMatrix.DataSource = this.objectDataSource1;
            this.DetailMatrix.Level = 0;
            this.DetailMatrix.Name = "DetailMatrix";
            this.DetailMatrix.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // ReportTitle
            // 
            this.ReportTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitle.Name = "ReportTitle";
            // 
            // TitleMedium
            // 
            this.TitleMedium.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleMedium.Name = "TitleMedium";
            this.TitleMedium.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupHeader4BoldItalic
            // 
            this.GroupHeader4BoldItalic.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.GroupHeader4BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // ProgramTitle
            // 
            this.ProgramTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.ProgramTitle.Name = "ProgramTitle";
            this.ProgramTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.ProgramTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupTextBold
            // 
            this.GroupTextBold.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBold.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupTextBold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TopMarginStyle
            //
            this.TopMarginStyle.Name = "TopMarginStyle";
            this.TopMarginStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 150, 0, 100F);

            this.OddRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.OddRow.Name = "OddRow";
            this.OddRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);

            this.GroupTextBigger.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTextBigger.Name = "GroupTextBigger";
            this.GroupTextBigger.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupTextBigger.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // 
            // footerStudent
            // 
            this.footerStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel5});
            this.footerStudent.Expanded = false;
            this.footerStudent.HeightF = 26.66667F;
            this.footerStudent.Name = "footerStudent";
            this.footerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            this.footerStudent.Visible = false;
            // 
            // TitleVeryLarge
            // 
            this.TitleVeryLarge.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleVeryLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // Detail1
            // 
            this.Detail1.BackColor = System.Drawing.Color.Transparent;
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTeacherTitle,
            this.xrPanel1});
            this.Detail1.HeightF = 53F;
            this.Detail1.Name = "Detail1";
            this.Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentSubOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("CourseTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail1.StylePriority.UseBackColor = false;
            this.Detail1.StylePriority.UseBorders = false;
            this.Detail1.Visible = false;
            // 
            // GroupTextBoldItalic
            // 
            this.GroupTextBoldItalic.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBoldItalic.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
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
            // TopMargin
            // 
            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // DetailReportForItems
            // 
            this.DetailReportForItems.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.DetailMatrix});
            this.DetailReportForItems.DataMember = "Items";
            this.DetailReportForItems.DataSource = this.objectDataSource1;
            this.DetailReportForItems.Level = 0;
            this.DetailReportForItems.Name = "DetailReportForItems";
            this.DetailReportForItems.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 20, 100F);
            this.DetailReportForItems.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            // 
            // EndOfSemesterMatrixNarrativeOnlyReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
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
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.EndOfSemesterMatrixNarrativeOnlyReport_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableComparisonMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        public class TitleFontPickList : Common.Admin.Views.PickList
        {
            public const string ARIAL = "Arial";
            public const string TIMESNEWROMAN = "Times New Roman";
            public const string SAGITTAR = "Sagittar";
            public override List<Common.Admin.Views.PickListItem> GetItems(object key)
            {
                return new List<Common.Admin.Views.PickListItem>
                {
                    new Common.Admin.Views.PickListItem(ARIAL, ARIAL),
                    new Common.Admin.Views.PickListItem(TIMESNEWROMAN, TIMESNEWROMAN),
                    new Common.Admin.Views.PickListItem(SAGITTAR, SAGITTAR)

                };
            }
        }
        #endregion

        private XRControlStyle TranscriptMainHeaders;
        private XRLabel txtCourseTitle;
        private XRControlStyle TranscriptSchoolTitle;
        private XRControlStyle GroupHeader4;
        private XRPictureBox picLogo1;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRControlStyle MiniText;
        private XRControlStyle TranscriptSummaryHeaderGrey;
        private XRControlStyle TitleLarge;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel17;
        private XRPageInfo xrPageInfo1;
        private XRControlStyle GroupText;
        private DetailBand Detail2;
        private XRTable tableComparisonMatrix;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private DetailBand Detail;
        private XRLabel ProgramTitleForHeader;
        private XRPanel xrPanel4;
        private XRLabel xrLabel16;
        private XRLabel txtStudentTitle;
        private XRLabel xrLabel6;
        private XRControlStyle TranscriptSummaryHeaderBlack;
        private XRControlStyle GroupHeader3Bold;
        private XRPanel xrPanel1;
        private XRControlStyle GroupHeader1BoldItalic;
        private XRControlStyle GreyBackground;
        private XRControlStyle GroupHeader4Bold;
        private XRControlStyle GroupTitleB;
        private XRControlStyle GroupHeader3;
        private XRControlStyle FootnoteText;
        private XRPanel xrPanel5;
        private XRLabel xrLabel1;
        private BottomMarginBand BottomMargin;
        private XRControlStyle ReportTitles;
        private XRControlStyle GroupTitleA;
        private XRLabel txtTeacherTitle;
        private XRControlStyle GroupHeader1;
        private DetailReportBand DetailMatrix;
        private XRControlStyle ReportTitle;
        private XRControlStyle TitleMedium;
        private XRControlStyle GroupHeader4BoldItalic;
        private XRControlStyle ProgramTitle;
        private XRControlStyle GroupTextBold;
        private XRControlStyle TopMarginStyle;
        private XRControlStyle OddRow;
        private XRControlStyle GroupTextBigger;
        private GroupFooterBand footerStudent;
        private XRControlStyle TitleVeryLarge;
        private XRControlStyle GroupHeader2;
        private DetailBand Detail1;
        private XRControlStyle GroupTextBoldItalic;
        private XRControlStyle GroupHeader3BoldItalic;
        private XRControlStyle CenteredVeryLargeTitle;
        private TopMarginBand TopMargin;
        private DetailReportBand DetailReportForItems;
        private XRLabel xrLabel2;
        private XRPageInfo xrPageInfo2;
        private XRLabel xrLabel3;
    }
}
