/*
 * Builds the printed form of one invoice in code. It has a detail band with the title, company,
 * invoice number and billing blocks, a detail report over LineItems with one line per item, and a
 * footer with the totals. The hidden InvoiceID parameter is filled from the first bulk action
 * candidate that has one, and the report is secured with the VIEW right on Invoice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Invoices;

namespace Galsanex.Platform.Application.Reporting
{
    /// <summary>
    /// The selected invoice (or credit memo) as printed: school and billing details, its line
    /// items and the totals paid and still due.
    /// </summary>
    public class SingleInvoiceReport : DevExpressReportWrapper
    {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel lblInvoiceTitle;
        private XRLabel lblCompany;
        private XRLabel lblBilling;
        private XRLabel lblInvoice;
        /// <summary>
        /// Prints DetailLineItem once for each entry of the datasource's LineItems member.
        /// </summary>
        private DetailReportBand DetailLineItems;
        private DetailBand DetailLineItem;
        private XRLabel lblLineItem;
        private ReportFooterBand ReportFooter;
        private XRLabel lblTotals;

        public override IReportDatasource ReportDatasource
        {
            get { return new SingleInvoiceQuery(); }
        }

        public override ViewSecurity SecureWith
        {
            get { return new ViewSecurity(typeof(Invoice), "VIEW"); }
        }

        /// <summary>
        /// The invoice is the first selected row carrying an InvoiceID.
        /// </summary>
        public override ParameterDictionary ParameterValueOverride
        {
            get
            {
                var d = new ParameterDictionary();
                // A null BulkActionCandidates counts as empty, and candidates without an InvoiceID
                // give null and are skipped; for candidates [none, A, B], A is used.
                var id = (BulkActionCandidates ?? new List<ParameterDictionary>()).Select(c => c.GetValueOr<Guid?>("InvoiceID", null)).FirstOrDefault(x => x.HasValue);
                // When there is no ID, an empty dictionary is returned and nothing is overridden.
                if (id.HasValue)
                    d.Add("InvoiceID", id.Value);
                return d;
            }
        }

        public SingleInvoiceReport()
        {
            // The bands must exist before the parameter is added, which is why InitializeComponent
            // runs first.
            InitializeComponent();
            Parameters.AddRange(new Parameter[]
            {
                new Parameter { Name = "InvoiceID", Type = typeof(Guid), Visible = false }
            });
        }

        /// <summary>
        /// Multiline is set so that the \r\n in the bracketed field texts prints as separate lines.
        /// </summary>
        private XRLabel NewLabel(string name, string text, float x, float y, float width, float height)
        {
            return new XRLabel
            {
                Name = name,
                Text = text,
                LocationFloat = new DevExpress.Utils.PointFloat(x, y),
                SizeF = new System.Drawing.SizeF(width, height),
                Multiline = true
            };
        }

        /// <summary>
        /// The left blocks are 375 wide at x 0 and the right ones start at x 500. The detail band's
        /// 210 height covers the billing label, which ends at 200. The 50 margins match the margin
        /// bands' heights.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.DetailLineItems = new DetailReportBand();
            this.DetailLineItem = new DetailBand();
            this.ReportFooter = new ReportFooterBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.lblInvoiceTitle = NewLabel("lblInvoiceTitle", "[InvoiceTitle]", 500F, 0F, 250F, 30F);
            this.lblInvoiceTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblCompany = NewLabel("lblCompany", "[CompanyName]\r\n[CompanyAddress]\r\n[CompanyPhone]\r\n[CompanyEmailAddress]", 0F, 0F, 375F, 90F);
            this.lblInvoice = NewLabel("lblInvoice", "Invoice #[InvoiceNumber]\r\n[InvoiceDate]", 500F, 35F, 250F, 40F);
            this.lblBilling = NewLabel("lblBilling", "Bill To:\r\n[BillingName]\r\n[BillingAddress]\r\n[BillingPhone]\r\n[BillingEmail]", 0F, 100F, 375F, 100F);
            this.Detail.Controls.AddRange(new XRControl[] { this.lblInvoiceTitle, this.lblCompany, this.lblInvoice, this.lblBilling });
            this.Detail.HeightF = 210F;
            this.Detail.Name = "Detail";
            this.lblLineItem = NewLabel("lblLineItem", "[Description]    [Quantity] x [Rate]    [TotalAmount]", 0F, 0F, 750F, 20F);
            this.DetailLineItem.Controls.AddRange(new XRControl[] { this.lblLineItem });
            this.DetailLineItem.HeightF = 20F;
            this.DetailLineItem.Name = "DetailLineItem";
            this.DetailLineItems.Bands.AddRange(new Band[] { this.DetailLineItem });
            this.DetailLineItems.DataMember = "LineItems";
            this.DetailLineItems.Level = 0;
            this.DetailLineItems.Name = "DetailLineItems";
            this.lblTotals = NewLabel("lblTotals", "Total: [Amount]\r\nPaid: [TotalPaid]\r\nStill Due: [StillDue]\r\n[Terms]\r\n[DisplayNote]", 375F, 0F, 375F, 100F);
            this.ReportFooter.Controls.AddRange(new XRControl[] { this.lblTotals });
            this.ReportFooter.HeightF = 100F;
            this.ReportFooter.Name = "ReportFooter";
            this.TopMargin.HeightF = 50F;
            this.TopMargin.Name = "TopMargin";
            this.BottomMargin.HeightF = 50F;
            this.BottomMargin.Name = "BottomMargin";
            this.Bands.AddRange(new Band[] { this.Detail, this.TopMargin, this.BottomMargin, this.DetailLineItems, this.ReportFooter });
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
            this.Version = "17.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
