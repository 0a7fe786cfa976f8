namespace Galsanex.Platform.Application.Reporting.DonationReports.DonationPayment
{
    partial class DonationTaxReceiptByDonorProfileMailingLabelsReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtDonorProfileGivingNameForMailingLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.txtDonorProfileFullAddressForMailingLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel1});
            this.Detail.HeightF = 100F;
            this.Detail.MultiColumn.ColumnSpacing = 13F;
            this.Detail.MultiColumn.ColumnWidth = 262F;
            this.Detail.MultiColumn.Layout = DevExpress.XtraPrinting.ColumnLayout.AcrossThenDown;
            this.Detail.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnWidth;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPanel1
            // 
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtDonorProfileGivingNameForMailingLabel,
            this.txtDonorProfileFullAddressForMailingLabel});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(262F, 100F);
            // 
            // txtDonorProfileGivingNameForMailingLabel
            // 
            this.txtDonorProfileGivingNameForMailingLabel.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DonorProfileGivingName")});
            this.txtDonorProfileGivingNameForMailingLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.txtDonorProfileGivingNameForMailingLabel.LocationFloat = new DevExpress.Utils.PointFloat(11F, 0F);
            this.txtDonorProfileGivingNameForMailingLabel.Name = "txtDonorProfileGivingNameForMailingLabel";
            this.txtDonorProfileGivingNameForMailingLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 5, 0, 100F);
            this.txtDonorProfileGivingNameForMailingLabel.SizeF = new System.Drawing.SizeF(247.33F, 28F);
            this.txtDonorProfileGivingNameForMailingLabel.StylePriority.UseFont = false;
            this.txtDonorProfileGivingNameForMailingLabel.StylePriority.UsePadding = false;
            // 
            // txtDonorProfileFullAddressForMailingLabel
            // 
            this.txtDonorProfileFullAddressForMailingLabel.CanGrow = false;
            this.txtDonorProfileFullAddressForMailingLabel.CanShrink = true;
            this.txtDonorProfileFullAddressForMailingLabel.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "FormatedAddress")});
            this.txtDonorProfileFullAddressForMailingLabel.Font = new System.Drawing.Font("Arial", 9F);
            this.txtDonorProfileFullAddressForMailingLabel.LocationFloat = new DevExpress.Utils.PointFloat(11F, 28F);
            this.txtDonorProfileFullAddressForMailingLabel.Multiline = true;
            this.txtDonorProfileFullAddressForMailingLabel.Name = "txtDonorProfileFullAddressForMailingLabel";
            this.txtDonorProfileFullAddressForMailingLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            this.txtDonorProfileFullAddressForMailingLabel.SizeF = new System.Drawing.SizeF(247.33F, 72F);
            this.txtDonorProfileFullAddressForMailingLabel.StylePriority.UseFont = false;
            this.txtDonorProfileFullAddressForMailingLabel.StylePriority.UsePadding = false;
            this.txtDonorProfileFullAddressForMailingLabel.Text = "txtDonorProfileFullAddressForMailingLabel";
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 50F;
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(JalmeVo.APIs.Reports.Development.DonationPayment.TaxReceiptByDonorProfile.DonationTaxReceiptByDonorProfileReport);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // DonationTaxReceiptByDonorProfileMailingLabelsReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new System.Drawing.Printing.Margins(19, 0, 50, 0);
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRLabel txtDonorProfileFullAddressForMailingLabel;
        private DevExpress.XtraReports.UI.XRLabel txtDonorProfileGivingNameForMailingLabel;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
    }
}
