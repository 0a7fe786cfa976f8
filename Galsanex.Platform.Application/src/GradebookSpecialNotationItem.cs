/*
 * Defines a special notation record tied to a gradebook, holding an abbreviation, a description
 * and an action, together with its companion classes. App searches notations by gradebook and
 * creates new ones with the gradebook preset. CascadingDelete checks no dependents, so deleting
 * this record passes with a successful result and no confirmation prompt. The picklist lists
 * notations by abbreviation, optionally narrowed to one ID passed in the key. Full adds the linked
 * gradebook's title for display.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application {
	[GradebookSpecialNotationItem.CascadingDelete]	
	public class GradebookSpecialNotationItem : GalsanexPlatformObject<GradebookSpecialNotationItem, Galsanex.Platform.Application.Data.tw_GradebookSpecialNotationItem> {
		

[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]

[NiceName("Gradebook Special Notation Item")][Sortable]
				[DataField]
				[DoNotEncode]
				
				[Hidden]
				[Disabled]
		public System.Guid GradebookSpecialNotationItemID {get;set;}


/// <summary>
/// Optional link to a gradebook, chosen through a popup of the gradebook picklist; the ForeignKey
/// attribute pairs it with Gradebook's Title under the name GradebookTitle, which Full declares.
/// </summary>
[PicklistField(PicklistName = typeof(Gradebook.GradebookPickList), Mode = PicklistMode.Popup)]
		[ForeignKey(typeof(Gradebook), "Title", "GradebookTitle", "Gradebook")]
		[NiceName("Gradebook")][Sortable]
				[DataField]
				[DoNotEncode]
				
		public System.Guid? GradebookID {get;set;}


/// <summary>
/// Up to 10 characters; this is the text shown for each entry in the notation picklist.
/// </summary>
[IsRequired]

[NiceName("Abbreviation")][Sortable]
				[DataField]
				[DoNotEncode]
				[Searchable]
				[StringLength(10)]
				[NewValue("")]		
		public System.String Abbreviation {get;set;}


[IsRequired]

[NiceName("Description")][Sortable]
				[DataField]
				[DoNotEncode]
				[Searchable]
				[IsTextArea]
				[StringLength(100)]
				[NewValue("")]		
		public System.String Description {get;set;}


/// <summary>
/// Up to 50 characters; the GradebookSpecialNotationActionsPickList attribute ties the field to
/// that action picklist.
/// </summary>
[IsRequired]

[NiceName("Action")][Sortable]
				[DataField]
				[DoNotEncode]
				[Searchable]
				[StringLength(50)]
				[NewValue("")]		
		[GradebookSpecialNotationActionsPickList]
		public System.String Action {get;set;}


[IsRequired]

[NiceName("Created")][Sortable]
				[DataField]
				[DoNotEncode]
				
				[Disabled]
				[NewValue(NewValue.SpecialValue.Now)]		
		public System.DateTime Created {get;set;}


[NiceName("Created By")][Sortable]
				[DataField]
				[DoNotEncode]


				[Disabled]
		public System.Guid? CreatedBy {get;set;}


[IsRequired]

[NiceName("Modified")][Sortable]
				[DataField]
				[DoNotEncode]
				
				[Disabled]
				[NewValue(NewValue.SpecialValue.Now)]		
		public System.DateTime Modified {get;set;}


[NiceName("Modified By")][Sortable]
				[DataField]
				[DoNotEncode]


				[Disabled]
		public System.Guid? ModifiedBy {get;set;}


		
		#region Constructors - 
		public GradebookSpecialNotationItem()
			: base() { }

		public GradebookSpecialNotationItem(Galsanex.Platform.Application.Data.tw_GradebookSpecialNotationItem obj) 
			: base(obj) { }
		#endregion
		

		#region GetDataContext
		public override DataContext GetDataContext() {
			// CommandTimeout is in seconds, so a command may run up to ten hours.
			return new PlatformDataContext(GetConnectionString()){CommandTimeout = 36000};
		}

		protected static PlatformDataContext NewDataContext {
			get {
				// Each read builds a new context through a throwaway instance; the caller owns it
				// and must dispose it.
				return new GradebookSpecialNotationItem().GetDataContext() as PlatformDataContext;
			}
		}
		#endregion		
		
		#region GetSystemClassId
		public override Int32 GetSystemClassId() {
			// Every call throws, so any caller asking this type for a system class id gets an
			// exception.
			throw new Exception("The type GradebookSpecialNotationItem does not have its SystemClassId set!");
		}
		#endregion
		
		public override string SecurableName {
			get {
				return "GradebookSpecialNotationItem";
			}
		}
		
		/// <summary>
		/// The application logic class, it is basically a place to separate code that works
		/// on an instance of a record from code that does bulk operations on many records.
		/// </summary>
		public  class App : GalsanexCrudApplicationLogic<GradebookSpecialNotationItem, Galsanex.Platform.Application.Data.tw_GradebookSpecialNotationItem, GradebookSpecialNotationItem.Full, Guid, GradebookSpecialNotationItem.App>
		{
			/// <summary>
			/// Adds a GradebookID column filter to the given modifier, or to a new one when null,
			/// then searches; a passed-in modifier keeps the added filter afterwards, so reusing it
			/// narrows later searches as well.
			/// </summary>
			public static PagedResult<GradebookSpecialNotationItem.Full> GetByGradebookID(Guid GradebookID, QueryModifier modifier = null) {
 				modifier = modifier ?? new QueryModifier();
 			
 				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("GradebookID", "System.Guid", GradebookID.ToString()));
				
 				return Search(modifier);	
			}

			public static GradebookSpecialNotationItem NewWithGradebookID(Guid GradebookID) {
				// The record is built through New with GradebookID preset in the parameter
				// dictionary.
				var newRec = New(new ParameterDictionary().AddTo("GradebookID", GradebookID));
 				return newRec;
			}
		}

	

		
		/// <summary>
		/// The SystemFilters class is used to perform list-wide predifined actions, for example, 
		/// loading all records that are active.
		/// </summary>
		public class SystemFilters {}






		
		/// <summary>
		/// Used to validate that nothing is using a record, and if so,
		/// then automatically cascade the deletion through to dependents 
		/// (recursively) if confirmation is given.
		/// </summary>
		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Any object passes as success: nothing adds a result and cascadeMessage stays empty,
			/// so no confirmation is ever asked for.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete,  bool Confirmed, DataContext ctx)
			{
				var allResults = ValidationResultCollection.Success; 
			
				GradebookSpecialNotationItem rec = to_delete as GradebookSpecialNotationItem;
				
				if (rec == null) return allResults;
					
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					string cascadeMessage = "";
					
					if (!string.IsNullOrEmpty(cascadeMessage) && allResults.WasSuccessful) {
						allResults.AddResult(new ValidationResult() { 
												ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, 
												Message = "Are you sure you want to delete this record?<br/><br/>" + 
								  cascadeMessage });
					}
					
					
					// allResults never changes from Success in this method, so the transaction is
					// always completed.
					if (allResults.WasSuccessful) ts.Complete();
					
				}
			
			return allResults;
			}
		}



		/// <summary>
		/// A data transfer class specific to GradebookSpecialNotationItem when 
		/// extending the GradebookSpecialNotationItem class in a serializable way (DTO) with 
		/// dependents loaded.
		/// </summary>
		[XmlType("GradebookSpecialNotationItemFull", Namespace="https://www.schemas.example/schemas/GradebookSpecialNotationItemFull")]
		public class Full : GradebookSpecialNotationItem, Galsanex.Common.Lib.Application.IExtend<GradebookSpecialNotationItem,GradebookSpecialNotationItem.Full> 
		{
			public Full() { }

			public Full(object obj) {
				ApplicationCommon.Apply(this, new object[] { obj });
			}

			public Full(object[] args) {
				ApplicationCommon.Apply(this, args);
			}

			/// <summary>
			/// Carries the linked gradebook's title for display; the property name matches the one
			/// given in the ForeignKey attribute on GradebookID.
			/// </summary>
			[DataField]
			[NiceName("Gradebook")]
			public string GradebookTitle { get; set; }
		}
		
		
		
		/// <summary>
		/// This class is used to implement a strongly type pickup list
		/// of GradebookSpecialNotationItem 
		/// </summary>
		public class GradebookSpecialNotationItemPickList : PickList 
		{
			public override List<PickListItem> GetItems(object key) {
				List<PickListItem> _items = new List<PickListItem>();
 			
    			// Search results default to sorting by Abbreviation.
    			var modifier = QueryModifier.EnsureDefaultSorting(null, "Abbreviation");

				var gradebookspecialnotationitems = (PagedResult<GradebookSpecialNotationItem.Full>)null;
				if (true)
                {
					// A key that is not a ParameterDictionary, including null, is treated as
					// empty, so no ID filter is added.
					var parameters = key as ParameterDictionary ?? new ParameterDictionary();

					if( parameters != null && parameters.ContainsKey("GradebookSpecialNotationItemID")) {
						var GradebookSpecialNotationItemID = parameters["GradebookSpecialNotationItemID"];
						// With an ID in the key the search narrows to that notation, giving at
						// most one item; a null value leaves the list unfiltered.
						if (GradebookSpecialNotationItemID != null) modifier.AddSearch("GradebookSpecialNotationItemID", GradebookSpecialNotationItemID.ToString());
					}

					gradebookspecialnotationitems = GradebookSpecialNotationItem.App.Search(modifier);
				}
 				// The placeholder, with a null value, appears only when nothing matched.
 				if (gradebookspecialnotationitems == null || gradebookspecialnotationitems.TotalRecords == 0) return new List<PickListItem> { new PickListItem("None to display", null) };
  	    			
    			// Unlike the template picklist, no Active filter or re-sort is applied, so items
    			// keep the search order.
    			foreach (GradebookSpecialNotationItem.Full gradebookspecialnotationitem in gradebookspecialnotationitems) {
					_items.Add(new PickListItem(Convert.ToString(gradebookspecialnotationitem.Abbreviation), Convert.ToString(gradebookspecialnotationitem.GradebookSpecialNotationItemID)));
    			}

 				return _items;
			}


			public override Type OperatingOnType {
			    get { return typeof(GradebookSpecialNotationItem); }
				set {}
			}

			public override Type FinderType
			{
				get {
					return typeof(Galsanex.Platform.Application.Views.GradebookSpecialNotationItemView);
				}
			}
		}
    }	
}
