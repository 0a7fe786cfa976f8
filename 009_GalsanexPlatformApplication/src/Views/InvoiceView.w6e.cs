using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public partial class InvoiceView
    {
        /// <summary>
        /// The record the download works on, as "InvoiceID|StudentProfileID".
        /// </summary>
        public string ExtendedValue { get; set; }

        /// <summary>
        /// The invoice printed (SingleInvoiceReport) as a PDF, kept with what names its file.
        /// </summary>
        public class PdfGenerationData
        {
            public Guid InvoiceID { get; set; }
            public Guid StudentProfileID { get; set; }
            public string PublicDisplayTitle { get; set; }
            public byte[] Content { get; set; }

            public byte[] GetPdfContent() { return Content; }

            public ParameterDictionary GenerateArgsForPdfGeneration()
            {
                return new ParameterDictionary("PublicDisplayTitle", PublicDisplayTitle);
            }
        }

        public class InvoicePdfResult
        {
            public bool Success { get; set; }
            public PdfGenerationData PdfData { get; set; }
            public ValidationResultCollection ResultCollection { get; set; }
        }

        private static InvoicePdfResult CreateInvoicePdf(Guid studentProfileID, Guid invoiceID)
        {
            var invoice = Invoice.App.Get(invoiceID);
            if (invoice == null)
                return new InvoicePdfResult { ResultCollection = new ValidationResultCollection("", "Unable to locate the invoice.") };

            byte[] bytes = Reporting.DevExpressReportHelper.RunReportAndReturnPDF(typeof(Reporting.SingleInvoiceReport).GetFullName(), new ParameterDictionary("InvoiceID", invoiceID));
            if (bytes == null)
                return new InvoicePdfResult { ResultCollection = new ValidationResultCollection("", "Unable to create the invoice PDF.") };

            return new InvoicePdfResult
            {
                Success = true,
                ResultCollection = ValidationResultCollection.Success,
                PdfData = new PdfGenerationData { InvoiceID = invoiceID, StudentProfileID = studentProfileID, PublicDisplayTitle = "Invoice " + invoice.InvoiceNumber, Content = bytes }
            };
        }
    }
}
