using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public partial class Invoice
    {
        public partial class App
        {
            /// <summary>
            /// Takes Amount out of the invoice's schedule items due after PaymentDate (in equal shares,
            /// or in proportion to each one's AmountDue when WeightedSchedule) and adds one item due on
            /// PaymentDate for Amount, so the invoice's schedule still adds up to its amount. An invoice
            /// with nothing left to come keeps its schedule.
            /// </summary>
            public static ValidationResultCollection SpreadOverSchedule(Guid InvoiceID, decimal Amount, DateTime PaymentDate, bool WeightedSchedule)
            {
                ValidationResultCollection retVal = ValidationResultCollection.Success;
                var remaining = PaymentSchedule.App.GetByInvoiceID(InvoiceID).PagedData
                    .Where(s => s.PaymentDueDate.ToDateTime() > PaymentDate).ToList();
                if (Amount == 0 || remaining.Count == 0)
                    return retVal;

                decimal total = remaining.Sum(s => s.AmountDue);
                decimal left = Amount;
                for (int i = 0; i < remaining.Count; i++)
                {
                    // The last item takes what rounding left over.
                    decimal share = i == remaining.Count - 1 ? left
                        : Math.Round(WeightedSchedule && total != 0 ? Amount * remaining[i].AmountDue / total : Amount / remaining.Count, 2);
                    remaining[i].AmountDue -= share;
                    left -= share;
                    retVal += PaymentSchedule.App.Update(remaining[i]);
                }

                var paidNow = PaymentSchedule.App.NewWithInvoiceID(InvoiceID);
                paidNow.AmountDue = Amount;
                paidNow.PaymentDueDate = PaymentDate.ToProperString();
                retVal += PaymentSchedule.App.Update(paidNow);
                return retVal;
            }

            /// <summary>
            /// A new credit memo for the invoice's owner, family and billing details, with no lines yet
            /// (they are entered on the memo's edit form, which opens on it).
            /// </summary>
            public static Invoice CreateCreditMemoFromInvoice(Guid InvoiceID)
            {
                var invoice = App.Get(InvoiceID);
                if (invoice == null)
                    throw new Exception("The invoice indicated does not exist!");

                var memo = New(invoice.OwnerID, invoice.OwnerSystemClassID, invoice.OwnerDescription);
                memo.IsCreditMemo = true;
                memo.FamilyID = invoice.FamilyID;
                memo.InvoiceDate = DateTime.Now.ToProperString();
                memo.DueDate = DateTime.Now.ToProperString();
                memo.Terms = "Due on Receipt";
                memo.InvoiceDescription = "Credit Memo for Invoice " + invoice.InvoiceNumber;
                memo.BillingFirstName = invoice.BillingFirstName;
                memo.BillingLastName = invoice.BillingLastName;
                memo.BillingCompany = invoice.BillingCompany;
                memo.BillingPhoneNumber = invoice.BillingPhoneNumber;
                memo.BillingEmail = invoice.BillingEmail;
                memo.BillingAddress1 = invoice.BillingAddress1;
                memo.BillingAddress2 = invoice.BillingAddress2;
                memo.BillingCity = invoice.BillingCity;
                memo.BillingRegion = invoice.BillingRegion;
                memo.BillingPostalCode = invoice.BillingPostalCode;
                memo.BillingCountry = invoice.BillingCountry;

                var results = Update(memo, new List<InvoiceLineItem>());
                if (!results.WasSuccessful)
                    throw results.MakeNiceException();
                return memo;
            }
        }

        // The fields the invoice view's forms bind beside the invoice's own columns: the credit to
        // apply, the invoices attached, and the payment wizard's choices (as MPFDynamicView holds them).
        public List<Guid> ApplyCreditInvoices { get; set; }
        public List<Invoice.Full> Invoices { get; set; }
        public DateTime? NextScheduledDate { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public bool Completed { get; set; }
        public Guid MultiPartFormInstanceID { get; set; }
        public bool HasFee { get; set; }
        public MultiPartFormFeeStructure FeeStructure { get; set; }
        public Guid? PreviousStepID { get; set; }
        public bool RequireSignature { get; set; }
        public string Signature { get; set; }
        public bool NoneShallPass { get; set; }
        public string IncompleteText { get; set; }
        public string SignatureChoice { get; set; }
        public string PaymentChoice { get; set; }
        public bool ShowSignatureChoice { get; set; }
        public bool ShowPaymentChoice { get; set; }
        public string PayByCheckText { get; set; }
        public bool AlreadyCompleted { get; set; }
        public bool ShowHelpUsCover { get; set; }
        public string HelpUsCoverCostsTemplateText { get; set; }
        public int HelpUsCoverCostsPercentage { get; set; }
        public bool IWantToHelpCoverCosts { get; set; }
        public decimal? AmountToDonate { get; set; }
        public string GivingName { get; set; }
        public string BillingFirstname { get; set; }
        public string BillingLastname { get; set; }
        public string BillingCountryCode { get; set; }
        public string BillingAddressLine1 { get; set; }
        public string BillingAddressLine2 { get; set; }
        public bool BillingSameAsMailing { get; set; }
        public bool HideAuthNetOption { get; set; }
        public List<PickListItem> PaymentModeOptions { get; set; }
        public string DefaultAddressTitle { get; set; }
        public bool UseDefaultAddress { get; set; }
        public Address DefaultAddress { get; set; }
        public bool SavePaymentMethodForLater { get; set; }
        public bool DisableSavePaymentMethodForLater { get; set; }
        public Guid? PaymentPlanPolicyID { get; set; }
        public decimal CreditCardFlatFee { get; set; }
        public decimal CreditCardPercentage { get; set; }
        public decimal ACHFlatFee { get; set; }
        public decimal ACHPercentage { get; set; }
        public decimal OfflineFlatFee { get; set; }
        public decimal OfflinePercentage { get; set; }
        public string PaymentPlanPolicyFeeNotePublic { get; set; }
    }
}
