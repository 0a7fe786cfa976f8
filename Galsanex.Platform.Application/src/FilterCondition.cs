using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// This class allows you to define a single condition of a filter and persist it to the database for later recall.<br /><br />
    /// </summary>
    [FilterCondition.Validates]
    [OrderedTrait("ParentFilterID")]
    [GenerateOrder(
        "FilterConditionID",
        "ParentFilterID", "FilterID",
        "OpeningParens", "ClosingParens", "Order",
        "PropertyName", "Operator", "Conditional", "Value"
        )]
    [FilterCondition.CascadingDelete]
    public partial class FilterCondition : GalsanexPlatformObject<FilterCondition, tw_FilterCondition>
    {
        #region Class Properties

        /// <summary>
        /// The ID for this Filter Condition
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.TemporaryPrimaryKeyValue)]
        [IsRequired]
        [NiceName("Filter Condition")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid FilterConditionID { get; set; }

        /// <summary>
        /// The Filter which this condition is hanging from
        /// </summary>
        [PicklistField(PicklistName = typeof(Filter.FilterPickList), Mode = PicklistMode.Local)]
        [ForeignKey(typeof(Filter), "Title", "ParentFilterTitle", "ParentFilter")]
        [IsRequired]
        [NiceName("Parent Filter")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ParentFilterID { get; set; }

        /// <summary>
        /// The nested filter
        /// </summary>
        [PicklistField(PicklistName = typeof(FiltersForFilterConditionPickList), FinderNewType = null, FinderEditType = typeof(FilterView), Mode = PicklistMode.Local)]
        [ForeignKey(typeof(Filter), "Title", "FilterTitle", "Filter")]
        [NiceName("Filter")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Nullable<Guid> FilterID { get; set; }

        /// <summary>
        /// Opening parenthesis and how many, to signal a lot more conditions in the sequence before the closing parenthesis<br />
        /// http://en.wikipedia.org/wiki/Expression_tree
        /// </summary>
        [NiceName("Opening Parens")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [OpenParensPickList]
        public int OpeningParens { get; set; }

        /// <summary>
        /// Closing parenthesis and how many<br />
        /// http://en.wikipedia.org/wiki/Expression_tree
        /// </summary>
        [NiceName("Closing Parens")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ClosingParensPickList]
        public int ClosingParens { get; set; }

        /// <summary>
        /// This condition's order within all other conditions belonging to the same filter id
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }

        /// <summary>
        /// The property name you would like to test
        /// </summary>
        [NiceName("Property")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(FilterablePropertiesPickList), ListWidth = 300, Mode = PicklistMode.Local, DynamicPropertyName = "OperatingOnType", AllowBlank = true, AllowNew = true)]
        public String PropertyName { get; set; }

        /// <summary>
        /// The operator for this condition, IE (Open Paren, Close Paren, And, Or, Not)
        /// </summary>
        [IsRequired]
        [NiceName("Operator")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("And")]
        [FilterOperatorPickList]
        public string Operator { get; set; }

        /// <summary>
        /// The conditional operator, IE (Equal, Greater than, less than, like, not like, etc)
        /// </summary>
        [NiceName("Conditional")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(ConditionOperatorPickList), AllowBlank = false, AllowNew = false, Mode = PicklistMode.Local, DynamicPropertyName = "PropertyName")]
        [NewValue("Equal")]
        public string Conditional { get; set; }

        /// <summary>
        /// The value of one side of the condition.
        /// </summary>
        [NiceName("Value")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(PropertyValuesPickList), AllowNew = true, AllowBlank = true, Mode = PicklistMode.Local, DynamicPropertyName = "PropertyName", EmptyText = "Enter value or select from list", Tooltip = "List of Values")]
        public String Value { get; set; }

        /// <summary>
        /// Filled in by App.Update from a rendered system filter description, or as "&lt;property
        /// without ID&gt; &lt;conditional&gt; &lt;linked record title&gt;" for foreign-key
        /// conditions. Otherwise it keeps whatever the caller sent.
        /// </summary>
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public string Title { get; set; }

        /// <summary>
        /// When set, runtime preparation hands the stored parameters to SystemFilterParameters and
        /// leaves PropertyName, Conditional and Value untouched.
        /// </summary>
        [NiceName("System Filter")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [PicklistField(PicklistName = typeof(SystemFilterPickList), Mode = PicklistMode.Local, DynamicPropertyName = "OperatingOnType")]
        public string SystemFilter { get; set; }

        /// <summary>
        /// The number of records matched by this condition, refreshed through the IFilterable implementation of the filter's operating type
        /// </summary>
        [NiceName("Last Count")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Nullable<int> LastCount { get; set; }

        /// <summary>
        /// Stamped with the UTC time when a new instance is created and disabled for editing, so
        /// users never set it.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Never)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Disabled for editing and nullable, so a condition may have no recorded creator.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<Guid> CreatedBy { get; set; }

        /// <summary>
        /// Stamped with the UTC time when a new instance is created and disabled for editing, like
        /// Created.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Never)]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Disabled for editing and nullable, so a condition may have no recorded modifier.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<Guid> ModifiedBy { get; set; }

        /// <summary>
        /// When true, Validates requires RuntimeParameterTitle. GetAllowRuntimeForFilter returns
        /// only conditions with this set that do not nest a filter.
        /// </summary>
        [NiceName("Allow filter conditions to be edited at runtime",
            "When you create a filter in TelteNo, you add conditions (e.g., 'gender = male,' 'city = Boulder,' etc.) to the filter. " +
            "For example, a filter titled <em>People with addresses in Boulder</em> will have the condition 'addresses where city = Boulder.' " +
            "When you apply this filter in the people table, it will return a list of all people with addresses in Boulder. But, what if next time you " +
            "want to see a list of people in Denver? Normally, you'd have to build another filter to do this. However, if you check the box here, you can " +
            "create a single filter with 'editable' conditions instead. This means you can create one filter and title it 'People who live in city X' and add an " +
            "editable condition for the city. When you apply the filter to the people table, you will be able to change the city condition to any city you'd like " +
            "on-the-fly (i.e., at <em>runtime</em>).<br />" +
            "<br />" +
            "Keep in mind, not all filters need this option checked, use this option only for filters that would be helpful to change at the moment you apply it to a table.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool AllowRuntime { get; set; }

        /// <summary>
        /// Defaults to an empty string, which fails validation whenever AllowRuntime is true.
        /// </summary>
        [NiceName("Runtime Parameter Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public String RuntimeParameterTitle { get; set; }
        #endregion


        #region Constructors

        /// <summary>
        /// Instantiates a new instance of FilterCondition
        /// </summary>
        public FilterCondition()
        {
        }

        /// <summary>
        /// Instantiates a new instance of FilterCondition
        /// </summary>
        /// <param name="obj">The tw_FilterCondition object</param>
        public FilterCondition(tw_FilterCondition obj)
            : base(obj)
        {
        }

        #endregion

        #region Boilerplate
        /// <summary>
        /// Returns a new platform data context
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a command to run for up to 10 hours.
            // Each call returns a new context that the caller must dispose.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Every read builds a new context, so callers wrap it in a using block and never share it
        /// between calls.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            // A throwaway instance is created only to reach the connection string through
            // GetDataContext.
            get { return new FilterCondition().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Returns the SystemClassID for the object
        /// </summary>
        /// <returns></returns>
        public override int GetSystemClassId()
        {
            // App.Update passes this ID as the parent class when it replaces the meta data values
            // stored for system filter parameters.
            return 801;
        }
        #endregion

        /// <summary>
        /// Application class for FilterCondition
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<FilterCondition, tw_FilterCondition, Full, Guid, App>
        {
        }
        /// <summary>
        /// Class container for common filters, external projects can add to this to gather system filters
        /// </summary>
        public class SystemFilters
        {

        }
        #region Extended Properties and Methods

        /// <summary>
        /// Returns the securable name for the object, used throughout Galsanex System Admin security
        /// </summary>
        public override string SecurableName
        {
            // Security checks look the object up by this name, so renaming it changes which
            // permissions apply.
            get { return "FilterCondition"; }
        }
        #endregion
    }
}
