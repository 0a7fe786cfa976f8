using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Defines a Logic Class for the <see cref="tw_FilterCategory"/> data context class. Use this class
    /// to expose all you data manipulation functionality.
    /// </summary>
    
    [CascadingDelete]
    
    public class FilterCategory : GalsanexPlatformObject<FilterCategory, tw_FilterCategory>
    {
#pragma warning disable 1591
       
        /// <summary>
        /// A new Guid is assigned on creation. The key is hidden and cannot be edited in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Filter Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        
        public Guid FilterCategoryID { get; set; }
        
        /// <summary>
        /// Title is required, capped at 100 characters and starts as an empty string. The pick list
        /// both sorts and displays by it.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        
        public string Title { get; set; }
        
        /// <summary>
        /// Created and Modified both start at the current time. The matching user fields are
        /// optional.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        
        public DateTime Created { get; set; }
        
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        
        public Guid? CreatedBy { get; set; }
        
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        
        public DateTime Modified { get; set; }
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        
        public Guid? ModifiedBy { get; set; }
        

        /// <summary>
        /// Initializes a blank instance of the <see cref="FilterCategory"/> class.
        /// </summary>
        public FilterCategory()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterCategory"/> class from
        /// the data object.
        /// </summary>
        /// <param name="obj">Obj.</param>
        public FilterCategory(tw_FilterCategory obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Gets a new data context for queries and manipulation of data for this type
        /// </summary>
        /// <returns>A new data context instance</returns>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a single command run for up to ten
            // hours.
            return new PlatformDataContext(GetConnectionString()){CommandTimeout = 36000 };
        }

        /// <summary>
        /// Gets a new data context for queries and manipulation of data for this type
        /// </summary>
        /// <returns>A new data context instance</returns>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // A throwaway instance is created only to reach the instance GetDataContext. That
                // method always returns a PlatformDataContext, so the cast never yields null.
                return new FilterCategory().GetDataContext() as PlatformDataContext;
            }
        }


        #region Responsible for CRUD


        /// <summary>
        /// Defines the Logic Class needed to drive CRUD operations for <see cref="Galsanex.Platform.Application.FilterCategory"/>
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<FilterCategory, tw_FilterCategory, Full, System.Guid, App>
        {
        }


        #endregion

        #region SystemClassIdAndSecurableName


        /// <summary>
        /// Should return the static value from the SystemClass lookup table
        /// that corresponds to the instanciable class
        /// </summary>
        /// <returns>Returns the SystemClassID for this Security Object</returns>
        public override int GetSystemClassId()
        {
            throw new Exception("The type FilterCategory does not have its SystemClassId set!");
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a securable object.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is securable object; otherwise, <c>false</c>.
        /// </value>
        public override string SecurableName { get { return "FilterCategory"; } }

        #endregion


        /// <summary>
        /// Defines a class to hold different default <see cref="Filter.FilterList"/> instances
        /// </summary>
        public class SystemFilters
        {
        }
        

        #region Logic Objects
        /// <summary>
        /// Defines a means of Cascading Deletes on the FilterCategory data context class.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Called before a delete is issued.
            /// </summary>
            /// <param name="to_delete">The to_delete.</param>
            /// <param name="Confirmed">if set to <c>true</c> [confirmed].</param>
            /// <param name="ctx">The CTX.</param>
            /// <returns>A ValidationResultCollection that will be evaluated to see whether or not to IsSuccess</returns>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                // The collection starts as success, so each check below can only add failures to
                // it.
                var res = ValidationResultCollection.Success;

                var colTest = to_delete as FilterCategory;

                // Null, or an object of any other type, passes the guard without being checked.
                if (colTest == null)
                    return res;

                // The scope is completed only when every check has passed. A blocked delete
                // therefore commits nothing inside it.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var ConfirmMessage = "";

		            // Any Filter that still refers to this category blocks the delete, and a null
		            // result counts as none. For example, 3 linked filters produce one error that
		            // reports 3. The message contains HTML markup.
		            var FilterCountFilterCategory = Filter.App.GetByFilterCategoryID(colTest.FilterCategoryID, null);
                    if (FilterCountFilterCategory != null && FilterCountFilterCategory.TotalRecords > 0)
                        res += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Filters are using this Filter Categories for Filter Category", FilterCountFilterCategory.TotalRecords));

                    // A confirmation prompt is added only when no error was recorded, so an error
                    // always takes precedence over a confirmation.
                    if (!string.IsNullOrEmpty(ConfirmMessage) && res.WasSuccessful)
                        res.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmMessage
                        });

                    if (res.WasSuccessful)
                        ts.Complete();

                    return res;
                }
            }

        }

        /// <summary>
        /// A class used to transfere to the client a denormalized view of the instance
        /// </summary>
        [XmlType("FilterCategoryFull", Namespace = "https://schemas.example/schemas/FilterCategoryFull")] 
        public class Full : FilterCategory, IExtend<FilterCategory, Full>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Full" /> class.
            /// </summary>
            public Full()
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Full" /> class applying the provided object's properties.
            /// </summary>
            /// <param name="obj">The object to apply to the new instance</param>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Full" /> class applying the provided argument list.
            /// </summary>
            /// <param name="args">The argument array defining corresponding values in order: <see cref="FilterCategoryID" />, <see cref="Title" />, <see cref="Created" />, <see cref="CreatedBy" />, <see cref="Modified" />, <see cref="ModifiedBy" /></param>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

        }
       
    /// <summary>
    /// Defines a type to use in PickLists for this business object
    /// </summary>
    public class FilterCategoryPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Gets the items to show on a PickList
        /// </summary>
        /// <param name="key">a key that can be sent.</param>
        /// <returns>returns a List of PickListItems</returns>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            // Title is the default sort key for the list.
            var qm = QueryModifier.EnsureDefaultSorting(null, "Title");

			PagedResult<FilterCategory.Full> res = null;

			bool runSearch = true;
            
            // A key that is not a ParameterDictionary is ignored, and every category is searched.
            var con = key as ParameterDictionary;

			// A non-null FilterCategoryID narrows the search to that single category. A null value
			// leaves the search unfiltered.
			if (con != null && con.ContainsKey("FilterCategoryID"))
			{
				var val = con["FilterCategoryID"];
				if(val != null)
					qm.AddSearch("FilterCategoryID", val.ToString());
			}

			if (runSearch)
				res = App.Search(qm);
			
			// A missing or empty result yields one placeholder item instead of an empty list, so
			// callers never receive zero items.
			if (res == null || res.TotalRecords == 0)
			{
				return new List<PickListItem>{new PickListItem("None to display")};
			}

			// Each item carries the Title as its text and the ID as its value.
			foreach (FilterCategory.Full objFilterCategory in res)
				items.Add(new PickListItem(Convert.ToString(objFilterCategory.Title), Convert.ToString(objFilterCategory.FilterCategoryID)));


            return items;
        }

        /// <summary>
        /// Defines the type that this PickList operates on. The is the instance type whose
        /// properties will be used to set corresponding properties on the client side
        /// PickList component.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof(FilterCategory);
            }
            set { /* Do nothing for now */ }
        }

        /// <summary>
        /// Defines the type of the instance this will perform lookups with by default
        /// </summary>
        public override Type FinderType
        {
            // Lookups use FilterCategoryView rather than the items built above.
            get { return typeof(Galsanex.Platform.Application.Views.FilterCategoryView); }
        }

    }
    #endregion

    }
}
