/*
 * Defines the extended Donation.Full view model and a donation pick list. It also defines the
 * DonationAppeal business object with its Full view, its App logic class, an appeal pick list and
 * a delete guard. The framework reads the attributes on each property to map, label, default, sort
 * and display fields. Queries run through App.Search or App.search_query against a fresh
 * PlatformDataContext from NewDataContext, and each method disposes that context in its own using
 * block. Before an appeal is deleted, CascadingDelete.OnBeforeDelete rejects the delete while
 * donations still reference it.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using System.Data.Sql;
using System.Xml.Serialization;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Views;
using System.Web.Security;
using System.Web.Configuration;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Donation:GalsanexPlatformObject<Donation,Data.tw_Donation>,IDonation, IFilterable, IUserAware<Donation.Full>
    {
        

        public partial class Full: Donation, IExtend<Donation,Donation.Full>
        {
            
            /// <summary>
            /// Each DataField string here is a display column, and NiceName supplies the label
            /// shown for it.
            /// </summary>
            [DataField,NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }
            [DataField,NiceName("Initial Thank You")]
            public string InitialThankYouTitle { get; set; }
            [DataField,NiceName("Pledge Complete Thank You")]
            public string PledgeCompleteThankYouTitle { get; set; }
            [DataField,NiceName("Year End Thank You")]
            public string YearEndThankYouTitle { get; set; }
            [DataField,NiceName("Recurring Gift Thank You")]
            public string RecurringGiftThankYouTitle { get; set; }
            [DataField,NiceName("Donation Recur Template")]
            public string DonationRecurTemplateTitle { get; set; }
            [DataField,NiceName("Invoice")]
            public string InvoiceTitle { get; set; }
            [DataField,NiceName("Parent")]
            public string ParentTitle { get; set; }

            public string DonorProfileActualGivingName { get; set; }

            public List<DonationTemplateGivingLevel.Full> GivingLevels { get; set; }

            public Guid? OtherMatchingGiftDonationID { get; set; }
            public bool IsGiftMatchWaiting { get; set; }
            public bool IsGiftMatchingComplete { get; set; }
            public bool IsOtherGiftMatch { get; set; }


            public decimal TotalMatchedAmount { get; set; }

            public string DonationSubType { get; set; }
            public DateTime? LastPaymentScheduleDueDate { get; set; }
            public string GiftMatchingDescription { get; set; }

            /// <summary>
            /// TemplateColumnDisplay renders this value through the template's money helper rather
            /// than as a raw decimal.
            /// </summary>
            [DataField,NiceName("Amount Outstanding"),TemplateColumnDisplay(TemplateText="{{money Outstanding}}")]
            public decimal? Outstanding
            {
                get;
                set;
            }
            
            [DataField,TemplateColumnDisplay(TemplateText="{{money AmountDue}}")]
            public decimal? AmountDue { get; set; }

            /// <summary>
            /// The date helper renders this value in the "m/d/Y" pattern, and Searchable lets
            /// search include it.
            /// </summary>
            [DataField,NiceName("Next Due Date"), TemplateColumnDisplay(TemplateText = "{{date NextDueDate \"m/d/Y\"}}"), ManagedDate, Searchable]
            public DateTime? NextDueDate { get; set; }

            public decimal? Overdue { get; set; } 
            public int? PercentComplete { get; set; }
            public bool? PaidInFull { get; set; }
            public decimal? AmountPaid { get; set; }
            public string PaymentType { get; set; }

            public bool ShowFund { get; set; }
            public Guid? FundID { get; set; }
            public string FundCode { get; set; }
            public bool ShowAppeal { get; set; }
            public Guid? DonationAppealID { get; set; }
            public string AppealCode { get; set; }
            public bool ShowCampaign { get; set; }
            public Guid? DonationCampaignID { get; set; }
            public string CampaignCode { get; set; }
            public Guid? ThankYouID { get; set; }

            public string SearchName { get; set; }
            public string Address1 { get; set; }
            public string City { get; set; }
            public string Region { get; set; }
            public string CountryCode { get; set; }
            public string PostalCode { get; set; }
            public string EmailAddressText { get; set; }
            public string PhoneNumberText { get; set; }
            public bool? BillingSameAsMailing { get; set; }
            public string BillingCountryCode { get; set; }

            public string FirstNameText { get; set; }
            public string LastNameText { get; set; }

            public Guid? AddressID { get; set; }
            public string AddressTitle { get; set; }
            public Guid? EmailAddressID { get; set; }
            public string EmailAddressTitle { get; set; }
            public Guid? PhoneNumberID { get; set; }
            public string PhoneNumberTitle { get; set; }

            public string PastDue { get; set; }

            public decimal? GiftAmount { get; set; }
            public decimal? PledgeAmount { get; set; }

            public Guid? OldDonationCampaignID { get; set; }
            public Guid? NewDonationCampaignID { get; set; }

            public Guid? OldFundID { get; set; }
            public Guid? NewFundID { get; set; }

            public Guid? OldDonationAppealID { get; set; }
            public Guid? NewDonationAppealID { get; set; }




        }


        /// <summary>
        /// Builds a dropdown of every donation returned by App.Search, sorted by DonationType, with
        /// the DonationType as the text and the DonationID as the value.
        /// </summary>
        public class DonationPickList: PickList
        {

            public override List<PickListItem> GetItems(object key)
            {
                var list = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "DonationType");

                PagedResult<Donation.Full> items = null;

                bool hasP = true;

                var p = key as ParameterDictionary ?? new ParameterDictionary();

                if (hasP)
                    items = App.Search(modifier);

                // A null result or zero records produces a single "None to display" entry with a
                // null value, so the dropdown always has at least one row.
                if(items == null || items.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display", null)
                    };
                }

                foreach (var item in items)
                {
                    list.Add(new PickListItem(item.DonationType.ToString(), item.DonationID.ToString()));
                }

                return list;
            }
            /// <summary>
            /// Always reports typeof(Donation); the setter discards any assigned value.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Donation);
                }
                set
                {

                }
            }
            /// <summary>
            /// Points the picklist's finder at DonationView.
            /// </summary>
            public override Type FinderType { get { return typeof(DonationView); } }
        }

    }

    [GenerateOrder(new string[]{
        "DonationAppealID",
        "Title",
        "GoalAmount",
        "Code",
        "Active"
    })]
    [CascadingDelete]
    public class DonationAppeal : GalsanexPlatformObject<DonationAppeal, Data.tw_DonationAppeal>, IFilterable
    {
        // Calls App.Search with no modifier, so no column filter or custom sort is supplied.
        public static Galsanex.Common.Lib.PagedResult<Full> Search() { return App.Search(null); }
        public DonationAppeal() { }
        public DonationAppeal(Data.tw_DonationAppeal obj) : base(obj) { }

        // Each call returns a new context on this object's connection string. LINQ to SQL measures
        // CommandTimeout in seconds, so 36000 allows a command to run up to ten hours.
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(this.GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }
        // Creates a throwaway DonationAppeal only to reach GetDataContext. The caller owns the
        // returned context and must dispose it, as every using block in this file does.
        static protected PlatformDataContext NewDataContext { get { return new DonationAppeal().GetDataContext() as PlatformDataContext; } }


        // A new Guid is generated for each new record, and Hidden plus Disabled keep the key out
        // of the edit form.
        [PrimaryKey,
        NewValue(NewValue.SpecialValue.Guid),
        IsRequired,
        Sortable,
        DataField,
        DoNotEncode,
        NiceName("Donation Appeal"),
        Hidden,
        Disabled]
        public System.Guid DonationAppealID
        {
            get;
            set;
        }
        
        // The title is required, limited to 100 characters and searchable; GetOrCreateByTitle
        // matches on it exactly.
        [IsRequired, Sortable, DataField, DoNotEncode, NiceName("Title"), StringLength(100),NewValue(""), Searchable]
        public string Title
        {
            get;
            set;
        }
        
	    // The code is optional and limited to 50 characters; GetOrCreateByTitle derives it from
	    // the title, so "Spring Gala" becomes "SPRINGGALA".
	    [Sortable,DataField, DoNotEncode, NiceName("Code"), StringLength(50),NewValue(""), Searchable]
	    public string Code
	    {
		    get;
		    set;
	    }

        // The goal amount is required and is displayed through the money template helper.
        [IsRequired, Sortable, DataField, DoNotEncode, NiceName("Goal Amount"),TemplateColumnDisplay(TemplateText="{{money GoalAmount}}")]
        public decimal GoalAmount
        {
            get;
            set;
        }
        
        // New appeals start active. Inactive appeals are left out of GetPublic, and the pick list
        // also hides them unless one is the current selection.
        [Sortable, DataField, DoNotEncode, NiceName("Active"),BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>"),NewValue(true)]
        public bool Active
        {
            get;
            set;
        }
        
        // New appeals start public; GetPublic returns only appeals that are both public and
        // active.
        [IsRequired,Sortable, DataField, DoNotEncode,NiceName("Is Public"),BoolDisplay(), NewValue(true)]
        public bool IsPublic
        {
            get;
            set;
        }

        // Stamped with the current UTC time when a new record is created, and disabled for
        // editing.
        [IsRequired, Sortable,
        DataField,
        NiceName("Created"),
        DoNotEncode,
        DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateTimeSeconds),
        Disabled,
        NewValue(NewValue.SpecialValue.UtcDatetime)]
        public DateTime Created
        {
            get;
            set;
        }
        
        [Sortable, DataField, NiceName("Created By"), DoNotEncode,Disabled]
        public Guid? CreatedBy
        {
            get;
            set;
        }
        
        [IsRequired,Sortable, DataField, NiceName("Modified"), DoNotEncode,DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateTimeSeconds),Disabled, NewValue(NewValue.SpecialValue.UtcDatetime)]
        public DateTime Modified
        {
            get;
            set;
        }
        
        [Sortable, DataField, NiceName("Modified By"), DoNotEncode,Disabled]
        public Guid? ModifiedBy
        {
            get;
            set;
        }

        // Optional link to a DonationCampaign. The ForeignKey attribute names the campaign's Title
        // as the display field and DonationCampaignTitle, declared on Full, as the property that
        // holds it. The picklist uses DonationCampaignPickList in PopUpNew mode.
        [ForeignKey(typeof(DonationCampaign), "Title","DonationCampaignTitle", "Donation Campaign"),
            Sortable, DataField,PicklistField(PicklistName=typeof(DonationCampaign.DonationCampaignPickList),Mode=PicklistMode.PopUpNew), DoNotEncode, NiceName("Donation Campaign")]
        public Guid? DonationCampaignID
        {
            get;
            set;
        }


        // Adds display fields to the appeal. XmlType gives the class its own XML element name and
        // namespace when serialized.
        [XmlType("DonationAppealFull", Namespace = "https://www.schemas.example/schemas/DonationAppealFull"), Serializable]
        public class Full : DonationAppeal, IExtend<DonationAppeal, Full>
        {
            public Full() { }
            /// <summary>
            /// Copies values from the given object onto this instance through
            /// ApplicationCommon.Apply; the object[] overload does the same with an argument array.
            /// </summary>
            public Full(object obj)
            {        
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField,NiceName("Donation Campaign")]
            public string DonationCampaignTitle { get; set; }

            /// <summary>
            /// Unlike DonationCampaignTitle, AmountRaised carries no DataField or NiceName
            /// attribute.
            /// </summary>
            public decimal? AmountRaised { get; set; }
        }

        // Builds a modifier that holds only the filter ID, applies it to the base search query and
        // counts matching rows. Count runs inside the using block, so it executes while the
        // context is still open.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                var fq = App.search_query(ctx, modifier);
                var total = fq.Apply(ctx, modifier).Count();
                return total;
            }
        }

        public override int GetSystemClassId()
        {
            throw new Exception("The type DonationAppeal does not have its SystemClassId set!");
        }

        // Returns the fixed name "DonationAppeal" as this type's securable name.
        public override string SecurableName
        {
            get
            {
                return "DonationAppeal";
            }
        }

        // Gets its CRUD operations (New, Get, Search, Update and search_query) from the generic
        // base with a Guid key; the static methods below add appeal-specific lookups.
        public class App : GalsanexCrudApplicationLogic<DonationAppeal, Data.tw_DonationAppeal, Full, Guid, App>
        {
            /// <summary>
            /// Adds a Guid column filter on DonationCampaignID to the modifier, creating one if
            /// null. A modifier passed in is changed in place, so the filter stays on it after the
            /// call.
            /// </summary>
            public static PagedResult<Full> GetByDonationCampaignID(Guid DonationCampaignID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("DonationCampaignID","System.Guid",DonationCampaignID.ToString()));

                return App.Search(modifier);
            }

            /// <summary>
            /// Creates a new appeal through App.New, seeding DonationCampaignID through a parameter
            /// dictionary.
            /// </summary>
            public static DonationAppeal NewWithDonationCampaignID(Guid DonationCampaignID)
            {
                var obj = App.New(new ParameterDictionary().AddTo("DonationCampaignID", DonationCampaignID));
                return obj;
            }

            /// <summary>
            /// Loads the donation, clears its appeal link and saves it through Donation.App.Update,
            /// returning that validation result. An unknown DonationID changes nothing and returns
            /// Success.
            /// </summary>
            public static ValidationResultCollection RemoveDonationFromDonationAppeal(Guid DonationID)
            {
                var d = Donation.App.Get(DonationID);
                if(d != null)
                {
                    d.DonationAppealID = default(Guid?);
                    return Donation.App.Update(d);
                }

                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Returns the first appeal whose title matches exactly, wrapping the raw row.
            /// Otherwise it builds a new appeal, sets Title and Code, and saves it with App.Update,
            /// throwing if validation fails. The new record is saved through App, not through ctx.
            /// </summary>
            public static DonationAppeal GetOrCreateByTitle(string Title)
            {
                using (var ctx = NewDataContext)
                {
                    var donationAppeal = ctx.tw_DonationAppeals.Where(x => x.Title == Title).FirstOrDefault();
                    if (donationAppeal != null)
                    {
                        return new DonationAppeal(donationAppeal);
                    }
                   
                    var clientNow = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow);
                    var oneYearAhead = clientNow.AddYears(1);

                    var d = App.New();
                    d.Title = Title;
                    d.Code = Title.ToUpper().Replace(" ", "");
                    var vrc = App.Update(d);
                    if (!vrc.WasSuccessful)
                        throw new Exception("The appeal could not be saved.");

                    return d;
                }
            }

            /// <summary>
            /// Returns active, public appeals. A null DonationCampaignID matches every campaign;
            /// otherwise only appeals on that campaign are returned.
            /// </summary>
            public static List<Full> GetPublic(Guid? DonationCampaignID)
            {
                using (var ctx = NewDataContext)
                {
                    // Sorting descending on the blank-title test puts null or whitespace titles
                    // first, since true sorts after false, and the rest follow alphabetically.
                    // ToList runs the query before the context is disposed.
                    var donationAppeals = App.search_query(ctx, null)
                        .Where(x => x.Active && x.IsPublic)
                        .Where(x => DonationCampaignID == null || x.DonationCampaignID == DonationCampaignID)
                        .OrderByDescending(x => x.Title == null || x.Title.Trim() == "")
                        .ThenBy(x => x.Title)
                        .ToList();

                    return donationAppeals;
                }
            }
        }

        // Builds the appeal dropdown, sorted by Title, with the title as the text and the
        // DonationAppealID as the value.
        public class DonationAppealPickList: PickList
        {

            public override List<PickListItem> GetItems(object key)
            {
                var list = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<DonationAppeal.Full> items = null;

                bool hasP = true;

                var p = key as ParameterDictionary ?? new ParameterDictionary();

                // Reads the currently selected appeal from the key so that an inactive selection
                // can still be shown.
                var donationAppealId = p.GetValueOr<Guid?>("DonationAppealID", default(Guid?));

                if (hasP)
                    items = App.Search(modifier);

                // A null result or zero records yields a single "None to display" entry with a
                // null value.
                if(items == null || items.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display", null)
                    };
                }

                foreach (var item in items)
                {
                    // Skips inactive appeals unless one is the selected appeal. If appeal A is
                    // inactive and the key holds A, it stays in the list; any other inactive
                    // appeal is dropped. If every appeal is inactive and none is selected, the
                    // list comes back empty rather than with the placeholder.
                    if (!item.Active && item.DonationAppealID != donationAppealId)
                    {
                        continue;
                    }

                    list.Add(new PickListItem(item.Title.ToString(), item.DonationAppealID.ToString()));
                }

                return list;
            }
            public override Type OperatingOnType
            {
                get
                {
                    // Always reports typeof(DonationAppeal); the setter discards any assigned
                    // value.
                    return typeof(DonationAppeal);
                }
                set
                {

                }
            }
            /// <summary>
            /// Points the picklist's finder at DonationAppealView.
            /// </summary>
            public override Type FinderType { get { return typeof(DonationAppealView); } }
        }

        public class SystemFilters
        {
            
        }

        // Blocks deleting an appeal while donations still reference it.
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
           
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;

                // Input that is not a DonationAppeal gets Success back with no checks.
                var obj = to_delete as DonationAppeal;
                
                //If these objects do not represent the correct types, allow this CascadingDelete instance to do whatever it does
                if (obj == null) return vrc;


                // The checks run inside a read-committed transaction, and Complete is called only
                // when every result succeeded.
                using (var tran = TransactionHelper.NewReadCommitted())
                {
                    string sMessage = "";

                    // Looks up donations by this appeal's ID. Any count above zero adds an
                    // Exception result that names the count, for example "3", and that result
                    // blocks the delete.
                    var donations = Donation.App.GetByDonationAppealID(obj.DonationAppealID, null);
                    if (donations != null && donations.TotalRecords > 0)
                        vrc += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Donations are using this Donation Appeals", donations.TotalRecords));

                    if (!String.IsNullOrEmpty(sMessage) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.YesNo, Message = "Are you sure you want to delete this record?<br/><br/>" + sMessage });

                    if (vrc.WasSuccessful)
                        tran.Complete();

                    return vrc;
                }
            }
        }
    }
}
