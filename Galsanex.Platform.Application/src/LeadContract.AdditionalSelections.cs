/*
 * Builds a named set of LINQ expression trees that project extra computed columns for lead
 * contract rows. These cover lead, program and term details, form-instance dates and signatures,
 * invoice and payment status, overdue amounts and signature counts. Each entry maps a column name
 * to an expression over tw_LeadContract. Many entries embed subqueries on tables taken from the
 * passed DataContext, so they only make sense inside queries against that same context. The
 * current client time is captured once per call and shared by the overdue calculation.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Collections.Generic;
using System.Reflection.Emit;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Serialization;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// LeadContract.
    /// </summary>
    public partial class LeadContract : GalsanexPlatformObject<LeadContract, Galsanex.Platform.Application.Data.tw_LeadContract>, IFilterable
    {

        /// <summary>
        /// LeadContract application object
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<LeadContract, Galsanex.Platform.Application.Data.tw_LeadContract, Galsanex.Platform.Application.LeadContract.Full, System.Guid, LeadContract.App>
        {
            /// <summary>
            /// Builds a fresh dictionary on each call; Dictionary.Add throws on a duplicate key, so
            /// every selection name must be added only once.
            /// </summary>
            public override System.Collections.Generic.Dictionary<string,Expression<Func<Galsanex.Platform.Application.Data.tw_LeadContract,object>>> AdditionalSelections( System.Data.Linq.DataContext Context ){
                // The Overdue entry compares this string with PaymentDueDate through
                // string.Compare, so due dates are ordered only if both values use a format that
                // sorts lexically in date order.
                System.String due = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
                Dictionary<string,Expression<Func<Galsanex.Platform.Application.Data.tw_LeadContract,object>>> Selections = new Dictionary<string,Expression<Func<Galsanex.Platform.Application.Data.tw_LeadContract,object>>>();
                // Joins last and first name with a comma, e.g. Lastname "Smith" and Firstname
                // "Ann" give "Smith, Ann".
                Selections.Add("GridName", x=>x.tw_Lead.Lastname + ", " + x.tw_Lead.Firstname);
                Selections.Add("LeadFirstname", x=>x.tw_Lead.Firstname);
                Selections.Add("LeadLastname", x=>x.tw_Lead.Lastname);
                Selections.Add("ProgramTitle", x=>x.tw_Lead.tw_Program.Title);
                Selections.Add("SuperTermTitle", x=>x.tw_Lead.tw_SuperTerm.Title);
                Selections.Add("SuperTermCode", x=>x.tw_Lead.tw_SuperTerm.Code);
                Selections.Add("Gender", x=>x.tw_Lead.Gender);
                Selections.Add("DateOfBirth", x=>x.tw_Lead.DateOfBirth);
                // ResponsiblePersonName further down builds this same "Firstname Lastname" string
                // from the contract's responsible person row.
                Selections.Add("ResponsiblePersonTitleForward", x=>x.tw_Person.Firstname + " " + x.tw_Person.Lastname);
                Selections.Add("SuperTermID", x=>x.tw_Lead.SuperTermID);
                Selections.Add("ProgramID", x=>x.tw_Lead.ProgramID);
                Selections.Add("IsReenrollment", x=>x.tw_Lead.IsReenrollment);
                Selections.Add("StartedOn", x=>x.tw_MultiPartFormInstance.StartedOn);
                Selections.Add("CompletedOn", x=>x.tw_MultiPartFormInstance.CompletedOn);
                Selections.Add("CanceledOn", x=>x.tw_MultiPartFormInstance.CanceledOn);
                Selections.Add("Signature", x=>x.tw_MultiPartFormInstance.Signature);
                Selections.Add("SignatureDate", x=>x.tw_MultiPartFormInstance.SignatureDate);
                Selections.Add("MultiPartFormID", x=>x.tw_MultiPartFormInstance.MultiPartFormID);
                Selections.Add("MultiPartFormTitle", x=>x.tw_MultiPartFormInstance.tw_MultiPartForm.Title);
                // This entry and DepositInvoiceID use identical expressions: the id of the first
                // invoice owned by the contract's form instance, or the default value when no
                // invoice has that owner.
                Selections.Add("TuitionDepositInvoiceID", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Where(i=>i.OwnerID==x.MultiPartFormInstanceID).Select(i=>i.InvoiceID).FirstOrDefault());
                Selections.Add("DepositInvoiceID", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Where(i=>i.OwnerID==x.MultiPartFormInstanceID).Select(i=>i.InvoiceID).FirstOrDefault());
                Selections.Add("RequiresPayment", x=>x.tw_MultiPartFormInstance.tw_MultiPartForm.PaymentsAllowed);
                // HasInvoice matches invoices by owner (the form instance), while
                // TuitionHasInvoice matches the contract's own InvoiceID.
                Selections.Add("HasInvoice", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Count(i=>i.OwnerID==x.MultiPartFormInstanceID)>0);
                Selections.Add("TuitionHasInvoice", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Count(i=>i.InvoiceID==x.InvoiceID)>0);
                // True when no payment is applied to any invoice owned by the form instance, which
                // includes the case of no such invoices.
                Selections.Add("HasNoPayment", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Where(i=>i.OwnerID==x.MultiPartFormInstanceID).SelectMany(i=>i.tw_PaymentAppliedToInvoices).Count()==0);
                // Casting to decimal? makes an invoice with no payments sum to null, which ??
                // turns into 0. For example, a 500 invoice with payments of 200 and 300 gives 500
                // >= 500, true.
                Selections.Add("PaidInFull", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Where(i=>i.OwnerID==x.MultiPartFormInstanceID).Select(i=>(i.tw_PaymentAppliedToInvoices.Select(p=>(decimal?)p.Amount).Sum()??0)>=i.Amount).FirstOrDefault());
                Selections.Add("TuitionPaidInFull", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>().Where(i=>i.InvoiceID==x.InvoiceID).Select(i=>(i.tw_PaymentAppliedToInvoices.Select(p=>(decimal?)p.Amount).Sum()??0)>=i.Amount).FirstOrDefault());
                Selections.Add("ResponsiblePersonName", x=>x.tw_Person.Firstname + " " + x.tw_Person.Lastname);
                // Sums scheduled amounts whose due date sorts before due, minus all payments
                // applied to the contract's invoice, with empty sums taken as 0. For example,
                // past-due installments of 100 and 150 with 180 paid give 70; overpayment gives a
                // negative value.
                Selections.Add("Overdue", x=>
                    ((
                        from ps in Context.GetTable<Galsanex.Platform.Application.Data.tw_PaymentSchedule>()
                        where string.Compare(due,ps.PaymentDueDate)>0 && ps.InvoiceID==x.InvoiceID
                        select (decimal?)ps.AmountDue
                    ).Sum()??0)
                     -
                    ((
                        from i in Context.GetTable<Galsanex.Platform.Application.Data.tw_Invoice>()
                        join pai in Context.GetTable<Galsanex.Platform.Application.Data.tw_PaymentAppliedToInvoice>() on i.InvoiceID equals pai.InvoiceID
                        where i.InvoiceID==x.InvoiceID
                        select (decimal?)pai.Amount
                    ).Sum()??0)
                );
                // Gives "" when no people are linked to the form instance, otherwise "k of n". A
                // person counts as signed with a non-empty Signature, or if offline and verified
                // when the setting requires verification, or if offline at all when it does not.
                // For example, with three people, one e-signed and one offline but unverified
                // under required verification, the result is "1 of 3".
                Selections.Add("CompletedSignaturesStatus", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>().Count(ijp=>x.MultiPartFormInstanceID==ijp.MultiPartFormInstanceID)>0?Context.GetTable<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>().Count(ijp=>x.MultiPartFormInstanceID==ijp.MultiPartFormInstanceID && (ijp.Signature!=null && ijp.Signature!="" || ClientSettings.RequireVerificationForOfflineSignaturesForLeadContracts.GetValue() && (ijp.IsOffline??false) && (ijp.OfflineIsVerified??false) || ClientSettings.RequireVerificationForOfflineSignaturesForLeadContracts.GetValue()==false && (ijp.IsOffline??false)))+" of " +Context.GetTable<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>().Count(ijp=>x.MultiPartFormInstanceID==ijp.MultiPartFormInstanceID) :"");
                // Comparing the nullable flags with true means a null flag is not counted as
                // verified here, or as offline in the next entry.
                Selections.Add("OfflineSignatureVerifiedCount", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>().Count(ijp=>x.MultiPartFormInstanceID==ijp.MultiPartFormInstanceID && ijp.OfflineIsVerified==true));
                Selections.Add("OfflineSignatureCount", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>().Count(ijp=>x.MultiPartFormInstanceID==ijp.MultiPartFormInstanceID && ijp.IsOffline==true));
                // A null IsOffline counts as an electronic signer; the completed count below also
                // requires a non-empty Signature.
                Selections.Add("eSignatureCount", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>().Count(ijp=>x.MultiPartFormInstanceID==ijp.MultiPartFormInstanceID && (ijp.IsOffline==null || ijp.IsOffline==false)));
                Selections.Add("eSignatureCompletedCount", x=>Context.GetTable<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>().Count(ijp=>x.MultiPartFormInstanceID==ijp.MultiPartFormInstanceID && (ijp.IsOffline==null || ijp.IsOffline==false) && ijp.Signature!=null && ijp.Signature!=""));
                
                return Selections;
            }
        }
    }
}
