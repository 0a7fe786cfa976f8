/*
 * Defines the admin CRUD view for gradebook scale templates. Attributes on each property set its
 * validation, label, default value and display, and the overridden members configure the grid, its
 * toolbar filter, the new form and the edit form. The edit form is built from the new form's
 * fields plus a tab of related subviews. Its extra data fields extend the new form's with the
 * audit columns, so changes to the new-form members carry into editing.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;
#endregion

namespace Galsanex.Platform.Application.Views
{
	public class GradebookScaleTemplateView : CrudViewBaseSimple<GradebookScaleTemplate, GradebookScaleTemplate.Full, GradebookScaleTemplate.App, tw_GradebookScaleTemplate, Guid>
	{
		public GradebookScaleTemplateView() { }

		#region model properties
		/// <summary>
		/// The key defaults to Guid's default value on new records and is hidden and disabled, so
		/// users never type it.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.DefaultForType), IsRequired, NiceName("Gradebook Scale Template"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public virtual Guid GradebookScaleTemplateID { get; set; }

		[IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
		public virtual string Title { get; set; }

		[IsRequired, NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
		public virtual bool Active { get; set; }

		[IsRequired, NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
		public virtual bool Default { get; set; }

		/// <summary>
		/// Created and Modified default to the current time and are disabled. They are not in
		/// NewFormFields and reach the edit form only through EditFormAdditionalDataFields.
		/// </summary>
		[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Created { get; set; }

		[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy { get; set; }


		#endregion

		#region grid configuration

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// The second argument is the width given to each column, and the key column is
				// listed with width 0.
				FastColumnList list = new FastColumnList();
				list.Add(nameof(Title), 240);
				list.Add(nameof(GradebookScaleTemplateID), 0);
				list.Add(nameof(Active), 54);
				list.Add(nameof(Default), 63);
				return list;
			}
		}
		public override string GridLabelText
		{
			get { return "Gradebook Scale Templates"; }
		}
		public override SortBy GridInitialSort
		{
			get { return new SortBy { PropertyName = nameof(Title), Direction = SortDirection.Ascending }; }
		}
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var toolbar = base.GridTopToolbar();
			// Places a picklist filter on the bool Active column directly after the Add button,
			// keeping the rest of the base toolbar order.
			toolbar.InsertAfter(t => t.Type == ToolbarItemType.AddButton, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120));
			return toolbar;
		}
		#endregion

		#region edit form
		public override string EditFormTitle
		{
			get
			{
				return "Edit Gradebook Scale Template: {{Title}}";
			}
		}
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// A non-null OverrideNewFormItems is used as is; otherwise the new-form fields go
				// through AdjustNewFormItems. Either way the related-data tab is appended to that
				// list.
				var list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// Both subviews are filtered with "FORGRADEBOOKSCALETEMPLATE", and the modifiable
				// tab is keyed on this record's ID.
				list.Add(new TabConfiguration
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),    // edit this value to change the height of this tab in the edit form.
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Gradebook Scale Item Templates", typeof(GradebookScaleItemTemplateView), "FORGRADEBOOKSCALETEMPLATE"),
						SubviewConfiguration.SimpleAsFit("Gradebooks", typeof(GradebookView), "FORGRADEBOOKSCALETEMPLATE"),
						GetModifiableTab(nameof(GradebookScaleTemplateID))
					}
				});
			
				return list;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new form's extra fields and appends each audit field only if it
				// is absent, so none is added twice. Here the result is the ID, then Created,
				// CreatedBy, Modified and ModifiedBy.
				var list = NewFormAdditionalDataFields.ToList();
				if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
				if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
				if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
				if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
				return list.ToArray();
			}
		}
		#endregion

		#region new form
		public override string NewFormTitle
		{
			get
			{
				return "Add Gradebook Scale Template";
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Only Title, Active and Default are entered by the user; the key travels through
				// NewFormAdditionalDataFields instead.
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto(nameof(Title)),
					FieldConfiguration.Auto(nameof(Active)),
					FieldConfiguration.Auto(nameof(Default))
				};
			}
		}
		public override string[] NewFormAdditionalDataFields
		{
			get { return new[] { nameof(GradebookScaleTemplateID) }; }
		}
		#endregion
	}
}
