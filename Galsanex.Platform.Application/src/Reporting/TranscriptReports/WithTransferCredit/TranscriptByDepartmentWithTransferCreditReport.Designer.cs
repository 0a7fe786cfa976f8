namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit {
    
    public partial class TranscriptByDepartmentWithTransferCreditReport : DevExpressReportWrapper {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
            this.pnlGraduationLabelAndDate = new DevExpress.XtraReports.UI.XRPanel();
            this.txtAltGraduationDate = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAltGraduationLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.txtLabelGraduationDate = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGraduationDate = new DevExpress.XtraReports.UI.XRLabel();
            this.txtLabelWithdrawDate = new DevExpress.XtraReports.UI.XRLabel();
            this.txtWithdrawDate = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel46 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel48 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSchoolCode = new DevExpress.XtraReports.UI.XRLabel();
            this.picMainLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGuardianInfoLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGuardians = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentPrimaryAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.txtDepartmentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.txtCredits = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseAssessment = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGradeLevel = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTermCode = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAcademicYear = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.TransferExpPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTransferCoursesIntruction = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTransferCoursesSchoolName = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.pnlSignature = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSignatureDate = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel55 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtCumulativeCredits = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionWeightedGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.txtWeightedGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCommunityServiceHours = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.txtCourseAssessmentColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitleColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtProgramAbbreviationColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTermColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAcademicYearColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCreditsColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCreditsColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseAssessmentColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitleColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtProgramAbbreviationColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTermColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAcademicYearColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.txtCommunityServiceHours3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtGpaExplanation3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtCumulativeCredits3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionWeightedGPA3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtWeightedGPA3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGPA3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionGPA3 = new DevExpress.XtraReports.UI.XRLabel();
            this.TransferExpPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTransferCoursesIntruction3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTransferCoursesSchoolName3 = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlSignature3 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSignatureDate3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTranscriptMessage3 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter2 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.txtEnrollmentTranscriptNotes = new DevExpress.XtraReports.UI.XRLabel();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.StudentLastCommaFirst = new DevExpress.XtraReports.UI.CalculatedField();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.txtCommunityServiceHours2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.pnlSignature2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSignatureDate2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtCumulativeCredits2 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionWeightedGPA2 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtWeightedGPA2 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGPA2 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionGPA2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.TransferExpPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTransferCoursesSchoolName2 = new DevExpress.XtraReports.UI.XRLabel();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.duplexLabel = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2,
            this.xrPanel11,
            this.xrLabel35,
            this.xrLabel46,
            this.xrLabel47,
            this.xrLabel48,
            this.xrLabel33,
            this.txtSchoolCode,
            this.picMainLogo,
            this.xrLabel52,
            this.xrLabel51,
            this.xrLabel34,
            this.txtGuardianInfoLabel,
            this.xrLabel13,
            this.txtGuardians,
            this.txtStudentPrimaryAddress,
            this.xrLabel1});
            this.Detail.HeightF = 78.125F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBand;
            this.Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("StudentLastName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("StudentFirstName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(Detail_BeforePrint);
            // 
            // xrLabel2
            // 
            this.xrLabel2.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel2.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(274F, 66F);
            this.xrLabel2.Multiline = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(252.0798F, 12F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "[Parameters.LabelForTranscriptHeader]";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrPanel11
            // 
            this.xrPanel11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pnlGraduationLabelAndDate,
            this.txtLabelWithdrawDate,
            this.txtWithdrawDate});
            this.xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(0F, 48F);
            this.xrPanel11.Name = "xrPanel11";
            this.xrPanel11.SizeF = new System.Drawing.SizeF(202F, 26F);
            // 
            // pnlGraduationLabelAndDate
            // 
            this.pnlGraduationLabelAndDate.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAltGraduationDate,
            this.txtAltGraduationLabel,
            this.txtLabelGraduationDate,
            this.txtGraduationDate});
            this.pnlGraduationLabelAndDate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 12.00001F);
            this.pnlGraduationLabelAndDate.Name = "pnlGraduationLabelAndDate";
            this.pnlGraduationLabelAndDate.SizeF = new System.Drawing.SizeF(202F, 14F);
            // 
            // txtAltGraduationDate
            // 
            this.txtAltGraduationDate.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtAltGraduationDate.LocationFloat = new DevExpress.Utils.PointFloat(101F, 12F);
            this.txtAltGraduationDate.Name = "txtAltGraduationDate";
            this.txtAltGraduationDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAltGraduationDate.SizeF = new System.Drawing.SizeF(101F, 2F);
            this.txtAltGraduationDate.StylePriority.UseFont = false;
            this.txtAltGraduationDate.Text = "xrLabel3";
            this.txtAltGraduationDate.Visible = false;
            // 
            // txtAltGraduationLabel
            // 
            this.txtAltGraduationLabel.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.txtAltGraduationLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 12F);
            this.txtAltGraduationLabel.Name = "txtAltGraduationLabel";
            this.txtAltGraduationLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAltGraduationLabel.SizeF = new System.Drawing.SizeF(101F, 2F);
            this.txtAltGraduationLabel.StylePriority.UseFont = false;
            this.txtAltGraduationLabel.StylePriority.UseTextAlignment = false;
            this.txtAltGraduationLabel.Text = "txtAltGraduationLabel";
            this.txtAltGraduationLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtAltGraduationLabel.Visible = false;
            // 
            // txtLabelGraduationDate
            // 
            this.txtLabelGraduationDate.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.txtLabelGraduationDate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtLabelGraduationDate.Multiline = true;
            this.txtLabelGraduationDate.Name = "txtLabelGraduationDate";
            this.txtLabelGraduationDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtLabelGraduationDate.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.txtLabelGraduationDate.StylePriority.UseFont = false;
            this.txtLabelGraduationDate.StylePriority.UseTextAlignment = false;
            this.txtLabelGraduationDate.Text = "[Parameters.LabelForStudentGraduationDate]:";
            this.txtLabelGraduationDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtGraduationDate
            // 
            this.txtGraduationDate.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[GraduationDate]")});
            this.txtGraduationDate.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtGraduationDate.LocationFloat = new DevExpress.Utils.PointFloat(101F, 0F);
            this.txtGraduationDate.Multiline = true;
            this.txtGraduationDate.Name = "txtGraduationDate";
            this.txtGraduationDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGraduationDate.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.txtGraduationDate.StylePriority.UseFont = false;
            // 
            // txtLabelWithdrawDate
            // 
            this.txtLabelWithdrawDate.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.txtLabelWithdrawDate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.444961E-05F);
            this.txtLabelWithdrawDate.Multiline = true;
            this.txtLabelWithdrawDate.Name = "txtLabelWithdrawDate";
            this.txtLabelWithdrawDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtLabelWithdrawDate.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.txtLabelWithdrawDate.StylePriority.UseFont = false;
            this.txtLabelWithdrawDate.StylePriority.UseTextAlignment = false;
            this.txtLabelWithdrawDate.Text = "[Parameters.LabelForStudentWithdrawalDate]:";
            this.txtLabelWithdrawDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtWithdrawDate
            // 
            this.txtWithdrawDate.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[WithdrawDate]")});
            this.txtWithdrawDate.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtWithdrawDate.LocationFloat = new DevExpress.Utils.PointFloat(101F, 0F);
            this.txtWithdrawDate.Multiline = true;
            this.txtWithdrawDate.Name = "txtWithdrawDate";
            this.txtWithdrawDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtWithdrawDate.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.txtWithdrawDate.StylePriority.UseFont = false;
            // 
            // xrLabel35
            // 
            this.xrLabel35.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(3.051758E-05F, 0F);
            this.xrLabel35.Multiline = true;
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel35.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.StylePriority.UseTextAlignment = false;
            this.xrLabel35.Text = "[Parameters.LabelForStudentName]:";
            this.xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel46
            // 
            this.xrLabel46.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(3.039837E-05F, 11.99999F);
            this.xrLabel46.Multiline = true;
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel46.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel46.StylePriority.UseFont = false;
            this.xrLabel46.StylePriority.UseTextAlignment = false;
            this.xrLabel46.Text = "[Parameters.LabelForStudentGender]:";
            this.xrLabel46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel47
            // 
            this.xrLabel47.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(3.039837E-05F, 24.00001F);
            this.xrLabel47.Multiline = true;
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel47.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel47.StylePriority.UseFont = false;
            this.xrLabel47.StylePriority.UseTextAlignment = false;
            this.xrLabel47.Text = "[Parameters.LabelForStudentDOB]:";
            this.xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel48
            // 
            this.xrLabel48.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(3.039837E-05F, 36F);
            this.xrLabel48.Multiline = true;
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel48.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel48.StylePriority.UseFont = false;
            this.xrLabel48.StylePriority.UseTextAlignment = false;
            this.xrLabel48.Text = "[Parameters.LabelForStudentAdmissionDate]:";
            this.xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel33
            // 
            this.xrLabel33.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolInfo.PhoneNumber]")});
            this.xrLabel33.Font = new System.Drawing.Font("Arial", 7.25F);
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(565.9792F, 54F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel33.SizeF = new System.Drawing.SizeF(234.0208F, 12F);
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtSchoolCode
            // 
            this.txtSchoolCode.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtSchoolCode.LocationFloat = new DevExpress.Utils.PointFloat(565.9791F, 66F);
            this.txtSchoolCode.Name = "txtSchoolCode";
            this.txtSchoolCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSchoolCode.SizeF = new System.Drawing.SizeF(234.0209F, 12F);
            this.txtSchoolCode.StylePriority.UseFont = false;
            this.txtSchoolCode.StylePriority.UseTextAlignment = false;
            this.txtSchoolCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // picMainLogo
            // 
            this.picMainLogo.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.TopRight;
            this.picMainLogo.LocationFloat = new DevExpress.Utils.PointFloat(677.9987F, 0F);
            this.picMainLogo.Name = "picMainLogo";
            this.picMainLogo.SizeF = new System.Drawing.SizeF(122F, 42F);
            this.picMainLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
            // 
            // xrLabel52
            // 
            this.xrLabel52.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AdmissionDate]")});
            this.xrLabel52.Font = new System.Drawing.Font("Arial", 7.25F);
            this.xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(101F, 36F);
            this.xrLabel52.Multiline = true;
            this.xrLabel52.Name = "xrLabel52";
            this.xrLabel52.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel52.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel52.StylePriority.UseFont = false;
            // 
            // xrLabel51
            // 
            this.xrLabel51.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DateOfBirth]")});
            this.xrLabel51.Font = new System.Drawing.Font("Arial", 7.25F);
            this.xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(101F, 24F);
            this.xrLabel51.Multiline = true;
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel51.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel51.StylePriority.UseFont = false;
            // 
            // xrLabel34
            // 
            this.xrLabel34.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Gender]")});
            this.xrLabel34.Font = new System.Drawing.Font("Arial", 7.25F);
            this.xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(101F, 12F);
            this.xrLabel34.Multiline = true;
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel34.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel34.StylePriority.UseFont = false;
            // 
            // txtGuardianInfoLabel
            // 
            this.txtGuardianInfoLabel.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.txtGuardianInfoLabel.LocationFloat = new DevExpress.Utils.PointFloat(299.9999F, 0F);
            this.txtGuardianInfoLabel.Multiline = true;
            this.txtGuardianInfoLabel.Name = "txtGuardianInfoLabel";
            this.txtGuardianInfoLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGuardianInfoLabel.SizeF = new System.Drawing.SizeF(252.08F, 12F);
            this.txtGuardianInfoLabel.StylePriority.UseFont = false;
            this.txtGuardianInfoLabel.Text = "Parent/Guardian Information:";
            // 
            // xrLabel13
            // 
            this.xrLabel13.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolInfo.SchoolAddressForDisplay]")});
            this.xrLabel13.Font = new System.Drawing.Font("Arial", 7.25F);
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(565.9792F, 42.00001F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(234.0208F, 12F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtGuardians
            // 
            this.txtGuardians.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[GuardianForDisplay]")});
            this.txtGuardians.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtGuardians.LocationFloat = new DevExpress.Utils.PointFloat(300F, 12F);
            this.txtGuardians.Name = "txtGuardians";
            this.txtGuardians.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGuardians.SizeF = new System.Drawing.SizeF(252.08F, 12F);
            this.txtGuardians.StylePriority.UseFont = false;
            this.txtGuardians.Text = "txtGuardians";
            // 
            // txtStudentPrimaryAddress
            // 
            this.txtStudentPrimaryAddress.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentPrimaryAddressForDisplay]")});
            this.txtStudentPrimaryAddress.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtStudentPrimaryAddress.LocationFloat = new DevExpress.Utils.PointFloat(300.0002F, 24F);
            this.txtStudentPrimaryAddress.Multiline = true;
            this.txtStudentPrimaryAddress.Name = "txtStudentPrimaryAddress";
            this.txtStudentPrimaryAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtStudentPrimaryAddress.SizeF = new System.Drawing.SizeF(252.0797F, 24F);
            this.txtStudentPrimaryAddress.StylePriority.UseFont = false;
            this.txtStudentPrimaryAddress.Text = "txtStudentPrimaryAddress";
            // 
            // xrLabel1
            // 
            this.xrLabel1.Font = new System.Drawing.Font("Arial", 7.25F);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(101F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(182F, 12F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.Text = "[StudentLastName], [StudentFirstName]";
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 25F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.DetailReport1,
            this.ReportFooter,
            this.ReportHeader,
            this.GroupFooter1,
            this.GroupFooter2});
            this.DetailReport.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailReport.DataMember = "Departments";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtDepartmentTitle});
            this.Detail1.HeightF = 17F;
            this.Detail1.KeepTogetherWithDetailReports = true;
            this.Detail1.MultiColumn.ColumnCount = 2;
            this.Detail1.MultiColumn.ColumnSpacing = 12F;
            this.Detail1.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail1.Name = "Detail1";
            this.Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("Order", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail1_BeforePrint);
            // 
            // txtDepartmentTitle
            // 
            this.txtDepartmentTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtDepartmentTitle.CanGrow = false;
            this.txtDepartmentTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.txtDepartmentTitle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDepartmentTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 4.999987F);
            this.txtDepartmentTitle.Name = "txtDepartmentTitle";
            this.txtDepartmentTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtDepartmentTitle.SizeF = new System.Drawing.SizeF(394F, 12F);
            this.txtDepartmentTitle.StylePriority.UseBorders = false;
            this.txtDepartmentTitle.StylePriority.UseFont = false;
            this.txtDepartmentTitle.StylePriority.UseTextAlignment = false;
            this.txtDepartmentTitle.Text = "txtDepartmentTitle";
            this.txtDepartmentTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2});
            this.DetailReport1.DataMember = "Departments.CourseAssessments";
            this.DetailReport1.DataSource = this.objectDataSource1;
            this.DetailReport1.Level = 0;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCredits,
            this.txtCourseAssessment,
            this.txtGradeLevel,
            this.txtTermCode,
            this.txtAcademicYear,
            this.txtCourseTitle});
            this.Detail2.HeightF = 11F;
            this.Detail2.KeepTogetherWithDetailReports = true;
            this.Detail2.Name = "Detail2";
            this.Detail2.SnapLinePadding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail2.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("SuperTermBeginDate", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("TermBeginDate", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("ProgramOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("CourseTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint);
            // 
            // txtCredits
            // 
            this.txtCredits.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCredits.CanGrow = false;
            this.txtCredits.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CreditsEarned]")});
            this.txtCredits.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtCredits.LocationFloat = new DevExpress.Utils.PointFloat(356F, 0F);
            this.txtCredits.Name = "txtCredits";
            this.txtCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCredits.SizeF = new System.Drawing.SizeF(38F, 11F);
            this.txtCredits.StylePriority.UseBorders = false;
            this.txtCredits.StylePriority.UseFont = false;
            this.txtCredits.StylePriority.UsePadding = false;
            this.txtCredits.StylePriority.UseTextAlignment = false;
            this.txtCredits.Text = "txtCredits";
            this.txtCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.txtCredits.TextFormatString = "{0:#0.00}";
            // 
            // txtCourseAssessment
            // 
            this.txtCourseAssessment.CanGrow = false;
            this.txtCourseAssessment.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AssessmentDisplay]")});
            this.txtCourseAssessment.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtCourseAssessment.LocationFloat = new DevExpress.Utils.PointFloat(309F, 0F);
            this.txtCourseAssessment.Name = "txtCourseAssessment";
            this.txtCourseAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseAssessment.SizeF = new System.Drawing.SizeF(47F, 11F);
            this.txtCourseAssessment.StylePriority.UseFont = false;
            this.txtCourseAssessment.StylePriority.UsePadding = false;
            this.txtCourseAssessment.StylePriority.UseTextAlignment = false;
            this.txtCourseAssessment.Text = "txtCourseAssessment";
            this.txtCourseAssessment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // txtGradeLevel
            // 
            this.txtGradeLevel.CanGrow = false;
            this.txtGradeLevel.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramAbbreviation]")});
            this.txtGradeLevel.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtGradeLevel.LocationFloat = new DevExpress.Utils.PointFloat(101F, 0F);
            this.txtGradeLevel.Name = "txtGradeLevel";
            this.txtGradeLevel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtGradeLevel.SizeF = new System.Drawing.SizeF(40F, 11F);
            this.txtGradeLevel.StylePriority.UseFont = false;
            this.txtGradeLevel.StylePriority.UsePadding = false;
            this.txtGradeLevel.StylePriority.UseTextAlignment = false;
            this.txtGradeLevel.Text = "txtGradeLevel";
            this.txtGradeLevel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // txtTermCode
            // 
            this.txtTermCode.CanGrow = false;
            this.txtTermCode.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermCode]")});
            this.txtTermCode.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtTermCode.LocationFloat = new DevExpress.Utils.PointFloat(49F, 0F);
            this.txtTermCode.Name = "txtTermCode";
            this.txtTermCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtTermCode.SizeF = new System.Drawing.SizeF(52F, 11F);
            this.txtTermCode.StylePriority.UseFont = false;
            this.txtTermCode.StylePriority.UsePadding = false;
            this.txtTermCode.StylePriority.UseTextAlignment = false;
            this.txtTermCode.Text = "txtTermCode";
            this.txtTermCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // txtAcademicYear
            // 
            this.txtAcademicYear.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtAcademicYear.CanGrow = false;
            this.txtAcademicYear.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SuperTermCode]")});
            this.txtAcademicYear.Font = new System.Drawing.Font("Arial", 7F);
            this.txtAcademicYear.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtAcademicYear.Name = "txtAcademicYear";
            this.txtAcademicYear.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtAcademicYear.SizeF = new System.Drawing.SizeF(49F, 11F);
            this.txtAcademicYear.StylePriority.UseBorders = false;
            this.txtAcademicYear.StylePriority.UseFont = false;
            this.txtAcademicYear.StylePriority.UsePadding = false;
            this.txtAcademicYear.StylePriority.UseTextAlignment = false;
            this.txtAcademicYear.Text = "txtAcademicYear";
            this.txtAcademicYear.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // txtCourseTitle
            // 
            this.txtCourseTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCourseTitle.CanGrow = false;
            this.txtCourseTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CourseTitle]")});
            this.txtCourseTitle.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtCourseTitle.LocationFloat = new DevExpress.Utils.PointFloat(141F, 0F);
            this.txtCourseTitle.Name = "txtCourseTitle";
            this.txtCourseTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 100F);
            this.txtCourseTitle.SizeF = new System.Drawing.SizeF(168F, 11F);
            this.txtCourseTitle.StylePriority.UseBorders = false;
            this.txtCourseTitle.StylePriority.UsePadding = false;
            this.txtCourseTitle.Text = "txtCourseTitle";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartment.TranscriptByDepartment);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.TransferExpPanel,
            this.xrPanel4,
            this.txtCommunityServiceHours});
            this.ReportFooter.HeightF = 130.2917F;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.PrintAtBottom = true;
            this.ReportFooter.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.ReportFooter_BeforePrint);
            // 
            // TransferExpPanel
            // 
            this.TransferExpPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTransferCoursesIntruction,
            this.txtTransferCoursesSchoolName});
            this.TransferExpPanel.LocationFloat = new DevExpress.Utils.PointFloat(1.000142F, 3.667958F);
            this.TransferExpPanel.Name = "TransferExpPanel";
            this.TransferExpPanel.SizeF = new System.Drawing.SizeF(397.9601F, 28.05556F);
            // 
            // txtTransferCoursesIntruction
            // 
            this.txtTransferCoursesIntruction.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtTransferCoursesIntruction.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
            this.txtTransferCoursesIntruction.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtTransferCoursesIntruction.Multiline = true;
            this.txtTransferCoursesIntruction.Name = "txtTransferCoursesIntruction";
            this.txtTransferCoursesIntruction.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtTransferCoursesIntruction.SizeF = new System.Drawing.SizeF(227.8648F, 12.58332F);
            this.txtTransferCoursesIntruction.StylePriority.UseBorders = false;
            this.txtTransferCoursesIntruction.StylePriority.UseFont = false;
            this.txtTransferCoursesIntruction.Text = "Courses in italics are transfer courses";
            // 
            // txtTransferCoursesSchoolName
            // 
            this.txtTransferCoursesSchoolName.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtTransferCoursesSchoolName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OutsideSchoolNamesForDisplay]")});
            this.txtTransferCoursesSchoolName.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
            this.txtTransferCoursesSchoolName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 12.58333F);
            this.txtTransferCoursesSchoolName.Multiline = true;
            this.txtTransferCoursesSchoolName.Name = "txtTransferCoursesSchoolName";
            this.txtTransferCoursesSchoolName.Padding = new DevExpress.XtraPrinting.PaddingInfo(7, 2, 0, 0, 100F);
            this.txtTransferCoursesSchoolName.SizeF = new System.Drawing.SizeF(395.9999F, 12.58332F);
            this.txtTransferCoursesSchoolName.StylePriority.UseBorders = false;
            this.txtTransferCoursesSchoolName.StylePriority.UseFont = false;
            this.txtTransferCoursesSchoolName.StylePriority.UsePadding = false;
            this.txtTransferCoursesSchoolName.Text = "Transfer Courses from: {0}";
            this.txtTransferCoursesSchoolName.TextFormatString = "Transfer Courses from: {0}";
            // 
            // xrPanel4
            // 
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pnlSignature,
            this.xrLabel55,
            this.xrPanel1,
            this.xrLabel10});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(1.000373F, 53.32076F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.SizeF = new System.Drawing.SizeF(798.9999F, 76.97092F);
            // 
            // pnlSignature
            // 
            this.pnlSignature.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel2,
            this.txtSignatureDate});
            this.pnlSignature.LocationFloat = new DevExpress.Utils.PointFloat(401.04F, 0.2175369F);
            this.pnlSignature.Name = "pnlSignature";
            this.pnlSignature.SizeF = new System.Drawing.SizeF(397.96F, 35F);
            // 
            // xrPanel2
            // 
            this.xrPanel2.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel2.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel2.CanShrink = true;
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel31,
            this.xrLabel30});
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(3.051758E-05F, 13.01797F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.SizeF = new System.Drawing.SizeF(397.9582F, 17.76451F);
            this.xrPanel2.StylePriority.UseBackColor = false;
            this.xrPanel2.StylePriority.UseBorders = false;
            // 
            // xrLabel31
            // 
            this.xrLabel31.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(300.8822F, 1.92712F);
            this.xrLabel31.Multiline = true;
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel31.SizeF = new System.Drawing.SizeF(97.07605F, 12.58331F);
            this.xrLabel31.StylePriority.UseBorders = false;
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            this.xrLabel31.Text = "Date";
            this.xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel30
            // 
            this.xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.927162F);
            this.xrLabel30.Multiline = true;
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(111.6612F, 14.68625F);
            this.xrLabel30.StylePriority.UseBorders = false;
            this.xrLabel30.Text = "Registrar\'s Signature";
            // 
            // txtSignatureDate
            // 
            this.txtSignatureDate.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtSignatureDate.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TodaysDateShort]")});
            this.txtSignatureDate.LocationFloat = new DevExpress.Utils.PointFloat(1.958282F, 0.434653F);
            this.txtSignatureDate.Multiline = true;
            this.txtSignatureDate.Name = "txtSignatureDate";
            this.txtSignatureDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSignatureDate.SizeF = new System.Drawing.SizeF(396F, 12.58332F);
            this.txtSignatureDate.StylePriority.UseBorders = false;
            this.txtSignatureDate.StylePriority.UseTextAlignment = false;
            this.txtSignatureDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel55
            // 
            this.xrLabel55.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel55.Font = new System.Drawing.Font("Arial", 6.75F);
            this.xrLabel55.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46.97092F);
            this.xrLabel55.Multiline = true;
            this.xrLabel55.Name = "xrLabel55";
            this.xrLabel55.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel55.SizeF = new System.Drawing.SizeF(396F, 30F);
            this.xrLabel55.StylePriority.UseBorders = false;
            this.xrLabel55.StylePriority.UseFont = false;
            this.xrLabel55.Text = "[Parameters.GPAExplanation]";
            // 
            // xrPanel1
            // 
            this.xrPanel1.BackColor = System.Drawing.Color.LightGray;
            this.xrPanel1.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCumulativeCredits,
            this.txtCollegeAdmissionWeightedGPA,
            this.txtWeightedGPA,
            this.txtGPA,
            this.txtCollegeAdmissionGPA});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(396F, 43F);
            this.xrPanel1.StylePriority.UseBackColor = false;
            this.xrPanel1.StylePriority.UseBorders = false;
            // 
            // txtCumulativeCredits
            // 
            this.txtCumulativeCredits.BackColor = System.Drawing.Color.LightGray;
            this.txtCumulativeCredits.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCumulativeCredits.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CreditsEarned]")});
            this.txtCumulativeCredits.LocationFloat = new DevExpress.Utils.PointFloat(5F, 2F);
            this.txtCumulativeCredits.Multiline = true;
            this.txtCumulativeCredits.Name = "txtCumulativeCredits";
            this.txtCumulativeCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCumulativeCredits.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtCumulativeCredits.StylePriority.UseBackColor = false;
            this.txtCumulativeCredits.StylePriority.UseBorders = false;
            this.txtCumulativeCredits.StylePriority.UsePadding = false;
            this.txtCumulativeCredits.TextFormatString = "Cumulative Credits: {0:#.00}";
            // 
            // txtCollegeAdmissionWeightedGPA
            // 
            this.txtCollegeAdmissionWeightedGPA.BackColor = System.Drawing.Color.LightGray;
            this.txtCollegeAdmissionWeightedGPA.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCollegeAdmissionWeightedGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CollegeAdmissionsGPA.WeightedGPA]")});
            this.txtCollegeAdmissionWeightedGPA.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCollegeAdmissionWeightedGPA.LocationFloat = new DevExpress.Utils.PointFloat(198F, 28F);
            this.txtCollegeAdmissionWeightedGPA.Multiline = true;
            this.txtCollegeAdmissionWeightedGPA.Name = "txtCollegeAdmissionWeightedGPA";
            this.txtCollegeAdmissionWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCollegeAdmissionWeightedGPA.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtCollegeAdmissionWeightedGPA.StylePriority.UseBackColor = false;
            this.txtCollegeAdmissionWeightedGPA.StylePriority.UseBorders = false;
            this.txtCollegeAdmissionWeightedGPA.StylePriority.UseFont = false;
            this.txtCollegeAdmissionWeightedGPA.StylePriority.UsePadding = false;
            this.txtCollegeAdmissionWeightedGPA.TextFormatString = "[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0:#.00}";
            // 
            // txtWeightedGPA
            // 
            this.txtWeightedGPA.BackColor = System.Drawing.Color.LightGray;
            this.txtWeightedGPA.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtWeightedGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.GPA.WeightedGPA]")});
            this.txtWeightedGPA.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWeightedGPA.LocationFloat = new DevExpress.Utils.PointFloat(5F, 28F);
            this.txtWeightedGPA.Multiline = true;
            this.txtWeightedGPA.Name = "txtWeightedGPA";
            this.txtWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtWeightedGPA.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtWeightedGPA.StylePriority.UseBackColor = false;
            this.txtWeightedGPA.StylePriority.UseBorders = false;
            this.txtWeightedGPA.StylePriority.UseFont = false;
            this.txtWeightedGPA.StylePriority.UsePadding = false;
            this.txtWeightedGPA.TextFormatString = "[Parameters.LabelForWeightedGPA]: {0:#.00}";
            // 
            // txtGPA
            // 
            this.txtGPA.BackColor = System.Drawing.Color.LightGray;
            this.txtGPA.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.GPA.RegularGPA]")});
            this.txtGPA.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGPA.LocationFloat = new DevExpress.Utils.PointFloat(5F, 15F);
            this.txtGPA.Multiline = true;
            this.txtGPA.Name = "txtGPA";
            this.txtGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtGPA.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtGPA.StylePriority.UseBackColor = false;
            this.txtGPA.StylePriority.UseBorders = false;
            this.txtGPA.StylePriority.UseFont = false;
            this.txtGPA.StylePriority.UsePadding = false;
            this.txtGPA.TextFormatString = "[Parameters.LabelForGPA]:  {0:#.00}";
            // 
            // txtCollegeAdmissionGPA
            // 
            this.txtCollegeAdmissionGPA.BackColor = System.Drawing.Color.LightGray;
            this.txtCollegeAdmissionGPA.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCollegeAdmissionGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CollegeAdmissionsGPA.RegularGPA]")});
            this.txtCollegeAdmissionGPA.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCollegeAdmissionGPA.LocationFloat = new DevExpress.Utils.PointFloat(198F, 15F);
            this.txtCollegeAdmissionGPA.Multiline = true;
            this.txtCollegeAdmissionGPA.Name = "txtCollegeAdmissionGPA";
            this.txtCollegeAdmissionGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCollegeAdmissionGPA.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtCollegeAdmissionGPA.StylePriority.UseBackColor = false;
            this.txtCollegeAdmissionGPA.StylePriority.UseBorders = false;
            this.txtCollegeAdmissionGPA.StylePriority.UseFont = false;
            this.txtCollegeAdmissionGPA.StylePriority.UsePadding = false;
            this.txtCollegeAdmissionGPA.TextFormatString = "[Parameters.LabelForCollegeAdmissionGPA]: {0:#.00}";
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TranscriptMessage]")});
            this.xrLabel10.Font = new System.Drawing.Font("Arial", 6.75F);
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(402.9983F, 41.97089F);
            this.xrLabel10.Multiline = true;
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(396F, 2.083332F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.TextFormatString = "{0}";
            // 
            // txtCommunityServiceHours
            // 
            this.txtCommunityServiceHours.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCommunityServiceHours.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallCommunityServiceHours]")});
            this.txtCommunityServiceHours.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtCommunityServiceHours.LocationFloat = new DevExpress.Utils.PointFloat(1.000373F, 37.61247F);
            this.txtCommunityServiceHours.Multiline = true;
            this.txtCommunityServiceHours.Name = "txtCommunityServiceHours";
            this.txtCommunityServiceHours.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCommunityServiceHours.SizeF = new System.Drawing.SizeF(396F, 15.70831F);
            this.txtCommunityServiceHours.StylePriority.UseBorders = false;
            this.txtCommunityServiceHours.StylePriority.UseFont = false;
            this.txtCommunityServiceHours.TextFormatString = "Community Service Hours: {0}";
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCourseAssessmentColumn2Header,
            this.txtCourseTitleColumn2Header,
            this.txtProgramAbbreviationColumn2Header,
            this.txtTermColumn2Header,
            this.txtAcademicYearColumn2Header,
            this.txtCreditsColumn2Header,
            this.txtCreditsColumn1Header,
            this.txtCourseAssessmentColumn1Header,
            this.txtCourseTitleColumn1Header,
            this.txtProgramAbbreviationColumn1Header,
            this.txtTermColumn1Header,
            this.txtAcademicYearColumn1Header});
            this.ReportHeader.HeightF = 30F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // txtCourseAssessmentColumn2Header
            // 
            this.txtCourseAssessmentColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCourseAssessmentColumn2Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtCourseAssessmentColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCourseAssessmentColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(714.9985F, 9.536743E-06F);
            this.txtCourseAssessmentColumn2Header.Multiline = true;
            this.txtCourseAssessmentColumn2Header.Name = "txtCourseAssessmentColumn2Header";
            this.txtCourseAssessmentColumn2Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseAssessmentColumn2Header.SizeF = new System.Drawing.SizeF(47F, 27F);
            this.txtCourseAssessmentColumn2Header.StylePriority.UseBackColor = false;
            this.txtCourseAssessmentColumn2Header.StylePriority.UseBorders = false;
            this.txtCourseAssessmentColumn2Header.StylePriority.UseFont = false;
            this.txtCourseAssessmentColumn2Header.StylePriority.UsePadding = false;
            this.txtCourseAssessmentColumn2Header.StylePriority.UseTextAlignment = false;
            this.txtCourseAssessmentColumn2Header.Text = "[Parameters.LabelForAssessment]";
            this.txtCourseAssessmentColumn2Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCourseTitleColumn2Header
            // 
            this.txtCourseTitleColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCourseTitleColumn2Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtCourseTitleColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCourseTitleColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(546.9985F, 9.536743E-06F);
            this.txtCourseTitleColumn2Header.Multiline = true;
            this.txtCourseTitleColumn2Header.Name = "txtCourseTitleColumn2Header";
            this.txtCourseTitleColumn2Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseTitleColumn2Header.SizeF = new System.Drawing.SizeF(168F, 26.99999F);
            this.txtCourseTitleColumn2Header.StylePriority.UseBackColor = false;
            this.txtCourseTitleColumn2Header.StylePriority.UseBorders = false;
            this.txtCourseTitleColumn2Header.StylePriority.UseFont = false;
            this.txtCourseTitleColumn2Header.StylePriority.UsePadding = false;
            this.txtCourseTitleColumn2Header.StylePriority.UseTextAlignment = false;
            this.txtCourseTitleColumn2Header.Text = "[Parameters.LabelForCourse]";
            this.txtCourseTitleColumn2Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtProgramAbbreviationColumn2Header
            // 
            this.txtProgramAbbreviationColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtProgramAbbreviationColumn2Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtProgramAbbreviationColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtProgramAbbreviationColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(506.9985F, 9.536743E-06F);
            this.txtProgramAbbreviationColumn2Header.Multiline = true;
            this.txtProgramAbbreviationColumn2Header.Name = "txtProgramAbbreviationColumn2Header";
            this.txtProgramAbbreviationColumn2Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtProgramAbbreviationColumn2Header.SizeF = new System.Drawing.SizeF(40F, 27F);
            this.txtProgramAbbreviationColumn2Header.StylePriority.UseBackColor = false;
            this.txtProgramAbbreviationColumn2Header.StylePriority.UseBorders = false;
            this.txtProgramAbbreviationColumn2Header.StylePriority.UseFont = false;
            this.txtProgramAbbreviationColumn2Header.StylePriority.UsePadding = false;
            this.txtProgramAbbreviationColumn2Header.StylePriority.UseTextAlignment = false;
            this.txtProgramAbbreviationColumn2Header.Text = "[Parameters.LabelForProgram]";
            this.txtProgramAbbreviationColumn2Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtTermColumn2Header
            // 
            this.txtTermColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtTermColumn2Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtTermColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtTermColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(454.9985F, 9.536743E-06F);
            this.txtTermColumn2Header.Multiline = true;
            this.txtTermColumn2Header.Name = "txtTermColumn2Header";
            this.txtTermColumn2Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtTermColumn2Header.SizeF = new System.Drawing.SizeF(52F, 27F);
            this.txtTermColumn2Header.StylePriority.UseBackColor = false;
            this.txtTermColumn2Header.StylePriority.UseBorders = false;
            this.txtTermColumn2Header.StylePriority.UseFont = false;
            this.txtTermColumn2Header.StylePriority.UsePadding = false;
            this.txtTermColumn2Header.StylePriority.UseTextAlignment = false;
            this.txtTermColumn2Header.Text = "[Parameters.LabelForTerm]";
            this.txtTermColumn2Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtAcademicYearColumn2Header
            // 
            this.txtAcademicYearColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtAcademicYearColumn2Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtAcademicYearColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtAcademicYearColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(405.9985F, 9.536743E-06F);
            this.txtAcademicYearColumn2Header.Multiline = true;
            this.txtAcademicYearColumn2Header.Name = "txtAcademicYearColumn2Header";
            this.txtAcademicYearColumn2Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtAcademicYearColumn2Header.SizeF = new System.Drawing.SizeF(49F, 27F);
            this.txtAcademicYearColumn2Header.StylePriority.UseBackColor = false;
            this.txtAcademicYearColumn2Header.StylePriority.UseBorders = false;
            this.txtAcademicYearColumn2Header.StylePriority.UseFont = false;
            this.txtAcademicYearColumn2Header.StylePriority.UsePadding = false;
            this.txtAcademicYearColumn2Header.StylePriority.UseTextAlignment = false;
            this.txtAcademicYearColumn2Header.Text = "[Parameters.LabelForAcademicYear]";
            this.txtAcademicYearColumn2Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCreditsColumn2Header
            // 
            this.txtCreditsColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCreditsColumn2Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.txtCreditsColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCreditsColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(761.9985F, 9.536743E-06F);
            this.txtCreditsColumn2Header.Multiline = true;
            this.txtCreditsColumn2Header.Name = "txtCreditsColumn2Header";
            this.txtCreditsColumn2Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCreditsColumn2Header.SizeF = new System.Drawing.SizeF(38F, 27F);
            this.txtCreditsColumn2Header.StylePriority.UseBackColor = false;
            this.txtCreditsColumn2Header.StylePriority.UseBorders = false;
            this.txtCreditsColumn2Header.StylePriority.UseFont = false;
            this.txtCreditsColumn2Header.StylePriority.UsePadding = false;
            this.txtCreditsColumn2Header.StylePriority.UseTextAlignment = false;
            this.txtCreditsColumn2Header.Text = "[Parameters.LabelForCreditsEarned]";
            this.txtCreditsColumn2Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCreditsColumn1Header
            // 
            this.txtCreditsColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCreditsColumn1Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.txtCreditsColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCreditsColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(356F, 9.536743E-06F);
            this.txtCreditsColumn1Header.Multiline = true;
            this.txtCreditsColumn1Header.Name = "txtCreditsColumn1Header";
            this.txtCreditsColumn1Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCreditsColumn1Header.SizeF = new System.Drawing.SizeF(38F, 27F);
            this.txtCreditsColumn1Header.StylePriority.UseBackColor = false;
            this.txtCreditsColumn1Header.StylePriority.UseBorders = false;
            this.txtCreditsColumn1Header.StylePriority.UseFont = false;
            this.txtCreditsColumn1Header.StylePriority.UsePadding = false;
            this.txtCreditsColumn1Header.StylePriority.UseTextAlignment = false;
            this.txtCreditsColumn1Header.Text = "[Parameters.LabelForCreditsEarned]";
            this.txtCreditsColumn1Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCourseAssessmentColumn1Header
            // 
            this.txtCourseAssessmentColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCourseAssessmentColumn1Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtCourseAssessmentColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCourseAssessmentColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(309F, 0F);
            this.txtCourseAssessmentColumn1Header.Multiline = true;
            this.txtCourseAssessmentColumn1Header.Name = "txtCourseAssessmentColumn1Header";
            this.txtCourseAssessmentColumn1Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseAssessmentColumn1Header.SizeF = new System.Drawing.SizeF(47F, 27F);
            this.txtCourseAssessmentColumn1Header.StylePriority.UseBackColor = false;
            this.txtCourseAssessmentColumn1Header.StylePriority.UseBorders = false;
            this.txtCourseAssessmentColumn1Header.StylePriority.UseFont = false;
            this.txtCourseAssessmentColumn1Header.StylePriority.UsePadding = false;
            this.txtCourseAssessmentColumn1Header.StylePriority.UseTextAlignment = false;
            this.txtCourseAssessmentColumn1Header.Text = "[Parameters.LabelForAssessment]";
            this.txtCourseAssessmentColumn1Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCourseTitleColumn1Header
            // 
            this.txtCourseTitleColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCourseTitleColumn1Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtCourseTitleColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCourseTitleColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(141F, 9.536743E-06F);
            this.txtCourseTitleColumn1Header.Multiline = true;
            this.txtCourseTitleColumn1Header.Name = "txtCourseTitleColumn1Header";
            this.txtCourseTitleColumn1Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseTitleColumn1Header.SizeF = new System.Drawing.SizeF(168F, 27F);
            this.txtCourseTitleColumn1Header.StylePriority.UseBackColor = false;
            this.txtCourseTitleColumn1Header.StylePriority.UseBorders = false;
            this.txtCourseTitleColumn1Header.StylePriority.UseFont = false;
            this.txtCourseTitleColumn1Header.StylePriority.UsePadding = false;
            this.txtCourseTitleColumn1Header.StylePriority.UseTextAlignment = false;
            this.txtCourseTitleColumn1Header.Text = "[Parameters.LabelForCourse]";
            this.txtCourseTitleColumn1Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtProgramAbbreviationColumn1Header
            // 
            this.txtProgramAbbreviationColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtProgramAbbreviationColumn1Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtProgramAbbreviationColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtProgramAbbreviationColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(101F, 0F);
            this.txtProgramAbbreviationColumn1Header.Multiline = true;
            this.txtProgramAbbreviationColumn1Header.Name = "txtProgramAbbreviationColumn1Header";
            this.txtProgramAbbreviationColumn1Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtProgramAbbreviationColumn1Header.SizeF = new System.Drawing.SizeF(40F, 27F);
            this.txtProgramAbbreviationColumn1Header.StylePriority.UseBackColor = false;
            this.txtProgramAbbreviationColumn1Header.StylePriority.UseBorders = false;
            this.txtProgramAbbreviationColumn1Header.StylePriority.UseFont = false;
            this.txtProgramAbbreviationColumn1Header.StylePriority.UsePadding = false;
            this.txtProgramAbbreviationColumn1Header.StylePriority.UseTextAlignment = false;
            this.txtProgramAbbreviationColumn1Header.Text = "[Parameters.LabelForProgram]";
            this.txtProgramAbbreviationColumn1Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtTermColumn1Header
            // 
            this.txtTermColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtTermColumn1Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtTermColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtTermColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(49.00001F, 0F);
            this.txtTermColumn1Header.Multiline = true;
            this.txtTermColumn1Header.Name = "txtTermColumn1Header";
            this.txtTermColumn1Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtTermColumn1Header.SizeF = new System.Drawing.SizeF(52F, 27F);
            this.txtTermColumn1Header.StylePriority.UseBackColor = false;
            this.txtTermColumn1Header.StylePriority.UseBorders = false;
            this.txtTermColumn1Header.StylePriority.UseFont = false;
            this.txtTermColumn1Header.StylePriority.UsePadding = false;
            this.txtTermColumn1Header.StylePriority.UseTextAlignment = false;
            this.txtTermColumn1Header.Text = "[Parameters.LabelForTerm]";
            this.txtTermColumn1Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtAcademicYearColumn1Header
            // 
            this.txtAcademicYearColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtAcademicYearColumn1Header.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtAcademicYearColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtAcademicYearColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(1.766063E-05F, 0F);
            this.txtAcademicYearColumn1Header.Multiline = true;
            this.txtAcademicYearColumn1Header.Name = "txtAcademicYearColumn1Header";
            this.txtAcademicYearColumn1Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtAcademicYearColumn1Header.SizeF = new System.Drawing.SizeF(49F, 27F);
            this.txtAcademicYearColumn1Header.StylePriority.UseBackColor = false;
            this.txtAcademicYearColumn1Header.StylePriority.UseBorders = false;
            this.txtAcademicYearColumn1Header.StylePriority.UseFont = false;
            this.txtAcademicYearColumn1Header.StylePriority.UsePadding = false;
            this.txtAcademicYearColumn1Header.StylePriority.UseTextAlignment = false;
            this.txtAcademicYearColumn1Header.Text = "[Parameters.LabelForAcademicYear]";
            this.txtAcademicYearColumn1Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCommunityServiceHours3,
            this.xrPanel5,
            this.TransferExpPanel3,
            this.pnlSignature3,
            this.txtTranscriptMessage3});
            this.GroupFooter1.GroupUnion = DevExpress.XtraReports.UI.GroupFooterUnion.WithLastDetail;
            this.GroupFooter1.HeightF = 135.0833F;
            this.GroupFooter1.KeepTogether = true;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupFooter1_BeforePrint);
            // 
            // txtCommunityServiceHours3
            // 
            this.txtCommunityServiceHours3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCommunityServiceHours3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallCommunityServiceHours]")});
            this.txtCommunityServiceHours3.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtCommunityServiceHours3.LocationFloat = new DevExpress.Utils.PointFloat(0.5001681F, 33.94449F);
            this.txtCommunityServiceHours3.Multiline = true;
            this.txtCommunityServiceHours3.Name = "txtCommunityServiceHours3";
            this.txtCommunityServiceHours3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCommunityServiceHours3.SizeF = new System.Drawing.SizeF(393.4998F, 15.70831F);
            this.txtCommunityServiceHours3.StylePriority.UseBorders = false;
            this.txtCommunityServiceHours3.StylePriority.UseFont = false;
            this.txtCommunityServiceHours3.TextFormatString = "Community Service Hours: {0}";
            // 
            // xrPanel5
            // 
            this.xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtGpaExplanation3,
            this.xrPanel10});
            this.xrPanel5.LocationFloat = new DevExpress.Utils.PointFloat(0.5001756F, 49.65281F);
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.SizeF = new System.Drawing.SizeF(393.4999F, 47.99997F);
            // 
            // txtGpaExplanation3
            // 
            this.txtGpaExplanation3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtGpaExplanation3.CanShrink = true;
            this.txtGpaExplanation3.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtGpaExplanation3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46F);
            this.txtGpaExplanation3.Multiline = true;
            this.txtGpaExplanation3.Name = "txtGpaExplanation3";
            this.txtGpaExplanation3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGpaExplanation3.SizeF = new System.Drawing.SizeF(393.4999F, 2.025463F);
            this.txtGpaExplanation3.StylePriority.UseBorders = false;
            this.txtGpaExplanation3.StylePriority.UseFont = false;
            this.txtGpaExplanation3.StylePriority.UsePadding = false;
            this.txtGpaExplanation3.Text = "[Parameters.GPAExplanation]";
            // 
            // xrPanel10
            // 
            this.xrPanel10.BackColor = System.Drawing.Color.LightGray;
            this.xrPanel10.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCumulativeCredits3,
            this.txtCollegeAdmissionWeightedGPA3,
            this.txtWeightedGPA3,
            this.txtGPA3,
            this.txtCollegeAdmissionGPA3});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new System.Drawing.SizeF(393.4999F, 43F);
            this.xrPanel10.StylePriority.UseBackColor = false;
            this.xrPanel10.StylePriority.UseBorders = false;
            // 
            // txtCumulativeCredits3
            // 
            this.txtCumulativeCredits3.BackColor = System.Drawing.Color.LightGray;
            this.txtCumulativeCredits3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCumulativeCredits3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CreditsEarned]")});
            this.txtCumulativeCredits3.LocationFloat = new DevExpress.Utils.PointFloat(4.999998F, 1.999973F);
            this.txtCumulativeCredits3.Multiline = true;
            this.txtCumulativeCredits3.Name = "txtCumulativeCredits3";
            this.txtCumulativeCredits3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCumulativeCredits3.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtCumulativeCredits3.StylePriority.UseBackColor = false;
            this.txtCumulativeCredits3.StylePriority.UseBorders = false;
            this.txtCumulativeCredits3.StylePriority.UsePadding = false;
            this.txtCumulativeCredits3.TextFormatString = "Cumulative Credits: {0:#.00}";
            // 
            // txtCollegeAdmissionWeightedGPA3
            // 
            this.txtCollegeAdmissionWeightedGPA3.BackColor = System.Drawing.Color.LightGray;
            this.txtCollegeAdmissionWeightedGPA3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCollegeAdmissionWeightedGPA3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CollegeAdmissionsGPA.WeightedGPA]")});
            this.txtCollegeAdmissionWeightedGPA3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCollegeAdmissionWeightedGPA3.LocationFloat = new DevExpress.Utils.PointFloat(198F, 28F);
            this.txtCollegeAdmissionWeightedGPA3.Multiline = true;
            this.txtCollegeAdmissionWeightedGPA3.Name = "txtCollegeAdmissionWeightedGPA3";
            this.txtCollegeAdmissionWeightedGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCollegeAdmissionWeightedGPA3.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtCollegeAdmissionWeightedGPA3.StylePriority.UseBackColor = false;
            this.txtCollegeAdmissionWeightedGPA3.StylePriority.UseBorders = false;
            this.txtCollegeAdmissionWeightedGPA3.StylePriority.UseFont = false;
            this.txtCollegeAdmissionWeightedGPA3.StylePriority.UsePadding = false;
            this.txtCollegeAdmissionWeightedGPA3.TextFormatString = "[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0:#.00}";
            // 
            // txtWeightedGPA3
            // 
            this.txtWeightedGPA3.BackColor = System.Drawing.Color.LightGray;
            this.txtWeightedGPA3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtWeightedGPA3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.GPA.WeightedGPA]")});
            this.txtWeightedGPA3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWeightedGPA3.LocationFloat = new DevExpress.Utils.PointFloat(5F, 28F);
            this.txtWeightedGPA3.Multiline = true;
            this.txtWeightedGPA3.Name = "txtWeightedGPA3";
            this.txtWeightedGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtWeightedGPA3.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtWeightedGPA3.StylePriority.UseBackColor = false;
            this.txtWeightedGPA3.StylePriority.UseBorders = false;
            this.txtWeightedGPA3.StylePriority.UseFont = false;
            this.txtWeightedGPA3.StylePriority.UsePadding = false;
            this.txtWeightedGPA3.TextFormatString = "[Parameters.LabelForWeightedGPA]: {0:#.00}";
            // 
            // txtGPA3
            // 
            this.txtGPA3.BackColor = System.Drawing.Color.LightGray;
            this.txtGPA3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtGPA3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.GPA.RegularGPA]")});
            this.txtGPA3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGPA3.LocationFloat = new DevExpress.Utils.PointFloat(5F, 15F);
            this.txtGPA3.Multiline = true;
            this.txtGPA3.Name = "txtGPA3";
            this.txtGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtGPA3.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtGPA3.StylePriority.UseBackColor = false;
            this.txtGPA3.StylePriority.UseBorders = false;
            this.txtGPA3.StylePriority.UseFont = false;
            this.txtGPA3.StylePriority.UsePadding = false;
            this.txtGPA3.TextFormatString = "[Parameters.LabelForGPA]:  {0:#.00}";
            // 
            // txtCollegeAdmissionGPA3
            // 
            this.txtCollegeAdmissionGPA3.BackColor = System.Drawing.Color.LightGray;
            this.txtCollegeAdmissionGPA3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCollegeAdmissionGPA3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CollegeAdmissionsGPA.RegularGPA]")});
            this.txtCollegeAdmissionGPA3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCollegeAdmissionGPA3.LocationFloat = new DevExpress.Utils.PointFloat(198F, 15F);
            this.txtCollegeAdmissionGPA3.Multiline = true;
            this.txtCollegeAdmissionGPA3.Name = "txtCollegeAdmissionGPA3";
            this.txtCollegeAdmissionGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCollegeAdmissionGPA3.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtCollegeAdmissionGPA3.StylePriority.UseBackColor = false;
            this.txtCollegeAdmissionGPA3.StylePriority.UseBorders = false;
            this.txtCollegeAdmissionGPA3.StylePriority.UseFont = false;
            this.txtCollegeAdmissionGPA3.StylePriority.UsePadding = false;
            this.txtCollegeAdmissionGPA3.TextFormatString = "[Parameters.LabelForCollegeAdmissionGPA]: {0:#.00}";
            // 
            // TransferExpPanel3
            // 
            this.TransferExpPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTransferCoursesIntruction3,
            this.txtTransferCoursesSchoolName3});
            this.TransferExpPanel3.LocationFloat = new DevExpress.Utils.PointFloat(0.4999297F, 0F);
            this.TransferExpPanel3.Name = "TransferExpPanel3";
            this.TransferExpPanel3.SizeF = new System.Drawing.SizeF(393.5001F, 28.05556F);
            // 
            // txtTransferCoursesIntruction3
            // 
            this.txtTransferCoursesIntruction3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtTransferCoursesIntruction3.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
            this.txtTransferCoursesIntruction3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtTransferCoursesIntruction3.Multiline = true;
            this.txtTransferCoursesIntruction3.Name = "txtTransferCoursesIntruction3";
            this.txtTransferCoursesIntruction3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtTransferCoursesIntruction3.SizeF = new System.Drawing.SizeF(227.8648F, 12.58332F);
            this.txtTransferCoursesIntruction3.StylePriority.UseBorders = false;
            this.txtTransferCoursesIntruction3.StylePriority.UseFont = false;
            this.txtTransferCoursesIntruction3.Text = "Courses in italics are transfer courses";
            // 
            // txtTransferCoursesSchoolName3
            // 
            this.txtTransferCoursesSchoolName3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtTransferCoursesSchoolName3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OutsideSchoolNamesForDisplay]")});
            this.txtTransferCoursesSchoolName3.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
            this.txtTransferCoursesSchoolName3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 12.58332F);
            this.txtTransferCoursesSchoolName3.Multiline = true;
            this.txtTransferCoursesSchoolName3.Name = "txtTransferCoursesSchoolName3";
            this.txtTransferCoursesSchoolName3.Padding = new DevExpress.XtraPrinting.PaddingInfo(7, 2, 0, 0, 100F);
            this.txtTransferCoursesSchoolName3.SizeF = new System.Drawing.SizeF(391.5004F, 12.58332F);
            this.txtTransferCoursesSchoolName3.StylePriority.UseBorders = false;
            this.txtTransferCoursesSchoolName3.StylePriority.UseFont = false;
            this.txtTransferCoursesSchoolName3.StylePriority.UsePadding = false;
            this.txtTransferCoursesSchoolName3.Text = "Transfer Courses from: {0}";
            this.txtTransferCoursesSchoolName3.TextFormatString = "Transfer Courses from: {0}";
            // 
            // pnlSignature3
            // 
            this.pnlSignature3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel9,
            this.txtSignatureDate3});
            this.pnlSignature3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 97.99998F);
            this.pnlSignature3.Name = "pnlSignature3";
            this.pnlSignature3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.pnlSignature3.SizeF = new System.Drawing.SizeF(394F, 34.99999F);
            this.pnlSignature3.StylePriority.UsePadding = false;
            // 
            // xrPanel9
            // 
            this.xrPanel9.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel9.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel9.CanShrink = true;
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel6,
            this.xrLabel9});
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(2.649095E-05F, 13.01797F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new System.Drawing.SizeF(394.0001F, 17.76451F);
            this.xrPanel9.StylePriority.UseBackColor = false;
            this.xrPanel9.StylePriority.UseBorders = false;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(300.8822F, 1.927128F);
            this.xrLabel6.Multiline = true;
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(93.11771F, 12.58332F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "Date";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.927162F);
            this.xrLabel9.Multiline = true;
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(111.6612F, 14.68625F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.Text = "Registrar\'s Signature";
            // 
            // txtSignatureDate3
            // 
            this.txtSignatureDate3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtSignatureDate3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TodaysDateShort]")});
            this.txtSignatureDate3.LocationFloat = new DevExpress.Utils.PointFloat(2.649095E-05F, 0.4346635F);
            this.txtSignatureDate3.Multiline = true;
            this.txtSignatureDate3.Name = "txtSignatureDate3";
            this.txtSignatureDate3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSignatureDate3.SizeF = new System.Drawing.SizeF(393.9999F, 12.58331F);
            this.txtSignatureDate3.StylePriority.UseBorders = false;
            this.txtSignatureDate3.StylePriority.UseTextAlignment = false;
            this.txtSignatureDate3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtTranscriptMessage3
            // 
            this.txtTranscriptMessage3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtTranscriptMessage3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TranscriptMessage]")});
            this.txtTranscriptMessage3.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtTranscriptMessage3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 133F);
            this.txtTranscriptMessage3.Multiline = true;
            this.txtTranscriptMessage3.Name = "txtTranscriptMessage3";
            this.txtTranscriptMessage3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtTranscriptMessage3.SizeF = new System.Drawing.SizeF(393.9999F, 2.083328F);
            this.txtTranscriptMessage3.StylePriority.UseBorders = false;
            this.txtTranscriptMessage3.StylePriority.UseFont = false;
            this.txtTranscriptMessage3.TextFormatString = "{0}";
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtEnrollmentTranscriptNotes});
            this.GroupFooter2.HeightF = 2F;
            this.GroupFooter2.Level = 1;
            this.GroupFooter2.Name = "GroupFooter2";
            this.GroupFooter2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupFooter2_BeforePrint);
            // 
            // txtEnrollmentTranscriptNotes
            // 
            this.txtEnrollmentTranscriptNotes.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[EnrollmentTranscriptNotes]")});
            this.txtEnrollmentTranscriptNotes.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtEnrollmentTranscriptNotes.Multiline = true;
            this.txtEnrollmentTranscriptNotes.Name = "txtEnrollmentTranscriptNotes";
            this.txtEnrollmentTranscriptNotes.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtEnrollmentTranscriptNotes.SizeF = new System.Drawing.SizeF(394F, 2F);
            this.txtEnrollmentTranscriptNotes.Text = "txtEnrollmentTranscriptNotes";
            // 
            // StudentLastCommaFirst
            // 
            this.StudentLastCommaFirst.Name = "StudentLastCommaFirst";
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCommunityServiceHours2,
            this.xrPanel3,
            this.TransferExpPanel2});
            this.PageFooter.HeightF = 135.9987F;
            this.PageFooter.Name = "PageFooter";
            this.PageFooter.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.PageFooter_BeforePrint);
            // 
            // txtCommunityServiceHours2
            // 
            this.txtCommunityServiceHours2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCommunityServiceHours2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallCommunityServiceHours]")});
            this.txtCommunityServiceHours2.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtCommunityServiceHours2.LocationFloat = new DevExpress.Utils.PointFloat(1.000261F, 43.31951F);
            this.txtCommunityServiceHours2.Multiline = true;
            this.txtCommunityServiceHours2.Name = "txtCommunityServiceHours2";
            this.txtCommunityServiceHours2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCommunityServiceHours2.SizeF = new System.Drawing.SizeF(396F, 15.70831F);
            this.txtCommunityServiceHours2.StylePriority.UseBorders = false;
            this.txtCommunityServiceHours2.StylePriority.UseFont = false;
            this.txtCommunityServiceHours2.TextFormatString = "Community Service Hours: {0}";
            // 
            // xrPanel3
            // 
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.pnlSignature2,
            this.xrLabel7,
            this.xrPanel7,
            this.xrLabel17});
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(1.000261F, 59.0278F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(798.9999F, 76.97092F);
            // 
            // pnlSignature2
            // 
            this.pnlSignature2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel6,
            this.txtSignatureDate2});
            this.pnlSignature2.LocationFloat = new DevExpress.Utils.PointFloat(401.04F, 0.2175369F);
            this.pnlSignature2.Name = "pnlSignature2";
            this.pnlSignature2.SizeF = new System.Drawing.SizeF(397.96F, 35F);
            // 
            // xrPanel6
            // 
            this.xrPanel6.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel6.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel6.CanShrink = true;
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrLabel5});
            this.xrPanel6.LocationFloat = new DevExpress.Utils.PointFloat(3.051758E-05F, 13.01797F);
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.SizeF = new System.Drawing.SizeF(397.9582F, 17.76451F);
            this.xrPanel6.StylePriority.UseBackColor = false;
            this.xrPanel6.StylePriority.UseBorders = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(300.8822F, 1.92712F);
            this.xrLabel4.Multiline = true;
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(97.07605F, 12.58331F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Date";
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.927162F);
            this.xrLabel5.Multiline = true;
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(111.6612F, 14.68625F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.Text = "Registrar\'s Signature";
            // 
            // txtSignatureDate2
            // 
            this.txtSignatureDate2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtSignatureDate2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TodaysDateShort]")});
            this.txtSignatureDate2.LocationFloat = new DevExpress.Utils.PointFloat(1.958282F, 0.434653F);
            this.txtSignatureDate2.Multiline = true;
            this.txtSignatureDate2.Name = "txtSignatureDate2";
            this.txtSignatureDate2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSignatureDate2.SizeF = new System.Drawing.SizeF(396F, 12.58332F);
            this.txtSignatureDate2.StylePriority.UseBorders = false;
            this.txtSignatureDate2.StylePriority.UseTextAlignment = false;
            this.txtSignatureDate2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel7.Font = new System.Drawing.Font("Arial", 6.75F);
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46.97092F);
            this.xrLabel7.Multiline = true;
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(396F, 30F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.Text = "[Parameters.GPAExplanation]";
            // 
            // xrPanel7
            // 
            this.xrPanel7.BackColor = System.Drawing.Color.LightGray;
            this.xrPanel7.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCumulativeCredits2,
            this.txtCollegeAdmissionWeightedGPA2,
            this.txtWeightedGPA2,
            this.txtGPA2,
            this.txtCollegeAdmissionGPA2});
            this.xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.SizeF = new System.Drawing.SizeF(396F, 43F);
            this.xrPanel7.StylePriority.UseBackColor = false;
            this.xrPanel7.StylePriority.UseBorders = false;
            // 
            // txtCumulativeCredits2
            // 
            this.txtCumulativeCredits2.BackColor = System.Drawing.Color.LightGray;
            this.txtCumulativeCredits2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCumulativeCredits2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CreditsEarned]")});
            this.txtCumulativeCredits2.LocationFloat = new DevExpress.Utils.PointFloat(5F, 2F);
            this.txtCumulativeCredits2.Multiline = true;
            this.txtCumulativeCredits2.Name = "txtCumulativeCredits2";
            this.txtCumulativeCredits2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCumulativeCredits2.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtCumulativeCredits2.StylePriority.UseBackColor = false;
            this.txtCumulativeCredits2.StylePriority.UseBorders = false;
            this.txtCumulativeCredits2.StylePriority.UsePadding = false;
            this.txtCumulativeCredits2.TextFormatString = "Cumulative Credits: {0:#.00}";
            // 
            // txtCollegeAdmissionWeightedGPA2
            // 
            this.txtCollegeAdmissionWeightedGPA2.BackColor = System.Drawing.Color.LightGray;
            this.txtCollegeAdmissionWeightedGPA2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCollegeAdmissionWeightedGPA2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CollegeAdmissionsGPA.WeightedGPA]")});
            this.txtCollegeAdmissionWeightedGPA2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCollegeAdmissionWeightedGPA2.LocationFloat = new DevExpress.Utils.PointFloat(198F, 28F);
            this.txtCollegeAdmissionWeightedGPA2.Multiline = true;
            this.txtCollegeAdmissionWeightedGPA2.Name = "txtCollegeAdmissionWeightedGPA2";
            this.txtCollegeAdmissionWeightedGPA2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCollegeAdmissionWeightedGPA2.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtCollegeAdmissionWeightedGPA2.StylePriority.UseBackColor = false;
            this.txtCollegeAdmissionWeightedGPA2.StylePriority.UseBorders = false;
            this.txtCollegeAdmissionWeightedGPA2.StylePriority.UseFont = false;
            this.txtCollegeAdmissionWeightedGPA2.StylePriority.UsePadding = false;
            this.txtCollegeAdmissionWeightedGPA2.TextFormatString = "[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0:#.00}";
            // 
            // txtWeightedGPA2
            // 
            this.txtWeightedGPA2.BackColor = System.Drawing.Color.LightGray;
            this.txtWeightedGPA2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtWeightedGPA2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.GPA.WeightedGPA]")});
            this.txtWeightedGPA2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWeightedGPA2.LocationFloat = new DevExpress.Utils.PointFloat(5F, 28F);
            this.txtWeightedGPA2.Multiline = true;
            this.txtWeightedGPA2.Name = "txtWeightedGPA2";
            this.txtWeightedGPA2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtWeightedGPA2.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtWeightedGPA2.StylePriority.UseBackColor = false;
            this.txtWeightedGPA2.StylePriority.UseBorders = false;
            this.txtWeightedGPA2.StylePriority.UseFont = false;
            this.txtWeightedGPA2.StylePriority.UsePadding = false;
            this.txtWeightedGPA2.TextFormatString = "[Parameters.LabelForWeightedGPA]: {0:#.00}";
            // 
            // txtGPA2
            // 
            this.txtGPA2.BackColor = System.Drawing.Color.LightGray;
            this.txtGPA2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtGPA2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.GPA.RegularGPA]")});
            this.txtGPA2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGPA2.LocationFloat = new DevExpress.Utils.PointFloat(5F, 15F);
            this.txtGPA2.Multiline = true;
            this.txtGPA2.Name = "txtGPA2";
            this.txtGPA2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtGPA2.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtGPA2.StylePriority.UseBackColor = false;
            this.txtGPA2.StylePriority.UseBorders = false;
            this.txtGPA2.StylePriority.UseFont = false;
            this.txtGPA2.StylePriority.UsePadding = false;
            this.txtGPA2.TextFormatString = "[Parameters.LabelForGPA]:  {0:#.00}";
            // 
            // txtCollegeAdmissionGPA2
            // 
            this.txtCollegeAdmissionGPA2.BackColor = System.Drawing.Color.LightGray;
            this.txtCollegeAdmissionGPA2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCollegeAdmissionGPA2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CollegeAdmissionsGPA.RegularGPA]")});
            this.txtCollegeAdmissionGPA2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCollegeAdmissionGPA2.LocationFloat = new DevExpress.Utils.PointFloat(198F, 15F);
            this.txtCollegeAdmissionGPA2.Multiline = true;
            this.txtCollegeAdmissionGPA2.Name = "txtCollegeAdmissionGPA2";
            this.txtCollegeAdmissionGPA2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCollegeAdmissionGPA2.SizeF = new System.Drawing.SizeF(193F, 13F);
            this.txtCollegeAdmissionGPA2.StylePriority.UseBackColor = false;
            this.txtCollegeAdmissionGPA2.StylePriority.UseBorders = false;
            this.txtCollegeAdmissionGPA2.StylePriority.UseFont = false;
            this.txtCollegeAdmissionGPA2.StylePriority.UsePadding = false;
            this.txtCollegeAdmissionGPA2.TextFormatString = "[Parameters.LabelForCollegeAdmissionGPA]: {0:#.00}";
            // 
            // xrLabel17
            // 
            this.xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel17.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TranscriptMessage]")});
            this.xrLabel17.Font = new System.Drawing.Font("Arial", 6.75F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(402.9983F, 41.97089F);
            this.xrLabel17.Multiline = true;
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(396F, 2.083332F);
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.TextFormatString = "{0}";
            // 
            // TransferExpPanel2
            // 
            this.TransferExpPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel18,
            this.txtTransferCoursesSchoolName2});
            this.TransferExpPanel2.LocationFloat = new DevExpress.Utils.PointFloat(1.000261F, 4.166667F);
            this.TransferExpPanel2.Name = "TransferExpPanel2";
            this.TransferExpPanel2.SizeF = new System.Drawing.SizeF(397.9601F, 28.05556F);
            // 
            // xrLabel18
            // 
            this.xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel18.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel18.Multiline = true;
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel18.SizeF = new System.Drawing.SizeF(227.8648F, 12.58332F);
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.Text = "Courses in italics are transfer courses";
            // 
            // txtTransferCoursesSchoolName2
            // 
            this.txtTransferCoursesSchoolName2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtTransferCoursesSchoolName2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OutsideSchoolNamesForDisplay]")});
            this.txtTransferCoursesSchoolName2.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Italic);
            this.txtTransferCoursesSchoolName2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 12.58333F);
            this.txtTransferCoursesSchoolName2.Multiline = true;
            this.txtTransferCoursesSchoolName2.Name = "txtTransferCoursesSchoolName2";
            this.txtTransferCoursesSchoolName2.Padding = new DevExpress.XtraPrinting.PaddingInfo(7, 2, 0, 0, 100F);
            this.txtTransferCoursesSchoolName2.SizeF = new System.Drawing.SizeF(395.9999F, 12.58332F);
            this.txtTransferCoursesSchoolName2.StylePriority.UseBorders = false;
            this.txtTransferCoursesSchoolName2.StylePriority.UseFont = false;
            this.txtTransferCoursesSchoolName2.StylePriority.UsePadding = false;
            this.txtTransferCoursesSchoolName2.Text = "Transfer Courses from: {0}";
            this.txtTransferCoursesSchoolName2.TextFormatString = "Transfer Courses from: {0}";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.duplexLabel});
            this.PageHeader.HeightF = 2F;
            this.PageHeader.Name = "PageHeader";
            // 
            // duplexLabel
            // 
            this.duplexLabel.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.duplexLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.duplexLabel.Multiline = true;
            this.duplexLabel.Name = "duplexLabel";
            this.duplexLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.duplexLabel.SizeF = new System.Drawing.SizeF(23.22224F, 2F);
            this.duplexLabel.StylePriority.UseFont = false;
            this.duplexLabel.StylePriority.UseTextAlignment = false;
            this.duplexLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.duplexLabel.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.duplexLabel_BeforePrint);
            this.duplexLabel.PrintOnPage += new DevExpress.XtraReports.UI.PrintOnPageEventHandler(this.duplexLabel_PrintOnPage);
            // 
            // TranscriptByDepartmentWithTransferCreditReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport,
            this.PageFooter,
            this.PageHeader});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.StudentLastCommaFirst});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margins = new System.Drawing.Printing.Margins(25, 25, 25, 25);
            this.Version = "17.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.TranscriptByDepartmentWithTransferCreditReport_BeforePrint);
            this.AfterPrint += new System.EventHandler(this.TranscriptByDepartmentWithTransferCreditReport_AfterPrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
