using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Horizontal = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Data structure and methods defining a View for Permissionables.
	/// </summary>
	/// <permission code="VIEW">
	/// Required to view (but not add, modify, or delete) records through the PermissionableView.
	/// </permission>
	/// <permission code="ADD">
	/// Required to create new records through the PermissionableView.
	/// </permission>
	/// <permission code="EDIT">
	/// Required to make changes to existing records through the PermissionableView.
	/// </permission>
	/// <permission code="DELETE">
	/// Required to delete records through the PermissionableView.
	/// </permission>
	public class PermissionableView : CrudViewBaseSimple<Permissionable, Permissionable.Full, Permissionable.App, tw_Permissionable, System.Guid>
	{
		#region Bindable Properties
		#region Standard 4 Permission Checkboxes
		/// <summary>
		/// These property names are the keys QuickSave reads and the DataFields QuickForm sends.
		/// Keep all three in step.
		/// </summary>
		[DataField]
		[NiceName("ADD permission")]
		public bool PermissionCodeAdd { get; set; }
		[DataField]
		[NiceName("EDIT permission")]
		public bool PermissionCodeEdit { get; set; }
		[DataField]
		[NiceName("DELETE permission")]
		public bool PermissionCodeDelete { get; set; }
		[DataField]
		[NiceName("VIEW permission")]
		public bool PermissionCodeView { get; set; }
		#endregion
		#region Add to Roles list
		/// <summary>
		/// QuickSave reads "RoleName" and "IncludeRole" from each checklist row, and RolesForm
		/// lists them as data fields. Renaming either property means changing all three places.
		/// </summary>
		[DataField]
		public string RoleName { get; set; }
		[DataField]
		public bool IncludeRole { get; set; }
		/// <summary>
		/// Assignments are ignored, so every row renders the same markup. {{RoleName}} is filled
		/// from each row's data.
		/// </summary>
		[TemplateField]
		public string RoleTemplate
		{
			get
			{
				string template =
					"<div height=\"20px\">{{RoleName}}</div>";
				return template;
			}
			set
			{

			}
		}
		#endregion
		#endregion
		#region Data Setup
		/// <summary>
		/// QUICKFORM here must match the LayoutCommand of QuickForm.
		/// </summary>
		public StateConfiguration Quick
		{
			get
			{
				return new StateConfiguration
				{
					Command = "QUICK",
					LayoutCommand = "QUICKFORM",
					Mask = "Loading...",
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// These four true values and two empty strings are the starting values
						// handed to the quick form when it opens.
						return new { PermissionCodeAdd = true, PermissionCodeEdit = true, PermissionCodeView = true, PermissionCodeDelete = true, Name = "", Title = "" };
					}),
				};
			}
		}
		/// <summary>
		/// QuickForm's roles subview requests this state by the "ROLES" command. ROLESFORM must
		/// match the LayoutCommand of RolesForm.
		/// </summary>
		public StateConfiguration Roles
		{
			get
			{
				return new StateConfiguration
				{
					Command = "ROLES",
					LayoutCommand = "ROLESFORM",
					Mask = "Loading Roles...",
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						var roles = System.Web.Security.Roles.GetAllRoles() ?? new string[] { };
						// Each role becomes one checklist row pairing the role name with its
						// IncludeRole flag. A null role list yields an empty checklist, so
						// QuickSave attaches the item to no role.
						return roles.Select(r =>
							new { RoleName = r, IncludeRole = r == "Galsanex Administrator" }
							).ToList();
					})
				};
			}
		}
		#endregion
		#region Form Setup
		public ActionConfiguration QuickSave
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "QUICKSAVE",
					Mask = "Creating Permissionable, Permissions, and attaching to Roles...",
					Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					ResetDirty = true,
					Close = true,
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						var name = p.GetValueOr<string>("Name", null);
						var title = p.GetValueOr<string>("Title", null);
						// A missing flag defaults to true, so a request without these keys creates
						// all four permissions.
						var allow_add = p.GetValueOr<bool>("PermissionCodeAdd",true);
						var allow_edit = p.GetValueOr<bool>("PermissionCodeEdit", true);
						var allow_view = p.GetValueOr<bool>("PermissionCodeView", true);
						var allow_delete = p.GetValueOr<bool>("PermissionCodeDelete", true);
						// This key must match the WithPropertyName given to the roles subview in
						// QuickForm. If it is absent, the item is created without being attached
						// to any role.
						var roles_checklist = p.GetValueOr<object[]>("RolesChecklist", new object[] { });
						//need to convert roles_checklist into string[]
						var roles = new List<string>();
						// Each checklist entry must be a Dictionary<string, object>. Any other
						// element type makes the foreach cast throw and aborts the save before
						// anything is created.
						foreach(Dictionary<string, object> role_object in roles_checklist)
						{
							var role_dict = new ParameterDictionary(role_object);
							var role_name = role_dict.GetValueOr<string>("RoleName", null);
							// A row without an IncludeRole value counts as ticked. Rows with a
							// null or empty name are skipped, and repeated names are kept once.
							// Example: rows A(true), A(true), B(false) and ""(true) give ["A"].
							var should_add = role_dict.GetValueOr<bool>("IncludeRole", true);
							//only need to insert the permissionable into roles for which a checkbox was checked on.
							if (should_add && !string.IsNullOrEmpty(role_name)
								&& !roles.Contains(role_name))
								roles.Add(role_name);
						}
						// The arguments go in the order add, edit, delete, view. This differs from
						// the order of the variables and of the form fields, so keep it matched to
						// the parameters of CreateWithPermissions.
						return Permissionable.App.CreateWithPermissions(
							name, title,
							allow_add, allow_edit, allow_delete, allow_view,
							roles.ToArray());
					}),
				};
			}
		}
		public LayoutConfiguration QuickForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "QUICKFORM",
					DataFields = new List<string>()
					{ "Name","Title","PermissionCodeAdd","PermissionCodeEdit","PermissionCodeView",
						"PermissionCodeDelete",
					},
					Label = LabelConfiguration.TextOnly("Quick Permissionable Creator"),
					TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("QuickSave"),
						ToolbarItemConfiguration.Action("Close"),
					},
					PanelLayout = "form",
					FocusPropertyName = "Securable Name",
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("Name")
							.WithLabel(LabelConfiguration.TextOnly("Securable Name")),
						FieldConfiguration.Auto("Title")
							.WithLabel(LabelConfiguration.TextOnly("Friendly Name")),
						FieldConfiguration.Auto("PermissionCodeView"),
						FieldConfiguration.Auto("PermissionCodeAdd"),
						FieldConfiguration.Auto("PermissionCodeEdit"),
						FieldConfiguration.Auto("PermissionCodeDelete"),
						SubviewConfiguration.Simple("Add to Roles",typeof(PermissionableView),"ROLES")
							.WithPropertyName("RolesChecklist")
					}
				};
			}
		}
		public LayoutConfiguration RolesForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "ROLESFORM",
					DataFields = new List<string>() { "IncludeRole","RoleName" },
					Unstyled = true,
					Items = new List<LayoutFieldConfiguration>
					{
						new InlineListConfiguration
						{
							Items = new List<LayoutFieldConfiguration>
							{
								ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
								new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.Auto("IncludeRole").WithSize(SizeConfiguration.FlexValue(20)),
									FieldConfiguration.TemplateField("RoleTemplate").WithSize(SizeConfiguration.FlexValue(80))
								})
							}
						}
					}
				};
			}
		}
		#endregion
		#region Static Metadata
		#region Customizations
		/// <summary>
		/// Each step works on the result of the previous one, so the rows come out in this order.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			//spot customizations
			var step1 = Fields.MoveIntoHorizontal(new Horizontal { { "Title", 2 }, { "Name", 1 } });
			var step2 = step1.MoveIntoHorizontal(new Horizontal { "Category", "Type" });
			var step3 = step2.MoveIntoHorizontal(new Horizontal { "Description", "ObjectID" });
			return step3.MoveIntoHorizontal(new Horizontal { "SubSystemID" });
		}
		#endregion
		#region Property Metadata
		#region PermissionableID
		/// <summary>
		/// The unique ID for the Permissionable and the primary key. This is a Guid field, and must be unquie across all records in the DB.
		/// Database column name: PermissionableID
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Permissionable")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid PermissionableID { get; set; }
		#endregion

		#region Title
		/// <summary>
		/// The friendly title to identify the permissionable in the UI.
		/// Database column name: Title
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string Title { get; set; }
		#endregion

		#region Name
		/// <summary>
		/// The virtual name of the permissionable, to which permission checks can be made in code. For example, the CourseView by default has a permissionable called COURSEVIEW. If the current user has permission checks made against the COURSEVIEW permissionable, then those permission checks will reference the current user's roles and permissions as stored on this record's PermissionableID field.
		/// Database column name: Name
		/// </summary>
		[IsRequired]
		[NiceName("Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string Name { get; set; }
		#endregion

		#region Category
		/// <summary>
		/// May have some use at some future date.
		/// Database column name: Category
		/// </summary>
		[NiceName("Category")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual string Category { get; set; }
		#endregion

		#region Type
		/// <summary>
		/// May have some use at some future date.
		/// Database column name: Type
		/// </summary>
		[IsRequired]
		[NiceName("Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public virtual string Type { get; set; }
		#endregion

		#region Description
		/// <summary>
		/// May have some use at some future date.
		/// Database column name: Description
		/// </summary>
		[NiceName("Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		public virtual string Description { get; set; }
		#endregion

		#region ObjectID
		/// <summary>
		/// May have some use at some future date. Possibly for dynamic permissions by specifically binding permissionables to specific record types. For example, dynamically binding a COURSEVIEW permission to a specific Course.CourseID?
		/// Database column name: ObjectID
		/// </summary>
		[NiceName("Object")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Nullable<System.Guid> ObjectID { get; set; }
		#endregion

		#region InformatonSchemaColumns
		#region Created
		/// <summary>
		/// Database column name: Created
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTimeWithTimezone)]
		public virtual System.DateTime Created { get; set; }
		#endregion

		#region CreatedBy
		/// <summary>
		/// Database column name: CreatedBy
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
		#endregion

		#region Modified
		/// <summary>
		/// Database column name: Modified
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeWithTimezone)]
		public virtual System.DateTime Modified { get; set; }
		#endregion

		#region ModifiedBy
		/// <summary>
		/// Database column name: ModifiedBy
		/// </summary>
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }
		#endregion
		#endregion
		#endregion
		#region Grid Metadata
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new FastColumnList
				{
					{ "Title", 240 },
					{ "PermissionableID", 0 },
					{ "Name", 120 },
					{ "Category", 120 },
					{ "Type", 120 },
					{ "Description", 120 },
					{ "ObjectID", 120 }
				};
			}
		}
		public override string GridLabelText
		{
			get
			{
				return "Permissionables";
			}
		}
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy
				{
					PropertyName = "Title",
					Direction = SortDirection.Ascending
				};
			}
		}
		#endregion
		#region EditForm Metadata
		public override string EditFormTitle
		{
			get
			{
				return "Edit Permissionable: {{Title}}";
			}
		}
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// The edit form reuses the new-form layout and appends the Permissions and
				// modifiable tab last, so the tab sits after the fields.
				var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
				fields.Add(new TabConfiguration
				{
					Size=SizeConfiguration.Anchor95AndHeight(400),
					Items=new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Permissions",typeof(PermissionView),"FORPERMISSIONABLE"),
						CrudViewBase<Permissionable, Permissionable.Full, Permissionable.App, tw_Permissionable>.GetModifiableTab("PermissionableID")
					}
				});
				return fields;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// The Contains checks add each audit field only once. Example:
				// ["PermissionableID"] becomes ["PermissionableID", "Created", "CreatedBy",
				// "Modified", "ModifiedBy"].
				var fields = this.NewFormAdditionalDataFields;
				//edit-only additional fields, add to list
				var list = fields.ToList();
				if (!list.Contains("Created"))
					list.Add("Created");
				if (!list.Contains("CreatedBy"))
					list.Add("CreatedBy");
				if (!list.Contains("Modified"))
					list.Add("Modified");
				if (!list.Contains("ModifiedBy"))
					list.Add("ModifiedBy");
				fields = list.ToArray();
				return fields;
			}
		}
		#endregion
		#region NewForm Metadata
		public override string NewFormTitle
		{
			get
			{
				return "Add Permissionable";
			}
		}
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				var fields = new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Name"),
					FieldConfiguration.Auto("Category"),
					FieldConfiguration.Auto("Type"),
					FieldConfiguration.Auto("Description"),
					FieldConfiguration.Auto("ObjectID")
				};
				return fields;
			}
		}
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// The key is not among NewFormFields, so it travels as an additional data field.
				// Without it, the hidden, disabled PermissionableID would not be sent with the
				// form.
				var fields = new string[] { "PermissionableID" };
				return fields;
			}
		}
		#endregion
		#endregion		
	}
}
