/*
 * Defines the donation-campaign entity over the tw_DonationCampaign row type, with attributes that
 * drive admin views, validation and new-record defaults. The nested App class adds campaign
 * queries to the generic CRUD logic: campaigns tied to the logged-in person's open pledges or
 * recurring templates, campaigns with completed gifts, lookup-or-create by title, and an active
 * public listing. The custom queries each open a fresh PlatformDataContext through NewDataContext
 * and materialize results before it is disposed. A cascading-delete hook refuses deletion while
 * donations reference a campaign, and a pick list offers title-sorted campaigns, hiding inactive
 * ones except the current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using System.Data;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Column order for generated views; IsPublic and the audit fields are not in this list.
    /// </summary>
    [Galsanex.Common.Admin.Views.GenerateOrder(new string[] { "DonationCampaignID","Title","GoalAmount","BeginDate","EndDate","Code","Active" })]
    [DonationCampaign.CascadingDelete]
    public class DonationCampaign : GalsanexPlatformObject<DonationCampaign, tw_DonationCampaign>, IFilterable {  
        // Passes a null QueryModifier to App.Search, so the caller supplies no filter, sort or
        // paging.
        public static Galsanex.Common.Lib.PagedResult<Full> Search() { return App.Search(null); }

        // The key's new value comes from a framework special-value marker rather than a literal
        // Guid.
        [Galsanex.Common.Lib.Application.PrimaryKey]
        [Galsanex.Common.Lib.Application.NewValue((NewValue.SpecialValue)(-666666))]
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Donation Campaign")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Hidden]
        [Galsanex.Common.Admin.Views.Disabled]
        public System.Guid DonationCampaignID { get; set; }  

        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Title")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.StringLength(100)]
        [Galsanex.Common.Admin.Views.Searchable]
        [Galsanex.Common.Lib.Application.NewValue("")]
        public string Title { get; set; }  

        [Galsanex.Common.Admin.Views.NiceName("Code")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.StringLength(50)]
        [Galsanex.Common.Admin.Views.Searchable]
        [Galsanex.Common.Lib.Application.NewValue("")]
        public string Code { get; set; }  

        // Held as a string, not a DateTime; GetOrCreateByTitle fills it with ToProperString of a
        // client-timezone date, and EndDate follows the same pattern.
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Begin Date")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.NewValue((NewValue.SpecialValue)(-666665))]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTime)]
        [Galsanex.Common.Lib.Application.ManagedDate]
        [Galsanex.Common.Admin.Views.Searchable]
        public string BeginDate { get; set; }  

        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("End Date")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.NewValue((NewValue.SpecialValue)(-666665))]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTime)]
        [Galsanex.Common.Lib.Application.ManagedDate]
        [Galsanex.Common.Admin.Views.Searchable]
        public string EndDate { get; set; }  

        // Unlike the other required fields, GoalAmount has no NewValue attribute; the grid renders
        // it through the money template.
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Goal Amount")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText = "{{money GoalAmount}}")]
        public decimal GoalAmount { get; set; }  

        // Not marked IsRequired but defaults to true; the third BoolDisplay argument is the text
        // shown when the value is unknown.
        [Galsanex.Common.Admin.Views.NiceName("Active")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [Galsanex.Common.Lib.Application.NewValue(true)]
        public bool Active { get; set; }  

        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Is Public")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [Galsanex.Common.Lib.Application.NewValue(true)]
        public bool IsPublic { get; set; }  

        // Created and Modified are Disabled in views and get their new value from a special-value
        // marker.
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Created")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        [Galsanex.Common.Lib.Application.NewValue((NewValue.SpecialValue)(-666665))]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTime)]
        public System.DateTime Created { get; set; }  

        [Galsanex.Common.Admin.Views.NiceName("Created By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        public Nullable<System.Guid> CreatedBy { get; set; }  

        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Modified")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        [Galsanex.Common.Lib.Application.NewValue((NewValue.SpecialValue)(-666665))]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTime)]
        public System.DateTime Modified { get; set; }  

        [Galsanex.Common.Admin.Views.NiceName("Modified By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        public Nullable<System.Guid> ModifiedBy { get; set; }  

        public DonationCampaign() : base() { 
        }
               
        // Wraps an existing database row, as GetOrCreateByTitle and GetPublic do when returning
        // stored campaigns.
        public DonationCampaign(tw_DonationCampaign obj) : base(obj) { 
        }      
       
        // Every call builds a new context that the caller owns and must dispose.
        public override DataContext GetDataContext() {
            PlatformDataContext ctx = new PlatformDataContext(this.GetConnectionString());
            // LINQ to SQL's CommandTimeout is in seconds, so 36000 allows a query up to ten hours.
            ctx.CommandTimeout = 36000;
            return ctx;
        }
        
        protected static PlatformDataContext NewDataContext
		{
			get
			{
				// A throwaway instance is created only to reach the instance method GetDataContext
				// from static code; each property read yields a separate context.
				return new DonationCampaign().GetDataContext() as PlatformDataContext;
			}
		}  

        // Counts campaigns matching a saved filter by building the same base query App uses for
        // searching, applying the filter, and running Count inside the using block so the query
        // executes before the context is disposed.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID) {
            var qm = new QueryModifier();
            qm.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext) {
                var query = App.search_query(ctx, qm);
                return WhereExtensions.Apply(query, ctx, qm).Count();
            }
        }

        public override int GetSystemClassId() {
            // Any caller asking this type for its system class id gets an exception.
            throw new Exception("The type DonationCampaign does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "DonationCampaign"; } }

        // Generic arguments are the entity, its row type, the Full projection returned by
        // searches, the Guid key type, and App itself.
        public class App : GalsanexCrudApplicationLogic<DonationCampaign, tw_DonationCampaign, DonationCampaign.Full, Guid, App> {

            /// <summary>Removes a Donation from the DonationCampaign</summary>
            public static ValidationResultCollection RemoveDonationFromDonationCampaign(Guid DonationID) {
                // An unknown DonationID is not an error: the method returns Success without
                // changing anything.
                Donation donation = Donation.App.Get(DonationID);
                if (donation != null) {
                    // Clearing the nullable link and saving through Donation.App.Update runs the
                    // donation's own validation, whose result is returned.
                    donation.DonationCampaignID = null;
                    return Donation.App.Update(donation);
                }

                return ValidationResultCollection.Success;
            }

            /// <summary>Returns Active DonationCampaigns That have an open pledge attached to them</summary>
            public static List<DonationCampaign.Full> GetForMyActiveDonations() {
                var person = Person.App.GetLoggedInPerson();
                // Returns null rather than an empty list when nobody is logged in, so callers must
                // check for null.
                if (person == null)
                    return null;

                using (var ctx = NewDataContext) {
                    var query = search_query(ctx);

                    // The subquery collects campaign IDs from the person's PledgeOpen donations,
                    // matched through donor-profile joins whose ParentID is the person, unioned
                    // with campaign IDs of any of their recurring templates regardless of type;
                    // the campaign is kept if its ID appears there.
                    var dcs = query.Where(dc => 
                        (
                            from donations in ctx.tw_Donations
                            join dpj in ctx.tw_DonorProfileJoins on donations.DonorProfileID equals dpj.DonorProfileID
                            where dpj.ParentID == person.PersonID && donations.DonationType == DonationTypesEnum.PledgeOpen
                            select donations.DonationCampaignID
                        ).Union( 
                            from recurtemplates in ctx.tw_DonationRecurTemplates
                            join dpj in ctx.tw_DonorProfileJoins on recurtemplates.DonorProfileID equals dpj.DonorProfileID
                            where dpj.ParentID == person.PersonID
                            select recurtemplates.DonationCampaignID
                        )
                        .Contains(dc.DonationCampaignID)
                    )
                    .GroupBy(x => x.DonationCampaignID)
                    .Select(x => x.First())
                    .OrderBy(x => x.Title)
                    .ToList();

                    return dcs;
                }
            }

            /// <summary>Returns Active DonationCampaigns That have an gift related to it</summary>
            public static List<DonationCampaign.Full> GetForDonationHistory() {
                var person = Person.App.GetLoggedInPerson();
                // Same null-on-no-login contract as GetForMyActiveDonations.
                if (person == null)
                    return null;

                using (var ctx = NewDataContext) {
                    var query = search_query(ctx);

                    // Only Gift, CompletedPledge and RecurGift donations count here; open pledges
                    // and recurring templates are ignored.
                    var dcs = query.Where(dc =>
                        (
                            from donations in ctx.tw_Donations
                            join dpj in ctx.tw_DonorProfileJoins on donations.DonorProfileID equals dpj.DonorProfileID
                            where dpj.ParentID == person.PersonID && (donations.DonationType == DonationTypesEnum.Gift || donations.DonationType == DonationTypesEnum.CompletedPledge || donations.DonationType == DonationTypesEnum.RecurGift)
                            select donations.DonationCampaignID
                        )
                        .Contains(dc.DonationCampaignID)
                    )
                    .GroupBy(x => x.DonationCampaignID)
                    .Select(x => x.First())
                    .OrderBy(x => x.Title)
                    .ToList();

                    return dcs;
                }
            }

            /// <summary>Given a title - create and return a DonationCampaign - BeginDate & EndDate = Today to one year from today</summary>
            public static DonationCampaign GetOrCreateByTitle(string Title) {
                using (var ctx = NewDataContext) {
                    // Exact title match on the raw table with no Active or IsPublic filter, so an
                    // existing inactive campaign with this title is returned instead of creating a
                    // new one.
                    var found = ctx.tw_DonationCampaigns.Where(x => x.Title == Title).FirstOrDefault();
                    if (found != null)
                        return new DonationCampaign(found);

                    // The date is shifted to the client time zone before the one-year range is
                    // computed, so begin and end are stored in client-local time.
                    var begin = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow); //Today
                    var end = begin.AddYears(1);

                    var campaign = New();
                    campaign.Title = Title;
                    campaign.BeginDate = begin.ToProperString();
                    campaign.EndDate = end.ToProperString();
                    // Code is the upper-cased title without spaces, e.g. "Spring Drive 2" becomes
                    // "SPRINGDRIVE2".
                    campaign.Code = Title.ToUpper().Replace(" ", "");

                    // Failed validation is turned into an exception, so this method never returns
                    // null.
                    var result = Update(campaign);
                    if (!result.WasSuccessful)
                        throw new Exception("The campaign could not be saved.");
                    return campaign;
                }
            }

            /// <summary>This is an unsecured query that retrieves all active, public DonationCampaigns (without paging) in Title-sorted order</summary>
            public static List<DonationCampaign> GetPublic() {
                using (var ctx = NewDataContext) {
                    // Bypasses search_query and filters only on Active and IsPublic; it returns
                    // base DonationCampaign objects, so AmountRaised from Full is not available,
                    // and ToList runs before the context is disposed.
                    return ctx.tw_DonationCampaigns.Where(x => x.Active && x.IsPublic).OrderBy(x => x.Title).Select(x => new DonationCampaign(x)).ToList();
                }
            }
        }

        public class SystemFilters {            
            public SystemFilters() { }
        }

        // Gives the Full projection its own XML type name and namespace for serialization.
        [XmlType("DonationCampaignFull", Namespace = "https://www.jalmevo.com/schemas/DonationCampaignFull")]
        public class Full : DonationCampaign, IExtend<DonationCampaign, Full> {
            public Full() { }
            /// <summary>
            /// Both object-based constructors hand their arguments to ApplicationCommon.Apply to
            /// populate this instance.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Nullable and never assigned in this file.
            /// </summary>
            public decimal? AmountRaised { get; set; }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {

            /// <summary>
            /// Checks run before deletion; any exception result in the returned collection blocks
            /// the delete.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx) {
                var results = ValidationResultCollection.Success;
                var obj = to_delete as DonationCampaign;
                // Objects that are not DonationCampaigns pass through with Success.
                if (obj == null)
                    return results;

                // The read-committed scope is completed only when every check passed; otherwise it
                // is disposed without completing.
                using (var ts = TransactionHelper.NewReadCommitted()) {
                    String warning_message = "";

                    Galsanex.Common.Lib.QueryModifier qm;
                    Galsanex.Common.Lib.PagedResult<Donation.Full> tons_of_things;

                    //Make sure that no Donations are attached to this DonationCampaign
                    {
                        qm = null;
                        // A null modifier requests no paging, and TotalRecords is the count across
                        // all pages, so three linked donations yield a message containing
                        // "<b>3</b>".
                        tons_of_things = Donation.App.GetByDonationCampaignID(obj.DonationCampaignID, qm);

                        if (tons_of_things != null && tons_of_things.TotalRecords > 0) 
                            results += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Donations are using this Donation Campaigns", tons_of_things.TotalRecords));
                    }

                    //**MUST BE LAST CHECK** - Get the warning message
                    if (!String.IsNullOrEmpty(warning_message) && results.WasSuccessful) 
                        results.AddResult(new ValidationResult {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            Message = "Are you sure you want to delete this record?" + "<br/><br/>" + warning_message
                        });

                    //Complete transaction if everything is OK
                    if (results.WasSuccessful) 
                        ts.Complete();
                }
                
                return results;
            }
        }

        public class DonationCampaignPickList : PickList {

            /// <summary>
            /// Builds the picker's options from a title-sorted search, keeping inactive campaigns
            /// only when they match the DonationCampaignID passed in the key.
            /// </summary>
            public override List<PickListItem> GetItems(object key) {

                List<PickListItem> picks = new List<PickListItem>();
                
                // Ensures Title sorting when the modifier supplies none.
                var qm = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<DonationCampaign.Full> objectives = null;
                bool searchItems = true;   //search always (not only active or not active)

                // A key that is not a ParameterDictionary is replaced by an empty one, leaving
                // donationCampaignID null so every inactive campaign is skipped.
                var pd = key as ParameterDictionary ?? new ParameterDictionary();
                Guid? donationCampaignID = pd.GetValueOr<Guid?>("DonationCampaignID", null);
                
                if (searchItems)
                    objectives = App.Search(qm);                

                if (objectives == null || objectives.TotalRecords == 0)
                    return new List<PickListItem> { new PickListItem("None to display", null) };

                foreach (var item in objectives) {
                    // An inactive campaign survives only if it is the one passed in, so a record
                    // already pointing at an inactive campaign still shows its current choice.
                    if (item.Active == false && item.DonationCampaignID != donationCampaignID)
                        continue;
                    {
                        // Text is the title and value is the Guid in its default string form.
                        picks.Add(new PickListItem(item.Title.ToString(), item.DonationCampaignID.ToString()));
                    }
                }

                return picks;
            }

            /// <summary>
            /// The setter discards assigned values; the type is fixed.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(DonationCampaign); } set { } }
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.DonationCampaignView); } }
        }
    }
}
