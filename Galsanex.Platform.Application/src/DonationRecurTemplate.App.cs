    /*
     * Builds named, computed values for recurring-donation template rows, each as an expression
     * over one row rather than a value computed in memory. The expressions use the supplied data
     * context to look up the donor's name, add up linked donations and test whether any donation
     * exists. The dictionary keys name the extra values, and every expression captures the context
     * passed in, so the results are tied to that context.
     */
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data.Linq;
    
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib;

    using Galsanex.Platform.Application.Data;
    using Galsanex.Platform.Application;
    using Galsanex.Platform;
    using Galsanex.Platform.Application.ClientSettings;

    namespace Galsanex.Platform.Application
    {
        public partial class DonationRecurTemplate : GalsanexPlatformObject<DonationRecurTemplate,tw_DonationRecurTemplate>
        {
            public partial class App : GalsanexCrudApplicationLogic<DonationRecurTemplate, tw_DonationRecurTemplate, Full, Guid, App>
            {
                public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_DonationRecurTemplate, object>>> AdditionalSelections(DataContext Context)
                {
                    int person_pscid = new Person().GetSystemClassId();
                    int company_pscid = new Company().GetSystemClassId();

                    string dt = ClientSettingsHelper.ClientNow().ToProperString();
                    DateTime ClientNow = Convert.ToDateTime(dt);

                    Dictionary<string, System.Linq.Expressions.Expression<Func<tw_DonationRecurTemplate, object>>> results = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_DonationRecurTemplate, object>>>();

                    // The parent is treated as a person only when its class id matches Person's;
                    // any other class id falls through to the company lookup, and a missing row
                    // yields null.
                    results.Add("DonorSearchName", x => x.ParentSystemClassID == person_pscid ?
                            Context.GetTable<tw_Person>()
                                .Where(p => p.PersonID == x.ParentID)
                                .Select(p => p.Firstname + " " + p.Lastname)
                                .FirstOrDefault()
                        :
                            Context.GetTable<tw_Company>()
                                .Where(c => c.CompanyID == x.ParentID)
                                .Select(c => c.Title)
                                .FirstOrDefault()
                    );

                    // Casting to decimal? lets Sum return null for a template with no donations,
                    // which ?? turns into 0.
                    results.Add("TotalDonated", x => Context.GetTable<tw_Donation>()
                        .Where(d => d.DonationRecurTemplateID == x.DonationRecurTemplateID)
                        .Select(d => (decimal?)d.Amount)
                        .Sum() ?? (decimal)0
                    );

                    // True only when at least one donation references the template and the
                    // canceled date is null or empty, so two donations with a canceled date set
                    // still give false.
                    results.Add("HasStarted", x => Context.GetTable<tw_Donation>()
                        .Where(d => d.DonationRecurTemplateID == x.DonationRecurTemplateID).Count() > 0 && (x.CanceledDate == "" || x.CanceledDate == null)
                    );

                    // Checked in order: the offline flag wins, then a non-empty card name gives
                    // "Credit Card", then a non-empty account name gives "eCheck", otherwise null.
                    results.Add("PaymentModeChoice", x => x.OfflinePayments ? "Offline" : (x.NameOnCard != null && x.NameOnCard != "" ? "Credit Card" : (x.NameOnAccount != null && x.NameOnAccount != "" ?  "eCheck" : null)));

                    return results;
                }
            }
        }
    }
