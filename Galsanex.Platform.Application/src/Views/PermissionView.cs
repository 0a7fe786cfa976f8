/*
 * Defines the admin CRUD view for Permission records. Attributes on the properties describe each
 * field, and the overrides shape the grid and the new and edit forms. Each "ForPermissionable"
 * state property sets a LayoutCommand string that matches the LayoutCommand set by its paired form
 * property. That pairing builds a variant of the screens that lists, adds, edits and removes
 * permissions from within one Permissionable. The edit form reuses the new-form items, then
 * appends a tab holding a PermissionJoinView subview and a modifiable tab.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
	public class PermissionView : CrudViewBaseSimple<Permission, Permission.Full, Permission.App, Galsanex.Platform.Application.Data.tw_Permission, Guid>
	{
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			// Hides PermissionableID rather than removing it, so the field stays on the form.
			// Focus goes to PermissionCode, and the dialog is fixed at 400 by 200.
			var form = layout as FormConfiguration;
			form.MakeFieldHidden("PermissionableID");
			layout.FocusPropertyName = "PermissionCode";
			layout.Size = new SizeConfiguration { Width = 400, Height = 200 };
			return layout;
		}
		
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// PermissionableID and PermissionCode share one horizontal row, and FriendlyName gets
			// a row of its own.
			var fieldsSorted = Fields.MoveIntoHorizontal(new Horizontal { "PermissionableID", "PermissionCode" });
			return fieldsSorted.MoveIntoHorizontal(new Horizontal { "FriendlyName" });
		}
		
		/// <summary>
		/// Each new record gets a fresh Guid key, which is hidden and disabled, so users never type
		/// it.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Permission"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public virtual Guid PermissionID { get; set; }
		
		/// <summary>
		/// Chosen through a single-select picklist, and the ForeignKey attribute links it to
		/// Permissionable by Title and the PermissionableTitle property.
		/// </summary>
		[PicklistField(PicklistName = typeof(Permissionable.PermissionablePickList), Mode = PicklistMode.SingleSelect), NiceName("Permissionable"), ForeignKey(typeof(Permissionable),"Title","PermissionableTitle","Permissionable"), IsRequired, Sortable, DataField, DoNotEncode]
		public virtual Guid PermissionableID { get; set; }
		
		/// <summary>
		/// Not virtual and not required, and it carries no DoNotEncode. It only reaches the edit
		/// form through EditFormAdditionalDataFields.
		/// </summary>
		[DataField, Sortable, Searchable, NiceName("Permissionable")]
		public string PermissionableTitle { get; set; }
		
		[IsRequired, NiceName("Permission Code"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("")]
		public virtual String PermissionCode { get; set; }
		
		[IsRequired, NiceName("Friendly Name"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
		public virtual String FriendlyName { get; set; }
		

		/// <summary>
		/// The audit fields are disabled, and the two dates default to the current time on new
		/// records.
		/// </summary>
		[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.dateTime)]
		public virtual DateTime Created { get; set; }
		

		[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy { get; set; }
		

		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.dateTime)]
		public virtual DateTime Modified { get; set; }
		

		[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy { get; set; }
		
		/// <summary>
		/// The grid state for permissions of one Permissionable. Rows come from
		/// Permission.App.GetByPermissionableID, matched through the PermissionableID property.
		/// </summary>
		public virtual StateConfiguration ForPermissionable
		{
			get
			{
				var c = RunAdjustment(Grid);
				c.Command = "FORPERMISSIONABLE";
				c.LayoutCommand = "FORPERMISSIONABLEFORM";
				c.Method = MethodConfiguration.MethodInvoke(typeof(Permission.App), "GetByPermissionableID");
				c.OperatingOnTypeMatchPropertyName = "PermissionableID";
				return c;
			}
		}
		
		public virtual LayoutConfiguration ForPermissionableForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORPERMISSIONABLEFORM";
				// Applies to every grid item in the form. It drops the PermissionableTitle column
				// and turns Delete into a "Remove" that calls DeleteForPermissionable. It inserts
				// EditForPermissionable after Edit, makes it the double-click action, and retitles
				// the plain Edit entry.
				form.Items.ChangeBy(a => a is GridConfiguration, a => 
					{
						var grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("PermissionableTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => 
							{
								x.PropertyName = "DeleteForPermissionable";
								x.Title = "Remove";
								return x;
							});
						
						grid.DoubleClickPropertyName = "EditForPermissionable";
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
						{
							PropertyName = "EditForPermissionable",
							Title = "Edit ",
						});
						
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => 
							{
								x.Title = "Edit Relationship to ";
								return x;
							});
						return grid;
					});
				form.TopToolbar.ChangePropertyName("New","NewForPermissionable");
				// The default sort is applied only when no initial sort is set yet.
				if (form.InitialSort == null)
					AdjustGridSort(form);

				form.TopToolbar.ChangePropertyName("Delete","DeleteForPermissionable");
				form.Label = LabelConfiguration.TextOnly("Permissions");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				// Focus is worked out after the item changes above, so it targets a field that
				// still exists.
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		 
		
		[TemplateField]
		public string NewForPermissionableTemplate
		{
			get
			{
				// The mustache-style {{#with __view}} block fills in the Title from the view
				// context.
				return "<div class='tw-info-header'>Add Permission to Permissionable <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForPermissionable
		{
			get
			{
				var c = RunAdjustment(New);
				c.Command = "NEWFORPERMISSIONABLE";
				c.LayoutCommand = "NEWFORPERMISSIONABLEFORM";
				c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return c;
			}
		}

		public virtual LayoutConfiguration NewForPermissionableForm
		{
			get
			{
				var form = RunAdjustment(NewForm);
				var map = new ParameterMap("PermissionTitle","PermissionTitle");
				form.LayoutCommand = "NEWFORPERMISSIONABLEFORM";
				// Unlike the plain new form, which only hides PermissionableID, this variant
				// removes it from the items.
				form.Items.RemoveBy("PermissionableID");
				form.Label.Text = "Add Permission to Permissionable";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPermissionableTemplate"));
				// Any item with PropertyName "PermissionID" becomes a vertical fieldset that holds
				// the same field at 95% anchor width.
				form.Items.ReplaceBy(x => x.PropertyName == "PermissionID", new FieldSetConfiguration
				{
					 Label = LabelConfiguration.TextOnly("Find an existing Permission or create a new one..."),
					 Layout = FieldSetLayout.Vertical,
					 Items = new List<LayoutFieldConfiguration>{ FieldConfiguration.Auto("PermissionID").WithSize(SizeConfiguration.Anchor95) },
				});
				// Renames the toolbar's SaveNewAndContinue entry to SaveNewAndNew and makes Enter
				// run it.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue","SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		public virtual StateConfiguration EditForPermissionable
		{
			get
			{
				var c = RunAdjustment(Edit);
				c.Command = "EDITFORPERMISSIONABLE";
				c.LayoutCommand = "EDITFORPERMISSIONABLEFORM";
				c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return c;
			}
		}

		public virtual LayoutConfiguration EditForPermissionableForm
		{
			get
			{
				// Unlike the other variants, which assign FocusPropertyName from
				// FirstFocusableField, this one calls MarkFirstFocusField on the items.
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORPERMISSIONABLEFORM";
				form.Items.RemoveBy("PermissionableID");
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		public virtual ActionConfiguration DeleteForPermissionable
		{
			get
			{
				// Reuses the base delete action under its own command, with the label "Remove".
				var c = RunAdjustment(Delete);
				c.Command = "DELETEFORPERMISSIONABLE";
				c.Label.Text = "Remove";
				return c;
			}
		}
		

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Both ID columns get width 0, and the three visible columns are 120 each.
				var cs = new FastColumnList();
				cs.Add("PermissionID",0);
				cs.Add("PermissionableTitle",120);
				cs.Add("PermissionableID",0);
				cs.Add("PermissionCode",120);
				cs.Add("FriendlyName",120);
				return cs;
			}
		}

		 
		public override string GridLabelText{ get { return "Permissions"; } }
		/// <summary>
		/// Rows sort by PermissionableTitle unless told otherwise.
		/// </summary>
		public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "PermissionableTitle" }; } }
		
		public override List<Type> AdditionalSaveOperatingOnTypes
		{
			get
			{
				var list = new List<Type>();
				// Puts PermissionJoin in the list of extra types the save works on.
				list.Add(typeof(PermissionJoin));
				return list;
			}
		}

		public override string EditFormTitle{ get { return "Edit Permission"; } }
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Starts from OverrideNewFormItems when it is set; otherwise it uses the adjusted
				// NewFormFields, which is three fields in two rows. It then appends a tab 400 high
				// holding the "Using this Permission" subview (command FORPERMISSION) and the
				// modifiable tab for PermissionID.
				var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				items.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400)
					, Items = new List<LayoutFieldConfiguration> { 
						SubviewConfiguration.SimpleAsFit("Using this Permission",typeof(PermissionJoinView),"FORPERMISSION") 
						,GetModifiableTab("PermissionID") } } );
				return items;
			}
		}
		
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Each of the five names is added only if it is absent, so nothing is duplicated.
				// For example, ["PermissionID"] becomes six entries ending with
				// PermissionableTitle.
				var fields = NewFormAdditionalDataFields;
				var list = fields.ToList();
				if(!list.Contains("Created"))
					list.Add("Created");
				if(!list.Contains("CreatedBy"))
					list.Add("CreatedBy");
				if(!list.Contains("Modified"))
					list.Add("Modified");
				if(!list.Contains("ModifiedBy"))
					list.Add("ModifiedBy");
				if(!list.Contains("PermissionableTitle"))
					list.Add("PermissionableTitle");
				fields = list.ToArray();
				return fields;
			}
		}

		public override string NewFormTitle{ get { return "Add Permission"; } }
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// PermissionID is left out here and carried only as additional data.
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("PermissionableID")
				,	FieldConfiguration.Auto("PermissionCode")
				,	FieldConfiguration.Auto("FriendlyName")
				};
			}
		}
		
		public override string[] NewFormAdditionalDataFields
		{
			get{ return new string[] { "PermissionID" }; }
		}
	}
}
