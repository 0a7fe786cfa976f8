namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterStyle1Report : DevExpressReportWrapper
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EndOfSemesterStyle1Report));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.panelAbsent = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtAttendanceTop = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.picLogo1 = new DevExpress.XtraReports.UI.XRPictureBox();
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
            this.SignaturePage = new DevExpress.XtraReports.UI.SubBand();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSignatureDate = new DevExpress.XtraReports.UI.XRLabel();
            this.txtRightSignatureLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.txtLeftSignatureLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAttendanceSignature = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine6 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLine4 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLine5 = new DevExpress.XtraReports.UI.XRLine();
            this.DetailReportForItems = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.tableCourseGrades = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrPanel12 = new DevExpress.XtraReports.UI.XRPanel();
            this.rtStudentCanvasNarrativeUpper = new DevExpress.XtraReports.UI.XRRichText();
            this.txtCanvasNarrativeHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTeacherTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlCourseDescription = new DevExpress.XtraReports.UI.XRPanel();
            this.rtCourseDescription = new DevExpress.XtraReports.UI.XRRichText();
            this.txtCourseDescriptionHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlAssessment = new DevExpress.XtraReports.UI.XRPanel();
            this.txtAssessment = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlNarrative = new DevExpress.XtraReports.UI.XRPanel();
            this.rtStudentNarrativeUpper = new DevExpress.XtraReports.UI.XRRichText();
            this.txtNarrativeHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.headerDepartment = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.txtDepartmentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailMatrix = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlMatrixScaleDescriptionBottom = new DevExpress.XtraReports.UI.XRPanel();
            this.txtBottomKey = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlMatrixScaleDescription = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTopKey = new DevExpress.XtraReports.UI.XRLabel();
            this.tableMatrix = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.MatrixGroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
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
            this.DetailComparisonMatrix = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail6 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTopKeyForComparison = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel8 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtBottomKeyForComparison = new DevExpress.XtraReports.UI.XRLabel();
            this.tableComparisonMatrix = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.CoursePageBreak = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail5 = new DevExpress.XtraReports.UI.DetailBand();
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
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.duplex_label = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtAllScaleKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCourseGrades)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentCanvasNarrativeUpper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtCourseDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentNarrativeUpper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableComparisonMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel4,
            this.panelAbsent,
            this.xrPanel6,
            this.txtStudentTitle,
            this.xrLabel7,
            this.xrLabel6,
            this.picLogo1});
            this.Detail.HeightF = 143F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            // 
            // xrPanel4
            // 
            this.xrPanel4.CanShrink = true;
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel16});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 110F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.SizeF = new System.Drawing.SizeF(749.9998F, 16.99999F);
            // 
            // xrLabel16
            // 
            this.xrLabel16.CanShrink = true;
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(750F, 11F);
            this.xrLabel16.StyleName = "GroupTextBigger";
            this.xrLabel16.StylePriority.UsePadding = false;            
            this.xrLabel16.Text = "[Parameters.ReportMessageHeader]";
            // 
            // panelAbsent
            // 
            this.panelAbsent.CanShrink = true;
            this.panelAbsent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine3,
            this.xrLine2,
            this.xrLabel15,
            this.xrLabel14});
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
            this.xrLine3.StyleName = "GroupTextBigger";
            // 
            // xrLine2
            // 
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(163.14F, 11.72F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(33.85413F, 3.277832F);
            this.xrLine2.StyleName = "GroupTextBigger";
            // 
            // xrLabel15
            // 
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(96.99F, 23F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(66.15F, 13F);
            this.xrLabel15.StyleName = "GroupTextBigger";
            this.xrLabel15.StylePriority.UseTextAlignment = false;            
            this.xrLabel15.Text = "Tardy:";
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrLabel14
            // 
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(96.98633F, 0F);
            this.xrLabel14.Multiline = true;
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(66.15369F, 13F);
            this.xrLabel14.StyleName = "GroupTextBigger";
            this.xrLabel14.StylePriority.UseTextAlignment = false;            
            this.xrLabel14.Text = "Absent:";
            this.xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrPanel6
            // 
            this.xrPanel6.CanShrink = true;
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceTop});
            this.xrPanel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 127F);
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.SizeF = new System.Drawing.SizeF(750.0002F, 16.00001F);
            // 
            // txtAttendanceTop
            // 
            this.txtAttendanceTop.CanShrink = true;
            this.txtAttendanceTop.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AttendanceSummary]")});
            this.txtAttendanceTop.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtAttendanceTop.Name = "txtAttendanceTop";
            this.txtAttendanceTop.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAttendanceTop.SizeF = new System.Drawing.SizeF(749.9996F, 11F);
            this.txtAttendanceTop.StyleName = "GroupTextBigger";            
            this.txtAttendanceTop.TextFormatString = "Attendance Notes: {0}";
            this.txtAttendanceTop.Visible = false;
            // 
            // txtStudentTitle
            // 
            this.txtStudentTitle.CanShrink = true;
            this.txtStudentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.txtStudentTitle.Font = new System.Drawing.Font("Arial", 24F);
            this.txtStudentTitle.LocationFloat = new DevExpress.Utils.PointFloat(315.7084F, 0F);
            this.txtStudentTitle.Name = "txtStudentTitle";
            this.txtStudentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 5, 100F);
            this.txtStudentTitle.SizeF = new System.Drawing.SizeF(431.2912F, 37F);
            this.txtStudentTitle.StyleName = "TitleLarge";
            this.txtStudentTitle.StylePriority.UsePadding = false;
            this.txtStudentTitle.StylePriority.UseTextAlignment = false;
            this.txtStudentTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            this.xrLabel7.CanShrink = true;
            this.xrLabel7.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermProgramDisplayShort]")});
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(315.7084F, 53.74997F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(431.2915F, 16.75F);
            this.xrLabel7.StyleName = "GroupTextBigger";
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;            
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            this.xrLabel6.CanShrink = true;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(315.7084F, 37.00002F);
            this.xrLabel6.Multiline = true;
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(431.2915F, 16.75F);
            this.xrLabel6.StyleName = "GroupTextBigger";
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;            
            this.xrLabel6.Text = "[Parameters.ReportTitle]";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // picLogo1
            // 
            this.picLogo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.SizeF = new System.Drawing.SizeF(315.7084F, 106.5F);
            this.picLogo1.Visible = false;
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
            this.headerStudent.HeightF = 1000F;
            this.headerStudent.Name = "headerStudent";
            this.headerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBandExceptFirstEntry;
            this.headerStudent.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.bandMatrixScaleKeys});
            this.headerStudent.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.headerStudent_BeforePrint);
            // 
            // xrLabel23
            // 
            this.xrLabel23.CanShrink = true;
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0F, 741F);
            this.xrLabel23.Multiline = true;
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.xrLabel23.StylePriority.UseTextAlignment = false;            
            this.xrLabel23.Text = "[Parameters.ReportTitle]";
            this.xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel22
            // 
            this.xrLabel22.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Iif(IsNullOrEmpty([Parameters.AlternativeTermTitleOnCover]),[TermTitle],[Parameters.AlternativeTermTitleOnCover])")});
            this.xrLabel22.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0F, 627F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel22.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // picMainLogo
            // 
            this.picMainLogo.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this.picMainLogo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 200F);
            this.picMainLogo.Name = "picMainLogo";
            this.picMainLogo.SizeF = new System.Drawing.SizeF(749.9997F, 277.0833F);
            this.picMainLogo.StylePriority.UseBorders = false;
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
            this.txtCoverStudentTitle.SizeF = new System.Drawing.SizeF(750F, 70F);
            this.txtCoverStudentTitle.StylePriority.UseTextAlignment = false;
            this.txtCoverStudentTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCoverSchoolName
            // 
            this.txtCoverSchoolName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolName]")});
            this.txtCoverSchoolName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.txtCoverSchoolName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 670F);
            this.txtCoverSchoolName.Name = "txtCoverSchoolName";
            this.txtCoverSchoolName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverSchoolName.SizeF = new System.Drawing.SizeF(749.9998F, 22.99994F);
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
            this.txtCoverTermProgramDisplay.StylePriority.UseTextAlignment = false;
            this.txtCoverTermProgramDisplay.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCoverSchoolAddress
            // 
            this.txtCoverSchoolAddress.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolAddress]")});
            this.txtCoverSchoolAddress.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.txtCoverSchoolAddress.LocationFloat = new DevExpress.Utils.PointFloat(0F, 698F);
            this.txtCoverSchoolAddress.Name = "txtCoverSchoolAddress";
            this.txtCoverSchoolAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverSchoolAddress.SizeF = new System.Drawing.SizeF(749.9998F, 23F);
            this.txtCoverSchoolAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // bandMatrixScaleKeys
            // 
            this.bandMatrixScaleKeys.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAllScaleKeys,
            this.xrLabel19});
            this.bandMatrixScaleKeys.HeightF = 62F;
            this.bandMatrixScaleKeys.Name = "bandMatrixScaleKeys";
            this.bandMatrixScaleKeys.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            // 
            // txtAllScaleKeys
            // 
            this.txtAllScaleKeys.Font = new System.Drawing.Font("Arial", 10F);
            this.txtAllScaleKeys.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947285F, 38.62497F);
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
            this.TopMargin.HeightF = 44F;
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
            this.xrLabel17.PrintOnPage += new DevExpress.XtraReports.UI.PrintOnPageEventHandler(this.xrLabel17_PrintOnPage);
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
            this.xrPageInfo1.PrintOnPage += new DevExpress.XtraReports.UI.PrintOnPageEventHandler(this.xrPageInfo1_PrintOnPage);
            // 
            // footerStudent
            // 
            this.footerStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel10,
            this.xrPanel9,
            this.xrPanel5});
            this.footerStudent.HeightF = 77F;
            this.footerStudent.Name = "footerStudent";
            this.footerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            this.footerStudent.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.SignaturePage});
            this.footerStudent.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.footerStudent_BeforePrint);
            // 
            // xrPanel10
            // 
            this.xrPanel10.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel10.CanShrink = true;
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10});
            this.xrPanel10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(IsNullOrEmpty([TranscriptSummary]), \'False\', ?)")});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947285F, 32.99999F);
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
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947285F, 0F);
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
            this.txtAttendanceBottom.PrintOnPage += new DevExpress.XtraReports.UI.PrintOnPageEventHandler(this.txtAttendanceBottom_PrintOnPage);
            // 
            // xrPanel5
            // 
            this.xrPanel5.CanShrink = true;
            this.xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1});
            this.xrPanel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 59.99997F);
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.SizeF = new System.Drawing.SizeF(749.9998F, 16.66668F);
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel1.CanShrink = true;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947285F, 3.814697E-06F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(749.9992F, 16F);
            this.xrLabel1.StyleName = "GroupTextBigger";
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UsePadding = false;            
            this.xrLabel1.Text = "[Parameters.ReportMessageFooter]";
            // 
            // SignaturePage
            // 
            this.SignaturePage.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel25,
            this.txtSignatureDate,
            this.txtRightSignatureLabel,
            this.txtLeftSignatureLabel,
            this.txtAttendanceSignature,
            this.xrLine6,
            this.xrLine4,
            this.xrLine5});
            this.SignaturePage.HeightF = 1000F;
            this.SignaturePage.Name = "SignaturePage";
            this.SignaturePage.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            this.SignaturePage.Visible = false;
            this.SignaturePage.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.SignaturePage_BeforePrint);
            // 
            // xrLabel25
            // 
            this.xrLabel25.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel25.CanShrink = true;
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(50F, 182.6251F);
            this.xrLabel25.Multiline = true;
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(650F, 16F);
            this.xrLabel25.StyleName = "GroupTextBigger";
            this.xrLabel25.StylePriority.UseBackColor = false;
            this.xrLabel25.StylePriority.UsePadding = false;            
            this.xrLabel25.Text = "[Parameters.SignaturePageMessage]";
            // 
            // txtSignatureDate
            // 
            this.txtSignatureDate.CanShrink = true;
            this.txtSignatureDate.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.txtSignatureDate.LocationFloat = new DevExpress.Utils.PointFloat(251F, 713.9999F);
            this.txtSignatureDate.Name = "txtSignatureDate";
            this.txtSignatureDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSignatureDate.SizeF = new System.Drawing.SizeF(249.9999F, 16F);
            this.txtSignatureDate.StylePriority.UseFont = false;
            this.txtSignatureDate.StylePriority.UseTextAlignment = false;            
            this.txtSignatureDate.Text = "Date";
            this.txtSignatureDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // txtRightSignatureLabel
            // 
            this.txtRightSignatureLabel.CanShrink = true;
            this.txtRightSignatureLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.txtRightSignatureLabel.LocationFloat = new DevExpress.Utils.PointFloat(450F, 884.0001F);
            this.txtRightSignatureLabel.Name = "txtRightSignatureLabel";
            this.txtRightSignatureLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtRightSignatureLabel.SizeF = new System.Drawing.SizeF(250F, 16F);
            this.txtRightSignatureLabel.StylePriority.UseFont = false;
            this.txtRightSignatureLabel.StylePriority.UseTextAlignment = false;            
            this.txtRightSignatureLabel.Text = "[Parameters.RightSignatureLabel]";
            this.txtRightSignatureLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.txtRightSignatureLabel.Visible = false;
            // 
            // txtLeftSignatureLabel
            // 
            this.txtLeftSignatureLabel.CanShrink = true;
            this.txtLeftSignatureLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.txtLeftSignatureLabel.LocationFloat = new DevExpress.Utils.PointFloat(50F, 884.0001F);
            this.txtLeftSignatureLabel.Name = "txtLeftSignatureLabel";
            this.txtLeftSignatureLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtLeftSignatureLabel.SizeF = new System.Drawing.SizeF(250F, 16F);
            this.txtLeftSignatureLabel.StylePriority.UseFont = false;
            this.txtLeftSignatureLabel.StylePriority.UseTextAlignment = false;            
            this.txtLeftSignatureLabel.Text = "[Parameters.LeftSignatureLabel]";
            this.txtLeftSignatureLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.txtLeftSignatureLabel.Visible = false;
            // 
            // txtAttendanceSignature
            // 
            this.txtAttendanceSignature.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AttendanceSummary]")});
            this.txtAttendanceSignature.LocationFloat = new DevExpress.Utils.PointFloat(50F, 598.9166F);
            this.txtAttendanceSignature.Name = "txtAttendanceSignature";
            this.txtAttendanceSignature.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAttendanceSignature.SizeF = new System.Drawing.SizeF(650F, 23F);
            this.txtAttendanceSignature.StyleName = "GroupText";
            this.txtAttendanceSignature.StylePriority.UseTextAlignment = false;            
            this.txtAttendanceSignature.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.txtAttendanceSignature.TextFormatString = "Attendance Notes: {0}";
            this.txtAttendanceSignature.Visible = false;
            // 
            // xrLine6
            // 
            this.xrLine6.LocationFloat = new DevExpress.Utils.PointFloat(251F, 700F);
            this.xrLine6.Name = "xrLine6";
            this.xrLine6.SizeF = new System.Drawing.SizeF(250F, 14F);
            // 
            // xrLine4
            // 
            this.xrLine4.LocationFloat = new DevExpress.Utils.PointFloat(450F, 870F);
            this.xrLine4.Name = "xrLine4";
            this.xrLine4.SizeF = new System.Drawing.SizeF(250F, 14.00006F);
            this.xrLine4.Visible = false;
            // 
            // xrLine5
            // 
            this.xrLine5.LocationFloat = new DevExpress.Utils.PointFloat(50F, 870F);
            this.xrLine5.Name = "xrLine5";
            this.xrLine5.SizeF = new System.Drawing.SizeF(250F, 14.00006F);
            this.xrLine5.Visible = false;
            // 
            // DetailReportForItems
            // 
            this.DetailReportForItems.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.headerDepartment,
            this.DetailMatrix,
            this.DetailReportGradebook,
            this.DetailComparisonMatrix,
            this.CoursePageBreak});
            this.DetailReportForItems.DataMember = "Items";
            this.DetailReportForItems.DataSource = this.objectDataSource1;
            this.DetailReportForItems.Level = 0;
            this.DetailReportForItems.Name = "DetailReportForItems";
            // 
            // Detail1
            // 
            this.Detail1.BackColor = System.Drawing.Color.Transparent;
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tableCourseGrades,
            this.xrPanel12,
            this.xrPanel11,
            this.xrPanel1,
            this.pnlCourseDescription,
            this.pnlAssessment,
            this.pnlNarrative});
            this.Detail1.HeightF = 119.6757F;
            this.Detail1.KeepTogether = true;
            this.Detail1.Name = "Detail1";
            this.Detail1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentSubOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("CourseTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail1.StylePriority.UseBackColor = false;
            this.Detail1.StylePriority.UseBorders = false;
            this.Detail1.StylePriority.UsePadding = false;
            this.Detail1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail1_BeforePrint);
            // 
            // tableCourseGrades
            // 
            this.tableCourseGrades.LocationFloat = new DevExpress.Utils.PointFloat(10.00079F, 44.67474F);
            this.tableCourseGrades.Name = "tableCourseGrades";
            this.tableCourseGrades.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.tableCourseGrades.SizeF = new System.Drawing.SizeF(740F, 2F);
            this.tableCourseGrades.Visible = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCell8,
            this.xrTableCell9});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Text = "xrTableCell7";
            this.xrTableCell7.Weight = 1;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.Text = "xrTableCell8";
            this.xrTableCell8.Weight = 1;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.Text = "xrTableCell9";
            this.xrTableCell9.Weight = 1;
            // 
            // xrPanel12
            // 
            this.xrPanel12.CanShrink = true;
            this.xrPanel12.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtStudentCanvasNarrativeUpper,
            this.txtCanvasNarrativeHeader});
            this.xrPanel12.KeepTogether = false;
            this.xrPanel12.LocationFloat = new DevExpress.Utils.PointFloat(9.995455F, 84.50634F);
            this.xrPanel12.Name = "xrPanel12";
            this.xrPanel12.SizeF = new System.Drawing.SizeF(740.0018F, 17.49366F);
            // 
            // rtStudentCanvasNarrativeUpper
            // 
            this.rtStudentCanvasNarrativeUpper.CanShrink = true;
            this.rtStudentCanvasNarrativeUpper.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[CanvasNarrativeText]")});
            this.rtStudentCanvasNarrativeUpper.Font = new System.Drawing.Font("Arial", 10F);
            this.rtStudentCanvasNarrativeUpper.LocationFloat = new DevExpress.Utils.PointFloat(0.008805591F, 2.000003F);
            this.rtStudentCanvasNarrativeUpper.Name = "rtStudentCanvasNarrativeUpper";
            this.rtStudentCanvasNarrativeUpper.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.rtStudentCanvasNarrativeUpper.SerializableRtfString = resources.GetString("rtStudentCanvasNarrativeUpper.SerializableRtfString");
            this.rtStudentCanvasNarrativeUpper.SizeF = new System.Drawing.SizeF(739.993F, 15.49366F);
            this.rtStudentCanvasNarrativeUpper.StylePriority.UsePadding = false;
            // 
            // txtCanvasNarrativeHeader
            // 
            this.txtCanvasNarrativeHeader.CanShrink = true;
            this.txtCanvasNarrativeHeader.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.txtCanvasNarrativeHeader.LocationFloat = new DevExpress.Utils.PointFloat(0.001609325F, 0F);
            this.txtCanvasNarrativeHeader.Name = "txtCanvasNarrativeHeader";
            this.txtCanvasNarrativeHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 10, 0, 100F);
            this.txtCanvasNarrativeHeader.SizeF = new System.Drawing.SizeF(740F, 2F);
            this.txtCanvasNarrativeHeader.StylePriority.UseFont = false;
            this.txtCanvasNarrativeHeader.StylePriority.UsePadding = false;            
            this.txtCanvasNarrativeHeader.Text = "[Parameters.CanvasNarrativeHeader]";
            // 
            // xrPanel11
            // 
            this.xrPanel11.CanShrink = true;
            this.xrPanel11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel18});
            this.xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(10F, 102F);
            this.xrPanel11.Name = "xrPanel11";
            this.xrPanel11.SizeF = new System.Drawing.SizeF(740.0001F, 17.67567F);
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
            this.xrLabel18.SizeF = new System.Drawing.SizeF(739.9984F, 16.74999F);
            this.xrLabel18.StyleName = "GroupTextBigger";
            this.xrLabel18.StylePriority.UseBackColor = false;
            this.xrLabel18.StylePriority.UsePadding = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;            
            this.xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopJustify;
            this.xrLabel18.TextFormatString = "{0}";
            // 
            // xrPanel1
            // 
            this.xrPanel1.BackColor = System.Drawing.Color.Gainsboro;
            this.xrPanel1.CanShrink = true;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTeacherTitle,
            this.txtCourseTitle});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(9.99903F, 10.74271F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPanel1.SizeF = new System.Drawing.SizeF(740F, 23F);
            this.xrPanel1.StylePriority.UseBackColor = false;
            this.xrPanel1.StylePriority.UsePadding = false;
            // 
            // txtTeacherTitle
            // 
            this.txtTeacherTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtTeacherTitle.CanShrink = true;
            this.txtTeacherTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TeacherTitle]")});
            this.txtTeacherTitle.LocationFloat = new DevExpress.Utils.PointFloat(387.0833F, 0F);
            this.txtTeacherTitle.Multiline = true;
            this.txtTeacherTitle.Name = "txtTeacherTitle";
            this.txtTeacherTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 3, 0, 0, 100F);
            this.txtTeacherTitle.SizeF = new System.Drawing.SizeF(352.915F, 23F);
            this.txtTeacherTitle.StyleName = "GroupTextBigger";
            this.txtTeacherTitle.StylePriority.UseBackColor = false;
            this.txtTeacherTitle.StylePriority.UsePadding = false;
            this.txtTeacherTitle.StylePriority.UseTextAlignment = false;            
            this.txtTeacherTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // txtCourseTitle
            // 
            this.txtCourseTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtCourseTitle.CanShrink = true;
            this.txtCourseTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CourseTitle]")});
            this.txtCourseTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.txtCourseTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtCourseTitle.Multiline = true;
            this.txtCourseTitle.Name = "txtCourseTitle";
            this.txtCourseTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(3, 0, 0, 0, 100F);
            this.txtCourseTitle.SizeF = new System.Drawing.SizeF(387.0833F, 23F);
            this.txtCourseTitle.StyleName = "GroupTextBigger";
            this.txtCourseTitle.StylePriority.UseBackColor = false;
            this.txtCourseTitle.StylePriority.UsePadding = false;
            this.txtCourseTitle.StylePriority.UseTextAlignment = false;            
            this.txtCourseTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // pnlCourseDescription
            // 
            this.pnlCourseDescription.CanShrink = true;
            this.pnlCourseDescription.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtCourseDescription,
            this.txtCourseDescriptionHeader});
            this.pnlCourseDescription.KeepTogether = false;
            this.pnlCourseDescription.LocationFloat = new DevExpress.Utils.PointFloat(9.997261F, 46.67473F);
            this.pnlCourseDescription.Name = "pnlCourseDescription";
            this.pnlCourseDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.pnlCourseDescription.SizeF = new System.Drawing.SizeF(740.0001F, 20.33795F);
            this.pnlCourseDescription.StylePriority.UsePadding = false;
            // 
            // rtCourseDescription
            // 
            this.rtCourseDescription.CanShrink = true;
            this.rtCourseDescription.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[CourseDescription]")});
            this.rtCourseDescription.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Italic);
            this.rtCourseDescription.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.999996F);
            this.rtCourseDescription.Name = "rtCourseDescription";
            this.rtCourseDescription.SerializableRtfString = resources.GetString("rtCourseDescription.SerializableRtfString");
            this.rtCourseDescription.SizeF = new System.Drawing.SizeF(740.0001F, 16.75003F);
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
            this.txtCourseDescriptionHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 10, 0, 100F);
            this.txtCourseDescriptionHeader.SizeF = new System.Drawing.SizeF(740F, 2F);
            this.txtCourseDescriptionHeader.StylePriority.UseFont = false;
            this.txtCourseDescriptionHeader.StylePriority.UsePadding = false;            
            this.txtCourseDescriptionHeader.Text = "txtCourseDescriptionHeader";
            // 
            // pnlAssessment
            // 
            this.pnlAssessment.CanShrink = true;
            this.pnlAssessment.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAssessment});
            this.pnlAssessment.LocationFloat = new DevExpress.Utils.PointFloat(9.999023F, 33.74271F);
            this.pnlAssessment.Name = "pnlAssessment";
            this.pnlAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.pnlAssessment.SizeF = new System.Drawing.SizeF(740F, 10.75F);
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
            this.txtAssessment.SizeF = new System.Drawing.SizeF(740F, 10.75F);
            this.txtAssessment.StyleName = "GroupTextBigger";
            this.txtAssessment.StylePriority.UsePadding = false;
            this.txtAssessment.StylePriority.UseTextAlignment = false;            
            this.txtAssessment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.txtAssessment.TextFormatString = "Assessment: {0}";
            // 
            // pnlNarrative
            // 
            this.pnlNarrative.CanShrink = true;
            this.pnlNarrative.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtStudentNarrativeUpper,
            this.txtNarrativeHeader});
            this.pnlNarrative.KeepTogether = false;
            this.pnlNarrative.LocationFloat = new DevExpress.Utils.PointFloat(9.999016F, 67.01268F);
            this.pnlNarrative.Name = "pnlNarrative";
            this.pnlNarrative.SizeF = new System.Drawing.SizeF(740.0018F, 17.49366F);
            this.pnlNarrative.Visible = false;
            // 
            // rtStudentNarrativeUpper
            // 
            this.rtStudentNarrativeUpper.CanShrink = true;
            this.rtStudentNarrativeUpper.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[NarrativeText]")});
            this.rtStudentNarrativeUpper.Font = new System.Drawing.Font("Arial", 10F);
            this.rtStudentNarrativeUpper.LocationFloat = new DevExpress.Utils.PointFloat(0.005245208F, 2.000014F);
            this.rtStudentNarrativeUpper.Name = "rtStudentNarrativeUpper";
            this.rtStudentNarrativeUpper.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.rtStudentNarrativeUpper.SerializableRtfString = resources.GetString("rtStudentNarrativeUpper.SerializableRtfString");
            this.rtStudentNarrativeUpper.SizeF = new System.Drawing.SizeF(739.9965F, 15.49365F);
            this.rtStudentNarrativeUpper.StylePriority.UsePadding = false;
            // 
            // txtNarrativeHeader
            // 
            this.txtNarrativeHeader.CanShrink = true;
            this.txtNarrativeHeader.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.txtNarrativeHeader.LocationFloat = new DevExpress.Utils.PointFloat(0.001609325F, 0F);
            this.txtNarrativeHeader.Name = "txtNarrativeHeader";
            this.txtNarrativeHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 10, 0, 100F);
            this.txtNarrativeHeader.SizeF = new System.Drawing.SizeF(740F, 2F);
            this.txtNarrativeHeader.StylePriority.UseFont = false;
            this.txtNarrativeHeader.StylePriority.UsePadding = false;            
            this.txtNarrativeHeader.Text = "[Parameters.NarrativeHeader]";
            // 
            // headerDepartment
            // 
            this.headerDepartment.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtDepartmentTitle});
            this.headerDepartment.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("DepartmentID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.headerDepartment.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.headerDepartment.HeightF = 25F;
            this.headerDepartment.Name = "headerDepartment";
            this.headerDepartment.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.headerDepartment.StylePriority.UsePadding = false;
            // 
            // txtDepartmentTitle
            // 
            this.txtDepartmentTitle.CanShrink = true;
            this.txtDepartmentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DepartmentTitle]")});
            this.txtDepartmentTitle.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold);
            this.txtDepartmentTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtDepartmentTitle.Name = "txtDepartmentTitle";
            this.txtDepartmentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.txtDepartmentTitle.SizeF = new System.Drawing.SizeF(750.0005F, 25F);
            this.txtDepartmentTitle.StyleName = "GroupHeader3Bold";
            this.txtDepartmentTitle.StylePriority.UsePadding = false;
            // 
            // DetailMatrix
            // 
            this.DetailMatrix.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2,
            this.MatrixGroupHeader});
            this.DetailMatrix.DataMember = "Items.Matrices";
            this.DetailMatrix.DataSource = this.objectDataSource1;
            this.DetailMatrix.Expanded = false;
            this.DetailMatrix.Level = 0;
            this.DetailMatrix.Name = "DetailMatrix";
            this.DetailMatrix.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.DetailMatrix.Visible = false;
            // 
            // Detail2
            // 
            this.Detail2.BackColor = System.Drawing.Color.Transparent;
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel21,
            this.pnlMatrixScaleDescriptionBottom,
            this.pnlMatrixScaleDescription,
            this.tableMatrix});
            this.Detail2.HeightF = 73.5F;
            this.Detail2.KeepTogether = true;
            this.Detail2.Name = "Detail2";
            this.Detail2.StylePriority.UseBackColor = false;
            this.Detail2.StylePriority.UsePadding = false;
            this.Detail2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint);
            // 
            // xrLabel21
            // 
            this.xrLabel21.CanShrink = true;
            this.xrLabel21.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PublicDescription]")});
            this.xrLabel21.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Italic);
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(10.00063F, 0F);
            this.xrLabel21.Multiline = true;
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(740F, 10.00001F);
            this.xrLabel21.StyleName = "FootnoteText";
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UsePadding = false;
            // 
            // pnlMatrixScaleDescriptionBottom
            // 
            this.pnlMatrixScaleDescriptionBottom.CanShrink = true;
            this.pnlMatrixScaleDescriptionBottom.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtBottomKey});
            this.pnlMatrixScaleDescriptionBottom.LocationFloat = new DevExpress.Utils.PointFloat(10F, 56.75F);
            this.pnlMatrixScaleDescriptionBottom.Name = "pnlMatrixScaleDescriptionBottom";
            this.pnlMatrixScaleDescriptionBottom.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.pnlMatrixScaleDescriptionBottom.SizeF = new System.Drawing.SizeF(740F, 16.75F);
            this.pnlMatrixScaleDescriptionBottom.StylePriority.UsePadding = false;
            // 
            // txtBottomKey
            // 
            this.txtBottomKey.CanShrink = true;
            this.txtBottomKey.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ScaleDescription]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([Items.Matrices.ShowKey] == \'Below\', \'True\', ?)")});
            this.txtBottomKey.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtBottomKey.Multiline = true;
            this.txtBottomKey.Name = "txtBottomKey";
            this.txtBottomKey.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 5, 10, 100F);
            this.txtBottomKey.SizeF = new System.Drawing.SizeF(740F, 16.75F);
            this.txtBottomKey.StyleName = "GroupTextBigger";
            this.txtBottomKey.StylePriority.UsePadding = false;
            this.txtBottomKey.Visible = false;
            // 
            // pnlMatrixScaleDescription
            // 
            this.pnlMatrixScaleDescription.CanShrink = true;
            this.pnlMatrixScaleDescription.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTopKey});
            this.pnlMatrixScaleDescription.LocationFloat = new DevExpress.Utils.PointFloat(10.00008F, 10F);
            this.pnlMatrixScaleDescription.Name = "pnlMatrixScaleDescription";
            this.pnlMatrixScaleDescription.SizeF = new System.Drawing.SizeF(740F, 16.75F);
            // 
            // txtTopKey
            // 
            this.txtTopKey.CanShrink = true;
            this.txtTopKey.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ScaleDescription]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif( [Items.Matrices.ShowKey] == \'Above\', \'True\', ?)")});
            this.txtTopKey.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtTopKey.Multiline = true;
            this.txtTopKey.Name = "txtTopKey";
            this.txtTopKey.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.txtTopKey.SizeF = new System.Drawing.SizeF(740F, 16.75F);
            this.txtTopKey.StyleName = "GroupTextBigger";
            this.txtTopKey.StylePriority.UsePadding = false;
            this.txtTopKey.Visible = false;
            // 
            // tableMatrix
            // 
            this.tableMatrix.Font = new System.Drawing.Font("Arial", 10F);
            this.tableMatrix.LocationFloat = new DevExpress.Utils.PointFloat(10F, 26.75F);
            this.tableMatrix.Name = "tableMatrix";
            this.tableMatrix.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.tableMatrix.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.tableMatrix.SizeF = new System.Drawing.SizeF(739.999F, 25F);
            this.tableMatrix.StylePriority.UseFont = false;
            this.tableMatrix.StylePriority.UsePadding = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.KeepTogether = true;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableCell1.StyleName = "GroupTextBigger";
            this.xrTableCell1.StylePriority.UsePadding = false;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;            
            this.xrTableCell1.Text = "xrTableCell1";
            this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell1.Weight = 1;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StyleName = "GroupTextBigger";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;            
            this.xrTableCell2.Text = "xrTableCell2";
            this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell2.Weight = 1;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.CanShrink = true;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StyleName = "GroupTextBigger";
            this.xrTableCell3.StylePriority.UseTextAlignment = false;            
            this.xrTableCell3.Text = "xrTableCell3";
            this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell3.Weight = 1;
            // 
            // MatrixGroupHeader
            // 
            this.MatrixGroupHeader.Expanded = false;
            this.MatrixGroupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.MatrixGroupHeader.HeightF = 0F;
            this.MatrixGroupHeader.KeepTogether = true;
            this.MatrixGroupHeader.Name = "MatrixGroupHeader";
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
            this.DetailReportGradebook.Expanded = false;
            this.DetailReportGradebook.Level = 2;
            this.DetailReportGradebook.Name = "DetailReportGradebook";
            this.DetailReportGradebook.Visible = false;
            this.DetailReportGradebook.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailReportGradebook_BeforePrint);
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3});
            this.Detail3.HeightF = 11F;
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
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(725.4163F, 11.20836F);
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
            this.Detail4.HeightF = 6F;
            this.Detail4.Name = "Detail4";
            // 
            // xrPanel2
            // 
            this.xrPanel2.CanShrink = true;
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrLabel5,
            this.xrLabel11});
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(36.99895F, 0F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.SizeF = new System.Drawing.SizeF(713.001F, 6.000001F);
            // 
            // xrLabel4
            // 
            this.xrLabel4.CanShrink = true;
            this.xrLabel4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 10, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(215F, 6F);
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
            this.xrLabel5.SizeF = new System.Drawing.SizeF(82.00002F, 6F);
            this.xrLabel5.StyleName = "GroupText";
            this.xrLabel5.StylePriority.UsePadding = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;            
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel5.TextFormatString = "{0}";
            // 
            // xrLabel11
            // 
            this.xrLabel11.CanShrink = true;
            this.xrLabel11.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TotalPointsDisplay]")});
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(297F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(59.99997F, 6F);
            this.xrLabel11.StyleName = "GroupText";
            this.xrLabel11.StylePriority.UsePadding = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;            
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel11.TextFormatString = "/ {0}";
            // 
            // GradebookFooter
            // 
            this.GradebookFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1,
            this.xrPanel3});
            this.GradebookFooter.HeightF = 24F;
            this.GradebookFooter.Name = "GradebookFooter";
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(36.99897F, 0F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(400.9584F, 2.999974F);
            // 
            // xrPanel3
            // 
            this.xrPanel3.CanShrink = true;
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel13,
            this.xrLabel8,
            this.xrLabel9,
            this.xrLabel12});
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(36.99895F, 4.000032F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(713.0016F, 15.00002F);
            // 
            // xrLabel13
            // 
            this.xrLabel13.CanShrink = true;
            this.xrLabel13.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Items.GradebookCategories.PercentDisplay]")});
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(357F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(43.95844F, 15F);
            this.xrLabel13.StyleName = "GroupText";
            this.xrLabel13.StylePriority.UseTextAlignment = false;            
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel13.TextFormatString = "({0})";
            // 
            // xrLabel8
            // 
            this.xrLabel8.CanShrink = true;
            this.xrLabel8.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Items.GradebookCategories.PointsDisplay]")});
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(215F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(81.99998F, 15F);
            this.xrLabel8.StyleName = "GroupText";
            this.xrLabel8.StylePriority.UsePadding = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;            
            this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel8.TextFormatString = "{0}";
            // 
            // xrLabel9
            // 
            this.xrLabel9.CanShrink = true;
            this.xrLabel9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Items.GradebookCategories.TotalPointsDisplay]")});
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(297F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(60F, 15F);
            this.xrLabel9.StyleName = "GroupText";
            this.xrLabel9.StylePriority.UsePadding = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;            
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel9.TextFormatString = "/ {0}";
            // 
            // xrLabel12
            // 
            this.xrLabel12.CanShrink = true;
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 10, 0, 0, 100F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(215F, 15F);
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
            this.GradebookGroupHeader.HeightF = 17F;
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
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(740.0001F, 16.75F);
            this.xrLabel2.StyleName = "GroupHeader4Bold";
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;            
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel2.TextFormatString = "Overall Gradebook Score: {0}";
            // 
            // DetailComparisonMatrix
            // 
            this.DetailComparisonMatrix.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail6});
            this.DetailComparisonMatrix.DataMember = "Items.ComparisonMatrices";
            this.DetailComparisonMatrix.DataSource = this.objectDataSource1;
            this.DetailComparisonMatrix.Expanded = false;
            this.DetailComparisonMatrix.Level = 1;
            this.DetailComparisonMatrix.Name = "DetailComparisonMatrix";
            this.DetailComparisonMatrix.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.DetailComparisonMatrix.Visible = false;
            // 
            // Detail6
            // 
            this.Detail6.BackColor = System.Drawing.Color.Transparent;
            this.Detail6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel20,
            this.xrPanel7,
            this.xrPanel8,
            this.tableComparisonMatrix});
            this.Detail6.Expanded = false;
            this.Detail6.HeightF = 68.49996F;
            this.Detail6.KeepTogether = true;
            this.Detail6.Name = "Detail6";
            this.Detail6.StylePriority.UseBackColor = false;
            this.Detail6.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail6_BeforePrint);
            // 
            // xrLabel20
            // 
            this.xrLabel20.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PublicDescription]")});
            this.xrLabel20.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Italic);
            this.xrLabel20.KeepTogether = true;
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(10.00061F, 0F);
            this.xrLabel20.Multiline = true;
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(740.0001F, 10.00001F);
            this.xrLabel20.StyleName = "FootnoteText";
            this.xrLabel20.StylePriority.UseFont = false;
            // 
            // xrPanel7
            // 
            this.xrPanel7.CanShrink = true;
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTopKeyForComparison});
            this.xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(10.00061F, 10.00001F);
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.SizeF = new System.Drawing.SizeF(740.0001F, 16.75F);
            // 
            // txtTopKeyForComparison
            // 
            this.txtTopKeyForComparison.CanShrink = true;
            this.txtTopKeyForComparison.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ScaleDescription]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif( [Items.Matrices.ShowKey] == \'Above\', \'True\', ?)")});
            this.txtTopKeyForComparison.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtTopKeyForComparison.Multiline = true;
            this.txtTopKeyForComparison.Name = "txtTopKeyForComparison";
            this.txtTopKeyForComparison.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtTopKeyForComparison.SizeF = new System.Drawing.SizeF(740F, 16.75F);
            this.txtTopKeyForComparison.StyleName = "GroupTextBigger";
            this.txtTopKeyForComparison.StylePriority.UsePadding = false;
            this.txtTopKeyForComparison.Visible = false;
            // 
            // xrPanel8
            // 
            this.xrPanel8.CanShrink = true;
            this.xrPanel8.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtBottomKeyForComparison});
            this.xrPanel8.LocationFloat = new DevExpress.Utils.PointFloat(10.00053F, 51.74996F);
            this.xrPanel8.Name = "xrPanel8";
            this.xrPanel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.xrPanel8.SizeF = new System.Drawing.SizeF(740F, 16.75F);
            this.xrPanel8.StylePriority.UsePadding = false;
            // 
            // txtBottomKeyForComparison
            // 
            this.txtBottomKeyForComparison.CanShrink = true;
            this.txtBottomKeyForComparison.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ScaleDescription]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([Items.Matrices.ShowKey] == \'Below\', \'True\', ?)")});
            this.txtBottomKeyForComparison.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtBottomKeyForComparison.Multiline = true;
            this.txtBottomKeyForComparison.Name = "txtBottomKeyForComparison";
            this.txtBottomKeyForComparison.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtBottomKeyForComparison.SizeF = new System.Drawing.SizeF(740F, 16.75F);
            this.txtBottomKeyForComparison.StyleName = "GroupTextBigger";
            this.txtBottomKeyForComparison.StylePriority.UsePadding = false;
            this.txtBottomKeyForComparison.Visible = false;
            // 
            // tableComparisonMatrix
            // 
            this.tableComparisonMatrix.Font = new System.Drawing.Font("Arial", 10F);
            this.tableComparisonMatrix.LocationFloat = new DevExpress.Utils.PointFloat(10.00053F, 26.74996F);
            this.tableComparisonMatrix.Name = "tableComparisonMatrix";
            this.tableComparisonMatrix.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.tableComparisonMatrix.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.tableComparisonMatrix.SizeF = new System.Drawing.SizeF(739.999F, 25F);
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
            this.xrTableRow2.Weight = 1;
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
            this.xrTableCell4.Weight = 1;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StyleName = "GroupTextBigger";
            this.xrTableCell5.StylePriority.UseTextAlignment = false;            
            this.xrTableCell5.Text = "xrTableCell2";
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell5.Weight = 1;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.CanShrink = true;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StyleName = "GroupTextBigger";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;            
            this.xrTableCell6.Text = "xrTableCell3";
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell6.Weight = 1;
            // 
            // CoursePageBreak
            // 
            this.CoursePageBreak.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail5});
            this.CoursePageBreak.Expanded = false;
            this.CoursePageBreak.Level = 3;
            this.CoursePageBreak.Name = "CoursePageBreak";
            // 
            // Detail5
            // 
            this.Detail5.HeightF = 100F;
            this.Detail5.Name = "Detail5";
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
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.duplex_label});
            this.PageHeader.HeightF = 2.083333F;
            this.PageHeader.Name = "PageHeader";
            // 
            // duplex_label
            // 
            this.duplex_label.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.duplex_label.Name = "duplex_label";
            this.duplex_label.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.duplex_label.SizeF = new System.Drawing.SizeF(29.28206F, 2.083333F);
            this.duplex_label.StyleName = "GroupText";
            this.duplex_label.StylePriority.UseTextAlignment = false;            
            this.duplex_label.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.duplex_label.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabel25_BeforePrint);
            this.duplex_label.PrintOnPage += new DevExpress.XtraReports.UI.PrintOnPageEventHandler(this.xrLabel25_PrintOnPage);
            // 
            // EndOfSemesterStyle1Report
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.headerStudent,
            this.footerStudent,
            this.DetailReportForItems,
            this.PageFooter,
            this.PageHeader});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.DrawWatermark = true;
            this.Font = new System.Drawing.Font("Arial", 10F);            
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 44, 25);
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
            this.AfterPrint += new System.EventHandler(this.EndOfSemesterStyle1Report_AfterPrint);
            ((System.ComponentModel.ISupportInitialize)(this.txtAllScaleKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCourseGrades)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentCanvasNarrativeUpper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtCourseDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentNarrativeUpper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableComparisonMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

    }
}
