// Stand-in for nsoftware InQB's transaction components (see CompanyFile.cs): invoices, credit memos,
// received payments, journal entries and deposits, with their lines. On Add the totals and names that
// QuickBooks fills in are worked out from the lines and the lists the references point at.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace nsoftware.InQB
{
    public class InvoiceItem
    {
        public string ItemId { get; set; }
        public string Quantity { get; set; }
        public string Rate { get; set; }
        public string Amount { get; set; }
        public string ClassId { get; set; }
        public string Description { get; set; }
    }

    public class CreditMemoItem : InvoiceItem { }

    public class AppliedTo
    {
        public string RefId { get; set; }
        public string PaymentAmount { get; set; }
    }

    public class JournalLine
    {
        public JournalLineTypes LineType { get; set; }
        public string AccountId { get; set; }
        public string EntityId { get; set; }
        public string Amount { get; set; }
        public string Memo { get; set; }
    }

    public class DepositLine
    {
        public string EntityId { get; set; }
        public string AccountId { get; set; }
        public string Amount { get; set; }
        public string Memo { get; set; }
        public string CheckNumber { get; set; }
    }

    /// <summary>What invoices, credit memos and payments share: the customer, the AR account and the reference.</summary>
    public abstract class SalesTransaction : QBObject
    {
        public string RefNumber { get => S("RefNumber"); set => Set("RefNumber", value); }
        public string TransactionDate { get => S("TransactionDate"); set => Set("TransactionDate", value); }
        public string CustomerId { get => S("CustomerId"); set => Set("CustomerId", value); }
        public string CustomerName => S("CustomerName");
        public string Memo { get => S("Memo"); set => Set("Memo", value); }
        public string ARAccountId { get => S("ARAccountId"); set => Set("ARAccountId", value); }
        public string ARAccountName { get => S("ARAccountName"); set => Set("ARAccountName", value); }

        internal override void BeforeAdd()
        {
            if (CompanyFile.Find("Customer", CustomerId) == null) throw new InQBInvoiceException(3140, "There is an invalid reference to QuickBooks Customer \"" + CustomerId + "\".");
            Set("CustomerName", NameOf("Customer", CustomerId));
            if (ARAccountId != "") Set("ARAccountName", NameOf("Account", ARAccountId));
        }
    }

    public class Invoice : SalesTransaction
    {
        internal override string Kind => "Invoice";
        public List<InvoiceItem> LineItems { get; private set; } = new List<InvoiceItem>();
        public string TermsId { get => S("TermsId"); set => Set("TermsId", value); }
        public string DueDate { get => S("DueDate"); set => Set("DueDate", value); }
        public string Subtotal => S("Subtotal");
        public string AppliedAmount => S("AppliedAmount");
        public string BalanceRemaining => S("BalanceRemaining");

        internal override void Load() => LineItems = data["LineItems"]?.ToObject<List<InvoiceItem>>() ?? new List<InvoiceItem>();
        internal override void Store() => data["LineItems"] = JArray.FromObject(LineItems);

        internal override void BeforeAdd()
        {
            base.BeforeAdd();
            // The subtotal adds up only the lines' Amount text, so a line given Quantity and Rate
            // but no Amount adds 0. QuickBooks itself works out such a line's amount as quantity
            // times rate.
            Set("Subtotal", Money(LineItems.Sum(x => Dec(x.Amount))));
            Set("AppliedAmount", Money(0));
            Set("BalanceRemaining", Subtotal);
        }
    }

    public class Creditmemo : SalesTransaction
    {
        internal override string Kind => "CreditMemo";
        public List<CreditMemoItem> LineItems { get; private set; } = new List<CreditMemoItem>();
        public string TermsId { get => S("TermsId"); set => Set("TermsId", value); }
        public string DueDate { get => S("DueDate"); set => Set("DueDate", value); }
        public string Subtotal => S("Subtotal");
        public string TotalAmount => S("TotalAmount");

        internal override void Load() => LineItems = data["LineItems"]?.ToObject<List<CreditMemoItem>>() ?? new List<CreditMemoItem>();
        internal override void Store() => data["LineItems"] = JArray.FromObject(LineItems);

        internal override void BeforeAdd()
        {
            base.BeforeAdd();
            Set("Subtotal", Money(LineItems.Sum(x => Dec(x.Amount))));
            Set("TotalAmount", Subtotal);
        }
    }

    public class Receivepayment : SalesTransaction
    {
        internal override string Kind => "ReceivePayment";
        public List<AppliedTo> AppliedTo { get; private set; } = new List<AppliedTo>();
        public string PaymentMethodId { get => S("PaymentMethodId"); set => Set("PaymentMethodId", value); }
        public string DepositToAccountId { get => S("DepositToAccountId"); set => Set("DepositToAccountId", value); }
        public string Amount { get => S("Amount"); set => Set("Amount", value); }
        /// <summary>
        /// AutoApply is a plain property, so it is never stored in the record and BeforeAdd never
        /// reads it; only the AppliedTo entries lower invoice balances. In QuickBooks, asking for
        /// auto-apply lets QuickBooks choose the open invoices that the payment goes to.
        /// </summary>
        public ReceivepaymentAutoApplies AutoApply { get; set; }

        internal override void Load() => AppliedTo = data["AppliedTo"]?.ToObject<List<AppliedTo>>() ?? new List<AppliedTo>();
        internal override void Store() => data["AppliedTo"] = JArray.FromObject(AppliedTo);

        /// <summary>Each applied amount is taken off the invoice it names.</summary>
        internal override void BeforeAdd()
        {
            base.BeforeAdd();
            foreach (var applied in AppliedTo)
            {
                var invoice = CompanyFile.Find("Invoice", applied.RefId) ?? throw new InQBException(3140, "There is an invalid reference to QuickBooks Invoice \"" + applied.RefId + "\".");
                invoice["AppliedAmount"] = Money(Dec((string)invoice["AppliedAmount"]) + Dec(applied.PaymentAmount));
                invoice["BalanceRemaining"] = Money(Dec((string)invoice["BalanceRemaining"]) - Dec(applied.PaymentAmount));
            }
        }
    }

    public class Journalentry : QBObject
    {
        internal override string Kind => "JournalEntry";
        public string RefNumber { get => S("RefNumber"); set => Set("RefNumber", value); }
        public string TransactionDate { get => S("TransactionDate"); set => Set("TransactionDate", value); }
        public List<JournalLine> JournalLines { get; private set; } = new List<JournalLine>();

        internal override void Load() => JournalLines = data["JournalLines"]?.ToObject<List<JournalLine>>() ?? new List<JournalLine>();
        internal override void Store() => data["JournalLines"] = JArray.FromObject(JournalLines);

        /// <summary>Debits must equal credits, as QuickBooks requires.</summary>
        internal override void BeforeAdd()
        {
            var balance = JournalLines.Sum(x => x.LineType == JournalLineTypes.Debit ? Dec(x.Amount) : -Dec(x.Amount));
            if (balance != 0) throw new InQBException(3020, "Transaction not in balance: debits and credits differ by " + Money(balance) + ".");
        }
    }

    public class Deposit : QBObject
    {
        internal override string Kind => "Deposit";
        public string DepositToAccountId { get => S("DepositToAccountId"); set => Set("DepositToAccountId", value); }
        public string Memo { get => S("Memo"); set => Set("Memo", value); }
        public string TransactionDate { get => S("TransactionDate"); set => Set("TransactionDate", value); }
        public string TotalDeposit => S("TotalDeposit");
        public List<DepositLine> DepositLineItems { get; private set; } = new List<DepositLine>();

        internal override void Load() => DepositLineItems = data["DepositLineItems"]?.ToObject<List<DepositLine>>() ?? new List<DepositLine>();
        internal override void Store() => data["DepositLineItems"] = JArray.FromObject(DepositLineItems);

        internal override void BeforeAdd() => Set("TotalDeposit", Money(DepositLineItems.Sum(x => Dec(x.Amount))));
    }
}
