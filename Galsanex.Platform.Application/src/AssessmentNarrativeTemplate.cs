/*
 * Defines the assessment narrative template record: a Text body and a ReportKey tied to one
 * assessment narrative type, with creation and modification stamps. The attributes on each
 * property set defaults for new records and mark fields as required, sortable, searchable or
 * display-only. The nested App class adds lookup and creation by narrative type on top of the
 * generic CRUD logic. Full adds the type's title for listings, the picklist turns search results
 * into label and value pairs, and CascadingDelete supplies the check run before a template is
 * deleted.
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
	/// <summary>
	/// Points the framework at the nested CascadingDelete class below, whose OnBeforeDelete decides
	/// whether a delete may go ahead.
	/// </summary>
	[AssessmentNarrativeTemplate.CascadingDelete]
	public class AssessmentNarrativeTemplate : GalsanexPlatformObject<AssessmentNarrativeTemplate, tw_AssessmentNarrativeTemplate>, IFilterable
	{
		/// <summary>
		/// Each new record gets a fresh Guid key.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Assessment Narrative Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid AssessmentNarrativeTemplateID { get; set; }
		
		/// <summary>
		/// The ForeignKey attribute pairs this ID with the type's Title, which Full exposes as
		/// AssessmentNarrativeTypeTitle, and the picklist attribute lets the user pick the type
		/// through AssessmentNarrativeTypePickList.
		/// </summary>
		[NewValue(NewValue.SpecialValue.DbKey)]
		[PicklistField(Mode = PicklistMode.AjaxModal, PicklistName = typeof(AssessmentNarrativeType.AssessmentNarrativeTypePickList))]
		[ForeignKey(typeof(AssessmentNarrativeType), "Title", "AssessmentNarrativeTypeTitle", "Assessment Narrative Type")]
		[IsRequired]
		[NiceName("Assessment Narrative Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid AssessmentNarrativeTypeID { get; set; }
		
		[IsRequired]
		[NiceName("Text")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public string Text { get; set; }
		
		/// <summary>
		/// ReportKey is capped at 1000 characters and starts empty.
		/// </summary>
		[IsRequired]
		[NiceName("Report Key")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(1000)]
		[NewValue("")]
		public string ReportKey { get; set; }
		
		/// <summary>
		/// Created and Modified both start at the current date and time and are displayed as dates
		/// only.
		/// </summary>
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

		public AssessmentNarrativeTemplate() : base() { }
		public AssessmentNarrativeTemplate(tw_AssessmentNarrativeTemplate obj) : base(obj) { }

		/// <summary>
		/// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		
		/// <summary>
		/// A static member has no instance to call GetDataContext on, so a throwaway instance
		/// builds the context. Each read returns a new context, which the caller must dispose.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new AssessmentNarrativeTemplate().GetDataContext() as PlatformDataContext;
			}
		}
		
		/// <summary>
		/// Counts the records a saved filter or filter condition selects. The Guid goes into
		/// FilterID, App.search_query builds the base query, and Apply adds the filter. Count runs
		/// inside the using block, so the query executes before the context is disposed.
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

		/// <summary>
		/// This always throws, so any caller asking this type for a system class id fails with this
		/// message.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type AssessmentNarrativeTemplate does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "AssessmentNarrativeTemplate"; }
		}
		
		
		
		#region Application class

		public class App : GalsanexCrudApplicationLogic<AssessmentNarrativeTemplate, tw_AssessmentNarrativeTemplate, Full, System.Guid, App>
		{
			/// <summary>
			/// The type filter is added to the modifier passed in, so a caller's modifier is
			/// changed in place and keeps the filter afterwards. A null modifier is replaced with a
			/// new one.
			/// </summary>
			public static PagedResult<Full> GetByAssessmentNarrativeTypeID(System.Guid AssessmentNarrativeTypeID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("AssessmentNarrativeTypeID", typeof(System.Guid).ToString(), AssessmentNarrativeTypeID.ToString()));
				return Search(modifier);
				
			}
			
			/// <summary>
			/// The type ID is handed to New as a parameter, so the template starts out linked to
			/// that type.
			/// </summary>
			public static AssessmentNarrativeTemplate NewWithAssessmentNarrativeTypeID(System.Guid AssessmentNarrativeTypeID)
			{
				var result = New(new ParameterDictionary().AddTo("AssessmentNarrativeTypeID", AssessmentNarrativeTypeID));
				
				return result;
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
				// Objects of any other type return Success at once.
				if (!(to_delete is AssessmentNarrativeTemplate)) return results;
		
				using (var txScope = TransactionHelper.NewReadCommitted())
				{
					string message = String.Empty;

					if (!string.IsNullOrEmpty(message) && results.WasSuccessful)
						results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() { Message = "Are you sure you want to delete this record?<br/><br/>" + message, ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.WarningErrorCanContinue });

					// The read-committed scope is completed only when the results are successful.
					if (results.WasSuccessful) txScope.Complete();
					return results;
				}
			}
			
		}
		
		
		/// <summary>
		/// Adds the narrative type's title for lists. The XmlType attribute fixes the type name and
		/// namespace used when this class is serialized to XML.
		/// </summary>
		[System.Xml.Serialization.XmlType(Namespace="https://schemas.vendor.example/schemas/AssessmentNarrativeTemplateFull", TypeName="AssessmentNarrativeTemplateFull")]
		public class Full : AssessmentNarrativeTemplate, IExtend<AssessmentNarrativeTemplate, Full>
		{
			[DataField()]
			[NiceName("Assessment Narrative Type")]
			public string AssessmentNarrativeTypeTitle { get; set; }		

			public Full() : base() { }
			/// <summary>
			/// The object and object[] constructors fill properties through ApplicationCommon.Apply
			/// rather than the base constructor.
			/// </summary>
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
		}
		
		public class AssessmentNarrativeTemplatePickList : Galsanex.Common.Admin.Views.PickList
		{
			//Picklist with filter
			public override System.Collections.Generic.List<PickListItem> GetItems(object key)
			{
				var list = new List<PickListItem>();

				var modifier = QueryModifier.EnsureDefaultSorting(null, "Text");
				PagedResult<Full> results = null;
				bool showChildRecords = true;

				// A key that is not a ParameterDictionary, including null, becomes an empty
				// dictionary, so no search is added and the plain search sorted by Text is used.
				var param_dict = (key as ParameterDictionary) ?? new ParameterDictionary();
				if (param_dict != null && param_dict.ContainsKey("AssessmentNarrativeTemplateID"))
				{
					var guid = param_dict["AssessmentNarrativeTemplateID"];
					// When an AssessmentNarrativeTemplateID is supplied, its string form is added
					// as a search on that column.
					if (guid != null) modifier.AddSearch("AssessmentNarrativeTemplateID", guid.ToString());
				}

				if (showChildRecords)
					results = App.Search(modifier);

				// A missing or empty result gives one placeholder item, so callers always receive
				// at least one entry.
				if (results == null || results.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display") };
				}

				// Each item shows the template's Text and carries its ID as the value.
				foreach (var result in results)
					list.Add(new PickListItem(Convert.ToString(result.Text), Convert.ToString(result.AssessmentNarrativeTemplateID)));

				return list;

			}
			public override Type OperatingOnType
			{
				get { return typeof(AssessmentNarrativeTemplate); }
				// The setter discards any value, so OperatingOnType always reports
				// AssessmentNarrativeTemplate.
				set { }
			}
			public override Type FinderType
			{
				get { return typeof(Galsanex.Platform.Application.Views.AssessmentNarrativeTemplateView); }
			}
		}
		
	}
}
