// Stand-in for nsoftware InQB's enumerations (see CompanyFile.cs).
namespace nsoftware.InQB
{
    public enum ObjsearchQueryTypes
    {
        qtAccount, qtList, qtCustomer, qtEmployee, qtItem, qtClass, qtInvoice, qtCreditmemo, qtReceivepayment, qtJournalentry, qtDeposit
    }

    public enum TActiveStatus { asActiveOnly, asAll }

    public enum QblistsListTypes { ltNone, ltClass, ltTerms, ltPaymentMethod }

    public enum AccountTypeTypes { atAccountsReceivable, atOtherCurrentAsset, atBank }

    public enum ReceivepaymentAutoApplies { aaSmart }

    public enum JournalLineTypes { Debit, Credit }
}
