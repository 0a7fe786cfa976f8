/*
 * Configures the admin screens for IntegrationSyncDetail records. Each record points at a parent
 * record through a Guid ParentID and an int ParentSystemClassID. The column properties feed the
 * grid, add and edit forms. ParentFinderView and SaveParentFinderNew attach a detail to a parent
 * chosen or created in another window by setting those two fields and calling
 * IntegrationSyncDetail.App.Update. The ForParent members start from the base Grid, New, Edit and
 * Delete configurations, rename their commands and strip the parent columns. EditParentDynamic
 * reads per-row helper columns to open each parent's own editor. NiceView binds the join-view base
 * to IntegrationSyncDetail.App's factory and update methods.
 */
using System;
using System.Linq;
using System.Web;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
	public class IntegrationSyncDetailView : CrudViewBaseSimple<IntegrationSyncDetail, IntegrationSyncDetail.Full, IntegrationSyncDetail.App, tw_IntegrationSyncDetail, Guid>
	{

		/// <summary>
		/// Finder window launched by the ParentFinder link. On selection it saves a detail whose
		/// parent is the chosen record.
		/// </summary>
		public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<IntegrationSyncDetail, IntegrationSyncDetail>
		{
			public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
			{
				// The record starts from the incoming parameters. Only the parent fields and the
				// ID are overwritten afterwards.
				IntegrationSyncDetail Object = IntegrationSyncDetail.App.New(Parameters);
				Object.ParentID = ParentID;
				Object.ParentSystemClassID = ParentSystemClassID;
				// A missing PrimaryKeyID gives Guid.Empty. Update's ValidationResultCollection is
				// returned unchanged, so failures reach the caller.
				Object.IntegrationSyncDetailID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
				return IntegrationSyncDetail.App.Update(Object);
			}

			/// <summary>
			/// Builds a new one-element list on every read, so callers may change it without
			/// affecting later reads.
			/// </summary>
			public override List<Type> OperatingOnTypes
			{
				get
				{
					List<Type> Types = new List<Type>();
					Types.Add(typeof(IntegrationSyncDetail));
					return Types;
				}
			}

			public class CreateByPickList : CreateByPickListBase
			{
				public override Type TargetType
				{
					get
					{
						return typeof(IntegrationSyncDetail);
					}
				}
			}
		}

		#region Columns


		/// <summary>
		/// Shown in the main grid at width 200. ForParentForm removes it from the columns and data
		/// fields.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[DoNotEncode]
		[NiceName("Item Title")]
		public string ParentTitle
		{
			get;
			set;
		}

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Item Type")]
		public string ParentSystemClassTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Read from the row's ParentSystemClassID through the transform object, not from the
		/// ParentSystemClassID property. The empty setter discards any assigned value.
		/// EditParentDynamic names this property to choose which view to open.
		/// </summary>
		[DataField]
		public Type EditorViewType
		{
			get
			{
				return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
			}
			set
			{
			}
		}

		/// <summary>
		/// Constant command handed to the parent's editor by EditParentDynamic, so that editor
		/// opens in its EDIT state.
		/// </summary>
		[DataField]
		public string EditParentCommand
		{
			get
			{
				return "EDIT";
			}
		}

		[DataField]
		public string MapParentIDToOnEdit
		{
			// Gives the name under which EditParentDynamic passes ParentID, which is the first
			// primary key name of the parent's type. For example, a parent class whose
			// PrimaryKeyNames are { "OrderID" } makes ParentID arrive in its editor as OrderID.
			// Returns null when the class ID is null, the class has no type, the type is not an
			// IGalsanexLinqObject, or it has no key names.
			get
			{
				var classID = GetFromTransformObject<int?>("ParentSystemClassID");

                if (classID != null)
                {
                    var type = SystemClass.App.GetType(classID.Value);

                    if (type != null)
                    {
                        // Activator.CreateInstance needs a public parameterless constructor and
                        // throws without one. The "as" cast yields null for any type that is not
                        // an IGalsanexLinqObject.
                        var instance = Activator.CreateInstance(type) as IGalsanexLinqObject;

                        if (instance != null)
                        {
                            var primary_keys = instance.PrimaryKeyNames;

                            // Only the first key name is used, so a parent type with several key
                            // names receives ParentID under the first name alone.
                            if (primary_keys.Length > 0)
                            {
                                return primary_keys[0];
                            }
                        }
                    }
                }


                return null;
			}
			set
			{
			}
		}


		/// <summary>
		/// New records get a fresh Guid. The field is hidden and disabled.
		/// NewFormAdditionalDataFields requests it, and EditFormFields shows it in a modifiable
		/// fieldset.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[NiceName("Integration Sync Detail")]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid IntegrationSyncDetailID
		{
			get;
			set;
		}

		[NiceName("Parent")]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid ParentID
		{
			get;
			set;
		}

		/// <summary>
		/// Chosen from the SystemClass pick list, loaded remotely. The foreign key maps
		/// SystemClass.Title into ParentSystemClassTitle. The grid's initial sort is ascending on
		/// this value.
		/// </summary>
		[NiceName("Type of Parent")]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Remote)]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
		public virtual Int32 ParentSystemClassID
		{
			get;
			set;
		}

		[NiceName("Occurred At")]
		[IsRequired]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTime)]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[ManagedDate]
		public virtual DateTime OccurredAt
		{
			get;
			set;
		}

		[NiceName("Status")]
		[StringLength(50)]
		[NewValue("")]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual String Status
		{
			get;
			set;
		}

		[NiceName("Status Log")]
		[NewValue("")]
		[IsTextArea]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual String StatusLog
		{
			get;
			set;
		}

		[NiceName("Notes")]
		[NewValue("")]
		[IsTextArea]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual String Notes
		{
			get;
			set;
		}

		[NiceName("Username")]
		[StringLength(100)]
		[NewValue("")]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual String Username
		{
			get;
			set;
		}

		[NiceName("Occurred Via")]
		[StringLength(50)]
		[NewValue("")]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual String OccurredVia
		{
			get;
			set;
		}

		[NiceName("Occurred Via Namespace")]
		[StringLength(255)]
		[NewValue("")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual String OccurredViaNamespace
		{
			get;
			set;
		}

		[NiceName("Occurred Via Version")]
		[StringLength(50)]
		[NewValue("")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual String OccurredViaVersion
		{
			get;
			set;
		}

		[NiceName("IP Address")]
		[StringLength(50)]
		[NewValue("")]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual String IPAddress
		{
			get;
			set;
		}

		/// <summary>
		/// New records start with IsRolledBack false unless it is set otherwise.
		/// </summary>
		[NiceName("Is Rolled Back")]
		[NewValue(false)]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual Boolean IsRolledBack
		{
			get;
			set;
		}

		/// <summary>
		/// The audit fields are disabled and absent from NewFormFields.
		/// EditFormAdditionalDataFields adds them so the edit form loads them.
		/// </summary>
		[NiceName("Created")]
		[NewValue(NewValue.SpecialValue.Now)]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual DateTime Created
		{
			get;
			set;
		}

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy
		{
			get;
			set;
		}

		[NewValue(NewValue.SpecialValue.Now)]
		[NiceName("Modified")]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual DateTime Modified
		{
			get;
			set;
		}

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy
		{
			get;
			set;
		}
		#endregion

		#region State Modifiers 
		/// <summary>
		/// Sets the types the state operates on. The list starts with IntegrationSyncDetail and
		/// gets each type TraitHelper reports. If TraitHelper returns null, the list keeps only the
		/// one type. The passed state is changed in place and returned.
		/// </summary>
		public StateConfiguration ChangeForIntegrationSyncDetail(StateConfiguration state)
		{
			List<Type> typesForSearching = new List<Type> { typeof(IntegrationSyncDetail) };

			IEnumerable<Type> TraitTypes = TraitHelper.GetOperatingOnTypesFor<IntegrationSyncDetail>();

			if (TraitTypes != null)
			{
				foreach (var type in TraitTypes)
					typesForSearching.AddTo(type);
			}

			state.OperatingOnTypes = typesForSearching;
			return state;
		}

		/// <summary>
		/// Puts ParentFinder first on the form toolbar and removes New. The entry named
		/// EditForIntegrationSyncDetailForm is renamed to EditParentDynamic, so that button opens
		/// the parent's editor. The same layout object is returned.
		/// </summary>
		public LayoutConfiguration ChangeForIntegrationSyncDetailForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.ChangePropertyName("EditForIntegrationSyncDetailForm", "EditParentDynamic");
			return layout;
		}
		#endregion


		public IntegrationSyncDetailView()
		{
		}

		/// <summary>
		/// Opens, in a window, the view whose name the row's ViewName property gives, in its NEW
		/// state. When that window returns, SaveParentFinderNew runs with every returned parameter,
		/// since "*" is listed.
		/// </summary>
		public ViewLinkConfiguration ParentFinderNew
		{
			get
			{
				var viewlink = new ViewLinkConfiguration
				{
					Command = "NEW",
					GetViewNameFromPropertyName = "ViewName",
					Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window.WithReturnAction(
						new ReturnActionConfiguration
						{
							ActionPropertyName = "SaveParentFinderNew",
							ReturnParameters = new List<string> { "*" }
						})
				};
				return viewlink;
			}
		}

		/// <summary>
		/// Return action for ParentFinderNew. It saves a detail linked to the record just created
		/// in the other window.
		/// </summary>
		public ActionConfiguration SaveParentFinderNew
		{
			get
			{
				var action = new ActionConfiguration
				{
					Command = "PARENTFINDERSAVENEW",
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
						// Both spellings of the class ID key are accepted, the upper-case one
						// first. Example: p = { SystemClassId: 12, PrimaryKeyID: g } gives a null
						// first lookup, then 12. The saved detail then has ParentID g and
						// ParentSystemClassID 12.
						var systemclass_id = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
						var parent_id = p.GetValueOr<Guid?>("PrimaryKeyID", null);

						// If either value is missing, the action reports success without saving
						// anything, so a window closed without creating a record changes no data.
						if (systemclass_id == null)
							return ValidationResult.Successful;
						if (parent_id == null)
							return ValidationResult.Successful;

						var integrationsyncdetail = IntegrationSyncDetail.App.New(p);

						integrationsyncdetail.ParentID = parent_id.Value;
						integrationsyncdetail.ParentSystemClassID = systemclass_id.Value;

						return IntegrationSyncDetail.App.Update(integrationsyncdetail);
					})
				};

				return action;
			}
		}

		/// <summary>
		/// Opens ParentFinderView in FIND state in a window. The current IntegrationSyncDetailID is
		/// mapped to the parameter ParentID.
		/// </summary>
		public ViewLinkConfiguration ParentFinder
		{
			get
			{
				var viewlink = new ViewLinkConfiguration
				{
					ViewName = typeof(ParentFinderView),
					Command = "FIND",
					Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					ParameterMapping = new ParameterMap("IntegrationSyncDetailID", "ParentID"),
				};

				return viewlink;
			}
		}

		/// <summary>
		/// Grid variant listing the details of one parent. It changes the configuration returned by
		/// Grid and loads rows through IntegrationSyncDetail.App.GetByParentID.
		/// </summary>
		public virtual StateConfiguration ForParent
		{
			get
			{
				var state = Grid;
				state.Command = "FORPARENT";
				state.LayoutCommand = "FORPARENTFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(IntegrationSyncDetail.App), "GetByParentID");
				return state;
			}
		}

		/// <summary>
		/// Layout for the ForParent grid. The parent columns are dropped from every
		/// GridConfiguration item and from DataFields, because all rows share one parent. The
		/// toolbar is reworked for editing, adding and deleting details in that context.
		/// </summary>
		public virtual LayoutConfiguration ForParentForm
		{
			get
			{
				var grid = GridForm;
				grid.LayoutCommand = "FORPARENTFORM";

                //remove fields
				grid.Items.ChangeBy(

					item => item is GridConfiguration,
					item =>
					{
						// The ChangeBy predicate has already selected GridConfiguration items, so
						// this cast is not null.
						var gridConf = item as GridConfiguration;
						gridConf.ColumnSetup.RemoveBy("ParentID");
						gridConf.ColumnSetup.RemoveBy("ParentTitle");
						gridConf.ColumnSetup.RemoveBy("ParentSystemClassTitle");
						// Double-click opens the detail itself rather than the relationship edit.
						gridConf.DoubleClickPropertyName = "EditIntegrationSyncDetail";


                        //do context menu things
                        gridConf.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditIntegrationSyncDetail", Title = "Edit Integration Sync Detail" });
						// Runs after the InsertAfter above, which placed the new entry by matching
						// Edit. The original Edit entry keeps its PropertyName and only gets a new
						// title.
						gridConf.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
						{ x.Title = "Edit Relationship to Integration Sync Detail"; return x; });

						return gridConf;
					}

				);


				AdjustGridSort(grid);


				// The columns were removed above. These names are also dropped from the requested
				// data fields.
				var datafield_list = grid.DataFields;
                //remove fields
				datafield_list.Remove("ParentID");
				datafield_list.Remove("ParentTitle");
				datafield_list.Remove("ParentSystemClassTitle");


				//add edit 
				grid.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditIntegrationSyncDetail"));

				// This rename must follow the InsertBefore above. That call finds its anchor by
				// the name Edit, which no longer exists after the rename.
				grid.TopToolbar.ChangePropertyName("Edit", "EditForParent");
				grid.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");



				// NewForParent goes to index 0, and EditParentDynamic is removed from this
				// toolbar.
				grid.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
				grid.TopToolbar.RemoveBy("EditParentDynamic");

				grid.Label = LabelConfiguration.TextOnly("Integration Sync Details");

                grid.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(grid.TopToolbar);

                // BottomToolbar can be null here, so it is checked before removing Tree.
                if (grid.BottomToolbar != null)
                {
                    grid.BottomToolbar.RemoveBy("Tree");
                }

                return grid;
			}
		}

		/// <summary>
		/// The base New state with its own commands and an icon-only label, since the text is null.
		/// </summary>
		public virtual StateConfiguration NewForParent
		{
			get
			{
				var state = New;

				state.Command = "NEWFORPARENT";
				state.LayoutCommand = "NEWFORPARENTFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return state;
			}
		}

		/// <summary>
		/// Add form for the ForParent grid. The parent fields are removed, and the ID field is
		/// wrapped in a horizontal fieldset labelled for finding or creating a detail. Focus goes
		/// to that field.
		/// </summary>
		public virtual LayoutConfiguration NewForParentForm
		{
			get
			{
				var dialog = NewForm;
				var paramMap = new ParameterMap("IntegrationSyncDetailTitle", "IntegrationSyncDetailTitle");

				dialog.LayoutCommand = "NEWFORPARENTFORM";

				dialog.Items.RemoveBy("ParentID");
				dialog.Items.RemoveBy("ParentSystemClassID");
				dialog.Items.ReplaceBy(x => x.PropertyName == "IntegrationSyncDetailID",
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Integration Sync Detail or create a new one..."),
						Layout = FieldSetLayout.Horizontal,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto("IntegrationSyncDetailID").WithSize(SizeConfiguration.Anchor95)
						}
					}
				);


				dialog.FocusPropertyName = "IntegrationSyncDetailID";

				return dialog;
			}
		}


		/// <summary>
		/// The base Edit state with its own commands and the relation-edit icon as its only label.
		/// </summary>
		public virtual StateConfiguration EditForParent
		{
			get
			{
				var state = Edit;
				state.Command = "EDITFORPARENT";
				state.LayoutCommand = "EDITFORPARENTFORM";
				state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
				return state;
			}
		}

		/// <summary>
		/// Edit form without the parent fields. MarkFirstFocusField then chooses the focus among
		/// the remaining items.
		/// </summary>
		public virtual LayoutConfiguration EditForParentForm
		{
			get
			{
				var dialog = EditForm;
				dialog.LayoutCommand = "EDITFORPARENTFORM";
				dialog.Items.RemoveBy("ParentID");
				dialog.Items.RemoveBy("ParentSystemClassID");

				MarkFirstFocusField(dialog.Items);

				return dialog;
			}
		}


		/// <summary>
		/// Same icon-only label that EditForParent uses.
		/// </summary>
		public override LabelConfiguration EditButtonLabel
		{
			get
			{
				return LabelConfiguration.IconOnly("tw-icon-edit-relation");
			}
		}

		/// <summary>
		/// Opens this same view in EDIT state in a window. A row must be selected before the link
		/// is enabled.
		/// </summary>
		public virtual ViewLinkConfiguration EditIntegrationSyncDetail
		{
			get
			{
				var viewlink = new ViewLinkConfiguration
				{
					ViewName = typeof(IntegrationSyncDetailView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Integration Sync Detail", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
				return viewlink;
			}
		}

		/// <summary>
		/// IgnoreParameters "*" drops every incoming parameter, so nothing from the calling screen
		/// seeds the new record.
		/// </summary>
		public virtual ViewLinkConfiguration NewIntegrationSyncDetail
		{
			get
			{
				var viewlink = new ViewLinkConfiguration
				{
					ViewName = typeof(IntegrationSyncDetailView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New IntegrationSyncDetail", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*" }
				};
				return viewlink;
			}
		}

		/// <summary>
		/// The base Delete action with its own command and no label text, leaving the icon.
		/// </summary>
		public ActionConfiguration DeleteForParent
		{
			get
			{

				var action = Delete;
				action.Command = "DELETEFORPARENT";
				action.Label.Text = null;

				return action;
			}
		}

		#region Crud View - Grid View
		// The GridColumns property defines which columns are to be displayed in
		// the Grid grid, and can be a way to alter the grid column display from the view
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var gridColumns = new FastColumnList();

				gridColumns.Add("IntegrationSyncDetailID");
				gridColumns.Add("ParentID");
				gridColumns.Add("ParentTitle", 200);
				// These three columns carry the per-row values that EditParentDynamic names by
				// property: the view type, the key name and the command.
				gridColumns.Add("EditorViewType");
				gridColumns.Add("MapParentIDToOnEdit");
				gridColumns.Add("EditParentCommand");
				gridColumns.Add("ParentSystemClassID");
				gridColumns.Add("ParentSystemClassTitle", 100);
				gridColumns.Add("OccurredAt", 120);
				gridColumns.Add("Status", 120);
				gridColumns.Add("StatusLog", 120);
				gridColumns.Add("Notes", 120);
				gridColumns.Add("Username", 120);
				gridColumns.Add("OccurredVia", 120);
				gridColumns.Add("OccurredViaNamespace", 120);
				gridColumns.Add("OccurredViaVersion", 120);
				gridColumns.Add("IPAddress", 120);
				gridColumns.Add("IsRolledBack", 108);
				return gridColumns;
			}
		}

		public override string GridLabelText { get { return "Integration Sync Details"; } }

		/// <summary>
		/// Ascending by parent class ID groups details of the same parent type together.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy
				{
					PropertyName = "ParentSystemClassID",
					Direction = SortDirection.Ascending
				};
			}
		}
		#endregion

		#region Crud View Grid Toolbar
		// GridTopToolbar adjusts what is put on the toolbar of the grid view
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			// The base toolbar without New, which matches the form layout where ParentFinder takes
			// its place.
			var toolbar = base.GridTopToolbar();
			toolbar.RemoveBy("New").Cleanup();
			return toolbar;
		}
		#endregion


		#region Crud View - Standard View Parts

        /// <summary>
        /// Opens the parent of the selected row. The view comes from EditorViewType and the command
        /// from EditParentCommand ("EDIT"). ParentID is passed under the name MapParentIDToOnEdit
        /// returns. Example: for a parent class whose first key is CustomerID, the parent's editor
        /// opens in EDIT with CustomerID set to the row's ParentID.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var state = Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = "EditorViewType";
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }
   
		#region Edit View
		// EditFormTitle sets the title of the EDIT form
		public override string EditFormTitle { get { return "Edit Integration Sync Detail"; } }

		// EditFormFields defines each input field for the EDIT form
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// NewFormFields builds a new list on each call, so the removals below do not
				// change the add form's fields.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				fields.RemoveBy("ParentID");
				fields.RemoveBy("ParentSystemClassID");


				// The ID comes back here in a modifiable fieldset, since the edit form has no
				// other place showing it.
				fields.Add(GetModifiableFieldset("IntegrationSyncDetailID"));

				return fields;
			}
		}

		// EditFormAdditionalDataFields defines which database fields
		// are to be requested for data retrieval for the EDIT form.
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Audit fields are added only when absent, so no name is listed twice. With
				// NewFormAdditionalDataFields = { IntegrationSyncDetailID }, the result is {
				// IntegrationSyncDetailID, Created, CreatedBy, Modified, ModifiedBy }.
				var fields = NewFormAdditionalDataFields;

				var fieldsList = fields.ToList();
				if (!fieldsList.Contains("Created")) fieldsList.Add("Created");
				if (!fieldsList.Contains("CreatedBy")) fieldsList.Add("CreatedBy");
				if (!fieldsList.Contains("Modified")) fieldsList.Add("Modified");
				if (!fieldsList.Contains("ModifiedBy")) fieldsList.Add("ModifiedBy");

				fields = fieldsList.ToArray();

				return fields;
			}
		}
		#endregion
		#region New View
		// NewFormTitle sets the title of the ADD form
		public override string NewFormTitle { get { return "Add Integration Sync Detail"; } }

		// NewFormFields defines each input field for the ADD form			
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// The ID and the audit fields are left out. The ID is loaded through
				// NewFormAdditionalDataFields instead.
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("ParentID"),
					FieldConfiguration.Auto("ParentSystemClassID"),
					FieldConfiguration.Auto("OccurredAt"),
					FieldConfiguration.Auto("Status"),
					FieldConfiguration.Auto("StatusLog"),
					FieldConfiguration.Auto("Notes"),
					FieldConfiguration.Auto("Username"),
					FieldConfiguration.Auto("OccurredVia"),
					FieldConfiguration.Auto("OccurredViaNamespace"),
					FieldConfiguration.Auto("OccurredViaVersion"),
					FieldConfiguration.Auto("IPAddress"),
					FieldConfiguration.Auto("IsRolledBack"),
				};
			}
		}

		// NewFormAdditionalDataFields defines which database fields
		// are to be requested for data retrieval for the ADD form			
		public override string[] NewFormAdditionalDataFields { get { return new[] { "IntegrationSyncDetailID" }; } }
		#endregion
		#endregion



		#region Nice View
		/// <summary>
		/// Join-style view over IntegrationSyncDetail. It redeclares the columns without ParentID
		/// and ParentSystemClassID and adds ParentTitle labelled Parent.
		/// </summary>
		public class NiceView : NiceOpenJoinCrudViewBase<IntegrationSyncDetail, IntegrationSyncDetail.Full, IntegrationSyncDetail.App, tw_IntegrationSyncDetail, Guid, IntegrationSyncDetail, IntegrationSyncDetail.Composite, Guid, NiceView>
		{
			#region IntegrationSyncDetail Property Overrides

			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewGuid)]
			[NiceName("Integration Sync Detail")]
			[IsRequired]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual Guid IntegrationSyncDetailID
			{
				get;
				set;
			}

			[NiceName("Occurred At")]
			[IsRequired]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTime)]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[ManagedDate]
			public virtual DateTime OccurredAt
			{
				get;
				set;
			}

			[NiceName("Status")]
			[StringLength(50)]
			[NewValue("")]
			[IsRequired]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual String Status
			{
				get;
				set;
			}

			[NiceName("Status Log")]
			[NewValue("")]
			[IsTextArea]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual String StatusLog
			{
				get;
				set;
			}

			[NiceName("Notes")]
			[NewValue("")]
			[IsTextArea]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual String Notes
			{
				get;
				set;
			}

			[NiceName("Username")]
			[StringLength(100)]
			[NewValue("")]
			[IsRequired]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual String Username
			{
				get;
				set;
			}

			[NiceName("Occurred Via")]
			[StringLength(50)]
			[NewValue("")]
			[IsRequired]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual String OccurredVia
			{
				get;
				set;
			}

			[NiceName("Occurred Via Namespace")]
			[StringLength(255)]
			[NewValue("")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual String OccurredViaNamespace
			{
				get;
				set;
			}

			[NiceName("Occurred Via Version")]
			[StringLength(50)]
			[NewValue("")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual String OccurredViaVersion
			{
				get;
				set;
			}

			[NiceName("IP Address")]
			[StringLength(50)]
			[NewValue("")]
			[IsRequired]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			public virtual String IPAddress
			{
				get;
				set;
			}

			[NiceName("Is Rolled Back")]
			[NewValue(false)]
			[IsRequired]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			public virtual Boolean IsRolledBack
			{
				get;
				set;
			}

			[NiceName("Created")]
			[NewValue(NewValue.SpecialValue.Now)]
			[IsRequired]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual DateTime Created
			{
				get;
				set;
			}

			[NiceName("Created By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? CreatedBy
			{
				get;
				set;
			}

			[NewValue(NewValue.SpecialValue.Now)]
			[NiceName("Modified")]
			[IsRequired]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual DateTime Modified
			{
				get;
				set;
			}

			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? ModifiedBy
			{
				get;
				set;
			}
			#endregion

			[DataField]
			[NiceName("Parent")]
			public string ParentTitle
			{
				get;
				set;
			}

			public override StateConfiguration Grid
			{
				get
				{
					// The base Grid's OperatingOnTypes list gets IntegrationSyncDetail added
					// before the state is returned.
					var state = base.Grid;

					state.OperatingOnTypes.Add(typeof(IntegrationSyncDetail));

					return state;
				}
			}

			public override MethodConfiguration GridMethodConfiguration
			{
				get
				{
					// A set OverrideGridMethodConfiguration wins. Otherwise reflection picks the
					// SearchComposites overload taking exactly a Guid and a QueryModifier.
					return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(IntegrationSyncDetail.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
				}
			}

			/// <summary>
			/// Each override from here down returns a fixed value, and its empty setter discards
			/// assignments, so base code setting these has no effect.
			/// </summary>
			public override Type MainViewType
			{
				get
				{
					return typeof(IntegrationSyncDetailView);
				}
				set
				{
				}
			}

			public override Type JoinConcernViewType
			{
				get
				{
					return typeof(IntegrationSyncDetailView);
				}
				set
				{
				}
			}

			public override string JoinConcernTitlePropertyName
			{
				get
				{
					// Names the title property used for the joined record in quick add and in
					// display.
					return "IntegrationSyncDetailTitle";
				}
				set
				{
				}
			}

			public override string QuickAddEmptyStringErrorMessage
			{
				get
				{
					return "Please provide an Integration Sync Detail!";
				}
				set
				{
				}
			}

			public override string QuickSaveMask
			{
				get
				{
					return "Saving Integration Sync Detail";
				}
				set
				{
				}
			}

			public override string AddLinkText
			{
				get
				{
					return "[+] Add Integration Sync Detail...";
				}
				set
				{
				}
			}

			public override System.Func<Guid, int, IntegrationSyncDetail> MethodForNewJoinObject
			{
				// The delegate type Func<Guid, int, IntegrationSyncDetail> selects the App.New
				// overload taking a Guid and an int, not the ParameterDictionary overload used
				// elsewhere in this view.
				get
				{
					return IntegrationSyncDetail.App.New;
				}
				set
				{
				}
			}

			public override Func<IntegrationSyncDetail, ValidationResultCollection> MethodForUpdateJoinObject
			{
				get
				{
					return IntegrationSyncDetail.App.Update;
				}
				set
				{
				}
			}

			public override Func<Guid, int, string, IntegrationSyncDetail.Composite> MethodForNewComposite
			{
				// Binds the NewComposite overload taking a Guid, an int and a string, chosen by
				// the delegate's signature.
				get
				{
					return IntegrationSyncDetail.App.NewComposite;
				}
				set
				{
				}
			}

			public override Func<IntegrationSyncDetail.Composite, ValidationResultCollection> MethodForUpdateComposite
			{
				// Saves a composite through App.UpdateComposite and returns its validation results
				// to the join-view base.
				get
				{
					return IntegrationSyncDetail.App.UpdateComposite;
				}
				set
				{
				}
			}
		}
		#endregion

	}
}
