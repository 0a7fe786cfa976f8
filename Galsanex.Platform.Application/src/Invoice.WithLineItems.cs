/*
 * Loads a single invoice with its line items, building an Invoice.Full whose LineItems list comes
 * from a second query matched on the invoice's ID.
 */
using System;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using static Galsanex.Platform.Application.Data.tw_Invoice;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
	public partial class Invoice {

		public partial class App {

			private static object _invoice_number_lock = new object();

			public static Invoice.Full GetWithLineItems(Guid InvoiceID) {
				using (var ctx = Invoice.NewDataContext) {
					// FirstOrDefault runs the query while the context is still open, and it
					// returns null when no invoice has the given ID.
					return ctx.tw_Invoices
						.Where(i => i.InvoiceID == InvoiceID)
						.Select(i => new Invoice.Full(i) {
							LineItems = ctx.tw_InvoiceLineItems
								.Where(li => li.InvoiceID == i.InvoiceID)
								.Select(li => new InvoiceLineItem(li))
								.ToList()
						})
						.FirstOrDefault();
				}
			}

			public ValidationResultCollection ProtectedDelete(Guid InvoiceID) {
				return null;
			}
		}

		public class SystemFilters {
		}
	}
}
