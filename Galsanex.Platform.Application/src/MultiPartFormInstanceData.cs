/*
 * Stores one named value (text or binary) that a user gave for one page item within one multi-part
 * form instance, mapped over tw_MultiPartFormInstanceData rows; the attributes on each property
 * feed the generic base classes with defaults, required flags and display names. The nested App
 * class looks values up by instance and page item and saves a page item's submitted runtime fields
 * in QuickSaveFromUI. That method writes values inside a read-committed transaction, builds a
 * parameter dictionary, and hands it to the type returned by MPFHelper.GetType for its own save
 * and validation. Full adds joined form and page-item columns, and the pick list lists records by
 * TextValue.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{	
	[MultiPartFormInstanceData.CascadingDelete()]
	public partial class MultiPartFormInstanceData : GalsanexPlatformObject<MultiPartFormInstanceData,Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceData>
	{
		#region Fields

		#region PrimaryKey
		/// <summary>
		/// The key is a new GUID assigned when a record is created, and it is hidden and disabled
		/// in forms.
		/// </summary>
		[PrimaryKey()]
		[NewValue(Common.Lib.Application.NewValue.SpecialValue.GUID_Value)]
		[IsRequired()]	
		[Sortable()]
		[NiceName("Multi-Page Form Instance Data")]
		[DataField()]	
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public Guid MultiPartFormInstanceDataID {get; set;}
		#endregion
		
		#region Foreign Fields

		#region MultiPartFormInstanceID
		/// <summary>
		/// The instance this value belongs to; GetFor, GetByMultiPartFormInstanceID and
		/// NewWithMultiPartFormInstanceID all work through this column.
		/// </summary>
		[PicklistField(
			Mode=PicklistMode.Partial, 
			PicklistName = typeof(Galsanex.Platform.Application.MultiPartFormInstance.MultiPartFormInstancePickList)			
		)]
		[ForeignKey(typeof( Galsanex.Platform.Application.MultiPartFormInstance), "StartedOn", "MultiPartFormInstanceTitle", "Multi-Page Form Instance")]
		[IsRequired()]	
		[Sortable()]
		[NiceName("Multi-Page Form Instance")]
		[DataField()]	
		[DoNotEncode()]
		public Guid MultiPartFormInstanceID {get; set;}
		#endregion
		#region MultiPartFormPageItemID
		/// <summary>
		/// Together with MultiPartFormInstanceID and PropertyName this identifies a single value,
		/// which is the lookup done by the three-argument GetFor.
		/// </summary>
		[PicklistField(
			Mode=PicklistMode.Partial, 
			PicklistName = typeof(Galsanex.Platform.Application.MultiPartFormPageItem.MultiPartFormPageItemPickList)			
		)]
		[ForeignKey(typeof( Galsanex.Platform.Application.MultiPartFormPageItem), "MultiPartFormPageItemID", "MultiPartFormPageItemTitle", "Multi-Page Form Page Item")]
		[IsRequired()]	
		[Sortable()]
		[NiceName("Multi-Page Form Page Item (Widget)")]
		[DataField()]	
		[DoNotEncode()]
		public Guid MultiPartFormPageItemID {get; set;}
		#endregion
		#endregion		
		
	    #region NormalFields
		#region PropertyName
		/// <summary>
		/// The name under which the value is stored; QuickSaveFromUI matches runtime field names
		/// against it, and the list GetFor sorts by it.
		/// </summary>
		[IsRequired()]
		[StringLength(255)]
		[NewValue("")]
		[Sortable()]
		[NiceName("Property Name")]
		[DataField()]	
		[DoNotEncode()]
		[Searchable()]
		public string PropertyName {get; set;}
		#endregion
		#region TextValue
		/// <summary>
		/// Holds the value as text; QuickSaveFromUI fills it with Convert.ToString of the submitted
		/// value, and the pick list shows and sorts by it.
		/// </summary>
		[NewValue("")]
		[NiceName("Text Value")]
		[DataField()]	
		[DoNotEncode()]
		[Searchable()]
				[IsTextArea()]
		public string TextValue {get; set;}
		#endregion
		#region FileValue
		/// <summary>
		/// Binary content; no code here sets it.
		/// </summary>
		[NiceName("File Value")]
		[Sortable()]
		[DataField()]	
		[DoNotEncode()]
		public System.Data.Linq.Binary FileValue {get; set;}
		#endregion
		#region DisplayText
		[NewValue("")]
		[NiceName("Display Text")]
		[DataField()]	
		[DoNotEncode()]
		[Searchable()]
				[IsTextArea()]
		public string DisplayText {get; set;}
		#endregion
		#region Created
		[NewValue(Common.Lib.Application.NewValue.SpecialValue.Date_Created)]
		[IsRequired()]	
		[Sortable()]
		[NiceName("Created")]
		[DataField()]	
		[DoNotEncode()]
		[Disabled()]
		public DateTime Created {get; set;}
		#endregion
		#region CreatedBy
		[Sortable()]
		[NiceName("Created By")]
		[DataField()]	
		[DoNotEncode()]
		[Disabled()]
		public Guid? CreatedBy {get; set;}
		#endregion
		#region Modified
		/// <summary>
		/// Modified takes the same creation-date default as Created, so a new record starts with
		/// both equal.
		/// </summary>
		[NewValue(Common.Lib.Application.NewValue.SpecialValue.Date_Created)]
		[IsRequired()]	
		[Sortable()]
		[NiceName("Modified")]
		[DataField()]	
		[DoNotEncode()]
		[Disabled()]
		public DateTime Modified {get; set;}
		#endregion
		#region ModifiedBy
		[Sortable()]
		[NiceName("Modified By")]
		[DataField()]	
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy {get; set;}
		#endregion
		#endregion
		#endregion
		
		public MultiPartFormInstanceData() : base() { }
		public MultiPartFormInstanceData(Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceData obj) : base(obj) { }
		
		#region Methods

		/// <summary>
		/// Each call builds a separate context, and the caller must dispose it; CommandTimeout is
		/// in seconds, so 36000 allows ten hours per command.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// Build a new data context
			PlatformDataContext ctx = new PlatformDataContext(base.GetConnectionString());
			// Set the command timeout
			ctx.CommandTimeout = 36000;
			return ctx;
		}
		
		protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
		{
			get
			{
				// Creates a throwaway instance only to reach the instance method GetDataContext;
				// every App query wraps the result in a using block.
				return new MultiPartFormInstanceData().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;
			}
		}
		
		public override Int32 GetSystemClassId()
		{
			return 6503;
		}
		
		
		
		/// <summary>
		/// Secures operations on this type of record
		/// </summary>
		public override string SecurableName
		{
			get
			{
				// A fixed string, so renaming the class does not change the securable name.
				return "MultiPartFormInstanceData";
			}
		}
		
		#endregion

		#region ApplicationLogic
		public partial class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<MultiPartFormInstanceData, Data.tw_MultiPartFormInstanceData, Full, Guid, App>
		{
			#region PagedResults
			/// <summary>
			/// Adds a GUID equality filter to the given modifier, which changes the caller's object
			/// when one is passed, then runs the generic paged Search.
			/// </summary>
			public static PagedResult<Full> GetByMultiPartFormPageItemID(Guid MultiPartFormPageItemID, QueryModifier modifier = null)
			{
				//Load the query modifier or create the default one if null
				modifier = modifier ?? new QueryModifier();
				//Add the filter
				modifier.AddColumnFilter( new ColumnFilter("MultiPartFormPageItemID", typeof( System.Guid ).ToString(), MultiPartFormPageItemID.ToString()) );
				//Kick off the search
				return Search(modifier);
			}

			#endregion
			#region ObjectLoadersByForeignKey
			public static MultiPartFormInstanceData NewWithMultiPartFormPageItemID(Guid MultiPartFormPageItemID)
			{
                // Presets only the page item key through the generic New; other fields take their
                // NewValue defaults.
                MultiPartFormInstanceData result = New(new ParameterDictionary().AddTo("MultiPartFormPageItemID", MultiPartFormPageItemID));
				return result;
			}
			#endregion
			#region PagedResults
			public static PagedResult<Full> GetByMultiPartFormInstanceID(Guid MultiPartFormInstanceID, QueryModifier modifier = null)
			{
				//Load the query modifier or create the default one if null
				modifier = modifier ?? new QueryModifier();
				//Add the filter
				modifier.AddColumnFilter( new ColumnFilter("MultiPartFormInstanceID", typeof( System.Guid ).ToString(), MultiPartFormInstanceID.ToString()) );
				//Kick off the search
				return Search(modifier);
			}

			#endregion
			#region ObjectLoadersByForeignKey
			public static MultiPartFormInstanceData NewWithMultiPartFormInstanceID(Guid MultiPartFormInstanceID)
			{
                // QuickSaveFromUI uses this to start a value record before setting its page item
                // and property name.
                MultiPartFormInstanceData result = New(new ParameterDictionary().AddTo("MultiPartFormInstanceID", MultiPartFormInstanceID));
				return result;
			}
			#endregion

			/// <summary>
			/// Extra columns reached by walking from the page item to its page and form; each key
			/// matches a property of the same name on Full.
			/// </summary>
			public override Dictionary<String, System.Linq.Expressions.Expression<Func<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceData, Object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
			{
				return new Dictionary<String, System.Linq.Expressions.Expression<Func<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceData, Object>>>()
				{
					{"MPFBaseID", x => x.tw_MultiPartFormPageItem.MPFBaseID}
					,{"MultiPartFormID", x => x.tw_MultiPartFormPageItem.tw_MultiPartFormPage.MultiPartFormID}
					,{"MultiPartPageID", x => x.tw_MultiPartFormPageItem.MultiPartFormPageID}
					,{"MultiPartFormSystemClassID", x => x.tw_MultiPartFormPageItem.tw_MultiPartFormPage.tw_MultiPartForm.SystemClassID}
				};
			}
			
			#region Get
			
			/// <summary>
			/// Gets a list of all values of this PropertyName that are connected to the specified combination of a MultiPartFormInstanceID, and a MultiPartFormPageItemID
			/// </summary>
			/// <returns></returns>
			public static List<MultiPartFormInstanceData> GetFor(Guid MultiPartFormInstanceID, Guid MultiPartFormPageItemID)
			{
				IQueryable<MultiPartFormInstanceData> results = null;
				using ( Galsanex.Platform.Application.Data.PlatformDataContext ctx = NewDataContext )
				{
					// The query runs in ToList inside the using block, before the context is
					// disposed, and an empty list comes back when nothing matches.
					results = ctx.tw_MultiPartFormInstanceDatas
                        .Where( d => d.MultiPartFormInstanceID == MultiPartFormInstanceID && d.MultiPartFormPageItemID == MultiPartFormPageItemID )
                        .OrderBy(d => d.PropertyName)
						.Select( d => new MultiPartFormInstanceData(d) {
							PropertyName = d.PropertyName
							}
						);
					return results.ToList();
				}
			}

			/// <summary>
			/// Gets a value for the specified combination of a MultiPartFormInstanceID, and a MultiPartFormPageItemID
			/// </summary>
			/// <returns></returns>
			public static MultiPartFormInstanceData GetFor(Guid MultiPartFormInstanceID, Guid MultiPartFormPageItemID, String PropertyName)
			{
				IQueryable<MultiPartFormInstanceData> results = null;
				using ( Galsanex.Platform.Application.Data.PlatformDataContext ctx = NewDataContext )
				{
					// Returns null when no row matches; with duplicate rows the one returned is
					// not fixed, since the query has no ordering.
					results = ctx.tw_MultiPartFormInstanceDatas
                        .Where( d => d.MultiPartFormInstanceID == MultiPartFormInstanceID && d.MultiPartFormPageItemID == MultiPartFormPageItemID && d.PropertyName == PropertyName)
						.Select( d => new MultiPartFormInstanceData(d)  );
					return results.FirstOrDefault();
				}
			}
			#endregion

            /// <summary>
            /// Saves the submitted runtime fields of one page item, then passes all values to the
            /// page item's type for its own save and validation; results accumulate with +=, and
            /// the first failure while saving values stops the work.
            /// </summary>
            public static ValidationResultCollection QuickSaveFromUI(Guid MultiPartFormInstanceID, MultiPartFormPageItem.Full PageItem, ParameterDictionary OriginalParametersForGettingFileUploads, bool Validate, bool MarkAsComplete)
            {
				var ValidationResults = ValidationResultCollection.Success;
				// A null page item or null RuntimeFields returns success without any change and
				// without the login check.
				if(PageItem == null) return ValidationResults;
				var parameters = PageItem.RuntimeFields;
				if (parameters == null) return ValidationResults;

                var WhoAmI = Person.App.GetLoggedInPerson();
                // Throws before any change, so anonymous callers never write values.
                if(WhoAmI == null) throw new Exception("You must be logged in to make MPF changes!");

				//If we are using a pooled connection, then let's ensure that the updates that are made in this
				//procedure are accessable to the processing business logic that will follo shortly... 
				using (var db_transaction = TransactionHelper.NewReadCommitted())
				{
					#region Figure the current responsible party
					// Only the first request for the instance is considered; if it has no
					// responsible person, the current person is assigned, and a failed update
					// there makes the first check inside the field loop return early.
					var mpf_reqs = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID, null);
					var MultiPartFormRequestItem = mpf_reqs.FirstOrDefault();
					if (MultiPartFormRequestItem != null)
					{
						if (!MultiPartFormRequestItem.ResponsiblePersonID.HasValue)
						{
							MultiPartFormRequestItem.ResponsiblePersonID = WhoAmI.PersonID;
							ValidationResults += MultiPartFormRequest.App.Update(MultiPartFormRequestItem);
						}
					}
					#endregion

					// Later writes to the same key win: the page item title comes first, then the
					// page item's configured data, then runtime values, and the parent and id
					// entries last.
					ParameterDictionary LocalParameters = new ParameterDictionary();
					LocalParameters["PageItemTitle"] = PageItem.Title;

					// Reloaded by id; its MPFBaseID selects the type and its IsRequired feeds the
					// outside validation.
					var mpfPageItem = MultiPartFormPageItem.App.Get(PageItem.MultiPartFormPageItemID);
					var mpfDatas = MultiPartFormPageItemData.App.GetByMultiPartFormPageItemID(mpfPageItem.MultiPartFormPageItemID, null);
					foreach (var mpfData in mpfDatas)
					{
						LocalParameters[mpfData.PropertyName] = mpfData.TextValue;
					}

					var MPFType = MPFHelper.GetType(mpfPageItem.MPFBaseID);
					// Null lists become empty lists so that the Contains checks below work.
					var DontStoreOrConvertFields = MPFType.DontStoreOrConvertDataFields ?? new List<string>();
					var StoreOnlyMarkers = MPFType.StoreOnlyMarker ?? new List<string>();
					var RuntimeFlds = MPFType.RuntimeDataFields;


					// Save any values that are not to be converted to text
					var CurrentValues = GetFor(MultiPartFormInstanceID, mpfPageItem.MultiPartFormPageItemID);

					// Only fields that the type declares and that were also submitted are handled;
					// for declared A, B, C with A and C submitted, B keeps its stored value.
					foreach (var itm in RuntimeFlds)
					{
						if (parameters.ContainsKey(itm))
						{
							var i = CurrentValues.Where(x => x.PropertyName == itm).FirstOrDefault();
							if (i == null)
							{
								i = NewWithMultiPartFormInstanceID(MultiPartFormInstanceID);
								i.MultiPartFormPageItemID = mpfPageItem.MultiPartFormPageItemID;
								i.PropertyName = itm;
							}

							// The marker list is checked first, so a field listed both as a marker
							// and as not stored is still saved as text while its raw value goes to
							// the type.
							if (StoreOnlyMarkers.Contains(itm)) // Only store a marker when there is a file stored on the server.
							{
								i.TextValue = Convert.ToString(parameters[itm]);
								ValidationResults += Update(i);
								LocalParameters[itm] = parameters[itm];
							}
							else if (!DontStoreOrConvertFields.Contains(itm)) //Store the whole thing.
							{
								// Stored fields pass their text form on, so the type sees the same
								// string that was saved.
								i.TextValue = Convert.ToString(parameters[itm]);
								LocalParameters[itm] = i.TextValue;
								ValidationResults += Update(i);

							}
							else
							{
								// Fields that are neither stored nor converted reach the type as
								// the raw submitted object and are never written to this table.
								LocalParameters[itm] = parameters[itm];
							}
							// Returning here leaves the using block without Complete and also
							// skips MarkAsComplete.
							if (!ValidationResults.WasSuccessful)
							{
								return ValidationResults;
							}
						}
					}

					// Parent fields are added only when a request exists, so without one the type
					// sees no ParentID entry.
					if (MultiPartFormRequestItem != null)
					{
						LocalParameters["ParentID"] = MultiPartFormRequestItem.ParentID;
						LocalParameters["ParentSystemClassID"] = MultiPartFormRequestItem.ParentSystemClassID;
					}
					LocalParameters["MultiPartFormPageItemID"] = PageItem.MultiPartFormPageItemID;
					LocalParameters["MultiPartFormInstanceID"] = MultiPartFormInstanceID;
					// ApplyDictionary must run before DoOutsideSaveAndOrValidate, since both get
					// the same dictionary.
					MPFType.ApplyDictionary(LocalParameters);

					ValidationResults += MPFType.DoOutsideSaveAndOrValidate(LocalParameters, OriginalParametersForGettingFileUploads, mpfPageItem.IsRequired, Validate);
					// The transaction is completed only when every accumulated result, including
					// the responsible-party update, is successful.
					if (ValidationResults.WasSuccessful)
					{
						//If we are using a pooled connection, then let's ensure that the updates that are made in this
						//procedure are accessable to the processing business logic that will follow shortly...
						db_transaction.Complete();
					}

				}
                // Runs after the transaction block and even when there were errors, passing
                // HadErrors so the page item is marked accordingly; the returned results are not
                // used.
                if (MarkAsComplete)
                {
                    var HadErrors = !ValidationResults.WasSuccessful;
                    var DebugOnlyResults = Galsanex.Platform.Application.MultiPartFormPageItem.App.MarkAsCompleted(MultiPartFormInstanceID, PageItem.MultiPartFormPageItemID, HadErrors);
                }
                return ValidationResults;
			} // Ends the QuickSave Function

            /// <summary>
            /// The answers given on the multi-page forms of the system class, each with its
            /// question (the page item's title) and form title.
            /// </summary>
            public static List<Full> GetMPFInstanceDataItemByMPFSystemClassIDs(int SystemClassID)
            {
                using (var ctx = NewDataContext)
                {
                    // Joins each value through its page item and page to the form, keeps forms of
                    // the given class, and fills MultiPartFormTitle and Question; Answer is left
                    // unset.
                    return (from d in ctx.tw_MultiPartFormInstanceDatas
                            let form = d.tw_MultiPartFormPageItem.tw_MultiPartFormPage.tw_MultiPartForm
                            where form.SystemClassID == SystemClassID
                            select new Full(d)
                            {
                                MultiPartFormTitle = form.Title,
                                Question = d.tw_MultiPartFormPageItem.Title
                            }).ToList();
                }
            }
		}
		#region System Filters
		public class SystemFilters
		{
		}
		#endregion
		
		#region CascadingDelete
		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var ValidationResults = ValidationResultCollection.Success;
				// Objects of any other type get success and are not touched.
				var row_to_delete = to_delete as MultiPartFormInstanceData;
				//If this is not the appropriate type of object, skip the cascading delete
				if(row_to_delete == null) return ValidationResults;
				using (var db_transaction = TransactionHelper.NewReadCommitted())
				{
					// ConfirmWithGuid starts empty, which skips the confirmation question below.
					string ConfirmWithGuid = "";
					if (!string.IsNullOrEmpty(ConfirmWithGuid) && ValidationResults.WasSuccessful)
					{
						 // A Question-level result asks the user to confirm, with ConfirmWithGuid
						 // appended to the message.
						 ValidationResults.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() {ResultWarningLevel = Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmWithGuid});
					}
					if (ValidationResults.WasSuccessful)
						db_transaction.Complete();
				}
				return ValidationResults;
			}
		}
		#endregion
		#endregion
		#region SearchRecord
		#region Full
		/// <summary>
		/// The XmlType names the serialized element, so the extended record keeps a fixed XML name
		/// apart from the base type.
		/// </summary>
		[XmlType("MultiPartFormInstanceDataFull", Namespace = "https://www.vendor.example/schemas/MultiPartFormInstanceDataFull")]
		public class Full : MultiPartFormInstanceData, IExtend<MultiPartFormInstanceData,Full>
		{
			#region Constructors
			public Full() : base() {  }
			/// <summary>
			/// Both object constructors fill the record through ApplicationCommon.Apply;
			/// GetMPFInstanceDataItemByMPFSystemClassIDs passes a table row here.
			/// </summary>
			public Full(System.Object obj) { ApplicationCommon.Apply(this, new object[]{obj}); }
			public Full(System.Object[] args) { ApplicationCommon.Apply(this, args); }
			#endregion
			#region Fields
			[DataField()]	
			[NiceName("Multi-Page Form Page Item (Widget)")]
			public String MultiPartFormPageItemTitle {get; set;}
			[DataField()]	
			[NiceName("Multi-Page Form Instance")]
			public String MultiPartFormInstanceTitle {get; set;}
			/// <summary>
			/// MPFBaseID, MultiPartFormID, MultiPartPageID and MultiPartFormSystemClassID carry the
			/// values named by the same keys in AdditionalSelections.
			/// </summary>
			public Guid? MPFBaseID {get; set;}
			public Guid? MultiPartFormID {get; set;}
			public Guid? MultiPartPageID {get; set;}
			public int MultiPartFormSystemClassID {get; set;}
			public String MultiPartFormTitle {get; set;}

			public Guid MultiPartFormPageItemMPFBaseID {get;set;}
			public MPFViewBase MultiPartFormPageItemMPFBase {get;set;}
			public string Question {get;set;}
			public string Answer {get;set;}
			#endregion
		}
		#endregion
		#endregion
		
		public class MultiPartFormInstanceDataPickList : Galsanex.Common.Admin.Views.PickList
        {
            /// <summary>
            /// Lists records as TextValue and id pairs, sorted by TextValue, optionally narrowed to
            /// a single id given in the key.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var items = new List<PickListItem>();

				var bob = QueryModifier.EnsureDefaultSorting((QueryModifier)null, "TextValue");
				
				PagedResult<MultiPartFormInstanceData.Full> foreign_objects = null;

				bool KickOffSearch = true;
				// Any key that is not a ParameterDictionary, null included, becomes an empty
				// dictionary, so no id filter is applied and all records are searched.
				var ParametersOrDefault = key as ParameterDictionary ?? new ParameterDictionary();
				#region Business Logic 
				if(ParametersOrDefault != null)
				{
				}
				#endregion


				if(
					ParametersOrDefault != null
					&& ParametersOrDefault.ContainsKey("MultiPartFormInstanceDataID")
				)
				{
					var hmm = ParametersOrDefault["MultiPartFormInstanceDataID"];
					// A present but null id value adds no filter.
					if(hmm != null) bob.AddSearch("MultiPartFormInstanceDataID", hmm.ToString());
				}

                if (KickOffSearch) foreign_objects = App.Search(bob);

                if ((foreign_objects == null) || (foreign_objects.TotalRecords == 0))
                {
                    // With no results a single placeholder item with a null value is returned
                    // instead of an empty list.
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }

                foreach (var item in foreign_objects)
                    items.Add(new PickListItem(Convert.ToString(item.TextValue), Convert.ToString(item.MultiPartFormInstanceDataID)));
				
                return items;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(MultiPartFormInstanceData);
                }
				// The setter ignores its value, so the type is always MultiPartFormInstanceData.
				set{}
            }

            public override Type FinderType
            {
                get
                {
                    // Names the view class used to find records of this type.
                    return typeof(Galsanex.Platform.Application.Views.MultiPartFormInstanceDataView);
                }
            }
        }
		
	}
}
