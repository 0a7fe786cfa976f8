/*
 * Defines a grading scale template record, its mapped fields and its companion classes. App finds
 * the scale item a numeric value falls into, loads the default template, and loads the items of
 * the scale named in a client setting. CascadingDelete refuses deletion while gradebooks reference
 * the template. Otherwise it either deletes the template's scale item templates or counts them
 * into a confirmation prompt. The picklist offers active templates by title, with the ID as each
 * item's value, and all data access goes through a PlatformDataContext built from the connection
 * string.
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
	[HasDefaultTrait(DefaultPropertyName="Default")]
	[GradebookScaleTemplate.CascadingDelete]	
	public class GradebookScaleTemplate : GalsanexPlatformObject<GradebookScaleTemplate, Galsanex.Platform.Application.Data.tw_GradebookScaleTemplate> {
		

[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]

[NiceName("Gradebook Scale Template")][Sortable]
				[DataField]
				[DoNotEncode]
				
				[Hidden]
				[Disabled]
		public System.Guid GradebookScaleTemplateID {get;set;}


[IsRequired]

[NiceName("Title")][Sortable]
				[DataField]
				[DoNotEncode]
				[Searchable]
				[StringLength(100)]
				[NewValue("")]		
		public System.String Title {get;set;}


/// <summary>
/// Only templates with this set appear in the picklist; new templates start active.
/// </summary>
[IsRequired]

[NiceName("Active")][Sortable]
				[DataField]
				[DoNotEncode]
				[BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>", "unknown")]
				[NewValue(true)]		
		public System.Boolean Active {get;set;}


/// <summary>
/// GetDefault returns the first template with this set; new templates start with it false.
/// </summary>
[IsRequired]

[NiceName("Default")][Sortable]
				[DataField]
				[DoNotEncode]
				[BoolDisplay("Yes","No", "unknown")]
				[NewValue(false)]		
		public System.Boolean Default {get;set;}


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
		public GradebookScaleTemplate()
			: base() { }

		public GradebookScaleTemplate(Galsanex.Platform.Application.Data.tw_GradebookScaleTemplate obj) 
			: base(obj) { }
		#endregion
		

		#region GetDataContext
		public override DataContext GetDataContext() {
			// CommandTimeout is in seconds, so 36000 lets a command run up to ten hours.
			return new PlatformDataContext(GetConnectionString()){CommandTimeout = 36000};
		}

		protected static PlatformDataContext NewDataContext {
			get {
				// Builds a throwaway instance only to reach GetDataContext; each read makes a new
				// context, which the caller owns and must dispose, as GetDefault does with using.
				return new GradebookScaleTemplate().GetDataContext() as PlatformDataContext;
			}
		}
		#endregion		
		
		#region GetSystemClassId
		public override Int32 GetSystemClassId() {
			// Every call throws, so any caller asking this type for a system class id gets an
			// exception.
			throw new Exception("The type GradebookScaleTemplate does not have its SystemClassId set!");
		}
		#endregion
		
		public override string SecurableName {
			get {
				return "GradebookScaleTemplate";
			}
		}
		
		/// <summary>
		/// The application logic class, it is basically a place to separate code that works
		/// on an instance of a record from code that does bulk operations on many records.
		/// </summary>
		public  class App : GalsanexCrudApplicationLogic<GradebookScaleTemplate, Galsanex.Platform.Application.Data.tw_GradebookScaleTemplate, GradebookScaleTemplate.Full, Guid, GradebookScaleTemplate.App>
		{
			/// <summary>
			/// Picks the item with the highest AtLeast not above Value; with thresholds 90, 80 and
			/// 70, a value of 85 gives the 80 item and exactly 90 gives the 90 item, while a null
			/// or empty list gives null.
			/// </summary>
			public static GradebookScaleItemTemplate FindMatchingItem(List<GradebookScaleItemTemplate> ScaleItems, decimal Value)
			{
				if (ScaleItems == null || ScaleItems.Count == 0) return null;

				// LINQ ordering is stable, so among items sharing a threshold the one earliest in
				// the list wins.
				GradebookScaleItemTemplate match =  ScaleItems.OrderByDescending(x => x.AtLeast).Where(x => x.AtLeast <= Value).FirstOrDefault();

				// Reached when every threshold is above Value, so the lowest item is chosen: a
				// value of 50 against 90, 80 and 70 gives the 70 item.
				if (match == null)
				{
					GradebookScaleItemTemplate bottom = ScaleItems.OrderBy(x => x.AtLeast).FirstOrDefault();
					GradebookScaleItemTemplate top = ScaleItems.OrderByDescending(x => x.AtLeast).FirstOrDefault();
					if (Value > top.AtLeast) match = top;
					else if (Value < bottom.AtLeast) match = bottom;
				}

				return match;
			}

			public static GradebookScaleTemplate GetDefault()
			{
				using (var ctx = NewDataContext)
				{
					// Returns the first template flagged Default, or null if none is; with several
					// flagged, which comes first is left to the database.
					var query = from g in ctx.tw_GradebookScaleTemplates
							   where g.Default == true
							   select new GradebookScaleTemplate(g);
					
					return query.FirstOrDefault();
				}
			}

			public static List<GradebookScaleItemTemplate.Full> GetSnapshotDefaultItems()
			{
				// The scale used is the one named by the StudentProgressScaleID client setting,
				// not the Default flag; an unset setting returns null.
				Guid? id = ClientSettingBase<Guid?, ClientSettings.StudentProgressScaleID>.GetValue();

				if (id == null) return null;

				var items = GradebookScaleItemTemplate.App.GetByGradebookScaleTemplateID(id.Value, null);
				// Highest threshold first, the same order FindMatchingItem searches in.
				return items.OrderByDescending(x => x.AtLeast).ToList();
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
			/// Only GradebookScaleTemplate instances are checked and anything else passes as
			/// success; gradebooks using the template block deletion, while its item templates are
			/// deleted when Confirmed or counted into a prompt otherwise.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete,  bool Confirmed, DataContext ctx)
			{
				var allResults = ValidationResultCollection.Success; 
			
				GradebookScaleTemplate rec = to_delete as GradebookScaleTemplate;
				
				if (rec == null) return allResults;
					
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					string cascadeMessage = "";
					Galsanex.Common.Lib.PagedResult<Gradebook.Full> gradebooks = Gradebook.App.GetByGradebookScaleTemplateID(rec.GradebookScaleTemplateID, null);
					// Each referencing gradebook turns the result into an exception, which stops
					// the delete even when confirmed.
					if (gradebooks != null && gradebooks.TotalRecords > 0) 
						allResults = allResults + ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Gradebooks are using this Gradebook Scale Templates for Gradebook Scale Template", gradebooks.TotalRecords));

					var GradebookScaleItemTemplateTotal = 0;
					var GradebookScaleItemTemplatePage = GradebookScaleItemTemplate.App.GetByGradebookScaleTemplateID(rec.GradebookScaleTemplateID, null);
					if (GradebookScaleItemTemplatePage != null && GradebookScaleItemTemplatePage.TotalRecords > 0)
					{
						// Each child delete passes true so it does not stop for its own
						// confirmation, and its results are merged into allResults.
						if (Confirmed)
						{
							foreach (var child in GradebookScaleItemTemplatePage)
							{
								allResults += 
									Common.Lib.Application.GalsanexCrudApplicationLogic<GradebookScaleItemTemplate, 
																				Galsanex.Platform.Application.Data.tw_GradebookScaleItemTemplate, 
																				GradebookScaleItemTemplate.Full,
																				Guid,
																				GradebookScaleItemTemplate.App>.
											       Delete(child.GradebookScaleItemTemplateID,true);
							}
						}
						else
						{
							// TotalRecords is nullable; null counts as zero and adds no message.
							GradebookScaleItemTemplateTotal = GradebookScaleItemTemplatePage.TotalRecords??0;
							if (GradebookScaleItemTemplateTotal > 0) cascadeMessage+= string.Format("<b>{0}</b> Gradebook Scale Item Templates will also be deleted.<br/>", GradebookScaleItemTemplateTotal);
						}
					}
			
					
					// The prompt is added only when something would cascade and nothing failed, so
					// with 3 item templates and no gradebooks the caller sees a confirmation
					// naming 3 items.
					if (!string.IsNullOrEmpty(cascadeMessage) && allResults.WasSuccessful) {
						allResults.AddResult(new ValidationResult() { 
												ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, 
												Message = "Are you sure you want to delete this record?<br/><br/>" + 
								  cascadeMessage });
					}
					
					
					// The transaction is completed only when every result succeeded, so any
					// failure leaves it uncompleted.
					if (allResults.WasSuccessful) ts.Complete();
					
				}
			
			return allResults;
			}
		}



		/// <summary>
		/// A data transfer class specific to GradebookScaleTemplate when 
		/// extending the GradebookScaleTemplate class in a serializable way (DTO) with 
		/// dependents loaded.
		/// </summary>
		[XmlType("GradebookScaleTemplateFull", Namespace="https://www.schemas.example/schemas/GradebookScaleTemplateFull")]
		public class Full : GradebookScaleTemplate, Galsanex.Common.Lib.Application.IExtend<GradebookScaleTemplate,GradebookScaleTemplate.Full> 
		{
			public Full() { }

			public Full(object obj) {
				ApplicationCommon.Apply(this, new object[] { obj });
			}

			public Full(object[] args) {
				ApplicationCommon.Apply(this, args);
			}
		}
		
		
		
		/// <summary>
		/// This class is used to implement a strongly type pickup list
		/// of GradebookScaleTemplate 
		/// </summary>
		public class GradebookScaleTemplatePickList : PickList 
		{
			public override List<PickListItem> GetItems(object key) {
				List<PickListItem> _items = new List<PickListItem>();
 			
    			// Search results default to sorting by Title.
    			var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

				var gradebookscaletemplates = (PagedResult<GradebookScaleTemplate.Full>)null;
				if (true)
                {
					var parameters = key as ParameterDictionary ?? new ParameterDictionary();

					gradebookscaletemplates = GradebookScaleTemplate.App.Search(modifier);
				}
 				// The placeholder, with a null value, appears only when the search found nothing;
 				// if templates exist but all are inactive, an empty list comes back instead.
 				if (gradebookscaletemplates == null || gradebookscaletemplates.TotalRecords == 0) return new List<PickListItem> { new PickListItem("None to display", null) };
 	    			
    			// Only active templates are listed, re-sorted by title, with the template ID as
    			// the item value.
    			foreach (GradebookScaleTemplate.Full gradebookscaletemplate in gradebookscaletemplates.Where(x => x.Active == true ).OrderBy(x => x.Title)) {
					_items.Add(new PickListItem(Convert.ToString(gradebookscaletemplate.Title), Convert.ToString(gradebookscaletemplate.GradebookScaleTemplateID)));
    			}

 				return _items;
			}


			public override Type OperatingOnType {
			    get { return typeof(GradebookScaleTemplate); }
				set {}
			}

			public override Type FinderType
			{
				get {
					return typeof(Galsanex.Platform.Application.Views.GradebookScaleTemplateView);
				}
			}
		}
    }	
}
