/*
 * Configures how multi-part form page items are listed, created and edited by declaring their data
 * fields through attributes and by adjusting the grid, new and edit layouts the CRUD view base
 * produces. The generic edit and new forms gain a MPFDynamicView subview bound to MetaFields, set
 * to respond when a change to MPFBaseID ends, and both save paths invoke UpdateWithFields on the
 * App type. A second family of members, whose names end in ForMultiPartFormPage, builds a
 * page-scoped set of states and layouts. These load items through GetByMultiPartFormPageID and
 * rewire the grid's new, edit and delete entries to the page-scoped variants. Each such state
 * points at its form by sharing the same LayoutCommand string, so the two strings must stay in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using System.Web.Routing;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// View over MultiPartFormPageItem with its Full and App types, keyed by Guid.
	/// </summary>
	public class MultiPartFormPageItemView : CrudViewBaseSimple<MultiPartFormPageItem, MultiPartFormPageItem.Full, MultiPartFormPageItem.App, tw_MultiPartFormPageItem, System.Guid>
	{
		/// <summary>
		/// Not a column on the item itself; ChangeForMultiPartFormPageForm requests it as a data
		/// field and shows it in place of the raw MPFBaseID column.
		/// </summary>
		[DataField]
		[NiceName("Type of Part")]
		public string MPFBaseTitle
		{
			get;
			set;
		}

		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			// Inserted right after the MPFBaseID picker so the dynamic fields sit beneath the
			// choice that drives them; the DataChangeEnded awareness on MPFBaseID ties the subview
			// to that picker's changes.
			layout.Items.InsertAfter("MPFBaseID", SubviewConfiguration.Simple("Fields", typeof(MPFDynamicView), "DESIGNTIME").WithPropertyName("MetaFields").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "MPFBaseID", Type = DataAwareChangeTypeEnum.DataChangeEnded }));

			layout.Label = LabelConfiguration.TextOnly("Edit Page Item: {{Title}}");

			return layout;
		}

		public override MethodConfiguration SaveMethodConfiguration
		{
			get
			{
				// Same target as SaveNewMethodConfiguration, so updates and inserts both go
				// through UpdateWithFields, which also receives the MetaFields subview data.
				return MethodConfiguration.MethodInvoke(typeof(MultiPartFormPageItem.App), "UpdateWithFields");
			}
		}

		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			// Unlike the edit form, the subview is appended at the end of the new form rather than
			// placed after MPFBaseID.
			layout.Items.Add(SubviewConfiguration.Simple("Fields", typeof(MPFDynamicView), "DESIGNTIME").WithPropertyName("MetaFields").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "MPFBaseID", Type = DataAwareChangeTypeEnum.DataChangeEnded }));

 
			layout.Label = LabelConfiguration.TextOnly("Add Page Item (Widget)");
			return layout;
		}

		public LayoutConfiguration ChangeNewForMultiPartFormPageForm(LayoutConfiguration layout)
		{
			layout.Label = LabelConfiguration.TextOnly("Add Page Item to MPF Page");
			return layout;
		}

		public override MethodConfiguration SaveNewMethodConfiguration
		{
			get
			{
				return MethodConfiguration.MethodInvoke(typeof(MultiPartFormPageItem.App), "UpdateWithFields");
			}
		}

		/// <summary>
		/// If the layout has no grid, GetFirstGrid's result is used unchecked on the next line.
		/// </summary>
		public LayoutConfiguration ChangeForMultiPartFormPageForm(LayoutConfiguration form)
		{
			form.DataFields.Add("MPFBaseTitle");
			var grid = form.Items.GetFirstGrid();
			// Swaps the MPFBaseID column for a 200-wide MPFBaseTitle column; the data field added
			// above is what supplies that column's value.
			grid.ColumnSetup.ReplaceBy(
				x => x.PropertyName == "MPFBaseID",
				GridColumnConfiguration.Simple("MPFBaseTitle", 200)
			);

			return form;
		}

		public string ChangeNewForMultiPartFormPageTemplate(string tpl)
		{

			// The incoming template is ignored and replaced outright; the mustache-style block
			// reads Title from the __view context.
			return @"<div class='tw-info-header tw-changed-info-header'>Add Page Item to MPF Page <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

		}

		/// <summary>
		/// A new Guid is generated on create, and the key stays hidden and disabled, so users never
		/// type it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Multi-Page Form Page Item (Widget)")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid MultiPartFormPageItemID
		{
			get;
			set;
		}

		/// <summary>
		/// Picked from the page picklist; the foreign key displays the page's Title through
		/// MultiPartFormPageTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(MultiPartFormPage.MultiPartFormPagePickList), Mode = PicklistMode.ComboBox)]
		[ForeignKey(typeof(MultiPartFormPage), "Title", "MultiPartFormPageTitle", "Multi-Page Form Page")]
		[IsRequired]
		[NiceName("Multi-Page Form Page")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid MultiPartFormPageID
		{
			get;
			set;
		}

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Multi-Page Form Page")]
		public string MultiPartFormPageTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Chooses the part type; its change drives the MPFDynamicView subview and
		/// ChangeForMultiPartFormPageForm shows MPFBaseTitle for it in the grid.
		/// </summary>
		[IsRequired]
		[NiceName("Page Item (Widget)", "This is where you select the item (i.e., widget) you want to add to the current MPF page. Here are some examples:<ul><li>Selecting <strong>Custom Form</strong> adds a custom form to the current MPF page. The custom form will contain fields that users can fill out while they are completing the current MPF page.</li><li>Selecting <strong>Upload Document</strong> adds a field to the MPF page where users can upload a document such as a PDF, Word document, or even a picture.</li><li>Selecting <strong></strong>.</li><li>Selecting <strong>Fee</strong> adds a specified fee (along with optional text explaining the reason for the fee) to the MPF that users must pay in order to complete the MPF.</li><li>Selecting <strong>Agree To</strong> adds a field to the current MPF page that asks users to <em>agree</em> or <em>not agree</em> to a specified condition.</li></ul>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(MPFBasePickList), Mode = PicklistMode.ComboBox)]
		public virtual System.Guid MPFBaseID
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual string Title
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Is Required")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool IsRequired
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual int Order
		{
			get;
			set;
		}

		/// <summary>
		/// Created and Modified default to the current time on new records and are disabled, so
		/// users cannot edit them.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created
		{
			get;
			set;
		}

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified
		{
			get;
			set;
		}

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy
		{
			get;
			set;
		}

		public virtual StateConfiguration ForMultiPartFormPage
		{
			get
			{
				// Starts from the adjusted standard Grid state and retargets it: data comes from
				// GetByMultiPartFormPageID, and OperatingOnTypeMatchPropertyName ties the list to
				// the owning page's MultiPartFormPageID.
				var state = base.RunAdjustment(Grid);
				state.Command = "FORMULTIPARTFORMPAGE";
				state.LayoutCommand = "FORMULTIPARTFORMPAGEFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormPageItem.App), "GetByMultiPartFormPageID");
				state.OperatingOnTypeMatchPropertyName = "MultiPartFormPageID";
				return state;
			}
		}

		public virtual LayoutConfiguration ForMultiPartFormPageForm
		{
			get
			{
				var form = base.RunAdjustment(GridForm);
				form.LayoutCommand = "FORMULTIPARTFORMPAGEFORM";
				form.Items.ChangeBy(item => item is GridConfiguration, item =>
				{
					var grid = item as GridConfiguration;
					// Every row here belongs to the same page, so the page title column is
					// dropped.
					grid.ColumnSetup.RemoveBy("MultiPartFormPageTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = "DeleteForMultiPartFormPage";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditForMultiPartFormPage";
					// The new entry is inserted before the original Edit is retitled; the retitle
					// matches on PropertyName "Edit", so it leaves EditForMultiPartFormPage alone.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForMultiPartFormPage", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
					{
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", "NewForMultiPartFormPage");
				// A sort already set on the form is kept; the default is applied only when none
				// exists.
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartFormPage");
				form.Label = LabelConfiguration.TextOnly("Multi Part Form Page Items");
				// Some layouts have no bottom toolbar, hence the null check.
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		[TemplateField]
		public string NewForMultiPartFormPageTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Multi Part Form Page Item to Multi Part Form Page <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForMultiPartFormPage
		{
			get
			{
				// Reuses the New state with new commands; the null text leaves only the add icon
				// as the label.
				var state = base.RunAdjustment(New);
				state.Command = "NEWFORMULTIPARTFORMPAGE";
				state.LayoutCommand = "NEWFORMULTIPARTFORMPAGEFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}

		public virtual LayoutConfiguration NewForMultiPartFormPageForm
		{
			get
			{
				var form = base.RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORMULTIPARTFORMPAGEFORM";
				// The page field is taken off this form, so the user does not choose a page here.
				form.Items.RemoveBy("MultiPartFormPageID");
				form.Label.Text = "Add Multi Part Form Page Item to Multi Part Form Page";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMultiPartFormPageTemplate"));
				// Wraps the item ID field in a horizontal field set with a prompt; if no item
				// carries that property name, nothing is replaced.
				form.Items.ReplaceBy(x => x.PropertyName == "MultiPartFormPageItemID", new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Page Item or create a new one..."),
					Layout = FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto("MultiPartFormPageItemID").WithSize(SizeConfiguration.Anchor95)
					}
				});
				// After saving, the form is set to reopen for another entry, and Enter triggers
				// that same action.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		public virtual StateConfiguration EditForMultiPartFormPage
		{
			get
			{
				var state = base.RunAdjustment(Edit);
				state.Command = "EDITFORMULTIPARTFORMPAGE";
				state.LayoutCommand = "EDITFORMULTIPARTFORMPAGEFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return state;
			}
		}

		public virtual LayoutConfiguration EditForMultiPartFormPageForm
		{
			get
			{
				var form = base.RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORMULTIPARTFORMPAGEFORM";
				// As in the new page-scoped form, the page field is removed so the owning page
				// cannot be changed here.
				form.Items.RemoveBy("MultiPartFormPageID");
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		public virtual ActionConfiguration DeleteForMultiPartFormPage
		{
			get
			{
				// Same delete behaviour under a page-scoped command, labelled Remove to match the
				// grid's context menu.
				var action = base.RunAdjustment(Delete);
				action.Command = "DELETEFORMULTIPARTFORMPAGE";
				action.Label.Text = "Remove";
				return action;
			}
		}

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var columns = new FastColumnList();
				columns.Add("Title", 240);
				// The ID columns are listed at zero width so their values travel with each row
				// without taking space.
				columns.Add("MultiPartFormPageItemID", 0);
				columns.Add("MultiPartFormPageTitle", 120);
				columns.Add("MultiPartFormPageID", 0);
				columns.Add("MPFBaseID", 120);
				columns.Add("IsRequired", 90);
				columns.Add("Order", 120);
				return columns;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Multi Part Form Page Items";
			}
		}

		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending };
			}
		}

		public override string EditFormTitle
		{
			get
			{
				return "Edit Multi Part Form Page Item: {{Title}}";
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Edit fields begin from the new form's fields (or OverrideNewFormItems when set),
				// so both forms share the same base field list before the tab is added.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// The 400-high tab holds item data and instance data subviews, both opened with
				// FORMULTIPARTFORMPAGEITEM, plus the modifiable tab keyed by
				// MultiPartFormPageItemID.
				fields.Add(new TabConfiguration()
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>()
					{
						SubviewConfiguration.SimpleAsFit("Multi Part Form Page Item Datas", typeof(MultiPartFormPageItemDataView), "FORMULTIPARTFORMPAGEITEM"),
						SubviewConfiguration.SimpleAsFit("Multi Part Form Instance Datas", typeof(MultiPartFormInstanceDataView), "FORMULTIPARTFORMPAGEITEM"),
						GetModifiableTab("MultiPartFormPageItemID")
					}
				});
				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Merges audit fields and the page title into the new form's extra fields without
				// duplicates; from the single entry MultiPartFormPageItemID the result has six
				// names.
				var fields = NewFormAdditionalDataFields.ToList();
				foreach (var name in new[] { "Created", "CreatedBy", "Modified", "ModifiedBy", "MultiPartFormPageTitle" })
				{
					if (!fields.Contains(name))
						fields.Add(name);
				}
				return fields.ToArray();
			}
		}

		public override string NewFormTitle
		{
			get
			{
				return "Add Multi Part Form Page Item";
			}
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Fixed order of the new form; EditFormFields appends its tab after these five.
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("MultiPartFormPageID"),
					FieldConfiguration.Auto("MPFBaseID"),
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("IsRequired"),
					FieldConfiguration.Auto("Order")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[] { "MultiPartFormPageItemID" };
			}
		}
	}
}
