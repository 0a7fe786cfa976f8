/*
 * Maps one stored value of a multi-page form page item: a named property that holds either text or
 * binary file content. Attributes on each field drive the platform's admin forms, sorting, search,
 * defaults and validation. The nested App class runs CRUD queries scoped to a parent item.
 * CascadingDelete vets deletions inside a read-committed transaction. Full adds the parent item's
 * title for display, and the picklist turns search results into label/value pairs sorted by
 * TextValue.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Transactions;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;
using System.Data.Linq;

namespace Galsanex.Platform.Application
{
    [CascadingDelete]
	public class MultiPartFormPageItemData : GalsanexPlatformObject<MultiPartFormPageItemData, Data.tw_MultiPartFormPageItemData>
    {
		#region Table Fields

		/// <summary>
		/// Primary key that gets a fresh GUID when a new object is created; it is hidden and
		/// read-only in generated forms.
		/// </summary>
		[NiceName("Multi-Page Form Page Item (Widget) Data")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[Hidden()]
		[NewValue( NewValue.SpecialValue.NewGuid )]
		[PrimaryKey()]
		[IsRequired()]
		public Guid MultiPartFormPageItemDataID
		{
			get;
			set;
		}

		/// <summary>
		/// Required link to the owning page item, chosen through that item's picker;
		/// MultiPartFormPageItemTitle is the display column the ForeignKey attribute names for it.
		/// </summary>
		[NiceName("Multi-Page Form Page Item (Widget)")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.MultiPartFormPageItem.MultiPartFormPageItemPickList), Mode = PicklistMode.Picker)]
		[ForeignKey(typeof(MultiPartFormPageItem), "MultiPartFormPageItemID", "MultiPartFormPageItemTitle", "Multi-Page Form Page Item")]
		[IsRequired()]
		public Guid MultiPartFormPageItemID
		{
			get;
			set;
		}

		/// <summary>
		/// Required name of the stored property, limited to 255 characters and defaulting to an
		/// empty string.
		/// </summary>
		[NiceName("Property Name")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(255)]
		[NewValue("")]
		[IsRequired()]
		public string PropertyName
		{
			get;
			set;
		}

		[NiceName("Text Value")]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[IsTextArea()]
		[NewValue("")]
		public string TextValue
		{
			get;
			set;
		}

		/// <summary>
		/// Binary content has no NewValue default, unlike TextValue, so new objects start without
		/// file data.
		/// </summary>
		[NiceName("File Value")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Data.Linq.Binary FileValue
		{
			get;
			set;
		}

		/// <summary>
		/// Created and Modified both default to the current UTC time on new objects and are
		/// read-only in forms.
		/// </summary>
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue( NewValue.SpecialValue.CurrentUTCDate )]
		[IsRequired()]
		public DateTime Created
		{
			get;
			set;
		}

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? CreatedBy
		{
			get;
			set;
		}

		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue( NewValue.SpecialValue.CurrentUTCDate )]
		[IsRequired()]
		public DateTime Modified
		{
			get;
			set;
		}

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy
		{
			get;
			set;
		}

		#endregion

        #region Constructors

		public MultiPartFormPageItemData()
			: base()
		{
		}

		public MultiPartFormPageItemData(Data.tw_MultiPartFormPageItemData obj)
			: base(obj)
		{
        }
        #endregion
        #region DataBase Object Properties
        /// <summary>
        /// Each call builds a new context, so callers own and dispose it; CommandTimeout is in
        /// seconds, so 36000 allows queries up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Static code has no instance, so this creates a throwaway one to get the same connection
        /// string and timeout.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new MultiPartFormPageItemData().GetDataContext() as PlatformDataContext;
            }
        }

        #endregion

        /// <summary>
        /// Every call throws, so code that needs a numeric class id cannot use this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new System.Exception("The type MultiPartFormPageItemData does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
				return "MultiPartFormPageItemData";
            }
        }

		#region Application Object
		public class App
			: GalsanexCrudApplicationLogic<MultiPartFormPageItemData, Data.tw_MultiPartFormPageItemData, Full, System.Guid, App>
		{
			/// <summary>
			/// A null modifier is replaced with a new one; a caller-supplied modifier gets the
			/// parent-ID filter added, so reusing it keeps that filter.
			/// </summary>
			public static PagedResult<MultiPartFormPageItemData.Full> GetByMultiPartFormPageItemID(System.Guid MultiPartFormPageItemID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("MultiPartFormPageItemID", "System.Guid", MultiPartFormPageItemID.ToString()));
				return Search(modifier);
			}

			public static MultiPartFormPageItemData NewWithMultiPartFormPageItemID(System.Guid MultiPartFormPageItemID)
			{
				// New receives the parent key in the parameter dictionary, so the returned object
				// starts linked to that item.
				var ret = New(new ParameterDictionary().AddTo("MultiPartFormPageItemID", MultiPartFormPageItemID));
				return ret;
			}
		}
		#endregion

		public class SystemFilters
		{
    
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var results = ValidationResultCollection.Success;
				// Input of any other type gets the shared success result with no checks and no
				// transaction.
				var o = to_delete as MultiPartFormPageItemData;
				if (o == null)
					return results;
						
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					var canDeleteMessage = "";
					if (!String.IsNullOrEmpty(canDeleteMessage) && results.WasSuccessful)
						results.AddResult(new ValidationResult
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
							Message = "Are you sure you want to delete this record?<br/><br/>" + canDeleteMessage
						});
						
					// Complete runs only when no failing result was added; disposing the scope
					// without it rolls the transaction back.
					if (results.WasSuccessful)
						ts.Complete();
				
					return results;
				}
			}
		}
    
        /// <summary>
        /// Fixes the XML element type name and namespace used when Full objects are serialized.
        /// </summary>
        [XmlType("MultiPartFormPageItemDataFull", Namespace = "https://www.jalmevo.com/schemas/MultiPartFormPageItemDataFull")]
		public class Full
			: MultiPartFormPageItemData, IExtend<MultiPartFormPageItemData, MultiPartFormPageItemData.Full>
		{
			public Full()
			{
			}

            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			/// <summary>
			/// Title of the parent item, which the plain class does not carry.
			/// </summary>
			[DataField()]
			[NiceName("Multi-Page Form Page Item")]
			public string MultiPartFormPageItemTitle
			{
				get;
				set;
			}
		}
    
        public class MultiPartFormPageItemDataPickList
            : PickList
        {
            /// <summary>
            /// A key that is not a ParameterDictionary is treated as an empty one, so no ID filter
            /// is added and every record is searched, sorted by TextValue.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "TextValue" );

                PagedResult<MultiPartFormPageItemData.Full> searchResult = null;

                bool doSearch = true;

                ParameterDictionary contextObject = key as ParameterDictionary ?? new ParameterDictionary();

                if (contextObject != null && contextObject.ContainsKey("MultiPartFormPageItemDataID"))
                {
                    object value = contextObject["MultiPartFormPageItemDataID"];
                    // A null ID value adds no search term.
                    if (value != null) modifier.AddSearch("MultiPartFormPageItemDataID", value.ToString());
                }

                if (doSearch)
                    searchResult = MultiPartFormPageItemData.App.Search(modifier);

                // With no matches, the list has one "None to display" entry with a null value, so
                // it is never empty.
                if (searchResult == null || searchResult.TotalRecords == 0)
                {
                    items.Add(new PickListItem("None to display", null));
                    return items;
                }
                else
                {
                    foreach (var row in searchResult)
                        items.Add(new PickListItem(Convert.ToString(row.TextValue), Convert.ToString(row.MultiPartFormPageItemDataID)));
                }

                return items;
            }

            public override System.Type OperatingOnType
            {
                get
                {
                    return typeof(MultiPartFormPageItemData);
                }
                // The setter discards assignments, so the operated-on type stays fixed.
                set
                {
                    
                }
            }

            public override Type FinderType
            {
                get
                {
                    // Names the view class used to find records for this picklist.
                    return typeof(Views.MultiPartFormPageItemDataView);
                }
            }
        }
    }
}
