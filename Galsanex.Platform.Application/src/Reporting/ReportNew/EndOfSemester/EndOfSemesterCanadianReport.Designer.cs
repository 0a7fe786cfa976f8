namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterCanadianReport : DevExpressReportWrapper
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.headerStudent = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.txtCoverStudentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCoverTermProgramDisplay = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCoverSchoolAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCoverSchoolName = new DevExpress.XtraReports.UI.XRLabel();
            this.picLogo1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAttendanceTop = new DevExpress.XtraReports.UI.XRLabel();
            this.footerStudent = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.DetailReportForItems = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.txtAttendanceBottom = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.headerDepartment = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.txtDepartmentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.tableMatrix = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.DetailMatrix = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.picMainLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.pnlMatrixScaleDescriptionBottom = new DevExpress.XtraReports.UI.XRPanel();
            this.txtBottomKey = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlMatrixScaleDescription = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTopKey = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReportGradebook = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail4 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.GradebookFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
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
            this.MatrixGroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.GradebookGroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.txtAssessment = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlStudentNarrative = new DevExpress.XtraReports.UI.XRPanel();
            this.panelAbsent = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTeacherTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlAssessment = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.bandMatrixScaleKeys = new DevExpress.XtraReports.UI.SubBand();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.tableComparisonMatrix = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTopKeyForComparison = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel8 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtBottomKeyForComparison = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAllScaleKeys = new DevExpress.XtraReports.UI.XRRichText();
            this.DetailComparisonMatrix = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail6 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            this.CoursePageBreak = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail5 = new DevExpress.XtraReports.UI.DetailBand();
            this.panelComments = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlCourseDescription = new DevExpress.XtraReports.UI.XRPanel();
            this.rtCourseDescription = new DevExpress.XtraReports.UI.XRRichText();
            this.txtCourseDescriptionHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.rtStudentNarrativeUpper = new DevExpress.XtraReports.UI.XRRichText();
            this.xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            // Detail
            this.Detail.Name = "Detail";
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.picLogo1,
            this.txtStudentTitle,
            this.xrLabel6,
            this.xrLabel7,
            this.xrLabel24,
            this.panelAbsent,
            this.xrPanel4,
            this.xrPanel6});
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.Visible = false;
            this.txtStudentTitle.Name = "txtStudentTitle";
            this.txtStudentTitle.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentDisplayTitle")});
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Text = "[Parameters.ReportTitle]";
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TermProgramDisplayShort")});
            // The student's government ID (under the GovernmentIDLabel parameter): no sibling layout binds this label, so its text is left at its default.
            this.xrLabel24.Name = "xrLabel24";
            this.panelAbsent.Name = "panelAbsent";
            this.panelAbsent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel14,
            this.xrLine2,
            this.xrLabel15,
            this.xrLine3});
            this.panelAbsent.Visible = false;
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Text = "Absent:";
            this.xrLine2.Name = "xrLine2";
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Text = "Tardy:";
            this.xrLine3.Name = "xrLine3";
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel16});
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Text = "[Parameters.ReportMessageHeader]";
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceTop});
            this.txtAttendanceTop.Name = "txtAttendanceTop";
            this.txtAttendanceTop.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AttendanceSummary", "Attendance Notes: {0}")});
            this.txtAttendanceTop.Visible = false;
            // headerStudent
            this.headerStudent.Name = "headerStudent";
            this.headerStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.picMainLogo,
            this.txtCoverStudentTitle,
            this.xrLabel22,
            this.xrLabel23,
            this.txtCoverSchoolName,
            this.txtCoverSchoolAddress,
            this.txtCoverTermProgramDisplay});
            this.headerStudent.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("OrderingNumber", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.headerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBandExceptFirstEntry;
            this.headerStudent.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.bandMatrixScaleKeys});
            this.picMainLogo.Name = "picMainLogo";
            this.picMainLogo.Visible = false;
            this.txtCoverStudentTitle.Name = "txtCoverStudentTitle";
            this.txtCoverStudentTitle.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentDisplayTitle")});
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TermTitle")});
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Text = "[Parameters.ReportTitle]";
            this.txtCoverSchoolName.Name = "txtCoverSchoolName";
            this.txtCoverSchoolName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SchoolName")});
            this.txtCoverSchoolAddress.Name = "txtCoverSchoolAddress";
            this.txtCoverSchoolAddress.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "SchoolAddress")});
            this.txtCoverTermProgramDisplay.Name = "txtCoverTermProgramDisplay";
            this.txtCoverTermProgramDisplay.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TermProgramDisplay")});
            // bandMatrixScaleKeys
            this.bandMatrixScaleKeys.Name = "bandMatrixScaleKeys";
            this.bandMatrixScaleKeys.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel19,
            this.txtAllScaleKeys});
            this.bandMatrixScaleKeys.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Text = "Matrix Scale Keys";
            this.txtAllScaleKeys.Name = "txtAllScaleKeys";
            this.objectDataSource1.Name = "objectDataSource1";
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery);
            // TopMargin
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.TopMargin_BeforePrint);
            // BottomMargin
            this.BottomMargin.Name = "BottomMargin";
            // footerStudent
            this.footerStudent.Name = "footerStudent";
            this.footerStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel10,
            this.xrPanel9,
            this.xrPanel5,
            this.xrPictureBox1});
            this.footerStudent.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            this.footerStudent.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.footerStudent_BeforePrint);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10});
            this.xrPanel10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(IsNullOrEmpty([TranscriptSummary]), \'False\', ?)")});
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TranscriptSummary")});
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceBottom});
            this.xrPanel9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif(IsNullOrEmpty([AttendanceSummary]), \'False\', ?)")});
            this.txtAttendanceBottom.Name = "txtAttendanceBottom";
            this.txtAttendanceBottom.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AttendanceSummary", "Attendance Notes: {0}")});
            this.txtAttendanceBottom.Visible = false;
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1});
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Text = "[Parameters.ReportMessageFooter]";
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.Visible = false;
            // DetailReportForItems
            this.DetailReportForItems.Name = "DetailReportForItems";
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
            // Detail1
            this.Detail1.Name = "Detail1";
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel1,
            this.xrPanel11,
            this.pnlAssessment,
            this.pnlCourseDescription,
            this.panelComments,
            this.pnlStudentNarrative});
            this.Detail1.KeepTogether = true;
            this.Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentSubOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("CourseTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail1_BeforePrint);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCourseTitle,
            this.txtTeacherTitle});
            this.txtCourseTitle.Name = "txtCourseTitle";
            this.txtCourseTitle.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.CourseTitle")});
            this.txtTeacherTitle.Name = "txtTeacherTitle";
            this.txtTeacherTitle.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.TeacherTitle")});
            this.xrPanel11.Name = "xrPanel11";
            this.xrPanel11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel18});
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.CourseAttendanceSummary", "{0}")});
            this.xrLabel18.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this.pnlAssessment.Name = "pnlAssessment";
            this.pnlAssessment.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAssessment});
            this.txtAssessment.Name = "txtAssessment";
            this.txtAssessment.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.AssessmentTitle", "Assessment: {0}")});
            this.pnlCourseDescription.Name = "pnlCourseDescription";
            this.pnlCourseDescription.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCourseDescriptionHeader,
            this.rtCourseDescription});
            this.txtCourseDescriptionHeader.Name = "txtCourseDescriptionHeader";
            this.txtCourseDescriptionHeader.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Parameters.CourseDescriptionHeader]")});
            this.rtCourseDescription.Name = "rtCourseDescription";
            this.rtCourseDescription.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[CourseDescription]")});
            this.panelComments.Name = "panelComments";
            this.panelComments.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel25});
            this.panelComments.Visible = false;
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Text = "[Parameters.NarrativeHeader]";
            this.pnlStudentNarrative.Name = "pnlStudentNarrative";
            this.pnlStudentNarrative.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rtStudentNarrativeUpper});
            this.rtStudentNarrativeUpper.Name = "rtStudentNarrativeUpper";
            this.rtStudentNarrativeUpper.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Html", "[NarrativeText]")});
            // headerDepartment
            this.headerDepartment.Name = "headerDepartment";
            this.headerDepartment.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtDepartmentTitle});
            this.headerDepartment.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("DepartmentOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("DepartmentID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.headerDepartment.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.txtDepartmentTitle.Name = "txtDepartmentTitle";
            this.txtDepartmentTitle.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.DepartmentTitle")});
            // DetailMatrix
            this.DetailMatrix.Name = "DetailMatrix";
            this.DetailMatrix.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2,
            this.MatrixGroupHeader});
            this.DetailMatrix.DataMember = "Items.Matrices";
            this.DetailMatrix.DataSource = this.objectDataSource1;
            this.DetailMatrix.Level = 0;
            this.DetailMatrix.Visible = false;
            // Detail2
            this.Detail2.Name = "Detail2";
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel21,
            this.pnlMatrixScaleDescription,
            this.tableMatrix,
            this.pnlMatrixScaleDescriptionBottom});
            this.Detail2.KeepTogether = true;
            this.Detail2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PublicDescription]")});
            this.pnlMatrixScaleDescription.Name = "pnlMatrixScaleDescription";
            this.pnlMatrixScaleDescription.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTopKey});
            this.txtTopKey.Name = "txtTopKey";
            this.txtTopKey.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ScaleDescription]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif( [Items.Matrices.ShowKey] == \'Above\', \'True\', ?)")});
            this.txtTopKey.Visible = false;
            this.tableMatrix.Name = "tableMatrix";
            this.tableMatrix.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3});
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell3.Name = "xrTableCell3";
            this.pnlMatrixScaleDescriptionBottom.Name = "pnlMatrixScaleDescriptionBottom";
            this.pnlMatrixScaleDescriptionBottom.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtBottomKey});
            this.txtBottomKey.Name = "txtBottomKey";
            this.txtBottomKey.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ScaleDescription]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([Items.Matrices.ShowKey] == \'Below\', \'True\', ?)")});
            this.txtBottomKey.Visible = false;
            // MatrixGroupHeader
            this.MatrixGroupHeader.Name = "MatrixGroupHeader";
            this.MatrixGroupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.MatrixGroupHeader.KeepTogether = true;
            // DetailReportGradebook
            this.DetailReportGradebook.Name = "DetailReportGradebook";
            this.DetailReportGradebook.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail3,
            this.ReportHeader,
            this.DetailReport1,
            this.GradebookGroupHeader});
            this.DetailReportGradebook.DataMember = "Items.GradebookCategories";
            this.DetailReportGradebook.DataSource = this.objectDataSource1;
            this.DetailReportGradebook.Level = 2;
            this.DetailReportGradebook.Visible = false;
            this.DetailReportGradebook.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailReportGradebook_BeforePrint);
            // Detail3
            this.Detail3.Name = "Detail3";
            this.Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3});
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.GradebookCategories.Title")});
            // ReportHeader
            this.ReportHeader.Name = "ReportHeader";
            // DetailReport1
            this.DetailReport1.Name = "DetailReport1";
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail4,
            this.GradebookFooter});
            this.DetailReport1.DataMember = "Items.GradebookCategories.Entries";
            this.DetailReport1.DataSource = this.objectDataSource1;
            this.DetailReport1.Level = 0;
            // Detail4
            this.Detail4.Name = "Detail4";
            this.Detail4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel2});
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrLabel5,
            this.xrLabel11});
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.GradebookCategories.Entries.Title")});
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.GradebookCategories.Entries.PointsDisplay", "{0:F0}")});
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.GradebookCategories.Entries.TotalPointsDisplay", "/ {0:F0}")});
            // GradebookFooter
            this.GradebookFooter.Name = "GradebookFooter";
            this.GradebookFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1,
            this.xrPanel3});
            this.xrLine1.Name = "xrLine1";
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel12,
            this.xrLabel8,
            this.xrLabel9,
            this.xrLabel13});
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Text = "Overall Category Score:";
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.GradebookCategories.Points", "{0:F0}")});
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.GradebookCategories.TotalPoints", "/ {0:F0}")});
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.GradebookCategories.PercentDisplay", "({0})")});
            // GradebookGroupHeader
            this.GradebookGroupHeader.Name = "GradebookGroupHeader";
            this.GradebookGroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2});
            this.GradebookGroupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WholePage;
            this.GradebookGroupHeader.KeepTogether = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Items.GradebookOverallPercentageDisplay", "Overall Gradebook Score: {0}")});
            // DetailComparisonMatrix
            this.DetailComparisonMatrix.Name = "DetailComparisonMatrix";
            this.DetailComparisonMatrix.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail6});
            this.DetailComparisonMatrix.DataMember = "Items.ComparisonMatrices";
            this.DetailComparisonMatrix.DataSource = this.objectDataSource1;
            this.DetailComparisonMatrix.Level = 1;
            this.DetailComparisonMatrix.Visible = false;
            // Detail6
            this.Detail6.Name = "Detail6";
            this.Detail6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel20,
            this.xrPanel7,
            this.tableComparisonMatrix,
            this.xrPanel8});
            this.Detail6.KeepTogether = true;
            this.Detail6.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail6_BeforePrint);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[PublicDescription]")});
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTopKeyForComparison});
            this.txtTopKeyForComparison.Name = "txtTopKeyForComparison";
            this.txtTopKeyForComparison.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ScaleDescription]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif( [Items.Matrices.ShowKey] == \'Above\', \'True\', ?)")});
            this.txtTopKeyForComparison.Visible = false;
            this.tableComparisonMatrix.Name = "tableComparisonMatrix";
            this.tableComparisonMatrix.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6});
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrPanel8.Name = "xrPanel8";
            this.xrPanel8.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtBottomKeyForComparison});
            this.txtBottomKeyForComparison.Name = "txtBottomKeyForComparison";
            this.txtBottomKeyForComparison.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ScaleDescription]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([Items.Matrices.ShowKey] == \'Below\', \'True\', ?)")});
            this.txtBottomKeyForComparison.Visible = false;
            // CoursePageBreak
            this.CoursePageBreak.Name = "CoursePageBreak";
            this.CoursePageBreak.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail5});
            this.CoursePageBreak.Level = 3;
            // Detail5
            this.Detail5.Name = "Detail5";
            // PageFooter
            this.PageFooter.Name = "PageFooter";
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel17,
            this.xrPageInfo1});
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentDisplayTitle")});
            this.xrLabel17.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrLabel17_BeforePrint);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.RunningBand = this.headerStudent;
            this.xrPageInfo1.TextFormatString = "Page {0} of {1}";
            // Styles
            this.ReportTitles.Name = "ReportTitles";
            this.TopMarginStyle.Name = "TopMarginStyle";
            this.OddRow.Name = "OddRow";
            this.ReportTitle.Name = "ReportTitle";
            this.CenteredVeryLargeTitle.Name = "CenteredVeryLargeTitle";
            this.ProgramTitle.Name = "ProgramTitle";
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupText.Name = "GroupText";
            this.GroupHeader2.Name = "GroupHeader2";
            this.GroupHeader3.Name = "GroupHeader3";
            this.TranscriptMainHeaders.Name = "TranscriptMainHeaders";
            this.TranscriptSummaryHeaderGrey.Name = "TranscriptSummaryHeaderGrey";
            this.TranscriptSummaryHeaderBlack.Name = "TranscriptSummaryHeaderBlack";
            this.TranscriptSchoolTitle.Name = "TranscriptSchoolTitle";
            this.FootnoteText.Name = "FootnoteText";
            this.MiniText.Name = "MiniText";
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3BoldItalic.Name = "GroupHeader3BoldItalic";
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleMedium.Name = "TitleMedium";
            this.TitleLarge.Name = "TitleLarge";
            this.GroupTextBigger.Name = "GroupTextBigger";
            this.GreyBackground.Name = "GreyBackground";
            // EndOfSemesterCanadianReport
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
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.EndOfSemesterStyle1Report_BeforePrint);
        }
    }
}
