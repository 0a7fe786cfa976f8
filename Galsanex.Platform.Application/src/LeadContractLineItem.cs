using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using System.Transactions;
using System.Xml.Serialization;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    [JoinTrait(typeof(Data.tw_LeadContractLineItem), typeof(LeadContractLineItemsTrait))]
    [LeadContractLineItem.Validates, LeadContractLineItem.CascadingDelete]
    public partial class LeadContractLineItem : GalsanexPlatformObject<LeadContractLineItem, tw_LeadContractLineItem>
    {
        #region Constructors
        public LeadContractLineItem() { }
        public LeadContractLineItem(tw_LeadContractLineItem obj) : base(obj) { }
        #endregion

        #region Properties
        /// <summary>
        /// Get/Set primary key of LeadContractLineItem
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), DataField, IsRequired, NiceName("Lead Contract Line Item"), Sortable, DoNotEncode, Hidden, Disabled]
        public Guid LeadContractLineItemID  { get; set; }
        /// <summary>
        /// Get/Set a value for ParentID
        /// </summary>
        [DataField, IsRequired, NiceName("Parent"), Sortable, DoNotEncode]
        public Guid ParentID  { get; set; }
        /// <summary>
        /// Get/Set a value for ParentSystemClassID
        /// </summary>
        [DataField, IsRequired, NiceName("Type of Parent"), Sortable, DoNotEncode, PicklistField(Mode = PicklistMode.Dropdown, PicklistName = typeof(SystemClass.SystemClassPickList)), ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        public int ParentSystemClassID  { get; set; }
        /// <summary>
        /// Get/Set a value for Title
        /// </summary>
        [DataField, IsRequired, StringLength(100), NewValue(""), NiceName("Title"), Searchable, Sortable, DoNotEncode]
        public string Title  { get; set; }
        /// <summary>
        /// Get/Set a value for BehaviorType
        /// </summary>
        [DataField, IsRequired, StringLength(50), NewValue(""), NiceName("Behavior Type"), Searchable, Sortable, DoNotEncode]
        public string BehaviorType  { get; set; }
        /// <summary>
        /// Get/Set a value for Optional
        /// </summary>
        [DataField, IsRequired, BoolDisplay("Yes", "No", "unknown"), NewValue(false), NiceName("Optional"), Sortable, DoNotEncode]
        public bool Optional  { get; set; }
        /// <summary>
        /// Get/Set a value for AllowDiscount
        /// </summary>
        [DataField, IsRequired, BoolDisplay("Yes", "No", "unknown"), NewValue(false), NiceName("Allow Discount"), Sortable, DoNotEncode]
        public bool AllowDiscount  { get; set; }
        /// <summary>
        /// Get/Set a value for DollarAmount
        /// </summary>
        [DataField, NiceName("Dollar Amount"), Sortable, DoNotEncode]
        public decimal? DollarAmount  { get; set; }
        /// <summary>
        /// Get/Set a value for Percentage
        /// </summary>
        [DataField, NiceName("Percentage"), Sortable, DoNotEncode]
        public decimal? Percentage  { get; set; }
        /// <summary>
        /// Get/Set a value for LineItemType
        /// </summary>
        [DataField, IsRequired, StringLength(50), NewValue(""), NiceName("Line Item Type"), Searchable, Sortable, DoNotEncode, PicklistField(Mode = PicklistMode.Dropdown, PicklistName = typeof(LeadContractLineItemTypesPickList), DynamicPropertyName="BehaviorType")]
        public string LineItemType  { get; set; }
        /// <summary>
        /// Get/Set a value for AccountingItemID
        /// </summary>
        [DataField, IsRequired, NiceName("Accounting Item"), Sortable, DoNotEncode, PicklistField(Mode = PicklistMode.Dropdown, PicklistName = typeof(AccountingItem.AccountingItemPickList), DynamicPropertyName="LineItemType"), ForeignKey(typeof(AccountingItem), "Title", "AccountingItemTitle", "Accounting Item")]
        public Guid AccountingItemID  { get; set; }
        /// <summary>
        /// Get/Set a value for AccountingClassID
        /// </summary>
        [DataField, NiceName("Accounting Class"), Sortable, DoNotEncode, PicklistField(Mode = PicklistMode.Dropdown, PicklistName = typeof(AccountingClass.AccountingClassPickList)), ForeignKey(typeof(AccountingClass), "Title", "AccountingClassTitle", "Accounting Class")]
        public Guid? AccountingClassID  { get; set; }
        /// <summary>
        /// Get/Set a value for OptedIn
        /// </summary>
        [DataField, BoolDisplay("Yes", "No", "unknown"), NewValue(true), NiceName("Opted In"), Sortable, DoNotEncode]
        public bool OptedIn  { get; set; }
        /// <summary>
        /// Get/Set a value for Created
        /// </summary>
        [DataField, IsRequired, NewValue(NewValue.SpecialValue.Now), NiceName("Created"), Sortable, DoNotEncode, Disabled]
        public DateTime Created  { get; set; }
        /// <summary>
        /// Get/Set a value for CreatedBy
        /// </summary>
        [DataField, NiceName("Created By"), Sortable, DoNotEncode, Disabled]
        public Guid? CreatedBy  { get; set; }
        /// <summary>
        /// Get/Set a value for Modified
        /// </summary>
        [DataField, IsRequired, NewValue(NewValue.SpecialValue.Now), NiceName("Modified"), Sortable, DoNotEncode, Disabled]
        public DateTime Modified  { get; set; }
        /// <summary>
        /// Get/Set a value for ModifiedBy
        /// </summary>
        [DataField, NiceName("Modified By"), Sortable, DoNotEncode, Disabled]
        public Guid? ModifiedBy  { get; set; }
        /// <summary>
        /// Get/Set a value for ExcludeFromTuitionSubtotal
        /// </summary>
        [DataField, IsRequired, BoolDisplay("Yes", "No", "unknown"), NewValue(false), NiceName("Exclude From Tuition Subtotal"), Sortable, DoNotEncode]
        public bool ExcludeFromTuitionSubtotal  { get; set; }
        /// <summary>
        /// Get/Set a value for BeginDate
        /// </summary>
        [DataField, ManagedDate, StringLength(50), NewValue(""), NiceName("Begin Date"), Searchable, Sortable, DoNotEncode]
        public string BeginDate  { get; set; }
        /// <summary>
        /// Get/Set a value for EndDate
        /// </summary>
        [DataField, ManagedDate, StringLength(50), NewValue(""), NiceName("End Date"), Searchable, Sortable, DoNotEncode]
        public string EndDate  { get; set; }
        /// <summary>
        /// Get/Set a value for PerFamily
        /// </summary>
        [DataField, IsRequired, BoolDisplay("Yes", "No", "unknown"), NewValue(false), NiceName("Per Family"), Sortable, DoNotEncode]
        public bool PerFamily  { get; set; }
        #endregion

        #region Required Base Functions
        /// <summary>
        /// Gets the context for this database
        /// </summary>
        /// <returns></returns>
        public override System.Data.Linq.DataContext GetDataContext() {
            return new PlatformDataContext(GetConnectionString()){CommandTimeout=36000};
        }

        /// <summary>
        /// The "new" data context for lambda purposes
        /// </summary>
        protected static PlatformDataContext NewDataContext {
            get {
                return new LeadContractLineItem().GetDataContext() as PlatformDataContext;
            }
        }
        
        /// <summary>
        /// Gets the system class ID from the .tt, do not edit
        /// </summary>
        /// <returns></returns>
        public override int GetSystemClassId() {
            throw new Exception("The type LeadContractLineItem does not have its SystemClassId set!");
        }

        /// <summary>
        /// The Name of the class for security
        /// </summary>
        public override string SecurableName { get { return "LeadContractLineItem"; } }
        #endregion

        #region Traits/Validators

        /// <summary>
        /// The validation class
        /// </summary>
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// The OnValidate function for this class
            /// </summary>
            /// <returns></returns>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate()
            {
                var rtn = ValidationResultCollection.Success;

                //user must enter either dollar amount, percentage or one of those which allows 0 value
                var c = This as LeadContractLineItem;
                if ((!c.DollarAmount.HasValue) && (!c.Percentage.HasValue))
                {
                    rtn.AddResult("DollarAmountOrPercentageChoice", "Please indicate an amount.");
                }

                if (c.LineItemType == new TuitionLeadContractLineItemType().Code)
                {
                    if (c.Percentage.HasValue)
                    {
                        rtn.AddResult("Percentage", "Tuition cannot be Percentage based.  Please change to Dollar Amount and enter an Amount.");
                    }
                }

                return rtn;
            }
        }

        /// <summary>
        /// Cascading delete implementation
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var rtn = ValidationResultCollection.Success;
                LeadContractLineItem obj = to_delete as LeadContractLineItem;
                if (obj == null) return rtn;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    if (rtn.WasSuccessful) scope.Complete();
                    return rtn;
                }
            }
        }
        #endregion

        /// <summary>
        /// The program the line item is for (as on LeadContractLineItemTemplate), or none; the
        /// line item table has no column for it, so it is not stored.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.DropDown)]
        [NiceName("Program"), DoNotEncode, Sortable]
        public System.Nullable<System.Guid> ProgramID { get; set; }
    }
}
