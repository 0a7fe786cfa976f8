namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    partial class EndOfSemesterLearnerProfileReport
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EndOfSemesterLearnerProfileReport));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.txtAdvisorTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtAttendanceTop = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.picLogo1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.panelAbsent = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.headerStudent = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            this.picMainLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtCoverStudentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCoverSchoolName = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCoverTermProgramDisplay = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCoverSchoolAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.bandMatrixScaleKeys = new DevExpress.XtraReports.UI.SubBand();
            this.txtAllScaleKeys = new DevExpress.XtraReports.UI.XRRichText();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.footerStudent = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtAttendanceBottom = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReportForItems = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrRichText1 = new DevExpress.XtraReports.UI.XRRichText();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlOctoberMatrixTitles1 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseDescriptionHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.subreportMatrices = new DevExpress.XtraReports.UI.XRSubreport();
            this.subreportComparisonMatrices = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtCourseTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlCourseDescription = new DevExpress.XtraReports.UI.XRPanel();
            this.rtCourseDescription = new DevExpress.XtraReports.UI.XRRichText();
            this.pnlAssessment = new DevExpress.XtraReports.UI.XRPanel();
            this.txtAssessment = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlStudentNarrative = new DevExpress.XtraReports.UI.XRPanel();
            this.rtStudentNarrativeUpper = new DevExpress.XtraReports.UI.XRRichText();
            this.xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.panelComments = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlOctoberMatrixTitles2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlMarchMatrixTitles1 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlMarchMatrixTitles2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            this.headerDepartment = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.txtDepartmentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReportGradebook = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail4 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.GradebookFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.GradebookGroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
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
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            ((System.ComponentModel.ISupportInitialize)(this.txtAllScaleKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtCourseDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentNarrativeUpper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAdvisorTitle,
            this.xrLabel14,
            this.xrPanel4,
            this.xrPanel6,
            this.txtStudentTitle,
            this.xrLabel6,
            this.picLogo1});
            this.Detail.HeightF = 198.4398F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            // 
            // txtAdvisorTitle
            // 
            this.txtAdvisorTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtAdvisorTitle.CanShrink = true;
            this.txtAdvisorTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AdvisorFullName]")});
            this.txtAdvisorTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.txtAdvisorTitle.LocationFloat = new DevExpress.Utils.PointFloat(400F, 72F);
            this.txtAdvisorTitle.Multiline = true;
            this.txtAdvisorTitle.Name = "txtAdvisorTitle";
            this.txtAdvisorTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 3, 0, 0, 100F);
            this.txtAdvisorTitle.SizeF = new System.Drawing.SizeF(350F, 18F);
            this.txtAdvisorTitle.StyleName = "GroupTextBold";
            this.txtAdvisorTitle.StylePriority.UseBackColor = false;
            this.txtAdvisorTitle.StylePriority.UseFont = false;
            this.txtAdvisorTitle.StylePriority.UsePadding = false;
            this.txtAdvisorTitle.StylePriority.UseTextAlignment = false;
            this.txtAdvisorTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtAdvisorTitle.TextFormatString = "Teacher(s): {0}";
            // 
            // xrLabel14
            // 
            this.xrLabel14.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermProgramDisplay]")});
            this.xrLabel14.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(399.9942F, 43.99999F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(350F, 18F);
            this.xrLabel14.StyleName = "GroupTextBold";
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UsePadding = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPanel4
            // 
            this.xrPanel4.CanShrink = true;
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel16});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 169.9815F);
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
            // xrPanel6
            // 
            this.xrPanel6.CanShrink = true;
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceTop});
            this.xrPanel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 110F);
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.SizeF = new System.Drawing.SizeF(298F, 30.35186F);
            // 
            // txtAttendanceTop
            // 
            this.txtAttendanceTop.CanShrink = true;
            this.txtAttendanceTop.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AttendanceSummary]")});
            this.txtAttendanceTop.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtAttendanceTop.Name = "txtAttendanceTop";
            this.txtAttendanceTop.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAttendanceTop.SizeF = new System.Drawing.SizeF(298F, 29.72684F);
            this.txtAttendanceTop.StyleName = "GroupTextBigger";
            this.txtAttendanceTop.TextFormatString = "Attendance: {0}";
            this.txtAttendanceTop.Visible = false;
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
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // picLogo1
            // 
            this.picLogo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.SizeF = new System.Drawing.SizeF(298F, 110F);
            this.picLogo1.Visible = false;
            // 
            // panelAbsent
            // 
            this.panelAbsent.CanShrink = true;
            this.panelAbsent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine3,
            this.xrLine2,
            this.xrLabel15});
            this.panelAbsent.LocationFloat = new DevExpress.Utils.PointFloat(550.0013F, 70.5F);
            this.panelAbsent.Name = "panelAbsent";
            this.panelAbsent.SizeF = new System.Drawing.SizeF(197F, 38F);
            this.panelAbsent.Visible = false;
            // 
            // xrLine3
            // 
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(163.14F, 34.72F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new System.Drawing.SizeF(33.85413F, 3.277832F);
            // 
            // xrLine2
            // 
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(163.14F, 11.72F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(33.85413F, 3.277832F);
            // 
            // xrLabel15
            // 
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(96.99F, 23F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(66.15F, 13F);
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Tardy:";
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrLabel7
            // 
            this.xrLabel7.CanShrink = true;
            this.xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TermProgramDisplayShort")});
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(298F, 53.75F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(449F, 16.75F);
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // headerStudent
            // 
            this.headerStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel23,
            this.xrLabel22,
            this.picMainLogo,
            this.txtCoverStudentTitle,
            this.txtCoverSchoolName,
            this.txtCoverTermProgramDisplay,
            this.txtCoverSchoolAddress});
            this.headerStudent.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("OrderingNumber", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.headerStudent.HeightF = 754F;
            this.headerStudent.Name = "headerStudent";
            this.headerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBandExceptFirstEntry;
            this.headerStudent.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.bandMatrixScaleKeys});
            this.headerStudent.Visible = false;
            // 
            // xrLabel23
            // 
            this.xrLabel23.CanShrink = true;
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0F, 721F);
            this.xrLabel23.Multiline = true;
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.xrLabel23.StyleName = "GroupHeader2";
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "[Parameters.ReportTitle]";
            this.xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel22
            // 
            this.xrLabel22.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermTitle]")});
            this.xrLabel22.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0F, 627F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel22.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.xrLabel22.StyleName = "GroupHeader2";
            this.xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // picMainLogo
            // 
            this.picMainLogo.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this.picMainLogo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 198.71F);
            this.picMainLogo.Name = "picMainLogo";
            this.picMainLogo.SizeF = new System.Drawing.SizeF(749.9997F, 277.0833F);
            this.picMainLogo.Visible = false;
            // 
            // txtCoverStudentTitle
            // 
            this.txtCoverStudentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.txtCoverStudentTitle.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold);
            this.txtCoverStudentTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 510F);
            this.txtCoverStudentTitle.Name = "txtCoverStudentTitle";
            this.txtCoverStudentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverStudentTitle.SizeF = new System.Drawing.SizeF(749.9998F, 69.87503F);
            this.txtCoverStudentTitle.StyleName = "TitleVeryLarge";
            this.txtCoverStudentTitle.StylePriority.UseTextAlignment = false;
            this.txtCoverStudentTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCoverSchoolName
            // 
            this.txtCoverSchoolName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolName]")});
            this.txtCoverSchoolName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.txtCoverSchoolName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 660F);
            this.txtCoverSchoolName.Name = "txtCoverSchoolName";
            this.txtCoverSchoolName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverSchoolName.SizeF = new System.Drawing.SizeF(749.9998F, 22.99994F);
            this.txtCoverSchoolName.StyleName = "GroupHeader2";
            this.txtCoverSchoolName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCoverTermProgramDisplay
            // 
            this.txtCoverTermProgramDisplay.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermProgramDisplay]")});
            this.txtCoverTermProgramDisplay.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.txtCoverTermProgramDisplay.LocationFloat = new DevExpress.Utils.PointFloat(0F, 590F);
            this.txtCoverTermProgramDisplay.Name = "txtCoverTermProgramDisplay";
            this.txtCoverTermProgramDisplay.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverTermProgramDisplay.SizeF = new System.Drawing.SizeF(749.9998F, 32.00006F);
            this.txtCoverTermProgramDisplay.StyleName = "TitleMedium";
            this.txtCoverTermProgramDisplay.StylePriority.UseTextAlignment = false;
            this.txtCoverTermProgramDisplay.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCoverSchoolAddress
            // 
            this.txtCoverSchoolAddress.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolAddress]")});
            this.txtCoverSchoolAddress.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.txtCoverSchoolAddress.LocationFloat = new DevExpress.Utils.PointFloat(0F, 688F);
            this.txtCoverSchoolAddress.Name = "txtCoverSchoolAddress";
            this.txtCoverSchoolAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverSchoolAddress.SizeF = new System.Drawing.SizeF(749.9998F, 23F);
            this.txtCoverSchoolAddress.StyleName = "GroupHeader2";
            this.txtCoverSchoolAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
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
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.TopMargin.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.TopMargin_BeforePrint);
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 25F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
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
            this.xrPageInfo1.RunningBand = this.headerStudent;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(91.55096F, 23F);
            this.xrPageInfo1.StyleName = "GroupText";
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrPageInfo1.TextFormatString = "Page {0} of {1}";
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
            // xrPanel10
            // 
            this.xrPanel10.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel10.CanShrink = true;
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10});
            this.xrPanel10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(IsNullOrEmpty([TranscriptSummary]), \'False\', ?)")});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947286F, 32.99999F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new System.Drawing.SizeF(749.9999F, 26.99991F);
            this.xrPanel10.StylePriority.UseBackColor = false;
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
            // xrPanel9
            // 
            this.xrPanel9.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel9.CanShrink = true;
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceBottom});
            this.xrPanel9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(IsNullOrEmpty([AttendanceSummary]), \'False\', ?)")});
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947286F, 0F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new System.Drawing.SizeF(749.9998F, 33.00005F);
            this.xrPanel9.StylePriority.UseBackColor = false;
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
            // DetailReportForItems
            // 
            this.DetailReportForItems.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.headerDepartment,
            this.DetailReportGradebook});
            this.DetailReportForItems.DataMember = "Items";
            this.DetailReportForItems.DataSource = this.objectDataSource1;
            this.DetailReportForItems.Level = 0;
            this.DetailReportForItems.Name = "DetailReportForItems";
            // 
            // Detail1
            // 
            this.Detail1.BackColor = System.Drawing.Color.Transparent;
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrRichText1,
            this.xrLabel30,
            this.pnlOctoberMatrixTitles1,
            this.txtCourseDescriptionHeader,
            this.subreportMatrices,
            this.subreportComparisonMatrices,
            this.xrPanel1,
            this.pnlCourseDescription,
            this.pnlAssessment,
            this.pnlStudentNarrative,
            this.xrPanel11,
            this.panelComments,
            this.pnlOctoberMatrixTitles2,
            this.pnlMarchMatrixTitles1,
            this.pnlMarchMatrixTitles2});
            this.Detail1.HeightF = 176.3691F;
            this.Detail1.Name = "Detail1";
            this.Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentSubOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("CourseTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail1.StylePriority.UseBackColor = false;
            this.Detail1.StylePriority.UseBorders = false;
            this.Detail1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail1_BeforePrint_1);
            // 
            // xrRichText1
            // 
            this.xrRichText1.CanShrink = true;
            this.xrRichText1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[SecondNarrativeText]")});
            this.xrRichText1.Font = new System.Drawing.Font("Arial", 10F);
            this.xrRichText1.LocationFloat = new DevExpress.Utils.PointFloat(0.01088778F, 136.6192F);
            this.xrRichText1.Name = "xrRichText1";
            this.xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            this.xrRichText1.SizeF = new System.Drawing.SizeF(749.9898F, 16.74992F);
            // 
            // xrLabel30
            // 
            this.xrLabel30.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(0F, 118.5F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 10, 0, 100F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(390F, 16.75F);
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.StylePriority.UsePadding = false;
            this.xrLabel30.Text = "[Parameters.SecondNarrativeHeader]";
            // 
            // pnlOctoberMatrixTitles1
            // 
            this.pnlOctoberMatrixTitles1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel24,
            this.xrLabel21});
            this.pnlOctoberMatrixTitles1.LocationFloat = new DevExpress.Utils.PointFloat(402.3114F, 32.52003F);
            this.pnlOctoberMatrixTitles1.Name = "pnlOctoberMatrixTitles1";
            this.pnlOctoberMatrixTitles1.SizeF = new System.Drawing.SizeF(97.92F, 26.48F);
            // 
            // xrLabel24
            // 
            this.xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(0F, 5.722046E-05F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel24.SizeF = new System.Drawing.SizeF(59.18979F, 26.48F);
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.Text = "[Parameters.MatrixTitle]";
            this.xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(59.18979F, 5.722046E-05F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(38.73F, 26.48F);
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "[Parameters.MatrixScaleLeftValue]";
            this.xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // txtCourseDescriptionHeader
            // 
            this.txtCourseDescriptionHeader.CanShrink = true;
            this.txtCourseDescriptionHeader.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Italic);
            this.txtCourseDescriptionHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 33F);
            this.txtCourseDescriptionHeader.Multiline = true;
            this.txtCourseDescriptionHeader.Name = "txtCourseDescriptionHeader";
            this.txtCourseDescriptionHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCourseDescriptionHeader.SizeF = new System.Drawing.SizeF(389.9973F, 15.99999F);
            this.txtCourseDescriptionHeader.StylePriority.UseFont = false;
            this.txtCourseDescriptionHeader.Text = "[Parameters.CourseDescriptionHeader]";
            // 
            // subreportMatrices
            // 
            this.subreportMatrices.LocationFloat = new DevExpress.Utils.PointFloat(500.2314F, 32.51737F);
            this.subreportMatrices.Name = "subreportMatrices";
            this.subreportMatrices.SizeF = new System.Drawing.SizeF(161.3476F, 26.48266F);
            this.subreportMatrices.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.subreportMatrices_BeforePrint);
            // 
            // subreportComparisonMatrices
            // 
            this.subreportComparisonMatrices.LocationFloat = new DevExpress.Utils.PointFloat(500.231F, 59.00015F);
            this.subreportComparisonMatrices.Name = "subreportComparisonMatrices";
            this.subreportComparisonMatrices.SizeF = new System.Drawing.SizeF(161.3F, 26.48F);
            this.subreportComparisonMatrices.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.subreportComparisonMatrices_BeforePrint);
            // 
            // xrPanel1
            // 
            this.xrPanel1.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel1.CanShrink = true;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCourseTitle});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947286F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPanel1.SizeF = new System.Drawing.SizeF(749.9999F, 23F);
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
            // 
            // pnlCourseDescription
            // 
            this.pnlCourseDescription.CanShrink = true;
            this.pnlCourseDescription.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtCourseDescription});
            this.pnlCourseDescription.KeepTogether = false;
            this.pnlCourseDescription.LocationFloat = new DevExpress.Utils.PointFloat(0F, 59F);
            this.pnlCourseDescription.Name = "pnlCourseDescription";
            this.pnlCourseDescription.SizeF = new System.Drawing.SizeF(389.9989F, 16.75F);
            // 
            // rtCourseDescription
            // 
            this.rtCourseDescription.CanShrink = true;
            this.rtCourseDescription.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[CourseDescription]")});
            this.rtCourseDescription.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Italic);
            this.rtCourseDescription.LocationFloat = new DevExpress.Utils.PointFloat(24.58315F, 0F);
            this.rtCourseDescription.Name = "rtCourseDescription";
            this.rtCourseDescription.SerializableRtfString = resources.GetString("rtCourseDescription.SerializableRtfString");
            this.rtCourseDescription.SizeF = new System.Drawing.SizeF(365.4142F, 16.75003F);
            this.rtCourseDescription.StylePriority.UseFont = false;
            // 
            // pnlAssessment
            // 
            this.pnlAssessment.CanShrink = true;
            this.pnlAssessment.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAssessment});
            this.pnlAssessment.LocationFloat = new DevExpress.Utils.PointFloat(549.9906F, 153.3691F);
            this.pnlAssessment.Name = "pnlAssessment";
            this.pnlAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.pnlAssessment.SizeF = new System.Drawing.SizeF(200F, 23F);
            this.pnlAssessment.StylePriority.UsePadding = false;
            // 
            // txtAssessment
            // 
            this.txtAssessment.CanShrink = true;
            this.txtAssessment.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AssessmentTitle]")});
            this.txtAssessment.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtAssessment.Name = "txtAssessment";
            this.txtAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 2, 0, 100F);
            this.txtAssessment.SizeF = new System.Drawing.SizeF(200F, 23F);
            this.txtAssessment.StyleName = "GroupTextBigger";
            this.txtAssessment.StylePriority.UsePadding = false;
            this.txtAssessment.StylePriority.UseTextAlignment = false;
            this.txtAssessment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtAssessment.TextFormatString = "Assessment: {0}";
            this.txtAssessment.Visible = false;
            // 
            // pnlStudentNarrative
            // 
            this.pnlStudentNarrative.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.pnlStudentNarrative.CanShrink = true;
            this.pnlStudentNarrative.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtStudentNarrativeUpper});
            this.pnlStudentNarrative.KeepTogether = false;
            this.pnlStudentNarrative.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947285F, 101.75F);
            this.pnlStudentNarrative.Name = "pnlStudentNarrative";
            this.pnlStudentNarrative.SizeF = new System.Drawing.SizeF(749.9999F, 16.75001F);
            this.pnlStudentNarrative.StylePriority.UseBorders = false;
            // 
            // rtStudentNarrativeUpper
            // 
            this.rtStudentNarrativeUpper.CanShrink = true;
            this.rtStudentNarrativeUpper.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[NarrativeText]")});
            this.rtStudentNarrativeUpper.Font = new System.Drawing.Font("Arial", 10F);
            this.rtStudentNarrativeUpper.LocationFloat = new DevExpress.Utils.PointFloat(0.01009305F, 0F);
            this.rtStudentNarrativeUpper.Name = "rtStudentNarrativeUpper";
            this.rtStudentNarrativeUpper.SerializableRtfString = resources.GetString("rtStudentNarrativeUpper.SerializableRtfString");
            this.rtStudentNarrativeUpper.SizeF = new System.Drawing.SizeF(744.9882F, 16.74992F);
            // 
            // xrPanel11
            // 
            this.xrPanel11.CanShrink = true;
            this.xrPanel11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel18});
            this.xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(0F, 159.6191F);
            this.xrPanel11.Name = "xrPanel11";
            this.xrPanel11.SizeF = new System.Drawing.SizeF(390F, 16.75F);
            // 
            // xrLabel18
            // 
            this.xrLabel18.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel18.CanShrink = true;
            this.xrLabel18.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CourseAttendanceSummary]")});
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel18.Multiline = true;
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.xrLabel18.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this.xrLabel18.SizeF = new System.Drawing.SizeF(389.9989F, 16.74998F);
            this.xrLabel18.StyleName = "GroupTextBigger";
            this.xrLabel18.StylePriority.UseBackColor = false;
            this.xrLabel18.StylePriority.UsePadding = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopJustify;
            this.xrLabel18.TextFormatString = "{0}";
            this.xrLabel18.Visible = false;
            // 
            // panelComments
            // 
            this.panelComments.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel20});
            this.panelComments.LocationFloat = new DevExpress.Utils.PointFloat(0F, 85F);
            this.panelComments.Name = "panelComments";
            this.panelComments.SizeF = new System.Drawing.SizeF(390F, 16.75F);
            this.panelComments.Visible = false;
            this.panelComments.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint);
            // 
            // xrLabel20
            // 
            this.xrLabel20.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 0, 100F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(390F, 16.75F);
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UsePadding = false;
            this.xrLabel20.Text = "[Parameters.NarrativeHeader]";
            this.xrLabel20.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabel20_BeforePrint);
            // 
            // pnlOctoberMatrixTitles2
            // 
            this.pnlOctoberMatrixTitles2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel26});
            this.pnlOctoberMatrixTitles2.LocationFloat = new DevExpress.Utils.PointFloat(661.5789F, 32.52009F);
            this.pnlOctoberMatrixTitles2.Name = "pnlOctoberMatrixTitles2";
            this.pnlOctoberMatrixTitles2.SizeF = new System.Drawing.SizeF(88.42175F, 26.48F);
            // 
            // xrLabel26
            // 
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(0.001281738F, 0F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(88.42053F, 26.48F);
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "[Parameters.MatrixScaleRightValue]";
            this.xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // pnlMarchMatrixTitles1
            // 
            this.pnlMarchMatrixTitles1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel25,
            this.xrLabel27});
            this.pnlMarchMatrixTitles1.LocationFloat = new DevExpress.Utils.PointFloat(402.3112F, 59.00009F);
            this.pnlMarchMatrixTitles1.Name = "pnlMarchMatrixTitles1";
            this.pnlMarchMatrixTitles1.SizeF = new System.Drawing.SizeF(97.92F, 26.48F);
            // 
            // xrLabel25
            // 
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(0F, 5.722046E-05F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(59.18979F, 26.48F);
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "[Parameters.ComparisonMatrixTitle]";
            this.xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel27
            // 
            this.xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(59.18979F, 5.722046E-05F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel27.SizeF = new System.Drawing.SizeF(38.73F, 26.48F);
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.Text = "[Parameters.ComparisonMatrixScaleLeftValue]";
            this.xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // pnlMarchMatrixTitles2
            // 
            this.pnlMarchMatrixTitles2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel28});
            this.pnlMarchMatrixTitles2.LocationFloat = new DevExpress.Utils.PointFloat(661.579F, 59.00015F);
            this.pnlMarchMatrixTitles2.Name = "pnlMarchMatrixTitles2";
            this.pnlMarchMatrixTitles2.SizeF = new System.Drawing.SizeF(88.42175F, 26.48F);
            // 
            // xrLabel28
            // 
            this.xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel28.SizeF = new System.Drawing.SizeF(88.42053F, 26.48F);
            this.xrLabel28.StylePriority.UseTextAlignment = false;
            this.xrLabel28.Text = "[Parameters.ComparisonMatrixScaleRightValue]";
            this.xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // headerDepartment
            // 
            this.headerDepartment.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtDepartmentTitle});
            this.headerDepartment.Expanded = false;
            this.headerDepartment.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("DepartmentID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.headerDepartment.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.headerDepartment.HeightF = 25F;
            this.headerDepartment.Name = "headerDepartment";
            // 
            // txtDepartmentTitle
            // 
            this.txtDepartmentTitle.CanShrink = true;
            this.txtDepartmentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DepartmentTitle]")});
            this.txtDepartmentTitle.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold);
            this.txtDepartmentTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtDepartmentTitle.Name = "txtDepartmentTitle";
            this.txtDepartmentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.txtDepartmentTitle.SizeF = new System.Drawing.SizeF(750.0005F, 25F);
            this.txtDepartmentTitle.StyleName = "GroupHeader3Bold";
            this.txtDepartmentTitle.StylePriority.UsePadding = false;
            this.txtDepartmentTitle.Visible = false;
            // 
            // DetailReportGradebook
            // 
            this.DetailReportGradebook.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail3,
            this.ReportHeader,
            this.DetailReport1,
            this.GradebookGroupHeader});
            this.DetailReportGradebook.DataMember = "Items.GradebookCategories";
            this.DetailReportGradebook.DataSource = this.objectDataSource1;
            this.DetailReportGradebook.Level = 0;
            this.DetailReportGradebook.Name = "DetailReportGradebook";
            this.DetailReportGradebook.Visible = false;
            this.DetailReportGradebook.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailReportGradebook_BeforePrint);
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3});
            this.Detail3.HeightF = 20.20836F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel3
            // 
            this.xrLabel3.CanShrink = true;
            this.xrLabel3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.xrLabel3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(24.58315F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(725.4163F, 20.20836F);
            this.xrLabel3.StyleName = "GroupText";
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UsePadding = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            this.ReportHeader.HeightF = 0F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail4,
            this.GradebookFooter});
            this.DetailReport1.DataMember = "Items.GradebookCategories.Entries";
            this.DetailReport1.DataSource = this.objectDataSource1;
            this.DetailReport1.Level = 0;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel2});
            this.Detail4.HeightF = 23F;
            this.Detail4.Name = "Detail4";
            // 
            // xrPanel2
            // 
            this.xrPanel2.CanShrink = true;
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrLabel5,
            this.xrLabel11});
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(36.99896F, 0F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.SizeF = new System.Drawing.SizeF(713.001F, 23F);
            // 
            // xrLabel4
            // 
            this.xrLabel4.CanShrink = true;
            this.xrLabel4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 10, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(215F, 23F);
            this.xrLabel4.StyleName = "GroupText";
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.CanShrink = true;
            this.xrLabel5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PointsDisplay]")});
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(215F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(82F, 23F);
            this.xrLabel5.StyleName = "GroupText";
            this.xrLabel5.StylePriority.UsePadding = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel5.TextFormatString = "{0:F0}";
            // 
            // xrLabel11
            // 
            this.xrLabel11.CanShrink = true;
            this.xrLabel11.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalPointsDisplay]")});
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(297F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(59.99997F, 23F);
            this.xrLabel11.StyleName = "GroupText";
            this.xrLabel11.StylePriority.UsePadding = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel11.TextFormatString = "/ {0:F0}";
            // 
            // GradebookFooter
            // 
            this.GradebookFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1,
            this.xrPanel3});
            this.GradebookFooter.HeightF = 43F;
            this.GradebookFooter.Name = "GradebookFooter";
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(36.99897F, 0F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(400.9584F, 9.999974F);
            // 
            // xrPanel3
            // 
            this.xrPanel3.CanShrink = true;
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel13,
            this.xrLabel8,
            this.xrLabel9,
            this.xrLabel12});
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(36.99895F, 9.999974F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(713.0016F, 23F);
            // 
            // xrLabel13
            // 
            this.xrLabel13.CanShrink = true;
            this.xrLabel13.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Items.GradebookCategories.PercentDisplay]")});
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(357F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(43.95844F, 23F);
            this.xrLabel13.StyleName = "GroupText";
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel13.TextFormatString = "({0})";
            // 
            // xrLabel8
            // 
            this.xrLabel8.CanShrink = true;
            this.xrLabel8.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Items.GradebookCategories.Points]")});
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(215F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(81.99997F, 23F);
            this.xrLabel8.StyleName = "GroupText";
            this.xrLabel8.StylePriority.UsePadding = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel8.TextFormatString = "{0:F0}";
            // 
            // xrLabel9
            // 
            this.xrLabel9.CanShrink = true;
            this.xrLabel9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Items.GradebookCategories.TotalPoints]")});
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(297F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(60F, 23F);
            this.xrLabel9.StyleName = "GroupText";
            this.xrLabel9.StylePriority.UsePadding = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel9.TextFormatString = "/ {0:F0}";
            // 
            // xrLabel12
            // 
            this.xrLabel12.CanShrink = true;
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 10, 0, 0, 100F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(215F, 23F);
            this.xrLabel12.StyleName = "GroupText";
            this.xrLabel12.StylePriority.UsePadding = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "Overall Category Score:";
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // GradebookGroupHeader
            // 
            this.GradebookGroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2});
            this.GradebookGroupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WholePage;
            this.GradebookGroupHeader.HeightF = 16.75F;
            this.GradebookGroupHeader.KeepTogether = true;
            this.GradebookGroupHeader.Name = "GradebookGroupHeader";
            // 
            // xrLabel2
            // 
            this.xrLabel2.CanShrink = true;
            this.xrLabel2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Items.GradebookOverallPercentageDisplay]")});
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(10.00061F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(740F, 16.75F);
            this.xrLabel2.StyleName = "GroupHeader4Bold";
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel2.TextFormatString = "Overall Gradebook Score: {0}";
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
            this.TranscriptSchoolTitle.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.TitleMedium.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TitleLarge
            // 
            this.TitleLarge.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            this.TitleLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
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
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel17,
            this.xrPageInfo1});
            this.PageFooter.HeightF = 23F;
            this.PageFooter.Name = "PageFooter";
            // 
            // EndOfSemesterLearnerProfileReport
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
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.EndOfSemesterStyle1Report_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.txtAllScaleKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtCourseDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentNarrativeUpper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        public class ShowAttendancePickList : Galsanex.Common.Admin.Views.PickList
        {
            public const string NONE = "No";
            public const string BEGINNING = "Beginning";
            public const string END = "End";
            public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
            {
                return new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>()
                    { new Galsanex.Common.Admin.Views.PickListItem("Hide", NONE),
                      new Galsanex.Common.Admin.Views.PickListItem("Show", BEGINNING),
                    };
            }
        }
        public class AttendanceStylePickList : Galsanex.Common.Admin.Views.PickList
        {
            public const string TERM = "Term";
            public const string SUMMARY = "Summary";
            public const string YEAR = "YearOnly";
            public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
            {
                return new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>()
                    { new Galsanex.Common.Admin.Views.PickListItem("Show Term Only", Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester.EndOfSemesterLearnerProfileReport.AttendanceStylePickList.TERM),
                      new Galsanex.Common.Admin.Views.PickListItem("Show Term plus School Year Summary", Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester.EndOfSemesterLearnerProfileReport.AttendanceStylePickList.SUMMARY),
                      new Galsanex.Common.Admin.Views.PickListItem("Show School Year Only", Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester.EndOfSemesterLearnerProfileReport.AttendanceStylePickList.YEAR),
                    };
            }
        }
        public class TitleFontPickList : Galsanex.Common.Admin.Views.PickList
        {
            public const string ARIAL = "Arial";
            public const string TIMESNEWROMAN = "Times New Roman";
            public const string SAGITTAR = "Sagittar";
            public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
            {
                return new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>()
                    { new Galsanex.Common.Admin.Views.PickListItem(ARIAL, ARIAL),
                      new Galsanex.Common.Admin.Views.PickListItem(TIMESNEWROMAN, TIMESNEWROMAN),
                      new Galsanex.Common.Admin.Views.PickListItem(SAGITTAR, SAGITTAR),
                    };
            }
        }
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.GroupHeaderBand headerStudent;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRLabel txtCoverStudentTitle;
        private DevExpress.XtraReports.UI.XRLabel txtCoverTermProgramDisplay;
        private DevExpress.XtraReports.UI.XRLabel txtCoverSchoolAddress;
        private DevExpress.XtraReports.UI.XRLabel txtCoverSchoolName;
        private DevExpress.XtraReports.UI.XRPictureBox picLogo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel txtStudentTitle;
        private DevExpress.XtraReports.UI.XRLabel txtAttendanceTop;
        private DevExpress.XtraReports.UI.GroupFooterBand footerStudent;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportForItems;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel txtAttendanceBottom;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.GroupHeaderBand headerDepartment;
        private DevExpress.XtraReports.UI.XRLabel txtDepartmentTitle;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportGradebook;
        private DevExpress.XtraReports.UI.DetailBand Detail3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.DetailBand Detail4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.ReportFooterBand GradebookFooter;
        private DevExpress.XtraReports.UI.XRPanel xrPanel6;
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
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.GroupHeaderBand GradebookGroupHeader;
        private DevExpress.XtraReports.UI.XRPanel xrPanel2;
        private DevExpress.XtraReports.UI.XRPanel xrPanel3;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRLabel txtAssessment;
        private DevExpress.XtraReports.UI.XRPanel pnlStudentNarrative;
        private DevExpress.XtraReports.UI.XRPanel pnlCourseDescription;
        private DevExpress.XtraReports.UI.XRPanel panelAbsent;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLabel txtAdvisorTitle;
        private DevExpress.XtraReports.UI.XRLabel txtCourseTitle;
        private DevExpress.XtraReports.UI.XRPanel pnlAssessment;
        private DevExpress.XtraReports.UI.XRPanel xrPanel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.SubBand bandMatrixScaleKeys;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRRichText txtAllScaleKeys;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRPanel xrPanel10;
        private DevExpress.XtraReports.UI.XRPanel xrPanel9;
        private DevExpress.XtraReports.UI.XRPanel xrPanel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.XRPanel panelComments;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel txtCourseDescriptionHeader;
        private DevExpress.XtraReports.UI.XRPictureBox picMainLogo;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.XRRichText rtCourseDescription;
        private DevExpress.XtraReports.UI.XRRichText rtStudentNarrativeUpper;
        private DevExpress.XtraReports.UI.XRRichText xrRichText1;
        private DevExpress.XtraReports.UI.XRPanel pnlOctoberMatrixTitles1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRSubreport subreportMatrices;
        private DevExpress.XtraReports.UI.XRSubreport subreportComparisonMatrices;
        private DevExpress.XtraReports.UI.XRPanel pnlOctoberMatrixTitles2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel26;
        private DevExpress.XtraReports.UI.XRPanel pnlMarchMatrixTitles1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRPanel pnlMarchMatrixTitles2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel28;
    }
}
