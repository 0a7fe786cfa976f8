// Stand-in for nsoftware InQB's enumerations (see CompanyFile.cs); the callers name some values in more
// than one form, so each extra form stands beside the one it means.
namespace nsoftware.InQB
{
    public enum ObjsearchQueryTypes
    {
        qtAccount, qtList, qtCustomer, qtEmployee, qtItem, qtClass, qtInvoice, qtCreditmemo, qtReceivepayment, qtJournalentry, qtDeposit,
        oqtAccountQuery = qtAccount, oqtListQuery = qtList, oqtCustomerQuery = qtCustomer, oqtItemQuery = qtItem,
        ObjsearchQueryTypeItem = qtItem, ObjsearchQueryTypeClass = qtClass, ObjsearchQueryTypeCustomer = qtCustomer,
        ObjsearchQueryTypeInvoice = qtInvoice, ObjsearchQueryTypeCreditmemo = qtCreditmemo, ObjsearchQueryTypeReceivepayment = qtReceivepayment,
        ObjsearchQueryTypeJournalEntry = qtJournalentry, ObjsearchQueryTypeDeposit = qtDeposit,
        qrtItem = qtItem, qrtClass = qtClass, qbQueryCustomer = qtCustomer, qbQueryInvoice = qtInvoice, qbQueryCreditMemo = qtCreditmemo, qbQueryPayment = qtReceivepayment,
    }

    public enum TActiveStatus { asActiveOnly, asAll, asActive = asActiveOnly, tasAll = asAll }

    public enum QblistsListTypes { ltNone, ltClass, ltTerms, ltPaymentMethod, dtClass = ltClass, QbListTypeclass = ltClass, lttTerms = ltTerms }

    public enum AccountTypeTypes { atAccountsReceivable, atOtherCurrentAsset, atBank }

    public enum ReceivepaymentAutoApplies { aaSmart }

    public enum JournalLineTypes { Debit, Credit }
}
