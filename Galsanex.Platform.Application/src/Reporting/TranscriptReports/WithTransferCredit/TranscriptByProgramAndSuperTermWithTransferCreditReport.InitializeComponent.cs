/*
 * Builds a DevExpress transcript layout: a student header band sorted by last and then first name,
 * and a nested band for each program and super term, with a page break after every entry but the
 * last. Each entry holds sorted course rows, a group summary and an overall summary with a
 * signature.
 */
namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit {
    partial class TranscriptByProgramAndSuperTermWithTransferCreditReport {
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
            // components is null until InitializeComponent runs, so this check guards disposal of
            // a report that was never initialized.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base report is disposed on both paths, even when disposing is false.
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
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
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentPrimaryAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGuardians = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGuardianInfoLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            this.picMainLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtSchoolCode = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.txtProgramAndSuperTermGroupTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.CourseHeaderSubBand = new DevExpress.XtraReports.UI.SubBand();
            this.txtEarnedCreditsHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitleHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAttemptedCreditsHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.tableTermColumnHeaders = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.txtCourseNumberHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.SubBand1 = new DevExpress.XtraReports.UI.SubBand();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.CourseDetailBand = new DevExpress.XtraReports.UI.DetailBand();
            this.txtEarnedCredits = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseNumber = new DevExpress.XtraReports.UI.XRLabel();
            this.tableCourseTermAssessments = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.txtAttemptedCredits = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.txtEnrollmentTranscriptNotes = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAcademicYearSummaryTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.stCredits = new DevExpress.XtraReports.UI.XRLabel();
            this.stCGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.stWGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.stGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.stCWGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.GroupFooter2 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrAdmissionNotesAndTranscriptMessage = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTranscriptNotes = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTranscriptMessage3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtOverallSummaryLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlSignature3 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSignatureDate3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtGpaExplanation3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtCumulativeCredits3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionWeightedGPA3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtWeightedGPA3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGPA3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionGPA3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCommunityServiceHours3 = new DevExpress.XtraReports.UI.XRLabel();
            this.ProgramAndSuperTermGroupTitle = new DevExpress.XtraReports.UI.CalculatedField();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.duplexLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.tableTermColumnHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCourseTermAssessments)).BeginInit();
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
            this.xrLine2,
            this.xrLabel1,
            this.txtStudentPrimaryAddress,
            this.txtGuardians,
            this.xrLabel17,
            this.txtGuardianInfoLabel,
            this.xrLabel34,
            this.xrLabel51,
            this.xrLabel52,
            this.picMainLogo,
            this.txtSchoolCode,
            this.xrLabel33});
            this.Detail.HeightF = 86.00002F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("StudentLastName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("StudentFirstName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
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
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(0.0002617929F, 0F);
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
            this.xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(0.0002923012F, 11.99999F);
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
            this.xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(0.0002617836F, 24.00001F);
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
            this.xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(0.0002923012F, 36F);
            this.xrLabel48.Multiline = true;
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel48.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel48.StylePriority.UseFont = false;
            this.xrLabel48.StylePriority.UseTextAlignment = false;
            this.xrLabel48.Text = "[Parameters.LabelForStudentAdmissionDate]:";
            this.xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLine2
            // 
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0.0002596113F, 78.00002F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(800F, 8F);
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
            // txtStudentPrimaryAddress
            // 
            this.txtStudentPrimaryAddress.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentPrimaryAddressForDisplay]")});
            this.txtStudentPrimaryAddress.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtStudentPrimaryAddress.LocationFloat = new DevExpress.Utils.PointFloat(300.0005F, 23.99998F);
            this.txtStudentPrimaryAddress.Multiline = true;
            this.txtStudentPrimaryAddress.Name = "txtStudentPrimaryAddress";
            this.txtStudentPrimaryAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtStudentPrimaryAddress.SizeF = new System.Drawing.SizeF(252.0797F, 24F);
            this.txtStudentPrimaryAddress.StylePriority.UseFont = false;
            this.txtStudentPrimaryAddress.Text = "xrLabel14";
            // 
            // txtGuardians
            // 
            this.txtGuardians.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[GuardianForDisplay]")});
            this.txtGuardians.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtGuardians.LocationFloat = new DevExpress.Utils.PointFloat(300.0003F, 12F);
            this.txtGuardians.Multiline = true;
            this.txtGuardians.Name = "txtGuardians";
            this.txtGuardians.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGuardians.SizeF = new System.Drawing.SizeF(252.08F, 12F);
            this.txtGuardians.StylePriority.UseFont = false;
            this.txtGuardians.Text = "txtGuardians";
            // 
            // xrLabel17
            // 
            this.xrLabel17.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolInfo.SchoolAddressForDisplay]")});
            this.xrLabel17.Font = new System.Drawing.Font("Arial", 7.25F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(565.9792F, 42.00001F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(234.0208F, 12F);
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtGuardianInfoLabel
            // 
            this.txtGuardianInfoLabel.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.txtGuardianInfoLabel.LocationFloat = new DevExpress.Utils.PointFloat(300.0002F, 0F);
            this.txtGuardianInfoLabel.Multiline = true;
            this.txtGuardianInfoLabel.Name = "txtGuardianInfoLabel";
            this.txtGuardianInfoLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGuardianInfoLabel.SizeF = new System.Drawing.SizeF(252.08F, 12F);
            this.txtGuardianInfoLabel.StylePriority.UseFont = false;
            this.txtGuardianInfoLabel.Text = "Parent/Guardian Information:";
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
            // xrLabel51
            // 
            this.xrLabel51.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DateOfBirth]")});
            this.xrLabel51.Font = new System.Drawing.Font("Arial", 7.25F);
            this.xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(101F, 24.00001F);
            this.xrLabel51.Multiline = true;
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel51.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel51.StylePriority.UseFont = false;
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
            // picMainLogo
            // 
            this.picMainLogo.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.TopRight;
            this.picMainLogo.LocationFloat = new DevExpress.Utils.PointFloat(677.9987F, 0F);
            this.picMainLogo.Name = "picMainLogo";
            this.picMainLogo.SizeF = new System.Drawing.SizeF(122F, 42F);
            this.picMainLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
            // 
            // txtSchoolCode
            // 
            this.txtSchoolCode.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtSchoolCode.LocationFloat = new DevExpress.Utils.PointFloat(565.9791F, 66.00002F);
            this.txtSchoolCode.Name = "txtSchoolCode";
            this.txtSchoolCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSchoolCode.SizeF = new System.Drawing.SizeF(234.0209F, 12F);
            this.txtSchoolCode.StylePriority.UseFont = false;
            this.txtSchoolCode.StylePriority.UseTextAlignment = false;
            this.txtSchoolCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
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
            this.GroupFooter2});
            this.DetailReport.DataMember = "ProgramAndSuperTerms";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtProgramAndSuperTermGroupTitle});
            this.Detail1.HeightF = 23F;
            this.Detail1.MultiColumn.ColumnCount = 2;
            this.Detail1.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail1.Name = "Detail1";
            this.Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("ProgramOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("SuperTermBeginDate", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("IsTransferCredit", DevExpress.XtraReports.UI.XRColumnSortOrder.Descending)});
            this.Detail1.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.CourseHeaderSubBand,
            this.SubBand1});
            this.Detail1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail1_BeforePrint);
            // 
            // txtProgramAndSuperTermGroupTitle
            // 
            this.txtProgramAndSuperTermGroupTitle.BackColor = System.Drawing.Color.Black;
            this.txtProgramAndSuperTermGroupTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramAndSuperTermGroupTitle]")});
            this.txtProgramAndSuperTermGroupTitle.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.txtProgramAndSuperTermGroupTitle.ForeColor = System.Drawing.Color.White;
            this.txtProgramAndSuperTermGroupTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtProgramAndSuperTermGroupTitle.Name = "txtProgramAndSuperTermGroupTitle";
            this.txtProgramAndSuperTermGroupTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtProgramAndSuperTermGroupTitle.SizeF = new System.Drawing.SizeF(389.39F, 23F);
            this.txtProgramAndSuperTermGroupTitle.StylePriority.UseBackColor = false;
            this.txtProgramAndSuperTermGroupTitle.StylePriority.UseFont = false;
            this.txtProgramAndSuperTermGroupTitle.StylePriority.UseForeColor = false;
            this.txtProgramAndSuperTermGroupTitle.StylePriority.UseTextAlignment = false;
            this.txtProgramAndSuperTermGroupTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // CourseHeaderSubBand
            // 
            this.CourseHeaderSubBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtEarnedCreditsHeader,
            this.txtCourseTitleHeader,
            this.txtAttemptedCreditsHeader,
            this.tableTermColumnHeaders,
            this.txtCourseNumberHeader});
            this.CourseHeaderSubBand.HeightF = 28F;
            this.CourseHeaderSubBand.Name = "CourseHeaderSubBand";
            this.CourseHeaderSubBand.StylePriority.UseBorders = false;
            this.CourseHeaderSubBand.StylePriority.UsePadding = false;
            this.CourseHeaderSubBand.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.CourseHeaderSubBand_BeforePrint);
            // 
            // txtEarnedCreditsHeader
            // 
            this.txtEarnedCreditsHeader.CanShrink = true;
            this.txtEarnedCreditsHeader.LocationFloat = new DevExpress.Utils.PointFloat(347.39F, 0F);
            this.txtEarnedCreditsHeader.Multiline = true;
            this.txtEarnedCreditsHeader.Name = "txtEarnedCreditsHeader";
            this.txtEarnedCreditsHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtEarnedCreditsHeader.SizeF = new System.Drawing.SizeF(42F, 28F);
            this.txtEarnedCreditsHeader.StylePriority.UseTextAlignment = false;
            this.txtEarnedCreditsHeader.Text = "[Parameters.EarnedCreditsColumnLabel]";
            this.txtEarnedCreditsHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // txtCourseTitleHeader
            // 
            this.txtCourseTitleHeader.CanShrink = true;
            this.txtCourseTitleHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtCourseTitleHeader.Name = "txtCourseTitleHeader";
            this.txtCourseTitleHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCourseTitleHeader.SizeF = new System.Drawing.SizeF(140F, 28F);
            this.txtCourseTitleHeader.StylePriority.UseTextAlignment = false;
            this.txtCourseTitleHeader.Text = "Course";
            this.txtCourseTitleHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // txtAttemptedCreditsHeader
            // 
            this.txtAttemptedCreditsHeader.CanShrink = true;
            this.txtAttemptedCreditsHeader.LocationFloat = new DevExpress.Utils.PointFloat(305.39F, 0F);
            this.txtAttemptedCreditsHeader.Multiline = true;
            this.txtAttemptedCreditsHeader.Name = "txtAttemptedCreditsHeader";
            this.txtAttemptedCreditsHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAttemptedCreditsHeader.SizeF = new System.Drawing.SizeF(42F, 28F);
            this.txtAttemptedCreditsHeader.StylePriority.UseTextAlignment = false;
            this.txtAttemptedCreditsHeader.Text = "[Parameters.AttemptedCreditsColumnLabel]";
            this.txtAttemptedCreditsHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // tableTermColumnHeaders
            // 
            this.tableTermColumnHeaders.LocationFloat = new DevExpress.Utils.PointFloat(190F, 0F);
            this.tableTermColumnHeaders.Name = "tableTermColumnHeaders";
            this.tableTermColumnHeaders.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.tableTermColumnHeaders.SizeF = new System.Drawing.SizeF(115.39F, 28F);
            this.tableTermColumnHeaders.StylePriority.UseTextAlignment = false;
            this.tableTermColumnHeaders.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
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
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Text = "xrTableCell1";
            this.xrTableCell1.Weight = 1D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Text = "xrTableCell2";
            this.xrTableCell2.Weight = 1D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Text = "xrTableCell3";
            this.xrTableCell3.Weight = 1D;
            // 
            // txtCourseNumberHeader
            // 
            this.txtCourseNumberHeader.CanShrink = true;
            this.txtCourseNumberHeader.LocationFloat = new DevExpress.Utils.PointFloat(140F, 0F);
            this.txtCourseNumberHeader.Name = "txtCourseNumberHeader";
            this.txtCourseNumberHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCourseNumberHeader.SizeF = new System.Drawing.SizeF(50F, 28F);
            this.txtCourseNumberHeader.StylePriority.UseTextAlignment = false;
            this.txtCourseNumberHeader.Text = "Num";
            this.txtCourseNumberHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // SubBand1
            // 
            this.SubBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1});
            this.SubBand1.HeightF = 6.00001F;
            this.SubBand1.Name = "SubBand1";
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(389.39F, 2F);
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.CourseDetailBand,
            this.ReportFooter});
            this.DetailReport1.DataMember = "ProgramAndSuperTerms.Courses";
            this.DetailReport1.DataSource = this.objectDataSource1;
            this.DetailReport1.Level = 0;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // CourseDetailBand
            // 
            this.CourseDetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtEarnedCredits,
            this.txtCourseNumber,
            this.tableCourseTermAssessments,
            this.txtAttemptedCredits,
            this.txtCourseTitle});
            this.CourseDetailBand.HeightF = 13F;
            this.CourseDetailBand.KeepTogether = true;
            this.CourseDetailBand.Name = "CourseDetailBand";
            this.CourseDetailBand.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("Title", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.CourseDetailBand.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.CourseDetailBand_BeforePrint);
            // 
            // txtEarnedCredits
            // 
            this.txtEarnedCredits.CanGrow = false;
            this.txtEarnedCredits.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CreditsEarned]")});
            this.txtEarnedCredits.LocationFloat = new DevExpress.Utils.PointFloat(347.39F, 0F);
            this.txtEarnedCredits.Name = "txtEarnedCredits";
            this.txtEarnedCredits.NullValueText = "0.00";
            this.txtEarnedCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtEarnedCredits.SizeF = new System.Drawing.SizeF(42F, 13F);
            this.txtEarnedCredits.StylePriority.UsePadding = false;
            this.txtEarnedCredits.StylePriority.UseTextAlignment = false;
            this.txtEarnedCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtEarnedCredits.TextFormatString = "{0:#0.00}";
            // 
            // txtCourseNumber
            // 
            this.txtCourseNumber.CanGrow = false;
            this.txtCourseNumber.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CourseNumber]")});
            this.txtCourseNumber.LocationFloat = new DevExpress.Utils.PointFloat(140F, 0F);
            this.txtCourseNumber.Name = "txtCourseNumber";
            this.txtCourseNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseNumber.SizeF = new System.Drawing.SizeF(49.23027F, 13F);
            this.txtCourseNumber.StylePriority.UsePadding = false;
            this.txtCourseNumber.StylePriority.UseTextAlignment = false;
            this.txtCourseNumber.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtCourseNumber.TextFormatString = "{0:#.00}";
            // 
            // tableCourseTermAssessments
            // 
            this.tableCourseTermAssessments.LocationFloat = new DevExpress.Utils.PointFloat(189.2303F, 0F);
            this.tableCourseTermAssessments.Name = "tableCourseTermAssessments";
            this.tableCourseTermAssessments.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tableCourseTermAssessments.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.tableCourseTermAssessments.SizeF = new System.Drawing.SizeF(116.1598F, 13F);
            this.tableCourseTermAssessments.StylePriority.UsePadding = false;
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
            this.xrTableCell4.CanGrow = false;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Text = "xrTableCell1";
            this.xrTableCell4.Weight = 1D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.CanGrow = false;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Text = "xrTableCell2";
            this.xrTableCell5.Weight = 1D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.CanGrow = false;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Text = "xrTableCell3";
            this.xrTableCell6.Weight = 1D;
            // 
            // txtAttemptedCredits
            // 
            this.txtAttemptedCredits.CanGrow = false;
            this.txtAttemptedCredits.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Iif([CreditsAttemptedDisplay] < 1, \'0\' + [CreditsAttemptedDisplay], [CreditsAttemptedD" +
                    "isplay])")});
            this.txtAttemptedCredits.LocationFloat = new DevExpress.Utils.PointFloat(305.39F, 0F);
            this.txtAttemptedCredits.Name = "txtAttemptedCredits";
            this.txtAttemptedCredits.NullValueText = "0.00";
            this.txtAttemptedCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtAttemptedCredits.SizeF = new System.Drawing.SizeF(42F, 13F);
            this.txtAttemptedCredits.StylePriority.UsePadding = false;
            this.txtAttemptedCredits.StylePriority.UseTextAlignment = false;
            this.txtAttemptedCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtAttemptedCredits.TextFormatString = "{0:#0.00}";
            // 
            // txtCourseTitle
            // 
            this.txtCourseTitle.CanGrow = false;
            this.txtCourseTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.txtCourseTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtCourseTitle.Name = "txtCourseTitle";
            this.txtCourseTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseTitle.SizeF = new System.Drawing.SizeF(140F, 13F);
            this.txtCourseTitle.StylePriority.UsePadding = false;
            this.txtCourseTitle.StylePriority.UseTextAlignment = false;
            this.txtCourseTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtEnrollmentTranscriptNotes,
            this.txtAcademicYearSummaryTitle,
            this.stCredits,
            this.stCGPA,
            this.stWGPA,
            this.stGPA,
            this.stCWGPA});
            this.ReportFooter.HeightF = 8.00001F;
            this.ReportFooter.KeepTogether = true;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.ReportFooter_BeforePrint);
            // 
            // txtEnrollmentTranscriptNotes
            // 
            this.txtEnrollmentTranscriptNotes.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramAndSuperTerms].[EnrollmentTranscriptNotes]")});
            this.txtEnrollmentTranscriptNotes.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Italic);
            this.txtEnrollmentTranscriptNotes.LocationFloat = new DevExpress.Utils.PointFloat(0F, 6.000009F);
            this.txtEnrollmentTranscriptNotes.Multiline = true;
            this.txtEnrollmentTranscriptNotes.Name = "txtEnrollmentTranscriptNotes";
            this.txtEnrollmentTranscriptNotes.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 2, 0, 0, 100F);
            this.txtEnrollmentTranscriptNotes.SizeF = new System.Drawing.SizeF(389.39F, 2F);
            this.txtEnrollmentTranscriptNotes.StylePriority.UseFont = false;
            this.txtEnrollmentTranscriptNotes.StylePriority.UsePadding = false;
            this.txtEnrollmentTranscriptNotes.Text = "txtEnrollmentTranscriptNotes";
            // 
            // txtAcademicYearSummaryTitle
            // 
            this.txtAcademicYearSummaryTitle.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.txtAcademicYearSummaryTitle.CanShrink = true;
            this.txtAcademicYearSummaryTitle.LocationFloat = new DevExpress.Utils.PointFloat(0.0002617929F, 0F);
            this.txtAcademicYearSummaryTitle.Name = "txtAcademicYearSummaryTitle";
            this.txtAcademicYearSummaryTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 3, 3, 100F);
            this.txtAcademicYearSummaryTitle.SizeF = new System.Drawing.SizeF(389.3897F, 2F);
            this.txtAcademicYearSummaryTitle.StylePriority.UseBorders = false;
            this.txtAcademicYearSummaryTitle.StylePriority.UsePadding = false;
            this.txtAcademicYearSummaryTitle.Text = "[Parameters.LabelForTermGPABox]";
            this.txtAcademicYearSummaryTitle.Visible = false;
            // 
            // stCredits
            // 
            this.stCredits.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramAndSuperTerms.ProgramAndSuperTermSummary.CreditsEarned]")});
            this.stCredits.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.stCredits.LocationFloat = new DevExpress.Utils.PointFloat(260F, 2.000004F);
            this.stCredits.Name = "stCredits";
            this.stCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stCredits.SizeF = new System.Drawing.SizeF(129.39F, 2F);
            this.stCredits.StylePriority.UseFont = false;
            this.stCredits.StylePriority.UseTextAlignment = false;
            this.stCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.stCredits.TextFormatString = "Earned Credits: {0:0.00}";
            // 
            // stCGPA
            // 
            this.stCGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramAndSuperTerms.ProgramAndSuperTermSummary.CollegeAdmissionsGPA.RegularGPA]")});
            this.stCGPA.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.stCGPA.LocationFloat = new DevExpress.Utils.PointFloat(0F, 4.000003F);
            this.stCGPA.Name = "stCGPA";
            this.stCGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stCGPA.SizeF = new System.Drawing.SizeF(130F, 2F);
            this.stCGPA.StylePriority.UseFont = false;
            this.stCGPA.TextFormatString = "[Parameters.LabelForCollegeAdmissionGPA]: {0:0.00}";
            // 
            // stWGPA
            // 
            this.stWGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramAndSuperTerms.ProgramAndSuperTermSummary.GPA.WeightedGPA]")});
            this.stWGPA.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.stWGPA.LocationFloat = new DevExpress.Utils.PointFloat(130F, 2F);
            this.stWGPA.Name = "stWGPA";
            this.stWGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stWGPA.SizeF = new System.Drawing.SizeF(130F, 2F);
            this.stWGPA.StylePriority.UseFont = false;
            this.stWGPA.TextFormatString = "[Parameters.LabelForWeightedGPA]: {0:0.00}";
            // 
            // stGPA
            // 
            this.stGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramAndSuperTerms.ProgramAndSuperTermSummary.GPA.RegularGPA]")});
            this.stGPA.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.stGPA.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.99999F);
            this.stGPA.Name = "stGPA";
            this.stGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stGPA.SizeF = new System.Drawing.SizeF(130F, 2F);
            this.stGPA.StylePriority.UseFont = false;
            this.stGPA.TextFormatString = "[Parameters.LabelForGPA]:  {0:.00}";
            // 
            // stCWGPA
            // 
            this.stCWGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramAndSuperTerms.ProgramAndSuperTermSummary.CollegeAdmissionsGPA.WeightedGPA]")});
            this.stCWGPA.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.stCWGPA.LocationFloat = new DevExpress.Utils.PointFloat(130F, 4.000003F);
            this.stCWGPA.Name = "stCWGPA";
            this.stCWGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stCWGPA.SizeF = new System.Drawing.SizeF(130F, 2F);
            this.stCWGPA.StylePriority.UseFont = false;
            this.stCWGPA.TextFormatString = "[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0:0.00}";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm.TranscriptByProgramAndSuperTerm);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrAdmissionNotesAndTranscriptMessage,
            this.txtOverallSummaryLabel,
            this.pnlSignature3,
            this.xrPanel3,
            this.txtCommunityServiceHours3});
            this.GroupFooter2.HeightF = 119F;
            this.GroupFooter2.KeepTogether = true;
            this.GroupFooter2.Name = "GroupFooter2";
            this.GroupFooter2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupFooter2_BeforePrint);
            // 
            // xrAdmissionNotesAndTranscriptMessage
            // 
            this.xrAdmissionNotesAndTranscriptMessage.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTranscriptNotes,
            this.txtTranscriptMessage3});
            this.xrAdmissionNotesAndTranscriptMessage.LocationFloat = new DevExpress.Utils.PointFloat(0.0002838316F, 115F);
            this.xrAdmissionNotesAndTranscriptMessage.Name = "xrAdmissionNotesAndTranscriptMessage";
            this.xrAdmissionNotesAndTranscriptMessage.SizeF = new System.Drawing.SizeF(397.96F, 4F);
            // 
            // txtTranscriptNotes
            // 
            this.txtTranscriptNotes.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TranscriptNotes]")});
            this.txtTranscriptNotes.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Italic);
            this.txtTranscriptNotes.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtTranscriptNotes.Name = "txtTranscriptNotes";
            this.txtTranscriptNotes.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 5, 100F);
            this.txtTranscriptNotes.SizeF = new System.Drawing.SizeF(397.9579F, 2F);
            this.txtTranscriptNotes.StylePriority.UseFont = false;
            this.txtTranscriptNotes.StylePriority.UsePadding = false;
            this.txtTranscriptNotes.Text = "txtTranscriptNotes";
            // 
            // txtTranscriptMessage3
            // 
            this.txtTranscriptMessage3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtTranscriptMessage3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TranscriptMessage]")});
            this.txtTranscriptMessage3.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtTranscriptMessage3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.999991F);
            this.txtTranscriptMessage3.Multiline = true;
            this.txtTranscriptMessage3.Name = "txtTranscriptMessage3";
            this.txtTranscriptMessage3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtTranscriptMessage3.SizeF = new System.Drawing.SizeF(397.9579F, 2F);
            this.txtTranscriptMessage3.StylePriority.UseBorders = false;
            this.txtTranscriptMessage3.StylePriority.UseFont = false;
            this.txtTranscriptMessage3.TextFormatString = "{0}";
            // 
            // txtOverallSummaryLabel
            // 
            this.txtOverallSummaryLabel.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.txtOverallSummaryLabel.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtOverallSummaryLabel.LocationFloat = new DevExpress.Utils.PointFloat(0.0002596113F, 0F);
            this.txtOverallSummaryLabel.Multiline = true;
            this.txtOverallSummaryLabel.Name = "txtOverallSummaryLabel";
            this.txtOverallSummaryLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 5, 5, 100F);
            this.txtOverallSummaryLabel.SizeF = new System.Drawing.SizeF(398.4306F, 15.70831F);
            this.txtOverallSummaryLabel.StylePriority.UseBorders = false;
            this.txtOverallSummaryLabel.StylePriority.UseFont = false;
            this.txtOverallSummaryLabel.StylePriority.UsePadding = false;
            this.txtOverallSummaryLabel.Text = "Overall Summary";
            // 
            // pnlSignature3
            // 
            this.pnlSignature3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel9,
            this.txtSignatureDate3});
            this.pnlSignature3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 80.00002F);
            this.pnlSignature3.Name = "pnlSignature3";
            this.pnlSignature3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.pnlSignature3.SizeF = new System.Drawing.SizeF(397.9582F, 34.99998F);
            this.pnlSignature3.StylePriority.UsePadding = false;
            // 
            // xrPanel9
            // 
            this.xrPanel9.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel9.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel9.CanShrink = true;
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel7,
            this.xrLabel9});
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(3.051758E-05F, 13.01797F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new System.Drawing.SizeF(397.9582F, 17.76451F);
            this.xrPanel9.StylePriority.UseBackColor = false;
            this.xrPanel9.StylePriority.UseBorders = false;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(300.8822F, 1.92712F);
            this.xrLabel7.Multiline = true;
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(97.07605F, 12.58331F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Date";
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.927193F);
            this.xrLabel9.Multiline = true;
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(130F, 14.68625F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.Text = "Registrar\'s Signature";
            // 
            // txtSignatureDate3
            // 
            this.txtSignatureDate3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtSignatureDate3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TodaysDateShort]")});
            this.txtSignatureDate3.LocationFloat = new DevExpress.Utils.PointFloat(2.649095E-05F, 0.4346619F);
            this.txtSignatureDate3.Multiline = true;
            this.txtSignatureDate3.Name = "txtSignatureDate3";
            this.txtSignatureDate3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSignatureDate3.SizeF = new System.Drawing.SizeF(397.9583F, 12.58331F);
            this.txtSignatureDate3.StylePriority.UseBorders = false;
            this.txtSignatureDate3.StylePriority.UseTextAlignment = false;
            this.txtSignatureDate3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrPanel3
            // 
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtGpaExplanation3,
            this.xrPanel10});
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(0.0002543131F, 32.00003F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(398.4306F, 47.99998F);
            // 
            // txtGpaExplanation3
            // 
            this.txtGpaExplanation3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtGpaExplanation3.CanShrink = true;
            this.txtGpaExplanation3.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtGpaExplanation3.LocationFloat = new DevExpress.Utils.PointFloat(4.708767E-06F, 46F);
            this.txtGpaExplanation3.Multiline = true;
            this.txtGpaExplanation3.Name = "txtGpaExplanation3";
            this.txtGpaExplanation3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGpaExplanation3.SizeF = new System.Drawing.SizeF(396F, 2F);
            this.txtGpaExplanation3.StylePriority.UseBorders = false;
            this.txtGpaExplanation3.StylePriority.UseFont = false;
            this.txtGpaExplanation3.StylePriority.UsePadding = false;
            this.txtGpaExplanation3.Text = "[Parameters.GPAExplanation]";
            // 
            // xrPanel10
            // 
            this.xrPanel10.BackColor = System.Drawing.Color.LightGray;
            this.xrPanel10.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel10.CanShrink = true;
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCumulativeCredits3,
            this.txtCollegeAdmissionWeightedGPA3,
            this.txtWeightedGPA3,
            this.txtGPA3,
            this.txtCollegeAdmissionGPA3});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new System.Drawing.SizeF(396F, 43F);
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
            this.txtCumulativeCredits3.TextFormatString = "Cumulative Earned Credits: {0:#.00}";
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
            this.txtWeightedGPA3.LocationFloat = new DevExpress.Utils.PointFloat(198F, 15F);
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
            this.txtCollegeAdmissionGPA3.LocationFloat = new DevExpress.Utils.PointFloat(5F, 28F);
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
            // txtCommunityServiceHours3
            // 
            this.txtCommunityServiceHours3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCommunityServiceHours3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallCommunityServiceHours]")});
            this.txtCommunityServiceHours3.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtCommunityServiceHours3.LocationFloat = new DevExpress.Utils.PointFloat(0.000222524F, 16.29173F);
            this.txtCommunityServiceHours3.Multiline = true;
            this.txtCommunityServiceHours3.Name = "txtCommunityServiceHours3";
            this.txtCommunityServiceHours3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCommunityServiceHours3.SizeF = new System.Drawing.SizeF(398.4306F, 15.70831F);
            this.txtCommunityServiceHours3.StylePriority.UseBorders = false;
            this.txtCommunityServiceHours3.StylePriority.UseFont = false;
            this.txtCommunityServiceHours3.TextFormatString = "Community Service Hours: {0}";
            // 
            // ProgramAndSuperTermGroupTitle
            // 
            this.ProgramAndSuperTermGroupTitle.DataMember = "ProgramAndSuperTerms";
            this.ProgramAndSuperTermGroupTitle.Expression = "Iif([IsTransferCredit] == True, [SchoolName] + \' - \' + [ProgramTitle] + \' (\' + [Sup" +
                "erTermTitle] + \')\', [ProgramTitle] + \' (\' + [SuperTermTitle] + \')\')";
            this.ProgramAndSuperTermGroupTitle.FieldType = DevExpress.XtraReports.UI.FieldType.String;
            this.ProgramAndSuperTermGroupTitle.Name = "ProgramAndSuperTermGroupTitle";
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
            // xrLabel2
            // 
            this.xrLabel2.BackColor = System.Drawing.Color.Transparent;
            this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel2.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(268F, 66F);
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
            // TranscriptByProgramAndSuperTermWithTransferCreditReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport,
            this.PageHeader});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.ProgramAndSuperTermGroupTitle});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Font = new System.Drawing.Font("Arial", 8.5F);
            this.Margins = new System.Drawing.Printing.Margins(25, 25, 25, 25);
            this.Version = "17.2";
            this.AfterPrint += new System.EventHandler(this.TranscriptByProgramAndSuperTermWithTransferCreditReport_AfterPrint);
            ((System.ComponentModel.ISupportInitialize)(this.tableTermColumnHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCourseTermAssessments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
