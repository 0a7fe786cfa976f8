using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	public partial class Invoice
	{
		[NiceName("Shipping Invoice Contact Information")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? ShippingInvoiceContactInformationID { get; set; }

		[NiceName("Is Credit Memo")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(false)]
		public Boolean IsCreditMemo { get; set; }

		[NiceName("Type Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[NewValue(InvoiceTypeCodePickList.CLIENT)]
		public String TypeCode { get; set; }

		public Invoice() : base() { }
		public Invoice(tw_Invoice obj) : base(obj) { }

		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		// Every read opens a new context; the caller owns it and disposes it.
		internal static new PlatformDataContext NewDataContext
		{
			get { return new Invoice().GetDataContext() as PlatformDataContext; }
		}

		/// <summary>
		/// Invoices sit with the other accounting classes (line items 201, schedules 202); the
		/// sync tool matches integration mappings on this number.
		/// </summary>
		public override int GetSystemClassId()
		{
			return 200;
		}

		public override string SecurableName
		{
			get { return "Invoice"; }
		}

		public override Type GetEditorViewType()
		{
			return typeof(InvoiceView);
		}

		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using (var ctx = NewDataContext)
			{
				var query = GalsanexCrudApplicationLogicBase<Invoice, tw_Invoice, Invoice.Full, Invoice.App>.search_query(ctx, modifier);
				return query.Apply(ctx, modifier).Count();
			}
		}

		Expression<Func<tw_Invoice, string>> ITitleExpression<tw_Invoice>.GetTitleExpression(DataContext ctx)
		{
			return x => x.InvoiceNumber;
		}

		public partial class App
		{
			/// <summary>
			/// Every invoice search carries what has been paid: TotalPaid sums the payments applied
			/// to the invoice, StillDue is Amount less that, and PaidInFull is set once nothing is
			/// left. ShowExtendedCareLineItems is set when extended-care charges are joined to its lines.
			/// </summary>
			public override Dictionary<string, Expression<Func<tw_Invoice, object>>> AdditionalSelections(DataContext Context)
			{
				return new Dictionary<string, Expression<Func<tw_Invoice, object>>>()
				{
					{ "TotalPaid", x => x.tw_PaymentAppliedToInvoices.Sum(p => (decimal?)p.Amount) ?? 0m },
					{ "StillDue", x => x.Amount - (x.tw_PaymentAppliedToInvoices.Sum(p => (decimal?)p.Amount) ?? 0m) },
					{ "PaidInFull", x => x.Amount - (x.tw_PaymentAppliedToInvoices.Sum(p => (decimal?)p.Amount) ?? 0m) <= 0m },
					{ "ShowExtendedCareLineItems", x => x.tw_InvoiceLineItems.Any(li => li.tw_InvoiceLineItemJoins.Any()) }
				};
			}

			/// <summary>
			/// The invoice search narrowed by status. StatusCodeFilter takes the InvoiceStatusPickList
			/// codes: Paid in Full keeps the paid invoices, any other code those with something still
			/// due (ApplyWithDues narrows those to the status chosen); null or empty returns every invoice.
			/// </summary>
			public static IQueryable<Full> BuildSearch(PlatformDataContext ctx, string StatusCodeFilter, QueryModifier modifier = null)
			{
				var query = search_query(ctx, modifier);
				if (StatusCodeFilter == InvoiceStatusPickList.PAID_IN_FULL)
					query = query.Where(x => x.PaidInFull);
				else if (!string.IsNullOrEmpty(StatusCodeFilter))
					query = query.Where(x => !x.PaidInFull);
				return query;
			}

			/// <summary>What an invoice still asks for by when, and its earliest unpaid date with that date's amount.</summary>
			internal class Dues
			{
				public decimal PastDue, CurrentDue, FutureDue, NextAmount;
				public DateTime? NextDue;
			}

			/// <summary>
			/// The unpaid part of an invoice's payment schedules (payments cover the earliest first; an
			/// invoice without schedules is due whole on its DueDate): due more than 7 days ago (PastDue),
			/// from 7 days ago until today (CurrentDue) or later (FutureDue). The invoice rows
			/// (ApplyWithDues) and a family's (Family's Summarize, over its invoices) both take it.
			/// </summary>
			internal static Dues DuesOf(decimal Amount, decimal Paid, string DueDate, IEnumerable<Tuple<DateTime?, decimal>> Schedules, DateTime today)
			{
				var result = new Dues();
				if (Amount - Paid <= 0)
					return result;
				var dues = Schedules.OrderBy(d => d.Item1).ToList();
				if (dues.Count == 0)
					dues.Add(Tuple.Create(DueDate.ToDateTimeNullable(), Amount));
				var covered = Paid;
				foreach (var due in dues)
				{
					var paidOff = Math.Min(covered, due.Item2);
					covered -= paidOff;
					var open = due.Item2 - paidOff;
					if (open <= 0)
						continue;
					var date = due.Item1 ?? today;
					if (date < today.AddDays(-7)) result.PastDue += open;
					else if (date <= today) result.CurrentDue += open;
					else result.FutureDue += open;
					if (result.NextDue == null || date < result.NextDue) { result.NextDue = date; result.NextAmount = open; }
					else if (date == result.NextDue) result.NextAmount += open;
				}
				return result;
			}

			/// <summary>
			/// The rows of an invoice search, each with its Dues (IsPastDue and IsOverdue, IsOutstanding and IsCurrent
			/// where it has some past due, due now or due later), narrowed to the status chosen as the
			/// Families grid narrows families; for a choice the query can't give, the rows are read whole
			/// and paged once narrowed.
			/// </summary>
			internal static PagedResult<Full> ApplyWithDues(PlatformDataContext ctx, IQueryable<Full> query, string StatusCodeFilter, QueryModifier modifier)
			{
				var narrow = !string.IsNullOrEmpty(StatusCodeFilter) && StatusCodeFilter != InvoiceStatusPickList.PAID_IN_FULL && StatusCodeFilter != InvoiceStatusPickList.OPEN;
				modifier = modifier ?? new QueryModifier();
				var paging = modifier.Paging;
				PagedResult<Full> result;
				try
				{
					if (narrow) modifier.Paging = null;
					result = query.Apply(ctx, modifier);
				}
				finally
				{
					modifier.Paging = paging;
				}
				var rows = result.PagedData ?? new List<Full>();
				var ids = rows.Select(x => x.InvoiceID).ToList();
				var schedules = ctx.tw_PaymentSchedules.Where(s => ids.Contains(s.InvoiceID)).Select(s => new { s.InvoiceID, s.PaymentDueDate, s.AmountDue }).ToList()
					.ToLookup(s => s.InvoiceID, s => Tuple.Create(s.PaymentDueDate.ToDateTimeNullable(), s.AmountDue));
				foreach (var row in rows)
				{
					var dues = DuesOf(row.Amount, row.TotalPaid.GetValueOrDefault(), row.DueDate, schedules[row.InvoiceID], DateTime.Today);
					row.PastDue = dues.PastDue;
					row.CurrentDue = dues.CurrentDue;
					row.FutureDue = dues.FutureDue;
					row.NextAmount = dues.NextDue.HasValue ? dues.NextAmount : (decimal?)null;
					row.NextDueDate = dues.NextDue.HasValue ? dues.NextDue.Value.ToProperString() : null;
					row.IsPastDue = dues.PastDue > 0;
					row.IsOutstanding = dues.CurrentDue > 0;
					row.IsCurrent = dues.FutureDue > 0;
					row.IsOverdue = row.IsPastDue;
				}
				if (!narrow)
					return result;
				rows = rows.Where(x => Family.App.HasStatus(StatusCodeFilter, x.Balance, x.IsPastDue, x.IsOutstanding, x.IsCurrent, x.PaidInFull)).ToList();
				var page = modifier.HasPaging ? rows.Skip(modifier.Paging.Start).Take(modifier.Paging.Limit).ToList() : rows;
				return new PagedResult<Full> { PagedData = page, TotalRecords = rows.Count };
			}

			/// <summary>
			/// Sets the invoice's SubTotal to the sum of its line items' totals and its Amount to
			/// that plus shipping and both taxes, through Update so the amount rules apply.
			/// </summary>
			public static ValidationResultCollection RecalculateAmountFromLineItems(Guid InvoiceID)
			{
				var invoice = Get(InvoiceID);
				if (invoice == null)
					return ValidationResultCollection.Success;

				decimal subTotal;
				using (var ctx = NewDataContext)
				{
					subTotal = ctx.tw_InvoiceLineItems.Where(li => li.InvoiceID == InvoiceID).Sum(li => (decimal?)li.TotalAmount) ?? 0m;
				}

				var changes = new ParameterDictionary()
					.AddTo("SubTotal", subTotal)
					.AddTo("Amount", subTotal + invoice.ShippingAmount + invoice.TaxAmount1 + invoice.TaxAmount2);
				return Update(InvoiceID, changes);
			}

			/// <summary>
			/// Invoices (IncludeInvoices) and credit memos (IncludeCreditMemos) for the accounting
			/// sync, each with its mapping for IntegrationCode, its family's mapping and its line
			/// items. StartDate and EndDate bound the due date; InvoiceTypeCode takes the
			/// InvoiceTypeCodePickList codes; OnlyMisc true keeps only the unknown family's
			/// invoices, false leaves them out. Without IncludePaymentStatusInformation, TotalPaid
			/// and StillDue are left empty.
			/// </summary>
			public static List<ApiResult> SearchApi(QueryModifier modifier, string IntegrationCode, bool? IncludeSynched, bool? ShowOnlyChanged,
				bool IncludeInvoices, bool IncludeCreditMemos, string StartDate, string EndDate, string InvoiceTypeCode, bool? OnlyMisc, bool IncludePaymentStatusInformation)
			{
				Guid? unknownFamilyID = null;
				if (OnlyMisc.HasValue || InvoiceTypeCode == InvoiceTypeCodePickList.CLIENT || InvoiceTypeCode == InvoiceTypeCodePickList.CLIENT_UNKNOWN)
				{
					var unknown = Family.App.GetUnknownFamily();
					unknownFamilyID = unknown != null ? unknown.FamilyID : (Guid?)null;
				}

				List<ApiResult> results;
				using (var ctx = NewDataContext)
				{
					// The modifier's column filters (the object the tool asks for by ID) and search apply here.
					var query = BuildSearch(ctx, null, modifier).PrepareQueryWithSearches(ctx, modifier);

					if (!IncludeInvoices)
						query = query.Where(x => x.IsCreditMemo);
					if (!IncludeCreditMemos)
						query = query.Where(x => !x.IsCreditMemo);

					switch (InvoiceTypeCode)
					{
						case InvoiceTypeCodePickList.CLIENT:
							query = query.Where(x => x.TypeCode == InvoiceTypeCodePickList.CLIENT && x.FamilyID != unknownFamilyID);
							break;
						case InvoiceTypeCodePickList.CLIENT_UNKNOWN:
							query = query.Where(x => x.TypeCode == InvoiceTypeCodePickList.CLIENT && x.FamilyID == unknownFamilyID);
							break;
						case InvoiceTypeCodePickList.CLIENT_ALL:
							query = query.Where(x => x.TypeCode == InvoiceTypeCodePickList.CLIENT);
							break;
						case InvoiceTypeCodePickList.JALMEVO:
							query = query.Where(x => x.TypeCode == InvoiceTypeCodePickList.JALMEVO);
							break;
					}

					if (OnlyMisc == true)
						query = query.Where(x => x.FamilyID == unknownFamilyID);
					else if (OnlyMisc == false)
						query = query.Where(x => x.FamilyID != unknownFamilyID);

					results = query.ToList().Select(x => new ApiResult(x)).ToList();
					if (!IncludePaymentStatusInformation)
						results.ForEach(x => { x.TotalPaid = null; x.StillDue = null; });

					// Due dates are stored as text, so the date range is applied once they are read.
					var start = StartDate.ToDateTimeNullable();
					var end = EndDate.ToDateTimeNullable();
					if (start.HasValue)
						results = results.Where(x => x.DueDate.ToDateTimeNullable() >= start.Value).ToList();
					if (end.HasValue)
						results = results.Where(x => x.DueDate.ToDateTimeNullable() <= end.Value.MakeEndDate()).ToList();

					var familyIDs = results.Where(x => x.FamilyID.HasValue).Select(x => x.FamilyID.Value).Distinct().ToList();
					var families = ctx.tw_Families.Where(f => familyIDs.Contains(f.FamilyID)).ToDictionary(f => f.FamilyID, f => f.AccountTitle);
					var familyMappings = IntegrationMapping.App.GetMappingsFor(new Family().GetSystemClassId(), IntegrationCode);

					var itemMappings = IntegrationMapping.App.GetMappingsFor(new AccountingItem().GetSystemClassId(), IntegrationCode);
					var classMappings = IntegrationMapping.App.GetMappingsFor(new AccountingClass().GetSystemClassId(), IntegrationCode);

					var invoiceIDs = results.Select(x => x.InvoiceID).ToList();
					var lines = ctx.tw_InvoiceLineItems.Where(li => invoiceIDs.Contains(li.InvoiceID)).OrderBy(li => li.Order).ToList();

					foreach (var r in results)
					{
						string title;
						if (r.FamilyID.HasValue && families.TryGetValue(r.FamilyID.Value, out title))
							r.AccountTitle = title;
						IntegrationMapping familyMapping;
						if (r.FamilyID.HasValue && familyMappings.TryGetValue(r.FamilyID.Value, out familyMapping))
							r.FamilyMappingExternalValue = familyMapping.Value;

						r.Children = lines.Where(li => li.InvoiceID == r.InvoiceID).Select(li => new InvoiceLineItem.ApiResult(new InvoiceLineItem(li))
						{
							IntegrationCode = IntegrationCode,
							IsCreditMemo = r.IsCreditMemo,
							InvoiceTypeCode = r.TypeCode,
							InvoiceDueDate = r.DueDate
						}).ToList();
						foreach (var c in r.Children)
						{
							IntegrationMapping m;
							if (itemMappings.TryGetValue(c.AccountingItemID, out m))
							{
								c.AccountingItemMappingExternalKey = m.Key;
								c.AccountingItemMappingExternalValue = m.Value;
								c.AccountingItemMappingExternalTitle = m.Title;
							}
							if (c.AccountingClassID.HasValue && classMappings.TryGetValue(c.AccountingClassID.Value, out m))
							{
								c.AccountingClassMappingExternalKey = m.Key;
								c.AccountingClassMappingExternalValue = m.Value;
								c.AccountingClassMappingExternalTitle = m.Title;
							}
						}
						// What the sync needs before it can send the invoice: its family's and each line's item mapping.
						var missing = new List<string>();
						if (string.IsNullOrEmpty(r.FamilyMappingExternalValue))
							missing.Add("the family " + r.AccountTitle + " is not mapped");
						missing.AddRange(r.Children.Where(c => string.IsNullOrEmpty(c.AccountingItemMappingExternalValue)).Select(c => "the accounting item of line '" + c.Description + "' is not mapped"));
						r.MappingAllSynced = missing.Count == 0;
						r.MappingSyncMessage = string.Join("; ", missing);
					}
				}

				IntegrationMapping.App.FillApiMappings(results, new Invoice().GetSystemClassId(), IntegrationCode);
				return results.AsQueryable().ApplyBasics(IncludeSynched, ShowOnlyChanged).ToList();
			}
		}

		[XmlType("InvoiceFull", Namespace = "https://www.schemas.example/schemas/InvoiceFull")]
		public partial class Full : Invoice, IExtend<Invoice, Invoice.Full>
		{
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			/// <summary>
			/// How much of the original payment of a referencing transaction was applied to this invoice.
			/// </summary>
			public decimal UnresolvedTransactionRefInvoiceAmountForPayment { get; set; }

			[NiceName("Owner System Class")]
			[DataField]
			public string OwnerSystemClassTitle { get; set; }

			[NiceName("Invoice Template")]
			[DataField]
			public string InvoiceTemplateTitle { get; set; }

			[NiceName("Statement Template")]
			[DataField]
			public string StatementTemplateTitle { get; set; }

			[NiceName("Family")]
			[DataField]
			public string FamilyTitle { get; set; }

			[NiceName("Billing Invoice Contact Information")]
			[DataField]
			public string BillingInvoiceContactInformationTitle { get; set; }

			public decimal? TotalPaid { get; set; }
			public decimal? StillDue { get; set; }
			public bool PaidInFull { get; set; }
			public bool ShowExtendedCareLineItems { get; set; }
			public string NextDueDate { get; set; }

			// Set by ApplyWithDues (App.DuesOf): what is still due by when, and the status flags the grids show.
			public decimal? NextAmount { get; set; }
			public decimal? PastDue { get; set; }
			public decimal? CurrentDue { get; set; }
			public decimal? FutureDue { get; set; }
			public bool IsPastDue { get; set; }
			public bool IsOutstanding { get; set; }
			public bool IsCurrent { get; set; }
			public bool IsOverdue { get; set; }
			public Guid? TransactionDetailID { get; set; }

			public List<InvoiceLineItem> LineItems { get; set; }
			public List<PaymentSchedule.Full> PaymentSchedules { get; set; }

			// One row per schedule (BuildSearchFullFlat).
			public Guid? PaymentScheduleID { get; set; }
			public string PaymentSchedulePaymentDueDate { get; set; }
			public int? PaymentScheduleNotifyDaysBefore { get; set; }
			public decimal? PaymentScheduleAmountDue { get; set; }
			public string PaymentScheduleNote { get; set; }
			public string PaymentScheduleLastRemindedDate { get; set; }

			// The new invoice form's five line rows and its schedule choice.
			public decimal LineItemQuantity { get; set; }
			public decimal LineItemQuantity2 { get; set; }
			public decimal LineItemQuantity3 { get; set; }
			public decimal LineItemQuantity4 { get; set; }
			public decimal LineItemQuantity5 { get; set; }
			public string PaymentScheduleDateChoice { get; set; }
			public string ScheduleTypeChoice { get; set; }

			/// <summary>What the invoice still asks for: StillDue from the search, else Amount less TotalPaid.</summary>
			public decimal Balance => StillDue ?? Amount - TotalPaid.GetValueOrDefault();
			public decimal? RemainingAmount => Balance;
			public decimal? TotalDue => Balance;

			public bool HasPayments { get; set; }
			public bool Selected { get; set; }

			// Form values: applying a family's credit, attaching a transaction detail, splitting.
			public decimal AvailableCredit { get; set; }
			public decimal AmountToApply { get; set; }
			public decimal AmountToAttach { get; set; }
			public decimal OriginalPercentage { get; set; }
			public decimal OriginalAmount { get; set; }
			public Guid? NewFamilyID { get; set; }
			public decimal NewPercentage { get; set; }

			// The owner as a person or a company, and the person's address.
			public Guid? PersonID { get; set; }
			public string PersonTitle { get; set; }
			public Guid? CompanyID { get; set; }
			public string CompanyTitle { get; set; }
			public Guid? AddressID { get; set; }

			/// <summary>The payment profile of the invoice's payment plan (auto pay).</summary>
			public Guid? PaymentPlanExternalPaymentProfileID { get; set; }

			public List<TransactionDetail> TrueAdjustments { get; set; }
		}

		/// <summary>
		/// An invoice as the accounting sync reads it: its mapping, its family's title and
		/// mapping, and its line items as Children.
		/// </summary>
		public class ApiResult : Full, IApiResultBase
		{
			public ApiResult() { }
			public ApiResult(object obj) { ApplicationCommon.Apply(this, obj); }
			public ApiResult(object[] args) { ApplicationCommon.Apply(this, args); }

			public string IntegrationCode { get; set; }
			public string MappingSyncStatus { get; set; }
			public bool HasAtLeastOneSyncLog { get; set; }
			public string MappingExternalKey { get; set; }
			public string MappingExternalValue { get; set; }
			public string MappingExternalTitle { get; set; }
			public int? MappingExternalType { get; set; }
			public Guid MappingParentID { get { return InvoiceID; } set { InvoiceID = value; } }
			public int MappingParentSystemClassID { get { return GetSystemClassId(); } }
			public string MappingParentTitle { get { return InvoiceNumber; } }
			public string MappingParentTitleFull { get { return string.Format("{0} {1}", InvoiceNumber, InvoiceDescription).Trim(); } }
			public string MappingExternalTimestamp { get; set; }
			public int? MappingExternalTimestampType { get; set; }
			public bool MappingDisableSync { get; set; }
			public string MappingLogNote { get; set; }
			public bool MappingAllSynced { get; set; }
			public string MappingSyncMessage { get; set; }

			public string AccountTitle { get; set; }
			public string FamilyMappingExternalValue { get; set; }
			public List<InvoiceLineItem.ApiResult> Children { get; set; }
		}

		public class InvoicePickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> ret = new List<PickListItem>();

				var sorter = QueryModifier.EnsureDefaultSorting(null, "InvoiceNumber");
				PagedResult<Invoice.Full> Its = GalsanexCrudApplicationLogicBase<Invoice, tw_Invoice, Full, Invoice.App>.Search(sorter);
				if (Its == null || Its.TotalRecords == 0) { return (new List<PickListItem>() { new PickListItem("None to display", null) }); }

				foreach (var it in Its) { ret.Add(new PickListItem(Convert.ToString(it.InvoiceNumber), Convert.ToString(it.InvoiceID))); }

				return (ret);
			}
			public override Type OperatingOnType { get { return (typeof(Invoice)); } set { } }
			public override Type FinderType { get { return (typeof(InvoiceView)); } }
		}

		/// <summary>
		/// Deleting an invoice removes its line items and payment schedules. The unconfirmed pass
		/// only counts them and asks.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				Invoice obj = to_delete as Invoice;
				if (obj == null)
					return results;

				using (TransactionScope trans = TransactionHelper.NewReadCommitted())
				{
					string message = "";

					var lines = InvoiceLineItem.App.GetByInvoiceID(obj.InvoiceID, null);
					if (lines != null && lines.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (InvoiceLineItem.Full row in lines)
							{
								row.SkipInvoiceRecalculate = true;
								results += InvoiceLineItem.App.Delete(row, true);
							}
						}
						else
							message += string.Format("<b>{0}</b> Invoice Line Items.<br/>", lines.TotalRecords ?? 0);
					}

					var schedules = PaymentSchedule.App.GetByInvoiceID(obj.InvoiceID, null);
					if (schedules != null && schedules.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (PaymentSchedule.Full row in schedules)
								results += PaymentSchedule.App.Delete(row.PaymentScheduleID, true);
						}
						else
							message += string.Format("<b>{0}</b> Payment Schedules.<br/>", schedules.TotalRecords ?? 0);
					}

					if (!string.IsNullOrEmpty(message) && results.WasSuccessful)
						results.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + message });

					if (results.WasSuccessful)
						trans.Complete();

					return results;
				}
			}
		}
	}
}
