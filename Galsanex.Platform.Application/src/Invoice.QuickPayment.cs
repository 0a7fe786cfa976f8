using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class Invoice
	{
		public partial class App
		{
			/// <summary>
			/// The owner's invoices not yet paid in full, as quick payment rows, oldest due first.
			/// AmountDueByDueDate is what falls due by DueBy: the scheduled payments due by then
			/// (or the whole invoice when it has no schedule and is due by then) less what is paid.
			/// </summary>
			public static PagedResult<QuickPayment> GetOutstandingInvoicesFor(Guid OwnerID, DateTime DueBy, QueryModifier modifier = null)
			{
				var rows = new List<QuickPayment>();
				using (var ctx = new Invoice().GetDataContext() as PlatformDataContext)
				{
					var invoices = ctx.tw_Invoices.Where(x => x.OwnerID == OwnerID).ToList();
					foreach (var i in invoices)
					{
						var paid = ctx.tw_PaymentAppliedToInvoices.Where(x => x.InvoiceID == i.InvoiceID).Sum(x => (decimal?)x.Amount) ?? 0;
						if (i.Amount - paid <= 0) continue;
						var schedules = ctx.tw_PaymentSchedules.Where(x => x.InvoiceID == i.InvoiceID).ToList();
						DateTime due;
						decimal dueByDate = schedules.Count > 0
							? schedules.Where(x => DateTime.TryParse(x.PaymentDueDate, out due) && due <= DueBy).Sum(x => x.AmountDue)
							: (!DateTime.TryParse(i.DueDate, out due) || due <= DueBy ? i.Amount : 0);
						DateTime invoiceDate, dueDate;
						DateTime.TryParse(i.InvoiceDate, out invoiceDate);
						DateTime.TryParse(i.DueDate, out dueDate);
						rows.Add(new QuickPayment
						{
							OwnerID = i.OwnerID,
							OwnerSystemClassID = i.OwnerSystemClassID,
							OwnerIDAndSystemClassID = i.OwnerID + "||" + i.OwnerSystemClassID,
							InvoiceID = i.InvoiceID,
							InvoiceNumber = i.InvoiceNumber,
							InvoiceDate = invoiceDate,
							DueDate = dueDate,
							InvoiceAmount = i.Amount,
							InvoiceAmountPaid = paid,
							AmountDueByDueDate = Math.Max(0, dueByDate - paid),
						});
					}
				}
				return rows.OrderBy(x => x.DueDate).AsQueryable().Apply(null, modifier);
			}
		}
	}
}
