/*
 * Defines the assessment narrative type record: a titled, coded category with a Default flag and
 * an Order number, which narratives and narrative templates point to. The App class finds a type
 * by its Code or returns the one flagged as default. The picklist lists types by Title and serves
 * as the type picker on AssessmentNarrativeTemplate. Before a type is deleted, CascadingDelete
 * looks up the AssessmentNarrative and AssessmentNarrativeTemplate records that use it. With
 * confirmation it deletes them first; without confirmation it reports their counts as exception
 * results. The transaction is completed only if every step succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using System.Data.Linq;

namespace Galsanex.Platform.Application
{
	[HasDefaultTrait]
	[OrderedTrait]
	[AssessmentNarrativeType.CascadingDelete]
	public class AssessmentNarrativeType : GalsanexPlatformObject<AssessmentNarrativeType, tw_AssessmentNarrativeType>, IFilterable
	{
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Assessment Narrative Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid AssessmentNarrativeTypeID { get; set; }
		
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
		/// Code is marked as unique, and App.Get looks types up by it.
		/// </summary>
		[IsRequired]
		[NiceName("Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		[UniqueValue()]
		public string Code { get; set; }
		
		/// <summary>
		/// Default starts false, and App.GetDefault returns a row where it is true.
		/// </summary>
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool Default { get; set; }
		
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public int Order { get; set; }
		
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		public System.DateTime Created { get; set; }
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? CreatedBy { get; set; }
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		public System.DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? ModifiedBy { get; set; }

		public AssessmentNarrativeType() : base() { }
		public AssessmentNarrativeType(tw_AssessmentNarrativeType obj) : base(obj) { }

		public override System.Data.Linq.DataContext GetDataContext()
		{
			// Commands on this context may run for up to 36000 seconds.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// Builds a fresh context through a throwaway instance; callers dispose it with
				// using.
				return new AssessmentNarrativeType().GetDataContext() as PlatformDataContext;
			}
		}
		
		/// <summary>
		/// Counts filter matches the same way as the template class. Count runs before the context
		/// is disposed, so the query finishes while the connection is open.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			var modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using (var ctx = NewDataContext)
			{
				var result = App.search_query(ctx, modifier);
				int count = result.Apply(ctx, modifier).Count();
				return count;
			}
		}

		public override int GetSystemClassId()
		{
			// This always throws for this type.
			throw new Exception("The type AssessmentNarrativeType does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "AssessmentNarrativeType"; }
		}
		
		
		
		#region Application class

		public class App : GalsanexCrudApplicationLogic<AssessmentNarrativeType, tw_AssessmentNarrativeType, Full, System.Guid, App>
		{
			/// <summary>
			/// Filters on the Code column and returns the first record of the page, or null if
			/// none. The null-conditional handles a null result, and a null TotalRecords compared
			/// with 0 is false, so both of those cases also return null.
			/// </summary>
			public static AssessmentNarrativeType.Full Get(string Code)
			{
				
				var modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("Code", typeof(string).ToString(), Code));
				
				var results = Search(modifier); 
				if (results?.TotalRecords > 0)
				{
					return results.PagedData[0];
				}
				return null;
				
			}
			
			/// <summary>
			/// Reads the table directly instead of going through Search. FirstOrDefault returns
			/// null when no type is flagged as default; if several are flagged, no ordering is
			/// applied, so the database decides which one comes back. The row is wrapped before the
			/// context is disposed.
			/// </summary>
			public static AssessmentNarrativeType GetDefault()
			{
				using (var ctx = NewDataContext)
				{
					AssessmentNarrativeType obj = ctx.tw_AssessmentNarrativeTypes.Where(x=>x.Default==true).Select(x=>new AssessmentNarrativeType(x)).FirstOrDefault();
					return obj;
				}
			}
		}
		#endregion

		public class SystemFilters
		{
			

		}
		
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{

				var results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
				// Objects of any other type return Success unchanged.
				if (!(to_delete is AssessmentNarrativeType)) return results;
		
				using (var txScope = TransactionHelper.NewReadCommitted())
				{
					string message = String.Empty;
					var to_delete_object = (AssessmentNarrativeType)to_delete;
					int count = 0;
			
					// First pass: narratives that reference the type being deleted.
					var results_auto = AssessmentNarrative.App.GetByAssessmentNarrativeTypeID(to_delete_object.AssessmentNarrativeTypeID, null);
					if (results_auto != null && results_auto.TotalRecords > 0)
					{
						// When confirmed, each dependent narrative is deleted with true as the
						// second argument, and each result set is merged into results.
						if (Confirmed)
						{
							foreach(var result in results_auto)
								results += AssessmentNarrative.App.Delete(result.AssessmentNarrativeID, true);
						}
						else
						{
							// Unconfirmed example: with 4 narratives using the type, the result
							// reads "Cannot delete because <b>4</b> Assessment Narratives are
							// using this Narrative Type."
							count = results_auto.TotalRecords.GetValueOrDefault();
							if(count > 0)
								results += Galsanex.Common.Lib.Validation.ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Assessment Narratives are using this Narrative Type." , results_auto.TotalRecords));
						}
					}
			
					count = 0;
					
					// Second pass: templates that reference the type. It runs whatever the first
					// pass found, so an unconfirmed delete can report both counts.
					var results_manual = AssessmentNarrativeTemplate.App.GetByAssessmentNarrativeTypeID(to_delete_object.AssessmentNarrativeTypeID, null);
					if(results_manual != null && results_manual.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach(var result in results_manual)
								results += AssessmentNarrativeTemplate.App.Delete(result.AssessmentNarrativeTemplateID, true);
						}
						else
						{
							// The count of templates is what appears in this exception message.
							count = results_manual.TotalRecords.GetValueOrDefault();
							if (count > 0)
							results += Galsanex.Common.Lib.Validation.ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Assessment Narrative are using this Narrative Type.", results_manual.TotalRecords));
						}
					}

					if (!string.IsNullOrEmpty(message) && results.WasSuccessful)
						results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() { Message = "Are you sure you want to delete this record?<br/><br/>" + message, ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.WarningErrorCanContinue });

					// The scope is completed only when every merged result succeeded, so the
					// confirmed dependent deletes inside it are committed together with this
					// check.
					if (results.WasSuccessful) txScope.Complete();
					return results;
				}
			}
			
		}
		
		
		/// <summary>
		/// Adds no fields; it exists so App can return the Full type, and the XmlType attribute
		/// fixes its XML name and namespace.
		/// </summary>
		[System.Xml.Serialization.XmlType(Namespace="https://schemas.vendor.example/schemas/AssessmentNarrativeTypeFull", TypeName="AssessmentNarrativeTypeFull")]
		public class Full : AssessmentNarrativeType, IExtend<AssessmentNarrativeType, Full>
		{
			public Full() : base() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
		}
		
		public class AssessmentNarrativeTypePickList : Galsanex.Common.Admin.Views.PickList
		{
			//Picklist with filter
			public override System.Collections.Generic.List<PickListItem> GetItems(object key)
			{
				var list = new List<PickListItem>();

				var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<Full> results = null;
				bool showChildRecords = true;

				// A null or non-dictionary key becomes an empty dictionary, so no search is added
				// and all types are listed sorted by Title.
				var param_dict = (key as ParameterDictionary) ?? new ParameterDictionary();
				if (param_dict != null && param_dict.ContainsKey("AssessmentNarrativeTypeID"))
				{
					var guid = param_dict["AssessmentNarrativeTypeID"];
					// A supplied AssessmentNarrativeTypeID becomes a search on that column.
					if (guid != null) modifier.AddSearch("AssessmentNarrativeTypeID", guid.ToString());
				}

				if (showChildRecords)
					results = App.Search(modifier);

				// A missing or empty result yields a single placeholder item rather than an empty
				// list.
				if (results == null || results.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display") };
				}

				// Each item shows the Title and carries the type's ID as its value; this is the
				// list the template's type field offers.
				foreach (var result in results)
					list.Add(new PickListItem(Convert.ToString(result.Title), Convert.ToString(result.AssessmentNarrativeTypeID)));

				return list;

			}
			public override Type OperatingOnType
			{
				get { return typeof(AssessmentNarrativeType); }
				// The setter ignores its value, so OperatingOnType always reports
				// AssessmentNarrativeType.
				set { }
			}
			public override Type FinderType
			{
				get { return typeof(Galsanex.Platform.Application.Views.AssessmentNarrativeTypeView); }
			}
		}
		
	}
}
