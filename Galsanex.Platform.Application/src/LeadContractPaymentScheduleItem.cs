/*
 * Defines a payment schedule item that belongs to a lead contract payment schedule through
 * LeadContractPaymentScheduleID and carries a due date string and an optional percentage. Nested
 * classes supply the CRUD logic, a delete hook, an extended read model and a picklist. App.Update
 * checks that the item's percentage plus those of the other items in the same schedule stays
 * within 100 before it hands over to the generic base update. Every search goes through App.Search
 * with a QueryModifier, which each caller first narrows with its own filter.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Collections.Generic;
using System.Xml.Serialization;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    [CascadingDelete]
    public class LeadContractPaymentScheduleItem : GalsanexPlatformObject<LeadContractPaymentScheduleItem, Data.tw_LeadContractPaymentScheduleItem>
    {
        /// <summary>
        /// The primary key gets a new Guid when an object is created and is marked hidden and
        /// disabled.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired]
        [NiceName("Lead Contract Payment Schedule Item")]
		[Sortable, DataField,DoNotEncode]
        [Hidden, Disabled]
        public Guid LeadContractPaymentScheduleItemID { get; set; }

        /// <summary>
        /// References the parent schedule and exposes that schedule's Title as
        /// LeadContractPaymentScheduleTitle, which the Full class carries.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadContractPaymentSchedule.LeadContractPaymentSchedulePickList), Mode = PicklistMode.Display)]
        [ForeignKey(typeof(LeadContractPaymentSchedule), "Title", "LeadContractPaymentScheduleTitle", "Lead Contract Payment Schedule"), IsRequired]
        [NiceName("Lead Contract Payment Schedule")]
		[Sortable, DataField,DoNotEncode]
		public Guid LeadContractPaymentScheduleID { get; set; }

        /// <summary>
        /// The due date is kept as a string of at most 50 characters that starts empty; the display
        /// template renders it as m/d/Y.
        /// </summary>
        [ManagedDate, TemplateColumnDisplay(TemplateText = "{{date DueDate \"m/d/Y\"}}"), IsRequired]
        [NiceName("Due Date")]
		[Sortable, DataField,DoNotEncode, Searchable]
        [StringLength(50), NewValue("")]
        public String DueDate { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on new objects and are disabled for
        /// editing.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
		[Sortable, DataField,DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now), Disabled]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
		[Sortable, DataField,DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
		[Sortable, DataField,DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now), Disabled]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
		[Sortable, DataField,DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Nullable, so an item can have no percentage; the total check in App.Update ignores such
        /// items.
        /// </summary>
        [NiceName("Percentage")]
		[Sortable, DataField,DoNotEncode]
        public decimal? Percentage { get; set; }


        public LeadContractPaymentScheduleItem() { }
        public LeadContractPaymentScheduleItem(Galsanex.Platform.Application.Data.tw_LeadContractPaymentScheduleItem obj) : base(obj) { }

        /// <summary>
        /// Each call returns a new PlatformDataContext with a command timeout of 36000 seconds,
        /// which is ten hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext, so every read of this property
        /// yields a new context.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new LeadContractPaymentScheduleItem().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Any call to this method throws, because no system class id is defined for this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type LeadContractPaymentScheduleItem does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "LeadContractPaymentScheduleItem";
            }
        }

        public class App : GalsanexCrudApplicationLogic<LeadContractPaymentScheduleItem, tw_LeadContractPaymentScheduleItem, LeadContractPaymentScheduleItem.Full, Guid, App>
        {

            /// <summary>
            /// Returns the items of one schedule as full records; a null modifier is replaced with
            /// a new one, so only the schedule filter applies.
            /// </summary>
            public static PagedResult<LeadContractPaymentScheduleItem.Full> GetByLeadContractPaymentScheduleID(Guid LeadContractPaymentScheduleID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // The filter is added to the modifier that was passed in, which changes it in
                // place, so a caller's modifier keeps this filter afterwards.
                modifier.AddColumnFilter(new ColumnFilter("LeadContractPaymentScheduleID", "System.Guid", LeadContractPaymentScheduleID.ToString()));

                return App.Search(modifier);
            }



            /// <summary>
            /// Creates an item through App.New with the parent schedule id already set from a
            /// parameter dictionary.
            /// </summary>
            public static LeadContractPaymentScheduleItem NewWithLeadContractPaymentScheduleID(Guid LeadContractPaymentScheduleID)
            {
                var obj = App.New(new ParameterDictionary().
                            AddTo("LeadContractPaymentScheduleID", LeadContractPaymentScheduleID));
                return obj;
            }

            /// <summary>
            /// Checks the total only when Changes is given. It finds the item's schedule, adds up
            /// the other items' percentages, adds the incoming one and rejects the change when the
            /// sum is above 100.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                int percentage_limit = 100;
                var retval = ValidationResultCollection.Success;

                if (Changes != null)
                {

                    // If the change moves the item to another schedule, the percentages are
                    // checked against that target schedule's items.
                    Guid? item_lead_contract_payment_schedule_id = Changes.GetValueOr<Guid?>("LeadContractPaymentScheduleID");
                    if (item_lead_contract_payment_schedule_id == null)
                    {
                        // When the change does not touch the schedule id, the stored item's
                        // schedule is used instead.
                        var matching_item = LeadContractPaymentScheduleItem.App.Get(PrimaryKeyID);
                        item_lead_contract_payment_schedule_id = matching_item.LeadContractPaymentScheduleID;
                    }
                    if (item_lead_contract_payment_schedule_id == null) retval.AddResult("", "Could not find a lead contract payment schedule for this item");
                    if (!retval.WasSuccessful) return retval;

                    // Passing null makes GetByLeadContractPaymentScheduleID build a fresh
                    // modifier, so no outside filters change the set of items being summed.
                    var all_items = GetByLeadContractPaymentScheduleID(item_lead_contract_payment_schedule_id.Value, null);
                    // Leaves out the item being updated so its old percentage is not counted
                    // twice. For example, other items at 30 and 50 give 80.
                    var all_other_item_percentage_totals = all_items.Where(x => x.Percentage != null && x.LeadContractPaymentScheduleItemID != PrimaryKeyID).Sum(x => x.Percentage);
                
                    if(all_other_item_percentage_totals != null)
                    {
                        // With the 80 above, an incoming Percentage of 25 gives 105 and fails,
                        // while 20 gives exactly 100 and passes because the test is strictly
                        // greater than. A missing Percentage key counts as 0.
                        if ((all_other_item_percentage_totals + Changes.GetValueOr("Percentage", Convert.ToDecimal(0)) > percentage_limit))
                            retval.AddResult("", "Percentage on all Lead Contract Schedule Items adds up to more than 100%");
                    }
                }
                if (!retval.WasSuccessful) return retval;

                // Calls the generic base implementation by its full type name, because App.Update
                // here would resolve back to this same method.
                return GalsanexCrudApplicationLogic<LeadContractPaymentScheduleItem, tw_LeadContractPaymentScheduleItem, LeadContractPaymentScheduleItem.Full, Guid, App>.Update(PrimaryKeyID, Changes);
            }

        }


        public class SystemFilters
        {
            
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns success without doing anything for any object that is not a
            /// LeadContractPaymentScheduleItem.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection retval = ValidationResultCollection.Success;
                var lead_contract_payment_schedule_item = to_delete as LeadContractPaymentScheduleItem;
                if (lead_contract_payment_schedule_item == null) return retval;

                // The read-committed scope completes only when the result is successful.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var validations = "";

                    if (!String.IsNullOrEmpty(validations) && retval.WasSuccessful)
                        retval.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + validations
                        });

                    if (retval.WasSuccessful) scope.Complete();

                    return retval;
                }
            }
        }

        [XmlType("LeadContractPaymentScheduleItemFull", Namespace = "https://www.schemas.example/schemas/LeadContractPaymentScheduleItemFull")]
        public class Full : LeadContractPaymentScheduleItem, Common.Lib.Application.IExtend<LeadContractPaymentScheduleItem, LeadContractPaymentScheduleItem.Full>
        {
            public Full() { }
            /// <summary>
            /// The single-object and array constructors both fill the new instance through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(Object obj) { Common.Lib.Application.ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) { Common.Lib.Application.ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("Lead Contract Payment Schedule")]
            public String LeadContractPaymentScheduleTitle { get; set; }
            public decimal Amount { get; set; }
            public String DueDateFormatted { get; set; }
            public bool IsPaymentScheduleItemForContractDepositPayment { get; set; }
        }
        public class LeadContractPaymentScheduleItemPickList : PickList
        {
            public override List<PickListItem> GetItems(Object key)
            {
                var items = new List<PickListItem>();
                // Results are sorted by DueDate by default.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "DueDate");
                PagedResult<LeadContractPaymentScheduleItem.Full> results = null;
                var doseach = true;

                #region look for parent/co keys
                // A key that is not a ParameterDictionary becomes an empty dictionary, so no
                // search filter is added.
                var pd = key as ParameterDictionary ?? new ParameterDictionary();

                if (pd != null && pd.ContainsKey("LeadContractPaymentScheduleItemID"))
                {
                    var val = pd["LeadContractPaymentScheduleItemID"];
                    if (val != null) modifier.AddSearch("LeadContractPaymentScheduleItemID", val.ToString());

                }
                #endregion

                if (doseach)
                    results = App.Search(modifier);


                // An empty result gives one placeholder entry with a null value, so callers never
                // receive an empty list.
                if (results == null || results.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                // Each entry shows the due date string as its label and uses the item id as a
                // string for its value.
                foreach (var item in results)
                    items.Add(new PickListItem(Convert.ToString(item.DueDate) , Convert.ToString(item.LeadContractPaymentScheduleItemID)));
                return items;
            }

            /// <summary>
            /// The setter ignores any value assigned to it.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(LeadContractPaymentScheduleItem); } set { } }
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.LeadContractPaymentScheduleItemView); } }
        }


    }


}
