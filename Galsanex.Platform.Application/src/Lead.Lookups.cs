/*
 * Lead lookup queries. Every method opens its own data context and materializes its results before
 * the context is disposed, so no query outlives its call. GetForLoggedIn finds the logged-in
 * person's guardian leads and pages them. It then loads the form-instance state for that page only
 * and sets per-row action, button and download fields. For each row with a form instance, it calls
 * GetDocumentIDForPressedLeadApplication. The remaining methods are independent reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;


namespace Galsanex.Platform.Application
{
    public partial class Lead : GalsanexPlatformObject<Lead, Galsanex.Platform.Application.Data.tw_Lead>, IFilterable, ITitleExpression<Galsanex.Platform.Application.Data.tw_Lead>
    {

        public partial class App : GalsanexCrudApplicationLogic<Lead, Galsanex.Platform.Application.Data.tw_Lead, Lead.Full, Guid, App>
        {
            /// <summary>
            /// The leads mapped to this outside system's ID by the import log, as
            /// Person.App.GetByExternalDBID does for people.
            /// </summary>
            public static List<Lead.Full> GetByExternalDBID(string ExternalID, string ExternalDBName)
            {
                using (var dc = Lead.NewDataContext)
                {
                    // An inner join, so a lead with several matching import-log rows is returned
                    // once per row, and an unmapped ID yields an empty list.
                    var iq = from l in dc.tw_Leads
                             join ilm in dc.tw_ImportLogMaps on l.LeadID equals ilm.OurID
                             where ilm.OutsideSystemName == ExternalDBName &&
                             ilm.OutsideSystemID == ExternalID
                             select new Lead.Full(l);
                    // ToList runs the query while the context is still open; returning the bare
                    // query would fail after disposal.
                    return iq.ToList();
                }
            }

            /// <summary>
            /// The family types the leads hold, each once, in order.
            /// </summary>
            public static List<string> GetUniqueLeadFamilyTypes()
            {
                // Distinct runs before OrderBy, so each family type appears once however many
                // leads share it.
                using (var ctx = Lead.NewDataContext)
                    return ctx.tw_Leads.Select(l => l.FamilyType).Distinct().OrderBy(x => x).ToList();
            }

            /// <summary>
            /// The lead sources the leads hold, each once, in order.
            /// </summary>
            public static List<string> GetUniqueLeadSources()
            {
                using (var ctx = Lead.NewDataContext)
                    return ctx.tw_Leads.Select(l => l.LeadSource).Distinct().OrderBy(x => x).ToList();
            }

            /// <summary>
            /// Leads that have no application yet, by last and first name.
            /// </summary>
            public static List<Lead> GetLeadsWithoutApplications()
            {
                // The Any subquery runs against the same context, so any lead with even one
                // application row is left out.
                using (var ctx = Lead.NewDataContext)
                    return ctx.tw_Leads.Where(l => !ctx.tw_LeadApplications.Any(a => a.LeadID == l.LeadID))
                        .OrderBy(l => l.Lastname).ThenBy(l => l.Firstname).Select(l => new Lead(l)).ToList();
            }

            /// <summary>
            /// Leads that have no contract yet, by last and first name.
            /// </summary>
            public static List<Lead> GetLeadsWithoutContracts()
            {
                using (var ctx = Lead.NewDataContext)
                    return ctx.tw_Leads.Where(l => !ctx.tw_LeadContracts.Any(c => c.LeadID == l.LeadID))
                        .OrderBy(l => l.Lastname).ThenBy(l => l.Firstname).Select(l => new Lead(l)).ToList();
            }

            /// <summary>
            /// Returns null when nobody is logged in; otherwise returns a page of the person's
            /// guardian leads with portal display fields filled in.
            /// </summary>
            public static PagedResult<Galsanex.Platform.Application.Lead.Full> GetForLoggedIn(QueryModifier modifier = null)
            {
                var person = Galsanex.Platform.Application.Person.App.GetLoggedInPerson();
                if (person == null) return null;

                using (var ctx = Galsanex.Platform.Application.Lead.NewDataContext)
                {
                    // Reenrollment leads are kept only once they have an application, and a lead
                    // is kept only where this person is marked IsGuardian in tw_LeadJoinPersons.
                    // Apply then turns the query into the paged result.
                    var coll = search_query(ctx, modifier).OrderByDescending(x => x.SuperTermCode).OrderBy(x => x.Lastname).OrderBy(x => x.Firstname).Where(x => x.IsReenrollment == false || x.LeadApplicationID != null).Where(l => ctx.tw_LeadJoinPersons.Where(j => j.LeadID == l.LeadID).Where(j => j.IsGuardian).Select(j => j.PersonID).Contains(person.PersonID)).Apply(ctx, modifier);


                    // Only the current page's IDs are taken, so the application query below is
                    // bounded by page size.
                    List<Guid> leadIDs = coll.PagedData.Select(x => x.LeadID).ToList();
                    // Applications without a form instance are dropped here, so their leads get no
                    // cancel or complete handling below.
                    var apps = ctx.tw_LeadApplications.Where(a => leadIDs.Contains(a.LeadID) && a.MultiPartFormInstanceID != null).Select(x => new { x.LeadID, x.MultiPartFormInstanceID, x.tw_MultiPartFormInstance.CanceledOn, x.tw_MultiPartFormInstance.CompletedOn }).ToList();

                    foreach (var x in coll)
                    {
                        // Below order 500, a row with no application gets "Add Application" and
                        // one with an application gets "Fill Out Application". Rows at 500 or
                        // above keep whatever AppButtonTitle they already had.
                        if (x.LastStatusOrder < 500)
                        {
                            x.AppButtonTitle = (x.LeadApplicationID == null ? "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-info'>Add Application</button>" : "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-success'>Fill Out Application</button>");
                        }

                        // These defaults open LeadApplicationView in portal mode and are cleared
                        // below once the form is canceled or completed.
                        x.CommandForAction = "VIEWFORPORTAL";
                        x.ViewNameForAction = typeof(LeadApplicationView).GetFullName();

                        // If a lead has several applications with form instances, only the first
                        // in the loaded list counts.
                        var entry = apps.Where(a => a.LeadID == x.LeadID).FirstOrDefault();

                        if (entry != null)
                        {
                            // Uses the row's LeadApplicationID, not the entry's, and opens a fresh
                            // context, so this is one extra query per row with a form instance.
                            Guid? DocumentID = GetDocumentIDForPressedLeadApplication(x.LeadApplicationID);

                            // A cancel date takes precedence over a completion date. In either
                            // case the row loses its action and button and may offer only a
                            // download.
                            if (!string.IsNullOrEmpty(entry.CanceledOn))
                            {
                                x.CanceledDate = entry.CanceledOn;
                                x.CommandForAction = "";
                                x.ViewNameForAction = "";
                                x.AppButtonTitle = "";
                                x.LabelForDownload = (DocumentID != null && DocumentID != Guid.Empty ? "Download" : "");

                            }
                            else if (!string.IsNullOrEmpty(entry.CompletedOn))
                            {
                                x.CompletedDate = entry.CompletedOn;
                                x.CommandForAction = "";
                                x.ViewNameForAction = "";
                                x.AppButtonTitle = "";
                                x.LabelForDownload = (DocumentID != null && DocumentID != Guid.Empty ? "Download" : "");

                            }
                        }
                    }


                    return coll;
                }
            }

            /// <summary>
            /// Finds the newest document whose metadata key "LeadApplicationID" holds this ID as
            /// text. A null argument is searched as Guid.Empty, and no match returns the default,
            /// which the caller treats as no document.
            /// </summary>
            public static Guid? GetDocumentIDForPressedLeadApplication(Guid? LeadApplicationID)
            {
                using (var ctx = Galsanex.Platform.Application.Lead.NewDataContext)
                {
                     // Guid.ToString gives the hyphenated lowercase form, so the stored metadata
                     // value must be in that exact text.
                     var forDownload = ctx.tw_DocumentMetaDatas.Where(dm => dm.Key == "LeadApplicationID" && dm.Value == LeadApplicationID.GetValueOrDefault().ToString()).ToList();
                    // The ordering by Created happens in memory after all matching rows are
                    // loaded.
                    return forDownload.OrderByDescending(x=> x.Created).Select(y=> y.DocumentID).FirstOrDefault();
                }
            }
        }
    }
}
