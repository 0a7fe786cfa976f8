/*
 * Backs a quick payment form: finding invoice owners that still owe money, then recording one
 * payment and applying it across chosen invoices. The same QuickPayment type serves as the header
 * (payer and payment details), as an owner row in the outstanding list, and as an invoice row
 * carrying InvoiceID and PayAmount. GetOutstandingInvoiceParentList computes each owner's total
 * due from invoices minus applied payments. ApplyPayment sums the positive rows into one payment,
 * saves it with its check, cash or other details, then applies each row to its invoice, completing
 * the transaction only when every step succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The quick payment form (QuickPaymentView): who pays (an invoice owner, keyed
    /// "ownerGuid||systemClassId"), how (check, cash or other), and one row per outstanding
    /// invoice with the amount to pay on it. ApplyPayment records one payment and applies it to
    /// the rows.
    /// </summary>
    public class QuickPayment
    {
        /// <summary>
        /// The combined "ownerGuid||systemClassId" key the form uses to pick a payer.
        /// </summary>
        public string OwnerIDAndSystemClassID { get; set; }
        public Guid OwnerID { get; set; }
        public int OwnerSystemClassID { get; set; }
        public string OwnerSystemClassTitle { get; set; }
        public string OwnerDescription { get; set; }
        /// <summary>
        /// On an owner row, the sum of what is still unpaid across that owner's invoices.
        /// </summary>
        public decimal TotalDue { get; set; }

        public DateTime SearchDueDate { get; set; }
        public DateTime PaymentDate { get; set; }
        public string PaymentType { get; set; }
        public decimal PayAmount { get; set; }

        public string BillingAddressText { get; set; }
        public string NameOnCard { get; set; }
        public string LastFourDigits { get; set; }
        public string CheckNumber { get; set; }
        public string NameOnCheck { get; set; }
        public string GivenByName { get; set; }
        public string TakenByName { get; set; }
        public string OtherType { get; set; }
        public string OtherName { get; set; }
        public string AccountNumber { get; set; }
        public string OtherNote { get; set; }

        public Guid InvoiceID { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime InvoiceDate { get; set; }
        public DateTime DueDate { get; set; }
        public decimal InvoiceAmount { get; set; }
        public decimal InvoiceAmountPaid { get; set; }
        /// <summary>
        /// Invoice fields used when the object is a row of PaymentApplications.
        /// </summary>
        public decimal AmountDueByDueDate { get; set; }

        /// <summary>
        /// Rows for the invoices on this form; ApplyPayment only uses those with a positive
        /// PayAmount.
        /// </summary>
        public List<QuickPayment> PaymentApplications { get; set; }

        /// <summary>
        /// A new form: due date and payment date today, payment type Check.
        /// </summary>
        public static QuickPayment GetNew()
        {
            // Both dates take the client's current time, not the server's.
            var now = ClientSettingsHelper.ClientNow();
            return new QuickPayment { SearchDueDate = now, PaymentDate = now, PaymentType = "Check", PaymentApplications = new List<QuickPayment>() };
        }

        /// <summary>
        /// The invoice owners that have invoices not yet paid in full, with their total due,
        /// largest first.
        /// </summary>
        public static List<QuickPayment> GetOutstandingInvoiceParentList(QueryModifier modifier = null)
        {
            List<QuickPayment> owners;
            // The context is disposed right after the query, before owner descriptions are looked
            // up.
            using (var ctx = new Invoice().GetDataContext() as PlatformDataContext)
            {
                // Per invoice, paid is the sum of applied amounts; the cast to decimal? lets the
                // sum be null when nothing is applied, which becomes 0. An invoice of 100 with 30
                // and 20 applied owes 50 and is kept, while a fully paid one (40 of 40) is
                // dropped; amounts owed are then summed per owner ID and class.
                owners = (from i in ctx.tw_Invoices
                          let paid = ctx.tw_PaymentAppliedToInvoices.Where(x => x.InvoiceID == i.InvoiceID).Sum(x => (decimal?)x.Amount) ?? 0
                          where i.Amount - paid > 0
                          group i.Amount - paid by new { i.OwnerID, i.OwnerSystemClassID } into g
                          select new QuickPayment { OwnerID = g.Key.OwnerID, OwnerSystemClassID = g.Key.OwnerSystemClassID, TotalDue = g.Sum() })
                          .ToList();
            }
            foreach (var o in owners)
            {
                // Builds the key in the same "ownerGuid||systemClassId" form the form posts back.
                o.OwnerIDAndSystemClassID = o.OwnerID + "||" + o.OwnerSystemClassID;
                // Any failure to load the owner or its description is swallowed, leaving
                // OwnerDescription null for that row.
                try
                {
                    var owner = SystemClass.App.GetParent(o.OwnerID, o.OwnerSystemClassID) as IInvoiceOwner;
                    if (owner != null) o.OwnerDescription = owner.GetInvoiceDescription();
                }
                catch { }
            }
            // Owners are ordered by amount due, largest first, after the query.
            return owners.OrderByDescending(x => x.TotalDue).ToList();
        }

        /// <summary>
        /// Records one payment of the sum of the rows' PayAmount, owned by the payer, as a check,
        /// cash or other payment, and applies each row's amount to its invoice, all in one
        /// transaction.
        /// </summary>
        public static ValidationResultCollection ApplyPayment(QuickPayment quickPayment, List<QuickPayment> applications, string note)
        {
            // Null rows and rows with zero or negative PayAmount are dropped; rows of 25, 0, -5
            // and 40 give two rows and a payment of 65.
            var rows = (applications ?? new List<QuickPayment>()).Where(x => x != null && x.PayAmount > 0).ToList();
            if (rows.Count == 0)
                return ValidationResultCollection.CreateException("Please indicate at least one invoice to apply payments to..");

            var payment = Payment.App.New();
            payment.Amount = rows.Sum(x => x.PayAmount);
            payment.PaymentType = quickPayment.PaymentType;
            // An unset payment date falls back to the client's current time before being stored as
            // a string through ToProperString.
            payment.PaymentDate = (quickPayment.PaymentDate == default(DateTime) ? ClientSettingsHelper.ClientNow() : quickPayment.PaymentDate).ToProperString();
            payment.ParentID = quickPayment.OwnerID;
            payment.ParentSystemClassID = quickPayment.OwnerSystemClassID;

            var results = ValidationResultCollection.Success;
            using (TransactionScope scope = TransactionHelper.NewReadCommitted())
            {
                // Only the types "Check", "Cash" and "Other" are accepted; the detail record is
                // tied to the payment's ID before the two are saved together.
                switch (quickPayment.PaymentType)
                {
                    case "Check":
                        var check = PaymentTypeCheck.App.New();
                        check.PaymentID = payment.PaymentID;
                        check.CheckNumber = quickPayment.CheckNumber;
                        check.NameOnCheck = quickPayment.NameOnCheck;
                        results += Payment.App.SaveWithCheck(payment, check);
                        break;
                    case "Cash":
                        var cash = PaymentTypeCash.App.New();
                        cash.PaymentID = payment.PaymentID;
                        cash.GivenByName = quickPayment.GivenByName;
                        cash.TakenByName = quickPayment.TakenByName;
                        results += Payment.App.SaveWithCash(payment, cash);
                        break;
                    case "Other":
                        var other = PaymentTypeOther.App.New();
                        other.PaymentID = payment.PaymentID;
                        other.OtherPaymentType = quickPayment.OtherType;
                        other.Name = quickPayment.OtherName;
                        other.AccountNumber = quickPayment.AccountNumber;
                        other.Note = quickPayment.OtherNote;
                        results += Payment.App.SaveWithOther(payment, other);
                        break;
                    default:
                        // An unknown type returns before Complete, so the scope is disposed
                        // without saving anything.
                        return ValidationResultCollection.CreateException(string.Format("A quick payment cannot be taken as '{0}'; use Check, Cash or Other.", quickPayment.PaymentType));
                }
                foreach (var row in rows)
                {
                    // Applying stops at the first failure; since the scope then is not completed,
                    // the payment and all earlier applications are rolled back.
                    if (!results.WasSuccessful) break;
                    // The same note is attached to each application of this payment.
                    results += PaymentAppliedToInvoice.App.ApplyPaymentToInvoice(payment.PaymentID, row.InvoiceID, row.PayAmount, note);
                }
                // Complete runs only when the payment and every application succeeded.
                if (results.WasSuccessful) scope.Complete();
            }
            return results;
        }
    }
}
