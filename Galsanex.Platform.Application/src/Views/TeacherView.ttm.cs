/*
 * Defines the teacher admin screen as configuration: the grid, the new and edit forms, toolbar
 * actions and data fields. Each piece is built fresh by a property getter for the
 * CrudViewBaseSimple base to use. Records load for editing through Teacher.App.GetFull and are
 * created through Teacher.App.NewWithAppRole. Two scoped variants, one filtered by application
 * role type and one by person, take the base Grid, GridForm, New, Edit and Delete configurations
 * through RunAdjustment. They then rename the commands so each scoped piece points to its scoped
 * partner. Impersonation stores a one-day cache entry under a new key and passes that key to
 * LaunchImpersonateForm, which renders a portal link carrying it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Linq;
namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The last type argument is Guid, which matches the TeacherID key below. The members here
	/// override or extend what the base builds from these type arguments.
	/// </summary>
	public class TeacherView : CrudViewBaseSimple<Teacher, Teacher.Full, Teacher.App, tw_Teacher, Guid>
	{
		
		/// <summary>
		/// Offered only on the new form. AdjustNewFormDataFields adds it and OverrideNewFormItems
		/// shows it, while AdjustEditForm strips it from the edit form.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName=typeof(EmployeeApplicationRoleTypePicklist), EmptyText="Choose an Employee Role")]
		[NiceName("What type of employee is this teacher? (optional)", "While this is optional, if you want JalmeVo to treat this teacher as an employee of the school as well, you must select an employee role.")]
		public Guid? EmployeeApplicationRoleTypeID {get; set;}
		
		/// <summary>
		/// The getter reads the teacher metadata group from client settings on every access, and
		/// the empty setter discards any posted value. Both the new and edit forms carry it so the
		/// custom-fields subview can map it to MetaDataGroupID.
		/// </summary>
		[DataField]
		public Guid? SystemMetaDataGroupID { get { return Galsanex.Platform.Application.ClientSettings.TeacherSystemMetaDataGroupID.GetValue(); } set { } }

		/// <summary>
		/// Carries the cache key returned by the impersonation actions into LaunchImpersonateForm,
		/// which lists it in DataFields and reads it as {{SessionID}} in its template.
		/// </summary>
		[DataField]
		public Guid? SessionID {get; set;}

		
		/// <summary>
		/// Impersonates the person behind the selected grid row, and a selection is required.
		/// LaunchImpersonateAutoSelect differs only in its command and in auto-selecting the first
		/// row. Both lead to the LAUNCHIMPERSONATEFORM layout.
		/// </summary>
		public StateConfiguration LaunchImpersonate
		{
			get
			{
				return new StateConfiguration
				{
					Command = "LAUNCHIMPERSONATE",
					LayoutCommand = "LAUNCHIMPERSONATEFORM",
					Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate"),
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// A caller must be logged in, because their own user ID is stored in the
						// cache entry next to the target's.
						var me = PermissionHelper.CurrentUserID;
						if (!me.HasValue) throw new Exception("You must be logged-in to use this function!");
						var personID = p.GetValueOr<Guid?>("PersonID", null);
						// A missing PersonID, or a person with no user, yields null. That becomes
						// Guid.Empty and is rejected on the next line, so nothing is cached for
						// them.
						var userID = Person.App.GetMostRecentUserIDByPersonID(personID) ?? Guid.Empty;
						if (userID == Guid.Empty) throw new Exception("Sorry, the person you selected does not have a user account so you cannot impersonate them!");
						var newKey = Guid.NewGuid();
						// The format is the target's user ID, two pipes, then the caller's ID, for
						// example targetUserID||callerUserID.
						var value = $"{userID}||{me}";
						// Reads HttpContext.Current, so it needs a live request. The entry expires
						// one day after it is added, with no sliding renewal, so reading it does
						// not extend it.
						HttpContext.Current.Cache.Add(newKey.ToString(), value, null, DateTime.Now.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
						// The anonymous object's SessionID property must match the SessionID data
						// field that the follow-up form reads.
						return new List<object> { new { SessionID = newKey } };
					})
				};
			}
		}

		/// <summary>
		/// Used from the edit form toolbar, where the single open record is selected automatically.
		/// </summary>
		public StateConfiguration LaunchImpersonateAutoSelect
		{
			get
			{
				return new StateConfiguration
				{
					Command = "LAUNCHIMPERSONATEAUTOSELECT",
					LayoutCommand = "LAUNCHIMPERSONATEFORM",
					Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						var me = PermissionHelper.CurrentUserID;
						if (!me.HasValue) throw new Exception("You must be logged-in to use this function!");
						var personID = p.GetValueOr<Guid?>("PersonID", null);
						var userID = Person.App.GetMostRecentUserIDByPersonID(personID) ?? Guid.Empty;
						if (userID == Guid.Empty) throw new Exception("Sorry, the person you selected does not have a user account so you cannot impersonate them!");
						// Every call makes a new key, so repeated clicks leave separate cache
						// entries until each one expires.
						var newKey = Guid.NewGuid();
						var value = $"{userID}||{me}";
						HttpContext.Current.Cache.Add(newKey.ToString(), value, null, DateTime.Now.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
						return new List<object> { new { SessionID = newKey } };
					})
				};
			}
		}

		/// <summary>
		/// Starts from the base save action and widens the types it operates on to
		/// ApplicationRoleType as well as Teacher. The role type is saved together with the
		/// teacher.
		/// </summary>
		public override ActionConfiguration Save
		{
			get
			{
				var action = base.Save;
				action.OperatingOnTypes = new List<Type>{typeof(ApplicationRoleType), typeof(Teacher)};
				action.Dirty = null;
				return action;
			}
		}

		/// <summary>
		/// The follow-up layout for both impersonation commands, matched by LAUNCHIMPERSONATEFORM.
		/// The link opens /portal in a new tab with the cached key as SESSION, and the toolbar
		/// offers only Close.
		/// </summary>
		public LayoutConfiguration LaunchImpersonateForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "LAUNCHIMPERSONATEFORM",
					Label = LabelConfiguration.TextOnly("Impersonation Session Ready"),
					DataFields = new List<string>{ "SessionID" },
					TopToolbar = new List<ToolbarItemConfiguration>{ ToolbarItemConfiguration.Action("Close") },
					Items = new List<LayoutFieldConfiguration>{
						FieldConfiguration.TemplateField("Your impersonation session is ready to go:<br/><a target=\"_blank\" href=\"/portal?SESSION={{SessionID}}\">Impersonate Person</a>")
					}
				};
			}
		}
		
		/// <summary>
		/// Opens PersonView in EDIT mode for the chosen teacher row. AdjustEditForm inserts it into
		/// the edit toolbar.
		/// </summary>
		public ViewLinkConfiguration ViewPerson
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(PersonView),
					Command = "EDIT",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = LabelConfiguration.TextAndIcon("View Person Info", "tw-icon-editperson")
				};
			}
		}
		
		public override string GridInitialSortProperty {
			get {
				return "PersonTitle";
			}
		}

		/// <summary>
		/// Widens PersonTitle from the 120 set in GridColumns to 240, and appends the role type
		/// title column at 160.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			return Columns.ChangeWidth("PersonTitle", 240).AddTo(GridColumnConfiguration.Simple("ApplicationRoleTypeTitle", 160));
		}
		
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			// Relabels Delete to make clear that only the teacher record is removed, not the
			// person. LaunchImpersonate is then placed just before Delete.
			layout.TopToolbar.ChangeBy("Delete", x => x.WithLabel(LabelConfiguration.TextAndIcon("Remove Teacher Record<br />(Not Person)", "tw-icon-delete")));
			layout.TopToolbar.InsertBefore(i => i.PropertyName == "Delete", ToolbarItemConfiguration.Action("LaunchImpersonate"));

			// Replaces any bottom toolbar the base built with paging alone. The page size comes
			// from client settings.
			layout.BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.OnWithPageSize(Platform.Application.ClientSettings.RecordsPerPageTeachersTable.GetValue()) };
			
			return layout;
		}
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			// EditFormFields reuses OverrideNewFormItems, which includes the employee role field,
			// so it is removed from both data fields and items here.
			layout.DataFields.Remove("EmployeeApplicationRoleTypeID");
			layout.Items.RemoveBy("EmployeeApplicationRoleTypeID");
			// Renders the person field through the {{PersonTitle}} template instead of its
			// picklist.
			layout.Items.ChangeBy("PersonID", x => ((FieldConfiguration)x).WithTemplate("{{PersonTitle}}"));
			layout.Items.ChangeTabTitle(typeof(CourseJoinTeacherView), "Courses Taught");
			layout.Items.ChangeTabTitle(typeof(CourseTemplateJoinTeacherView), "Teacher for Course Templates");

			// EditFormAdditionalDataFields does not include this field, so it is added here for
			// the custom-fields subview's MetaDataGroupID mapping.
			layout.DataFields.Add("SystemMetaDataGroupID");

			// Collapses field sets, including the custom-fields set that the new form leaves
			// expanded.
			layout.Items.ChangeBy(x => x is FieldSetConfiguration, x =>
			{
				var cast = x as FieldSetConfiguration;
				cast.Collapsed = true;
				return x;
			});

			// Positions 2 and 3 depend on the order of the base toolbar. ViewPerson lands
			// immediately before the auto-select impersonation.
			layout.TopToolbar.InsertAt(2, ToolbarItemConfiguration.Action("ViewPerson"));
			layout.TopToolbar.InsertAt(3, ToolbarItemConfiguration.Action("LaunchImpersonateAutoSelect"));
			return layout;
		}
		
		/// <summary>
		/// The edit form loads its record through Teacher.App.GetFull.
		/// </summary>
		public override MethodConfiguration EditMethodConfiguration
		{
			get
			{
				return MethodConfiguration.MethodInvoke(typeof(Teacher.App), nameof(Teacher.App.GetFull));
			}
		}

		/// <summary>
		/// PersonTitle carries the picklist display text. The other two fields feed the metadata
		/// subview and the optional employee role.
		/// </summary>
		public override List<string> AdjustNewFormDataFields(List<string> DataFields)
		{
			return DataFields.AddTo("PersonTitle").AddTo("SystemMetaDataGroupID").AddTo("EmployeeApplicationRoleTypeID");
		}
		/// <summary>
		/// Shared by the new and edit forms. The subview maps TeacherID to ParentID and
		/// SystemMetaDataGroupID to MetaDataGroupID, and stores its values under MetaDatas.
		/// </summary>
		public override List<LayoutFieldConfiguration> OverrideNewFormItems 
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{ ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
						FieldConfiguration.Auto("PersonID"),
						FieldConfiguration.Auto("ApplicationRoleTypeID")
					}),
					FieldConfiguration.Auto("Active"),
					FieldConfiguration.Auto("EmployeeApplicationRoleTypeID"),
					new FieldSetConfiguration {
						Collapsed = false,
						Collapsible = true,
						Label = LabelConfiguration.TextOnly("Custom Fields (From Client Settings)"),
						Items = new List<LayoutFieldConfiguration> {
							SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY").WithMap("TeacherID", "ParentID", "SystemMetaDataGroupID", "MetaDataGroupID").WithPropertyName("MetaDatas")
						}
					}
				};
			}
		}

		/// <summary>
		/// New records are created through Teacher.App.NewWithAppRole, which goes with Save
		/// operating on ApplicationRoleType as well.
		/// </summary>
		public override MethodConfiguration NewMethodConfiguration
		{
			get
			{
				return MethodConfiguration.MethodInvoke(typeof(Teacher.App), nameof(Teacher.App.NewWithAppRole));
			}
		}

		/// <summary>
		/// The key, filled with a new Guid when a record is created, and kept hidden and disabled
		/// in forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Teacher")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid TeacherID {get; set; }

		/// <summary>
		/// Chosen through a finder with typeahead off and AllowNew false. Returned titles are built
		/// from the first and last name.
		/// </summary>
		[PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), AllowNew = false, Mode = PicklistMode.FinderAllowSave, JITDisplayPropertyName = "PersonTitle", FinderEditReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}")]
		[ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
		[IsRequired]
		[NiceName("Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid PersonID {get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Person")]
		public string PersonTitle { get; set; }

		/// <summary>
		/// Choices come from TeacherApplicationRoleTypePicklist, searched within that list. The
		/// default for a new record is the client employment structure type special value.
		/// </summary>
		[PicklistField(PicklistName = typeof(TeacherApplicationRoleTypePicklist), Mode = PicklistMode.SearchWithinPicklist)]
		[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
		[IsRequired]
		[NiceName("Application Role Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.ClientEmploymentStructureType)]
		public virtual Guid ApplicationRoleTypeID {get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Application Role Type")]
		public string ApplicationRoleTypeTitle { get; set; }

		/// <summary>
		/// New teachers start as active. The display shows an Active or Inactive span, or
		/// "unknown".
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[Galsanex.Common.Lib.Application.NewValue(true)]
		public virtual bool Active {get; set; }
		
		/// <summary>
		/// Created and Modified both default to the current UTC time on new records and are
		/// disabled, so they are display-only.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTimeUtc)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Created {get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy {get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTimeUtc)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Modified {get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy {get; set; }
		

		/// <summary>
		/// A grid scoped to one role type. The base Grid action is redirected to load through
		/// GetByApplicationRoleTypeID and to match rows on ApplicationRoleTypeID. Its layout
		/// command points to ForApplicationRoleTypeForm.
		/// </summary>
		public virtual StateConfiguration ForApplicationRoleType {
			get {
				var action = RunAdjustment(Grid);
				action.Command = "FORAPPLICATIONROLETYPE";
				action.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
				action.Method = MethodConfiguration.MethodInvoke(typeof(Teacher.App), nameof(Teacher.App.GetByApplicationRoleTypeID));
				action.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
				return action;
			}
		}
		/// <summary>
		/// Derives from the base grid form and rewires delete, edit, double-click and new to the
		/// ForApplicationRoleType commands, so actions stay inside the scoped view. The role type
		/// column is dropped because the view is already scoped to one role type.
		/// </summary>
		public virtual LayoutConfiguration ForApplicationRoleTypeForm {
			get {
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
				layout.Items.ChangeBy(a => a is GridConfiguration, a => {
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
					// Order matters here. The scoped Edit entry is inserted after the existing
					// Edit before that one is retitled, so the menu keeps both entries.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForApplicationRoleType"; x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = "EditForApplicationRoleType";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new Common.Admin.Views.ContextMenuConfiguration { PropertyName = "EditForApplicationRoleType", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				layout.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
				// AdjustGridSort is applied only when the derived layout has no initial sort yet.
				if(layout.InitialSort == null)
					AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
				layout.Label = LabelConfiguration.TextOnly("Teachers");
				if (layout.BottomToolbar != null)
				{
					layout.BottomToolbar.RemoveBy("Tree");
				}
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		/// <summary>
		/// Header for NewForApplicationRoleTypeForm, inserted at index 0. It reads Title from the
		/// __view context.
		/// </summary>
		[TemplateField]
		public string NewForApplicationRoleTypeTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Teacher to Application Role Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		/// <summary>
		/// The base New action with its commands renamed, so it opens
		/// NewForApplicationRoleTypeForm. Its label is an icon only.
		/// </summary>
		public virtual StateConfiguration NewForApplicationRoleType {
			get {
				var action = RunAdjustment(New);
				action.Command = "NEWFORAPPLICATIONROLETYPE";
				action.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
				action.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return action;
			}
		}
		/// <summary>
		/// Builds the new form from the base, without the role type field. Save-and-continue
		/// becomes save-and-new and is bound to Enter, so several teachers can be added in a row.
		/// </summary>
		public virtual LayoutConfiguration NewForApplicationRoleTypeForm {
			get {
				LayoutConfiguration layout = RunAdjustment(NewForm);
				var PropertyGuardMap = new ParameterMap("TeacherTitle", "TeacherTitle");
				layout.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
				layout.Items.RemoveBy("ApplicationRoleTypeID");
				layout.Label.Text = "Add Teacher to Application Role Type";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));
				layout.Items.ReplaceBy(x => x.PropertyName == "TeacherID", new FieldSetConfiguration { Label=LabelConfiguration.TextOnly("Find an existing Teacher or create a new one..."), Layout = FieldSetLayout.Basic, Items=new List<LayoutFieldConfiguration>{FieldConfiguration.Auto("TeacherID").WithSize(SizeConfiguration.Anchor95)}}
				);
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		/// <summary>
		/// The base Edit action, renamed so it opens EditForApplicationRoleTypeForm, which is also
		/// the grid's double-click target.
		/// </summary>
		public virtual StateConfiguration EditForApplicationRoleType {
			get {
				var action = RunAdjustment(Edit);
				action.Command = "EDITFORAPPLICATIONROLETYPE";
				action.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";
				action.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return action;
			}
		}
		/// <summary>
		/// The base edit form without the role type field, with the first focusable field marked.
		/// </summary>
		public virtual LayoutConfiguration EditForApplicationRoleTypeForm {
			get {
				LayoutConfiguration layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";
				layout.Items.RemoveBy("ApplicationRoleTypeID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		/// <summary>
		/// Delete relabeled Remove under its own command. The scoped grid form's context menu and
		/// toolbar point to it.
		/// </summary>
		public virtual ActionConfiguration DeleteForApplicationRoleType {
			get {
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORAPPLICATIONROLETYPE";
				action.Label.Text = "Remove";
				return action;
			}
		}
		/// <summary>
		/// The person-scoped counterpart of ForApplicationRoleType. It loads through GetByPersonID
		/// and matches rows on PersonID.
		/// </summary>
		public virtual StateConfiguration ForPerson {
			get {
				var action = RunAdjustment(Grid);
				action.Command = "FORPERSON";
				action.LayoutCommand = "FORPERSONFORM";
				action.Method = MethodConfiguration.MethodInvoke(typeof(Teacher.App), nameof(Teacher.App.GetByPersonID));
				action.OperatingOnTypeMatchPropertyName = "PersonID";
				return action;
			}
		}
		/// <summary>
		/// Does the same rewiring as ForApplicationRoleTypeForm, but targets the ForPerson commands
		/// and drops the PersonTitle column.
		/// </summary>
		public virtual LayoutConfiguration ForPersonForm {
			get {
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORPERSONFORM";
				layout.Items.ChangeBy(a => a is GridConfiguration, a => {
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("PersonTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForPerson"; x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = "EditForPerson";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new Common.Admin.Views.ContextMenuConfiguration { PropertyName = "EditForPerson", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				layout.TopToolbar.ChangePropertyName("New", "NewForPerson");
				if(layout.InitialSort == null)
					AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
				layout.Label = LabelConfiguration.TextOnly("Teachers");
				if (layout.BottomToolbar != null)
				{
					layout.BottomToolbar.RemoveBy("Tree");
				}
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		/// <summary>
		/// Header for NewForPersonForm, inserted at index 0 of its items.
		/// </summary>
		[TemplateField]
		public string NewForPersonTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Teacher to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
			}
		}
		public virtual StateConfiguration NewForPerson {
			get {
				var action = RunAdjustment(New);
				action.Command = "NEWFORPERSON";
				action.LayoutCommand = "NEWFORPERSONFORM";
				action.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return action;
			}
		}
		/// <summary>
		/// Shapes the form the same way as NewForApplicationRoleTypeForm, but removes PersonID
		/// instead of the role type.
		/// </summary>
		public virtual LayoutConfiguration NewForPersonForm {
			get {
				LayoutConfiguration layout = RunAdjustment(NewForm);
				var PropertyGuardMap = new ParameterMap("TeacherTitle", "TeacherTitle");
				layout.LayoutCommand = "NEWFORPERSONFORM";
				layout.Items.RemoveBy("PersonID");
				layout.Label.Text = "Add Teacher to Person";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
				layout.Items.ReplaceBy(x => x.PropertyName == "TeacherID", new FieldSetConfiguration { Label=LabelConfiguration.TextOnly("Find an existing Teacher or create a new one..."), Layout = FieldSetLayout.Basic, Items=new List<LayoutFieldConfiguration>{FieldConfiguration.Auto("TeacherID").WithSize(SizeConfiguration.Anchor95)}}
				);
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		public virtual StateConfiguration EditForPerson {
			get {
				var action = RunAdjustment(Edit);
				action.Command = "EDITFORPERSON";
				action.LayoutCommand = "EDITFORPERSONFORM";
				action.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return action;
			}
		}
		/// <summary>
		/// The base edit form without PersonID, with the first focusable field marked.
		/// </summary>
		public virtual LayoutConfiguration EditForPersonForm {
			get {
				LayoutConfiguration layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORPERSONFORM";
				layout.Items.RemoveBy("PersonID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		public virtual ActionConfiguration DeleteForPerson {
			get {
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORPERSON";
				action.Label.Text = "Remove";
				return action;
			}
		}
		/// <summary>
		/// The starting grid columns. TeacherID and PersonID are listed with a width of 0, and
		/// AdjustGridColumns later widens PersonTitle and adds the role type title.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns {
			get {
				var list = new FastColumnList();
				list.Add("TeacherID", 0);
				list.Add("PersonTitle", 120);
				list.Add("PersonID", 0);
				list.Add("Active", 54);
				return list;
			}
		}
		
		public override string GridLabelText {
			get {
				return "Teachers";
			}
		}

		/// <summary>
		/// Sorts by person title, ascending, matching GridInitialSortProperty. The scoped forms
		/// fall back to this through AdjustGridSort.
		/// </summary>
		public override global::Galsanex.Common.Lib.Linq.SortBy GridInitialSort {
			get {
				return new Galsanex.Common.Lib.Linq.SortBy { PropertyName = "PersonTitle", Direction = SortDirection.Asc };
			}
		}
		
		public override List<ToolbarItemConfiguration> GridTopToolbar() 
		{
			var list = base.GridTopToolbar();
			// Adds an Active status filter right after the toolbar's text item. It is of type
			// BOOL, 120 wide, with "true" as its final argument.
			list.InsertAfter(t => t.Type == ToolbarItemType.Text, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.BOOL, "By Active Status", 120, false, false, false, false, "true"));
			return list;
		}
		
		public override string EditFormTitle {
			get {
				return "Edit Teacher";
			}
		}
		
		/// <summary>
		/// Starts from the shared new-form items and appends a tab holding the course and
		/// course-template subviews, both opened with FORTEACHER, plus the modifiable tab keyed on
		/// TeacherID. OverrideNewFormItems returns a new list here, so the AdjustNewFormItems
		/// fallback is not taken, and adding the tab leaves the new form untouched.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields {
			get
			{
				var list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				list.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>
				{
					SubviewConfiguration.SimpleAsFit("Belongs to Courses", typeof(CourseJoinTeacherView), "FORTEACHER"),
					SubviewConfiguration.SimpleAsFit("Belongs to Course Templates", typeof(CourseTemplateJoinTeacherView), "FORTEACHER"),
					GetModifiableTab("TeacherID")
				}});
				return list;
			}
		}
		
		/// <summary>
		/// Extends NewFormAdditionalDataFields with audit and title fields, skipping any already
		/// present. Starting from the single TeacherID, the result is TeacherID, Created,
		/// CreatedBy, Modified, ModifiedBy, PersonTitle and ApplicationRoleTypeTitle, seven
		/// entries.
		/// </summary>
		public override string[] EditFormAdditionalDataFields {
			get {
				var list = NewFormAdditionalDataFields;
				var listlist = list.ToList();
				
				if(!listlist.Contains("Created"))
					listlist.Add("Created");
				if(!listlist.Contains("CreatedBy"))
					listlist.Add("CreatedBy");
				if(!listlist.Contains("Modified"))
					listlist.Add("Modified");
				if(!listlist.Contains("ModifiedBy"))
					listlist.Add("ModifiedBy");
				if(!listlist.Contains("PersonTitle"))
					listlist.Add("PersonTitle");
				if(!listlist.Contains("ApplicationRoleTypeTitle"))
					listlist.Add("ApplicationRoleTypeTitle");
				list = listlist.ToArray();
				return list;
			}
		}
		
		public override string NewFormTitle {
			get {
				return "Add Teacher";
			}
		}
		
		/// <summary>
		/// Used as the fallback only when OverrideNewFormItems is null, as in EditFormFields.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields {
			get {
				return new List<LayoutFieldConfiguration> {
					FieldConfiguration.Auto("PersonID"),
					FieldConfiguration.Auto("ApplicationRoleTypeID"),
					FieldConfiguration.Auto("Active")
				};
			}
		}
		
		/// <summary>
		/// EditFormAdditionalDataFields builds on this array, so anything added here also reaches
		/// the edit form.
		/// </summary>
		public override string[] NewFormAdditionalDataFields {
			get {
				return new string[] { 
					"TeacherID"
				};
			}
		}
		
	}
}
