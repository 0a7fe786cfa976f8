/*
 * Records card and eCheck transactions fetched through the Authorize.Net API, together with the
 * CRUD logic and view shapes built around them. ReconcileAuthnetTransaction is the main entry
 * point. It fetches a transaction by gateway ID and reconciles any referenced transaction not yet
 * on file first. It then links the row to a local payment, batch and payment profile, creates
 * placeholder payment and invoice records for unmatched transactions, and saves the row, a status
 * log and payment-profile logs. Search and the GetBy queries read rows back with the newest log
 * status computed in SQL, and GetForResolution and GetConsolidated assemble the data for a
 * resolution view. MarkAsResolved asks for confirmation on the first call; on the confirmed second
 * call it reverses, and optionally re-runs, the original payment inside one transaction scope
 * before flagging the row resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;
using System.Linq.Expressions;
using AuthorizeNet.Api.Contracts.V1;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
	[TransactionDetail.CascadingDelete]
	public partial class TransactionDetail : GalsanexPlatformObject<TransactionDetail, tw_TransactionDetail>
	{
		// default constructor
		public TransactionDetail() : base() { }

		/// <summary>
		/// Wraps an existing data row; the Full and ApiResult subclasses instead copy values from
		/// arbitrary objects through ApplicationCommon.Apply.
		/// </summary>
		public TransactionDetail(tw_TransactionDetail obj) : base(obj) { }

		/// <summary>
		/// Each call opens a new PlatformDataContext on the configured connection string. LINQ to
		/// SQL reads CommandTimeout in seconds, so 36000 lets one command run for up to ten hours
		/// before it times out.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Gives static code a context: a throwaway TransactionDetail exists only to reach the
		/// instance GetDataContext. Each read returns a new context that the caller owns, which is
		/// why every use in this file sits in a using block.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new TransactionDetail().GetDataContext() as PlatformDataContext;
			}
		}

		#region Properties

			/// <summary>
			/// Primary key; a new record receives a fresh GUID. MarkAsResolved, GetConsolidated,
			/// GetFull and the ApiResult mapping all address rows by this value.
			/// </summary>
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.UniqueGuid)]
			[IsRequired()]
			[NiceName("Transaction Detail")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Hidden()]
			[Disabled()]
			public System.Guid TransactionDetailID { get; set; }
			

			/// <summary>
			/// Copied from the gateway transaction's authAmount by ReconcileAuthnetTransaction and
			/// then passed through ApplyNegativeIfNeeded with the derived transaction type. Search
			/// sums it into the BigChargeAuthorized, BigRefundAuthorized and BigNetAuthorized
			/// totals.
			/// </summary>
			[IsRequired()]
			[NiceName("Authorized Amount")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[TemplateColumnDisplay(TemplateText = "{{money AuthorizedAmount}}")]
			public System.Decimal AuthorizedAmount { get; set; }
			

			/// <summary>
			/// Taken from the gateway's settleAmount and forced to zero for failedReview and debris
			/// rows before its sign is applied. MarkAsResolved reverses this amount, and
			/// GetForResolution compares its absolute value with the referenced row's settled
			/// amount.
			/// </summary>
			[IsRequired()]
			[NiceName("Settled Amount")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[TemplateColumnDisplay(TemplateText = "{{money SettledAmount}}")]
			public System.Decimal SettledAmount { get; set; }
			

			/// <summary>
			/// Local payment the transaction is matched to. A null value marks an unmatched row:
			/// FindTransactionDetailsWithoutPayments lists such rows, and reconciliation either
			/// flags them as debris or creates placeholder payment records and fills this in.
			/// </summary>
			[ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
			[PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.Finder)]
			
			[NiceName("Payment")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			public System.Nullable<System.Guid> PaymentID { get; set; }
			

			/// <summary>
			/// Gateway transaction ID (transId). GetByExternalTransactionID looks rows up by it,
			/// and ReconcileAuthnetTransaction uses that lookup to refresh an existing row instead
			/// of inserting a second one for the same transaction.
			/// </summary>
			[IsRequired()]
			[NiceName("Authnet Transaction ID")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(100)]
			[NewValue("")]
			public System.String ExternalTransactionID { get; set; }
			

			/// <summary>
			/// Gateway refTransId of the transaction this one refers to, stored when the row is
			/// first inserted; empty means the gateway reported no reference.
			/// </summary>
			[NiceName("External Reference Transaction")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(100)]
			[NewValue("")]
			public System.String ExternalReferenceTransactionID { get; set; }
			

			/// <summary>
			/// Local row for the transaction named in ExternalReferenceTransactionID. When set,
			/// GetForResolution and GetConsolidated draw invoices, payment and logs from that
			/// referenced row as well.
			/// </summary>
			[NiceName("External Reference Transaction Detail")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			public System.Nullable<System.Guid> ExternalReferenceTransactionDetailID { get; set; }
			

			[NiceName("External Transaction Type")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(100)]
			[NewValue("")]
			public System.String ExternalTransactionType { get; set; }
			

			/// <summary>
			/// Name on the gateway transaction: nameOnAccount for eChecks, or billTo first and last
			/// name for cards. On insert other payment types get an empty string; a refresh fills
			/// it only while it is still empty.
			/// </summary>
			[NiceName("Account Name")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(100)]
			[NewValue("")]
			public System.String ExternalAccountName { get; set; }
			

			/// <summary>
			/// Recomputed on every reconcile by
			/// TransactionDetailTransactionTypePickList.DeriveTransactionType; Search and
			/// BigGathers compare it with the literals Charge and Refund, so other values count
			/// only toward the net totals.
			/// </summary>
			[IsRequired()]
			[NiceName("Transaction Type")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(100)]
			[NewValue("")]
			public System.String TransactionType { get; set; }
			

			/// <summary>
			/// Gateway submitTimeUTC, set on insert. GetConsolidated shows it as the submission
			/// time unless a referenced row supplies its own, and MarkAsResolved dates the
			/// reversing adjustment with it.
			/// </summary>
			[IsRequired()]
			[NiceName("Submit Date Time")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[DatetimeDisplay(Display=DatetimeDisplayEnum.Datetime)]
			[ManagedDateTime()]
			public System.DateTime SubmitDateTime { get; set; }
			

			/// <summary>
			/// Filled from responseReasonDescription, cut to its first 50 characters to fit this
			/// length, or N/A when the gateway sends none.
			/// </summary>
			[NiceName("Response Code")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(50)]
			[NewValue("")]
			public System.String ResponseCode { get; set; }
			

			/// <summary>
			/// AuthCode, AVSResponse, CardCodeResponse and CAVVResponse are copied from the gateway
			/// only when the row is first inserted; later reconciles leave the stored values alone.
			/// </summary>
			[NiceName("Auth Code")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(50)]
			[NewValue("")]
			public System.String AuthCode { get; set; }
			

			[NiceName("AVS Response")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(10)]
			[NewValue("")]
			public System.String AVSResponse { get; set; }
			

			[NiceName("Card Code Response")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(10)]
			[NewValue("")]
			public System.String CardCodeResponse { get; set; }
			

			[NiceName("CAVV Response")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(10)]
			[NewValue("")]
			public System.String CAVVResponse { get; set; }
			

			/// <summary>
			/// Gateway order invoiceNumber, set on insert only when the transaction carries an
			/// order; otherwise the empty default remains.
			/// </summary>
			[NiceName("Invoice Number")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(50)]
			[NewValue("")]
			public System.String InvoiceNumber { get; set; }
			

			/// <summary>
			/// JSON serialization of the whole gateway transaction object, rewritten on every
			/// reconcile so it reflects the latest fetch.
			/// </summary>
			[NiceName("Raw Details")]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[IsTextArea()]
			[NewValue("")]
			public System.String RawDetails { get; set; }
			

			/// <summary>
			/// Settlement batch found from the gateway batch ID, payment type and amount type.
			/// Reconcile reassigns it on every run, so it becomes null again when no matching batch
			/// record exists.
			/// </summary>
			[ForeignKey(typeof(ExternalPaymentBatch), "BatchIdentification", "ExternalPaymentBatchTitle", "External Payment Batch")]
			[PicklistField(PicklistName = typeof(ExternalPaymentBatch.ExternalPaymentBatchPickList), Mode = PicklistMode.Finder)]
			
			[NiceName("External Payment Batch")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			public System.Nullable<System.Guid> ExternalPaymentBatchID { get; set; }
			

			/// <summary>
			/// Reconciliation stores the literal Authorize.NET here for every row it creates.
			/// </summary>
			[IsRequired()]
			[NiceName("External System Code")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(50)]
			[NewValue("")]
			public System.String ExternalSystemCode { get; set; }
			

			/// <summary>
			/// Whether the row still needs attention. On insert, reconciliation sets it for voided
			/// rows with both amounts at most 0.01 and for settledSuccessfully rows that have a
			/// payment; LiterallyJustMarkAsResolved and MarkAsResolved set it later, and
			/// GetUnresolved asks for false.
			/// </summary>
			[IsRequired()]
			[NiceName("Resolved")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public System.Boolean Resolved { get; set; }
			

			/// <summary>
			/// Payment profile, taken in order of preference from the payment's external payment
			/// record, the gateway's customerPaymentProfileId, or the referenced row.
			/// Payment-profile logs are written only when it is set.
			/// </summary>
			[ForeignKey(typeof(ExternalPaymentProfile), "PaymentProfileID", "ExternalPaymentProfileTitle", "External Payment Profile")]
			[PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.Finder)]
			
			[NiceName("External Payment Profile")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			public System.Nullable<System.Guid> ExternalPaymentProfileID { get; set; }
			

			/// <summary>
			/// Created and Modified default to the current time on a new record and, like their By
			/// fields, are shown read-only.
			/// </summary>
			[IsRequired()]
			[NiceName("Created")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Disabled()]
			[NewValue(NewValue.SpecialValue.Now)]
			public System.DateTime Created { get; set; }
			

			[NiceName("Created By")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Disabled()]
			public System.Nullable<System.Guid> CreatedBy { get; set; }
			

			[IsRequired()]
			[NiceName("Modified")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Disabled()]
			[NewValue(NewValue.SpecialValue.Now)]
			public System.DateTime Modified { get; set; }
			

			[NiceName("Modified By")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[Disabled()]
			public System.Nullable<System.Guid> ModifiedBy { get; set; }
			

			/// <summary>
			/// Marks transactions reconciliation sets aside: a debris status per
			/// AuthNetTransactionStatusPickList with no payment. Such rows get a zero settled
			/// amount and are excluded by FindTransactionDetailsWithoutPayments.
			/// </summary>
			[IsRequired()]
			[NiceName("Debris")]
			[Sortable()]
			[DataField()]
			[DoNotEncode()]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public System.Boolean Debris { get; set; }
			

			

		#endregion

		#region Application Logic

		public partial class App : GalsanexCrudApplicationLogic<TransactionDetail, tw_TransactionDetail, TransactionDetail.Full, Guid, TransactionDetail.App>
		{


        /// <summary>
        /// Gets all TransactionDetail objects with the specified ExternalPaymentBatchID
        /// </summary>
		public static PagedResult<TransactionDetail.Full> GetByExternalPaymentBatchID(Guid ExternalPaymentBatchID, QueryModifier modifier = null)
		{
			// A null modifier becomes an empty one so the column filter can be added before
			// searching.
			modifier = modifier ?? new QueryModifier();
			modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ExternalPaymentBatchID", "System.Guid", ExternalPaymentBatchID.ToString()));
			// Goes through this class's own Search, so the result also carries the Big* page
			// totals on its first row.
			return Search(modifier);
		}
		

        /// <summary>
        /// Initializes a new instance of this object, using fields from the ExternalPaymentBatch
        /// Sets the local ID fields for the related parent object and ID fields
        /// </summary>
		public static TransactionDetail NewWithExternalPaymentBatchID(Guid ExternalPaymentBatchID)
		{
			// The batch ID reaches New as a named initial value rather than being set on the
			// returned object afterwards.
			var obj = New(new ParameterDictionary().AddTo("ExternalPaymentBatchID", ExternalPaymentBatchID));
			return obj;
		}
		

        /// <summary>
        /// Gets all TransactionDetail objects with the specified ExternalPaymentProfileID
        /// </summary>
		public static PagedResult<TransactionDetail.Full> GetByExternalPaymentProfileID(Guid ExternalPaymentProfileID, QueryModifier modifier = null)
		{
			modifier = modifier ?? new QueryModifier();
			modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ExternalPaymentProfileID", "System.Guid", ExternalPaymentProfileID.ToString()));
			// Same pattern as the batch lookup, filtering on the payment profile column instead.
			return Search(modifier);
		}
		

        /// <summary>
        /// Initializes a new instance of this object, using fields from the ExternalPaymentProfile
        /// Sets the local ID fields for the related parent object and ID fields
        /// </summary>
		public static TransactionDetail NewWithExternalPaymentProfileID(Guid ExternalPaymentProfileID)
		{
			// Same pattern as NewWithExternalPaymentBatchID, presetting the payment profile ID
			// instead.
			var obj = New(new ParameterDictionary().AddTo("ExternalPaymentProfileID", ExternalPaymentProfileID));
			return obj;
		}
		
			
			/// <summary>
			/// Provide a dictionary mapping key to exoression for adding additional columns in the Select() part of the ORM
			/// This can be useful for including other columns, calculated on SQL, etc
			/// </summary>
			public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_TransactionDetail, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
			{
				// Each entry is translated into SQL per row. CurrentLogStatus is the status of the
				// newest log by LogDateTime, or null when the row has no logs. HasInvoice is true
				// when any PaymentAppliedToInvoice row shares the row's PaymentID, and HasPayment
				// tests PaymentID for null. The Context argument is captured so the invoice table
				// can be queried inside the expression.
				return new Dictionary<string, Expression<Func<tw_TransactionDetail, object>>>
						{
							{ "CurrentLogStatus", x => x.tw_TransactionDetailLogs.OrderByDescending(o => o.LogDateTime).Select(s => s.TransactionStatus).FirstOrDefault()},
							{ "HasInvoice", x => Context.GetTable<tw_PaymentAppliedToInvoice>().Where(y =>  y.PaymentID == x.PaymentID).Count() > 0},
							{"HasPayment", x => x.PaymentID != null}

						};
			}
			
			/// <summary>
			/// Provides aggregate expressions computed over a page of results.
			/// </summary>
			public override Dictionary<string, System.Linq.Expressions.Expression<Func<PagedResult<Full>, object>>> BigGathers()
			{
					// Example: a page holding Charge 50, Charge 25 and Refund 10 gives
					// BigChargeAuthorized 75; rows of any other type are ignored.
					return new Dictionary<string, Expression<Func<PagedResult<Full>, object>>>
						{
							{"BigChargeAuthorized", z => z.Where(x => x.TransactionType == "Charge").Sum(x => x.AuthorizedAmount)},
							

						};
			}

			public static List<string> FindTransactionDetailsWithoutPayments()
			{
				using (PlatformDataContext ctx = TransactionDetail.NewDataContext)
				{
						// Returns gateway transaction IDs, not record IDs, of non-debris rows
						// still lacking a payment; ToList runs the query before the context is
						// disposed.
						return ctx.tw_TransactionDetails.Where(x => x.PaymentID == null && x.Debris == false).Select(x => x.ExternalTransactionID).ToList();
				}
			}
			
			
        /// <summary>
        /// Performs a query and returns a filtered and sorted paged result set of results
        /// </summary>
		public new static Galsanex.Common.Lib.PagedResult<TransactionDetail.Full> Search (Galsanex.Common.Lib.QueryModifier modifier)
		{
			// Calls the base Search by its full type name, because an unqualified Search here
			// would bind to this hiding method and recurse forever.
			var result = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<TransactionDetail, tw_TransactionDetail, TransactionDetail.Full, TransactionDetail.App>.Search(modifier);
			// Totals are computed only when the search matched something, and they are written
			// onto the first row alone, so consumers read them from there.
			if (result.TotalRecords.HasValue && result.TotalRecords > 0)
			{
				var first = result.First();
				
				first.BigChargeAuthorized = result.Where(x => x.TransactionType == "Charge").Sum(x => x.AuthorizedAmount);
				
				first.BigChargeSettled = result.Where(x => x.TransactionType == "Charge").Sum(x => x.SettledAmount);
				
				first.BigRefundAuthorized = result.Where(x => x.TransactionType == "Refund").Sum(x => x.AuthorizedAmount);
				
				first.BigRefundSettled = result.Where(x => x.TransactionType == "Refund").Sum(x => x.SettledAmount);
				
				// Net totals add every row whatever its TransactionType. Example: Charge settled
				// 100 and Refund stored as -40 give BigChargeSettled 100, BigRefundSettled -40 and
				// BigNetSettled 60.
				first.BigNetAuthorized = result.Sum(x => x.AuthorizedAmount);
				
				first.BigNetSettled = result.Sum(x => x.SettledAmount);
				
			}
			return result;
		}
		
		

        /// <summary>
        /// Gets all TransactionDetail objects with the specified PaymentID
        /// </summary>
		public static PagedResult<TransactionDetail.Full> GetByPaymentID(Guid PaymentID, QueryModifier modifier = null)
		{
			modifier = modifier ?? new QueryModifier();
			modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("PaymentID", "System.Guid", PaymentID.ToString()));
			return Search(modifier);
		}

        /// <summary>
        /// The first TransactionDetail of the payment with its logs attached, or null when it has none.
        /// </summary>
		public static TransactionDetail.Full GetByPaymentIDWithLog(Guid PaymentID)
		{
			// Rows from GetByPaymentID come without logs, so the first match is fetched again
			// through GetFull, which attaches its TransactionDetailLogs. Which row counts as first
			// follows the search's default order.
			var first = GetByPaymentID(PaymentID).PagedData.FirstOrDefault();
			return first == null ? null : GetFull(first.TransactionDetailID);
		}
		
			public static PagedResult<TransactionDetail.Full> SearchJalmeVoOnly(QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = TransactionDetail.NewDataContext)
				{
				// Keeps rows linked to a payment or carrying a referenced-detail ID, whether or
				// not that referenced row still exists.
				var model = search_query(ctx, modifier).Where(x => x.PaymentID != null || x.ExternalReferenceTransactionDetailID != null);

				// Apply runs while ctx is still open, inside the using block.
				return model.Apply(ctx, modifier);
				}
			}

			public static PagedResult<TransactionDetail.Full> GetNonJalmeVo(QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = TransactionDetail.NewDataContext)
				{
					// Defaulted before use because both search_query and Apply receive the same
					// modifier.
					modifier = modifier ?? new QueryModifier();

					var model = TransactionDetail.App.search_query(ctx, modifier);

					// The left join keeps rows without a payment whose reference row is absent,
					// whether the id is null or points nowhere. A row with a dangling reference id
					// therefore also appears in SearchJalmeVoOnly.
					var finalModel = from td in model
									 join r in ctx.tw_TransactionDetails on td.ExternalReferenceTransactionDetailID equals r.TransactionDetailID into possibleRefund
									 from r in possibleRefund.DefaultIfEmpty()
									 where td.PaymentID == null && r == null
									 select td;

					// Filtering, sorting and paging from the modifier are applied on top of the
					// join while the context is still open.
					return finalModel.Apply(ctx, modifier);
				}
			}
			

			
			/// <summary>
			/// Builds the resolution view for one row. With a referenced detail, invoices come from
			/// the referenced row, each tagged with how much of that row's payment was applied to
			/// it, and payment and profile data follow the referenced payment. Without one,
			/// invoices and profile come from this row's own payment. Both paths then set the
			/// replenish, refund and manual-allocation flags.
			/// </summary>
			public static Galsanex.Platform.Application.TransactionDetail.Full GetForResolution(Guid TransactionDetailID)
			{
				using (PlatformDataContext ctx = TransactionDetail.NewDataContext)
				{
					Galsanex.Platform.Application.TransactionDetail.Full full = GetFull(TransactionDetailID);
					
					// The branch depends only on whether an ID is stored, not on whether the
					// referenced row still exists; a missing row leaves foundFull null and skips
					// the parts that need it.
					if (full.ExternalReferenceTransactionDetailID.HasValue)
					{
						Galsanex.Platform.Application.TransactionDetail.Full foundFull = GetFull(full.ExternalReferenceTransactionDetailID.Value);
						List<Galsanex.Platform.Application.Invoice.Full> invoices = Invoice.App.GetByTransactionDetailID(full.ExternalReferenceTransactionDetailID.Value);

						if (foundFull != null && foundFull.PaymentID.HasValue)
						{
							List<Galsanex.Platform.Application.PaymentAppliedToInvoice.Full> appliedInvoices = PaymentAppliedToInvoice.App.GetByPaymentID(foundFull.PaymentID.Value, null).PagedData;

							foreach (Galsanex.Platform.Application.Invoice.Full inv in invoices)
							{
								// Per invoice, sums the referenced payment's applications to that
								// invoice. Example: applications of 30 and 30 to invoice A give A
								// 60, and an invoice with no application gets 0.
								inv.UnresolvedTransactionRefInvoiceAmountForPayment = appliedInvoices.Where(x => x.InvoiceID == inv.InvoiceID).Sum(x => x.Amount);
							}
						}

						// The referenced row's invoices are appended to whatever invoice list this
						// row already holds.
						if (full.Invoices == null) full.Invoices = new List<Invoice.Full>();
						full.Invoices.AddRange(invoices);

						if (foundFull != null)
						{
							full.ReferenceExternalAccountName = foundFull.ExternalAccountName;
							full.ReferenceSubmitDateTime = foundFull.SubmitDateTime;
							full.ReferenceSettledAmount = foundFull.SettledAmount;
							full.ReferenceInvoices = invoices;
							full.ReferencePaymentID = foundFull.PaymentID;
							// This row adopts the referenced row's payment only when it has none
							// of its own.
							if (!full.PaymentID.HasValue) full.PaymentID = foundFull.PaymentID;

						}

						if (full.Invoices != null)
						{
							
							foreach (var inv in full.Invoices)
							{
								// Appends number and amount for each invoice with no separator
								// between entries; {1:C2} uses the current culture, e.g. INV-1,
								// $10.00INV-2, $5.00 under en-US.
								full.RelatedInvoices += string.Format("{0}, {1:C2}", inv.InvoiceNumber, inv.Amount);
							}

						}

						if (foundFull != null && foundFull.PaymentID.HasValue)
						{
							// Only the first external payment record of the referenced payment is
							// used. Its profile supplies the title in the form SubType
							// (QuickIdentifier), the payment type, and the profile's last log
							// status and error flag.
							PaymentTypeExternal.Full payment = PaymentTypeExternal.App.GetByPaymentID(foundFull.PaymentID.Value, null).FirstOrDefault();
							if (payment != null)
							{
								full.ExternalPaymentProfileID = payment.ExternalPaymentProfileID;
								full.ExternalPaymentProfile = ExternalPaymentProfile.App.GetFull(payment.ExternalPaymentProfileID);
								full.ExternalPaymentProfileTitle = string.Format("{0} ({1})", full.ExternalPaymentProfile.SubType, full.ExternalPaymentProfile.QuickIdentifier);
								full.TypeOfPayment = full.ExternalPaymentProfile.TypeOfPayment;
								full.SubType = full.ExternalPaymentProfile.SubType;
								full.QuickIdentifier = full.ExternalPaymentProfile.QuickIdentifier;
								full.ReferenceTypeOfPayment = full.ExternalPaymentProfile.TypeOfPayment;
								full.ExternalPaymentProfileLogStatus = full.ExternalPaymentProfile.LogStatus;
								full.ExternalPaymentProfileLogIsError = full.ExternalPaymentProfile.LogIsError;
							}
						}

						// When no invoices were found at all, the invoice text becomes a notice.
						// Payments whose Amount equals this row's AuthorizedAmount, searched with
						// a TransactionId filter given a null value, are offered as candidates.
						if (full.Invoices == null || full.Invoices.Count == 0)
						{
							full.RelatedInvoices = "Unable to find any invoices or payments associated with this transaction";

							QueryModifier possiblesQm = new QueryModifier();
							// The filter value comes from AuthorizedAmount.ToString(), so it
							// follows the current culture's decimal format.
							possiblesQm.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("Amount", "System.Decimal", full.AuthorizedAmount.ToString()));
							possiblesQm.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("TransactionId", "System.String", null));
							full.PossiblePayments = Payment.App.Search(possiblesQm).PagedData;

						}
					}
					else
					{
						// Without a reference, invoices are looked up directly by this row's ID
						// and replace any list already on the object.
						full.Invoices = Invoice.App.GetByTransactionDetailID(TransactionDetailID);

						if (full.Invoices != null)
						{
							
							foreach (var inv in full.Invoices)
							{
								full.RelatedInvoices += string.Format("{0}, {1:C2}", inv.InvoiceNumber, inv.Amount);
							}

						}

						if (full.PaymentID.HasValue)
						{
							// Mirrors the referenced branch using this row's own payment, but does
							// not set ReferenceTypeOfPayment.
							PaymentTypeExternal.Full payment = PaymentTypeExternal.App.GetByPaymentID(full.PaymentID.Value, null).FirstOrDefault();
							if (payment != null)
							{
								full.ExternalPaymentProfileID = payment.ExternalPaymentProfileID;
								full.ExternalPaymentProfile = ExternalPaymentProfile.App.GetFull(payment.ExternalPaymentProfileID);
								full.ExternalPaymentProfileTitle = string.Format("{0} ({1})", full.ExternalPaymentProfile.SubType, full.ExternalPaymentProfile.QuickIdentifier);
								full.TypeOfPayment = full.ExternalPaymentProfile.TypeOfPayment;
								full.SubType = full.ExternalPaymentProfile.SubType;
								full.QuickIdentifier = full.ExternalPaymentProfile.QuickIdentifier;
								full.ExternalPaymentProfileLogStatus = full.ExternalPaymentProfile.LogStatus;
								full.ExternalPaymentProfileLogIsError = full.ExternalPaymentProfile.LogIsError;
							}
						}
						
					}

					// Only the exact status text Insufficient Funds turns on the replenish button.
					if (!string.IsNullOrEmpty(full.ExternalPaymentProfileLogStatus))
					{
						if (full.ExternalPaymentProfileLogStatus == "Insufficient Funds")
							full.ShowReplenishFundsButton = true;
					}

					// Set for every row returned by this method, whichever branch ran.
					full.ApplyRefundToInvoices = true;

					// Manual allocation is offered when this row's settled amount, without sign,
					// differs from the referenced row's settled amount and that row spans more
					// than one invoice. Example: a -30 refund against a referenced 100 split over
					// two invoices gives 30 != 100, so the flag is set; a -100 refund would not
					// set it. Rows without a reference keep ReferenceInvoices null and never
					// qualify.
					if (Math.Abs(full.SettledAmount) != full.ReferenceSettledAmount && full.ReferenceInvoices != null && full.ReferenceInvoices.Count > 1
					)
					{
						full.ShowManualAllocation = true;
					}

					return full;

				}

			}
			
			public static List<string> UniqueCurrentStatuses()
			{

				using (PlatformDataContext ctx = NewDataContext)
				{
					// A correlated subquery picks, for each detail row, the status of its newest
					// log; rows without logs yield null, which can appear once in the distinct
					// result.
					var currentStatuses = from td in ctx.tw_TransactionDetails
										  select (from tdl in ctx.tw_TransactionDetailLogs
												  where tdl.TransactionDetailID == td.TransactionDetailID
												  orderby tdl.LogDateTime descending
												  select tdl.TransactionStatus).FirstOrDefault();

					// Distinct and ToList run in SQL and materialize before the context is
					// disposed.
					return currentStatuses.Distinct().ToList();
				}
			}
			
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection LiterallyJustMarkAsResolved(Guid TransactionDetailID)
			{
				// Rejects an empty GUID, then loads the row, sets only Resolved and saves; no
				// payment, invoice or log records change.
				ValidateParameter.EnsureGuidIsNotEmpty<App>(TransactionDetailID, "TransactionDetailID", "LiterallyJustMarkAsResolved", true);
				var full = TransactionDetail.App.Get(TransactionDetailID);
				full.Resolved = true;
				return TransactionDetail.App.Update(full);
			}

			/// <summary>
			/// Two-step call. With Confirmed null it only returns a confirmation prompt; with
			/// Confirmed true it reverses the original payment's invoice applications, optionally
			/// re-runs the payment on a saved profile, and marks the row resolved, all in one
			/// scope. With Confirmed false nothing happens and the empty success collection is
			/// returned.
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection MarkAsResolved(Guid TransactionDetailID, bool ReRunPayment, Guid PaymentID, string CurrentLogStatus, Guid ExternalPaymentProfileID, bool? Confirmed, bool ExternalPaymentProfileLogIsError, Dictionary<Guid, decimal> ManualInvoicesAndAmounts)
			{
				Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				ValidateParameter.EnsureGuidIsNotEmpty<App>(TransactionDetailID, "TransactionDetailID", "MarkAsResolved", true);
				ValidateParameter.EnsureGuidIsNotEmpty<App>(PaymentID, "PaymentID", "MarkAsResolved", true);

				// A rerun needs a payment profile to charge, so its ID is checked only in that
				// case.
				if (ReRunPayment)
					ValidateParameter.EnsureGuidIsNotEmpty<App>(ExternalPaymentProfileID, "ExternalPaymentProfileID", "MarkAsResolved", true);

				// A rerun is refused while the payment profile's last log is an error; this return
				// comes before any confirmation prompt is built.
				if (ExternalPaymentProfileLogIsError && ReRunPayment)
				{
					results.AddResult("", "Cannot re-run payment until payment method issue has been resolved");
					return results;
				}

				// The prompt lists the steps that will run, with the rerun step only when
				// ReRunPayment is set; the caller repeats the call with Confirmed true to act.
				if (!Confirmed.HasValue)
				{
					if (ReRunPayment)
					{
						results += new Galsanex.Common.Lib.Validation.ValidationResult()
						{
							ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm,
							ReturnAnyConfirmationResult = true,
							Message = "Are you sure you want to: 1. Mark this transaction as resolved? 2. Reverse original payment on relevant invoice(s)? 3. Re-Run the original payment?"
						};
					}
					else
					{
						results += new Galsanex.Common.Lib.Validation.ValidationResult()
						{
							ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm,
							ReturnAnyConfirmationResult = true,
							Message = "Are you sure you want to: 1. Mark this transaction as resolved? 2. Reverse original payment on relevant invoice(s)?"
						};
					}
				}
				else if (Confirmed == true)
				{
					// All database writes below share one read-committed TransactionScope. It
					// commits only through trans.Complete at the end, so an early return or any
					// failure rolls every change back.
					using (TransactionScope trans = TransactionHelper.NewReadCommitted())
					{

					TransactionDetail.Full full = TransactionDetail.App.GetFull(TransactionDetailID);

					// Applications of the original payment, each with its invoice and payment
					// loaded; with none, no reversal is posted and the row is simply marked
					// resolved further down.
					List<PaymentAppliedToInvoice.Full> pymtAppliedToInvoices = PaymentAppliedToInvoice.App.GetByPaymentIDWithInvoiceAndPayment(PaymentID, null);
					

					if (pymtAppliedToInvoices != null && pymtAppliedToInvoices.Count() > 0)
					{
						// The reversal is posted against the first application's invoice and
						// parented like the original payment, even when several invoices are
						// involved; the per-invoice split travels separately in amountsToApply.
						Invoice.Full invoice = pymtAppliedToInvoices.Select(x => x.Invoice).FirstOrDefault();
						Payment.Full origPayment = pymtAppliedToInvoices.Select(x => x.Payment).FirstOrDefault();

						// The default split negates each original application: 60 on A and 40 on B
						// become {A: -60, B: -40}. ToDictionary throws ArgumentException if two
						// applications share an InvoiceID.
						Dictionary<Guid, decimal> amountsToApply = pymtAppliedToInvoices.Select(x => new KeyValuePair<Guid, decimal>(x.InvoiceID, x.Amount * -1)).ToDictionary(x => x.Key, x => x.Value);
	
						// Reverses the settled amount, not the authorized one.
						decimal amountToReverse = full.SettledAmount;

						if (ManualInvoicesAndAmounts != null)
						{
							//need to handle the amounts passed into the invoices and conpare to the total Settled amount
							if (Math.Abs(amountToReverse) != Math.Abs(ManualInvoicesAndAmounts.Sum(x => x.Value)))
							{
								// Totals are compared without sign, so a refund of -100 matches a
								// manual split of {A: 60, B: 40} as well as {A: -60, B: -40}.
								results.AddResult("", string.Format("Refund amount is for {0:C}, manual allocation total is {1:C}. These totals must match", Math.Abs(amountToReverse), Math.Abs(ManualInvoicesAndAmounts.Sum(x => x.Value))));
							}

							//need to check that the amount to allocate isnt higher than the amounts applied
							foreach (var kvp in ManualInvoicesAndAmounts)
							{
								var invId = kvp.Key;
								decimal amt = kvp.Value;

								// A manual amount may not exceed what the original payment applied
								// to that invoice; 70 for A fails when 60 was applied. The invoice
								// number shown comes from the first matching application and is
								// blank when the key matched none.
								if (pymtAppliedToInvoices.Where(x => x.InvoiceID == invId).Sum(x => x.Amount) < amt)
								{
									results.AddResult("", string.Format("Payment amount allocated to {0} is greater than the amount applied to the invoice. Reduce the amount allocated to {0}", pymtAppliedToInvoices.Where(x => x.InvoiceID == invId).Select(x => x.Invoice.InvoiceNumber).FirstOrDefault()));
								}
							}
							//need to check the decimal staying the same
							if (BitConverter.GetBytes(decimal.GetBits(ManualInvoicesAndAmounts.Sum(x => x.Value))[3])[2] > 2)
							{
								// The test above reads the scale of the manual total.
								// decimal.GetBits returns four ints, the last holding the scale in
								// bits 16 to 23, which is byte 2 of BitConverter's output on
								// little-endian machines. 10.005m has scale 3 and is refused;
								// 10.500m also carries scale 3 and is refused although its value
								// needs two places.
								results.AddResult("", string.Format("Manual allocation amount must only contain two decimal palces max."));
							}


							// All manual-allocation messages are gathered before this single
							// return, so the caller sees them together; the scope is left
							// uncompleted.
							if (!results.WasSuccessful) return results;

							// The manual split replaces the default one exactly as given, signs
							// included.
							amountsToApply = ManualInvoicesAndAmounts;

						}
						else
						{
							// Without a manual split, the negated applications must equal the
							// signed settled amount. Example: applications 60 and 40 give -100,
							// which matches a settled -100; a settled -30 does not.
							if (amountsToApply.Sum(x => x.Value) != amountToReverse)
							{

								// A mismatch across several invoices cannot be split
								// automatically, so the caller is sent to manual allocation.
								if ( pymtAppliedToInvoices.Count > 1)
								{

									results.AddResult("", "Multiple Invoices are asociated with the original payment, please manuall alocate the returned amount");
									return results;

								}

								// With a single invoice the split is dropped, and
								// ApplyNewPaymentToInvoice receives null for it.
								amountsToApply = null;
							}
						}

						if (origPayment != null)
						{
							FinalizeAuthNetTransactionPayload finalizePayload = new FinalizeAuthNetTransactionPayload();

							PaymentTypeAdjustment adjustment = PaymentTypeAdjustment.App.New();
							// Negative whatever the sign of the settled amount: -30 and 30 both
							// become -30. The reason text carries the status passed in by the
							// caller.
							adjustment.AdjustmentAmount = Math.Abs(amountToReverse) * -1;
							adjustment.Reason = string.Format("Original payment marked as {0}", CurrentLogStatus);

							Guid? paymentPaymentID;
							paymentPaymentID = null;
							
							// Posts the reversal as an Adjustment dated at the original submission
							// and tagged with the gateway transaction ID. Whatever comes back in
							// paymentPaymentID later replaces this row's PaymentID.
							results += Payment.App.ApplyNewPaymentToInvoice(out finalizePayload, Math.Abs(amountToReverse) * -1, invoice.InvoiceID, origPayment.ParentID, origPayment.ParentSystemClassID, "Adjustment", null, null, null, null, adjustment, null, full.SubmitDateTime, full.ExternalTransactionID, out paymentPaymentID, null, "Adjustment to Resolve Return/Refund", null, amountsToApply, invoice.InvoiceNumber);

							if (results.WasSuccessful && ReRunPayment)
							{
								// The rerun charges the original positive amounts, e.g. {A: 60, B:
								// 40}. It goes through a new external payment built from the
								// chosen profile's customer and payment profile IDs, including the
								// JalmeVo pair.
								var amountToApply = pymtAppliedToInvoices.Select(x => new KeyValuePair<Guid, decimal>(x.InvoiceID, x.Amount)).ToDictionary(x => x.Key, x => x.Value);
								PaymentTypeExternal.Full external = new PaymentTypeExternal.Full(PaymentTypeExternal.App.NewWithExternalPaymentProfileID(ExternalPaymentProfileID));
								ExternalPaymentProfile.Full epp = ExternalPaymentProfile.App.GetFull(ExternalPaymentProfileID);
								external.CustomerProfileID = epp.CustomerProfileID;
								external.PaymentProfileID = epp.PaymentProfileID;
								external.JalmeVoCustomerProfileID = epp.JalmeVoCustomerProfileID;
								external.JalmeVoPaymentProfileID = epp.JalmeVoPaymentProfileID;
								FinalizeAuthNetTransactionPayload finalizePayloadRerun = new FinalizeAuthNetTransactionPayload();

								Guid? paymentPaymentID2;
								paymentPaymentID2 = null;

								results += Payment.App.ApplyNewPaymentToInvoice(out finalizePayloadRerun, Math.Abs(amountToReverse), invoice.InvoiceID, origPayment.ParentID, origPayment.ParentSystemClassID, "Saved Payment Method", null, null, null, null, null, null, DateTime.Now, null, out paymentPaymentID2, null, "Re-Run Payment", external, amountToApply, invoice.InvoiceNumber);

								// A successful posting finalizes the gateway transaction through
								// its payload; a failed one has that payload voided instead.
								if (results.WasSuccessful)
								{
									results += Payment.App.FinalizeAuthnetTransaction(finalizePayloadRerun);
								}
								else
								{
									Payment.App.VoidAuthnetTransaction(finalizePayloadRerun);
								}

								if (results.WasSuccessful)
								{
									// Blocks the calling thread for ten seconds, inside the open
									// scope, before reading the new gateway transaction back.
									// ReconcileAuthnetTransaction then records it with the new
									// payment and this row as its referenced detail; its returned
									// results are not added to results.
									System.Threading.Thread.Sleep(10000);

									if (finalizePayloadRerun != null) ReconcileAuthnetTransaction(finalizePayloadRerun.TransactionId, paymentPaymentID2, full.TransactionDetailID);
								}

							}

							// The reversal payment's ID replaces the row's PaymentID only when
							// every step so far succeeded.
							if (results.WasSuccessful && paymentPaymentID.HasValue)
							{
								//store the new payment on the transaction detail and save it
								full.PaymentID = paymentPaymentID.Value;
								results += TransactionDetail.App.Update(full);
							}



						}
					}



					if (results.WasSuccessful)
					{
						// The row is reloaded before Resolved is set, so this save starts from the
						// stored values, including any PaymentID saved just above.
						TransactionDetail to_Update = TransactionDetail.App.Get(TransactionDetailID);

						to_Update.Resolved = true;
						results += TransactionDetail.App.Update(to_Update);
					}

					// Reached only in the confirmed path; one failed result anywhere leaves the
					// whole scope uncommitted.
					if (results.WasSuccessful)
						trans.Complete();

					}
				}

				return results;
				
			}


			public static PagedResult<TransactionDetail.Full> GetUnresolved(QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = TransactionDetail.NewDataContext)
				{
					modifier = modifier ?? new QueryModifier();
					// The Resolved filter goes through the modifier, while the status and link
					// filters below are applied to the query itself.
					modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("Resolved", "System.Bool", "false"));

					// Keeps rows whose newest log status, the CurrentLogStatus selection, is one
					// of the listed gateway statuses.
					var model = search_query(ctx, modifier).Where(x => x.CurrentLogStatus == "communicationError" || x.CurrentLogStatus == "declined" || x.CurrentLogStatus == "couldNotVoid" || x.CurrentLogStatus == "generalError" || x.CurrentLogStatus == "underReview" || x.CurrentLogStatus == "failedReview" || x.CurrentLogStatus == "approvedReview" || x.CurrentLogStatus == "settlementError" || x.CurrentLogStatus == "returnedItem" || x.CurrentLogStatus == "FDSPendingReview" || x.CurrentLogStatus == "FDSAuthorizedPendingReview" || x.CurrentLogStatus == "settlementError" || x.CurrentLogStatus == "refundSettledSuccessfully");

					// Like SearchJalmeVoOnly, keeps only rows with a payment or a
					// referenced-detail ID.
					model = model.Where(x => x.PaymentID != null || x.ExternalReferenceTransactionDetailID != null);
					return model.Apply(ctx, modifier);

				}
				
			}
			

			
			/// <summary>
			/// Finds the most relevant logs for a given TransactionDetailID
			/// relevant is defined as a flat list of one log of each status
			/// </summary>
			public static ConsolidatedShape GetConsolidated(Guid TransactionDetailID)
			{

				// Builds a timeline of status rows from three sources: this row's logs, the
				// referenced row's logs, and the payment-profile logs. All of them are sorted
				// newest first at the end.
				var consolidatedShape = new ConsolidatedShape();

				TransactionDetail.Full to_consolidate = TransactionDetail.App.GetFull(TransactionDetailID);

				// Payment-profile logs are gathered for this row, its referenced row and its
				// profile together.
				List<ExternalPaymentProfileLog.Full> profileLogs = ExternalPaymentProfileLog.App.GetRelevantLogs(TransactionDetailID, to_consolidate.ExternalReferenceTransactionDetailID, to_consolidate.ExternalPaymentProfileID);

				if (to_consolidate != null)
				{
					// Header values come from this row and may be overwritten below by the
					// referenced row's submission time.
					consolidatedShape.SubmittedOn = to_consolidate.SubmitDateTime;
					consolidatedShape.PaymentID = to_consolidate.PaymentID;
					consolidatedShape.TransactionDetailID = to_consolidate.TransactionDetailID;
					consolidatedShape.TransactionId = to_consolidate.TransactionId;
					consolidatedShape.ExternalTransactionID = to_consolidate.ExternalTransactionID;

					if (to_consolidate.TransactionDetailLogs != null)
					{


						// GroupBy keeps the earliest log of each status. Example: authorized at
						// 9:00, authorized at 9:05 and settled at 10:00 yield authorized 9:00 and
						// settled 10:00.
						var statusLogs = to_consolidate.TransactionDetailLogs.GroupBy(x => x.TransactionStatus, (key, group) => group.OrderBy(o => o.LogDateTime).First()).ToList();
						
						consolidatedShape.Rows = new List<ConsolidatedShapeRow>();

						foreach (var log in statusLogs.OrderByDescending(x => x.LogDateTime))
						{
							string titleToUse = log.TransactionStatus;
							
							// When a reference exists, titles are prefixed with this row's gateway
							// ID to tell them apart from the referenced row's entries.
							if (to_consolidate.ExternalReferenceTransactionDetailID.HasValue)
								titleToUse = string.Format("{0}: {1}", to_consolidate.ExternalTransactionID, log.TransactionStatus);

							var row = new ConsolidatedShapeRow
							{
								BarColor = AuthNetTransactionStatusPickList.GetColor(log.TransactionStatus),
								OccurredOn = Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(log.LogDateTime),
								Title = titleToUse,
								TransactionDetailLogID = log.TransactionDetailLogID,
							};

							consolidatedShape.Rows.Add(row);
						}
					}

					// An ID equal to Guid.Empty is treated like no reference.
					if (to_consolidate.ExternalReferenceTransactionDetailID.HasValue && to_consolidate.ExternalReferenceTransactionDetailID.Value != Guid.Empty)
					{
						Galsanex.Platform.Application.TransactionDetail.Full foundFullRef = GetFull(to_consolidate.ExternalReferenceTransactionDetailID.Value);
						// The referenced row's submission time wins when that row exists;
						// otherwise the earlier value stays.
						consolidatedShape.SubmittedOn = foundFullRef?.SubmitDateTime ?? consolidatedShape.SubmittedOn;
						consolidatedShape.SubmittedTransactionID = foundFullRef?.ExternalTransactionID;

						if (foundFullRef?.TransactionDetailLogs != null)
						{


							// Same earliest-per-status rule as above, always prefixed with the
							// referenced row's gateway ID.
							var statusLogs = foundFullRef.TransactionDetailLogs.GroupBy(x => x.TransactionStatus, (key, group) => group.OrderBy(o => o.LogDateTime).First()).ToList();

							foreach (var log in statusLogs)
							{
								var row = new ConsolidatedShapeRow
								{
									BarColor = AuthNetTransactionStatusPickList.GetColor(log.TransactionStatus),
									OccurredOn = Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(log.LogDateTime),
									Title = string.Format("{0}: {1}", foundFullRef.ExternalTransactionID, log.TransactionStatus),
									TransactionDetailLogID = log.TransactionDetailLogID,
								};

								consolidatedShape.Rows.Add(row);
							}
						}
					}
					

				}

				if (profileLogs != null && profileLogs.Count > 0)
				{
					// Profile logs keep the newest entry per status, unlike the detail logs. Their
					// times are used as stored, while detail-log times pass through
					// NormalizeToClientTimezone.
					var statusLogs = profileLogs.GroupBy(x => x.Status, (key, group) => group.OrderByDescending(o => o.LogDateTime).First()).ToList();


					foreach (var log in statusLogs)
					{
						// Color follows the log's Error flag, and TransactionDetailLogID carries
						// the profile log's own ID for these rows.
						var row = new ConsolidatedShapeRow
						{
							BarColor = log.Error ? "Red" : "Green",
							OccurredOn = log.LogDateTime,
							Title = "Payment Profile: " + log.Status,
							TransactionDetailLogID = log.ExternalPaymentProfileLogID,
						};

						consolidatedShape.Rows.Add(row);
					}
				}




				// FINAL SORT!
				consolidatedShape.Rows = consolidatedShape.Rows.OrderByDescending(x => x.OccurredOn).ToList();

				// Rows from the three sources are now interleaved by OccurredOn, newest first.
				return consolidatedShape;
			}


        /// <summary>
        /// Gets all TransactionDetail objects with the specified ExternalTransactionID
        /// </summary>
		public static PagedResult<TransactionDetail.Full> GetByExternalTransactionID(string ExternalTransactionID, QueryModifier modifier = null)
		{
			modifier = modifier ?? new QueryModifier();
			modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ExternalTransactionID", "System.String", ExternalTransactionID));
			// Reconciliation relies on this lookup both to find an existing row for a gateway ID
			// and to resolve references.
			return Search(modifier);
		}
		
			/// <summary>
			/// Creates placeholder records for a transaction that has no known payment.
			/// This method creates a new Payment (and payment specific tables), Invoice, PaymentSchedule, and PaymentAppliedToInvoice for the unknown family
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection CreateUnknownInvoiceForTransactionDetail(out Guid? PaymentID, TransactionDetail.Full DetailFull, string PaymentType, getTransactionDetailsResponse details_response)
			{
				using (var scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
				{
					var results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

					Galsanex.Platform.Application.Family.Full defaultFamily = Galsanex.Platform.Application.Family.App.GetUnknownFamily();

					Galsanex.Platform.Application.Payment payment = Galsanex.Platform.Application.Payment.App.New();
					// The out value is set from the new record before anything is saved, so it
					// holds an ID even when a later step fails; ReconcileAuthnetTransaction uses
					// it only on success.
					PaymentID = payment.PaymentID;

					// The payment takes the settled amount, the submission time as text and the
					// gateway transaction ID, and is parented on the unknown family.
					Galsanex.Platform.Application.Payment.Full obj = new Galsanex.Platform.Application.Payment.Full(new Galsanex.Platform.Application.Data.tw_Payment
					                                                                                                   {
					                                                                                                   	Amount = DetailFull.SettledAmount,
					                                                                                                   	Created = payment.Created,
					                                                                                                   	CreatedBy = payment.CreatedBy,
					                                                                                                   	Modified = payment.Modified,
					                                                                                                   	ModifiedBy = payment.ModifiedBy,
					                                                                                                   	ParentID = defaultFamily.FamilyID,
					                                                                                                   	ParentSystemClassID = new Galsanex.Platform.Application.Family().GetSystemClassId(),
					                                                                                                   	PaymentDate = DetailFull.SubmitDateTime.ToProperString(),
					                                                                                                   	PaymentID = payment.PaymentID,
					                                                                                                   	PaymentType = PaymentType,
					                                                                                                   	TransactionId = DetailFull.ExternalTransactionID,
					                                                                                                   });

					results += Payment.App.Update(obj);

					if (results.WasSuccessful)
					{
						if (PaymentType == "creditCard")
						{
							// The as cast yields null when the payment item is not a masked card;
							// card type then becomes Unknown and the last four stays empty.
							var transactionResponse = details_response.transaction.payment.Item as creditCardMaskedType;

							Galsanex.Platform.Application.PaymentTypeCreditCard paymentCC = Galsanex.Platform.Application.PaymentTypeCreditCard.App.NewWithPaymentID(obj.PaymentID);
							// LastFour keeps the final four characters: XXXX1111 gives 1111, while
							// a number shorter than four is kept whole. With no billTo, NameOnCard
							// becomes a single space, since null strings concatenate as empty.
							Galsanex.Platform.Application.PaymentTypeCreditCard objCC = new Galsanex.Platform.Application.PaymentTypeCreditCard(new Galsanex.Platform.Application.Data.tw_PaymentTypeCreditCard
							                                                                                                     {
							                                                                                                     	CardType = transactionResponse == null ? "Unknown" : transactionResponse.cardType,
							                                                                                                     	Created = paymentCC.Created,
							                                                                                                     	CreatedBy = paymentCC.CreatedBy,
							                                                                                                     	LastFour = transactionResponse == null ? "" : transactionResponse.cardNumber.Substring(Math.Max(0, transactionResponse.cardNumber.Length - 4)),
							                                                                                                     	Modified = paymentCC.Modified,
							                                                                                                     	ModifiedBy = paymentCC.ModifiedBy,
							                                                                                                     	NameOnCard = details_response?.transaction?.billTo?.firstName + " " + details_response?.transaction?.billTo?.lastName,
							                                                                                                     	PaymentID = paymentCC.PaymentID,
							                                                                                                     	PaymentTypeCreditCardID = paymentCC.PaymentTypeCreditCardID,
							                                                                                                     	RecurCode = paymentCC.RecurCode
							                                                                                                     });

							results += Galsanex.Platform.Application.PaymentTypeCreditCard.App.Update(objCC);
						}
						else if (PaymentType == "eCheck")
						{
							// The eCheck branch reads account type, bank name and name on account
							// from the masked bank account.
							var transactionResponse = details_response.transaction.payment.Item as bankAccountMaskedType;

							Galsanex.Platform.Application.PaymentTypeAch paymentE = Galsanex.Platform.Application.PaymentTypeAch.App.NewWithPaymentID(obj.PaymentID);
							Galsanex.Platform.Application.PaymentTypeAch objE = new Galsanex.Platform.Application.PaymentTypeAch(new Galsanex.Platform.Application.Data.tw_PaymentTypeAch
							                                                                                  {
							                                                                                  	AccountType = transactionResponse.accountType.ToString(),
							                                                                                  	BankName = transactionResponse.bankName,
							                                                                                  	Created = paymentE.Created,
							                                                                                  	CreatedBy = paymentE.CreatedBy,
							                                                                                  	Modified = paymentE.Modified,
							                                                                                  	ModifiedBy = paymentE.ModifiedBy,
							                                                                                  	NameOnAccount = transactionResponse.nameOnAccount,
							                                                                                  	PaymentID = paymentE.PaymentID,
							                                                                                  	PaymentTypeAchID = paymentE.PaymentTypeAchID
							                                                                                  });

							results += Galsanex.Platform.Application.PaymentTypeAch.App.Update(objE);
						}
						else
						{
							// Any other payment type, including the empty string for an
							// unrecognized item, becomes an Unknown Payment; OtherPaymentType
							// falls back to Unknown when the type is empty.
							Galsanex.Platform.Application.PaymentTypeOther paymentO = Galsanex.Platform.Application.PaymentTypeOther.App.New();
							Galsanex.Platform.Application.PaymentTypeOther objO = new Galsanex.Platform.Application.PaymentTypeOther(new Galsanex.Platform.Application.Data.tw_PaymentTypeOther
							                                                                                        {
							                                                                                        	AccountNumber = "",
							                                                                                        	Created = paymentO.Created,
							                                                                                        	CreatedBy = paymentO.CreatedBy,
							                                                                                        	Modified = paymentO.Modified,
							                                                                                        	ModifiedBy = paymentO.ModifiedBy,
							                                                                                        	Name = "Unknown Payment",
							                                                                                        	Note = "Created for External TransactionId " + DetailFull.ExternalTransactionID,
							                                                                                        	OtherPaymentType = !string.IsNullOrEmpty(PaymentType) ? PaymentType : "Unknown",
							                                                                                        	PaymentID = obj.PaymentID,
							                                                                                        	PaymentTypeOtherID = paymentO.PaymentTypeOtherID
							                                                                                        });

							results += Galsanex.Platform.Application.PaymentTypeOther.App.Update(objO);

						}

						if (results.WasSuccessful)
						{
							Galsanex.Platform.Application.Invoice i = Galsanex.Platform.Application.Invoice.App.New();
							// The invoice amount and subtotal equal the payment amount, and a
							// negative settled amount makes it a credit memo. It gets a generated
							// number and is owned by the unknown family; the remaining fields are
							// copied from the freshly created template i.
							Galsanex.Platform.Application.Invoice.Full fullI = new Galsanex.Platform.Application.Invoice.Full(new Galsanex.Platform.Application.Data.tw_Invoice
							                                                                                    {
							                                                                                    	Amount = obj.Amount,
							                                                                                    	DisplayNote = i.DisplayNote,
							                                                                                    	DueDate = i.DueDate,
							                                                                                    	FamilyID = defaultFamily.FamilyID,
							                                                                                    	InvoiceDescription = "Unknown invoice for TransactionId: " + DetailFull.ExternalTransactionID,
							                                                                                    	InvoiceNumber = Galsanex.Platform.Application.Invoice.App.GenerateInvoiceNumber(null),
							                                                                                    	IsCreditMemo = DetailFull.SettledAmount < 0 ? true : false,
							                                                                                    	OwnerDescription = defaultFamily.AccountTitle,
							                                                                                    	OwnerID = defaultFamily.FamilyID,
							                                                                                    	OwnerSystemClassID = new Galsanex.Platform.Application.Family().GetSystemClassId(),
							                                                                                    	SubTotal = obj.Amount,
							                                                                                    	Terms = "Unknown Terms",
							                                                                                    	TypeCode = "Client Unknown",
							                                                                                    	ExternalInvoiceNumber = i.ExternalInvoiceNumber,
							                                                                                    	AllowOnlinePayments = i.AllowOnlinePayments,
							                                                                                    	AutoPaymentInformationID = i.AutoPaymentInformationID,
							                                                                                    	AutoPayments = i.AutoPayments,
							                                                                                    	BillingAddress1 = i.BillingAddress1,
							                                                                                    	BillingAddress2 = i.BillingAddress2,
							                                                                                    	BillingCity = i.BillingCity,
							                                                                                    	BillingCompany = i.BillingCompany,
							                                                                                    	BillingCountry = i.BillingCountry,
							                                                                                    	BillingEmail = i.BillingEmail,
							                                                                                    	BillingFirstName = i.BillingFirstName,
							                                                                                    	BillingInvoiceContactInformationID = i.BillingInvoiceContactInformationID,
							                                                                                    	BillingLastName = i.BillingLastName,
							                                                                                    	BillingPhoneNumber = i.BillingPhoneNumber,
							                                                                                    	BillingPostalCode = i.BillingPostalCode,
							                                                                                    	BillingRegion = i.BillingRegion,
							                                                                                    	Created = i.Created,
							                                                                                    	CreatedBy = i.CreatedBy,
							                                                                                    	Deleted = i.Deleted,
							                                                                                    	DeliveryMethodType = i.DeliveryMethodType,
							                                                                                    	InvoiceDate = i.InvoiceDate,
							                                                                                    	InvoiceID = i.InvoiceID,
							                                                                                    	InvoiceTemplateID = i.InvoiceTemplateID,
							                                                                                    	LastRemindedDate = i.LastRemindedDate,
							                                                                                    	Modified = i.Modified,
							                                                                                    	ModifiedBy = i.ModifiedBy,
							                                                                                    	PaymentPlanID = i.PaymentPlanID,
							                                                                                    	PurchaseOrderNumber = i.PurchaseOrderNumber,
							                                                                                    	ShippingAddress1 = i.ShippingAddress1,
							                                                                                    	ShippingAddress2 = i.ShippingAddress2,
							                                                                                    	ShippingAmount = i.ShippingAmount,
							                                                                                    	ShippingCity = i.ShippingCity,
							                                                                                    	ShippingCompany = i.ShippingCompany,
							                                                                                    	ShippingCountry = i.ShippingCountry,
							                                                                                    	ShippingEmail = i.ShippingEmail,
							                                                                                    	ShippingFirstName = i.ShippingFirstName,
							                                                                                    	ShippingInvoiceContactInformationID = i.ShippingInvoiceContactInformationID,
							                                                                                    	ShippingLastName = i.ShippingLastName,
							                                                                                    	ShippingPhoneNumber = i.ShippingPhoneNumber,
							                                                                                    	ShippingPostalCode = i.ShippingPostalCode,
							                                                                                    	ShippingRegion = i.ShippingRegion,
							                                                                                    	StatementTemplateID = i.StatementTemplateID,
							                                                                                    	TaxAmount1 = i.TaxAmount1,
							                                                                                    	TaxAmount2 = i.TaxAmount2,
							                                                                                    	ToSend = i.ToSend
							                                                                                    });

						
							// The line's accounting item is the one marked Default among items for
							// the unknown.charge line type.
							AccountingItem.Full defaultAccountingItem = Galsanex.Platform.Application.AccountingItem.App.GetByInvoiceLineItemType("unknown.charge").Where(x => x.Default).FirstOrDefault();
							InvoiceLineItem invoiceLine = InvoiceLineItem.App.New();

							// A single line with quantity 1 and rate and total equal to the
							// payment amount, so the invoice total matches the line.
							InvoiceLineItem.Full il = new InvoiceLineItem.Full(new Galsanex.Platform.Application.Data.tw_InvoiceLineItem
							                                                                                                               {
							                                                                                                               	AccountingClassID = defaultAccountingItem.DefaultAccountingClassID,
							                                                                                                               	AccountingItemID = defaultAccountingItem.AccountingItemID,
							                                                                                                               	Adjustment = invoiceLine.Adjustment,
							                                                                                                               	Created = invoiceLine.Created,
							                                                                                                               	CreatedBy = invoiceLine.CreatedBy,
							                                                                                                               	Description = "Unknown Charge (" + DetailFull.ExternalTransactionID + ")",
							                                                                                                               	InvoiceID = fullI.InvoiceID,
							                                                                                                               	InvoiceLineItemID = invoiceLine.InvoiceLineItemID,
							                                                                                                               	Modified = invoiceLine.Modified,
							                                                                                                               	ModifiedBy = invoiceLine.ModifiedBy,
							                                                                                                               	Order = 10,
							                                                                                                               	Quantity = 1,
							                                                                                                               	Rate = obj.Amount,
							                                                                                                               	TotalAmount = obj.Amount
							                                                                                                               });

							// The invoice and its line are saved in one Update call.
							results += Invoice.App.Update(fullI, new List<InvoiceLineItem>() { il });

							if (results.WasSuccessful)
							{
								Galsanex.Platform.Application.PaymentSchedule paymentEmpty = Galsanex.Platform.Application.PaymentSchedule.App.New();

								// One schedule entry for the full invoice amount, due on the
								// invoice date.
								Galsanex.Platform.Application.PaymentSchedule.Full schedule = new Galsanex.Platform.Application.PaymentSchedule.Full(new Galsanex.Platform.Application.Data.tw_PaymentSchedule
								                                                                                               {
								                                                                                               	AmountDue = fullI.Amount,
								                                                                                               	Created = paymentEmpty.Created,
								                                                                                               	CreatedBy = paymentEmpty.CreatedBy,
								                                                                                               	InvoiceID = fullI.InvoiceID,
								                                                                                               	LastRemindedDate = paymentEmpty.LastRemindedDate,
								                                                                                               	Modified = paymentEmpty.Modified,
								                                                                                               	ModifiedBy = paymentEmpty.ModifiedBy,
								                                                                                               	Note = paymentEmpty.Note,
								                                                                                               	NotifyDaysBefore = paymentEmpty.NotifyDaysBefore,
								                                                                                               	PaymentDueDate = fullI.InvoiceDate,
								                                                                                               	PaymentScheduleID = paymentEmpty.PaymentScheduleID
								                                                                                               });

								results += Galsanex.Platform.Application.PaymentSchedule.App.Update(schedule);

								if (results.WasSuccessful)
								{
									Galsanex.Platform.Application.PaymentAppliedToInvoice appliedPayment = Galsanex.Platform.Application.PaymentAppliedToInvoice.App.New();
									// Applies the whole invoice amount to the new payment, so the
									// placeholder payment and invoice offset each other.
									Galsanex.Platform.Application.PaymentAppliedToInvoice.Full payInvoice = new Galsanex.Platform.Application.PaymentAppliedToInvoice.Full(new Galsanex.Platform.Application.Data.tw_PaymentAppliedToInvoice
									                                                                                                                                 {
									                                                                                                                                 	Amount = fullI.Amount,
									                                                                                                                                 	Created = appliedPayment.Created,
									                                                                                                                                 	CreatedBy = appliedPayment.CreatedBy,
									                                                                                                                                 	InvoiceID = fullI.InvoiceID,
									                                                                                                                                 	Modified = appliedPayment.Modified,
									                                                                                                                                 	ModifiedBy = appliedPayment.ModifiedBy,
									                                                                                                                                 	Note = "Unknown from TransactionId " + DetailFull.ExternalTransactionID,
									                                                                                                                                 	PaymentAppliedToInvoiceID = appliedPayment.PaymentAppliedToInvoiceID,
									                                                                                                                                 	PaymentID = obj.PaymentID
									                                                                                                                                 });

									results += Galsanex.Platform.Application.PaymentAppliedToInvoice.App.Update(payInvoice);
								}

							}
							

						}

					}

					// The scope commits only when the whole chain succeeded; otherwise every
					// record created here is rolled back.
					if (results.WasSuccessful)
					{
						scope.Complete();
					}

					return results;
				}

			}


			/// <summary>
			/// Create new TransactionDetail
			/// and check the API to insert the data
			/// Create/Update PaymentTypeOther/CC/ECheck
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection ReconcileAuthnetTransaction(string ExternalTransactionID, Guid? PaymentID = null, Guid? ExternalReferenceTransactionDetailID = null)
			{
				// Fetches one gateway transaction and creates or refreshes its row, then adds a
				// status log and, where a profile and reference exist, payment-profile logs.
				// Errors are returned in the collection rather than thrown by this method.
				var results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				// On a site flagged as testing, the method stops here with a result keyed Testing
				// and touches no data.
				if (ClientSettingBase<bool, ClientSettings.IsTestingSite>.GetValue())
				{
					results.AddResult("Testing", "Authnet reconcile is not allowed on testing sites");
					return results;
				}

				bool hasJalmeVo = false;

				// The false argument selects the primary gateway account.
				var response = Galsanex.Common.AuthNet.Lib.TransactionReportingActions.GetTransactionDetails(ExternalTransactionID, false);

				// The primary gateway account is tried first and the JalmeVo account second.
				// hasJalmeVo becomes true only when the second lookup succeeded.
				if (response == null || response.messages.resultCode != messageTypeEnum.Ok)
				{
					if (Galsanex.Common.AuthNet.Lib.AuthNetConfigJalmeVo.HasJalmeVoAuthorizeNET)
					{
						response = Galsanex.Common.AuthNet.Lib.TransactionReportingActions.GetTransactionDetails(ExternalTransactionID, true);
					}

					if (response == null || response.messages.resultCode != messageTypeEnum.Ok)
					{
						results.AddResult("", string.Format("Unable to retrieve transaction details for {0}", ExternalTransactionID));
					}
					else
					{
						hasJalmeVo = true;
					}
				}

				// At this point results is unsuccessful only if neither account returned the
				// transaction.
				if (results.WasSuccessful)
				{

					// Reaching this with an Ok code and no transaction object sends control to the
					// error branch at the end.
					if (response.messages.resultCode == messageTypeEnum.Ok && response.transaction != null)
					{// We want to bok this transaction.
						
						if(!string.IsNullOrEmpty(response.transaction.refTransId))
						{
							var foundReferenceDetail = GetByExternalTransactionID(response.transaction.refTransId, null).PagedData.FirstOrDefault();

							if (foundReferenceDetail == null)
							{
								
								// A referenced transaction not yet on file is reconciled first,
								// recursively and without a payment, so the reference lookup
								// further down can find it. An error from it still lets this row
								// be saved, but the method then returns before writing the status
								// log.
								results += ReconcileAuthnetTransaction(response.transaction.refTransId, null);
							}
						}

						if (!PaymentID.HasValue)
						{
							// When the caller passes no payment, one recorded with this gateway
							// transaction ID is looked up.
							Payment potentialPayment = Payment.App.GetByTransactionId(ExternalTransactionID);

							if (potentialPayment != null)
							{
								PaymentID = potentialPayment.PaymentID;
							}
					}

						if (PaymentID.HasValue)
						{
							Payment foundPayment = Payment.App.Get(PaymentID.Value);

							// A payment ID that no longer resolves to a payment is dropped, so the
							// row is treated as unmatched.
							if (foundPayment == null)
							{
								PaymentID = null;
							}
							else
							{

								if (response.transaction.transactionStatus == "voided")
								{
									// Voided at the gateway while the local payment still has an
									// amount: every application of that payment is set to 0 with a
									// note keeping the original amount, stopping at the first
									// failed save. Example: an application of 25 becomes 0 with
									// note Payment Voided. Original amount: $25.00 under en-US.
									if (foundPayment.Amount != 0.00M) // still have amount, need to trip it.
									{
										// Gotta find the payment applied to an invoice and set the amount to 0
										var apps = PaymentAppliedToInvoice.App.GetByPaymentID(foundPayment.PaymentID, null).PagedData;

										foreach (var pti in apps)
										{

											pti.Note = string.Format("Payment Voided. Original amount: {0:C}", pti.Amount);
											pti.Amount = 0.00M;

											results += PaymentAppliedToInvoice.App.Update(pti);

											if (!results.WasSuccessful)
											{
												break; // Peace out early.
											}
										}

										// The payment itself is zeroed only when every application
										// saved.
										if (results.WasSuccessful)
										{
											foundPayment.Amount = 0.00M;
											results += Payment.App.Update(foundPayment);
										}
									}
								}

							}
							

						}


						//based on the type of the different payment types are being used.
						string paymentTypeUsed = "";
						// Only masked card and masked bank-account items are recognized; anything
						// else leaves paymentTypeUsed empty, which the placeholder creation turns
						// into Unknown.
						if (response.transaction?.payment?.Item != null)
						{
							var ty = response.transaction.payment.Item.GetType();
							if (ty == typeof(creditCardMaskedType))
							{
								paymentTypeUsed = "creditCard";
							}
							else if (ty == typeof(bankAccountMaskedType))
							{
								paymentTypeUsed = "eCheck";
							}
						}

						// Kept for the sign step at the end; TransactionType itself is derived
						// again further down with the same call.
						string derivedTransactionType = Galsanex.Platform.Application.TransactionDetailTransactionTypePickList.DeriveTransactionType(response.transaction);

						var derivedExternalPaymentBatchAmountType = Galsanex.Platform.Application.ExternalPaymentBatchAmountTypePickList.DeriveForTransaction(response.transaction);

						// The existing row is looked up by the response's transId, which decides
						// between refreshing that row and inserting a new one.
						var dataline = TransactionDetail.App.GetByExternalTransactionID(response.transaction.transId, null).PagedData.FirstOrDefault();

						Guid? foundBatch = null;
						// Without a batch in the response, foundBatch stays null and clears any
						// batch stored on an existing row.
						if (response.transaction.batch != null)
						{
							var foundExternalPaymentBatch = ExternalPaymentBatch.App.GetByBatchIDPaymentMethodAmountType(response.transaction.batch.batchId, paymentTypeUsed, derivedExternalPaymentBatchAmountType);

							if (foundExternalPaymentBatch != null)
							{
								foundBatch = foundExternalPaymentBatch.ExternalPaymentBatchID;
							}
						}
							
						if(dataline == null)
						{
							// A new record is wrapped in Full so the extra fields such as
							// CurrentLogStatus and IsJalmeVoAuthnet can be set.
							dataline = new TransactionDetail.Full(TransactionDetail.App.New());

							dataline.AuthorizedAmount = response.transaction.authAmount;
							dataline.SettledAmount = response.transaction.settleAmount;
							// May be null here; the debris and placeholder rules below decide what
							// an unmatched row becomes.
							dataline.PaymentID = PaymentID;

							if (PaymentID.HasValue)
							{
								dataline.ExternalPaymentProfileID = PaymentTypeExternal.App.GetByPaymentID(PaymentID.Value, null).Select(x => new Guid?(x.ExternalPaymentProfileID)).FirstOrDefault();
							}

							dataline.ExternalTransactionID = ExternalTransactionID;
							// Stored as given, so an empty refTransId means no reference.
							dataline.ExternalReferenceTransactionID = response.transaction.refTransId;

							if (paymentTypeUsed == "eCheck")
							{
								if (response.transaction.payment != null && response.transaction.payment.Item.GetType() == typeof(bankAccountMaskedType))
								{
									dataline.ExternalAccountName = (response.transaction.payment.Item as bankAccountMaskedType).nameOnAccount;
								}
							}
							else if (paymentTypeUsed == "creditCard")
							{
								if (response.transaction.billTo != null)
								{
									dataline.ExternalAccountName = string.Format("{0} {1}", response.transaction.billTo.firstName, response.transaction.billTo.lastName);
								}
							}
							else
							{
								dataline.ExternalAccountName = "";
							}

							// The gateway status drives the Resolved, failedReview and debris
							// rules below and the log texts.
							dataline.CurrentLogStatus = response.transaction.transactionStatus;

							dataline.SubmitDateTime = response.transaction.submitTimeUTC;

							// Example: a 70-character description keeps its first 50 characters; a
							// null description stores N/A.
							if (!string.IsNullOrEmpty(response.transaction.responseReasonDescription) && response.transaction.responseReasonDescription.Length > 50)
							{
								dataline.ResponseCode = response.transaction.responseReasonDescription.Substring(0, 50);
							}
							else
							{
								dataline.ResponseCode = response.transaction.responseReasonDescription ?? "N/A";
							}
							
							
							dataline.AuthCode = response.transaction.authCode;
							dataline.AVSResponse = response.transaction.AVSResponse;
							dataline.CardCodeResponse = response.transaction.cardCodeResponse;
							dataline.CAVVResponse = response.transaction.CAVVResponse;

							if (response.transaction.order != null)
							{
								dataline.InvoiceNumber = response.transaction.order.invoiceNumber;
							}

							// Newtonsoft.Json serializes the whole gateway transaction object into
							// RawDetails.
							dataline.RawDetails = Newtonsoft.Json.JsonConvert.SerializeObject(response.transaction);
							dataline.ExternalPaymentBatchID = foundBatch;
							dataline.ExternalSystemCode = "Authorize.NET";
							// Records which gateway account answered, and only when the row is
							// first inserted.
							dataline.IsJalmeVoAuthnet = hasJalmeVo;

							// Example: voided with settled 0 and authorized 0.01 is resolved;
							// voided with settled 5 is not.
							if (dataline.SettledAmount <= .01M && dataline.AuthorizedAmount <= .01M && dataline.CurrentLogStatus == "voided")
							{
								dataline.Resolved = true;
							}
							else
							{
								dataline.Resolved = false;
							}

							// A settledSuccessfully row with a payment is resolved even though the
							// rule above left it unresolved.
							if (dataline.CurrentLogStatus == "settledSuccessfully"
								&& PaymentID.HasValue)
							{
								dataline.Resolved = true;
							}

							// Supplied when MarkAsResolved records a re-run charge against the row
							// being resolved.
							if (ExternalReferenceTransactionDetailID.HasValue)
							{
								dataline.ExternalReferenceTransactionDetailID = ExternalReferenceTransactionDetailID;
							}

						}
						else
						{
							// A refresh always updates status, amounts, raw details and batch;
							// payment only when one is supplied, profile only while the row had no
							// payment, and account name only while it is empty.
							dataline.CurrentLogStatus = response.transaction.transactionStatus;
							dataline.AuthorizedAmount = response.transaction.authAmount;
							dataline.SettledAmount = response.transaction.settleAmount;
							dataline.RawDetails = Newtonsoft.Json.JsonConvert.SerializeObject(response.transaction);
							dataline.ExternalPaymentBatchID = foundBatch;

							// The profile is copied from the supplied payment's external payment
							// record only when the row had no payment before.
							if (!dataline.PaymentID.HasValue && PaymentID.HasValue)
							{
								var added = PaymentTypeExternal.App.GetByPaymentID(PaymentID.Value, null);

								if (added != null && added.Count > 0)
								{
									dataline.ExternalPaymentProfileID = added.Select(x => x.ExternalPaymentProfileID).FirstOrDefault();
								}
							}

							if (PaymentID.HasValue)
							{
								dataline.PaymentID = PaymentID;
							}

							if (string.IsNullOrEmpty(dataline.ExternalAccountName))
							{
								if (paymentTypeUsed == "eCheck")
								{
									if (response.transaction.payment != null && response.transaction.payment.Item.GetType() == typeof(bankAccountMaskedType))
									{
										dataline.ExternalAccountName = (response.transaction.payment.Item as bankAccountMaskedType).nameOnAccount;
									}
								}
								else if (paymentTypeUsed == "creditCard")
								{
									if (response.transaction.billTo != null)
									{
										dataline.ExternalAccountName = string.Format("{0} {1}", response.transaction.billTo.firstName, response.transaction.billTo.lastName);
									}
								}
							}

						}

						// Falls back to the payment profile the gateway reports when none was
						// found through the payment.
						if (!dataline.ExternalPaymentProfileID.HasValue && response.transaction.profile != null)
						{
							var customerPaymentProfileID = response.transaction.profile.customerPaymentProfileId;

							var epp = ExternalPaymentProfile.App.GetByPaymentProfileID(customerPaymentProfileID);

							if (epp != null)
								dataline.ExternalPaymentProfileID = epp.ExternalPaymentProfileID;
						}


						dataline.TransactionType = Galsanex.Platform.Application.TransactionDetailTransactionTypePickList.DeriveTransactionType(response.transaction);

						// Links to the local reference row when one exists; if the referenced
						// transaction is still not on file, the link stays null.
						if (!string.IsNullOrEmpty(dataline.ExternalReferenceTransactionID) && dataline.ExternalReferenceTransactionDetailID == null)
						{
							dataline.ExternalReferenceTransactionDetailID = GetByExternalTransactionID(response.transaction.refTransId, null).PagedData.Select(x => new Guid?(x.TransactionDetailID)).FirstOrDefault();
						}

						// As a last resort the profile is inherited from the referenced row.
						if (dataline.ExternalPaymentProfileID == null && dataline.ExternalReferenceTransactionDetailID != null)
						{
							var foundDetailRef = TransactionDetail.App.Get((Guid)dataline.ExternalReferenceTransactionDetailID);
							if (foundDetailRef != null)
							{
								dataline.ExternalPaymentProfileID = foundDetailRef.ExternalPaymentProfileID;
							}
						}

						// A failedReview transaction keeps its authorized amount but counts as
						// nothing settled.
						if (dataline.CurrentLogStatus == "failedReview")
						{
							dataline.SettledAmount = 0.00M;
						}

						// Three outcomes: a debris status without payment is set aside; an
						// unmatched row without a reference gets placeholder records; anything
						// else is kept as a normal row. An unmatched refund carrying a refTransId
						// gets neither placeholders nor the debris flag.
						if (AuthNetTransactionStatusPickList.IsDebrisStatus(dataline.CurrentLogStatus) && dataline.PaymentID == null)
						{
							// Ignore this transaction, its debris.
							dataline.Debris = true;
							dataline.SettledAmount = 0.00M;
						}
						else if(dataline.PaymentID == null && string.IsNullOrEmpty(response.transaction.refTransId))
						{
							dataline.Debris = false;
							Guid? NewPayment;
							NewPayment = null;
							// The placeholders are saved in the scope
							// CreateUnknownInvoiceForTransactionDetail opens, before this row is
							// saved; on failure the row keeps a null PaymentID and the failure is
							// not added to results.
							Galsanex.Common.Lib.Validation.ValidationResultCollection created = CreateUnknownInvoiceForTransactionDetail(out NewPayment, dataline, paymentTypeUsed, response);
							if (created.WasSuccessful)
							{
								dataline.PaymentID = NewPayment;
							}

						}
						else
						{
							dataline.Debris = false;
						}

						// Both amounts were reloaded from the response earlier in this run, so the
						// sign is applied to fresh values and does not compound across repeated
						// reconciles.
						dataline.SettledAmount = TransactionDetailTransactionTypePickList.ApplyNegativeIfNeeded(derivedTransactionType, dataline.SettledAmount);
						dataline.AuthorizedAmount = TransactionDetailTransactionTypePickList.ApplyNegativeIfNeeded(derivedTransactionType, dataline.AuthorizedAmount);

						results += TransactionDetail.App.Update(dataline);

						if (results.WasSuccessful)
						{
							// Logged at the batch settlement time when the transaction belongs to
							// a batch, else at submission, with the current gateway status.
							results += TransactionDetailLog.App.AddLog(dataline.TransactionDetailID, response.transaction.batch != null ? response.transaction.batch.settlementTimeUTC : response.transaction.submitTimeUTC, response.transaction.transactionStatus);
						}
						else
						{
							// A failed save returns at once, skipping both the status log and the
							// profile logs.
							return results;
						}

						// Profile logs are written only for rows that have both a payment profile
						// and a referenced detail.
						if (results.WasSuccessful && dataline.ExternalPaymentProfileID != null)
						{
							if(dataline.ExternalReferenceTransactionDetailID != null)
							{

					// The referenced transaction is fetched again to read its returned items,
					// again falling back to the JalmeVo account.
					var referenceResponse = Galsanex.Common.AuthNet.Lib.TransactionReportingActions.GetTransactionDetails(dataline.ExternalReferenceTransactionID, false);

					if (referenceResponse == null || referenceResponse.messages.resultCode != messageTypeEnum.Ok)
					{
						if (Galsanex.Common.AuthNet.Lib.AuthNetConfigJalmeVo.HasJalmeVoAuthorizeNET)
						{
							referenceResponse = Galsanex.Common.AuthNet.Lib.TransactionReportingActions.GetTransactionDetails(dataline.ExternalReferenceTransactionID, true);
						}

						if (referenceResponse == null || referenceResponse.messages.resultCode != messageTypeEnum.Ok)
						{
							results.AddResult("", string.Format("Unable to retrieve transaction details for {0}", dataline.ExternalReferenceTransactionID));
						}
						else
						{
							hasJalmeVo = true;
						}
					}
								
								// Returned items come from the referenced transaction's response,
								// not from this one.
								if (referenceResponse != null && referenceResponse.transaction != null && referenceResponse.transaction.returnedItems != null)
								{
									for (int i = 0; i < referenceResponse.transaction.returnedItems.Count(); i++)
									{
										// Each return code is mapped to a profile log type, which
										// may come back empty.
										var logType = Galsanex.Platform.Application.ExternalPaymentProfileLogTypePickList.GetFromAuthneteCheckReturnCode(referenceResponse.transaction.returnedItems[i].code);

										string codeDescription = dataline.CurrentLogStatus + ": " + referenceResponse.transaction.returnedItems[i].description;
										
										// The log text is the status, a colon and the item
										// description, cut to 300 characters.
										if(codeDescription.Length > 300)
										{
											codeDescription = codeDescription.Substring(0, 300);
										}

										// An item is logged when the status counts as an error
										// status or its code mapped to a type; the mapped type
										// wins over the status as the log type, and the flag
										// passed is the inverse of Debris.
										if (AuthNetTransactionStatusPickList.IsErrorLogStatus(dataline.CurrentLogStatus) || !string.IsNullOrEmpty(logType))
										{
											results += ExternalPaymentProfileLog.App.Log((Guid)dataline.ExternalPaymentProfileID, dataline.TransactionDetailID, string.IsNullOrEmpty(logType) ? dataline.CurrentLogStatus : logType, !dataline.Debris, codeDescription);
										}
									}
								}
								else
								{
									// Without returned items, or when the reference fetch failed,
									// a single log is built from this transaction's reason text,
									// cut to 300 characters.
									string codeDescription = dataline.CurrentLogStatus + ": " + response.transaction.responseReasonDescription;
									if(codeDescription.Length > 300)
									{
										codeDescription = codeDescription.Substring(0, 300);
									}
											// Voided transactions get no profile log on this path.
											if (dataline.CurrentLogStatus != "voided")
											{
												results += ExternalPaymentProfileLog.App.Log((Guid)dataline.ExternalPaymentProfileID, dataline.TransactionDetailID, dataline.CurrentLogStatus, !dataline.Debris, codeDescription);
											}
									
								}

							}
						}

					}
					else
					{
						// Reached only when the response was Ok but held no transaction, because a
						// failed fetch already stopped processing above.
						results.AddResult("", string.Format("Error: {0} {1}", response.messages.resultCode, response.messages.message ));
					}
				}

				return results;
			}

		
		
		
        /// <summary>
        /// Gets a full item using the primary key
        /// </summary>
		public new static Galsanex.Platform.Application.TransactionDetail.Full GetFull(Guid PrimaryKeyID)
		{
			// The base lookup returns the row without its logs; null means no row with that key
			// exists.
			var obj = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<TransactionDetail, tw_TransactionDetail, TransactionDetail.Full, Guid, TransactionDetail.App>.GetFull(PrimaryKeyID);
			
			if (obj != null)
			{
			
			// Logs are attached only to a found row; GetForResolution, GetConsolidated and
			// GetByPaymentIDWithLog depend on them.
			obj.TransactionDetailLogs = TransactionDetailLog.App.GetByTransactionDetailID(obj.TransactionDetailID, null).PagedData;
			}
			
			return obj;
		}

			/// <summary>
			/// Header of the timeline that GetConsolidated returns; ErrorMessage is not set by that
			/// method.
			/// </summary>
			public class ConsolidatedShape
			{
				public Guid TransactionDetailID { get; set; }
				public Guid? PaymentID { get; set; }
				public List<ConsolidatedShapeRow> Rows { get; set; }
				public DateTime SubmittedOn { get; set; }
				public string TransactionId { get; set; }
				public string ExternalTransactionID { get; set; }
				public string ErrorMessage { get; set; }
				public string SubmittedTransactionID { get; set; }
			}

			/// <summary>
			/// GetConsolidated sets only TransactionDetailLogID, OccurredOn, BarColor and Title.
			/// For payment-profile rows, TransactionDetailLogID holds the profile log's ID instead.
			/// </summary>
			public class ConsolidatedShapeRow
			{
				public Guid TransactionDetailLogID { get; set; }
				public DateTime OccurredOn { get; set; }
				public string BarColor { get; set; }
				public string TransationStatus { get; set; }
				public bool Placeholder { get; set; }
				public Guid AdmissionID { get; set; }
				public Guid AdmissionLogID { get; set; }
				public string Color { get; set; }
				public string Title { get; set; }
				public string TermTitle { get; set; }
				public string ProgramTitle { get; set; }
				public bool IsWithdrawn { get; set; }
				public bool IsGraduated { get; set; }
			}
		
			/// <summary>
			/// Refuses a transaction detail's adjustment whose amount applied to the invoice is
			/// greater than the invoice's amount (InvoiceAmount).
			/// </summary>
			public static ValidationResultCollection AllowTrueAdjustmentOnInvoiceAdjustment(Guid InvoiceID, Guid TransactionDetailID, decimal InvoiceAmount)
			{
				var results = ValidationResultCollection.Success;
				using (var ctx = TransactionDetail.NewDataContext)
				{
					// Sums the applications to this invoice made by this row's payment. The cast
					// to decimal? lets Sum return null for no rows, which becomes 0, and a row
					// without PaymentID matches nothing in the join.
					var applied = (from t in ctx.tw_TransactionDetails
								   join a in ctx.tw_PaymentAppliedToInvoices on t.PaymentID equals a.PaymentID
								   where t.TransactionDetailID == TransactionDetailID && a.InvoiceID == InvoiceID
								   select (decimal?)a.Amount).Sum() ?? 0m;
					// Compared by magnitude: applied -120 against an invoice of 100 fails, while
					// -80 passes. A negative InvoiceAmount fails even with nothing applied, since
					// the absolute value is never below zero.
					if (Math.Abs(applied) > InvoiceAmount)
						results.AddResult("Amount", string.Format("Adjustment amount applied to the invoice ({0:C}) is greater than the invoice amount ({1:C})", Math.Abs(applied), InvoiceAmount));
				}
				return results;
			}
		}
		

		#endregion

		#region Convert object methods

		#endregion

		#region SystemClassID methods

		public override int GetSystemClassId()
		{
			// Fixed class identifier, also reported by ApiResult.MappingParentSystemClassID.
			return 205;
		}

		public override string SecurableName
		{
			get
			{
        		// Name under which access to this object type is checked.
        		return "TransactionDetail";
			}
		}

		#endregion SystemClassID methods

		#region ApiResult
		/// <summary>
		/// Flat shape for integration mapping. It inherits every stored field and adds sync-status,
		/// deposit and invoice-line columns; the constructors copy matching values from one object
		/// or an array through ApplicationCommon.Apply.
		/// </summary>
		public class ApiResult : TransactionDetail, IApiResultBase
		{
			/// <summary>
			/// Starts true for every new instance until a caller sets it.
			/// </summary>
			public bool MappingAllSynced{ get; set;} = true;
			public ApiResult() { }
			public ApiResult(object obj) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this,  obj); }
			public ApiResult(object[] args) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args); }
						public string IntegrationCode { get; set; }
			public string MappingSyncStatus { get; set; }
			public bool HasAtLeastOneSyncLog { get; set; }
			public string MappingExternalKey { get; set; }
			public string MappingExternalValue { get; set; }
			public string MappingExternalTitle { get; set; }
			public int? MappingExternalType { get; set; }
			/// <summary>
			/// Alias of TransactionDetailID, so setting the mapping parent changes this record's
			/// key.
			/// </summary>
			public Guid MappingParentID
			{
				get { return TransactionDetailID; }
				set { TransactionDetailID = value; }
			}
			public int MappingParentSystemClassID { get { return GetSystemClassId(); } }
			/// <summary>
			/// Titles use the gateway transaction ID, the second with a TransactionID: prefix.
			/// </summary>
			public string MappingParentTitle { get { return ExternalTransactionID; } }
			public string MappingParentTitleFull { get { return ("TransactionID: " + ExternalTransactionID); } }
			public string MappingExternalTimestamp { get; set; }
			public int? MappingExternalTimestampType { get; set; }
			public bool MappingDisableSync { get; set; }
			public string MappingLogNote { get; set; }
			public string MappingSyncMessage { get; set; }
			public string FamilyName { get; set; }
			public string DepositReference { get; set; }
			public DateTime DepositDate { get; set; }
			public decimal DepositTotal { get; set; }
			public decimal PaymentAmount { get; set; }
			public string DepositFromAccount { get; set; }
			public string DepositToAccount { get; set; }
			public string BatchPaymentMethod { get; set; }
			public string PaymentReference { get; set; }
			public string PaymentMethod { get; set; }
			public string DepositMemo { get; set; }
			public string InvoiceDate { get; set; }
			public string Terms { get; set; }
			public string DueDate { get; set; }
			public string BillingAddress1 { get; set; }
			public string BillingAddress2 { get; set; }
			public string BillingCity { get; set; }
			public string BillingRegion { get; set; }
			public string BillingPostalCode { get; set; }
			public string BillingCountry { get; set; }
			public int InvoiceLineQuantity { get; set; }
			public string InvoiceLineAccountingItem { get; set; }
			public string InvoiceLineDescription { get; set; }
			public decimal InvoiceLineRate { get; set; }
			public decimal InvoiceLineAmount { get; set; }
			public string Memo { get; set; }
			public string InvoiceLineAccountingClass { get; set; }
			public int InvoiceLineOrder { get; set; }
		}
		#endregion ApiResult

		#region SystemFilters
		public class SystemFilters
		{
		}
		#endregion SystemFilters

		#region Cascadingdelete

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Raised right before a delete is finalize.
			/// Allows for statuses to be deleteState based on whether or not its Confirmed.
			/// </summary>
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{

				Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				// Anything that is not a TransactionDetail is passed through with an empty success
				// result.
				TransactionDetail obj = to_delete as TransactionDetail;
				if (obj == null) return results;
				
				// Log deletions share one read-committed scope that completes only when every step
				// succeeded.
				using (var scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
				{
					string message = "";
					int count = 0;
					var logs = TransactionDetailLog.App.GetByTransactionDetailID(obj.TransactionDetailID, null);
					if (logs != null && logs.TotalRecords > 0)
					{
						// Confirmed pass: each log is deleted, stopping at the first failure, and
						// the early return disposes the scope uncompleted.
						if (Confirmed)
						{
							foreach (var row in logs)
							{
								results += TransactionDetailLog.App.Delete(row.TransactionDetailLogID, true);
								if (!results.WasSuccessful) return results;
							}
						}
						else
						{
							// Unconfirmed pass: nothing is deleted; only the log count is
							// reported, e.g. 3 logs produce a message naming 3 Transaction Detail
							// Logs.
							count = logs.TotalRecords.GetValueOrDefault();
							if (count > 0) message += string.Format("<b>{0}</b> Transaction Detail Logs will also be deleted.<br/>", count);
						}
					}


					// A confirmation result is added only in the unconfirmed pass when logs exist;
					// the caller confirms and calls again to delete.
					if (!string.IsNullOrEmpty(message) && results.WasSuccessful) results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() { ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + message });
					if (results.WasSuccessful) scope.Complete();
					return results;
				}
			}
		}

		#endregion

		#region Full
		/// <summary>
		/// Serialized under the XML type name TransactionDetailFull rather than the class name.
		/// </summary>
		[System.Xml.Serialization.XmlType("TransactionDetailFull", Namespace = "https://schemas.example/TransactionDetailFull")]
		public class Full : TransactionDetail, Galsanex.Common.Lib.Application.IExtend<TransactionDetail, TransactionDetail.Full>
		{
			public Full() { }
			public Full(object obj) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args); }

			/// <summary>
			/// Display titles for the batch and payment profile.
			/// </summary>
			[DataField()]
			[NiceName("External Payment Batch")]
			public string ExternalPaymentBatchTitle { get; set; }

			[DataField()]
			[NiceName("External Payment Profile")]
			public string ExternalPaymentProfileTitle { get; set; }

			/// <summary>
			/// Filled by GetFull; other searches leave it null.
			/// </summary>
			public List<TransactionDetailLog.Full> TransactionDetailLogs { get; set; }
			public string TransactionId { get; set; }
			public bool IsJalmeVoAuthnet { get; set; }
			public List<Invoice.Full> Invoices { get; set; }
			public string RelatedInvoices { get; set; }
			public ExternalPaymentProfile.Full ExternalPaymentProfile { get; set; }
			public bool ReRunPayment { get; set; }
			public List<Payment.Full> PossiblePayments { get; set; }
			public string PaymentProfileInfo { get; set; }
			public string CurrentLogStatus { get; set; }
			public string ExternalPaymentProfileLogStatus { get; set; }
			public bool ShowReplenishFundsButton { get; set; }
			public bool ApplyRefundToInvoices { get; set; }
			public bool ExternalPaymentProfileLogIsError { get; set; }
			public bool HasInvoice { get; set; }
			public string TypeOfPayment { get; set; }
			public string SubType { get; set; }
			public string QuickIdentifier { get; set; }
			public string ReferenceExternalAccountName { get; set; }
			public DateTime ReferenceSubmitDateTime { get; set; }
			public decimal ReferenceSettledAmount { get; set; }
			public List<Invoice.Full> ReferenceInvoices { get; set; }
			public Guid? ReferencePaymentID { get; set; }
			/// <summary>
			/// True only when ReferenceInvoices holds at least one invoice, which GetForResolution
			/// sets for rows with a found referenced detail.
			/// </summary>
			public bool HasReferenceInvoices
			{
				get
				{
					if (ReferenceInvoices != null && ReferenceInvoices.Count > 0) return true;
					else return false;
				}
			}
			public string ReferenceTypeOfPayment { get; set; }
			/// <summary>
			/// Returns true whatever state the object is in.
			/// </summary>
			public bool AlwaysTrue { get { return true; } }
			public bool HasPayment { get; set; }
			public bool ShowManualAllocation { get; set; }
			public decimal AmountToApply { get; set; }
			/// <summary>
			/// Filled by Search on the first row of a result only; every other row keeps 0.
			/// </summary>
			public decimal BigChargeAuthorized { get; set; }
			public decimal BigChargeSettled { get; set; }
			public decimal BigRefundAuthorized { get; set; }
			public decimal BigRefundSettled { get; set; }
			public decimal BigNetAuthorized { get; set; }
			public decimal BigNetSettled { get; set; }
		}
		#endregion Full

		#region TransactionDetailPickList
		/// <summary>
		/// Allows us to determine what we want to use TransactionDetailFull for, such as for the
		/// Hookpoint Picklist, and what we would like to call this PickList.
		/// </summary>
		public class TransactionDetailPickList : Galsanex.Common.Admin.Views.PickList
		{
			/// <summary>
			/// Returns a List of Galsanex.Common.Admin.Views.PickListItems based on the passed in definition
			/// </summary>
			public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
			{
				// Returns null rather than a list, so this pick list supplies no items of its own.
				return null;
			}

			/// <summary>
			/// Gets or sets the type that this pick list should operate on.
			/// </summary>
			public override System.Type OperatingOnType { get { return typeof (Galsanex.Platform.Application.TransactionDetail); } set { } }

			/// <summary>
			/// Type that we wish to use to find items and create new ones
			/// </summary>
			public override System.Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.TransactionDetailView); } }
		}
		#endregion
	}
}
