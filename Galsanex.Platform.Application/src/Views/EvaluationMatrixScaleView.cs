/*
 * Configures an admin CRUD view for evaluation matrix scale records. Attributes on the properties
 * set each field's label, defaults, validation and display, and the overrides build the grid, the
 * toolbar and both forms from those fields. The edit form reuses the new-form layout and adds a
 * tab holding subviews for scale items and evaluation matrices plus a modifiable tab keyed on the
 * scale ID. The edit form's extra data fields are the new form's extra fields plus the four audit
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
	public class EvaluationMatrixScaleView : CrudViewBaseSimple<EvaluationMatrixScale, EvaluationMatrixScale.Full, EvaluationMatrixScale.App, tw_EvaluationMatrixScale, Guid>
	{

		/// <summary>
		/// Returns the supplied fields after RemoveTab takes out the tab for
		/// EvaluationMatrixItemView.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
		{
			return Fields.RemoveTab(typeof(EvaluationMatrixItemView));
		}

		/// <summary>
		/// Title and Order share one row, Description sits alone, and the three flags share a
		/// second row. The getter always returns a new list, so in EditFormFields the `??` fallback
		/// to NewFormFields never runs.
		/// </summary>
		public override List<LayoutFieldConfiguration> OverrideNewFormItems
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,

						FieldConfiguration.Auto("Title"),
						FieldConfiguration.Auto("Order")

						).WithAutoFlex(),

						FieldConfiguration.Auto("Description"),

						ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,

						FieldConfiguration.Auto("Active"),
						FieldConfiguration.Auto("HideKeyOnReport"),
						FieldConfiguration.Auto("HideTitleOnReport"))


				};
			}
		}

		/// <summary>
		/// The key is filled with a new Guid for new records and is hidden and disabled. It stays
		/// in the grid data through a zero-width column.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Evaluation Matrix Scale", "This is the scale (e.g., Exemplary, Satisfactory, Unsatisfactory) that can be applied to evaluation matrix items such as reading skill, writing skill, etc.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid EvaluationMatrixScaleID { get; set; }

		/// <summary>
		/// Title is required and holds at most 500 characters. It starts as an empty string, so a
		/// new record does not start with a null title.
		/// </summary>
		[IsRequired]
		[NiceName("Matrix Scale Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(500)]
		[NewValue("")]
		public virtual String Title { get; set; }

		[NiceName("Matrix Scale Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		public virtual String Description { get; set; }

		/// <summary>
		/// Order is the column the grid sorts by first, in ascending order.
		/// </summary>
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual Int32 Order { get; set; }

		/// <summary>
		/// Active defaults to true and is shown as an HTML span, which is why DoNotEncode matters
		/// here. The Active picklist in the top toolbar filters on this column.
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual Boolean Active { get; set; }

		/// <summary>
		/// Created and Modified both default to the current time and are disabled on the form.
		/// EditFormAdditionalDataFields adds them so the edit form carries their values.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Both report-visibility flags are required and default to true, so a new scale hides both
		/// its key and its title unless the user clears them.
		/// </summary>
		[IsRequired]
		[NiceName("Hide Key On Report")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual Boolean HideKeyOnReport { get; set; } 

		[IsRequired]
		[NiceName("Hide Title On Report")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual Boolean HideTitleOnReport { get; set; } 

		#region Grid
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new FastColumnList
					{

						{ "Title", 240 },
						{ "EvaluationMatrixScaleID", 0 },
						{"Description", 120 },
						{"Order", 120 },
						{"Active", 54 },
						{"HideKeyOnReport", 135 },
						{"HideTitleOnReport", 153 },
					};
			}
		}

		public override string GridLabelText
		{
			get { return "Evaluation Matrix Scales"; }
		}

		public override SortBy GridInitialSort
		{
			get
			{
				return
					new SortBy()
					{
						PropertyName = "Order",
						Direction = SortDirection.Ascending
					};
			}
		}

		/// <summary>
		/// Places the Active-status picklist right after the toolbar item whose type is Reloader.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var items = base.GridTopToolbar();

			items.InsertAfter(i => i.Type == ToolbarItemType.Reloader, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120));

			return items;
		}

		#endregion

		#region EditForm

		public override string EditFormTitle
		{
			get { return "Edit Evaluation Matrix Scale: {{Title}}"; }
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// OverrideNewFormItems is never null, so the edit form starts from the grouped
				// layout, and AdjustNewFormItems is not called here.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				return fields.Concat(new[]
				{
					new TabConfiguration {Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Evaluation Matrix Scale Items", typeof(EvaluationMatrixScaleItemView), "FOREVALUATIONMATRIXSCALE"),
						SubviewConfiguration.SimpleAsFit("Evaluation Matrices", typeof(EvaluationMatrixView), "FOREVALUATIONMATRIXSCALE"),


						GetModifiableTab("EvaluationMatrixScaleID")
						}
					}
				}).ToList();
			}
		}


		#endregion

		#region EditForm data

		/// <summary>
		/// Copies the new form's extra fields and appends each audit field only if it is not
		/// already listed, keeping the order. With the current new-form list the result is
		/// EvaluationMatrixScaleID, Created, CreatedBy, Modified, ModifiedBy.
		/// </summary>
		public override String[] EditFormAdditionalDataFields
		{
			get
			{
				var items = NewFormAdditionalDataFields;
				var list = items.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				items = list.ToArray();
				return items;
			}
		}
		#endregion

		#region NewForm
		public override string NewFormTitle
		{
			get { return "Add Evaluation Matrix Scale"; }
		}

		/// <summary>
		/// A flat list of the six editable fields. EditFormFields does not read it, because the
		/// override above is used instead.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new LayoutFieldConfiguration[]
				{

					FieldConfiguration.Auto("Title"),

					FieldConfiguration.Auto("Description"),

					FieldConfiguration.Auto("Order"),

					FieldConfiguration.Auto("Active"),

					FieldConfiguration.Auto("HideKeyOnReport"),

					FieldConfiguration.Auto("HideTitleOnReport"),
				}.ToList();
			}
		}


		#endregion


		#region NewForm data
		/// <summary>
		/// The key is not laid out on the form, so it is listed here as extra data for the new
		/// form, and the edit form's list is built from this one.
		/// </summary>
		public override String[] NewFormAdditionalDataFields
		{
			get
			{
				return new[]
				{
					"EvaluationMatrixScaleID",
				};
			}
		}

		#endregion

	}

}
