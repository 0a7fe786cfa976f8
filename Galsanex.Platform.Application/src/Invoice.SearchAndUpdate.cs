/*
 * Reads an invoice's payment standing, searches invoices together with their payment schedules,
 * renders an HTML payment summary, and validates and saves invoices and their line items. Searches
 * start from BuildSearch or search_query on a fresh data context, and the paged ones finish in
 * ApplyWithDues. GetLatestInfo sets the due-date-ordered schedule against the total paid to find
 * overdue and next amounts. Invoice saves check Amount and SubTotal signs against the credit-memo
 * flag first, and line-item saves run inside read-committed scopes that complete only when every
 * step succeeded.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
	[JoinTrait(typeof(tw_Invoice), typeof(InvoicesTrait))]
	public partial class Invoice : GalsanexPlatformObject<Invoice, tw_Invoice>, IFilterable, ITitleExpression<tw_Invoice>
	{
		public partial class App : GalsanexCrudApplicationLogic<Invoice, tw_Invoice, Full, Guid, App>
		{
			/// <summary>
			/// The first payment (by payment date) applied to the invoice, or null.
			/// </summary>
			public static Payment GetInitialPaymentFor(Guid InvoiceID)
			{
				using (var ctx = NewDataContext)
				{
					// Casting to Guid? makes FirstOrDefault yield null instead of Guid.Empty when
					// nothing is applied, so the HasValue check can tell "no payment" from a real
					// ID.
					var paymentID = ctx.tw_PaymentAppliedToInvoices.Where(x => x.InvoiceID == InvoiceID)
						.OrderBy(x => x.tw_Payment.PaymentDate).Select(x => (Guid?)x.PaymentID).FirstOrDefault();
					return paymentID.HasValue ? Payment.App.Get(paymentID.Value) : null;
				}
			}

			/// <summary>
			/// The invoice's payments and schedule (each row with its Status, AmountAppliedTo and AmountRemaining) and where it stands today: paid in full, the
			/// amount overdue (scheduled before today and not yet covered by payments), and the
			/// next scheduled payment not yet covered.
			/// </summary>
			public static InvoiceLatestInformation GetLatestInfo(Guid InvoiceID)
			{
				var invoice = Get(InvoiceID);
				var info = new InvoiceLatestInformation { InvoiceID = InvoiceID, FamilyID = invoice.FamilyID, InvoiceDate = invoice.InvoiceDate, InvoiceNumber = invoice.InvoiceNumber, Amount = invoice.Amount };
				// Null PagedData becomes an empty list so the Sum and Count calls below work on
				// invoices with no payments or schedule.
				info.Payments = PaymentAppliedToInvoice.App.GetByInvoiceID(InvoiceID).PagedData ?? new List<PaymentAppliedToInvoice.Full>();
				info.PaymentSchedules = (PaymentSchedule.App.GetByInvoiceIDWithStatusIntact(InvoiceID).PagedData ?? new List<PaymentSchedule.Full>()).OrderBy(x => x.PaymentDueDate.ToDateTimeNullable()).ToList();
				var paid = info.Payments.Sum(x => x.Amount);
				info.AmountRemaining = info.Amount - paid;
				info.PaidInFull = info.AmountRemaining <= 0;
				var today = ClientSettings.ClientSettingsHelper.ClientNow().Date;
				decimal scheduled = 0;
				// Payments are treated as covering the earliest schedule rows first. Example: paid
				// 150, rows of 100 past, 100 past and 100 future; row one (running 100) is
				// covered, row two (200) sets OverdueAmount 50, row three (300) gives
				// NextPaymentAmount 100. Each later past-due row overwrites OverdueAmount with the
				// larger running shortfall.
				foreach (var ps in info.PaymentSchedules)
				{
					scheduled += ps.AmountDue;
					if (scheduled <= paid) continue;
					// A row with no due date is never overdue and can become the next payment.
					var due = ps.PaymentDueDate.ToDateTimeNullable();
					if (due.HasValue && due.Value.Date < today)
					{
						info.Overdue = true;
						info.OverdueAmount = scheduled - paid;
					}
					else if (!info.NextPaymentAmount.HasValue)
					{
						info.NextPaymentDate = ps.PaymentDueDate;
						// Min caps the figure at this row's own amount, so an earlier shortfall
						// already in OverdueAmount is not counted again; a partly covered row
						// yields only its uncovered remainder.
						info.NextPaymentAmount = Math.Min(ps.AmountDue, scheduled - paid);
						info.DueToday = due.HasValue && due.Value.Date == today;
						if (info.DueToday) info.DueTodayAmount = info.NextPaymentAmount.Value;
					}
				}
				info.MoreThanOnePayment = info.Payments.Count > 1;
				info.MoreThanOnePaymentSchedule = info.PaymentSchedules.Count > 1;
				info.CanMakePayment = !info.PaidInFull;
				info.Status = new InvoiceLatestStatus { Status = info.PaidInFull ? InvoiceLatestStatusEnum.PaidInFull : InvoiceLatestStatusEnum.RequiresPayment, Amount = info.Amount, AmountPaid = paid, AmountRemaining = info.AmountRemaining };
				// Paid in full takes precedence over the overdue flag.
				info.StatusDescription = info.PaidInFull ? "Paid In Full" : (info.Overdue ? "Overdue" : "Requires Payment");
				return info;
			}

			public static PagedResult<Full> SearchForIDs(List<Guid> InvoiceIDs, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					// Contains becomes a SQL IN list; an empty InvoiceIDs list returns no rows.
					var query = BuildSearch(ctx, null, modifier).Where(x => InvoiceIDs.Contains(x.InvoiceID));
					return ApplyWithDues(ctx, query, null, modifier);
				}

			}

			public static List<Full> SearchWithPaymentSchedules(QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var query = search_query(ctx).PrepareQueryWithSearches(ctx, modifier);
					var scheduled = from ps in PaymentSchedule.App.search_query_full(ctx)
									orderby ps.PaymentDueDate
									select ps;
					// Invoices with no schedule rows are dropped by the Count check, and the
					// result is neither paged nor passed through ApplyWithDues.
					var joined = from i in query
								 join ps in scheduled on i.InvoiceID equals ps.InvoiceID into ss
								 where ss.Count() > 0
								 select new { i, scheduled = ss };
					return (from x in joined
							select new Invoice.Full(x.i)
							{
								PaymentSchedules = x.scheduled.ToList()
							}).ToList();
				}
			}

			public static PagedResult<Full> Search(QueryModifier modifier = null)
			{
				return Search(null, modifier);
			}

			public static PagedResult<Full> Search(string StatusCodeFilter, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					// The query is run by ApplyWithDues inside the using block, before the context
					// is disposed.
					return ApplyWithDues(ctx, BuildSearch(ctx, StatusCodeFilter, modifier), StatusCodeFilter, modifier);
				}
			}

			public static string InvoiceSummary(List<PaymentSchedule.Full> Schedules)
			{
				if (Schedules == null || Schedules.Count == 0)
					return null;

				var i = Schedules.First();

				// Only rows for the first row's invoice are used; rows for other invoices are
				// ignored.
				var injecting = Schedules.Where(x => x.InvoiceID == i.InvoiceID);

				// The earliest row due now or later; next on the following line is the second such
				// row, or null.
				var current = injecting.Where(x => Convert.ToDateTime(x.PaymentDueDate) >= DateTime.UtcNow).OrderBy(x => x.PaymentDueDate).FirstOrDefault();

				var next = injecting.Where(x => Convert.ToDateTime(x.PaymentDueDate) >= DateTime.UtcNow).OrderBy(x => x.PaymentDueDate).ElementAtOrDefault(1);
				// No summary when nothing is upcoming or the upcoming row is already paid.
				if (current == null || current.Paid) return null;

				var total_due = current.AmountRemaining ?? current.AmountDue;

				// Unpaid rows due before now add their AmountRemaining, null counting as 0.
				// Example: current remaining 40 plus missed rows of 25 and null gives total_due
				// 65.
				var Missed = injecting.Where(x => Convert.ToDateTime(x.PaymentDueDate) < DateTime.UtcNow && x.Paid == false).Sum(x => x.AmountRemaining ?? 0);

				total_due += Missed;

				var sb = new System.Text.StringBuilder();

				// Placeholders are out of order: {5} is the invoice amount, {2} today's balance
				// and {4} that balance minus total_due. Text fields are HTML-encoded and currency
				// follows the current culture.
				sb.AppendFormat("<ul><li>Invoice: {0}<ul><li>Invoice Description: {1}</li><li>Invoice Total: {5:C}</li><li>Invoice Balance: {2:C}</li><li>Payment Due: <strong>{3:C}</strong></li><li>Balance After Payment: {4:C}</li>", System.Net.WebUtility.HtmlEncode(Convert.ToString(i.InvoiceNumber)), System.Net.WebUtility.HtmlEncode(Convert.ToString(i.InvoiceDescription)), i.InvoiceBalanceToday, total_due, i.InvoiceBalanceToday - total_due, i.InvoiceAmount);

				if (next != null)
					sb.AppendFormat("<li>Next Payment Date: {0:d}: {1:C}</li>", Convert.ToDateTime(next.PaymentDueDate), next.AmountDue);

				// Closes the inner and outer lists opened above.
				sb.Append("</ul></li></ul>");

				return sb.ToString();
			}

			public static IQueryable<Full> BuildSearchFullFlat(PlatformDataContext ctx, QueryModifier modifier = null)
			{
				var query = BuildSearch(ctx, null, modifier);

				// The inner join gives one row per schedule row for each invoice with a payment
				// plan; the query is returned unexecuted, so the caller must enumerate it before
				// disposing ctx.
				query = (from i in query
						 join ps in ctx.tw_PaymentSchedules on i.InvoiceID equals ps.InvoiceID
						 where i.PaymentPlanID != null
						 select new Invoice.Full(i)
						 {
							 PaymentPlanID = i.PaymentPlanID,
							 PaymentScheduleID = ps.PaymentScheduleID,
							 PaymentSchedulePaymentDueDate = ps.PaymentDueDate,
							 PaymentScheduleNotifyDaysBefore = ps.NotifyDaysBefore,
							 PaymentScheduleAmountDue = ps.AmountDue,
							 PaymentScheduleNote = ps.Note,
							 PaymentScheduleLastRemindedDate = ps.LastRemindedDate
						 });

				return query;
			}

			/// <summary>
			/// Values missing from Changes fall back to the stored invoice. If IsCreditMemo stays
			/// null only the zero checks apply; e.g. IsCreditMemo true with Amount 25 is rejected.
			/// </summary>
			public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				var ret = ValidationResultCollection.Success;

				var invoice = Get(PrimaryKeyID);

				var IsCreditMemo = Changes.GetValueOr<bool?>("IsCreditMemo", null);

				if (IsCreditMemo == null && invoice != null)
					IsCreditMemo = invoice.IsCreditMemo;

				var SubTotal = Changes.GetValueOr<decimal?>("SubTotal", null);

				if (SubTotal == null && invoice != null)
					SubTotal = invoice.SubTotal;

				var Amount = Changes.GetValueOr<decimal?>("Amount", null);

				if (Amount == null && invoice != null)
					Amount = invoice.Amount;

				if (Amount == 0)
					ret.AddResult("Amount", "Invoices must have an amount");
				else if (IsCreditMemo == true && Amount > 0)
					ret.AddResult("Amount", string.Format("{0:C} is an invalid amount for a Credit Memo. Select a negative value", Amount));
				else if (IsCreditMemo == false && Amount < 0)
					ret.AddResult("Amount", string.Format("{0:C} is an invalid amount for an Invoice. Select a positive value", Amount));

				//We got caught pre-setting 0's in the DB a while ago. This just forces some sane defaults instead.
				if (SubTotal == 0 && Amount != 0)
				{
					// Writing SubTotal back into Changes makes the saved row match the value
					// validated below; e.g. SubTotal 0 with Amount -30 saves -30.
					Changes["SubTotal"] = Amount;
					SubTotal = Amount;
				}

				if (SubTotal == 0)
					ret.AddResult("SubTotal", "Invoice sub total must have an amount");
				else if (IsCreditMemo == true && SubTotal > 0)
					ret.AddResult("SubTotal", string.Format("{0:C} is an invalid amount for a Credit Memo sub total. Select a negative value", SubTotal));
				else if (IsCreditMemo == false && SubTotal < 0)
					ret.AddResult("SubTotal", string.Format("{0:C} is an invalid amount for an Invoice sub total. Select a positive value", SubTotal));

				// The base update runs only when no validation error was added, and its results
				// are merged in.
				if (ret.WasSuccessful)
					ret += GalsanexCrudApplicationLogic<Invoice, tw_Invoice, Full, Guid, App>.Update(PrimaryKeyID, Changes);

				return ret;
			}

			/// <summary>
			/// Deletes the invoice's line items (Confirmed passed on to each delete) and saves the
			/// invoice with the given ones instead, all in one scope.
			/// </summary>
			public static ValidationResultCollection ReplaceLineItems(Guid InvoiceID, List<InvoiceLineItem> items, bool? Confirmed)
			{
				var ret = ValidationResultCollection.Success;

				// Confirmed null counts as false; if any delete or the save fails the scope is not
				// completed, so the deletes are not committed.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					foreach (var li in InvoiceLineItem.App.GetByInvoiceID(InvoiceID, null))
						ret += InvoiceLineItem.App.Delete(li.InvoiceLineItemID, Confirmed ?? false);

					if (ret.WasSuccessful)
						ret += Update(Get(InvoiceID), items);

					if (ret.WasSuccessful)
						scope.Complete();
				}

				return ret;
			}

			public static ValidationResultCollection Update(Invoice invoice, List<InvoiceLineItem> items)
			{
				var ret = ValidationResultCollection.Success;

				try
				{
					using (var scope = TransactionHelper.NewReadCommitted())
					{
						// The invoice is saved first; line items are written only if that
						// succeeded.
						ret += Update(invoice);

						if (ret.WasSuccessful)
						{
							foreach (var item in items)
							{
								// Each item is stamped with the invoice's ID; the loop keeps going
								// after a failed item, collecting every result.
								item.InvoiceID = invoice.InvoiceID;
								ret += InvoiceLineItem.App.Update(item);
							}
						}

						if (ret.WasSuccessful)
							scope.Complete();
					}
				}
				catch (Exception e)
				{
					// Exceptions become a failed result instead of propagating, and the scope is
					// disposed without Complete.
					ret.Add(e);
				}
				
				return ret;
			}
		}
    }
}
