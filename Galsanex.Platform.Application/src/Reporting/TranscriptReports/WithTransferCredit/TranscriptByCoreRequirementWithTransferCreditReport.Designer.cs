using DevExpress.XtraPrinting;
using Newtonsoft.Json;
using System;
using System.Web;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByCoreRequirementWithTransferCreditReport : DevExpressReportWrapper
    {
        #region PRIVATE METHODS
        private void InitializeComponent()
        {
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
            this.txtGuardianInfoLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtStudentPrimaryAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGuardians = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            this.picMainLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtSchoolCode = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel46 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel48 = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.txtCoreRequirementGroupTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.txtAcademicYearColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTermColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtProgramAbbreviationColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitleColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseAssessmentColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCreditsColumn1Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCreditsColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAcademicYearColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTermColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtProgramAbbreviationColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseTitleColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourseAssessmentColumn2Header = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.txtSuperTerm = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTerm = new DevExpress.XtraReports.UI.XRLabel();
            this.txtProgram = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCourse = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAssessment = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCredits = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter2 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.CoreCreditsEarned = new DevExpress.XtraReports.UI.XRLabel();
            this.CoreReqGPAPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.CoreCollegeAdmissionGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.CoreWeightedGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.CoreCollegeAdmissionWeightedGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.CoreRegularGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrAdmissionNotesAndTranscriptMessage = new DevExpress.XtraReports.UI.XRPanel();
            this.txtEnrollmentTranscriptNotes = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTranscriptNotes = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTranscriptMessage = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCommunityServiceHours = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtGpaExplanation3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtCumulativeCredits = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionWeightedGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.txtWeightedGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCollegeAdmissionGPA = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlSignature3 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSignatureDate3 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtOverallSummaryLabel = new DevExpress.XtraReports.UI.XRLabel();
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
            this.txtGuardianInfoLabel,
            this.xrLabel1,
            this.txtStudentPrimaryAddress,
            this.txtGuardians,
            this.xrLabel17,
            this.xrLabel34,
            this.xrLabel51,
            this.xrLabel52,
            this.picMainLogo,
            this.txtSchoolCode,
            this.xrLabel33,
            this.xrLabel35,
            this.xrLabel46,
            this.xrLabel47,
            this.xrLabel48});
            this.Detail.HeightF = 78.00002F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBand;
            this.Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("StudentLastName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("StudentFirstName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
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
            this.xrLabel2.SizeF = new System.Drawing.SizeF(252.08F, 12F);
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
            this.xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(0F, 48.00001F);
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
            this.txtStudentPrimaryAddress.LocationFloat = new DevExpress.Utils.PointFloat(300.0005F, 23.99994F);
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
            this.txtGuardians.LocationFloat = new DevExpress.Utils.PointFloat(300.0002F, 11.99999F);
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
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(565.9791F, 42.00001F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(234.0208F, 12F);
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel34
            // 
            this.xrLabel34.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Gender]")});
            this.xrLabel34.Font = new System.Drawing.Font("Arial", 7.25F);
            this.xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(101F, 11.99999F);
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
            this.xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(101F, 35.99997F);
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
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(565.9791F, 54F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel33.SizeF = new System.Drawing.SizeF(234.0208F, 12F);
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel35
            // 
            this.xrLabel35.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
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
            this.xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(0F, 11.99999F);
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
            this.xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(0F, 24.00001F);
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
            this.xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(0F, 36F);
            this.xrLabel48.Multiline = true;
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel48.SizeF = new System.Drawing.SizeF(101F, 12F);
            this.xrLabel48.StylePriority.UseFont = false;
            this.xrLabel48.StylePriority.UseTextAlignment = false;
            this.xrLabel48.Text = "[Parameters.LabelForStudentAdmissionDate]:";
            this.xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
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
            this.ReportHeader,
            this.DetailReport1,
            this.GroupFooter1});
            this.DetailReport.DataMember = "CoreRequirementAreas";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailReport_BeforePrint);
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCoreRequirementGroupTitle});
            this.Detail1.HeightF = 18.20835F;
            this.Detail1.MultiColumn.ColumnCount = 2;
            this.Detail1.MultiColumn.ColumnSpacing = 12F;
            this.Detail1.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail1.Name = "Detail1";
            this.Detail1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail1_BeforePrint);
            // 
            // txtCoreRequirementGroupTitle
            // 
            this.txtCoreRequirementGroupTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtCoreRequirementGroupTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CoreRequirementAreas.CoreRequirementAreaTitle]")});
            this.txtCoreRequirementGroupTitle.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Bold);
            this.txtCoreRequirementGroupTitle.ForeColor = System.Drawing.Color.Black;
            this.txtCoreRequirementGroupTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtCoreRequirementGroupTitle.Name = "txtCoreRequirementGroupTitle";
            this.txtCoreRequirementGroupTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCoreRequirementGroupTitle.SizeF = new System.Drawing.SizeF(389.39F, 13.00001F);
            this.txtCoreRequirementGroupTitle.StylePriority.UseBackColor = false;
            this.txtCoreRequirementGroupTitle.StylePriority.UseFont = false;
            this.txtCoreRequirementGroupTitle.StylePriority.UseForeColor = false;
            this.txtCoreRequirementGroupTitle.StylePriority.UseTextAlignment = false;
            this.txtCoreRequirementGroupTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAcademicYearColumn1Header,
            this.txtTermColumn1Header,
            this.txtProgramAbbreviationColumn1Header,
            this.txtCourseTitleColumn1Header,
            this.txtCourseAssessmentColumn1Header,
            this.txtCreditsColumn1Header,
            this.txtCreditsColumn2Header,
            this.txtAcademicYearColumn2Header,
            this.txtTermColumn2Header,
            this.txtProgramAbbreviationColumn2Header,
            this.txtCourseTitleColumn2Header,
            this.txtCourseAssessmentColumn2Header});
            this.ReportHeader.HeightF = 30F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // txtAcademicYearColumn1Header
            // 
            this.txtAcademicYearColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtAcademicYearColumn1Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtAcademicYearColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtAcademicYearColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(4.541306E-05F, 0F);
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
            // txtTermColumn1Header
            // 
            this.txtTermColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtTermColumn1Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtTermColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtTermColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(49.00002F, 0F);
            this.txtTermColumn1Header.Multiline = true;
            this.txtTermColumn1Header.Name = "txtTermColumn1Header";
            this.txtTermColumn1Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtTermColumn1Header.SizeF = new System.Drawing.SizeF(40F, 27F);
            this.txtTermColumn1Header.StylePriority.UseBackColor = false;
            this.txtTermColumn1Header.StylePriority.UseBorders = false;
            this.txtTermColumn1Header.StylePriority.UseFont = false;
            this.txtTermColumn1Header.StylePriority.UsePadding = false;
            this.txtTermColumn1Header.StylePriority.UseTextAlignment = false;
            this.txtTermColumn1Header.Text = "[Parameters.LabelForTerm]";
            this.txtTermColumn1Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtProgramAbbreviationColumn1Header
            // 
            this.txtProgramAbbreviationColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtProgramAbbreviationColumn1Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtProgramAbbreviationColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtProgramAbbreviationColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(89.00002F, 0F);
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
            // txtCourseTitleColumn1Header
            // 
            this.txtCourseTitleColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCourseTitleColumn1Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtCourseTitleColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCourseTitleColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(129F, 0F);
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
            // txtCourseAssessmentColumn1Header
            // 
            this.txtCourseAssessmentColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCourseAssessmentColumn1Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtCourseAssessmentColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCourseAssessmentColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(297F, 0F);
            this.txtCourseAssessmentColumn1Header.Multiline = true;
            this.txtCourseAssessmentColumn1Header.Name = "txtCourseAssessmentColumn1Header";
            this.txtCourseAssessmentColumn1Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseAssessmentColumn1Header.SizeF = new System.Drawing.SizeF(59.00027F, 27F);
            this.txtCourseAssessmentColumn1Header.StylePriority.UseBackColor = false;
            this.txtCourseAssessmentColumn1Header.StylePriority.UseBorders = false;
            this.txtCourseAssessmentColumn1Header.StylePriority.UseFont = false;
            this.txtCourseAssessmentColumn1Header.StylePriority.UsePadding = false;
            this.txtCourseAssessmentColumn1Header.StylePriority.UseTextAlignment = false;
            this.txtCourseAssessmentColumn1Header.Text = "[Parameters.LabelForAssessment]";
            this.txtCourseAssessmentColumn1Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtCreditsColumn1Header
            // 
            this.txtCreditsColumn1Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCreditsColumn1Header.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.txtCreditsColumn1Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCreditsColumn1Header.LocationFloat = new DevExpress.Utils.PointFloat(356F, 0F);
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
            // txtCreditsColumn2Header
            // 
            this.txtCreditsColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCreditsColumn2Header.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.txtCreditsColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCreditsColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(761.9999F, 0F);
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
            // txtAcademicYearColumn2Header
            // 
            this.txtAcademicYearColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtAcademicYearColumn2Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtAcademicYearColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtAcademicYearColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(405.9601F, 0F);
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
            // txtTermColumn2Header
            // 
            this.txtTermColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtTermColumn2Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtTermColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtTermColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(454.9601F, 0F);
            this.txtTermColumn2Header.Multiline = true;
            this.txtTermColumn2Header.Name = "txtTermColumn2Header";
            this.txtTermColumn2Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtTermColumn2Header.SizeF = new System.Drawing.SizeF(40F, 27F);
            this.txtTermColumn2Header.StylePriority.UseBackColor = false;
            this.txtTermColumn2Header.StylePriority.UseBorders = false;
            this.txtTermColumn2Header.StylePriority.UseFont = false;
            this.txtTermColumn2Header.StylePriority.UsePadding = false;
            this.txtTermColumn2Header.StylePriority.UseTextAlignment = false;
            this.txtTermColumn2Header.Text = "[Parameters.LabelForTerm]";
            this.txtTermColumn2Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // txtProgramAbbreviationColumn2Header
            // 
            this.txtProgramAbbreviationColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtProgramAbbreviationColumn2Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtProgramAbbreviationColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtProgramAbbreviationColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(494.9601F, 0F);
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
            // txtCourseTitleColumn2Header
            // 
            this.txtCourseTitleColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCourseTitleColumn2Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtCourseTitleColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCourseTitleColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(534.9601F, 0F);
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
            // txtCourseAssessmentColumn2Header
            // 
            this.txtCourseAssessmentColumn2Header.BackColor = System.Drawing.Color.LightGray;
            this.txtCourseAssessmentColumn2Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.txtCourseAssessmentColumn2Header.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Bold);
            this.txtCourseAssessmentColumn2Header.LocationFloat = new DevExpress.Utils.PointFloat(702.9601F, 0F);
            this.txtCourseAssessmentColumn2Header.Multiline = true;
            this.txtCourseAssessmentColumn2Header.Name = "txtCourseAssessmentColumn2Header";
            this.txtCourseAssessmentColumn2Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCourseAssessmentColumn2Header.SizeF = new System.Drawing.SizeF(59.03986F, 27F);
            this.txtCourseAssessmentColumn2Header.StylePriority.UseBackColor = false;
            this.txtCourseAssessmentColumn2Header.StylePriority.UseBorders = false;
            this.txtCourseAssessmentColumn2Header.StylePriority.UseFont = false;
            this.txtCourseAssessmentColumn2Header.StylePriority.UsePadding = false;
            this.txtCourseAssessmentColumn2Header.StylePriority.UseTextAlignment = false;
            this.txtCourseAssessmentColumn2Header.Text = "[Parameters.LabelForAssessment]";
            this.txtCourseAssessmentColumn2Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2,
            this.GroupFooter2});
            this.DetailReport1.DataMember = "CoreRequirementAreas.Courses";
            this.DetailReport1.DataSource = this.objectDataSource1;
            this.DetailReport1.Level = 0;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtSuperTerm,
            this.txtTerm,
            this.txtProgram,
            this.txtCourse,
            this.txtAssessment,
            this.txtCredits});
            this.Detail2.HeightF = 13.00013F;
            this.Detail2.Name = "Detail2";
            this.Detail2.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("SuperTermBeginDate", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("TermDisplayOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("CourseTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint);
            // 
            // txtSuperTerm
            // 
            this.txtSuperTerm.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SuperTermDateDisplay]")});
            this.txtSuperTerm.Font = new System.Drawing.Font("Arial", 7F);
            this.txtSuperTerm.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtSuperTerm.Name = "txtSuperTerm";
            this.txtSuperTerm.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 2, 0, 0, 100F);
            this.txtSuperTerm.SizeF = new System.Drawing.SizeF(49.00006F, 13.00008F);
            this.txtSuperTerm.StylePriority.UseFont = false;
            this.txtSuperTerm.StylePriority.UsePadding = false;
            this.txtSuperTerm.Text = "xrLabel2";
            // 
            // txtTerm
            // 
            this.txtTerm.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TermDisplay]")});
            this.txtTerm.Font = new System.Drawing.Font("Arial", 7F);
            this.txtTerm.LocationFloat = new DevExpress.Utils.PointFloat(49.00007F, 0F);
            this.txtTerm.Name = "txtTerm";
            this.txtTerm.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtTerm.SizeF = new System.Drawing.SizeF(40F, 13F);
            this.txtTerm.StylePriority.UseFont = false;
            this.txtTerm.StylePriority.UsePadding = false;
            this.txtTerm.StylePriority.UseTextAlignment = false;
            this.txtTerm.Text = "xrLabel2";
            this.txtTerm.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // txtProgram
            // 
            this.txtProgram.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramDisplay]")});
            this.txtProgram.Font = new System.Drawing.Font("Arial", 7F);
            this.txtProgram.LocationFloat = new DevExpress.Utils.PointFloat(89.00007F, 9.536743E-05F);
            this.txtProgram.Name = "txtProgram";
            this.txtProgram.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtProgram.SizeF = new System.Drawing.SizeF(40.00002F, 12.99998F);
            this.txtProgram.StylePriority.UseFont = false;
            this.txtProgram.StylePriority.UsePadding = false;
            this.txtProgram.StylePriority.UseTextAlignment = false;
            this.txtProgram.Text = "xrLabel2";
            this.txtProgram.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // txtCourse
            // 
            this.txtCourse.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CourseTitleDisplay]")});
            this.txtCourse.Font = new System.Drawing.Font("Arial", 7F);
            this.txtCourse.LocationFloat = new DevExpress.Utils.PointFloat(129.0001F, 9.536743E-05F);
            this.txtCourse.Name = "txtCourse";
            this.txtCourse.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 2, 0, 0, 100F);
            this.txtCourse.SizeF = new System.Drawing.SizeF(168F, 12.99998F);
            this.txtCourse.StylePriority.UseFont = false;
            this.txtCourse.StylePriority.UsePadding = false;
            this.txtCourse.Text = "xrLabel2";
            // 
            // txtAssessment
            // 
            this.txtAssessment.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AssessmentDisplay]")});
            this.txtAssessment.Font = new System.Drawing.Font("Arial", 7F);
            this.txtAssessment.LocationFloat = new DevExpress.Utils.PointFloat(297.0001F, 0.0001271566F);
            this.txtAssessment.Name = "txtAssessment";
            this.txtAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAssessment.SizeF = new System.Drawing.SizeF(59F, 13F);
            this.txtAssessment.StylePriority.UseFont = false;
            this.txtAssessment.StylePriority.UseTextAlignment = false;
            this.txtAssessment.Text = "xrLabel2";
            this.txtAssessment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // txtCredits
            // 
            this.txtCredits.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CreditDisplay]")});
            this.txtCredits.Font = new System.Drawing.Font("Arial", 7F);
            this.txtCredits.LocationFloat = new DevExpress.Utils.PointFloat(356.0001F, 9.536743E-05F);
            this.txtCredits.Name = "txtCredits";
            this.txtCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 4, 0, 0, 100F);
            this.txtCredits.SizeF = new System.Drawing.SizeF(37.99997F, 12.99998F);
            this.txtCredits.StylePriority.UseFont = false;
            this.txtCredits.StylePriority.UsePadding = false;
            this.txtCredits.StylePriority.UseTextAlignment = false;
            this.txtCredits.Text = "xrLabel2";
            this.txtCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtCredits.TextFormatString = "{0:0.00}";
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.CoreCreditsEarned,
            this.CoreReqGPAPanel});
            this.GroupFooter2.HeightF = 6.249999F;
            this.GroupFooter2.Name = "GroupFooter2";
            this.GroupFooter2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupFooter2_BeforePrint);
            // 
            // CoreCreditsEarned
            // 
            this.CoreCreditsEarned.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CoreRequirementAreas.CoreRequirementSummary.CreditsEarned]")});
            this.CoreCreditsEarned.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.CoreCreditsEarned.LocationFloat = new DevExpress.Utils.PointFloat(261.61F, 0F);
            this.CoreCreditsEarned.Name = "CoreCreditsEarned";
            this.CoreCreditsEarned.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.CoreCreditsEarned.SizeF = new System.Drawing.SizeF(129.39F, 2F);
            this.CoreCreditsEarned.StylePriority.UseFont = false;
            this.CoreCreditsEarned.StylePriority.UseTextAlignment = false;
            this.CoreCreditsEarned.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.CoreCreditsEarned.TextFormatString = "Earned Credits: {0:0.00}";
            // 
            // CoreReqGPAPanel
            // 
            this.CoreReqGPAPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.CoreCollegeAdmissionGPA,
            this.CoreWeightedGPA,
            this.CoreCollegeAdmissionWeightedGPA,
            this.CoreRegularGPA});
            this.CoreReqGPAPanel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.CoreReqGPAPanel.Name = "CoreReqGPAPanel";
            this.CoreReqGPAPanel.SizeF = new System.Drawing.SizeF(260.4098F, 6.249999F);
            // 
            // CoreCollegeAdmissionGPA
            // 
            this.CoreCollegeAdmissionGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CoreRequirementAreas.CoreRequirementSummary.CollegeAdmissionsGPA.RegularGPA]")});
            this.CoreCollegeAdmissionGPA.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.CoreCollegeAdmissionGPA.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2.000046F);
            this.CoreCollegeAdmissionGPA.Name = "CoreCollegeAdmissionGPA";
            this.CoreCollegeAdmissionGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.CoreCollegeAdmissionGPA.SizeF = new System.Drawing.SizeF(130F, 2F);
            this.CoreCollegeAdmissionGPA.StylePriority.UseFont = false;
            this.CoreCollegeAdmissionGPA.TextFormatString = "[Parameters.LabelForCollegeAdmissionGPA]: {0:0.00}";
            // 
            // CoreWeightedGPA
            // 
            this.CoreWeightedGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CoreRequirementAreas.CoreRequirementSummary.GPA.WeightedGPA]")});
            this.CoreWeightedGPA.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.CoreWeightedGPA.LocationFloat = new DevExpress.Utils.PointFloat(130F, 0F);
            this.CoreWeightedGPA.Name = "CoreWeightedGPA";
            this.CoreWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.CoreWeightedGPA.SizeF = new System.Drawing.SizeF(130F, 2F);
            this.CoreWeightedGPA.StylePriority.UseFont = false;
            this.CoreWeightedGPA.TextFormatString = "[Parameters.LabelForWeightedGPA]: {0:0.00}";
            // 
            // CoreCollegeAdmissionWeightedGPA
            // 
            this.CoreCollegeAdmissionWeightedGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CoreRequirementAreas.CoreRequirementSummary.CollegeAdmissionsGPA.WeightedGPA]")});
            this.CoreCollegeAdmissionWeightedGPA.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.CoreCollegeAdmissionWeightedGPA.LocationFloat = new DevExpress.Utils.PointFloat(130F, 2.000046F);
            this.CoreCollegeAdmissionWeightedGPA.Name = "CoreCollegeAdmissionWeightedGPA";
            this.CoreCollegeAdmissionWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.CoreCollegeAdmissionWeightedGPA.SizeF = new System.Drawing.SizeF(130F, 2F);
            this.CoreCollegeAdmissionWeightedGPA.StylePriority.UseFont = false;
            this.CoreCollegeAdmissionWeightedGPA.TextFormatString = "[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0:0.00}";
            // 
            // CoreRegularGPA
            // 
            this.CoreRegularGPA.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CoreRequirementAreas.CoreRequirementSummary.GPA.RegularGPA]")});
            this.CoreRegularGPA.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Bold);
            this.CoreRegularGPA.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.CoreRegularGPA.Name = "CoreRegularGPA";
            this.CoreRegularGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.CoreRegularGPA.SizeF = new System.Drawing.SizeF(130F, 2F);
            this.CoreRegularGPA.StylePriority.UseFont = false;
            this.CoreRegularGPA.TextFormatString = "[Parameters.LabelForGPA]:  {0:.00}";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement.TranscriptByCoreRequirement);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrAdmissionNotesAndTranscriptMessage,
            this.txtTranscriptMessage,
            this.txtCommunityServiceHours,
            this.xrPanel3,
            this.pnlSignature3,
            this.txtOverallSummaryLabel});
            this.GroupFooter1.HeightF = 123.0254F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupFooter1_BeforePrint);
            // 
            // xrAdmissionNotesAndTranscriptMessage
            // 
            this.xrAdmissionNotesAndTranscriptMessage.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtEnrollmentTranscriptNotes,
            this.txtTranscriptNotes});
            this.xrAdmissionNotesAndTranscriptMessage.LocationFloat = new DevExpress.Utils.PointFloat(0.4706117F, 0F);
            this.xrAdmissionNotesAndTranscriptMessage.Name = "xrAdmissionNotesAndTranscriptMessage";
            this.xrAdmissionNotesAndTranscriptMessage.SizeF = new System.Drawing.SizeF(393.5294F, 6F);
            // 
            // txtEnrollmentTranscriptNotes
            // 
            this.txtEnrollmentTranscriptNotes.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[EnrollmentTranscriptNotes]")});
            this.txtEnrollmentTranscriptNotes.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Italic);
            this.txtEnrollmentTranscriptNotes.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtEnrollmentTranscriptNotes.Multiline = true;
            this.txtEnrollmentTranscriptNotes.Name = "txtEnrollmentTranscriptNotes";
            this.txtEnrollmentTranscriptNotes.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtEnrollmentTranscriptNotes.SizeF = new System.Drawing.SizeF(393.5294F, 2.025463F);
            this.txtEnrollmentTranscriptNotes.StylePriority.UseFont = false;
            this.txtEnrollmentTranscriptNotes.Text = "txtEnrollmentTranscriptNotes";
            // 
            // txtTranscriptNotes
            // 
            this.txtTranscriptNotes.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TranscriptNotes]")});
            this.txtTranscriptNotes.Font = new System.Drawing.Font("Arial", 8.5F, System.Drawing.FontStyle.Italic);
            this.txtTranscriptNotes.LocationFloat = new DevExpress.Utils.PointFloat(0F, 3.999992F);
            this.txtTranscriptNotes.Name = "txtTranscriptNotes";
            this.txtTranscriptNotes.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 5, 100F);
            this.txtTranscriptNotes.SizeF = new System.Drawing.SizeF(393.5294F, 2.025463F);
            this.txtTranscriptNotes.StylePriority.UseFont = false;
            this.txtTranscriptNotes.StylePriority.UsePadding = false;
            this.txtTranscriptNotes.Text = "txtTranscriptNotes";
            // 
            // txtTranscriptMessage
            // 
            this.txtTranscriptMessage.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtTranscriptMessage.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TranscriptMessage]")});
            this.txtTranscriptMessage.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtTranscriptMessage.LocationFloat = new DevExpress.Utils.PointFloat(0F, 121F);
            this.txtTranscriptMessage.Multiline = true;
            this.txtTranscriptMessage.Name = "txtTranscriptMessage";
            this.txtTranscriptMessage.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtTranscriptMessage.SizeF = new System.Drawing.SizeF(394F, 2.025459F);
            this.txtTranscriptMessage.StylePriority.UseBorders = false;
            this.txtTranscriptMessage.StylePriority.UseFont = false;
            this.txtTranscriptMessage.TextFormatString = "{0}";
            // 
            // txtCommunityServiceHours
            // 
            this.txtCommunityServiceHours.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCommunityServiceHours.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallCommunityServiceHours]")});
            this.txtCommunityServiceHours.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtCommunityServiceHours.LocationFloat = new DevExpress.Utils.PointFloat(0F, 22.29173F);
            this.txtCommunityServiceHours.Multiline = true;
            this.txtCommunityServiceHours.Name = "txtCommunityServiceHours";
            this.txtCommunityServiceHours.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCommunityServiceHours.SizeF = new System.Drawing.SizeF(394F, 15.70831F);
            this.txtCommunityServiceHours.StylePriority.UseBorders = false;
            this.txtCommunityServiceHours.StylePriority.UseFont = false;
            this.txtCommunityServiceHours.TextFormatString = "Community Service Hours: {0}";
            // 
            // xrPanel3
            // 
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtGpaExplanation3,
            this.xrPanel10});
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 38.00003F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(394F, 47.99999F);
            // 
            // txtGpaExplanation3
            // 
            this.txtGpaExplanation3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtGpaExplanation3.CanShrink = true;
            this.txtGpaExplanation3.Font = new System.Drawing.Font("Arial", 6.75F);
            this.txtGpaExplanation3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46.00001F);
            this.txtGpaExplanation3.Multiline = true;
            this.txtGpaExplanation3.Name = "txtGpaExplanation3";
            this.txtGpaExplanation3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGpaExplanation3.SizeF = new System.Drawing.SizeF(394F, 2.025463F);
            this.txtGpaExplanation3.StylePriority.UseBorders = false;
            this.txtGpaExplanation3.StylePriority.UseFont = false;
            this.txtGpaExplanation3.StylePriority.UsePadding = false;
            this.txtGpaExplanation3.Text = "[Parameters.GPAExplanation]";
            // 
            // xrPanel10
            // 
            this.xrPanel10.BackColor = System.Drawing.Color.LightGray;
            this.xrPanel10.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel10.CanShrink = true;
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCumulativeCredits,
            this.txtCollegeAdmissionWeightedGPA,
            this.txtWeightedGPA,
            this.txtGPA,
            this.txtCollegeAdmissionGPA});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new System.Drawing.SizeF(394F, 43F);
            this.xrPanel10.StylePriority.UseBackColor = false;
            this.xrPanel10.StylePriority.UseBorders = false;
            // 
            // txtCumulativeCredits
            // 
            this.txtCumulativeCredits.BackColor = System.Drawing.Color.LightGray;
            this.txtCumulativeCredits.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtCumulativeCredits.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[OverallSummary.CreditsEarned]")});
            this.txtCumulativeCredits.LocationFloat = new DevExpress.Utils.PointFloat(5.000028F, 1.999942F);
            this.txtCumulativeCredits.Multiline = true;
            this.txtCumulativeCredits.Name = "txtCumulativeCredits";
            this.txtCumulativeCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.txtCumulativeCredits.SizeF = new System.Drawing.SizeF(386.0001F, 13F);
            this.txtCumulativeCredits.StylePriority.UseBackColor = false;
            this.txtCumulativeCredits.StylePriority.UseBorders = false;
            this.txtCumulativeCredits.StylePriority.UsePadding = false;
            this.txtCumulativeCredits.TextFormatString = "Cumulative Earned Credits: {0:#.00}";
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
            this.txtWeightedGPA.LocationFloat = new DevExpress.Utils.PointFloat(198F, 15F);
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
            this.txtCollegeAdmissionGPA.LocationFloat = new DevExpress.Utils.PointFloat(5F, 28F);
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
            // pnlSignature3
            // 
            this.pnlSignature3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel9,
            this.txtSignatureDate3});
            this.pnlSignature3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 86F);
            this.pnlSignature3.Name = "pnlSignature3";
            this.pnlSignature3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.pnlSignature3.SizeF = new System.Drawing.SizeF(394.0001F, 34.99998F);
            this.pnlSignature3.StylePriority.UsePadding = false;
            // 
            // xrPanel9
            // 
            this.xrPanel9.BackColor = System.Drawing.Color.Transparent;
            this.xrPanel9.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel9.CanShrink = true;
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel20,
            this.xrLabel21});
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(2.649095E-05F, 13.01801F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new System.Drawing.SizeF(394F, 17.76451F);
            this.xrPanel9.StylePriority.UseBackColor = false;
            this.xrPanel9.StylePriority.UseBorders = false;
            // 
            // xrLabel20
            // 
            this.xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel20.Font = new System.Drawing.Font("Arial", 8.5F);
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(300.8822F, 1.927128F);
            this.xrLabel20.Multiline = true;
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(93.11786F, 12.58331F);
            this.xrLabel20.StylePriority.UseBorders = false;
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "Date";
            this.xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel21.Font = new System.Drawing.Font("Arial", 8.5F);
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.927193F);
            this.xrLabel21.Multiline = true;
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(130F, 14.68625F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.Text = "Registrar\'s Signature";
            // 
            // txtSignatureDate3
            // 
            this.txtSignatureDate3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtSignatureDate3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TodaysDateShort]")});
            this.txtSignatureDate3.Font = new System.Drawing.Font("Arial", 8.5F);
            this.txtSignatureDate3.LocationFloat = new DevExpress.Utils.PointFloat(2.649095E-05F, 0.4346635F);
            this.txtSignatureDate3.Multiline = true;
            this.txtSignatureDate3.Name = "txtSignatureDate3";
            this.txtSignatureDate3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSignatureDate3.SizeF = new System.Drawing.SizeF(394F, 12.58331F);
            this.txtSignatureDate3.StylePriority.UseBorders = false;
            this.txtSignatureDate3.StylePriority.UseFont = false;
            this.txtSignatureDate3.StylePriority.UseTextAlignment = false;
            this.txtSignatureDate3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // txtOverallSummaryLabel
            // 
            this.txtOverallSummaryLabel.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.txtOverallSummaryLabel.Font = new System.Drawing.Font("Arial", 7.25F);
            this.txtOverallSummaryLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 6.583407F);
            this.txtOverallSummaryLabel.Multiline = true;
            this.txtOverallSummaryLabel.Name = "txtOverallSummaryLabel";
            this.txtOverallSummaryLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 5, 5, 100F);
            this.txtOverallSummaryLabel.SizeF = new System.Drawing.SizeF(394F, 15.70831F);
            this.txtOverallSummaryLabel.StylePriority.UseBorders = false;
            this.txtOverallSummaryLabel.StylePriority.UseFont = false;
            this.txtOverallSummaryLabel.StylePriority.UsePadding = false;
            this.txtOverallSummaryLabel.Text = "Overall Summary";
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
            this.duplexLabel.LocationFloat = new DevExpress.Utils.PointFloat(0.5133311F, 0F);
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
            // TranscriptByCoreRequirementWithTransferCreditReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport,
            this.PageHeader});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new System.Drawing.Printing.Margins(25, 25, 25, 25);
            this.Version = "17.2";
            this.AfterPrint += TranscriptByCoreRequirementWithTransferCreditReport_AfterPrint;
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
