using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Drawing;

namespace Galsanex.Platform.Application.Reporting.ReportNew.StudentIdentification {

    public partial class StudentIdentificationCardReport {

        private System.ComponentModel.IContainer components = null;

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRPictureBox xrPictureBox1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel1;
        private XRPanel pnlGovtID;
        private XRLabel xrLabel2;
        private XRLabel xrLabel5;
        private XRPictureBox picSchoolLogo;
        private XRControlStyle xrControlStyle1;
        private XRPanel pnlISO7810;
        private XRLabel txtMisc;
        private XRPanel pnlStudentID;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRPanel pnlDOB;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLine xrLine7;
        private XRLine xrLine8;
        private XRLine xrLine5;
        private XRLine xrLine6;
        private XRLine xrLine3;
        private XRLine xrLine4;
        private XRLine xrLine2;
        private XRLine xrLine1;
        private XRLine xrLine12;
        private XRLine xrLine11;
        private XRLine xrLine10;
        private XRLine xrLine9;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DetailBand();
            this.pnlISO7810 = new XRPanel();
            this.xrLine12 = new XRLine();
            this.xrLine11 = new XRLine();
            this.xrLine10 = new XRLine();
            this.xrLine9 = new XRLine();
            this.xrLine7 = new XRLine();
            this.xrLine8 = new XRLine();
            this.xrLine5 = new XRLine();
            this.xrLine6 = new XRLine();
            this.xrLine3 = new XRLine();
            this.xrLine4 = new XRLine();
            this.xrLine2 = new XRLine();
            this.xrLine1 = new XRLine();
            this.pnlStudentID = new XRPanel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.pnlDOB = new XRPanel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.txtMisc = new XRLabel();
            this.picSchoolLogo = new XRPictureBox();
            this.pnlGovtID = new XRPanel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrPictureBox1 = new XRPictureBox();
            this.xrLabel4 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.xrControlStyle1 = new XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.BackColor = Color.DarkGray;
            this.Detail.Borders = BorderSide.None;
            this.Detail.Controls.AddRange(new XRControl[] {
                this.pnlISO7810});
            this.Detail.HeightF = 218F;
            this.Detail.MultiColumn.ColumnCount = 2;
            this.Detail.MultiColumn.ColumnSpacing = 63F;
            this.Detail.MultiColumn.Mode = MultiColumnMode.UseColumnCount;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.StylePriority.UseBackColor = false;
            this.Detail.StylePriority.UseBorders = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            // 
            // pnlISO7810
            // 
            this.pnlISO7810.BackColor = Color.Transparent;
            this.pnlISO7810.Controls.AddRange(new XRControl[] {
                this.xrLine12,
                this.xrLine11,
                this.xrLine10,
                this.xrLine9,
                this.xrLine7,
                this.xrLine8,
                this.xrLine5,
                this.xrLine6,
                this.xrLine3,
                this.xrLine4,
                this.xrLine2,
                this.xrLine1,
                this.pnlStudentID,
                this.pnlDOB,
                this.txtMisc,
                this.picSchoolLogo,
                this.pnlGovtID,
                this.xrPictureBox1,
                this.xrLabel4,
                this.xrLabel1});
            this.pnlISO7810.LocationFloat = new PointFloat(0F, 0F);
            this.pnlISO7810.Name = "pnlISO7810";
            this.pnlISO7810.SizeF = new SizeF(367.5F, 218F);
            this.pnlISO7810.StylePriority.UseBackColor = false;
            // 
            // xrLine12
            // 
            this.xrLine12.BorderColor = Color.Gray;
            this.xrLine12.LocationFloat = new PointFloat(9F, 3F);
            this.xrLine12.Name = "xrLine12";
            this.xrLine12.SizeF = new SizeF(6F, 2.03F);
            this.xrLine12.StylePriority.UseBorderColor = false;
            this.xrLine12.StylePriority.UseForeColor = false;
            this.xrLine12.Visible = false;
            // 
            // xrLine11
            // 
            this.xrLine11.BorderColor = Color.Gray;
            this.xrLine11.LocationFloat = new PointFloat(9F, 213.52F);
            this.xrLine11.Name = "xrLine11";
            this.xrLine11.SizeF = new SizeF(6F, 2.03F);
            this.xrLine11.StylePriority.UseBorderColor = false;
            this.xrLine11.StylePriority.UseForeColor = false;
            this.xrLine11.Visible = false;
            // 
            // xrLine10
            // 
            this.xrLine10.BorderColor = Color.Gray;
            this.xrLine10.LocationFloat = new PointFloat(352F, 213.52F);
            this.xrLine10.Name = "xrLine10";
            this.xrLine10.SizeF = new SizeF(6F, 2.03F);
            this.xrLine10.StylePriority.UseBorderColor = false;
            this.xrLine10.StylePriority.UseForeColor = false;
            this.xrLine10.Visible = false;
            // 
            // xrLine9
            // 
            this.xrLine9.BorderColor = Color.Gray;
            this.xrLine9.LocationFloat = new PointFloat(352F, 3F);
            this.xrLine9.Name = "xrLine9";
            this.xrLine9.SizeF = new SizeF(6F, 2.03F);
            this.xrLine9.StylePriority.UseBorderColor = false;
            this.xrLine9.StylePriority.UseForeColor = false;
            this.xrLine9.Visible = false;
            // 
            // xrLine7
            // 
            this.xrLine7.BorderColor = Color.Gray;
            this.xrLine7.LocationFloat = new PointFloat(344F, 213.52F);
            this.xrLine7.Name = "xrLine7";
            this.xrLine7.SizeF = new SizeF(6F, 2.03F);
            this.xrLine7.StylePriority.UseBorderColor = false;
            this.xrLine7.StylePriority.UseForeColor = false;
            this.xrLine7.Visible = false;
            // 
            // xrLine8
            // 
            this.xrLine8.BorderColor = Color.Gray;
            this.xrLine8.LineDirection = LineDirection.Vertical;
            this.xrLine8.LocationFloat = new PointFloat(350F, 207.55F);
            this.xrLine8.Name = "xrLine8";
            this.xrLine8.SizeF = new SizeF(2F, 10F);
            this.xrLine8.StylePriority.UseBorderColor = false;
            this.xrLine8.StylePriority.UseForeColor = false;
            this.xrLine8.Visible = false;
            // 
            // xrLine5
            // 
            this.xrLine5.BorderColor = Color.Gray;
            this.xrLine5.LocationFloat = new PointFloat(344F, 3F);
            this.xrLine5.Name = "xrLine5";
            this.xrLine5.SizeF = new SizeF(6F, 2.03F);
            this.xrLine5.StylePriority.UseBorderColor = false;
            this.xrLine5.StylePriority.UseForeColor = false;
            this.xrLine5.Visible = false;
            // 
            // xrLine6
            // 
            this.xrLine6.BorderColor = Color.Gray;
            this.xrLine6.LineDirection = LineDirection.Vertical;
            this.xrLine6.LocationFloat = new PointFloat(350F, 1F);
            this.xrLine6.Name = "xrLine6";
            this.xrLine6.SizeF = new SizeF(2F, 10F);
            this.xrLine6.StylePriority.UseBorderColor = false;
            this.xrLine6.StylePriority.UseForeColor = false;
            this.xrLine6.Visible = false;
            // 
            // xrLine3
            // 
            this.xrLine3.BorderColor = Color.Gray;
            this.xrLine3.LocationFloat = new PointFloat(17F, 213.52F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new SizeF(6F, 2.03F);
            this.xrLine3.StylePriority.UseBorderColor = false;
            this.xrLine3.StylePriority.UseForeColor = false;
            this.xrLine3.Visible = false;
            // 
            // xrLine4
            // 
            this.xrLine4.BorderColor = Color.Gray;
            this.xrLine4.LineDirection = LineDirection.Vertical;
            this.xrLine4.LocationFloat = new PointFloat(15F, 207.55F);
            this.xrLine4.Name = "xrLine4";
            this.xrLine4.SizeF = new SizeF(2F, 10F);
            this.xrLine4.StylePriority.UseBorderColor = false;
            this.xrLine4.StylePriority.UseForeColor = false;
            this.xrLine4.Visible = false;
            // 
            // xrLine2
            // 
            this.xrLine2.BorderColor = Color.Gray;
            this.xrLine2.LineDirection = LineDirection.Vertical;
            this.xrLine2.LocationFloat = new PointFloat(15F, 1F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new SizeF(2F, 10F);
            this.xrLine2.StylePriority.UseBorderColor = false;
            this.xrLine2.StylePriority.UseForeColor = false;
            this.xrLine2.Visible = false;
            // 
            // xrLine1
            // 
            this.xrLine1.BorderColor = Color.Gray;
            this.xrLine1.LocationFloat = new PointFloat(17F, 3F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new SizeF(6F, 2.03F);
            this.xrLine1.StylePriority.UseBorderColor = false;
            this.xrLine1.StylePriority.UseForeColor = false;
            this.xrLine1.Visible = false;
            // 
            // pnlStudentID
            // 
            this.pnlStudentID.Controls.AddRange(new XRControl[] {
                this.xrLabel6,
                this.xrLabel3});
            this.pnlStudentID.LocationFloat = new PointFloat(25F, 99F);
            this.pnlStudentID.Name = "pnlStudentID";
            this.pnlStudentID.SizeF = new SizeF(201.25F, 20F);
            // 
            // xrLabel6
            // 
            this.xrLabel6.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding("BeforePrint", "Text", "[StudentIdentification]")});
            this.xrLabel6.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel6.LocationFloat = new PointFloat(69.99995F, 3.178914E-05F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new SizeF(131.25F, 20.00001F);
            this.xrLabel6.StylePriority.UseFont = false;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel3.LocationFloat = new PointFloat(0F, 9.536743E-05F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new SizeF(70F, 20F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.Text = "Student ID:";
            // 
            // pnlDOB
            // 
            this.pnlDOB.Controls.AddRange(new XRControl[] {
                this.xrLabel11,
                this.xrLabel12});
            this.pnlDOB.LocationFloat = new PointFloat(25.00011F, 78.99993F);
            this.pnlDOB.Name = "pnlDOB";
            this.pnlDOB.SizeF = new SizeF(201.2499F, 19.99997F);
            // 
            // xrLabel11
            // 
            this.xrLabel11.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding("BeforePrint", "Text", "[DateOfBirth]")});
            this.xrLabel11.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel11.LocationFloat = new PointFloat(69.99995F, 3.178914E-05F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new SizeF(131.25F, 20.00001F);
            this.xrLabel11.StylePriority.UseFont = false;
            // 
            // xrLabel12
            // 
            this.xrLabel12.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel12.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new SizeF(70F, 20F);
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.Text = "DOB:";
            // 
            // txtMisc
            // 
            this.txtMisc.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding("BeforePrint", "Text", "[Parameters.MiscTextToDisplayAtBottomOfID]")});
            this.txtMisc.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtMisc.LocationFloat = new PointFloat(25F, 156.98F);
            this.txtMisc.Name = "txtMisc";
            this.txtMisc.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.txtMisc.SizeF = new SizeF(140.625F, 48.54164F);
            this.txtMisc.StylePriority.UseFont = false;
            this.txtMisc.StylePriority.UseTextAlignment = false;
            this.txtMisc.TextAlignment = TextAlignment.BottomLeft;
            // 
            // picSchoolLogo
            // 
            this.picSchoolLogo.ImageAlignment = ImageAlignment.BottomRight;
            this.picSchoolLogo.LocationFloat = new PointFloat(178.7498F, 156.9799F);
            this.picSchoolLogo.Name = "picSchoolLogo";
            this.picSchoolLogo.SizeF = new SizeF(163.5834F, 48.5417F);
            this.picSchoolLogo.Sizing = ImageSizeMode.Squeeze;
            // 
            // pnlGovtID
            // 
            this.pnlGovtID.Controls.AddRange(new XRControl[] {
                this.xrLabel2,
                this.xrLabel5});
            this.pnlGovtID.LocationFloat = new PointFloat(25.00011F, 119F);
            this.pnlGovtID.Name = "pnlGovtID";
            this.pnlGovtID.SizeF = new SizeF(201.25F, 20F);
            // 
            // xrLabel2
            // 
            this.xrLabel2.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding("BeforePrint", "Text", "[GovernmentIdentification]")});
            this.xrLabel2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel2.LocationFloat = new PointFloat(69.99995F, 3.178914E-05F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new SizeF(131.25F, 20F);
            this.xrLabel2.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel5.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new SizeF(70F, 20F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.Text = "Gov. ID:";
            // 
            // xrPictureBox1
            // 
            this.xrPictureBox1.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding("BeforePrint", "Image", "[Picture]")});
            this.xrPictureBox1.ImageAlignment = ImageAlignment.TopRight;
            this.xrPictureBox1.LocationFloat = new PointFloat(244F, 13F);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.SizeF = new SizeF(98.33324F, 125.9999F);
            this.xrPictureBox1.Sizing = ImageSizeMode.Squeeze;
            // 
            // xrLabel4
            // 
            this.xrLabel4.CanGrow = false;
            this.xrLabel4.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding("BeforePrint", "Text", "[Program]")});
            this.xrLabel4.Font = new Font("Arial", 10.25F, FontStyle.Bold);
            this.xrLabel4.LocationFloat = new PointFloat(25.00011F, 56.99993F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new SizeF(201.25F, 22F);
            this.xrLabel4.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            this.xrLabel1.CanGrow = false;
            this.xrLabel1.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding("BeforePrint", "Text", "[Name]")});
            this.xrLabel1.Font = new Font("Arial", 12.25F, FontStyle.Bold);
            this.xrLabel1.LocationFloat = new PointFloat(25F, 13F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new SizeF(201.25F, 43.99994F);
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 5F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 5.197943F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.StudentIdentification.StudentIDCard);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            // 
            // StudentIdentificationCardReport
            // 
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
                this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new System.Drawing.Printing.Margins(26, 26, 5, 5);
            this.ScriptsSource = "\r\nprivate void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {\r\n}\r\n";
            this.StyleSheet.AddRange(new XRControlStyle[] {
                this.xrControlStyle1});
            this.Version = "17.2";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
