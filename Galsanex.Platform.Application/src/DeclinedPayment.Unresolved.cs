/*
 * Builds a paged list of declined payments not yet marked resolved, each with a readable title and
 * a link to the record an operator would open to handle it. One query projects each decline into
 * Full, using nested subqueries to trace its parent through recurring gift templates, invoices,
 * donations, people, lead applications, lead contracts and multi-part form requests. After the
 * modifier is applied, a loop over the page sets each row's key and picks an edit command and view
 * from the system class found for it. The class ids fetched at the start drive both the query and
 * that loop.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Data.Linq.Mapping;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Web;
using System.Security.Authentication;

namespace Galsanex.Platform.Application
{
    public partial class DeclinedPayment: GalsanexPlatformObject<DeclinedPayment, tw_DeclinedPayment>
    {
        public partial class App : GalsanexCrudApplicationLogic<DeclinedPayment, tw_DeclinedPayment, Full, Guid, App>
        {
            /// <summary>
            /// Returns unresolved declines as Full rows; modifier is passed to Apply as it is and
            /// may be left null.
            /// </summary>
            public static PagedResult<Full> GetUnresolvedDeclines(QueryModifier modifier = null)
            {
                // The projection, Apply and the loop over the page all run inside this using
                // block, so the context is still open while the rows are read and changed.
                using (var ctx = DeclinedPayment.NewDataContext)
                {
                    // Each class id is read once into a local int, so the query and the later loop
                    // compare against plain values; mpf_pscid both marks invoices owned by a
                    // multi-part form instance and tags rows that end at a form request.
                    int person_pscid = new Person().GetSystemClassId();
                    int enr_pscid = new Enrollment().GetSystemClassId();
                    int mpf_pscid = new MultiPartFormInstance().GetSystemClassId();

                    int donation_pscid = new Donation().GetSystemClassId();
                    int donation_recur_tpl_pscid = new DonationRecurTemplate().GetSystemClassId();

                    int leadapp_pscid = new LeadApplication().GetSystemClassId();
                    int leadcontract_pscid = new LeadContract().GetSystemClassId();

                    int invoice_pscid = new Invoice().GetSystemClassId();

                    // Only declines whose Resolved flag is false are selected; nothing is filtered
                    // by parent class, so a row whose parent matches none of the lookups still
                    // comes back, with null or "Unknown" fields.
                    var dps = ctx.tw_DeclinedPayments.Where(d=>d.Resolved==false);
                    // ParentTitle tries, in order, a recurring template whose id equals ParentID
                    // (matched on id alone), then an invoice with that id: a donation on it, a
                    // person owning it, or, for a form-owned invoice, a lead application, lead
                    // contract or form request titled by its person or enrollment's student, else
                    // "Unknown". ThingSystemClassID and ThingID follow the same chain: a template
                    // parent keeps its own class and id; otherwise the invoice's donation, lead
                    // application, lead contract or form request wins. ThingSystemClassID becomes
                    // invoice_pscid only when a person owns the invoice. With no matching invoice,
                    // both stay null.
                    IQueryable<Full> page = dps.Select(d => new DeclinedPayment.Full(d)
                    {
                        ParentID = d.ParentID,
                        ParentSystemClassID = d.ParentSystemClassID,
                        PaymentDescription=d.PaymentDescription,
                        PaymentType= d.PaymentType,
                        PaymentDate=d.PaymentDate,
                        ParentTitle = ctx.tw_DonationRecurTemplates.Where(x => x.DonationRecurTemplateID == d.ParentID).Select(dd => "Recurring Gift for " + dd.Amount + " donated by " + dd.GivingName).FirstOrDefault() ??
                                        ctx.tw_Invoices.Where(x => x.InvoiceID == d.ParentID)
                                            .Select(x =>
                                                        ctx.tw_Donations.Where(don => don.InvoiceID == x.InvoiceID).Select(don => "Donation by " + don.GivingName).FirstOrDefault() ??
                                                        ctx.tw_Persons.Where(p => p.PersonID == x.OwnerID).Select(p => "Invoice for " + p.Firstname + " " + p.Lastname).FirstOrDefault() ??
                                                        (x.OwnerSystemClassID==mpf_pscid? 
                                                            ctx.tw_LeadApplications.Where(la=>la.MultiPartFormInstanceID==(Guid?)x.OwnerID).Select(la => "Lead Application for "+ la.tw_Lead.Firstname + " " + la.tw_Lead.Lastname).FirstOrDefault() ??
                                                            ctx.tw_LeadContracts.Where(lc => lc.MultiPartFormInstanceID == (Guid?)x.OwnerID).Select(lc => "Lead Contract for " + lc.tw_Lead.Firstname + " " + lc.tw_Lead.Lastname).FirstOrDefault() ??
                                                            ctx.tw_MultiPartFormRequests.Where(rfi => rfi.MultiPartFormInstanceID == x.OwnerID).Select(rfi =>
                                                                rfi.ParentSystemClassID == person_pscid ?
                                                                    ctx.tw_Persons.Where(pp => pp.PersonID == rfi.ParentID).Select(pp => "Request for information for person " + pp.Firstname + " " + pp.Lastname).FirstOrDefault()
                                                                    : (rfi.ParentSystemClassID == enr_pscid ?
                                                                        ctx.tw_Enrollments.Where(e => e.EnrollmentID == rfi.ParentID).Select(e => e.tw_Admission.tw_Student.tw_Person).Select(e => "Request for information for enrollment " + e.Firstname + " " + e.Lastname).FirstOrDefault()
                                                                        : "Request For Infomration tied to Unknown")
                                                            ).FirstOrDefault()
                                                            :"Unknown"
                                                            )
                                                     )
                                            .FirstOrDefault(),
                        ThingSystemClassID = d.ParentSystemClassID == donation_recur_tpl_pscid ? (Int32?) d.ParentSystemClassID : //DonationRecurTemplates
                                                ctx.tw_Invoices.Where(x => x.InvoiceID == d.ParentID).Select(x =>
                                                     ctx.tw_Donations.Where(don => don.InvoiceID == x.InvoiceID).Select(don => (Int32?) donation_pscid).FirstOrDefault() ??
                                                        (x.OwnerSystemClassID == mpf_pscid ?
                                                            ctx.tw_LeadApplications.Where(la => la.MultiPartFormInstanceID == (Guid?)x.OwnerID).Select(la => (Int32?) leadapp_pscid).FirstOrDefault() ??
                                                            ctx.tw_LeadContracts.Where(lc => lc.MultiPartFormInstanceID == (Guid?)x.OwnerID).Select(lc => (Int32?) leadcontract_pscid).FirstOrDefault() ??
                                                            ctx.tw_MultiPartFormRequests.Where(rfi => rfi.MultiPartFormInstanceID == x.OwnerID).Select(rfi => (Int32?) mpf_pscid).FirstOrDefault()
                                                            : (Int32?) null
                                                        ) ??
                                                        ctx.tw_Persons.Where(p => p.PersonID == x.OwnerID).Select(p => (Int32?) invoice_pscid).FirstOrDefault()
                                                 ).FirstOrDefault(),

                        ThingID = d.ParentSystemClassID==donation_recur_tpl_pscid? //DonationRecurTemplates
                                        (Guid?) d.ParentID:  
                                                ctx.tw_Invoices.Where(x=>x.InvoiceID==d.ParentID).Select(x => 
                                                    ctx.tw_Donations.Where(don => don.InvoiceID == x.InvoiceID).Select(don => (Guid?) don.DonationID).FirstOrDefault() ??
                                                    (x.OwnerSystemClassID == person_pscid ? (Guid?) x.InvoiceID : (Guid?) null) ??
                                                    (x.OwnerSystemClassID == mpf_pscid ? 
                                                            ctx.tw_LeadApplications.Where(la => la.MultiPartFormInstanceID == (Guid?) x.OwnerID).Select(la => (Guid?) la.LeadApplicationID).FirstOrDefault() ??
                                                            ctx.tw_LeadContracts.Where(lc => lc.MultiPartFormInstanceID == (Guid?)x.OwnerID).Select(lc => (Guid?) lc.LeadContractID).FirstOrDefault() ??
                                                            ctx.tw_MultiPartFormRequests.Where(rfi => rfi.MultiPartFormInstanceID == x.OwnerID).Select(rfi => (Guid?) rfi.MultiPartFormRequestID).FirstOrDefault()
                                                            : (Guid?) null
                                                    )
                                                 ).FirstOrDefault() 

                    });
                    // Apply turns the query into the page that is returned; the key and edit
                    // fields below are set afterwards on these rows in memory.
                    PagedResult<Full> dpage = page.Apply(ctx, modifier);
                    foreach (Full p in dpage)
                    {
                        // A row with no ThingID gets Guid.Empty as its key instead of null.
                        p.PrimaryKeyID = p.ThingID ?? Guid.Empty;
                        // Example: a decline whose invoice carries a donation resolves to
                        // donation_pscid with the donation's id, so it takes the donation branch
                        // below with command "MAIN". A decline whose parent class is the recurring
                        // template keeps ParentID and opens DonationRecurTemplateView with "EDIT".
                        // A null or unmatched class leaves EditCommand and EditViewName unset.
                        if(p.ThingSystemClassID== mpf_pscid)
                        {
                            p.EditCommand = "EDIT";
                            p.EditViewName =typeof(Views.MultiPartFormRequestView).GetFullName();
                        }
                        else if (p.ThingSystemClassID == donation_recur_tpl_pscid)
                        {
                            p.EditCommand = "EDIT";
                            p.EditViewName = typeof(Views.DonationRecurTemplateView).GetFullName();
                        }
                        else if (p.ThingSystemClassID == donation_pscid)
                        {
                            // Only donation rows copy the key into DonationID, and only they use
                            // "MAIN" instead of "EDIT".
                            p.DonationID = p.PrimaryKeyID;
                            p.EditCommand = "MAIN";
                            p.EditViewName = typeof(Views.DonationAdminEditView).GetFullName();
                        }
                        else if (p.ThingSystemClassID == leadapp_pscid)
                        {
                            p.EditCommand = "EDIT";
                            p.EditViewName = typeof(Views.LeadApplicationView).GetFullName();
                        }
                        else if (p.ThingSystemClassID == leadcontract_pscid)
                        {
                            p.EditCommand = "EDIT";
                            p.EditViewName = typeof(Views.LeadContractView).GetFullName();
                        }
                        else if (p.ThingSystemClassID == invoice_pscid)
                        {
                            // Rows reach here when no donation or form record matched and the
                            // invoice's owner was found among people; ThingID is then the
                            // invoice's own id if its owner class is the person class.
                            p.EditCommand = "EDIT";
                            p.EditViewName = typeof(Views.InvoiceView).GetFullName();
                        }
                    }
                    // Returns the same page object that Apply produced, with its rows changed in
                    // place.
                    return dpage;

                }
            }
        }
    }
}
