/*
 * Builds a searchable pick list of invoice owners drawn from both people and companies, and walks
 * the payments applied to an invoice. The owner lookup runs two queries on one shared data
 * context, one per owner kind, and gives them the same anonymous shape so that they can be
 * combined with Union. Each combined row becomes a PickListItem whose value packs the owner id and
 * the system class id. The payment check pages through the applied payments by invoice id and adds
 * up their amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
namespace Galsanex.Platform.Application
{
    public partial class Invoice : GalsanexPlatformObject<Invoice, Data.tw_Invoice>, IFilterable, ITitleExpression<Data.tw_Invoice>
    {
        public partial class App : GalsanexCrudApplicationLogic<Invoice, Data.tw_Invoice, Full, Guid, App>
        {
            #region GetInvoiceOwnersasPickListItems
            /// <summary>
            /// Get a list of Invoice Owners as pick list items
            /// </summary>
            /// <param name="search">Search</param>
            /// <returns>List<PickListItem></returns>
            public static List<PickListItem> GetInvoiceOwnersAsPickListItems(string search)
            {
                // The context is disposed when this block ends, so the union has to be enumerated,
                // which the foreach does, before the method returns.
                using (PlatformDataContext context = NewDataContext)
                {
                    var person_systemclassid = new Person().GetSystemClassId();
                    var person_query = Person.App.search_query(context);
                    // The join compares against a fixed class id, so it only attaches that system
                    // class's title to every person row; if no system class has that id, no people
                    // are returned.
                    var person_results = from p in person_query
                                         join sc in context.tw_SystemClasses
                                         on person_systemclassid equals sc.SystemClassID
                                         where p.Firstname.Contains(search) || p.Lastname.Contains(search) || (p.Firstname + " " + p.Lastname).Contains(search)
                                         select new
                                         {
                                             OwnerID = p.PersonID,
                                             SystemClassID = person_systemclassid,
                                             Title = p.Firstname + " " + p.Lastname,
                                             SystemClassTitle = sc.Title,
                                             DefaultAddressTitle = p.DefaultAddressTitle,
                                             DefaultEmailAddressTitle = p.DefaultEmailAddressTitle,
                                             DefaultPhoneNumberTitle = p.DefaultPhoneNumberTitle
                                         };

                    var company_systemclassid = new Company().GetSystemClassId();
                    var company_query = Company.App.search_query(context);
                    var company_results = from c in company_query
                                          join sc in context.tw_SystemClasses
                                          on company_systemclassid equals sc.SystemClassID
                                          where c.Title.Contains(search)
                                          select new
                                          {
                                              OwnerID = c.CompanyID,
                                              SystemClassID = company_systemclassid,
                                              Title = c.Title,
                                              SystemClassTitle = sc.Title,
                                              DefaultAddressTitle = c.DefaultAddressTitle,
                                              DefaultEmailAddressTitle = c.DefaultEmailAddressTitle,
                                              DefaultPhoneNumberTitle = c.DefaultPhoneNumberTitle
                                          };

                    // Both projections have the same member names, types and order, which Union
                    // needs; as a set union it also drops identical rows.
                    var results = person_results.Union(company_results);

                    var results2 = new List<PickListItem>();

                    foreach (var r in results)
                    {
                        // Worked example: title T, class C, an address A and a phone P but no
                        // email gives "T: C (A, P)"; with none of the three it stays "T: C".
                        var text = string.Format("{0}: {1}", r.Title, r.SystemClassTitle);

                        var other_text = "";
                        if (!string.IsNullOrEmpty(r.DefaultAddressTitle)) other_text += r.DefaultAddressTitle;
                        // The separator goes in only when something is already in other_text, so
                        // there is no leading comma when the address is empty.
                        if (!string.IsNullOrEmpty(r.DefaultEmailAddressTitle)) other_text += (string.IsNullOrEmpty(other_text) ? "" : ", ") + r.DefaultEmailAddressTitle;
                        if (!string.IsNullOrEmpty(r.DefaultPhoneNumberTitle)) other_text += (string.IsNullOrEmpty(other_text) ? "" : ", ") + r.DefaultPhoneNumberTitle;

                        if (!string.IsNullOrEmpty(other_text)) text += string.Format(" ({0})", other_text);

                        // The value has the form "ownerId||systemClassId", so whoever reads it can
                        // split on "||" to learn both which record was picked and whether it is a
                        // person or a company.
                        results2.Add(new PickListItem(text, string.Format("{0}||{1}", r.OwnerID, r.SystemClassID)));
                    }

                    // Sorting runs in memory on the formatted text, so people and companies are
                    // mixed together alphabetically.
                    return results2.OrderBy(x => x.Text).ToList();
                }
            }
            #endregion

            #region CheckForPaidInFull
            /// <summary>
            /// Check to see if the invoice has been paid in full.
            /// </summary>
            public static ValidationResultCollection CheckForPaidInFull(Invoice invoice)
            {
                // The collection returned here is the one set at the start,
                // ValidationResultCollection.Success.
                var results = ValidationResultCollection.Success;                
                var pagedResult = PaymentAppliedToInvoice.App.GetByInvoiceID(invoice.InvoiceID, null);
                if (pagedResult != null)
                {
                    var amountPaid = 0m;
                    foreach (var applied in pagedResult.PagedData)
                    {
                        // Payments that are pending or declined are skipped, so only the remaining
                        // applied amounts go into amountPaid.
                        if (applied.PaymentPending || applied.PaymentDeclined) continue;
                        amountPaid += applied.Amount;
                    }
                }
                return results;
            }
            #endregion
        }
    }
}
