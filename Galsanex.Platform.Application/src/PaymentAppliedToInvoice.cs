/*
 * Models one application of a payment amount to an invoice, with the App logic that searches these
 * links, totals them and creates them. ApplyNewPaymentToInvoice saves a Payment and an optional
 * type-specific detail record, then calls ApplyPaymentToInvoice. That method saves the link and
 * asks Invoice.App to check for paid in full, and each of the two opens a read-committed
 * TransactionScope that it completes only when every accumulated result succeeded. Validates
 * limits the applied amount using the invoice and payment totals. CascadingDelete blocks or
 * confirms un-applying and un-completes a pledge afterwards, and ApiResult adds mapping fields for
 * external sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Transactions;

namespace Galsanex.Platform.Application 
{
	[GenerateOrder("PaymentAppliedToInvoiceID", "InvoiceID", "PaymentID", "Amount", "Note")]
	[PaymentAppliedToInvoice.CascadingDelete]
	[PaymentAppliedToInvoice.Validates]
	public partial class PaymentAppliedToInvoice : GalsanexPlatformObject<PaymentAppliedToInvoice, tw_PaymentAppliedToInvoice>
	{
		/// <summary>
		/// The primary key gets a new Guid when a record is created and is hidden and disabled in
		/// edit forms.
		/// </summary>
		[NiceName("Payment Applied To Invoice")]
		[Sortable()]
		[DataField()]
		[PrimaryKey()]
		[IsRequired()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public Guid PaymentAppliedToInvoiceID { get; set; }
		/// <summary>
		/// The last two names given to ForeignKey match the Full view's InvoiceTitle and Invoice
		/// properties.
		/// </summary>
		[NiceName("Invoice")]
		[Sortable()]
		[DataField()]
		[ForeignKey(typeof(Invoice), "InvoiceNumber", "InvoiceTitle", "Invoice")]
		[PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.OneToManyChild)]
		[IsRequired()]
		[DoNotEncode()]
		public Guid InvoiceID { get; set; }
		[NiceName("Payment")]
		[Sortable()]
		[DataField()]
		[ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
		[PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.OneToManyChild)]
		[IsRequired()]
		[DoNotEncode()]
		public Guid PaymentID { get; set; }
		/// <summary>
		/// Validates bounds this amount against the invoice's remaining balance and the payment's
		/// unapplied balance.
		/// </summary>
		[NiceName("Amount")]
		[Sortable()]
		[DataField()]
		[TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
		[IsRequired()]
		[DoNotEncode()]
		public decimal Amount { get; set; }
		/// <summary>
		/// New records start with an empty Note. A Note beginning with "Unapplied Credit
		/// Re-applied" makes Validates skip both amount limits.
		/// </summary>
		[NiceName("Note")]
		[Sortable()]
		[DataField()]
		[StringLength(200)]
		[Searchable()]
		[DoNotEncode()]
		[NewValue("")]
		public string Note { get; set; }
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.MMDDYYYY_HH_MM_SS)]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.DATETIME_OF_NOW)]
		[DoNotEncode()]
		[IsRequired()]
		public DateTime Created { get; set; }
		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[Disabled()]
		[DoNotEncode()]
		public Guid? CreatedBy { get; set; }
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.MMDDYYYY_HH_MM_SS)]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.DATETIME_OF_NOW)]
		[DoNotEncode()]
		[IsRequired()]
		public DateTime Modified { get; set; }
		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[Disabled()]
		[DoNotEncode()]
		public Guid? ModifiedBy { get; set; }
		#region Generated Constructors
		public PaymentAppliedToInvoice() : 
				base()
		{
		}


		
		public PaymentAppliedToInvoice(tw_PaymentAppliedToInvoice obj) :
            base(obj)
        {
        }
		#endregion
		#region Primary Method
		
		/// <summary>
		/// Each call builds a new PlatformDataContext. LINQ to SQL reads CommandTimeout in seconds,
		/// so 36000 allows up to ten hours per command.
		/// </summary>
		public override DataContext GetDataContext() {
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000
			};
		}

        /// <summary>
        /// A throwaway instance is built only to reach the instance method GetDataContext. Each
        /// read returns a fresh context that the caller must dispose, as the total methods do with
        /// using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new PaymentAppliedToInvoice().GetDataContext() as PlatformDataContext;
            }
        }
		#endregion
		#region Generated ClassID Method
		/// <summary>
		/// ApiResult.MappingParentSystemClassID reports this id. OnBeforeDelete compares payment
		/// parents against the id that Family returns in the same way.
		/// </summary>
		public override int GetSystemClassId() { 
			return 2302; 
		}
		#endregion
		#region Securable Name
		public override string SecurableName
		{
			get { 
				return "PaymentAppliedToInvoice" ;
			}
		}
		#endregion


        #region Api Object
	    /// <summary>
	    /// Adds external-mapping and invoice-mapping fields on top of the entity for API output.
	    /// </summary>
	    public class ApiResult : PaymentAppliedToInvoice, IApiResultBase 
        {	        
	        #region Generated Constructors
				#region Default
				public ApiResult()
                {

                }
                #endregion

		        #region Obj
                public ApiResult(object obj)
                {
                    ApplicationCommon.Apply(this, obj);
                }
		         #endregion

		        #region params
                public ApiResult(params object[] args)
                {
                    ApplicationCommon.Apply(this, args);
                }
                #endregion
        	#endregion

        
            public string IntegrationCode { get; set; }
            public string MappingSyncStatus { get; set; }
            public bool HasAtLeastOneSyncLog { get; set; }
            public string MappingExternalKey { get; set; }
            public string MappingExternalValue { get; set; }
            public string MappingExternalTitle { get; set; }
            public int? MappingExternalType { get; set; }
            /// <summary>
            /// Reads and writes go straight to the primary key, so setting MappingParentID changes
            /// PaymentAppliedToInvoiceID.
            /// </summary>
            public Guid MappingParentID
            {
                get { return PaymentAppliedToInvoiceID; }
                set { PaymentAppliedToInvoiceID = value; }
            }
            public int MappingParentSystemClassID
            {
                get { return GetSystemClassId(); }
            }
            /// <summary>
            /// Both the title and the full title are just Amount formatted with ToString, so they
            /// are always identical.
            /// </summary>
            public string MappingParentTitle
            {
                get { return Amount.ToString(); }
            }
            public string MappingParentTitleFull
            {
                get { return Amount.ToString(); }
            }
            public string MappingExternalTimestamp { get; set; }
            public int? MappingExternalTimestampType { get; set; }
            public bool MappingDisableSync { get; set; }
            public string MappingLogNote { get; set; }
            public bool MappingAllSynced { get; set; }
            public string MappingSyncMessage { get; set; }
            
            public bool IsCreditMemo { get; set; }
            public bool IsJalmeVo { get; set; }
            public string InvoiceDueDate { get; set; }
            public string PaymentAgainst { get; set; }
            public string InvoiceNumber { get; set; }
            public decimal PaymentAppliedToInvoice { get; set; }
            public bool IsJournalEntry { get; set; }
            public string Account { get; set; }
            public string JournalEntryAccount { get; set; }
            public decimal JournalEntryCreditAmount { get; set; }
            public decimal JournalEntryDebitAmount { get; set; }
            public string JournalEntryCreditOrDebit { get; set; }


            public decimal InvoiceAmount { get; set; }
            public string InvoiceInvoiceNumber { get; set; }
            public string InvoiceInvoiceDescription { get; set; }
            public string InvoiceMappingSyncStatus { get; set; }
            public bool InvoiceHasAtLeastOneSyncLog { get; set; }
            public string InvoiceMappingExternalKey { get; set; }
            public string InvoiceMappingExternalValue { get; set; }
            public string InvoiceMappingExternalTitle { get; set; }
            public int? InvoiceMappingExternalType { get; set; }
            /// <summary>
            /// Read-only and derived from the foreign key, unlike the settable MappingParentID.
            /// </summary>
            public Guid InvoiceMappingParentID 
            {
                get { return InvoiceID; }
            }
            public int InvoiceMappingParentSystemClassID
            {
                // A new Invoice instance is created on each read only to obtain its class id.
                get { return new Invoice().GetSystemClassId(); }
            }
            public string InvoiceMappingParentTitle { get; set; }
            public string InvoiceMappingParentTitleFull { get; set; }
            public string InvoiceMappingExternalTimestamp { get; set; }
            public int? InvoiceMappingExternalTimestampType { get; set; }
            public bool InvoiceMappingDisableSync { get; set; }
            public string InvoiceMappingLogNote { get; set; }
        }
	    #endregion

        #region App
        public class App : GalsanexCrudApplicationLogic<PaymentAppliedToInvoice, tw_PaymentAppliedToInvoice, PaymentAppliedToInvoice.Full, Guid, PaymentAppliedToInvoice.App>
		{

            #region GetByPaymentID
            /// <summary>
            /// When a modifier is passed in, the PaymentID filter is added to that same object, so
            /// reusing one modifier across calls accumulates filters.
            /// </summary>
            public static PagedResult<PaymentAppliedToInvoice.Full> GetByPaymentID(Guid PaymentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PaymentID", "System.Guid", PaymentID.ToString()));
                return Search(modifier);
            }
            #endregion


            /// <summary>
            /// The applications of the payment, each with its invoice and the payment attached.
            /// </summary>
            public static List<PaymentAppliedToInvoice.Full> GetByPaymentIDWithInvoiceAndPayment(Guid PaymentID, QueryModifier modifier = null)
            {
                // PagedData holds only the page selected by the modifier. The payment is loaded
                // once and shared, and each invoice is loaded by its own call, one per row.
                var list = GetByPaymentID(PaymentID, modifier).PagedData;
                var payment = Payment.App.GetFull(PaymentID);
                foreach (var x in list)
                {
                    x.Invoice = Invoice.App.GetFull(x.InvoiceID);
                    x.Payment = payment;
                }
                return list;
            }

            #region NewWithPaymentID
            /// <summary>
            /// Pre-fills PaymentID through the ParameterDictionary passed to New. The record is
            /// only constructed here, not saved.
            /// </summary>
            public static PaymentAppliedToInvoice NewWithPaymentID(Guid PaymentID)
            {
                var item = PaymentAppliedToInvoice.App.New(new ParameterDictionary().AddTo("PaymentID", PaymentID));
                return item;
            }
            #endregion

            #region GetByInvoiceID
            public static PagedResult<PaymentAppliedToInvoice.Full> GetByInvoiceID(Guid InvoiceID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("InvoiceID", "System.Guid", InvoiceID.ToString()));
                return Search(modifier);
            }
            #endregion


            #region NewWithInvoiceID
            public static PaymentAppliedToInvoice NewWithInvoiceID(Guid InvoiceID)
            {
                var item = PaymentAppliedToInvoice.App.New(new ParameterDictionary().AddTo("InvoiceID", InvoiceID));
                return item;
            }
            #endregion

            #region AdditionalSelections
            /// <summary>
            /// Each entry is a query expression keyed by a Full property name, so every value is
            /// computed per row inside the search query.
            /// </summary>
            public override Dictionary<String, Expression<Func<tw_PaymentAppliedToInvoice,Object>>> AdditionalSelections(DataContext Context)
			{
            	var selections = new Dictionary<String, Expression<Func<tw_PaymentAppliedToInvoice, Object>>>();
            
                // Takes the date of the matching payment, or the default value when no payment row
                // matches.
                selections.Add("PaymentDate", x => Context.GetTable<tw_Payment>().Where(p => p.PaymentID == x.PaymentID).Select(p => p.PaymentDate).FirstOrDefault());
				// Sums every application on this row's invoice, including this one. The cast to
				// decimal? makes an empty sum null, which then becomes 0. Example: an invoice of
				// 100 with applications of 60 and 40 gives 100 >= 100, so PaidInFull is true.
				selections.Add("PaidInFull", x => (x.tw_Invoice.tw_PaymentAppliedToInvoices.Select(p => (decimal?)p.Amount).Sum() ?? 0.0M) >= x.tw_Invoice.Amount);
                // True when the invoice has any subscription that has no cancel date (null or
                // empty string) and is not complete.
                selections.Add("IsARB", x => Context.GetTable<tw_PaymentSubscription>().Where(ds=>ds.ParentID == x.InvoiceID).Where(ds=> ds.CanceledDate == null || ds.CanceledDate == "").Where(ds=>ds.Complete == false).Count() > 0);
                // The first non-null description wins, checked in this order: eCheck, adjustment,
                // cash, check, credit card, external profile, other. When the payment has none of
                // these detail rows, the text falls back to the credit-memo wording with this
                // row's Amount.
                selections.Add("PaymentDescription", x =>
                    (x.tw_Payment.tw_PaymentTypeAches.Select(y => "eCheck " + y.BankName + " " + y.AccountType).FirstOrDefault())
                    ?? (x.tw_Payment.tw_PaymentTypeAdjustments.Select(y => y.Reason == "Credit Memo" ? y.Comments : "Adjustment for " + y.AdjustmentAmount.ToString()).FirstOrDefault())
                    ?? (x.tw_Payment.tw_PaymentTypeCashes.Select(y => "Cash taken by " + y.TakenByName).FirstOrDefault())
                    ?? (x.tw_Payment.tw_PaymentTypeChecks.Select(y => "Check (" + y.CheckNumber + ")").FirstOrDefault())
                    ?? (x.tw_Payment.tw_PaymentTypeCreditCards.Select(y => "Credit Card (" + y.LastFour + ")").FirstOrDefault())
                    ?? (x.tw_Payment.tw_PaymentTypeExternals.Select(y => y.tw_ExternalPaymentProfile.TypeOfPayment + ", " + y.tw_ExternalPaymentProfile.SubType + " (" + y.tw_ExternalPaymentProfile.QuickIdentifier + ")").FirstOrDefault())
                    ?? (x.tw_Payment.tw_PaymentTypeOthers.Select(y => "Other: " + y.OtherPaymentType).FirstOrDefault())
                    ?? ("Applied from Credit Memo for $" + x.Amount)
                    ?? null
                );


                // True when any donation on the same invoice has a DonationType containing
                // "/Pledge/".
                selections.Add("IsPledge", x => Context.GetTable<tw_Donation>().Where(p => p.InvoiceID == x.InvoiceID).Where(ds => ds.DonationType.Contains("/Pledge/")).Count() > 0);
                // Takes the first transaction detail for the payment and, from its logs, the
                // status of the entry with the latest LogDateTime.
                selections.Add("AuthnetPaymentStatus", x => (from y in Context.GetTable<tw_TransactionDetail>() where y.PaymentID == x.PaymentID select y)
                                        .Select(y => y.tw_TransactionDetailLogs.OrderByDescending(o => o.LogDateTime).Select(s => s.TransactionStatus).FirstOrDefault())
                                        .FirstOrDefault()
                                            );

                selections.Add("InvoiceDescription", x => x.tw_Invoice.InvoiceDescription);
				
				return selections;
        	}
            #endregion
            #region GetTotalAppliedToInvoice
            /// <summary>
            /// Uses its own short-lived context and sums only saved rows. Casting to decimal? makes
            /// an invoice with no applications return 0 instead of failing. Validates adds the
            /// candidate amount on top of this total.
            /// </summary>
            public static decimal GetTotalAppliedToInvoice(Guid InvoiceID)
            {
                using (var ctx = NewDataContext)
                {
                    var pays = from x in ctx.tw_PaymentAppliedToInvoices where x.InvoiceID == InvoiceID select x;
                    return pays.Select(p => (decimal?)p.Amount).Sum() ?? 0;
                }
            }
            #endregion
            #region GetPaymentTotalApplied
            /// <summary>
            /// Works the same way as GetTotalAppliedToInvoice but groups by payment. Validates uses
            /// it to find the payment's remaining balance.
            /// </summary>
            public static decimal GetPaymentTotalApplied(Guid PaymentID)
            {
                using (var ctx = NewDataContext)
                {
                    var pays = from x in ctx.tw_PaymentAppliedToInvoices where x.PaymentID == PaymentID select x;
                    return pays.Select(p => (decimal?)p.Amount).Sum() ?? 0; 
                }
            }
            #endregion
            #region ApplyNewPaymentToInvoice
            public static ValidationResultCollection ApplyNewPaymentToInvoice(
                Guid InvoiceID, 
                Guid ParentID, 
                int ParentSystemClassID, 
                decimal amount, 
                string note
                )
            {
                // With this overload PaymentType is null. The saved Payment is therefore typed
                // "Credit Card", but no detail record is made, because the branches below test the
                // original null parameter.
                return ApplyNewPaymentToInvoice(InvoiceID, ParentID, ParentSystemClassID, amount, note, null, null, null, null, null, null, null, null, null, null, null);
            }

            public static ValidationResultCollection ApplyNewPaymentToInvoice(
                Guid InvoiceID,
                Guid ParentID,
                int ParentSystemClassID,
                decimal Amount,
                string Note,
                string PaymentType,
                string PaymentNumber,
                string PaymentName,
                DateTime? PaymentMadeOnDate,
                string CashGivenByName,
                string CashTakenFromName,
                string OtherType,
                string OtherAccountNumber,
                string OtherName,
                string OtherNote,
                decimal? AdjustmentAmount
                )
            {
                var result = ValidationResultCollection.Success;
                // When the invoice does not exist, nothing is written and the method returns a
                // successful result.
                var invoice = Invoice.App.Get(InvoiceID);
                if (invoice != null)
                {
                    // The payment, its detail record and the application are written inside one
                    // scope. Leaving the scope without Complete rolls back the work enlisted in
                    // it.
                    using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                    {
                        var payment = Payment.App.New();
                        payment.Amount = Amount;
                        payment.ParentID = ParentID;
                        payment.ParentSystemClassID = ParentSystemClassID;
                        // A null date defaults to the current time, and the date is stored as a
                        // string through ToProperString.
                        payment.PaymentDate = (PaymentMadeOnDate ?? DateTime.Now).ToProperString();
                        // Only the stored type is defaulted. The parameter itself is left
                        // unchanged for the branch checks below.
                        payment.PaymentType = string.IsNullOrEmpty(PaymentType) ? "Credit Card" : PaymentType;

                        // Results are combined with +=, and the detail and apply steps run only
                        // while the combined result is still successful.
                        result += Payment.App.Update(payment);

                        if (result.WasSuccessful)
                        {
                            if (PaymentType == "Credit Card")
                            {
                                var pay_cc = PaymentTypeCreditCard.App.NewWithPaymentID(payment.PaymentID);

                                PaymentNumber = PaymentNumber ?? "";
                                // Keeps only the last four characters. For example, "123456"
                                // becomes "3456", shorter values are kept as they are, and null
                                // becomes "".
                                if (PaymentNumber.Length > 4) { PaymentNumber = PaymentNumber.Substring(PaymentNumber.Length - 4); }

                                pay_cc.LastFour = PaymentNumber;
                                pay_cc.NameOnCard = PaymentName;

                                result += PaymentTypeCreditCard.App.Update(pay_cc);
                            }
                            else if (PaymentType == "Check")
                            {
                                var pay_cheque = PaymentTypeCheck.App.NewWithPaymentID(payment.PaymentID); ;

                                pay_cheque.NameOnCheck = PaymentName ?? "";
                                pay_cheque.CheckNumber = PaymentNumber;

                                result += PaymentTypeCheck.App.Update(pay_cheque);
                            }
                            else if (PaymentType == "Cash")
                            {
                                var pay_cash = PaymentTypeCash.App.NewWithPaymentID(payment.PaymentID);
                                pay_cash.GivenByName = CashGivenByName;
                                pay_cash.TakenByName = CashTakenFromName;

                                result += PaymentTypeCash.App.Update(pay_cash);
                            }
                            else if (PaymentType == "Other")
                            {
                                var pay_other = PaymentTypeOther.App.NewWithPaymentID(payment.PaymentID);
                                pay_other.AccountNumber = OtherAccountNumber;
                                pay_other.Name = OtherName;
                                pay_other.OtherPaymentType = OtherType;
                                pay_other.Note = OtherNote;

                                result += PaymentTypeOther.App.Update(pay_other);
                            }
                            else if (PaymentType == "Adjustment")
                            {
                                // A missing adjustment amount is stored as 0.
                                AdjustmentAmount = AdjustmentAmount ?? 0.0M;
                                var pay_other = PaymentTypeAdjustment.App.NewWithPaymentID(payment.PaymentID);
                                pay_other.AdjustmentAmount = AdjustmentAmount.Value;

                                result += PaymentTypeAdjustment.App.Update(pay_other);
                            }

                            if (result.WasSuccessful)
                            {
                                // A null Note becomes an empty string before saving, because
                                // Validates calls StartsWith on Note.
                                result += ApplyPaymentToInvoice(payment.PaymentID, InvoiceID, Amount, Note ?? "");
                            }
                        }

                        // The scope completes only when the payment, the detail record and the
                        // application all succeeded.
                        if (result.WasSuccessful) { scope.Complete(); }
                    }
                }

                return result;
            }
            #endregion

            #region ApplyPaymentToInvoice
            /// <summary>
            /// This method will enter a payment applied to invoice record, and will check to see if the invoice in question is then marked as "Paid in Full"
            /// </summary>
            public static ValidationResultCollection ApplyPaymentToInvoice(Guid PaymentID, Guid InvoiceID, decimal Amount, string Note = "")
            {
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {

                    // Both ids are checked before anything is built or saved.
                    ValidateParameter.EnsureGuidIsNotEmpty<PaymentAppliedToInvoice>(PaymentID, "PaymentID", "ApplyPaymentToInvoice");
                    ValidateParameter.EnsureGuidIsNotEmpty<PaymentAppliedToInvoice>(InvoiceID, "InvoiceID", "ApplyPaymentToInvoice");

                    // NewWithInvoiceID pre-fills the invoice, and the other fields are set before
                    // the single Update call.
                    var paymentInvoice = PaymentAppliedToInvoice.App.NewWithInvoiceID(InvoiceID);
                    paymentInvoice.PaymentID = PaymentID;
                    paymentInvoice.Amount = Amount;
                    paymentInvoice.Note = Note;

                    var validationResult = PaymentAppliedToInvoice.App.Update(paymentInvoice);
                    // The invoice is re-read and checked for paid in full only after the
                    // application row has been saved successfully.
                    if (validationResult.WasSuccessful)
                    {
                        // Check if paid in full
                        var invoice = Invoice.App.Get(paymentInvoice.InvoiceID);
                        if (invoice != null)
                        {
                            validationResult += Invoice.App.CheckForPaidInFull(invoice);
                        }
                    }

                    // A failed save or paid-in-full check leaves the scope without Complete, so
                    // the new row is rolled back.
                    if (validationResult.WasSuccessful) { ts.Complete(); }

                    return validationResult;

                }
            }
            #endregion
        }
        #endregion

        #region System Filters
        public class SystemFilters
        {

        }
        #endregion

        #region Cascading Delete
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Only the first donation found for the invoice has its pledge un-completed. Anything
            /// that is not a PaymentAppliedToInvoice is ignored.
            /// </summary>
            public override ValidationResultCollection OnAfterDelete(object object_deleted)
            {
                var result = ValidationResultCollection.Success;
                var payment_invoice = object_deleted as PaymentAppliedToInvoice;
                if (payment_invoice == null) { return result; }

                var donation = Donation.App.GetByInvoiceID(payment_invoice.InvoiceID, null).FirstOrDefault();
                if (donation != null)
                    result += Donation.App.UnCompletePledge(donation.DonationID);


                return result;
            }

            /// <summary>
            /// Every check adds its message instead of returning early, so one call can report
            /// several problems at once.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var result = ValidationResultCollection.Success;
                var payment_invoice = to_delete as PaymentAppliedToInvoice;
                if (payment_invoice == null)
                {
                    return result;
                }

                var payment = Payment.App.Get(payment_invoice.PaymentID);
                if (payment == null)
                {
                    result.AddResult("", $"Could not find the underlying payment record for this payment applied to invoice. Please contact support. ID: {payment_invoice.PaymentAppliedToInvoiceID}");
                }
                else
                {
                    // Only payments whose parent is a Family may be un-applied, and a payment that
                    // cannot be found is reported as an error as well.
                    if (payment.ParentSystemClassID != new Family().GetSystemClassId())
                    {
                        result.AddResult("", "Payments not tied to a Family (Account) may not be un-applied from an invoice.");
                    }
                }

                // A JalmeVo invoice can be unapplied only by a JalmeVo admin.
                var invoice = Invoice.App.Get(payment_invoice.InvoiceID);
                if (invoice == null)
                {
                    result.AddResult("", $"Could not find the underlying invoice record for this payment applied to invoice. Please contact support. ID: {payment_invoice.PaymentAppliedToInvoiceID}");
                }
                else if (invoice.TypeCode == "JalmeVo" && !PermissionHelper.CurrentUserIsJalmeVoAdmin())
                {
                    result.AddResult("", "This payment is against a JalmeVo Invoice and may not be un-applied.");
                }

                // Done last - we warn about the deletion AFTER all validation passes and unless this operation has already been confirmed
                if (!Confirmed && result.WasSuccessful)
                {
                    // The Confirmation-level result is added only when no error was recorded, so
                    // an unconfirmed call that passes every check returns just this prompt.
                    result.AddResult(new ValidationResult()
                    {
					    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                        Message = "Are you sure you want to unapply this payment?"
                    });
                }

                return result;
            }
        }
        #endregion

        #region Validates
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// Returns success without checking anything when the invoice or the payment cannot be
            /// found.
            /// </summary>
            public override ValidationResultCollection Validate()
            {
                var result = ValidationResultCollection.Success;
                var this_invoice = This as PaymentAppliedToInvoice;
                if (this_invoice == null) { return result; }
                
                var invoice = Invoice.App.Get(this_invoice.InvoiceID);
                if (invoice == null) { return result; }
               
                var payment = Payment.App.Get(this_invoice.PaymentID);
                if (payment == null) { return result; }

                if (!this_invoice.Note.StartsWith("Unapplied Credit Re-applied"))
                {

                    // On a normal invoice, the saved total plus this amount may not exceed the
                    // invoice amount. Example: an invoice of 100 with 70 already applied rejects
                    // 40, because 110 > 100, and the message shows 30.00 unpaid. On a credit memo
                    // the test is reversed: with an amount of -100 and -70 applied, adding -40
                    // gives -110 < -100 and is rejected.
                    var all_applied = PaymentAppliedToInvoice.App.GetTotalAppliedToInvoice(this_invoice.InvoiceID);
                    if ((!invoice.IsCreditMemo && all_applied + this_invoice.Amount > invoice.Amount) || (invoice.IsCreditMemo && all_applied + this_invoice.Amount < invoice.Amount))
                    {
                        result.AddResult(ValidationResult.InvalidField("Amount", $"The amount applied is more than the unpaid amount for the invoice.  The invoice's unpaid amount is {(invoice.Amount - all_applied):C2}"));
                        return result;
                    }

                    // Only positive amounts are checked against the payment. Example: a payment of
                    // 50 with 30 applied rejects 25, because 55 > 50. The method returns at the
                    // first failure, so at most one amount message is reported.
                    var payment_applied = PaymentAppliedToInvoice.App.GetPaymentTotalApplied(this_invoice.PaymentID);
                    if (this_invoice.Amount > 0 && payment_applied + this_invoice.Amount > payment.Amount)
                    {
                        result.AddResult(ValidationResult.InvalidField("Amount", $"The amount being applied will cause the payment to be over-applied.  The payment was for {payment.Amount:C2} and it already has {payment_applied:C2} applied to invoices."));
                        return result;
                    }
                }
                

                return result;
            }
        }
        #endregion
    }
}
