/*
 * Prints one detail band per ComparisonMatrixItem row: a bold title bound to DisplayTitle, a
 * shrinkable multiline description bound to PublicDescription, and a nested subreport below them.
 * Before that nested subreport prints, a new MatrixSubreport is built for the current row. It gets
 * this report's two font-size parameters and is bound to the row's Items.
 */
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester.Subreports
{
    /// <summary>
    /// Prints each comparison matrix (a ComparisonMatrixItem row): its title and description, then
    /// its matrices through a MatrixSubreport given the same two font sizes.
    /// </summary>
    public class ComparisonMatrixSubreport : XtraReport
    {
        private DetailBand Detail;
        private XRLabel lblTitle;
        private XRLabel lblDescription;
        private XRSubreport subreportItems;

        public ComparisonMatrixSubreport()
        {
            InitializeComponent();
            // Both font sizes are strings defaulting to "10". The BeforePrint handler indexes them
            // by name on the MatrixSubreport too, so the names must exist there.
            this.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter() { Name = "MatrixTitleFontSize", Type = typeof(string), Value = "10" });
            this.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter() { Name = "MatrixAbbreviationTitleFontSize", Type = typeof(string), Value = "10" });
        }

        /// <summary>
        /// A comparison without matrices prints its title and description only.
        /// </summary>
        private void subreportItems_BeforePrint(object sender, PrintEventArgs e)
        {
            var item = GetCurrentRow() as ComparisonMatrixItem;
            if (item == null || item.Items == null || item.Items.Count == 0)
            {
                // Cancelling skips the nested subreport for this record only. The next record runs
                // the handler again.
                e.Cancel = true;
                return;
            }
            // A fresh instance per record, so each record's matrices get their own DataSource and
            // parameter values.
            var subreport = new MatrixSubreport();
            subreport.Parameters["MatrixAbbreviationTitleFontSize"].Value = Parameters["MatrixAbbreviationTitleFontSize"].Value;
            subreport.Parameters["MatrixTitleFontSize"].Value = Parameters["MatrixTitleFontSize"].Value;
            subreport.DataSource = item.Items;
            ((XRSubreport)sender).ReportSource = subreport;
        }

        private void InitializeComponent()
        {
            this.Detail = new DetailBand();
            this.lblTitle = new XRLabel();
            this.lblDescription = new XRLabel();
            this.subreportItems = new XRSubreport();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.lblTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.SizeF = new System.Drawing.SizeF(750F, 20F);
            this.lblTitle.Text = "[DisplayTitle]";
            this.lblDescription.CanShrink = true;
            this.lblDescription.LocationFloat = new DevExpress.Utils.PointFloat(0F, 20F);
            this.lblDescription.Multiline = true;
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.SizeF = new System.Drawing.SizeF(750F, 20F);
            this.lblDescription.Text = "[PublicDescription]";
            this.subreportItems.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
            this.subreportItems.Name = "subreportItems";
            this.subreportItems.SizeF = new System.Drawing.SizeF(750F, 20F);
            this.subreportItems.BeforePrint += new PrintEventHandler(this.subreportItems_BeforePrint);
            this.Detail.Controls.AddRange(new XRControl[] { this.lblTitle, this.lblDescription, this.subreportItems });
            this.Detail.HeightF = 60F;
            this.Detail.Name = "Detail";
            this.Bands.AddRange(new Band[] { this.Detail });
            this.Margins = new Margins(0, 0, 0, 0);
            this.Version = "17.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
