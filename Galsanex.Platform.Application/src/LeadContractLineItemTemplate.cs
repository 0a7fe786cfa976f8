using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Provides access to Lead Contract Line Item Templates
    /// </summary>
    [Validates]
    [CascadingDelete]
    public class LeadContractLineItemTemplate : GalsanexPlatformObject<LeadContractLineItemTemplate, Galsanex.Platform.Application.Data.tw_LeadContractLineItemTemplate>
    {
        /// <summary>
        /// The unique primary key for this record.
        /// </summary>        
        [PrimaryKey, NewValue(Common.Lib.Application.NewValue.SpecialValue.NewGuid), IsRequired]
		[NiceName("Lead Contract Line Item Template"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public System.Guid LeadContractLineItemTemplateID { get; set; }
        /// <summary>
        /// Gets or sets the value for the Program foreign key.  This is a link to the Program table.
        /// </summary>
        [ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program"), PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.DropDown)]
        [NiceName("Program"), DataField, DoNotEncode, Sortable]
        public System.Nullable<System.Guid> ProgramID { get; set; }
        /// <summary>
        /// Gets or sets the value for Title
        /// </summary>
        [NiceName("Title"), DataField, DoNotEncode, Sortable, Searchable]
		[StringLength(100), IsRequired, NewValue("")]
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets the value for Behavior Type
        /// </summary>
        [NiceName("Behavior Type"), DataField, DoNotEncode, Sortable, Searchable]
		[StringLength(50), IsRequired, NewValue("Charge")]
        public string BehaviorType { get; set; }
        /// <summary>
        /// Is this line item optional?
        /// </summary>
        [NiceName("Optional"), DataField, DoNotEncode, Sortable, BoolDisplay]
		[IsRequired, NewValue(false)]
        public bool Optional { get; set; }
        /// <summary>
        /// Is this line item allowed to be discounted?
        /// </summary>
        [NiceName("Allow Discount"), DataField, DoNotEncode, Sortable, BoolDisplay]
		[IsRequired, NewValue(false)]
        public bool AllowDiscount { get; set; }
        /// <summary>
        /// Gets or sets the value for Dollar Amount
        /// </summary>
        [NiceName("Dollar Amount"), DataField, DoNotEncode, Sortable]
        public decimal? DollarAmount { get; set; }
        /// <summary>
        /// Gets or sets the percentage for Tuition line items
        /// </summary>
        [NiceName("Percentage"), DataField, DoNotEncode, Sortable]
        public decimal? Percentage { get; set; }
        /// <summary>
        /// Gets or sets the value for the Line Item Type foreign key.  This is a link to the Line Item Type table.
        /// </summary>
        [NiceName("Line Item Type"), DataField, DoNotEncode, Sortable, Searchable]
		[StringLength(50), IsRequired, NewValue("")]
		[PicklistField(PicklistName = typeof(LeadContractLineItemTypesPickList), Mode = PicklistMode.DropDown, DynamicPropertyName = "BehaviorType")]
        public string LineItemType { get; set; }
        /// <summary>
        /// Gets or sets the value for the Accounting Item foreign key.  This is a link to the Accounting Item table.
        /// </summary>
        [NiceName("Accounting Item"), DataField, DoNotEncode, Sortable]
        [IsRequired, ForeignKey(typeof(AccountingItem), "Title", "AccountingItemTitle", "Accounting Item"), PicklistField(PicklistName = typeof(AccountingItem.AccountingItemPickList), Mode = PicklistMode.DropDown, DynamicPropertyName = "LineItemType")]
        public Guid AccountingItemID { get; set; }
        /// <summary>
        /// Gets or sets the value for the Accounting Class foreign key.  This is a link to the Accounting Class table.
        /// </summary>
        [NiceName("Accounting Class"), DataField, DoNotEncode, Sortable]
        [ForeignKey(typeof(AccountingClass), "Title", "AccountingClassTitle", "Accounting Class"), PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.DropDown)]
        public System.Nullable<System.Guid> AccountingClassID { get; set; }
        /// <summary>
        /// Gets or sets the value for Created
        /// </summary>
        [NiceName("Created"), DataField, DoNotEncode, Sortable, Disabled]
		[IsRequired, NewValue(Common.Lib.Application.NewValue.SpecialValue.CurrentTimestamp)]
        public DateTime Created { get; set; }
        /// <summary>
        /// Gets or sets the value for the Created By foreign key.  This is a link to the Login table.
        /// </summary>
        [NiceName("Created By"), DataField, DoNotEncode, Sortable, Disabled]
        public System.Nullable<System.Guid> CreatedBy { get; set; }
        /// <summary>
        /// Gets or sets the value for Modified
        /// </summary>
        [NiceName("Modified"), DataField, DoNotEncode, Sortable, Disabled]
		[IsRequired, NewValue(Common.Lib.Application.NewValue.SpecialValue.CurrentTimestamp)]
        public DateTime Modified { get; set; }
        /// <summary>
        /// Gets or sets the value for the Modified By foreign key.  This is a link to the Login table.
        /// </summary>
        [NiceName("Modified By"), DataField, DoNotEncode, Sortable, Disabled]
        public System.Nullable<System.Guid> ModifiedBy { get; set; }
        /// <summary>
        /// Should the family authorize this charge with their contract signature?
        /// </summary>
        [NiceName("Opted In"), DataField, DoNotEncode, Sortable, BoolDisplay]
		[IsRequired, NewValue(true)]
        public bool OptedIn { get; set; }
        /// <summary>
        /// if set to true then subtract this value from the Tuition Subtotal
        /// </summary>
        [NiceName("Exclude From Tuition Subtotal"), DataField, DoNotEncode, Sortable, BoolDisplay]
        [IsRequired, NewValue(false)]
        public bool ExcludeFromTuitionSubtotal { get; set; }
        /// <summary>
        /// Gets or sets the begin date for recurring contract charges to take affect
        /// </summary>
        [NiceName("Begin Date"), DataField, DoNotEncode, Sortable, Searchable]
        [StringLength(50), NewValue(""), ManagedDate]
        public string BeginDate { get; set; }
        /// <summary>
        /// Gets or sets the end date for recurring contract charges
        /// </summary>
        [NiceName("End Date"), DataField, DoNotEncode, Sortable, Searchable]
        [StringLength(50), NewValue(""), ManagedDate]
        public string EndDate { get; set; }
        /// <summary>
        /// Gets or sets the value for Per Family
        /// </summary>
        [NiceName("Per Family"), DataField, DoNotEncode, Sortable, BoolDisplay]
		[IsRequired, NewValue(false)]
        public bool PerFamily { get; set; }

    #region Base Class Members
    	public LeadContractLineItemTemplate( Galsanex.Platform.Application.Data.tw_LeadContractLineItemTemplate obj ): base( obj ) {}
        public LeadContractLineItemTemplate() { }

	    /// <summary>
	    /// Every call builds a new context that the caller owns and should dispose. CommandTimeout
	    /// is in seconds, so 36000 lets a single command run for up to ten hours.
	    /// </summary>
	    public override System.Data.Linq.DataContext GetDataContext() { return new Galsanex.Platform.Application.Data.PlatformDataContext( GetConnectionString() ) { CommandTimeout = 36000 }; }
        protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
        {
            get
            {
                // Builds a throwaway instance only to reach the instance GetDataContext. Each read
                // of this property returns a separate context.
                return new LeadContractLineItemTemplate().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;
            }
        }
	    #region SystemClassID
        public override int GetSystemClassId()
        {
            throw new Exception("The type LeadContractLineItemTemplate does not have its SystemClassId set!");
        }
	    #endregion

        public override string SecurableName
        {
            get { return "LeadContractLineItemTemplate"; }
        }
    #endregion

        /// <summary>
        ///  Application layer object
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<LeadContractLineItemTemplate, Galsanex.Platform.Application.Data.tw_LeadContractLineItemTemplate, Full, Guid, App>
        {
            /// <summary>
            /// A null modifier is replaced with an empty one. A supplied modifier is changed in
            /// place, so the caller's object still carries the ProgramID filter after this returns.
            /// </summary>
            public static PagedResult<Full> GetByProgramID( Guid ProgramID, QueryModifier modifier = null )
            {
                // filter to the ones that belong to our program ID
                modifier = modifier ?? new QueryModifier();
                // The Guid is passed as its string form, tagged with the System.Guid type name.
                modifier.AddColumnFilter( new ColumnFilter( "ProgramID", typeof( Guid ).FullName, ProgramID.ToString() ) );

                return Search( modifier );
            }

            /// <summary>
            /// Creates a new line item template that is tied to this Program
            /// </summary>
            public static new LeadContractLineItemTemplate NewWithProgramID( Guid ProgramID )
            {
                // Hides the base member. The new record starts with ProgramID already set.
                return New( new ParameterDictionary().AddTo( "ProgramID", ProgramID ) );
            }

            /// <summary>
            /// Same in-place rule as GetByProgramID: a supplied modifier keeps the AccountingItemID
            /// filter afterwards.
            /// </summary>
            public static PagedResult<Full> GetByAccountingItemID( Guid AccountingItemID, QueryModifier modifier = null )
            {
                // filter to the ones that belong to our accounting item ID
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter( new ColumnFilter( "AccountingItemID", typeof( Guid ).FullName, AccountingItemID.ToString() ) );

                return Search( modifier );
            }
            /// <summary>
            /// These are computed per row inside the query. Each key matches the name of a property
            /// on Full.
            /// </summary>
            public override Dictionary<string, Expression<Func<Galsanex.Platform.Application.Data.tw_LeadContractLineItemTemplate, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var additionals = new Dictionary<string, Expression<Func<Galsanex.Platform.Application.Data.tw_LeadContractLineItemTemplate, object>>>();

                // DollarAmount wins when both are set, e.g. DollarAmount 250 with Percentage 10
                // reports "Dollar Amount". When both are null, "Percentage" is reported.
                additionals.Add("DollarAmountOrPercentageChoice", p => (p.DollarAmount != null ? "Dollar Amount" : "Percentage"));
                // True only when LineItemType equals one of the tuition section type keys. Lines
                // outside the tuition section never show the flag.
                additionals.Add("ShowExcludeFromTuitionSubtotal", p => LeadContractLineItemTypeBase
                    .GetTuitionSectionTypes()
                    .Select(x => x.Key)
                    .Contains(p.LineItemType));

                return additionals;
            }
            /// <summary>
            /// Hides the base Update. Changes is edited in place before saving. A type mismatch
            /// found here stops the save and its result is returned; otherwise both result sets are merged and returned.
            /// </summary>
            public static new ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var collection = ValidationResultCollection.Success;
                // This is not a column; it arrives with the form as the choice computed in
                // AdditionalSelections. Null or empty leaves both amount fields untouched.
                var DollarAmountOrPercentageChoice = Changes.GetValueOr<string>("DollarAmountOrPercentageChoice",null);
                if (!string.IsNullOrEmpty(DollarAmountOrPercentageChoice))
                {
                    // Clearing the unchosen field keeps at most one of the two set. For example,
                    // "Percentage" with DollarAmount 500 saves DollarAmount as null. Any other
                    // text changes nothing.
                    if (DollarAmountOrPercentageChoice == "Percentage")
                        Changes["DollarAmount"] = null;
                    else if (DollarAmountOrPercentageChoice == "Dollar Amount")
                        Changes["Percentage"] = null;
                }

                // The type check runs only when this change set carries AccountingItemID.
                Guid? AccountingItemID = Changes.GetValueOr<Guid?>("AccountingItemID", null);
                if (AccountingItemID.HasValue)
                {
                    var item = AccountingItem.App.Get(AccountingItemID.Value);
                    
                    // When the change set has no LineItemType, the stored one is read back by
                    // PrimaryKeyID.
                    var LineItemType = Changes.GetValueOr<string>("LineItemType", null);
                    if (string.IsNullOrEmpty(LineItemType))
                        LineItemType = App.Get(PrimaryKeyID).LineItemType;

                    // This is an exact, case-sensitive comparison of the accounting item's
                    // InvoiceLineItemType with the line item type code.
                    if ( item.InvoiceLineItemType != LineItemType)
                    {
                        collection.AddResult("LineItemType", String.Format("The accounting item type ({0}) chosen is not the correct type for this line item ({1})", item.InvoiceLineItemType, LineItemType));
                        return collection;
                    }
                }

                // Runs only when both keys are in the change set. Any behavior other than
                // "Discount", including null, saves IncludeDiscountInSubtotal as false.
                if (Changes.ContainsKey("BehaviorType") && Changes.ContainsKey("IncludeDiscountInSubtotal"))
                {
                    var BehaviorType = Changes.GetValueOr<string>("BehaviorType", null);

                    if (BehaviorType != "Discount")
                    {
                        Changes["IncludeDiscountInSubtotal"] = false;
                    }
                }
                
                // Qualified on purpose: an unqualified Update here would call this method again
                // without end.
                collection += GalsanexCrudApplicationLogic<LeadContractLineItemTemplate, Galsanex.Platform.Application.Data.tw_LeadContractLineItemTemplate, Full, Guid, App>.Update(PrimaryKeyID, Changes);

                return collection;
            }
        }

        public class SystemFilters
        {
        }

        /// <summary>
        /// A class to validate before saving
        /// </summary>
        public class Validates : Common.Lib.Application.Validates
        {
            /// <summary>
            /// Will be called on Update() before the modified fields are validated.  
            /// </summary>
            /// <returns>The validation results.</returns>

            public override ValidationResultCollection Validate()
            {
                // Checks the object as it will be saved, not just the submitted changes.
                var collection = ValidationResultCollection.Success;
                var item = (This as LeadContractLineItemTemplate);

                // Zero counts as an amount; only the case where both are null fails. The error is
                // keyed to the choice field rather than to either amount.
                if (!item.DollarAmount.HasValue && !item.Percentage.HasValue)
                {
                    collection.AddResult("DollarAmountOrPercentageChoice", "Please indicate an amount.");
                }

                // Type validation
                var tt = new TuitionLeadContractLineItemType();
                // first, check to see if they are entering a tuition with a percentage
                if (item.LineItemType == tt.Code && item.Percentage.HasValue)
                {
                    // Any tuition line with Percentage set fails, even when DollarAmount is also
                    // set.
                    collection.AddResult("Percentage", "Tuition cannot be Percentage based.  Please change to Dollar Amount and enter an Amount.");
                }

                return collection;
            }
        }

        /// <summary>
        /// A class to validate when deleteing.  This should implement content in the "this"
        /// and not reference the database for any relational deletes.  This prevents you
        /// from actually performing the delete query in the DB.
        /// </summary>
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects of any other type pass with no results.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection collection = ValidationResultCollection.Success;

                var m = to_delete as LeadContractLineItemTemplate;
                if (m == null)
                    return collection;

                using( var scope = TransactionHelper.NewReadCommitted() )
                {
                    string deletedObjectsMessage = "";

                    // The yes/no prompt is raised only when the message has text and nothing has
                    // failed so far.
                    if ( !string.IsNullOrEmpty( deletedObjectsMessage ) && collection.WasSuccessful )
                        collection.AddResult( new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.YesNoPrompt, Message = "Are you sure you want to delete this record?<br/><br/>" + deletedObjectsMessage } );

                    // The scope commits only when no result failed. Otherwise, disposing it at the
                    // end of the using block rolls it back.
                    if ( collection.WasSuccessful )
                        scope.Complete();

                    return collection;
                }
            }
        }

        /// <summary>
        /// A full version of the object that allows for data points outside of the current object.
        /// </summary>
        [XmlType("LeadContractLineItemTemplateFull", Namespace = "https://www.schoolsoft.example/schemas/LeadContractLineItemTemplateFull")]
        public class Full : LeadContractLineItemTemplate, IExtend<LeadContractLineItemTemplate, Full>
        {
            public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
    
            /// <summary>
            /// Displays the name for a Program for which this LeadContractLineItemTemplate was found
            /// </summary>
            [DataField]
            [NiceName("Program")]
		    public string ProgramTitle { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// Each of these is filled by the AdditionalSelections entry of the same name.
            /// </summary>
            public string DollarAmountOrPercentageChoice { get; set; }
            public bool ShowExcludeFromTuitionSubtotal { get; set; }
            public string AccountingItemTitle { get; set; }
            public string AccountingClassTitle { get; set; }
        }

        /// <summary>
        /// Class that returns a list of items that can be used for selection in a pick list.
        /// </summary>
        public class LeadContractLineItemTemplatePickList : PickList
        {
		    /// <summary>Returns a list of items that can be selected from.</summary>
            /// <returns>List of PickListItem</returns>
            public override List<PickListItem> GetItems(object key)
            {
                var item = new List<PickListItem>();
                // Sorts by Title unless a sort is already set.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Full> queryByRelation = null;

                var getAll = true;

                // A key that is not a ParameterDictionary counts as no filter, which lists every
                // template.
                var filters = key as ParameterDictionary ?? new ParameterDictionary();

                if (filters != null && filters.ContainsKey("LeadContractLineItemTemplateID"))
                {
                    var value = filters["LeadContractLineItemTemplateID"];

                    // A null ID adds no search, so all templates are listed.
                    if (value != null)
                        modifier.AddSearch("LeadContractLineItemTemplateID", value.ToString());
                }

                if (getAll)
                    queryByRelation = App.Search(modifier);

                // An empty result yields one placeholder item with no value, so the list is never
                // empty.
                if (queryByRelation == null || queryByRelation.TotalRecords == 0)
                {
                    return new List<PickListItem>
                    {       
		                new PickListItem("None to display")
                    };
                }

                // The display text is the Title; the value is the ID in string form.
                foreach (var obj in queryByRelation)
                    item.Add(new PickListItem(Convert.ToString(obj.Title), Convert.ToString(obj.LeadContractLineItemTemplateID)));

                return item;
            }

            public override Type OperatingOnType
            {
                get { return typeof( LeadContractLineItemTemplate ); }
                // Assignments are ignored; the type is always LeadContractLineItemTemplate.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof( LeadContractLineItemTemplateView ); }
            }
        }
    }
}
