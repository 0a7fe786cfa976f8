/*
 * Configures the admin CRUD screens for the record that links a registration-to-assessment-period,
 * an evaluation matrix item and an optional evaluation matrix scale item. Each of the three
 * regions builds one filtered grid from the base Grid and GridForm. That grid lists rows for one
 * foreign key through a matching App method, and its own New, Delete and Edit members are reached
 * by their property names as strings. The members tie to each other only through these strings and
 * the Command and LayoutCommand constants, so renaming a property means updating every string that
 * names it. The edit form reuses the new-form fields and adds a header, buttons and extra data
 * fields.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The generic arguments give the entity, its Full and App types, the data-layer type and the
	/// Guid key type. The overrides near the end supply the default grid, new-form and edit-form
	/// definitions that the base members and the three regions start from.
	/// </summary>
	public class EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodView : CrudViewBaseSimple<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.Full, EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App, Data.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, Guid>
	{
		/// <summary>
		/// Primary key that gets a new Guid when a record is created. It is hidden and disabled, so
		/// users never type it. It reaches the new and edit forms through
		/// NewFormAdditionalDataFields rather than as a visible field.
		/// </summary>
		[PrimaryKey(), NewValue(NewValue.SpecialValue.NewGuid), IsRequired(), Galsanex.Common.Admin.Views.NiceName("Evaluation Matrix Item Join Registration Join Assessment Period"), Sortable(), DataField(), DoNotEncode(), Hidden(), Disabled()]
		public virtual System.Guid EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID { get; set; }

		/// <summary>
		/// Required link chosen from the Registration picklist in Auto mode. Its ForeignKey
		/// attribute names the RegistrationJoinAssessmentPeriodTitle property below as the text
		/// paired with this ID.
		/// </summary>
		[PicklistField(PicklistName = typeof(Registration.RegistrationPickList), Mode = PicklistMode.Auto), ForeignKey(typeof(Registration), "RegistrationID", "RegistrationJoinAssessmentPeriodTitle", "Registration Join Assessment Period"), IsRequired(), Galsanex.Common.Admin.Views.NiceName("Registration Join Assessment Period"), Sortable(), DataField(), DoNotEncode()]
		public virtual System.Guid RegistrationJoinAssessmentPeriodID { get; set; }

		/// <summary>
		/// Display text for the registration link. It has no IsRequired and is not in
		/// NewFormFields. It appears as a 120-wide grid column and is added to the edit form's
		/// additional data.
		/// </summary>
		[DataField(), Sortable(), Searchable(), Galsanex.Common.Admin.Views.NiceName("Registration Join Assessment Period")]
		public string RegistrationJoinAssessmentPeriodTitle { get; set; }

		/// <summary>
		/// Required link to an evaluation matrix item, picked from the EvaluationMatrixItem
		/// picklist and paired with EvaluationMatrixItemTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(EvaluationMatrixItem.EvaluationMatrixItemPickList), Mode = PicklistMode.Auto), ForeignKey(typeof(EvaluationMatrixItem), "Title", "EvaluationMatrixItemTitle", "Evaluation Matrix Item"), IsRequired(), Galsanex.Common.Admin.Views.NiceName("Evaluation Matrix Item"), Sortable(), DataField(), DoNotEncode()]
		public virtual System.Guid EvaluationMatrixItemID { get; set; }

		[DataField(), Sortable(), Searchable(), Galsanex.Common.Admin.Views.NiceName("Evaluation Matrix Item")]
		public string EvaluationMatrixItemTitle { get; set; }

		/// <summary>
		/// Nullable and without IsRequired, so a record can exist with no scale item. The
		/// ForRegistrationJoinAssessmentPeriod-style filter on this key therefore matches only rows
		/// that have one.
		/// </summary>
		[PicklistField(PicklistName = typeof(EvaluationMatrixScaleItem.EvaluationMatrixScaleItemPickList), Mode = PicklistMode.Auto), ForeignKey(typeof(EvaluationMatrixScaleItem), "Title", "EvaluationMatrixScaleItemTitle", "Evaluation Matrix Scale Item"), Galsanex.Common.Admin.Views.NiceName("Evaluation Matrix Scale Item"), Sortable(), DataField(), DoNotEncode()]
		public virtual System.Guid? EvaluationMatrixScaleItemID { get; set; }

		[DataField(), Sortable(), Searchable(), Galsanex.Common.Admin.Views.NiceName("Evaluation Matrix Scale Item")]
		public string EvaluationMatrixScaleItemTitle { get; set; }

		/// <summary>
		/// Free text shown as a text area. It is the only searchable field here that is not a
		/// title.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Description"), Sortable(), DataField(), DoNotEncode(), Searchable(), IsTextArea()]
		public virtual string Description { get; set; }

		/// <summary>
		/// Set to the current time when a new record is created and shown with date and time. It is
		/// disabled and appears only as edit-form additional data.
		/// </summary>
		[IsRequired(), Galsanex.Common.Admin.Views.NiceName("Created"), Sortable(), DataField(), DoNotEncode(), Disabled()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShowDateAndShowTime), NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }

		/// <summary>
		/// Optional user Guid. It has no NewValue, so nothing in this class fills it.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Created By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
		public virtual System.Guid? CreatedBy { get; set; }

		/// <summary>
		/// Also defaults to now on creation. It has the same display rules as Created.
		/// </summary>
		[IsRequired(), Galsanex.Common.Admin.Views.NiceName("Modified"), Sortable(), DataField(), DoNotEncode(), Disabled()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShowDateAndShowTime), NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Modified By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
		public virtual System.Guid? ModifiedBy { get; set; }

		#region "EvaluationMatrixScaleItem"

		/// <summary>
		/// Grid state that lists only the rows for one scale item, loaded through
		/// App.GetByEvaluationMatrixScaleItemID and matched on EvaluationMatrixScaleItemID. Its
		/// LayoutCommand must equal the one set in ForEvaluationMatrixScaleItemForm, or the state
		/// and layout will not pair up.
		/// </summary>
		public virtual StateConfiguration ForEvaluationMatrixScaleItem
		{
			get
			{
				var item = base.RunAdjustment(Grid);
				item.Command = "FOREVALUATIONMATRIXSCALEITEM";
				item.LayoutCommand = "FOREVALUATIONMATRIXSCALEITEMFORM";
				item.Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App), "GetByEvaluationMatrixScaleItemID");
				item.OperatingOnTypeMatchPropertyName = "EvaluationMatrixScaleItemID";
				var list = item.OperatingOnTypes ?? new List<Type>();
				// The Contains checks keep Registration and EvaluationMatrixItem from being added
				// twice when the base state already lists them.
				if (!list.Contains(typeof(Registration))) list.Add(typeof(Registration));
				if (!list.Contains(typeof(EvaluationMatrixItem))) list.Add(typeof(EvaluationMatrixItem));
				return item;
			}
		}

		/// <summary>
		/// Layout for the scale-item grid. It starts from GridForm and edits the grid items,
		/// toolbars and label in place.
		/// </summary>
		public virtual LayoutConfiguration ForEvaluationMatrixScaleItemForm
		{
			get
			{
				var item = base.RunAdjustment(GridForm);
				item.LayoutCommand = "FOREVALUATIONMATRIXSCALEITEMFORM";

				// ChangeBy touches only items that are GridConfiguration. The lambda must return
				// the grid config it changed.
				item.Items.ChangeBy(a => a is GridConfiguration, (c) => {
				var gridconfig = c as GridConfiguration;

				// Drops the title column of the key this grid is filtered on.
				gridconfig.ColumnSetup.RemoveBy("EvaluationMatrixScaleItemTitle");

				// Sends the row Delete menu entry to DeleteForEvaluationMatrixScaleItem, which
				// carries this region's own command.
				gridconfig.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
				x.PropertyName = "DeleteForEvaluationMatrixScaleItem";
				x.Title = "Remove";
				return x;
});
				gridconfig.DoubleClickPropertyName = "EditForEvaluationMatrixScaleItemForm";

				// Adds a second edit entry right after the existing Edit. The retitle below
				// matches PropertyName "Edit" exactly, so it changes only the original entry and
				// not this new one.
				gridconfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{
PropertyName = "EditForEvaluationMatrixScaleItemForm",
Title = "Edit Registration"			
});
				gridconfig.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
				x.Title = "Edit Relationship to Registration";
				return x;
});
				return gridconfig;
});
				// The toolbar New now opens NewForEvaluationMatrixScaleItem. A base-assigned
				// InitialSort is kept, and AdjustGridSort runs only when there is none.
				item.TopToolbar.ChangePropertyName("New", "NewForEvaluationMatrixScaleItem");
				if (item.InitialSort == null) AdjustGridSort(item);
				// The extra toolbar action is placed before Edit. This is found by property name,
				// so it does not depend on the Delete rename that follows.
				item.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForEvaluationMatrixScaleItemForm"));
				item.TopToolbar.ChangePropertyName("Delete", "DeleteForEvaluationMatrixScaleItem");
				item.Label = LabelConfiguration.TextOnly("Evaluation Matrix Item Join Registration Join Assessment Periods");
				// BottomToolbar can be null, so the Tree entry is removed only when a bottom
				// toolbar exists.
				if (item.BottomToolbar != null) item.BottomToolbar.RemoveBy("Tree");
				// Focus is worked out last, after every item change, so it points at a field that
				// is still present.
				item.FocusPropertyName = FirstFocusableField(item.Items);
				return item;
			}
		}

		/// <summary>
		/// Header markup for the new form. It reads Title from the __view object in the template
		/// data.
		/// </summary>
		[TemplateField]
		public string NewForEvaluationMatrixScaleItemTemplate { get { return "<div class='tw-info-header'>Add Registration to Evaluation Matrix Item <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// New state bound by its LayoutCommand to NewForEvaluationMatrixScaleItemForm. Its label
		/// is icon-only, because the text is null.
		/// </summary>
		public virtual StateConfiguration NewForEvaluationMatrixScaleItem
		{
			get
			{
				var item = base.RunAdjustment(New);
				item.Command = "NEWFOREVALUATIONMATRIXSCALEITEM";
				item.LayoutCommand = "NEWFOREVALUATIONMATRIXSCALEITEMFORM";
				item.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return item;
			}
		}

		/// <summary>
		/// New form used from the scale-item grid.
		/// </summary>
		public virtual LayoutConfiguration NewForEvaluationMatrixScaleItemForm
		{
			get
			{
				var item = base.RunAdjustment(NewForm);

				ParameterMap pMap = new ParameterMap("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodTitle", "EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodTitle");
				item.LayoutCommand = "NEWFOREVALUATIONMATRIXSCALEITEMFORM";
				// Removes the scale-item picker so this form does not ask for it. The other
				// pickers from NewFormFields stay.
				item.Items.RemoveBy("EvaluationMatrixScaleItemID");
				item.Label.Text = "Add Registration to Evaluation Matrix Item";
				// The template header goes in at index 0, so it sits above every field.
				item.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEvaluationMatrixScaleItemTemplate"));
				// Any item for the record key is wrapped in an anchored fieldset that holds the
				// same field at 95 percent width. If no item has that property name, nothing is
				// replaced.
				item.Items.ReplaceBy((x) => x.PropertyName == "EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID",
				new FieldSetConfiguration{
				Label = LabelConfiguration.TextOnly("Find an existing Evaluation Matrix Item Join Registration Join Assessment Period or create a new one..."),
				Layout = FieldSetLayout.Anchor,
				Items = new List<LayoutFieldConfiguration>{
		FieldConfiguration.Auto("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID").WithSize(SizeConfiguration.Anchor95)
	}
					});
				// The SaveNewAndContinue button becomes SaveNewAndNew, and Enter is bound to it so
				// several links can be added in a row.
				item.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				item.TopToolbar.SetEnter("SaveNewAndNew");

				item.FocusPropertyName = FirstFocusableField(item.Items);
				return item;
			}
		}

		/// <summary>
		/// Starts from this class's Delete override, so it gets the "Removing..." mask before
		/// RunAdjustment. It then sets the command the grid context menu and toolbar reach by name.
		/// </summary>
		public virtual ActionConfiguration DeleteForEvaluationMatrixScaleItem
		{
			get { var item = base.RunAdjustment(Delete);
				item.Command = "DELETEFOREVALUATIONMATRIXSCALEITEM";
				item.Label.Text = "Remove";
				return item;
			}
		}

		/// <summary>
		/// Opens EvaluationMatrixItemView in EDIT mode in a separate window. It needs a selected
		/// row. The grid double-click and the inserted menu and toolbar entries all refer to this
		/// property by name.
		/// </summary>
		public virtual ViewLinkConfiguration EditForEvaluationMatrixScaleItemForm
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(EvaluationMatrixItemView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Evaluation Matrix Item", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens EvaluationMatrixScaleItemView in NEW mode in a window. "*" is the only entry in
		/// IgnoreParameters.
		/// </summary>
		public virtual ViewLinkConfiguration NewEvaluationMatrixItemForEvaluationMatrixScaleItem
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(EvaluationMatrixScaleItemView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Evaluation Matrix Item", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*"}
				};
			}
		}
		#endregion

		#region "RegistrationJoinAssessmentPeriod"

		/// <summary>
		/// Same pattern as the scale-item region, keyed on RegistrationJoinAssessmentPeriodID. Rows
		/// are loaded through App.GetByRegistrationJoinAssessmentPeriodID.
		/// </summary>
		public virtual StateConfiguration ForRegistrationJoinAssessmentPeriod
		{
			get
			{
				var item = base.RunAdjustment(Grid);
				item.Command = "FORREGISTRATIONJOINASSESSMENTPERIOD";
				item.LayoutCommand = "FORREGISTRATIONJOINASSESSMENTPERIODFORM";
				item.Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App), "GetByRegistrationJoinAssessmentPeriodID");
				item.OperatingOnTypeMatchPropertyName = "RegistrationJoinAssessmentPeriodID";
				// The two Contains checks add each related type at most once.
				var list = item.OperatingOnTypes ?? new List<Type>();
				if (!list.Contains(typeof(Registration))) list.Add(typeof(Registration));
				if (!list.Contains(typeof(EvaluationMatrixItem))) list.Add(typeof(EvaluationMatrixItem));
				return item;
			}
		}

		/// <summary>
		/// Grid layout for the registration filter. Its LayoutCommand matches
		/// ForRegistrationJoinAssessmentPeriod.
		/// </summary>
		public virtual LayoutConfiguration ForRegistrationJoinAssessmentPeriodForm
		{
			get
			{
				var item = base.RunAdjustment(GridForm);
				item.LayoutCommand = "FORREGISTRATIONJOINASSESSMENTPERIODFORM";

				item.Items.ChangeBy(a => a is GridConfiguration, (c) => {
				var gridconfig = c as GridConfiguration;

				// Hides the registration title, which is the column of the filter key.
				gridconfig.ColumnSetup.RemoveBy("RegistrationJoinAssessmentPeriodTitle");

				gridconfig.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
				x.PropertyName = "DeleteForRegistrationJoinAssessmentPeriod";
				x.Title = "Remove";
				return x;
});
				gridconfig.DoubleClickPropertyName = "EditForRegistrationJoinAssessmentPeriodForm";

				// The inserted entry is not named "Edit", so the retitle below leaves it alone.
				gridconfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{
PropertyName = "EditForRegistrationJoinAssessmentPeriodForm",
Title = "Edit Registration"			
});
				gridconfig.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
				x.Title = "Edit Relationship to Registration";
				return x;
});
				return gridconfig;
});
				item.TopToolbar.ChangePropertyName("New", "NewForRegistrationJoinAssessmentPeriod");
				// AdjustGridSort runs only when the base layout has no InitialSort.
				if (item.InitialSort == null) AdjustGridSort(item);
				item.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForRegistrationJoinAssessmentPeriodForm"));
				item.TopToolbar.ChangePropertyName("Delete", "DeleteForRegistrationJoinAssessmentPeriod");
				item.Label = LabelConfiguration.TextOnly("Evaluation Matrix Item Join Registration Join Assessment Periods");
				// Null-guarded removal of the Tree button.
				if (item.BottomToolbar != null) item.BottomToolbar.RemoveBy("Tree");
				item.FocusPropertyName = FirstFocusableField(item.Items);
				return item;
			}
		}

		/// <summary>
		/// Header markup that reads RegistrationID from the __view object.
		/// </summary>
		[TemplateField]
		public string NewForRegistrationJoinAssessmentPeriodTemplate { get { return "<div class='tw-info-header'>Add Registration to Evaluation Matrix Item <b>{{#with __view}}{{RegistrationID}}{{/with}}</b></div>"; } }

		/// <summary>
		/// Icon-only New state whose LayoutCommand pairs it with
		/// NewForRegistrationJoinAssessmentPeriodForm.
		/// </summary>
		public virtual StateConfiguration NewForRegistrationJoinAssessmentPeriod
		{
			get
			{
				var item = base.RunAdjustment(New);
				item.Command = "NEWFORREGISTRATIONJOINASSESSMENTPERIOD";
				item.LayoutCommand = "NEWFORREGISTRATIONJOINASSESSMENTPERIODFORM";
				item.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return item;
			}
		}

		/// <summary>
		/// New form for the registration grid.
		/// </summary>
		public virtual LayoutConfiguration NewForRegistrationJoinAssessmentPeriodForm
		{
			get
			{
				var item = base.RunAdjustment(NewForm);

				ParameterMap pMap = new ParameterMap("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodTitle", "EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodTitle");
				item.LayoutCommand = "NEWFORREGISTRATIONJOINASSESSMENTPERIODFORM";
				// Removes the registration picker. The evaluation matrix item and scale item
				// pickers stay.
				item.Items.RemoveBy("RegistrationJoinAssessmentPeriodID");
				item.Label.Text = "Add Registration to Evaluation Matrix Item";
				// Puts the header first, then wraps the key field in an anchored 95 percent
				// fieldset if that field is present.
				item.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForRegistrationJoinAssessmentPeriodTemplate"));
				item.Items.ReplaceBy((x) => x.PropertyName == "EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID",
				new FieldSetConfiguration{
				Label = LabelConfiguration.TextOnly("Find an existing Evaluation Matrix Item Join Registration Join Assessment Period or create a new one..."),
				Layout = FieldSetLayout.Anchor,
				Items = new List<LayoutFieldConfiguration>{
		FieldConfiguration.Auto("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID").WithSize(SizeConfiguration.Anchor95)
	}
					});
				// Same Enter and SaveNewAndNew binding as in the other regions.
				item.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				item.TopToolbar.SetEnter("SaveNewAndNew");

				item.FocusPropertyName = FirstFocusableField(item.Items);
				return item;
			}
		}

		/// <summary>
		/// Delete action for this grid, with its own command. It gets the mask from the Delete
		/// override below.
		/// </summary>
		public virtual ActionConfiguration DeleteForRegistrationJoinAssessmentPeriod
		{
			get { var item = base.RunAdjustment(Delete);
				item.Command = "DELETEFORREGISTRATIONJOINASSESSMENTPERIOD";
				item.Label.Text = "Remove";
				return item;
			}
		}

		/// <summary>
		/// Edit link to EvaluationMatrixItemView in a window. It requires a selection and is named
		/// by the double-click and menu entries above.
		/// </summary>
		public virtual ViewLinkConfiguration EditForRegistrationJoinAssessmentPeriodForm
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(EvaluationMatrixItemView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Evaluation Matrix Item", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens RegistrationJoinAssessmentPeriodView in NEW mode, with "*" as its ignored
		/// parameter.
		/// </summary>
		public virtual ViewLinkConfiguration NewEvaluationMatrixItemForRegistrationJoinAssessmentPeriod
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(RegistrationJoinAssessmentPeriodView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Evaluation Matrix Item", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*"}
				};
			}
		}
		#endregion

		#region "EvaluationMatrixItem"

		/// <summary>
		/// Grid state for one evaluation matrix item, loaded by App.GetByEvaluationMatrixItemID and
		/// matched on EvaluationMatrixItemID.
		/// </summary>
		public virtual StateConfiguration ForEvaluationMatrixItem
		{
			get
			{
				var item = base.RunAdjustment(Grid);
				item.Command = "FOREVALUATIONMATRIXITEM";
				item.LayoutCommand = "FOREVALUATIONMATRIXITEMFORM";
				item.Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App), "GetByEvaluationMatrixItemID");
				item.OperatingOnTypeMatchPropertyName = "EvaluationMatrixItemID";
				// Adds Registration and EvaluationMatrixItem only when they are absent.
				var list = item.OperatingOnTypes ?? new List<Type>();
				if (!list.Contains(typeof(Registration))) list.Add(typeof(Registration));
				if (!list.Contains(typeof(EvaluationMatrixItem))) list.Add(typeof(EvaluationMatrixItem));
				return item;
			}
		}

		/// <summary>
		/// Grid layout for the item filter. Unlike the other two regions, its label reads "Using
		/// this Evaluation Matrix Item".
		/// </summary>
		public virtual LayoutConfiguration ForEvaluationMatrixItemForm
		{
			get
			{
				var item = base.RunAdjustment(GridForm);
				item.LayoutCommand = "FOREVALUATIONMATRIXITEMFORM";

				item.Items.ChangeBy(a => a is GridConfiguration, (c) => {
				var gridconfig = c as GridConfiguration;

				// Hides the item title, which is the filter key's column.
				gridconfig.ColumnSetup.RemoveBy("EvaluationMatrixItemTitle");

				gridconfig.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
				x.PropertyName = "DeleteForEvaluationMatrixItem";
				x.Title = "Remove";
				return x;
});
				gridconfig.DoubleClickPropertyName = "EditForEvaluationMatrixItemForm";

				// The new entry is placed after Edit. The Edit retitle matches only the original
				// name.
				gridconfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{
PropertyName = "EditForEvaluationMatrixItemForm",
Title = "Edit Registration"			
});
				gridconfig.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
				x.Title = "Edit Relationship to Registration";
				return x;
});
				return gridconfig;
});
				item.TopToolbar.ChangePropertyName("New", "NewForEvaluationMatrixItem");
				// The sort is adjusted only when the base layout supplied none.
				if (item.InitialSort == null) AdjustGridSort(item);
				item.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForEvaluationMatrixItemForm"));
				item.TopToolbar.ChangePropertyName("Delete", "DeleteForEvaluationMatrixItem");
				item.Label = LabelConfiguration.TextOnly("Using this Evaluation Matrix Item");
				// The bottom toolbar is checked for null before Tree is removed.
				if (item.BottomToolbar != null) item.BottomToolbar.RemoveBy("Tree");
				item.FocusPropertyName = FirstFocusableField(item.Items);
				return item;
			}
		}

		/// <summary>
		/// Header markup that reads Title from __view.
		/// </summary>
		[TemplateField]
		public string NewForEvaluationMatrixItemTemplate { get { return "<div class='tw-info-header'>Add Registration to Evaluation Matrix Item <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// Icon-only New state paired with NewForEvaluationMatrixItemForm by LayoutCommand.
		/// </summary>
		public virtual StateConfiguration NewForEvaluationMatrixItem
		{
			get
			{
				var item = base.RunAdjustment(New);
				item.Command = "NEWFOREVALUATIONMATRIXITEM";
				item.LayoutCommand = "NEWFOREVALUATIONMATRIXITEMFORM";
				item.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return item;
			}
		}

		/// <summary>
		/// New form used from the item grid.
		/// </summary>
		public virtual LayoutConfiguration NewForEvaluationMatrixItemForm
		{
			get
			{
				var item = base.RunAdjustment(NewForm);

				ParameterMap pMap = new ParameterMap("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodTitle", "EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodTitle");
				item.LayoutCommand = "NEWFOREVALUATIONMATRIXITEMFORM";
				// Removes the item picker. The registration and scale item pickers stay.
				item.Items.RemoveBy("EvaluationMatrixItemID");
				item.Label.Text = "Add Registration to Evaluation Matrix Item";
				// Header at index 0, then the key field is wrapped in a fieldset if present.
				item.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEvaluationMatrixItemTemplate"));
				item.Items.ReplaceBy((x) => x.PropertyName == "EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID",
				new FieldSetConfiguration{
				Label = LabelConfiguration.TextOnly("Find an existing Evaluation Matrix Item Join Registration Join Assessment Period or create a new one..."),
				Layout = FieldSetLayout.Anchor,
				Items = new List<LayoutFieldConfiguration>{
		FieldConfiguration.Auto("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID").WithSize(SizeConfiguration.Anchor95)
	}
					});
				// Enter saves and starts another new record.
				item.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				item.TopToolbar.SetEnter("SaveNewAndNew");

				item.FocusPropertyName = FirstFocusableField(item.Items);
				return item;
			}
		}

		/// <summary>
		/// Item-grid delete, with its own command and the "Removing..." mask from the Delete
		/// override.
		/// </summary>
		public virtual ActionConfiguration DeleteForEvaluationMatrixItem
		{
			get { var item = base.RunAdjustment(Delete);
				item.Command = "DELETEFOREVALUATIONMATRIXITEM";
				item.Label.Text = "Remove";
				return item;
			}
		}

		/// <summary>
		/// In this region the edit link opens RegistrationView rather than the item view. It needs
		/// a selected row.
		/// </summary>
		public virtual ViewLinkConfiguration EditForEvaluationMatrixItemForm
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(RegistrationView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Registration", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens EvaluationMatrixItemView in NEW mode, with "*" as its ignored parameter.
		/// </summary>
		public virtual ViewLinkConfiguration NewRegistrationForEvaluationMatrixItem
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(EvaluationMatrixItemView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Registration", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*"}
				};
			}
		}
		#endregion


		/// <summary>
		/// Default grid columns. Each link is listed as a 120-wide title followed by its ID at
		/// width 0. The FastColumnList is cast to the List type the base expects.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList scr = new FastColumnList();
				scr.Add("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID", 0);
				scr.Add("RegistrationJoinAssessmentPeriodTitle", 120);
				scr.Add("RegistrationJoinAssessmentPeriodID", 0);
				scr.Add("EvaluationMatrixItemTitle", 120);
				scr.Add("EvaluationMatrixItemID", 0);
				scr.Add("EvaluationMatrixScaleItemTitle", 120);
				scr.Add("EvaluationMatrixScaleItemID", 0);
				scr.Add("Description", 120);
				return (List<GridColumnConfiguration>)scr;
			}
		}

		/// <summary>
		/// The same text is reused as the label of the scale-item and registration filtered grids.
		/// </summary>
		public override string GridLabelText { get { return "Evaluation Matrix Item Join Registration Join Assessment Periods"; } }

		/// <summary>
		/// Default sort is ascending by the registration title. The filtered layouts call
		/// AdjustGridSort only when InitialSort is null.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get { return new SortBy() { PropertyName = "RegistrationJoinAssessmentPeriodTitle", Direction = SortDirection.Ascending }; }
		}

		/// <summary>
		/// Title of the edit form built by EditFormFields below.
		/// </summary>
		public override string EditFormTitle { get { return "Edit Evaluation Matrix Item  Registration  Assessment Period"; } }

		/// <summary>
		/// Edit-form header that shows RegistrationTitle and EvaluationMatrixItemTitle from the
		/// record data.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit
		{
			get {
				return "<div style='padding: 10px;'>"
		 + "Registration :&nbsp;&nbsp;<b>{{RegistrationTitle}}</b><br/><br/>"
		 + "Evaluation Matrix Item:&nbsp;&nbsp;<b>{{EvaluationMatrixItemTitle}}</b>"
		 + "</div>";
			}
		}

		/// <summary>
		/// Starts from OverrideNewFormItems when it is non-null, otherwise from
		/// AdjustNewFormItems(NewFormFields). Both inserts use index 0, so the header ends up first
		/// and the 70-high row of buttons second. Each button requires a selection and auto-selects
		/// the first row. After removing two fields by name, it appends a modifiable fieldset for
		/// the record key.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var scr = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				scr.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
new List<LayoutFieldConfiguration>{                    FieldConfiguration.Button("EditForRegistrationForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
FieldConfiguration.Button("EditForEvaluationMatrixItemForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
}
));
				scr.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
				scr.RemoveBy("RegistrationID");
				scr.RemoveBy("EvaluationMatrixItemID");
				scr.Add(GetModifiableFieldset("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID"));
				return scr;
			}
		}

		/// <summary>
		/// Copies the new-form data fields into a list and adds the audit fields and the three
		/// titles only when absent. With this class's one-entry array, the result has eight names:
		/// the key, Created, CreatedBy, Modified, ModifiedBy and three titles.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var scr = NewFormAdditionalDataFields;
				var list= scr.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("RegistrationJoinAssessmentPeriodTitle")) list.Add("RegistrationJoinAssessmentPeriodTitle");
				if (!list.Contains("EvaluationMatrixItemTitle")) list.Add("EvaluationMatrixItemTitle");
				if (!list.Contains("EvaluationMatrixScaleItemTitle")) list.Add("EvaluationMatrixScaleItemTitle");
				scr = list.ToArray();
				return scr;
			}
		}

		/// <summary>
		/// Adds no members, so it gives the same configuration under another type name.
		/// </summary>
		public class NiceView : EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodView
		{
		}

		/// <summary>
		/// Title of the new form.
		/// </summary>
		public override string NewFormTitle { get { return "Add Evaluation Matrix Item  Registration  Assessment Period"; } }

		/// <summary>
		/// Builds a fresh list on every get, so the changes EditFormFields and the region forms
		/// make do not carry into the next caller. The order is registration link, evaluation
		/// matrix item, scale item, then description.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{FieldConfiguration.Auto("RegistrationJoinAssessmentPeriodID"),
FieldConfiguration.Auto("EvaluationMatrixItemID"),
FieldConfiguration.Auto("EvaluationMatrixScaleItemID"),
FieldConfiguration.Auto("Description")
				};
			}
		}

		/// <summary>
		/// Names the record key as additional data for the new form, so it is sent along even
		/// though no visible field shows it.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[]{
				"EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID"
				};
			}
		}

		/// <summary>
		/// Label with text "Remove" and the remove icon, which overrides the base delete label.
		/// </summary>
		public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }

		/// <summary>
		/// Takes the base Delete and sets a "Removing..." mask. Each region's delete action is
		/// built from this property, so all of them show the mask.
		/// </summary>
		public override ActionConfiguration Delete
		{
			get {
				var item = base.Delete;
				item.Mask = "Removing...";
				return item;
			}
		}
	}
}
