/*
 * Builds the admin CRUD screens for IntegrationMapping records: the mapping's data fields, grid
 * and edit/new layouts, a QuickBooks Online connection dashboard, and variants for listing
 * mappings under a parent record of any type. Each state configuration names its form through
 * LayoutCommand, and the matching form property carries the same string. Many members start from a
 * base configuration (Grid, GridForm, New, NewForm, Edit, EditForm, Delete), then rename commands
 * and strip parent fields. Computed per-record fields (EditorViewType, MapParentIDToOnEdit,
 * EditParentCommand) let EditParentDynamic open the parent's own editor. The nested
 * ParentFinderView and NiceView handle linking mappings to existing parents and the join-style
 * listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// View over the IntegrationMapping entity, keyed by Guid. The base class supplies the standard
	/// Grid/Edit/New/Delete states that the properties below adjust.
	/// </summary>
	public class IntegrationMappingView : CrudViewBaseSimple<IntegrationMapping, IntegrationMapping.Full, IntegrationMapping.App, tw_IntegrationMapping, Guid> {	
		
		// PERSONALIZED FIELDS
		[DataField]
		[DoNotEncode]
		public string Script { get; set; }

		// BEGIN AUTO-GENERATED CONTENT

		#region AUTO-GENERATED Controller Methods
		public StateConfiguration Dashboard { get { return new StateConfiguration() { Command = "Dashboard", LayoutCommand = "DashboardForm", Label = LabelConfiguration.TextAndIcon("Dashboard", "tw-icon-select"), Method = MethodConfiguration.LambdaMethod(p => new  { HasQuickBooksOnline = JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib.AuthHelper.IsQuickBooksOnlineEnabled() }), }; }	}

		/// <summary>
		/// The lambda gets the auth URL from AuthHelper.GetAuthURL for the current request and
		/// wraps it in an anchor that opens in a new tab and hides itself on click. It returns that
		/// markup as Script, which QuickBooksOnlineForm renders through its "{{Script}}" template.
		/// HideAuthButton is true once AuthHelper.RealmID is non-empty. For example, an empty
		/// RealmID gives false, so the connect button stays visible.
		/// </summary>
		public StateConfiguration QuickBooksOnline { get { return new StateConfiguration() { Command = "QuickBooksOnline", LayoutCommand = "QuickBooksOnlineForm", Label = LabelConfiguration.TextAndIcon("QuickBooks Online", "tw-icon-money"), Method = MethodConfiguration.LambdaMethod(p => { var redirectUrl = JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib.AuthHelper.redirectUrl; var companyDomain = JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib.AuthHelper.domain; var webClientId = JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib.AuthHelper.clientId; var url = JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib.AuthHelper.GetAuthURL(HttpContext.Current); string js = string.Format("<script type=\"text/javascript\">window.open(\"{0}\", \"\", \"\")</script>", url); string button = string.Format("<a href =\"{0}\" onclick=\"this.style.display='none'\" data-property-name=\"RedirectScript\" class=\"btn btn-app btn-xs   btn-primary tw-icon-advanced\" target=\"_blank\" > <i class=\"icon-gear\"></i><span>Connect to <br />QB Online</span></a>", url); return new { Script = button, HideAuthButton = !string.IsNullOrEmpty(JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib.AuthHelper.RealmID) }; }), }; }	}

		#endregion

		#region AUTO-GENERATED Layout Forms
		/// <summary>
		/// Lists HasQuickBooksOnline as a data field so the value returned by Dashboard's lambda
		/// reaches the form. The QuickBooksOnline button hides when that value is false.
		/// </summary>
		public LayoutConfiguration DashboardForm { get { return new FormConfiguration() {   LayoutCommand = "DashboardForm", Label = LabelConfiguration.TextOnly("JalmeVo Integration Synchronization Dashboard"), DataFields = new List<string>() {
				"HasQuickBooksOnline"}, Items =
	new List<LayoutFieldConfiguration>() {
	FieldConfiguration.Button("QuickBooksOnline").WithDataAwareness(
	new DataAwareChangeConfiguration() { PropertyName = "HasQuickBooksOnline", Value= false, Type = DataAwareChangeTypeEnum.Hide }),
					},
	}; }	}

		/// <summary>
		/// The DataFields Script and HideAuthButton match the property names of the anonymous
		/// object returned by QuickBooksOnline. The template field shows the connect markup only
		/// while HideAuthButton is not true. The two buttons launch the sync links defined below.
		/// </summary>
		public LayoutConfiguration QuickBooksOnlineForm { get { return new FormConfiguration() {   LayoutCommand = "QuickBooksOnlineForm", Label = LabelConfiguration.TextOnly("QuickBooks Online"), DataFields = new List<string>() {
				"Script", "HideAuthButton"}, TopToolbar = new List<ToolbarItemConfiguration>()
			{ToolbarItemConfiguration.Action("Close")}, Items =
	new List<LayoutFieldConfiguration>() {
	FieldConfiguration.Button("QuickBooksOnlineAccountingItems"),  FieldConfiguration.Button("QuickBooksOnlineAccountingClasses"), FieldConfiguration.TemplateField("{{Script}}").WithDataAwareness(
	new DataAwareChangeConfiguration() { PropertyName = "HideAuthButton", Value = true , Type = DataAwareChangeTypeEnum.Hide })	},
	}; }	}

		#endregion

		#region AUTO-GENERATED Launch Configurations
		/// <summary>
		/// Opens AccountingItemView in a window on its "QuickBooksOnlineSynch" command. A selection
		/// is required, and the first row is selected automatically.
		/// </summary>
		public ViewLinkConfiguration QuickBooksOnlineAccountingItems { get { return new ViewLinkConfiguration() { ViewName = typeof(AccountingItemView), Command = "QuickBooksOnlineSynch", Label = LabelConfiguration.TextAndIcon("Accounting Items Sync", "tw-icon-refresh"), Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Launch=LaunchConfiguration.Window, }; }	}

		/// <summary>
		/// Same pattern for AccountingClassView. Its command string is spelled differently from the
		/// items link, so copy it exactly when editing either one.
		/// </summary>
		public ViewLinkConfiguration QuickBooksOnlineAccountingClasses { get { return new ViewLinkConfiguration() { ViewName = typeof(AccountingClassView), Command = "QuickBooksOnlineSync", Label = LabelConfiguration.TextAndIcon("Accounting Classes Sync", "tw-icon-refresh"), Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Launch=LaunchConfiguration.Window, }; }	}

		#endregion

		/// <summary>
		/// Turns the grid into a browse-only list. The toolbar holds only Edit relabelled as "View"
		/// plus Search. The initial sort is set on the layout itself, descending by
		/// IntegrationCode, which differs from GridInitialSort below.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) {
			layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Edit").WithLabel(LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view")), ToolbarItemConfiguration.Search };
			layout.InitialSort = new SortBy() { Direction= SortDirection.Descending, PropertyName= "IntegrationCode" };
			// The layout may contain no grid. In that case only the toolbar and sort change, and
			// no context menu is set.
			var gridConfig = layout.Items.GetFirstGrid();
			if (gridConfig != null)
			{
				gridConfig.ContextMenu = new List<ContextMenuConfiguration>() { new ContextMenuConfiguration() { PropertyName = "Edit", Title = "View", IconClass = "tw-icon-quick-view" } };
			}
			return layout;
		}

		/// <summary>
		/// Presents an existing mapping as a read-only view. The form gets a fixed label and a
		/// single Close action, and its fields are replaced by text templates.
		/// </summary>
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			layout.Label = LabelConfiguration.TextOnly("View Integration Mapping");
			layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close")};
			// The first tab group, built in EditFormFields with the log subview and the modifiable
			// tab, is captured before Items is overwritten so it can be appended after the
			// template rows.
			var tab = layout.Items.GetFirstTabs();

			layout.IgnoreDirty = true;
			// Three rows of three cells. Each field renders its value through WithTemplate instead
			// of an input. The empty TemplateField pads the first row to three cells, and
			// DisableSync is wrapped in label markup.
			layout.Items = new List<LayoutFieldConfiguration>() {
				new FH(new FFH() {FieldConfiguration.Auto("IntegrationCode").WithTemplate("{{IntegrationCode}}"),FieldConfiguration.Auto("Namespace").WithTemplate("{{Namespace}}"),FieldConfiguration.TemplateField("")})
				,new FH(new FFH() {FieldConfiguration.Auto("Key").WithTemplate("{{Key}}"),FieldConfiguration.Auto("Value").WithTemplate("{{Value}}"),FieldConfiguration.Auto("Type").WithTemplate("{{Type}}")})
				,new FH(new FFH() {FieldConfiguration.Auto("ExternalTimestamp").WithTemplate("{{ExternalTimestamp}}"),FieldConfiguration.Auto("ExternalTimestampType").WithTemplate("{{ExternalTimestampType}}"),FieldConfiguration.Auto("DisableSync").WithTemplate("<label class=\"tw-control-label control-label\" >{{DisableSync}}</label>")}),
				tab
			};
			return layout;
		}


		/// <summary>
		/// Gives a parent-scoped grid form the same View-plus-Search toolbar that AdjustGridForm
		/// uses.
		/// </summary>
		public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)	{
			layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Edit").WithLabel(LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view")), ToolbarItemConfiguration.Search };
			return layout;
		}

		/// <summary>
		/// Parent display fields shown as "Item Title". ForParentForm removes them from the columns
		/// and data fields, because there the parent is already known.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Item Title")]
		public string ParentTitle { get; set; }

		/// <summary>
		/// Display name of the parent's system class. It is dropped by ForParentForm together with
		/// ParentTitle.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Item Type")]
		public string ParentSystemClassTitle { get; set; }

		/// <summary>
		/// Resolves the parent's editor view from the record's ParentSystemClassID through
		/// TraitHelper. The setter discards input, so the value is always recomputed on read.
		/// EditParentDynamic reads it as the view name to open.
		/// </summary>
		[DataField]
		public Type EditorViewType { get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); } set { } }

		/// <summary>
		/// Constant command that EditParentDynamic reads through GetCommandFromPropertyName, so the
		/// parent editor opens in its "EDIT" state.
		/// </summary>
		[DataField]
		public string EditParentCommand { get { return "EDIT"; } }

		/// <summary>
		/// Key name that EditParentDynamic uses to pass ParentID to the parent's editor. It is the
		/// first primary key name of the parent type, found by creating an instance of that type,
		/// so the type needs a public parameterless constructor. The result is null when
		/// ParentSystemClassID is empty, the class is unknown, or the type is not an
		/// IGalsanexLinqObject.
		/// </summary>
		[DataField]
		public string MapParentIDToOnEdit {
			get {
				var typeInt = GetFromTransformObject<int?>("ParentSystemClassID");
				if (typeInt.HasValue) {
					var parentType = SystemClass.App.GetType(typeInt.Value);
					if (parentType != null) {
						// Creates a throwaway instance only to read PrimaryKeyNames, so any
						// constructor work of the parent type runs on every read.
						var instance = Activator.CreateInstance(parentType) as IGalsanexLinqObject;
						if (instance != null) return instance.PrimaryKeyNames.FirstOrDefault();
					}
				}
				return null;
			}
			// Empty setter: values written to this field are ignored.
			set { }
		}



		/// <summary>
		/// Primary key. New records get a fresh Guid, and the field stays hidden and disabled in
		/// forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Integration Mapping")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid IntegrationMappingID { get; set; }
		[IsRequired]
		[NiceName("Integration Code")]
		[Sortable]
		[DataField]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual System.String IntegrationCode { get; set; }
		/// <summary>
		/// ParentID and ParentSystemClassID together point at the owning record, which can be of
		/// any system class. The parent-finder actions set both, and the ForParent forms remove
		/// both from their layouts.
		/// </summary>
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid ParentID { get; set; }
		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Int32 ParentSystemClassID { get; set; }
		[IsRequired]
		[NiceName("Namespace")]
		[Sortable]
		[DataField]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		public virtual System.String Namespace { get; set; }
		[NiceName("Key")]
		[Sortable]
		[DataField]
		[Searchable]
		[StringLength(512)]
		[NewValue("")]
		public virtual System.String Key { get; set; }
		[NiceName("Value")]
		[DataField]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public virtual System.String Value { get; set; }
		[NiceName("Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Int32? Type { get; set; }
		/// <summary>
		/// Required flag, defaulting to false and shown as Yes/No.
		/// </summary>
		[IsRequired]
		[NiceName("Disable Sync")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual System.Boolean DisableSync { get; set; }
		[NiceName("External Timestamp")]
		[Sortable]
		[DataField]
		[Searchable]
		[StringLength(150)]
		[NewValue("")]
		public virtual System.String ExternalTimestamp { get; set; }
		[NiceName("External Timestamp Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Int32? ExternalTimestampType { get; set; }
		/// <summary>
		/// Audit fields default to the current time and are disabled in forms.
		/// EditFormAdditionalDataFields makes sure all four audit fields travel with the edit form.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy { get; set; }
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }
		/// <summary>
		/// Title is the initial grid sort (ascending) and fills the "{{Title}}" placeholder in
		/// EditFormTitle.
		/// </summary>
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[Searchable]
		[StringLength(150)]
		[NewValue("")]
		public virtual System.String Title { get; set; }

		/// <summary>
		/// Sets OperatingOnTypes to IntegrationMapping plus any types TraitHelper reports for it. A
		/// null result from TraitHelper leaves only IntegrationMapping in the list.
		/// </summary>
		public StateConfiguration ChangeForIntegrationMapping(StateConfiguration state) {
			var operatingOnTypes = new List<Type>() { typeof(IntegrationMapping) };
			var traitTypes = TraitHelper.GetOperatingOnTypesFor<IntegrationMapping>();
			if (traitTypes != null) {
				foreach (var traitType in traitTypes) operatingOnTypes.AddTo(traitType);
			}
			state.OperatingOnTypes = operatingOnTypes;
			return state;
		}

		/// <summary>
		/// Adds ParentFinder as the first toolbar item and removes New. It also points the edit
		/// button at EditParentDynamic, so editing from this form opens the parent's own editor. It
		/// assumes TopToolbar is not null.
		/// </summary>
		public LayoutConfiguration ChangeForIntegrationMappingForm(LayoutConfiguration layout) { 

			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.ChangePropertyName("EditForIntegrationMappingForm", "EditParentDynamic");

			return layout;
		}

		/// <summary>
		/// Opens the "NEW" state of a view whose name is read from the row's ViewName property.
		/// When that window returns, it calls SaveParentFinderNew and passes every returned
		/// parameter ("*").
		/// </summary>
		public ViewLinkConfiguration ParentFinderNew
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					Command = "NEW", 
					GetViewNameFromPropertyName = "ViewName",
					Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration() { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string>() { "*" } })
				};
			}
		}

		public ActionConfiguration SaveParentFinderNew
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "PARENTFINDERSAVENEW",
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod(p => {										
						// The class ID is accepted under either spelling, "SystemClassID" first,
						// then "SystemClassId". It is null if neither key is present.
						var SystemClassID = p.GetValueOr<int?>("SystemClassID", p.GetValueOr<int?>("SystemClassId", null));
						var ParentID = p.GetValueOr<Guid?>("PrimaryKeyID");
						// If the class ID or the key is missing, the action reports success
						// without saving anything.
						if (!SystemClassID.HasValue) return ValidationResult.Successful;
						if (!ParentID.HasValue) return ValidationResult.Successful;

						// Builds a mapping from the returned parameters, then overwrites its
						// parent link. For example, SystemClassId=5 with PrimaryKeyID=g saves a
						// mapping with ParentSystemClassID 5 and ParentID g.
						var thingInstance = IntegrationMapping.App.New(p);
						thingInstance.ParentID = ParentID.Value;
						thingInstance.ParentSystemClassID = SystemClassID.Value;
						return IntegrationMapping.App.Update(thingInstance);
					})
				};
			}
		}

		/// <summary>
		/// Opens the nested ParentFinderView ("FIND") in a window, with a parameter map that pairs
		/// IntegrationMappingID with ParentID.
		/// </summary>
		public ViewLinkConfiguration ParentFinder
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(IntegrationMappingView.ParentFinderView),
					Command = "FIND",
					Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					ParameterMapping = new ParameterMap("IntegrationMappingID", "ParentID")
				};
			}
		}

		/// <summary>
		/// Grid state re-targeted for listing under a parent. Rows come from
		/// IntegrationMapping.App.GetByParentID, and the state uses the FORPARENTFORM layout
		/// defined next.
		/// </summary>
		public virtual StateConfiguration ForParent
		{
			get
			{
				var s = Grid;
				s.Command = "FORPARENT";
				s.LayoutCommand = "FORPARENTFORM";
				s.Method = MethodConfiguration.MethodInvoke(typeof(IntegrationMapping.App), "GetByParentID");
				return s;
			}
		}

		/// <summary>
		/// Adapts the full grid form for use inside a parent. Parent columns and data fields go
		/// away, Edit/Delete become their parent-scoped versions, NewForParent is added first, and
		/// EditParentDynamic is removed.
		/// </summary>
		public virtual LayoutConfiguration ForParentForm
		{
			get
			{
				var fullLayoutForm = GridForm;
				fullLayoutForm.LayoutCommand = "FORPARENTFORM";
				fullLayoutForm.Items.ChangeBy(a => a is GridConfiguration,a => {
					var grid = (GridConfiguration)a;
					grid.ColumnSetup.RemoveBy("ParentID");
					grid.ColumnSetup.RemoveBy("ParentTitle");
					grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
					grid.DoubleClickPropertyName = "EditIntegrationMapping";
					// The new menu entry is inserted before Edit's title changes. The ChangeBy
					// that follows matches only the item still named "Edit", so the inserted entry
					// is left untouched.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditIntegrationMapping", Title= "Edit Integration Mapping" });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Integration Mapping"; return x; });
					return grid;
				});
				// Sorting is adjusted after the parent columns are gone, so it only sees the
				// remaining columns.
				AdjustGridSort(fullLayoutForm);
				var dataFields = fullLayoutForm.DataFields;
				dataFields.Remove("ParentID");
				dataFields.Remove("ParentTitle");
				dataFields.Remove("ParentSystemClassTitle");
				// The insert has to find "Edit" before the next line renames it to EditForParent.
				// Swapping the two lines would leave InsertBefore with nothing to match.
				fullLayoutForm.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditIntegrationMapping"));
				fullLayoutForm.TopToolbar.ChangePropertyName("Edit", "EditForParent");
				fullLayoutForm.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
				fullLayoutForm.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
				fullLayoutForm.TopToolbar.RemoveBy("EditParentDynamic");
				fullLayoutForm.Label = LabelConfiguration.TextOnly("Integration Mappings");
				// Cleanup runs last, after all inserts, renames and removals on the toolbar.
				fullLayoutForm.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(fullLayoutForm.TopToolbar);
				if (fullLayoutForm.BottomToolbar != null) fullLayoutForm.BottomToolbar.RemoveBy("Tree");
				return fullLayoutForm;
			}
		}
		/// <summary>
		/// The base New state renamed for parent context, with an icon-only label.
		/// </summary>
		public virtual StateConfiguration NewForParent
		{
			get
			{
				var newConfig = New;
				newConfig.Command = "NEWFORPARENT";
				newConfig.LayoutCommand = "NEWFORPARENTFORM";
				newConfig.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return newConfig;
			}
		}
		/// <summary>
		/// New form without the parent fields, since the parent context supplies them. The
		/// IntegrationMappingID field is wrapped in a full-width field set that lets the user find
		/// an existing mapping or create one, and it receives focus.
		/// </summary>
		public virtual LayoutConfiguration NewForParentForm
		{
			get
			{
				var newConfig = NewForm;
				var pm = new ParameterMap("IntegrationMappingTitle", "IntegrationMappingTitle");
				newConfig.LayoutCommand = "NEWFORPARENTFORM";
				newConfig.Items.RemoveBy("ParentID");
				newConfig.Items.RemoveBy("ParentSystemClassID");
				newConfig.Items.ReplaceBy(x => x.PropertyName == "IntegrationMappingID", new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly("Find an existing Integration Mapping or create a new one..."), Layout = FieldSetLayout.Grid, Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("IntegrationMappingID").WithSize(SizeConfiguration.Anchor95) } });
				newConfig.FocusPropertyName = "IntegrationMappingID";
				return newConfig;
			}
		}
		/// <summary>
		/// The base Edit state renamed for parent context, with the same relation icon used by
		/// EditButtonLabel.
		/// </summary>
		public virtual StateConfiguration EditForParent
		{
			get
			{
				var editConfig = Edit;
				editConfig.Command = "EDITFORPARENT";
				editConfig.LayoutCommand = "EDITFORPARENTFORM";
				editConfig.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
				return editConfig;
			}
		}
		public virtual LayoutConfiguration EditForParentForm
		{
			get
			{
				var editConfig = EditForm;
				editConfig.LayoutCommand = "EDITFORPARENTFORM";

				editConfig.Items.RemoveBy("ParentID");
				editConfig.Items.RemoveBy("ParentSystemClassID");

				// Focus is chosen after the parent fields are removed, so it cannot land on a
				// removed field.
				MarkFirstFocusField(editConfig.Items);
				return editConfig;
			}
		}
		public override LabelConfiguration EditButtonLabel
		{
			get
			{
				return LabelConfiguration.IconOnly("tw-icon-edit-relation");
			}
		}
		/// <summary>
		/// Opens this same view's EDIT state in a window for the selected row. It is enabled only
		/// when a row is selected.
		/// </summary>
		public virtual ViewLinkConfiguration EditIntegrationMapping
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(IntegrationMappingView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Integration Mapping", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens this view's NEW state and ignores all incoming parameters, so the new record does
		/// not inherit values from the calling context.
		/// </summary>
		public virtual ViewLinkConfiguration NewIntegrationMapping
		{
			get
			{
				return new ViewLinkConfiguration()
				{
					ViewName = typeof(IntegrationMappingView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New IntegrationMapping", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*" }
				};
			}
		}


		/// <summary>
		/// The base Delete action renamed for parent context. Clearing the label text leaves only
		/// its icon, which assumes Delete always has a Label.
		/// </summary>
		public ActionConfiguration DeleteForParent
		{
			get
			{
				var deleteConfig = Delete;
				deleteConfig.Command = "DELETEFORPARENT";
				deleteConfig.Label.Text = null;
				return deleteConfig;
			}
		}

		/// <summary>
		/// Columns with width 0 carry the keys, the parent IDs and the three computed fields that
		/// EditParentDynamic reads from the selected row.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new FastColumnList() 
				{ { "Title", 240 },
 { "IntegrationMappingID", 0 },
{ "IntegrationCode", 120 },
{ "ParentID", 0 },
{ "ParentTitle", 200 },
{ "EditorViewType", 0 },
{ "MapParentIDToOnEdit", 0 },
{ "EditParentCommand", 0 },
{ "ParentSystemClassID", 0 },
{ "ParentSystemClassTitle", 100 },
{ "Namespace", 120 },
{ "Key", 120 },
{ "Value", 120 },
{ "Type", 120 },
{ "DisableSync", 99 },
{ "ExternalTimestamp", 120 },
{ "ExternalTimestampType", 120 },
 };
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Integration Mappings";
			}
		}

		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };
			}
		}
		/// <summary>
		/// Removes New from the base grid toolbar, so mappings are created through the parent flows
		/// instead. Cleanup runs after the removal.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var newConfig = base.GridTopToolbar();
			newConfig.RemoveBy("New").Cleanup();
			return newConfig;
		}
		/// <summary>
		/// Edit state that opens the parent's editor instead of this view. The view comes from the
		/// row's EditorViewType, the command from EditParentCommand ("EDIT"), and ParentID is sent
		/// under the key named by MapParentIDToOnEdit. For example, if the parent type's first
		/// primary key is "XID", ParentID is passed as XID.
		/// </summary>
		public StateConfiguration EditParentDynamic {
			get {
				var banana = Edit;
				banana.Command = "EDITPARENTDYNAMIC";
				banana.GetViewNameFromPropertyName = "EditorViewType";

				banana.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
				banana.GetCommandFromPropertyName = "EditParentCommand";
				banana.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
				return banana;
			}
		}
		public override string EditFormTitle
			{
				get
				{
					return "Edit Integration Mapping: {{Title}}";
				} 
			}

		
		
		/// <summary>
		/// Starts from OverrideNewFormItems, or from the adjusted NewFormFields when no override is
		/// set. It drops the parent fields and appends a tab group holding the logs subview
		/// (FORINTEGRATIONMAPPING) and the modifiable tab keyed by IntegrationMappingID.
		/// AdjustEditForm later finds this tab group through GetFirstTabs.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				var newFormItems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				newFormItems.RemoveBy("ParentID");
				newFormItems.RemoveBy("ParentSystemClassID");
				newFormItems.Add(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>() {SubviewConfiguration.SimpleAsFit("Integration Mapping Logs", typeof(IntegrationMappingLogView), "FORINTEGRATIONMAPPING"), GetModifiableTab("IntegrationMappingID") } });
				return newFormItems;
			}
		}
		
		/// <summary>
		/// Adds the four audit fields to the new-form extras, with Contains checks so no field is
		/// listed twice. For example, {"IntegrationMappingID"} becomes five entries.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get {
				string[] addtional = NewFormAdditionalDataFields;
				var dataFields = addtional.ToList();
				if (!dataFields.Contains("Created")) dataFields.Add("Created");
				if (!dataFields.Contains("CreatedBy")) dataFields.Add("CreatedBy");
				if (!dataFields.Contains("Modified")) dataFields.Add("Modified");
				if (!dataFields.Contains("ModifiedBy")) dataFields.Add("ModifiedBy");
				addtional = dataFields.ToArray();
				return addtional;
			}
		}
		
		public override string NewFormTitle
			{
				get
				{
					return "Add Integration Mapping";
				} 
			}
		
		
		
		/// <summary>
		/// Field order for the new form. EditFormFields reuses this list, minus the parent fields.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get {
				return new List<LayoutFieldConfiguration>()  { FieldConfiguration.Auto("IntegrationCode"),FieldConfiguration.Auto("ParentID"),FieldConfiguration.Auto("ParentSystemClassID"),FieldConfiguration.Auto("Namespace"),FieldConfiguration.Auto("Key"),FieldConfiguration.Auto("Value"),FieldConfiguration.Auto("Type"),FieldConfiguration.Auto("DisableSync"),FieldConfiguration.Auto("ExternalTimestamp"),FieldConfiguration.Auto("ExternalTimestampType"),FieldConfiguration.Auto("Title") };
			}
		}
		
		/// <summary>
		/// Sends the primary key with the form data even though the form has no field for it.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
			{
				get
				{
					return new string[] { "IntegrationMappingID" };
				} 
			}

		

		/// <summary>
		/// Picker used by the ParentFinder link to attach a mapping to a chosen parent.
		/// </summary>
		public class ParentFinderView : Platform.Application.Views.ParentFinderView<IntegrationMapping, IntegrationMapping>
		{
			/// <summary>
			/// Builds a mapping from the parameters, sets its parent from the selection, and saves
			/// it through App.Update.
			/// </summary>
			public override ValidationResultCollection OnSelect(Guid ParentID, Int32 ParentSystemClassID, ParameterDictionary Parameters) {
				IntegrationMapping  thingInstance = IntegrationMapping.App.New(Parameters);
				thingInstance.ParentID = ParentID;
				thingInstance.ParentSystemClassID = ParentSystemClassID;
				// The key comes from PrimaryKeyID and falls back to Guid.Empty when that parameter
				// is absent.
				thingInstance.IntegrationMappingID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
				return IntegrationMapping.App.Update(thingInstance);
			}

			public override List<Type> OperatingOnTypes { get { return new List<Type>() { typeof(IntegrationMapping)  }; } }

			/// <summary>
			/// Tells the pick-list creator to build IntegrationMapping records.
			/// </summary>
			public class CreateByPickList : CreateByPickListBase
			{
				public override Type TargetType
				{ get { return typeof(IntegrationMapping); } }
			}

		}

		/// <summary>
		/// Join-style view over mappings that repeats the entity's fields and adds ParentTitle,
		/// labelled "Parent". It wires creation and update to IntegrationMapping.App methods.
		/// </summary>
		public class NiceView : Galsanex.Common.Admin.Views.NiceOpenJoinCrudViewBase<IntegrationMapping, IntegrationMapping.Full, IntegrationMapping.App, tw_IntegrationMapping, global::System.Guid, Galsanex.Platform.Application.IntegrationMapping, Galsanex.Platform.Application.IntegrationMapping.Composite, global::System.Guid, Galsanex.Platform.Application.Views.IntegrationMappingView.NiceView >
		{
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewGuid)]
			[IsRequired]
			[NiceName("Integration Mapping")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual System.Guid IntegrationMappingID { get; set; }
			[IsRequired]
			[NiceName("Integration Code")]
			[Sortable]
			[DataField]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual System.String IntegrationCode { get; set; }
			[IsRequired]
			[NiceName("Namespace")]
			[Sortable]
			[DataField]
			[Searchable]
			[StringLength(255)]
			[NewValue("")]
			public virtual System.String Namespace { get; set; }
			[NiceName("Key")]
			[Sortable]
			[DataField]
			[Searchable]
			[StringLength(512)]
			[NewValue("")]
			public virtual System.String Key { get; set; }
			[NiceName("Value")]
			[DataField]
			[Searchable]
			[IsTextArea]
			[NewValue("")]
			public virtual System.String Value { get; set; }
			[NiceName("Type")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Int32? Type { get; set; }
			[IsRequired]
			[NiceName("Disable Sync")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual System.Boolean DisableSync { get; set; }
			[NiceName("External Timestamp")]
			[Sortable]
			[DataField]
			[Searchable]
			[StringLength(150)]
			[NewValue("")]
			public virtual System.String ExternalTimestamp { get; set; }
			[NiceName("External Timestamp Type")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Int32? ExternalTimestampType { get; set; }
			[IsRequired]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[NewValue(NewValue.SpecialValue.Now)]
			public virtual System.DateTime Created { get; set; }
			[NiceName("Created By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual System.Guid? CreatedBy { get; set; }
			[IsRequired]
			[NiceName("Modified")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[NewValue(NewValue.SpecialValue.Now)]
			public virtual System.DateTime Modified { get; set; }
			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual System.Guid? ModifiedBy { get; set; }
			[NiceName("Title")]
			[Sortable]
			[DataField]
			[Searchable]
			[StringLength(150)]
			[NewValue("")]
			public virtual System.String Title { get; set; }


			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }

			#region AUTO-GENERATED Controller Methods
			/// <summary>
			/// Adds IntegrationMapping to the operating types of the base grid state.
			/// </summary>
			public override StateConfiguration Grid { get { var x = base.Grid; x.OperatingOnTypes.Add(typeof(IntegrationMapping)); return x; } }
			/// <summary>
			/// Unless overridden, the grid loads through SearchComposites(Guid, QueryModifier),
			/// found by reflection. GetMethod returns null if that exact signature is not present.
			/// </summary>
			public override MethodConfiguration GridMethodConfiguration { get { return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(IntegrationMapping.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) })); } }
			#endregion

			#region AUTO-GENERATED Relationship-Based Middleware Configurations
			/// <summary>
			/// These overrides have empty setters, so every value here is fixed and assignments
			/// have no effect.
			/// </summary>
			public override Type MainViewType {
				get { return typeof(IntegrationMappingView); }
				set { }
			}
			public override Type JoinConcernViewType {
				get { return typeof(IntegrationMappingView); }
				set { }
			}
			/// <summary>
			/// Title property name used by the join; the same name appears in the unused parameter
			/// map in NewForParentForm.
			/// </summary>
			public override string JoinConcernTitlePropertyName {
				get { return "IntegrationMappingTitle"; }
				set { }
			}
			public override string QuickAddEmptyStringErrorMessage {
				get { return "Please provide an Integration Mapping!"; }
				set { }
			}
			public override string QuickSaveMask {
				get { return "Saving Integration Mapping"; }
				set { }
			}
			public override string AddLinkText {
				get { return "[+] Add Integration Mapping..."; }
				set { }
			}
			/// <summary>
			/// Method groups bound to IntegrationMapping.App. Their signatures must match these
			/// Func types exactly, or the code will not compile.
			/// </summary>
			public override Func<Guid, int, IntegrationMapping> MethodForNewJoinObject {
				get { return IntegrationMapping.App.New; }
				set { }
			}
			public override Func<IntegrationMapping, ValidationResultCollection> MethodForUpdateJoinObject {
				get { return IntegrationMapping.App.Update; }
				set { }
			}
			public override Func<Guid, int, string, IntegrationMapping.Composite> MethodForNewComposite {
				get { return IntegrationMapping.App.NewComposite; }
				set { }
			}
			public override Func<IntegrationMapping.Composite, ValidationResultCollection> MethodForUpdateComposite {
				get { return IntegrationMapping.App.UpdateComposite; }
				set { }
			}
			#endregion
		}
	}
}
