namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterWithStudentFeedbackReport : DevExpressReportWrapper
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EndOfSemesterWithStudentFeedbackReport));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.txtReportTitleFirstPageHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.StudentPromptAndReflectionSectionDivider = new DevExpress.XtraReports.UI.XRLine();
            this.pnlStudentPromptAndReflectionInfo = new DevExpress.XtraReports.UI.XRPanel();
            this.txtDateTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtProgramTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtReportDescription = new DevExpress.XtraReports.UI.XRLabel();
            this.ProgramFeedbackPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.ProgramFeedbackReflectionPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentReflectionHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.ProgramFeedbackInquiryPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.rtPrompt = new DevExpress.XtraReports.UI.XRRichText();
            this.txtPromptHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtAttendanceTop = new DevExpress.XtraReports.UI.XRLabel();
            this.headerStudent = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.txtAlternativeTermTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.picMainLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtCoverStudentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCoverSchoolName = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCoverTermProgramDisplay = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCoverSchoolAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.bandMatrixScaleKeys = new DevExpress.XtraReports.UI.SubBand();
            this.txtAllScaleKeys = new DevExpress.XtraReports.UI.XRRichText();
            this.txtMatrixScaleKeyTitle = new DevExpress.XtraReports.UI.XRLabel();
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
            this.pnlCourseDescription = new DevExpress.XtraReports.UI.XRPanel();
            this.rtCourseDescription = new DevExpress.XtraReports.UI.XRRichText();
            this.txtCourseDescriptionHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlStudentCommentsHeader = new DevExpress.XtraReports.UI.XRPanel();
            this.txtStudentCommentsHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel13 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtStudentComments = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTeacherTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlStudentNarrative = new DevExpress.XtraReports.UI.XRPanel();
            this.rtStudentNarrativeUpper = new DevExpress.XtraReports.UI.XRRichText();
            this.pnlAssessment = new DevExpress.XtraReports.UI.XRPanel();
            this.txtAssessment = new DevExpress.XtraReports.UI.XRLabel();
            this.panelStudentNarrativeHeader = new DevExpress.XtraReports.UI.XRPanel();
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
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail5 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAttendancePageSubTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAttendancePageTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.tableAttendance = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.attendanceExplainRichText = new DevExpress.XtraReports.UI.XRRichText();
            ((System.ComponentModel.ISupportInitialize)(this.rtPrompt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAllScaleKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtCourseDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentNarrativeUpper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableComparisonMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableAttendance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attendanceExplainRichText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtReportTitleFirstPageHeader,
            this.StudentPromptAndReflectionSectionDivider,
            this.pnlStudentPromptAndReflectionInfo,
            this.txtReportDescription,
            this.ProgramFeedbackPanel,
            this.xrPanel4,
            this.xrPanel6});
            this.Detail.HeightF = 57.38099F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            // 
            // txtReportTitleFirstPageHeader
            // 
            this.txtReportTitleFirstPageHeader.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.txtReportTitleFirstPageHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtReportTitleFirstPageHeader.Name = "txtReportTitleFirstPageHeader";
            this.txtReportTitleFirstPageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 2, 100F);
            this.txtReportTitleFirstPageHeader.SizeF = new System.Drawing.SizeF(650F, 2F);
            this.txtReportTitleFirstPageHeader.StylePriority.UseFont = false;
            this.txtReportTitleFirstPageHeader.StylePriority.UsePadding = false;
            this.txtReportTitleFirstPageHeader.StylePriority.UseTextAlignment = false;
            this.txtReportTitleFirstPageHeader.Text = "[Parameters.ReportTitle]";
            this.txtReportTitleFirstPageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // StudentPromptAndReflectionSectionDivider
            // 
            this.StudentPromptAndReflectionSectionDivider.LocationFloat = new DevExpress.Utils.PointFloat(0F, 42.39F);
            this.StudentPromptAndReflectionSectionDivider.Name = "StudentPromptAndReflectionSectionDivider";
            this.StudentPromptAndReflectionSectionDivider.SizeF = new System.Drawing.SizeF(650.0006F, 6.99501F);
            // 
            // pnlStudentPromptAndReflectionInfo
            // 
            this.pnlStudentPromptAndReflectionInfo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.pnlStudentPromptAndReflectionInfo.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtDateTitle,
            this.txtProgramTitle,
            this.txtStudentTitle});
            this.pnlStudentPromptAndReflectionInfo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 9F);
            this.pnlStudentPromptAndReflectionInfo.Name = "pnlStudentPromptAndReflectionInfo";
            this.pnlStudentPromptAndReflectionInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.pnlStudentPromptAndReflectionInfo.SizeF = new System.Drawing.SizeF(650F, 2.170139F);
            this.pnlStudentPromptAndReflectionInfo.StylePriority.UseBorders = false;
            this.pnlStudentPromptAndReflectionInfo.StylePriority.UsePadding = false;
            // 
            // txtDateTitle
            // 
            this.txtDateTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtDateTitle.CanShrink = true;
            this.txtDateTitle.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtDateTitle.LocationFloat = new DevExpress.Utils.PointFloat(489.0109F, 0F);
            this.txtDateTitle.Name = "txtDateTitle";
            this.txtDateTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.txtDateTitle.SizeF = new System.Drawing.SizeF(160.9881F, 2.170192F);
            this.txtDateTitle.StyleName = "GroupTextBigger";
            this.txtDateTitle.StylePriority.UseBorders = false;
            this.txtDateTitle.StylePriority.UseFont = false;
            this.txtDateTitle.StylePriority.UsePadding = false;
            this.txtDateTitle.StylePriority.UseTextAlignment = false;
            this.txtDateTitle.Text = "[Parameters.ReportDate]";
            this.txtDateTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtProgramTitle
            // 
            this.txtProgramTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtProgramTitle.CanShrink = true;
            this.txtProgramTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermProgramDisplayShort]")});
            this.txtProgramTitle.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtProgramTitle.LocationFloat = new DevExpress.Utils.PointFloat(256.667F, 0F);
            this.txtProgramTitle.Name = "txtProgramTitle";
            this.txtProgramTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.txtProgramTitle.SizeF = new System.Drawing.SizeF(232.344F, 2.170165F);
            this.txtProgramTitle.StyleName = "GroupTextBigger";
            this.txtProgramTitle.StylePriority.UseBorders = false;
            this.txtProgramTitle.StylePriority.UseFont = false;
            this.txtProgramTitle.StylePriority.UsePadding = false;
            this.txtProgramTitle.StylePriority.UseTextAlignment = false;
            this.txtProgramTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // txtStudentTitle
            // 
            this.txtStudentTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtStudentTitle.CanShrink = true;
            this.txtStudentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.txtStudentTitle.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStudentTitle.LocationFloat = new DevExpress.Utils.PointFloat(0.005192226F, 0F);
            this.txtStudentTitle.Name = "txtStudentTitle";
            this.txtStudentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 5, 100F);
            this.txtStudentTitle.SizeF = new System.Drawing.SizeF(256.6617F, 2.170139F);
            this.txtStudentTitle.StyleName = "TitleLarge";
            this.txtStudentTitle.StylePriority.UseBorders = false;
            this.txtStudentTitle.StylePriority.UseFont = false;
            this.txtStudentTitle.StylePriority.UsePadding = false;
            this.txtStudentTitle.StylePriority.UseTextAlignment = false;
            this.txtStudentTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // txtReportDescription
            // 
            this.txtReportDescription.Font = new System.Drawing.Font("Garamond", 10F);
            this.txtReportDescription.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2F);
            this.txtReportDescription.Name = "txtReportDescription";
            this.txtReportDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 0, 100F);
            this.txtReportDescription.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this.txtReportDescription.SizeF = new System.Drawing.SizeF(650F, 2F);
            this.txtReportDescription.StylePriority.UseFont = false;
            this.txtReportDescription.StylePriority.UsePadding = false;
            this.txtReportDescription.Text = "[Parameters.ReportDescription]";
            // 
            // ProgramFeedbackPanel
            // 
            this.ProgramFeedbackPanel.CanShrink = true;
            this.ProgramFeedbackPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.ProgramFeedbackReflectionPanel,
            this.ProgramFeedbackInquiryPanel});
            this.ProgramFeedbackPanel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 32F);
            this.ProgramFeedbackPanel.Name = "ProgramFeedbackPanel";
            this.ProgramFeedbackPanel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.ProgramFeedbackPanel.SizeF = new System.Drawing.SizeF(650F, 10.38597F);
            this.ProgramFeedbackPanel.StylePriority.UsePadding = false;
            // 
            // ProgramFeedbackReflectionPanel
            // 
            this.ProgramFeedbackReflectionPanel.CanShrink = true;
            this.ProgramFeedbackReflectionPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel28,
            this.txtStudentReflectionHeader});
            this.ProgramFeedbackReflectionPanel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 8F);
            this.ProgramFeedbackReflectionPanel.Name = "ProgramFeedbackReflectionPanel";
            this.ProgramFeedbackReflectionPanel.SizeF = new System.Drawing.SizeF(650F, 2F);
            // 
            // xrLabel28
            // 
            this.xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel28.CanShrink = true;
            this.xrLabel28.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentProgramReflection]")});
            this.xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2F);
            this.xrLabel28.Multiline = true;
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(25, 2, 2, 2, 100F);
            this.xrLabel28.SizeF = new System.Drawing.SizeF(650F, 2.170138F);
            this.xrLabel28.StylePriority.UseBorders = false;
            this.xrLabel28.StylePriority.UsePadding = false;
            this.xrLabel28.Text = "xrLabel28";
            // 
            // txtStudentReflectionHeader
            // 
            this.txtStudentReflectionHeader.CanShrink = true;
            this.txtStudentReflectionHeader.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtStudentReflectionHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtStudentReflectionHeader.Name = "txtStudentReflectionHeader";
            this.txtStudentReflectionHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 0, 100F);
            this.txtStudentReflectionHeader.SizeF = new System.Drawing.SizeF(134.19F, 2F);
            this.txtStudentReflectionHeader.StylePriority.UseFont = false;
            this.txtStudentReflectionHeader.StylePriority.UsePadding = false;
            this.txtStudentReflectionHeader.Text = "Student Reflection:";
            // 
            // ProgramFeedbackInquiryPanel
            // 
            this.ProgramFeedbackInquiryPanel.CanShrink = true;
            this.ProgramFeedbackInquiryPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtPrompt,
            this.txtPromptHeader});
            this.ProgramFeedbackInquiryPanel.LocationFloat = new DevExpress.Utils.PointFloat(0.005287036F, 0F);
            this.ProgramFeedbackInquiryPanel.Name = "ProgramFeedbackInquiryPanel";
            this.ProgramFeedbackInquiryPanel.SizeF = new System.Drawing.SizeF(649.9948F, 2F);
            // 
            // rtPrompt
            // 
            this.rtPrompt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.rtPrompt.CanShrink = true;
            this.rtPrompt.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[StudentProgramInquiry]")});
            this.rtPrompt.Font = new System.Drawing.Font("Garamond", 10F);
            this.rtPrompt.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2F);
            this.rtPrompt.Name = "rtPrompt";
            this.rtPrompt.Padding = new DevExpress.XtraPrinting.PaddingInfo(25, 2, 2, 2, 100F);
            this.rtPrompt.SerializableRtfString = resources.GetString("rtPrompt.SerializableRtfString");
            this.rtPrompt.SizeF = new System.Drawing.SizeF(649.9948F, 2.170138F);
            this.rtPrompt.StylePriority.UseBorders = false;
            this.rtPrompt.StylePriority.UseFont = false;
            this.rtPrompt.StylePriority.UsePadding = false;
            this.rtPrompt.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.rtPrompt_BeforePrint);
            // 
            // txtPromptHeader
            // 
            this.txtPromptHeader.CanShrink = true;
            this.txtPromptHeader.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtPromptHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtPromptHeader.Name = "txtPromptHeader";
            this.txtPromptHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 0, 100F);
            this.txtPromptHeader.SizeF = new System.Drawing.SizeF(69.99999F, 2F);
            this.txtPromptHeader.StylePriority.UseFont = false;
            this.txtPromptHeader.StylePriority.UsePadding = false;
            this.txtPromptHeader.Text = "Prompt:";
            // 
            // xrPanel4
            // 
            this.xrPanel4.CanShrink = true;
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel16});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 17F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.xrPanel4.SizeF = new System.Drawing.SizeF(650F, 2F);
            this.xrPanel4.StylePriority.UsePadding = false;
            // 
            // xrLabel16
            // 
            this.xrLabel16.CanShrink = true;
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(650F, 2F);
            this.xrLabel16.StyleName = "GroupTextBigger";
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.Text = "[Parameters.ReportMessageHeader]";
            // 
            // xrPanel6
            // 
            this.xrPanel6.CanShrink = true;
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceTop});
            this.xrPanel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 24F);
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.xrPanel6.SizeF = new System.Drawing.SizeF(650F, 2F);
            this.xrPanel6.StylePriority.UsePadding = false;
            // 
            // txtAttendanceTop
            // 
            this.txtAttendanceTop.CanShrink = true;
            this.txtAttendanceTop.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AttendanceSummary]")});
            this.txtAttendanceTop.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtAttendanceTop.Name = "txtAttendanceTop";
            this.txtAttendanceTop.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAttendanceTop.SizeF = new System.Drawing.SizeF(650F, 2F);
            this.txtAttendanceTop.StyleName = "GroupTextBigger";
            this.txtAttendanceTop.TextFormatString = "Attendance Notes: {0}";
            this.txtAttendanceTop.Visible = false;
            // 
            // headerStudent
            // 
            this.headerStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAlternativeTermTitle,
            this.txtReportTitle,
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
            this.headerStudent.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.headerStudent_BeforePrint);
            // 
            // txtAlternativeTermTitle
            // 
            this.txtAlternativeTermTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Iif(IsNullOrEmpty([Parameters.AlternativeTermTitleOnCover]),[TermTitle],[Parameters.AlternativeTermTitleOnCover])")});
            this.txtAlternativeTermTitle.Font = new System.Drawing.Font("Garamond", 14F, System.Drawing.FontStyle.Bold);
            this.txtAlternativeTermTitle.LocationFloat = new DevExpress.Utils.PointFloat(0.00592041F, 637F);
            this.txtAlternativeTermTitle.Name = "txtAlternativeTermTitle";
            this.txtAlternativeTermTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAlternativeTermTitle.SizeF = new System.Drawing.SizeF(649.9948F, 23F);
            this.txtAlternativeTermTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtReportTitle
            // 
            this.txtReportTitle.CanShrink = true;
            this.txtReportTitle.Font = new System.Drawing.Font("Garamond", 14F, System.Drawing.FontStyle.Bold);
            this.txtReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 675F);
            this.txtReportTitle.Multiline = true;
            this.txtReportTitle.Name = "txtReportTitle";
            this.txtReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.txtReportTitle.SizeF = new System.Drawing.SizeF(650F, 23F);
            this.txtReportTitle.StyleName = "GroupHeader2";
            this.txtReportTitle.StylePriority.UseFont = false;
            this.txtReportTitle.Text = "[Parameters.ReportTitle]";
            this.txtReportTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // picMainLogo
            // 
            this.picMainLogo.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this.picMainLogo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 198.71F);
            this.picMainLogo.Name = "picMainLogo";
            this.picMainLogo.SizeF = new System.Drawing.SizeF(650F, 277.0833F);
            this.picMainLogo.Visible = false;
            // 
            // txtCoverStudentTitle
            // 
            this.txtCoverStudentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.txtCoverStudentTitle.Font = new System.Drawing.Font("Garamond", 36F, System.Drawing.FontStyle.Bold);
            this.txtCoverStudentTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 510F);
            this.txtCoverStudentTitle.Name = "txtCoverStudentTitle";
            this.txtCoverStudentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverStudentTitle.SizeF = new System.Drawing.SizeF(650F, 69.87497F);
            this.txtCoverStudentTitle.StyleName = "TitleVeryLarge";
            this.txtCoverStudentTitle.StylePriority.UseTextAlignment = false;
            this.txtCoverStudentTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCoverSchoolName
            // 
            this.txtCoverSchoolName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolName]")});
            this.txtCoverSchoolName.Font = new System.Drawing.Font("Garamond", 14F, System.Drawing.FontStyle.Bold);
            this.txtCoverSchoolName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 708F);
            this.txtCoverSchoolName.Name = "txtCoverSchoolName";
            this.txtCoverSchoolName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverSchoolName.SizeF = new System.Drawing.SizeF(650F, 10.49988F);
            this.txtCoverSchoolName.StyleName = "GroupHeader2";
            this.txtCoverSchoolName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.txtCoverSchoolName.Visible = false;
            // 
            // txtCoverTermProgramDisplay
            // 
            this.txtCoverTermProgramDisplay.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermProgramDisplay]")});
            this.txtCoverTermProgramDisplay.Font = new System.Drawing.Font("Garamond", 18F, System.Drawing.FontStyle.Bold);
            this.txtCoverTermProgramDisplay.LocationFloat = new DevExpress.Utils.PointFloat(0F, 590F);
            this.txtCoverTermProgramDisplay.Name = "txtCoverTermProgramDisplay";
            this.txtCoverTermProgramDisplay.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverTermProgramDisplay.SizeF = new System.Drawing.SizeF(650F, 32.00006F);
            this.txtCoverTermProgramDisplay.StyleName = "TitleMedium";
            this.txtCoverTermProgramDisplay.StylePriority.UseTextAlignment = false;
            this.txtCoverTermProgramDisplay.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCoverSchoolAddress
            // 
            this.txtCoverSchoolAddress.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolAddressMultiLine]")});
            this.txtCoverSchoolAddress.Font = new System.Drawing.Font("Garamond", 14F, System.Drawing.FontStyle.Bold);
            this.txtCoverSchoolAddress.LocationFloat = new DevExpress.Utils.PointFloat(0F, 728.5F);
            this.txtCoverSchoolAddress.Multiline = true;
            this.txtCoverSchoolAddress.Name = "txtCoverSchoolAddress";
            this.txtCoverSchoolAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoverSchoolAddress.SizeF = new System.Drawing.SizeF(650F, 10.5F);
            this.txtCoverSchoolAddress.StyleName = "GroupHeader2";
            this.txtCoverSchoolAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.txtCoverSchoolAddress.Visible = false;
            // 
            // bandMatrixScaleKeys
            // 
            this.bandMatrixScaleKeys.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAllScaleKeys,
            this.txtMatrixScaleKeyTitle});
            this.bandMatrixScaleKeys.HeightF = 61.62497F;
            this.bandMatrixScaleKeys.Name = "bandMatrixScaleKeys";
            this.bandMatrixScaleKeys.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            this.bandMatrixScaleKeys.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.bandMatrixScaleKeys_BeforePrint);
            // 
            // txtAllScaleKeys
            // 
            this.txtAllScaleKeys.CanShrink = true;
            this.txtAllScaleKeys.Font = new System.Drawing.Font("Garamond", 10F);
            this.txtAllScaleKeys.LocationFloat = new DevExpress.Utils.PointFloat(0.0007947286F, 38.62495F);
            this.txtAllScaleKeys.Name = "txtAllScaleKeys";
            this.txtAllScaleKeys.SerializableRtfString = resources.GetString("txtAllScaleKeys.SerializableRtfString");
            this.txtAllScaleKeys.SizeF = new System.Drawing.SizeF(649.9992F, 23F);
            // 
            // txtMatrixScaleKeyTitle
            // 
            this.txtMatrixScaleKeyTitle.CanShrink = true;
            this.txtMatrixScaleKeyTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtMatrixScaleKeyTitle.Name = "txtMatrixScaleKeyTitle";
            this.txtMatrixScaleKeyTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtMatrixScaleKeyTitle.SizeF = new System.Drawing.SizeF(650F, 32.79165F);
            this.txtMatrixScaleKeyTitle.StyleName = "TitleLarge";
            this.txtMatrixScaleKeyTitle.Text = "[Parameters.MatrixScaleKeyTitle]";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 100F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.TopMargin.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.TopMargin_BeforePrint);
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 100F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel17
            // 
            this.xrLabel17.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(276.4592F, 1.000057F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(226.874F, 23F);
            this.xrLabel17.StyleName = "GroupText";
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel17.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabel17_BeforePrint);
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(558.4497F, 2.000083F);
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
            this.footerStudent.HeightF = 76.66667F;
            this.footerStudent.Name = "footerStudent";
            this.footerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            // 
            // xrPanel10
            // 
            this.xrPanel10.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel10.CanShrink = true;
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10});
            this.xrPanel10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(IsNullOrEmpty([TranscriptSummary]), \'False\', ?)")});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0.000772022F, 33.00003F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new System.Drawing.SizeF(649.6848F, 26.99992F);
            this.xrPanel10.StylePriority.UseBackColor = false;
            // 
            // xrLabel10
            // 
            this.xrLabel10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TranscriptSummary]")});
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0.0001816522F);
            this.xrLabel10.Multiline = true;
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(649.6832F, 17F);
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
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(0.000772022F, 0F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new System.Drawing.SizeF(649.6848F, 33.00005F);
            this.xrPanel9.StylePriority.UseBackColor = false;
            // 
            // txtAttendanceBottom
            // 
            this.txtAttendanceBottom.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AttendanceSummary]")});
            this.txtAttendanceBottom.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtAttendanceBottom.Name = "txtAttendanceBottom";
            this.txtAttendanceBottom.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAttendanceBottom.SizeF = new System.Drawing.SizeF(649.6848F, 23F);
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
            this.xrPanel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 59.99992F);
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.SizeF = new System.Drawing.SizeF(650.0007F, 16.66667F);
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel1.CanShrink = true;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.000772022F, 0F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(649.6841F, 16F);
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
            this.DetailMatrix,
            this.DetailReportGradebook,
            this.DetailComparisonMatrix});
            this.DetailReportForItems.DataMember = "Items";
            this.DetailReportForItems.DataSource = this.objectDataSource1;
            this.DetailReportForItems.Level = 0;
            this.DetailReportForItems.Name = "DetailReportForItems";
            // 
            // Detail1
            // 
            this.Detail1.BackColor = System.Drawing.Color.Transparent;
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pnlCourseDescription,
            this.pnlStudentCommentsHeader,
            this.xrPanel13,
            this.xrPanel11,
            this.xrPanel1,
            this.pnlStudentNarrative,
            this.pnlAssessment,
            this.panelStudentNarrativeHeader});
            this.Detail1.HeightF = 50F;
            this.Detail1.KeepTogether = true;
            this.Detail1.Name = "Detail1";
            this.Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentSubOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("CourseTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail1.StylePriority.UseBackColor = false;
            this.Detail1.StylePriority.UseBorders = false;
            this.Detail1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail1_BeforePrint);
            // 
            // pnlCourseDescription
            // 
            this.pnlCourseDescription.CanShrink = true;
            this.pnlCourseDescription.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtCourseDescription,
            this.txtCourseDescriptionHeader});
            this.pnlCourseDescription.KeepTogether = false;
            this.pnlCourseDescription.LocationFloat = new DevExpress.Utils.PointFloat(10.00264F, 25.87261F);
            this.pnlCourseDescription.Name = "pnlCourseDescription";
            this.pnlCourseDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.pnlCourseDescription.SizeF = new System.Drawing.SizeF(639.683F, 4F);
            this.pnlCourseDescription.StylePriority.UsePadding = false;
            // 
            // rtCourseDescription
            // 
            this.rtCourseDescription.CanShrink = true;
            this.rtCourseDescription.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[CourseDescription]")});
            this.rtCourseDescription.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Italic);
            this.rtCourseDescription.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2.000014F);
            this.rtCourseDescription.Name = "rtCourseDescription";
            this.rtCourseDescription.SerializableRtfString = resources.GetString("rtCourseDescription.SerializableRtfString");
            this.rtCourseDescription.SizeF = new System.Drawing.SizeF(639.683F, 2F);
            this.rtCourseDescription.StylePriority.UseFont = false;
            // 
            // txtCourseDescriptionHeader
            // 
            this.txtCourseDescriptionHeader.CanShrink = true;
            this.txtCourseDescriptionHeader.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Parameters.CourseDescriptionHeader]")});
            this.txtCourseDescriptionHeader.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtCourseDescriptionHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtCourseDescriptionHeader.Name = "txtCourseDescriptionHeader";
            this.txtCourseDescriptionHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCourseDescriptionHeader.SizeF = new System.Drawing.SizeF(639.683F, 2F);
            this.txtCourseDescriptionHeader.StylePriority.UseFont = false;
            this.txtCourseDescriptionHeader.Text = "txtCourseDescriptionHeader";
            // 
            // pnlStudentCommentsHeader
            // 
            this.pnlStudentCommentsHeader.CanShrink = true;
            this.pnlStudentCommentsHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtStudentCommentsHeader});
            this.pnlStudentCommentsHeader.LocationFloat = new DevExpress.Utils.PointFloat(9.997383F, 29.87255F);
            this.pnlStudentCommentsHeader.Name = "pnlStudentCommentsHeader";
            this.pnlStudentCommentsHeader.SizeF = new System.Drawing.SizeF(636.9894F, 2F);
            this.pnlStudentCommentsHeader.Visible = false;
            // 
            // txtStudentCommentsHeader
            // 
            this.txtStudentCommentsHeader.CanShrink = true;
            this.txtStudentCommentsHeader.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtStudentCommentsHeader.LocationFloat = new DevExpress.Utils.PointFloat(0.001629193F, 0F);
            this.txtStudentCommentsHeader.Name = "txtStudentCommentsHeader";
            this.txtStudentCommentsHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 10, 0, 100F);
            this.txtStudentCommentsHeader.SizeF = new System.Drawing.SizeF(636.9878F, 2F);
            this.txtStudentCommentsHeader.StylePriority.UseFont = false;
            this.txtStudentCommentsHeader.StylePriority.UsePadding = false;
            this.txtStudentCommentsHeader.Text = "[Parameters.StudentReflectionHeader]";
            // 
            // xrPanel13
            // 
            this.xrPanel13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrPanel13.CanShrink = true;
            this.xrPanel13.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtStudentComments});
            this.xrPanel13.KeepTogether = false;
            this.xrPanel13.LocationFloat = new DevExpress.Utils.PointFloat(9.99735F, 31.87253F);
            this.xrPanel13.Name = "xrPanel13";
            this.xrPanel13.SizeF = new System.Drawing.SizeF(639.993F, 2F);
            this.xrPanel13.StylePriority.UseBorders = false;
            // 
            // txtStudentComments
            // 
            this.txtStudentComments.BackColor = System.Drawing.Color.Transparent;
            this.txtStudentComments.CanShrink = true;
            this.txtStudentComments.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentReflection]")});
            this.txtStudentComments.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtStudentComments.Multiline = true;
            this.txtStudentComments.Name = "txtStudentComments";
            this.txtStudentComments.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtStudentComments.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this.txtStudentComments.SizeF = new System.Drawing.SizeF(639.6883F, 2F);
            this.txtStudentComments.StyleName = "GroupTextBigger";
            this.txtStudentComments.StylePriority.UseBackColor = false;
            this.txtStudentComments.StylePriority.UsePadding = false;
            this.txtStudentComments.StylePriority.UseTextAlignment = false;
            this.txtStudentComments.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPanel11
            // 
            this.xrPanel11.CanShrink = true;
            this.xrPanel11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel18});
            this.xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(9.99735F, 37.87258F);
            this.xrPanel11.Name = "xrPanel11";
            this.xrPanel11.SizeF = new System.Drawing.SizeF(639.9931F, 2F);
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
            this.xrLabel18.SizeF = new System.Drawing.SizeF(639.6883F, 2.000001F);
            this.xrLabel18.StyleName = "GroupTextBigger";
            this.xrLabel18.StylePriority.UseBackColor = false;
            this.xrLabel18.StylePriority.UsePadding = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel18.TextFormatString = "{0}";
            // 
            // xrPanel1
            // 
            this.xrPanel1.BackColor = System.Drawing.Color.Gainsboro;
            this.xrPanel1.CanShrink = true;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTeacherTitle,
            this.txtCourseTitle});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(9.999021F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPanel1.SizeF = new System.Drawing.SizeF(640.0016F, 23F);
            this.xrPanel1.StylePriority.UseBackColor = false;
            this.xrPanel1.StylePriority.UsePadding = false;
            // 
            // txtTeacherTitle
            // 
            this.txtTeacherTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtTeacherTitle.CanShrink = true;
            this.txtTeacherTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TeacherTitle]")});
            this.txtTeacherTitle.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtTeacherTitle.LocationFloat = new DevExpress.Utils.PointFloat(326.6952F, 0F);
            this.txtTeacherTitle.Multiline = true;
            this.txtTeacherTitle.Name = "txtTeacherTitle";
            this.txtTeacherTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 3, 0, 0, 100F);
            this.txtTeacherTitle.SizeF = new System.Drawing.SizeF(312.9914F, 23F);
            this.txtTeacherTitle.StyleName = "GroupTextBigger";
            this.txtTeacherTitle.StylePriority.UseBackColor = false;
            this.txtTeacherTitle.StylePriority.UseFont = false;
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
            this.txtCourseTitle.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtCourseTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtCourseTitle.Multiline = true;
            this.txtCourseTitle.Name = "txtCourseTitle";
            this.txtCourseTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(3, 0, 0, 0, 100F);
            this.txtCourseTitle.SizeF = new System.Drawing.SizeF(323.9998F, 23F);
            this.txtCourseTitle.StyleName = "GroupTextBigger";
            this.txtCourseTitle.StylePriority.UseBackColor = false;
            this.txtCourseTitle.StylePriority.UsePadding = false;
            this.txtCourseTitle.StylePriority.UseTextAlignment = false;
            this.txtCourseTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // pnlStudentNarrative
            // 
            this.pnlStudentNarrative.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.pnlStudentNarrative.CanShrink = true;
            this.pnlStudentNarrative.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtStudentNarrativeUpper});
            this.pnlStudentNarrative.KeepTogether = false;
            this.pnlStudentNarrative.LocationFloat = new DevExpress.Utils.PointFloat(9.995777F, 35.8726F);
            this.pnlStudentNarrative.Name = "pnlStudentNarrative";
            this.pnlStudentNarrative.SizeF = new System.Drawing.SizeF(639.993F, 2.000004F);
            this.pnlStudentNarrative.StylePriority.UseBorders = false;
            // 
            // rtStudentNarrativeUpper
            // 
            this.rtStudentNarrativeUpper.CanShrink = true;
            this.rtStudentNarrativeUpper.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[NarrativeText]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[NarrativeText]")});
            this.rtStudentNarrativeUpper.Font = new System.Drawing.Font("Garamond", 10F);
            this.rtStudentNarrativeUpper.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.rtStudentNarrativeUpper.Name = "rtStudentNarrativeUpper";
            this.rtStudentNarrativeUpper.SerializableRtfString = resources.GetString("rtStudentNarrativeUpper.SerializableRtfString");
            this.rtStudentNarrativeUpper.SizeF = new System.Drawing.SizeF(639.6898F, 2.000001F);
            // 
            // pnlAssessment
            // 
            this.pnlAssessment.CanShrink = true;
            this.pnlAssessment.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAssessment});
            this.pnlAssessment.LocationFloat = new DevExpress.Utils.PointFloat(9.997316F, 23.87251F);
            this.pnlAssessment.Name = "pnlAssessment";
            this.pnlAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.pnlAssessment.SizeF = new System.Drawing.SizeF(639.993F, 2F);
            this.pnlAssessment.StylePriority.UsePadding = false;
            // 
            // txtAssessment
            // 
            this.txtAssessment.CanShrink = true;
            this.txtAssessment.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AssessmentTitle]")});
            this.txtAssessment.LocationFloat = new DevExpress.Utils.PointFloat(0.0001003868F, 0F);
            this.txtAssessment.Name = "txtAssessment";
            this.txtAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 2, 0, 100F);
            this.txtAssessment.SizeF = new System.Drawing.SizeF(639.6882F, 2.000001F);
            this.txtAssessment.StyleName = "GroupTextBigger";
            this.txtAssessment.StylePriority.UsePadding = false;
            this.txtAssessment.StylePriority.UseTextAlignment = false;
            this.txtAssessment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.txtAssessment.TextFormatString = "Assessment: {0}";
            // 
            // panelStudentNarrativeHeader
            // 
            this.panelStudentNarrativeHeader.CanShrink = true;
            this.panelStudentNarrativeHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtNarrativeHeader});
            this.panelStudentNarrativeHeader.LocationFloat = new DevExpress.Utils.PointFloat(9.997316F, 33.87263F);
            this.panelStudentNarrativeHeader.Name = "panelStudentNarrativeHeader";
            this.panelStudentNarrativeHeader.SizeF = new System.Drawing.SizeF(636.993F, 2F);
            this.panelStudentNarrativeHeader.Visible = false;
            // 
            // txtNarrativeHeader
            // 
            this.txtNarrativeHeader.CanShrink = true;
            this.txtNarrativeHeader.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtNarrativeHeader.LocationFloat = new DevExpress.Utils.PointFloat(0.001589457F, 0F);
            this.txtNarrativeHeader.Name = "txtNarrativeHeader";
            this.txtNarrativeHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 10, 0, 100F);
            this.txtNarrativeHeader.SizeF = new System.Drawing.SizeF(636.9879F, 2.000001F);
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
            this.headerDepartment.HeightF = 20F;
            this.headerDepartment.Name = "headerDepartment";
            this.headerDepartment.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBand;
            this.headerDepartment.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.headerDepartment_BeforePrint);
            // 
            // txtDepartmentTitle
            // 
            this.txtDepartmentTitle.CanShrink = true;
            this.txtDepartmentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DepartmentTitle]")});
            this.txtDepartmentTitle.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.txtDepartmentTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtDepartmentTitle.Name = "txtDepartmentTitle";
            this.txtDepartmentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 5, 100F);
            this.txtDepartmentTitle.SizeF = new System.Drawing.SizeF(650F, 15F);
            this.txtDepartmentTitle.StyleName = "GroupHeader3Bold";
            this.txtDepartmentTitle.StylePriority.UseFont = false;
            this.txtDepartmentTitle.StylePriority.UsePadding = false;
            // 
            // DetailMatrix
            // 
            this.DetailMatrix.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2,
            this.MatrixGroupHeader});
            this.DetailMatrix.DataMember = "Items.Matrices";
            this.DetailMatrix.DataSource = this.objectDataSource1;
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
            this.Detail2.HeightF = 80.84373F;
            this.Detail2.KeepTogether = true;
            this.Detail2.Name = "Detail2";
            this.Detail2.StylePriority.UseBackColor = false;
            this.Detail2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint);
            // 
            // xrLabel21
            // 
            this.xrLabel21.CanShrink = true;
            this.xrLabel21.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PublicDescription]")});
            this.xrLabel21.Font = new System.Drawing.Font("Garamond", 8F, System.Drawing.FontStyle.Italic);
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(10.00063F, 0F);
            this.xrLabel21.Multiline = true;
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(639.9984F, 10.00001F);
            this.xrLabel21.StyleName = "FootnoteText";
            this.xrLabel21.StylePriority.UseFont = false;
            // 
            // pnlMatrixScaleDescriptionBottom
            // 
            this.pnlMatrixScaleDescriptionBottom.CanShrink = true;
            this.pnlMatrixScaleDescriptionBottom.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtBottomKey});
            this.pnlMatrixScaleDescriptionBottom.LocationFloat = new DevExpress.Utils.PointFloat(10.00003F, 51.75006F);
            this.pnlMatrixScaleDescriptionBottom.Name = "pnlMatrixScaleDescriptionBottom";
            this.pnlMatrixScaleDescriptionBottom.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.pnlMatrixScaleDescriptionBottom.SizeF = new System.Drawing.SizeF(639.999F, 16.75F);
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
            this.txtBottomKey.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.txtBottomKey.SizeF = new System.Drawing.SizeF(639.999F, 16.75001F);
            this.txtBottomKey.StyleName = "GroupTextBigger";
            this.txtBottomKey.StylePriority.UsePadding = false;
            this.txtBottomKey.Visible = false;
            // 
            // pnlMatrixScaleDescription
            // 
            this.pnlMatrixScaleDescription.CanShrink = true;
            this.pnlMatrixScaleDescription.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTopKey});
            this.pnlMatrixScaleDescription.LocationFloat = new DevExpress.Utils.PointFloat(10.00008F, 9.999939F);
            this.pnlMatrixScaleDescription.Name = "pnlMatrixScaleDescription";
            this.pnlMatrixScaleDescription.SizeF = new System.Drawing.SizeF(639.999F, 16.75F);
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
            this.txtTopKey.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtTopKey.SizeF = new System.Drawing.SizeF(639.9989F, 16.75F);
            this.txtTopKey.StyleName = "GroupTextBigger";
            this.txtTopKey.StylePriority.UsePadding = false;
            this.txtTopKey.Visible = false;
            // 
            // tableMatrix
            // 
            this.tableMatrix.Font = new System.Drawing.Font("Garamond", 10F);
            this.tableMatrix.LocationFloat = new DevExpress.Utils.PointFloat(10.00001F, 26.75006F);
            this.tableMatrix.Name = "tableMatrix";
            this.tableMatrix.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tableMatrix.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.tableMatrix.SizeF = new System.Drawing.SizeF(640.0006F, 25F);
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
            this.xrTableRow1.Weight = 1D;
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
            this.xrTableCell1.Weight = 1D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StyleName = "GroupTextBigger";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "xrTableCell2";
            this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell2.Weight = 1D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.CanShrink = true;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StyleName = "GroupTextBigger";
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Text = "xrTableCell3";
            this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell3.Weight = 1D;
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
            this.DetailReportGradebook.Level = 2;
            this.DetailReportGradebook.Name = "DetailReportGradebook";
            this.DetailReportGradebook.Visible = false;
            this.DetailReportGradebook.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailReportGradebook_BeforePrint);
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3});
            this.Detail3.HeightF = 11.20836F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel3
            // 
            this.xrLabel3.CanShrink = true;
            this.xrLabel3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.xrLabel3.Font = new System.Drawing.Font("Garamond", 9F, System.Drawing.FontStyle.Italic);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(24.58315F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(625.4164F, 11.20836F);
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
            this.Detail4.HeightF = 6.000001F;
            this.Detail4.Name = "Detail4";
            // 
            // xrPanel2
            // 
            this.xrPanel2.CanShrink = true;
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrLabel5,
            this.xrLabel11});
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(36.99894F, 0F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.SizeF = new System.Drawing.SizeF(613.001F, 6.000001F);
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
            this.xrLabel5.SizeF = new System.Drawing.SizeF(82F, 6F);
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
            this.GradebookFooter.HeightF = 24.13835F;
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
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(36.99894F, 4.000092F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(613.0016F, 15.00002F);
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
            this.xrLabel8.SizeF = new System.Drawing.SizeF(81.99997F, 15F);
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
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(640.0001F, 16.75F);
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
            this.DetailComparisonMatrix.Level = 1;
            this.DetailComparisonMatrix.Name = "DetailComparisonMatrix";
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
            this.Detail6.HeightF = 71.48438F;
            this.Detail6.KeepTogether = true;
            this.Detail6.Name = "Detail6";
            this.Detail6.StylePriority.UseBackColor = false;
            this.Detail6.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail6_BeforePrint);
            // 
            // xrLabel20
            // 
            this.xrLabel20.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PublicDescription]")});
            this.xrLabel20.Font = new System.Drawing.Font("Garamond", 8F, System.Drawing.FontStyle.Italic);
            this.xrLabel20.KeepTogether = true;
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(10.00061F, 0F);
            this.xrLabel20.Multiline = true;
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(640.0001F, 10.00001F);
            this.xrLabel20.StyleName = "FootnoteText";
            this.xrLabel20.StylePriority.UseFont = false;
            // 
            // xrPanel7
            // 
            this.xrPanel7.CanShrink = true;
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTopKeyForComparison});
            this.xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(10.00061F, 9.999974F);
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.SizeF = new System.Drawing.SizeF(640.0001F, 16.75F);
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
            this.txtTopKeyForComparison.SizeF = new System.Drawing.SizeF(640.0001F, 16.75F);
            this.txtTopKeyForComparison.StyleName = "GroupTextBigger";
            this.txtTopKeyForComparison.StylePriority.UsePadding = false;
            this.txtTopKeyForComparison.Visible = false;
            // 
            // xrPanel8
            // 
            this.xrPanel8.CanShrink = true;
            this.xrPanel8.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtBottomKeyForComparison});
            this.xrPanel8.LocationFloat = new DevExpress.Utils.PointFloat(10.00053F, 51.74993F);
            this.xrPanel8.Name = "xrPanel8";
            this.xrPanel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.xrPanel8.SizeF = new System.Drawing.SizeF(640.0001F, 16.75F);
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
            this.txtBottomKeyForComparison.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.txtBottomKeyForComparison.SizeF = new System.Drawing.SizeF(640.0001F, 16.75F);
            this.txtBottomKeyForComparison.StyleName = "GroupTextBigger";
            this.txtBottomKeyForComparison.StylePriority.UsePadding = false;
            this.txtBottomKeyForComparison.Visible = false;
            // 
            // tableComparisonMatrix
            // 
            this.tableComparisonMatrix.Font = new System.Drawing.Font("Garamond", 10F);
            this.tableComparisonMatrix.LocationFloat = new DevExpress.Utils.PointFloat(10.00053F, 26.74996F);
            this.tableComparisonMatrix.Name = "tableComparisonMatrix";
            this.tableComparisonMatrix.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tableComparisonMatrix.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.tableComparisonMatrix.SizeF = new System.Drawing.SizeF(639.999F, 25F);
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
            this.xrTableCell6.Weight = 0.5945940595888667D;
            // 
            // ReportTitles
            // 
            this.ReportTitles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ReportTitles.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ReportTitles.Font = new System.Drawing.Font("Garamond", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.ReportTitle.Font = new System.Drawing.Font("Garamond", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitle.Name = "ReportTitle";
            // 
            // CenteredVeryLargeTitle
            // 
            this.CenteredVeryLargeTitle.Font = new System.Drawing.Font("Garamond", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CenteredVeryLargeTitle.Name = "CenteredVeryLargeTitle";
            this.CenteredVeryLargeTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // ProgramTitle
            // 
            this.ProgramTitle.Font = new System.Drawing.Font("Garamond", 16F);
            this.ProgramTitle.Name = "ProgramTitle";
            this.ProgramTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.ProgramTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupTitleA
            // 
            this.GroupTitleA.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleA.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 1, 0, 100F);
            // 
            // GroupTitleB
            // 
            this.GroupTitleB.Font = new System.Drawing.Font("Garamond", 10F);
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupTitleB.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 1, 0, 100F);
            // 
            // GroupHeader1BoldItalic
            // 
            this.GroupHeader1BoldItalic.Font = new System.Drawing.Font("Garamond", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Font = new System.Drawing.Font("Garamond", 16F);
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.GroupHeader1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Font = new System.Drawing.Font("Garamond", 10F);
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupText
            // 
            this.GroupText.Font = new System.Drawing.Font("Garamond", 9F);
            this.GroupText.Name = "GroupText";
            this.GroupText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Font = new System.Drawing.Font("Garamond", 14F, System.Drawing.FontStyle.Bold);
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Font = new System.Drawing.Font("Garamond", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // TranscriptMainHeaders
            // 
            this.TranscriptMainHeaders.BackColor = System.Drawing.Color.Black;
            this.TranscriptMainHeaders.Font = new System.Drawing.Font("Garamond", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptMainHeaders.ForeColor = System.Drawing.Color.White;
            this.TranscriptMainHeaders.Name = "TranscriptMainHeaders";
            this.TranscriptMainHeaders.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptMainHeaders.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderGrey
            // 
            this.TranscriptSummaryHeaderGrey.BackColor = System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.BorderColor = System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.Font = new System.Drawing.Font("Garamond", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSummaryHeaderGrey.ForeColor = System.Drawing.Color.White;
            this.TranscriptSummaryHeaderGrey.Name = "TranscriptSummaryHeaderGrey";
            this.TranscriptSummaryHeaderGrey.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderGrey.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderBlack
            // 
            this.TranscriptSummaryHeaderBlack.BackColor = System.Drawing.Color.Black;
            this.TranscriptSummaryHeaderBlack.Font = new System.Drawing.Font("Garamond", 8F, System.Drawing.FontStyle.Bold);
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
            this.FootnoteText.Font = new System.Drawing.Font("Garamond", 8F);
            this.FootnoteText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FootnoteText.Name = "FootnoteText";
            this.FootnoteText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.FootnoteText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // MiniText
            // 
            this.MiniText.Font = new System.Drawing.Font("Garamond", 8F);
            this.MiniText.Name = "MiniText";
            this.MiniText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBoldItalic
            // 
            this.GroupTextBoldItalic.Font = new System.Drawing.Font("Garamond", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBoldItalic.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBold
            // 
            this.GroupTextBold.Font = new System.Drawing.Font("Garamond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBold.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupTextBold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3Bold
            // 
            this.GroupHeader3Bold.Font = new System.Drawing.Font("Garamond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3BoldItalic
            // 
            this.GroupHeader3BoldItalic.Font = new System.Drawing.Font("Garamond", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3BoldItalic.Name = "GroupHeader3BoldItalic";
            this.GroupHeader3BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4Bold
            // 
            this.GroupHeader4Bold.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold);
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4BoldItalic
            // 
            this.GroupHeader4BoldItalic.Font = new System.Drawing.Font("Garamond", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.GroupHeader4BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TitleVeryLarge
            // 
            this.TitleVeryLarge.Font = new System.Drawing.Font("Garamond", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleVeryLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleMedium
            // 
            this.TitleMedium.Font = new System.Drawing.Font("Garamond", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleMedium.Name = "TitleMedium";
            this.TitleMedium.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TitleLarge
            // 
            this.TitleLarge.Font = new System.Drawing.Font("Garamond", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            this.TitleLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupTextBigger
            // 
            this.GroupTextBigger.Font = new System.Drawing.Font("Garamond", 10F);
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
            this.xrLabel6,
            this.xrLabel17,
            this.xrPageInfo1});
            this.PageFooter.HeightF = 25.00008F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrLabel6
            // 
            this.xrLabel6.CanShrink = true;
            this.xrLabel6.Font = new System.Drawing.Font("Garamond", 9F);
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(0.001528907F, 2.999927F);
            this.xrLabel6.Multiline = true;
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(276.4576F, 21.00008F);
            this.xrLabel6.StyleName = "GroupText";
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "[Parameters.ReportTitle]";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail5,
            this.GroupFooter1});
            this.DetailReport.Level = 1;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            this.DetailReport.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailReport_BeforePrint);
            // 
            // Detail5
            // 
            this.Detail5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel25,
            this.xrLabel26,
            this.txtAttendancePageSubTitle,
            this.txtAttendancePageTitle,
            this.tableAttendance});
            this.Detail5.HeightF = 159.17F;
            this.Detail5.Name = "Detail5";
            this.Detail5.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail5_BeforePrint);
            // 
            // xrLabel25
            // 
            this.xrLabel25.CanShrink = true;
            this.xrLabel25.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermProgramDisplayShort]")});
            this.xrLabel25.Font = new System.Drawing.Font("Garamond", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(0F, 109.1667F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 2, 100F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(397.08F, 5F);
            this.xrLabel25.StyleName = "GroupTextBigger";
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UsePadding = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel25.TextFormatString = "{0}";
            // 
            // xrLabel26
            // 
            this.xrLabel26.CanShrink = true;
            this.xrLabel26.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentDisplayTitle]")});
            this.xrLabel26.Font = new System.Drawing.Font("Garamond", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(0F, 104.1667F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 2, 100F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(397.08F, 5F);
            this.xrLabel26.StyleName = "TitleLarge";
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UsePadding = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel26.TextFormatString = "{0}";
            // 
            // txtAttendancePageSubTitle
            // 
            this.txtAttendancePageSubTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtAttendancePageSubTitle.CanShrink = true;
            this.txtAttendancePageSubTitle.Font = new System.Drawing.Font("Garamond", 14F);
            this.txtAttendancePageSubTitle.LocationFloat = new DevExpress.Utils.PointFloat(0.001557668F, 49.50002F);
            this.txtAttendancePageSubTitle.Multiline = true;
            this.txtAttendancePageSubTitle.Name = "txtAttendancePageSubTitle";
            this.txtAttendancePageSubTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtAttendancePageSubTitle.SizeF = new System.Drawing.SizeF(649.9984F, 26.41665F);
            this.txtAttendancePageSubTitle.StyleName = "GroupTextBigger";
            this.txtAttendancePageSubTitle.StylePriority.UseBackColor = false;
            this.txtAttendancePageSubTitle.StylePriority.UseFont = false;
            this.txtAttendancePageSubTitle.StylePriority.UsePadding = false;
            this.txtAttendancePageSubTitle.StylePriority.UseTextAlignment = false;
            this.txtAttendancePageSubTitle.Text = "[Parameters.AttendancePageSubTitle]";
            this.txtAttendancePageSubTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // txtAttendancePageTitle
            // 
            this.txtAttendancePageTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtAttendancePageTitle.CanShrink = true;
            this.txtAttendancePageTitle.Font = new System.Drawing.Font("Garamond", 18F, System.Drawing.FontStyle.Bold);
            this.txtAttendancePageTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 9.999974F);
            this.txtAttendancePageTitle.Multiline = true;
            this.txtAttendancePageTitle.Name = "txtAttendancePageTitle";
            this.txtAttendancePageTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtAttendancePageTitle.SizeF = new System.Drawing.SizeF(650F, 39.5F);
            this.txtAttendancePageTitle.StyleName = "GroupTextBigger";
            this.txtAttendancePageTitle.StylePriority.UseBackColor = false;
            this.txtAttendancePageTitle.StylePriority.UseFont = false;
            this.txtAttendancePageTitle.StylePriority.UsePadding = false;
            this.txtAttendancePageTitle.StylePriority.UseTextAlignment = false;
            this.txtAttendancePageTitle.Text = "[Parameters.AttendancePageTitle]";
            this.txtAttendancePageTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // tableAttendance
            // 
            this.tableAttendance.Font = new System.Drawing.Font("MetaPro-Book", 10F);
            this.tableAttendance.LocationFloat = new DevExpress.Utils.PointFloat(0F, 134.17F);
            this.tableAttendance.Name = "tableAttendance";
            this.tableAttendance.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tableAttendance.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4});
            this.tableAttendance.SizeF = new System.Drawing.SizeF(649.999F, 25F);
            this.tableAttendance.StylePriority.UseFont = false;
            this.tableAttendance.StylePriority.UsePadding = false;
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
            this.xrTableCell10.Font = new System.Drawing.Font("MetaPro-Book", 10F);
            this.xrTableCell10.KeepTogether = true;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableCell10.StyleName = "GroupTextBigger";
            this.xrTableCell10.StylePriority.UseFont = false;
            this.xrTableCell10.StylePriority.UsePadding = false;
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.Text = "xrTableCell1";
            this.xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell10.Weight = 1D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Font = new System.Drawing.Font("MetaPro-Book", 10F);
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.StyleName = "GroupTextBigger";
            this.xrTableCell11.StylePriority.UseFont = false;
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.Text = "xrTableCell2";
            this.xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell11.Weight = 1D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.CanShrink = true;
            this.xrTableCell12.Font = new System.Drawing.Font("MetaPro-Book", 10F);
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StyleName = "GroupTextBigger";
            this.xrTableCell12.StylePriority.UseFont = false;
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.Text = "xrTableCell3";
            this.xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell12.Weight = 0.5999964843741417D;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.attendanceExplainRichText});
            this.GroupFooter1.HeightF = 43F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.PrintAtBottom = true;
            this.GroupFooter1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupFooter1_BeforePrint);
            // 
            // attendanceExplainRichText
            // 
            this.attendanceExplainRichText.CanShrink = true;
            this.attendanceExplainRichText.Font = new System.Drawing.Font("Garamond", 10F);
            this.attendanceExplainRichText.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.00014F);
            this.attendanceExplainRichText.Name = "attendanceExplainRichText";
            this.attendanceExplainRichText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.attendanceExplainRichText.SerializableRtfString = resources.GetString("attendanceExplainRichText.SerializableRtfString");
            this.attendanceExplainRichText.SizeF = new System.Drawing.SizeF(649.6856F, 23F);
            this.attendanceExplainRichText.StylePriority.UsePadding = false;
            // 
            // EndOfSemesterWithStudentFeedbackReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.headerStudent,
            this.footerStudent,
            this.DetailReportForItems,
            this.PageFooter,
            this.DetailReport});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Font = new System.Drawing.Font("Garamond", 10F);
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
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.EndOfSemesterWithStudentFeedbackReport_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.rtPrompt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAllScaleKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtCourseDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtStudentNarrativeUpper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableComparisonMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableAttendance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attendanceExplainRichText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
