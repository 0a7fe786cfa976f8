/*
 * Configures the administration screens for Alert records. Attribute-marked properties describe
 * the fields that grids and forms read and write. Each property that returns a state, layout,
 * action or view-link configuration defines one screen or button. Screens are linked by Command
 * and LayoutCommand strings and by property names quoted in toolbars, context menus and
 * DoubleClickPropertyName, so renaming one of these properties or strings silently breaks the
 * links to it. Some read-only fields (SystemAlertTitle, EditorViewType, MapParentIDToOnEdit) are
 * computed from SystemAlertID or ParentSystemClassID in the transform object, and
 * EditParentDynamic uses them to open the parent record's own editor. Nested views handle picking
 * a parent (ParentFinderView) and joining alerts to other records (NiceView).
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Platform.Application.Data;
    using ColumnFast = Galsanex.Common.Admin.Views.FastColumnList;

    /// <summary>
    /// The generic arguments bind the view to Alert, its Full and App types, the tw_Alert data type
    /// and a Guid key. Inherited configurations such as Grid, GridForm, New, Edit, Save and Delete
    /// are the starting points that many properties below rename and reshape.
    /// </summary>
    public class AlertView : CrudViewBaseSimple<Alert, Alert.Full, Alert.App, Galsanex.Platform.Application.Data.tw_Alert, Guid>
    {
        /// <summary>The Alert records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Alert.App), "GetByParentSystemClassID"));

        /// <summary>
        /// Loaded once when the view instance is constructed, then searched on every read of
        /// SystemAlertTitle.
        /// </summary>
        private readonly List<SystemAlertBase> _system_alerts = SystemAlertBase.GetSystemAlerts();

        /// <summary>
        /// Single choice from EmailAccountPickList, with DisableNewFinder set. Being a non-nullable
        /// Guid, it holds Guid.Empty until a value is set.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(EmailAccount.EmailAccountPickList), Mode = PicklistMode.Single, DisableNewFinder = true)]
        [NiceName("Send alert from Email Account")]
        [IsRequired]
        public Guid EmailAccountID { get; set; }

        /// <summary>
        /// Carried as a data field through AdjustNewFormDataFields; none of the layouts in this
        /// class place it as an input.
        /// </summary>
        [DataField]
        [NiceName("Send Data in Email")]
        public bool SendData { get; set; }

        [DataField]
        [NiceName("System Alert")]
        public string SystemAlertTitle
        {
            // Reads SystemAlertID as a nullable Guid from the transform object and returns the
            // matching system alert's Title. If SystemAlertID is absent, or no loaded system alert
            // has that ID, the result is an empty string.
            get
            {
                var sysid = GetFromTransformObject<Guid?>("SystemAlertID");
                if (sysid != null)
                {
                    // If several system alerts share the ID, the first one in list order wins.
                    var sys = _system_alerts.Where(x => x.SystemAlertID == sysid.Value).FirstOrDefault();
                    if (sys != null) return sys.Title;
                }
                return "";
            }
            // The empty setter drops any posted value, so the title is always recomputed by the
            // getter.
            set { }
        }

        /// <summary>
        /// Picked from the general system alert list. SaveGeneralAlert and SaveGeneralAlertAndClose
        /// pair it with SystemAlertID when saving.
        /// </summary>
        [DataField]
        [NiceName("Alert On")]
        [GeneralSystemAlertsPickList]
        public Guid? GeneralSystemAlertID { get; set; }

        /// <summary>
        /// Filled by the data source. The OutputType input in AdjustNewFormItems displays it
        /// through the {{OutputTypeTitle}} template.
        /// </summary>
        [DataField]
        public string OutputTypeTitle { get; set; }

        /// <summary>
        /// Starts from the adjusted Grid state but loads rows through Alert.App.GetGeneralAlerts.
        /// The LayoutCommand must equal the one set in GeneralAlertsForm, or the state finds no
        /// layout.
        /// </summary>
        public StateConfiguration GeneralAlerts
        {
            get
            {
                StateConfiguration config = RunAdjustment(Grid);
                config.Command = "GENERALALERTS";
                config.LayoutCommand = "GENERALALERTSFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(Alert.App), "GetGeneralAlerts");
                config.Label = LabelConfiguration.TextOnly("General Alerts");
                return config;
            }
        }

        /// <summary>
        /// Built from an empty StateConfiguration rather than the inherited New state. It opens
        /// NEWGENERALALERTFORM in a window, with data from Alert.App.New.
        /// </summary>
        public StateConfiguration NewGeneralAlert
        {
            get
            {
                StateConfiguration config = new StateConfiguration();
                config.Command = "NEWGENERALALERT";
                config.LayoutCommand = "NEWGENERALALERTFORM";
                config.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");
                config.Method = MethodConfiguration.MethodInvoke(typeof(Alert.App), "New");
                config.Launch = LaunchConfiguration.Window;
                return config;
            }
        }

        /// <summary>
        /// Enabled only while a row is selected. The selected row's PrimaryKeyID is paired with
        /// AlertID so that Alert.App.GetEmailAlert loads that alert. GeneralAlertsForm also uses
        /// this property as the grid's double-click target.
        /// </summary>
        public StateConfiguration EditGeneralAlert
        {
            get
            {
                StateConfiguration config = new StateConfiguration();
                config.Command = "EDITGENERALALERT";
                config.LayoutCommand = "EDITGENERALALERTFORM";
                config.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                config.Method = MethodConfiguration.MethodInvoke(typeof(Alert.App), "GetEmailAlert");
                config.Launch = LaunchConfiguration.Window;
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                config.ParameterMapping = new ParameterMap("AlertID", "PrimaryKeyID");

                return config;
            }
        }

        /// <summary>
        /// Extends the inherited Save action. A null ParameterMapping is replaced by an empty map
        /// before AddTo, so the GeneralSystemAlertID to SystemAlertID pair is added alongside any
        /// pairs Save already carried instead of failing on null.
        /// </summary>
        public ActionConfiguration SaveGeneralAlert
        {
            get
            {
                ActionConfiguration config = Save;
                config.Command = "SAVEGENERALALERT";
                config.ParameterMapping = (config.ParameterMapping ?? new ParameterMap()).AddTo("GeneralSystemAlertID", "SystemAlertID");
                return config;
            }
        }

        /// <summary>
        /// Same mapping as SaveGeneralAlert, applied to the inherited SaveAndClose action.
        /// </summary>
        public ActionConfiguration SaveGeneralAlertAndClose
        {
            get
            {
                ActionConfiguration config = SaveAndClose;
                config.Command = "SAVEGENERALALERTANDCLOSE";
                config.ParameterMapping = (config.ParameterMapping ?? new ParameterMap()).AddTo("GeneralSystemAlertID", "SystemAlertID");
                return config;
            }
        }

        /// <summary>
        /// Every row loads six data fields, but the grid shows only three, each 300 wide; AlertID
        /// and EmailAccountTitle travel with the row without being shown. The toolbar entries quote
        /// the property names NewGeneralAlert, EditGeneralAlert and Delete.
        /// </summary>
        public LayoutConfiguration GeneralAlertsForm
        {
            get
            {
                FormConfiguration config = new FormConfiguration();
                config.LayoutCommand = "GENERALALERTSFORM";
                config.Label = LabelConfiguration.TextOnly("General Alerts");
                config.DataFields = new List<string>() { "PrimaryKeyID", "AlertID", "SystemAlertTitle", "DistributionListTitle", "OutputType", "EmailAccountTitle" };
                config.ListenForDataChanges = true;
                config.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("NewGeneralAlert"),
                    ToolbarItemConfiguration.Action("EditGeneralAlert"),
                    ToolbarItemConfiguration.Action("Delete"),
                    ToolbarItemConfiguration.Search
                };
                config.Items = new List<LayoutFieldConfiguration>()
                {
                    new GridConfiguration()
                    {
                        DoubleClickPropertyName = "EditGeneralAlert",
                        ColumnSetup = new List<GridColumnConfiguration>()
                        {
                            GridColumnConfiguration.Simple("SystemAlertTitle",300),
                            GridColumnConfiguration.Simple("DistributionListTitle",300),
                            GridColumnConfiguration.Simple("OutputType",300)
                        }
                    }
                };
                config.BottomToolbar = new List<ToolbarItemConfiguration>()
                {
                    PagingConfiguration.DefaultOn
                };

                return config;
            }
        }

        /// <summary>
        /// Arranges the four inputs as two full-width rows of two. The user picks
        /// GeneralSystemAlertID rather than SystemAlertID; the save actions' mapping carries the
        /// choice over to SystemAlertID.
        /// </summary>
        public LayoutConfiguration NewGeneralAlertForm
        {
            get
            {
                FormConfiguration config = new FormConfiguration();
                config.LayoutCommand = "NEWGENERALALERTFORM";
                config.Label = LabelConfiguration.TextOnly("New General Alert");
                config.DataFields = new List<string>() { "PrimaryKeyID", "AlertID", "GeneralSystemAlertID", "DistributionListID", "OutputType", "EmailAccountID" };
                config.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("SaveGeneralAlert"),
                    ToolbarItemConfiguration.Action("SaveGeneralAlertAndClose"),
                    ToolbarItemConfiguration.Action("Close")
                };
                config.Items = new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("GeneralSystemAlertID"),
                        FieldConfiguration.Auto("DistributionListID")
                    }),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("OutputType"),
                        FieldConfiguration.Auto("EmailAccountID")
                    })
                };
                return config;
            }
        }

        /// <summary>
        /// Shows the same four inputs as the new form, stacked one per line without containers.
        /// </summary>
        public LayoutConfiguration EditGeneralAlertForm
        {
            get
            {
                FormConfiguration config = new FormConfiguration();
                config.LayoutCommand = "EDITGENERALALERTFORM";
                config.Label = LabelConfiguration.TextOnly("Edit General Alert");
                config.DataFields = new List<string>() { "AlertID", "GeneralSystemAlertID", "DistributionListID", "OutputType", "EmailAccountID" };
                config.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("SaveGeneralAlert"),
                    ToolbarItemConfiguration.Action("SaveGeneralAlertAndClose"),
                    ToolbarItemConfiguration.Action("Close")
                };
                config.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("GeneralSystemAlertID"),
                    FieldConfiguration.Auto("DistributionListID"),
                    FieldConfiguration.Auto("OutputType"),
                    FieldConfiguration.Auto("EmailAccountID")
                };
                return config;
            }
        }

		/// <summary>
		/// Overrides the inherited save target, sending saves to
		/// Alert.App.UpdateAlertForEmailAlert.
		/// </summary>
		public override MethodConfiguration SaveMethodConfiguration
		{
			get
			{
                return MethodConfiguration.MethodInvoke(typeof(Alert.App), "UpdateAlertForEmailAlert");
            }
		}

        /// <summary>
        /// Loads records for editing through the same method that EditGeneralAlert invokes.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Alert.App), "GetEmailAlert");
            }
        }

        /// <summary>
        /// Delegates to the new-form version, so the edit and new forms receive the same extra data
        /// fields.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return AdjustNewFormDataFields(DataFields);
        }

        /// <summary>
        /// Delegates to the new-form version, so the edit and new forms share one item layout.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return AdjustNewFormItems(Fields);
        }

        /// <summary>
        /// Initial values for a new record come from Alert.App.GetNewEmailAlert.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Alert.App), "GetNewEmailAlert");
            }
        }

		/// <summary>
		/// Ignores the incoming Fields and returns a fresh two-row layout. The first row holds
		/// SystemAlertID and OutputType, the second DistributionListID and EmailAccountID.
		/// ComparisonData, ParentID and ParentSystemClassID are not part of it. EditFormFields also
		/// starts from this result.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
            List<LayoutFieldConfiguration> list = new List<LayoutFieldConfiguration>();

            // Each input shows its computed title through a template. This is why
            // AdjustNewFormDataFields appends SystemAlertTitle and OutputTypeTitle; without them
            // the templates would have nothing to render.
            list.Add(new Fast.Horizontal(new Fast.Fields.Horizontal()
            {
                FieldConfiguration.Auto("SystemAlertID")
                   .WithTemplate("{{SystemAlertTitle}}"),
                FieldConfiguration.Auto("OutputType")
                   .WithTemplate("{{OutputTypeTitle}}")
            }));

            // The plain string adds DistributionListID with default sizing, while the pair form
            // gives EmailAccountID a size of 180.
            list.Add(new Fast.Horizontal(new Fast.Fields.Horizontal()
            {
                "DistributionListID",
                {180, "EmailAccountID" }
            }));
            return list;

		}

		/// <summary>
		/// Appends four names to the caller's list in place and returns that same list. Calling it
		/// twice on one list adds the names twice.
		/// </summary>
		public override List<string> AdjustNewFormDataFields(List<string> DataFields)
		{
            DataFields.AddRange(new List<String>() { "EmailAccountID", "SendData", "OutputTypeTitle", "SystemAlertTitle" });
			return DataFields;
		}

		/// <summary>
		/// Replaces the columns of the first grid found in the form with DistributionListTitle
		/// (400) and OutputType (200). It also removes EditForParent from the top toolbar. If the
		/// form contains no grid, only the toolbar changes.
		/// </summary>
		public LayoutConfiguration ChangeForParentForm(LayoutConfiguration form)
		{
            //change configuration of grid
            GridConfiguration grid = form.Items.Find(x => x is GridConfiguration) as GridConfiguration;
            if (grid != null)
            {
                grid.ColumnSetup = new ColumnFast()
                {
                    {"DistributionListTitle",400},
                    {"OutputType",200}
                };
            }

            form.TopToolbar.RemoveBy("EditForParent");
            return form;
		}

		/// <summary>
		/// Filled by the data source; searchable and sortable, and shown as the Item Title column.
		/// </summary>
		[DataField, Sortable, Searchable, DoNotEncode, NiceName("Item Title")]
		public string ParentTitle
		{
			get;
			set;
		}
		[DataField, Sortable, Searchable, NiceName("Item Type")]
		public string ParentSystemClassTitle
		{
			get;
			set;
		}
		/// <summary>
		/// Asks TraitHelper for the editor view type of ParentSystemClassID. EditParentDynamic
		/// reads this value to choose which view to open. The setter ignores writes.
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
		/// Always EDIT. EditParentDynamic reads it as the command to run in the parent's editor.
		/// </summary>
		[DataField]
		public string EditParentCommand
		{
			get
			{
				return "EDIT";
			}
		}

		/// <summary>
		/// EditParentDynamic uses this value to name the parameter that carries ParentID into the
		/// parent's editor. For example, key names of ["A", "B"] yield "A".
		/// </summary>
		[DataField]
		public string MapParentIDToOnEdit
		{
			get
			{
				// Resolves the parent's class and creates an instance only to read its first
				// primary key name. Returns null when ParentSystemClassID is null, the type is
				// unknown, the instance is not an IGalsanexLinqObject, or it has no key names.
				// Activator.CreateInstance throws if the type has no parameterless constructor.
				var parentSystemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
				if (parentSystemClassID != null)
				{
					var parentSystemClass = SystemClass.App.GetType(parentSystemClassID.Value);
					if (parentSystemClass != null)
					{
						var parentSystemClassInstance = Activator.CreateInstance(parentSystemClass) as IGalsanexLinqObject;
						if (parentSystemClassInstance != null)
						{
							var keyNames = parentSystemClassInstance.PrimaryKeyNames;
							if (keyNames.Length > 0) return keyNames[0];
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
		/// The key receives a new Guid on creation. It stays hidden and disabled, but remains in
		/// the grid as a zero-width column.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Alert")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid AlertID { get; set; }
		/// <summary>
		/// Required; SystemAlertTitle derives its text from this value.
		/// </summary>
		[IsRequired]
		[NiceName("System Alert")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[SystemAlertsPickList]
		public virtual System.Guid SystemAlertID { get; set; }
		/// <summary>
		/// At most 50 characters, starting as an empty string. Grids sort ascending by this field
		/// at first.
		/// </summary>
		[IsRequired]
		[NiceName("Output Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		[SystemAlertOutputTypePickList]
		public virtual System.String OutputType { get; set; }

		/// <summary>
		/// The ForeignKey attribute draws DistributionList.Title into DistributionListTitle.
		/// ForDistributionList matches its rows through this field.
		/// </summary>
		[PicklistField(PicklistName = typeof(DistributionList.DistributionListPickList), Mode = PicklistMode.Single)]
		[ForeignKey(typeof(DistributionList), "Title", "DistributionListTitle", "DistributionList")]
		[IsRequired]
		[NiceName("Distribution List")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid DistributionListID { get; set; }
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Distribution List")]
		public string DistributionListTitle { get; set; }
		/// <summary>
		/// Together with ParentSystemClassID, this identifies the owning record, which may be of
		/// any class. SaveParentFinderNew and ParentFinderView.OnSelect set both fields together.
		/// </summary>
		[NiceName("Item Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Nullable<System.Guid> ParentID { get; set; }
		/// <summary>
		/// EditorViewType and MapParentIDToOnEdit are computed from this value, so a null here
		/// leaves EditParentDynamic without a target view or key name.
		/// </summary>
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Full)]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
		[NiceName("Item Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Nullable<System.Int32> ParentSystemClassID { get; set; }
		/// <summary>
		/// Required, but starts as an empty string.
		/// </summary>
		[IsRequired]
		[NiceName("Comparison Data")]
		[DataField]
		[DoNotEncode]
		[IsTextArea]
		[Searchable]
		[NewValue("")]
		public virtual System.String ComparisonData { get; set; }



		/// <summary>
		/// Created and Modified default to the UTC time at creation and cannot be edited. They,
		/// along with the creator and modifier fields, are loaded only on the edit form through
		/// EditFormAdditionalDataFields.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual System.DateTime Created { get; set; }
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual System.DateTime Modified { get; set; }
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }




		/// <summary>
		/// Replaces the state's OperatingOnTypes with Alert plus any extra types TraitHelper
		/// reports for Alert. When TraitHelper returns null, the list holds only Alert.
		/// </summary>
		public StateConfiguration ChangeForAlert(StateConfiguration state)
		{
			List<Type> ListOfTypesToUse = new List<Type>() { typeof(Alert) };
			var extraTypes = TraitHelper.GetOperatingOnTypesFor<Alert>();
			if (extraTypes != null)
				foreach (var type in extraTypes) ListOfTypesToUse.AddTo(type);
			state.OperatingOnTypes = ListOfTypesToUse;
			return state;
		}

		/// <summary>
		/// Puts the ParentFinder button first, removes New and repoints EditForAlertForm to
		/// EditParentDynamic. Because the insert happens before the removal, ParentFinder stays at
		/// the front.
		/// </summary>
		public LayoutConfiguration ChangeForAlertForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.ChangePropertyName("EditForAlertForm", "EditParentDynamic");
			return layout;
		}
		/// <summary>
		/// The target view is read from each row's ViewName property and opened in a window with
		/// the NEW command. When it returns, every returned parameter ("*") is passed to the
		/// SaveParentFinderNew action.
		/// </summary>
		public ViewLinkConfiguration ParentFinderNew
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration()
				{
					Command = "NEW",
					GetViewNameFromPropertyName = "ViewName",
					Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration()
					{
						ActionPropertyName = "SaveParentFinderNew",
						ReturnParameters = new List<string>() { "*" }
					})
				};
				return config;
			}
		}
		/// <summary>
		/// Creates an Alert from the returned parameters and attaches it to the record just
		/// created. For example, SystemClassId 12 and PrimaryKeyID g give a new Alert with
		/// ParentSystemClassID 12 and ParentID g, which is then saved through Alert.App.Update.
		/// </summary>
		public ActionConfiguration SaveParentFinderNew
		{
			get
			{
				ActionConfiguration config = new ActionConfiguration()
				{
					Command = "PARENTFINDERSAVENEW",
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
					{
						// Reads SystemClassID first; if that key is missing or null, the ??
						// operator falls through to the SystemClassId spelling.
						var systemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
						Guid? primaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID", null);
						// If either value is missing, no Alert is created and the action still
						// reports success.
						if (systemClassID == null) return ValidationResult.Successful;
						if (primaryKeyID == null) return ValidationResult.Successful;
						var value = Alert.App.New(p);
						value.ParentID = primaryKeyID.Value;
						value.ParentSystemClassID = systemClassID.Value;
						return Alert.App.Update(value);
					})
				};
				return config;
			}
		}
		/// <summary>
		/// Opens the nested ParentFinderView in a window with the FIND command, pairing AlertID
		/// with ParentID.
		/// </summary>
		public ViewLinkConfiguration ParentFinder
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();
				config.ViewName = typeof(ParentFinderView);
				config.Command = "FIND";
				config.Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew");
				config.Launch = LaunchConfiguration.Window;
				config.ParameterMapping = new ParameterMap("AlertID", "ParentID");
				return config;
			}
		}
		/// <summary>
		/// The grid state for one distribution list. Rows come from
		/// Alert.App.GetByDistributionListID and are matched to the open list through
		/// DistributionListID.
		/// </summary>
		public virtual StateConfiguration ForDistributionList
		{
			get
			{
				StateConfiguration config = RunAdjustment(Grid);
				config.Command = "FORDISTRIBUTIONLIST";
				config.LayoutCommand = "FORDISTRIBUTIONLISTFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Alert.App), "GetByDistributionListID");
				config.OperatingOnTypeMatchPropertyName = "DistributionListID";
				return config;

			}
		}
		/// <summary>
		/// The DistributionListTitle column is removed, since every row belongs to the same list.
		/// The Delete context item is relabelled Remove and pointed at DeleteForDistributionList,
		/// and a double-click opens the parent's editor. A default sort is applied only when none
		/// is already set. Focus is computed last, so it reflects the final items.
		/// </summary>
		public virtual LayoutConfiguration ForDistributionListForm
		{
			get
			{
				LayoutConfiguration layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORDISTRIBUTIONLISTFORM";
				layout.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					GridConfiguration grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("DistributionListTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = "DeleteForDistributionList";
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = "EditParentDynamic";
					return grid;
				});
				if (null == layout.InitialSort) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForDistributionList");
				layout.Label = LabelConfiguration.TextOnly("Alerts");
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;

			}
		}
		/// <summary>
		/// Header text for the add form; the template prints the Title found under __view.
		/// </summary>
		[TemplateField]
		public string NewForDistributionListTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Alert to Distribution List <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		/// <summary>
		/// Extends the adjusted New state with its own commands and an icon-only label.
		/// </summary>
		public virtual StateConfiguration NewForDistributionList
		{
			get
			{
				StateConfiguration config = RunAdjustment(New);
				config.Command = "NEWFORDISTRIBUTIONLIST";
				config.LayoutCommand = "NEWFORDISTRIBUTIONLISTFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;

			}
		}
		/// <summary>
		/// The DistributionListID input is removed and a header template is placed first. AlertID
		/// is wrapped in a fieldset, found by property name, so the earlier insert does not affect
		/// it. SaveNewAndContinue becomes SaveNewAndNew, which is also bound to Enter.
		/// </summary>
		public virtual LayoutConfiguration NewForDistributionListForm
		{
			get
			{
				LayoutConfiguration form = RunAdjustment(NewForm);
				ParameterMap map = new ParameterMap("AlertTitle", "AlertTitle");
				form.LayoutCommand = "NEWFORDISTRIBUTIONLISTFORM";
				form.Items.RemoveBy("DistributionListID");
				form.Label.Text = "Add Alert to Distribution List";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDistributionListTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "AlertID",
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Alert or create a new one..."),
						Layout = FieldSetLayout.Vertical,
						Items = new List<LayoutFieldConfiguration>()
						{

							FieldConfiguration.Auto("AlertID").WithSize(SizeConfiguration.Anchor95)
						}
					});
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;

			}
		}
		/// <summary>
		/// Extends the adjusted Edit state, pointing it at EDITFORDISTRIBUTIONLISTFORM.
		/// </summary>
		public virtual StateConfiguration EditForDistributionList
		{
			get
			{
				StateConfiguration config = RunAdjustment(Edit);
				config.Command = "EDITFORDISTRIBUTIONLIST";
				config.LayoutCommand = "EDITFORDISTRIBUTIONLISTFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return config;

			}
		}
		/// <summary>
		/// Same as the inherited edit form, minus the DistributionListID input, with the first
		/// field marked for focus.
		/// </summary>
		public virtual LayoutConfiguration EditForDistributionListForm
		{
			get
			{
				LayoutConfiguration form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORDISTRIBUTIONLISTFORM";
				form.Items.RemoveBy("DistributionListID");
				MarkFirstFocusField(form.Items);
				return form;

			}
		}
		/// <summary>
		/// The inherited Delete action under its own command, relabelled Remove.
		/// </summary>
		public virtual ActionConfiguration DeleteForDistributionList
		{
			get
			{
				ActionConfiguration config = RunAdjustment(Delete);
				config.Command = "DELETEFORDISTRIBUTIONLIST";
				config.Label.Text = "Remove";
				return config;

			}
		}
		/// <summary>
		/// Unlike the distribution-list variants, this starts from Grid without RunAdjustment. Rows
		/// come from Alert.App.GetByParentID.
		/// </summary>
		public virtual StateConfiguration ForParent
		{
			get
			{
				StateConfiguration config = Grid;
				config.Command = "FORPARENT";
				config.LayoutCommand = "FORPARENTFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Alert.App), "GetByParentID");
				return config;

			}
		}
		/// <summary>
		/// Parent columns and data fields are dropped, since all rows share one parent. Order
		/// matters twice. The EditAlert context item is inserted after Edit before Edit is
		/// retitled. The EditAlert toolbar button is inserted before Edit while the entry is still
		/// named Edit; if the rename to EditForParent ran first, the InsertBefore match would find
		/// nothing. CleanupToolbarList runs after all toolbar edits.
		/// </summary>
		public virtual LayoutConfiguration ForParentForm
		{
			get
			{
				LayoutConfiguration layout = GridForm;
				layout.LayoutCommand = "FORPARENTFORM";
				layout.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					GridConfiguration grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("ParentID");
					grid.ColumnSetup.RemoveBy("ParentTitle");
					grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
					grid.DoubleClickPropertyName = "EditAlert";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditAlert", Title = "Edit Alert" });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
					{
						x.Title = "Edit Relationship to Alert";
						return x;
					});

					return grid;
				});
				AdjustGridSort(layout);
				var list = layout.DataFields;
				list.Remove("ParentID");
				list.Remove("ParentTitle");
				list.Remove("ParentSystemClassTitle");
				layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditAlert"));
				layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
				layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
				layout.TopToolbar.RemoveBy("EditParentDynamic");
				layout.Label = LabelConfiguration.TextOnly("Alerts");
				layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				return layout;

			}
		}
		/// <summary>
		/// Extends the inherited New state, with an icon-only label, for the parent tab.
		/// </summary>
		public virtual StateConfiguration NewForParent
		{
			get
			{
				StateConfiguration config = New;
				config.Command = "NEWFORPARENT";
				config.LayoutCommand = "NEWFORPARENTFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;

			}
		}
		/// <summary>
		/// The parent inputs are removed because the parent is already known, and focus goes
		/// straight to the AlertID picker inside its fieldset.
		/// </summary>
		public virtual LayoutConfiguration NewForParentForm
		{
			get
			{
				LayoutConfiguration form = NewForm;
				ParameterMap map = new ParameterMap("AlertTitle", "AlertTitle");
				form.LayoutCommand = "NEWFORPARENTFORM";
				form.Items.RemoveBy("ParentID");
				form.Items.RemoveBy("ParentSystemClassID");
				form.Items.ReplaceBy(x => x.PropertyName == "AlertID",
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Alert or create a new one..."),
						Layout = FieldSetLayout.Vertical,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Auto("AlertID").WithSize(SizeConfiguration.Anchor95),
						}
					});
				form.FocusPropertyName = "AlertID";
				return form;

			}
		}
		/// <summary>
		/// The inherited Edit state, labelled with the edit-relation icon, since on the parent tab
		/// it edits the link.
		/// </summary>
		public virtual StateConfiguration EditForParent
		{
			get
			{
				StateConfiguration config = Edit;
				config.Command = "EDITFORPARENT";
				config.LayoutCommand = "EDITFORPARENTFORM";
				config.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
				return config;

			}
		}
		/// <summary>
		/// Same as the inherited edit form, minus the parent inputs, with the first field marked
		/// for focus.
		/// </summary>
		public virtual LayoutConfiguration EditForParentForm
		{
			get
			{
				LayoutConfiguration form = EditForm;
				form.LayoutCommand = "EDITFORPARENTFORM";
				form.Items.RemoveBy("ParentID");
				form.Items.RemoveBy("ParentSystemClassID");
				MarkFirstFocusField(form.Items);
				return form;

			}
		}
		/// <summary>
		/// Replaces the inherited edit button label with the edit-relation icon.
		/// </summary>
		public override LabelConfiguration EditButtonLabel
		{
			get
			{
				return LabelConfiguration.IconOnly("tw-icon-edit-relation");
			}
		}
		/// <summary>
		/// Opens AlertView itself in EDIT for the selected row. On the parent tab it sits beside
		/// EditForParent, which edits the relationship.
		/// </summary>
		public virtual ViewLinkConfiguration EditAlert
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration()
				{
					ViewName = typeof(AlertView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Alert", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
				return config;
			}
		}
		/// <summary>
		/// Opens AlertView in NEW while ignoring every incoming parameter ("*"), so no context
		/// values are carried into the new record.
		/// </summary>
		public virtual ViewLinkConfiguration NewAlert
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration()
				{
					ViewName = typeof(AlertView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Alert", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string>() { "*" }
				};
				return config;
			}
		}
		/// <summary>
		/// The inherited Delete action under its own command, with the label text cleared.
		/// </summary>
		public ActionConfiguration DeleteForParent
		{
			get
			{
				ActionConfiguration config = Delete;
				config.Command = "DELETEFORPARENT";
				config.Label.Text = null;
				return config;

			}
		}
		/// <summary>
		/// Zero-width columns keep values in each row without giving them space. EditParentDynamic
		/// depends on EditorViewType, MapParentIDToOnEdit, EditParentCommand and ParentID being
		/// present here.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				return new ColumnFast()
				{
					{"AlertID",0},
					{"SystemAlertID",120},
					{"OutputType",120},
					{"DistributionListTitle",120},
					{"DistributionListID",0},
					{"ParentID",0},
					{"ParentTitle",200},
					{"EditorViewType",0},
					{"MapParentIDToOnEdit",0},
					{"EditParentCommand",0},
					{"ParentSystemClassID",0},
					{"ParentSystemClassTitle",100},
					{"ComparisonData",120}
				};
			}
		}
		public override string GridLabelText
		{
			get
			{
				return "Alerts";
			}
		}
		/// <summary>
		/// Initial sort: OutputType, ascending.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy() { PropertyName = "OutputType", Direction = SortDirection.Ascending };
			}
		}
		/// <summary>
		/// Removes New from the inherited grid toolbar, then calls Cleanup on what remains.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			List<ToolbarItemConfiguration> toolbar = base.GridTopToolbar();
			toolbar.RemoveBy("New").Cleanup();
			return toolbar;
		}
		/// <summary>
		/// Decides per row which view to open. The view comes from EditorViewType, the command from
		/// EditParentCommand, and ParentID is paired with MapParentIDToOnEdit so the parent's
		/// editor receives its key.
		/// </summary>
		public StateConfiguration EditParentDynamic
		{
			get
			{
				StateConfiguration config = Edit;
				config.Command = "EDITPARENTDYNAMIC";
				config.GetViewNameFromPropertyName = "EditorViewType";
				config.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
				config.GetCommandFromPropertyName = "EditParentCommand";
				config.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
				return config;
			}
		}
		public override string EditFormTitle
		{
			get
			{
				return "Edit Alert";
			}
		}
		/// <summary>
		/// Uses OverrideNewFormItems when set, otherwise the AdjustNewFormItems layout. It then
		/// removes the parent inputs and appends the modifiable fieldset for AlertID.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.RemoveBy("ParentID");
				fields.RemoveBy("ParentSystemClassID");
				fields.Add(GetModifiableFieldset("AlertID"));
				return fields;
			}
		}
		/// <summary>
		/// Adds each name only if it is missing. Starting from ["AlertID"], the result holds ten
		/// names.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				List<string> fields = NewFormAdditionalDataFields.ToList();
				foreach (var name in new[] { "Created", "CreatedBy", "Modified", "ModifiedBy", "ParentID", "ParentSystemClassID", "ParentTitle", "ParentSystemClassTitle", "DistributionListTitle" })
				{
					if (!fields.Contains(name)) fields.Add(name);
				}
				return fields.ToArray();
			}
		}
		public override string NewFormTitle
		{
			get
			{
				return "Add Alert";
			}
		}
		/// <summary>
		/// Six inputs, including ComparisonData and the parent fields. AdjustNewFormItems builds
		/// its own list without reading this one.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("SystemAlertID"),
					FieldConfiguration.Auto("OutputType"),
					FieldConfiguration.Auto("DistributionListID"),
					FieldConfiguration.Auto("ParentID"),
					FieldConfiguration.Auto("ParentSystemClassID"),
					FieldConfiguration.Auto("ComparisonData")
				};
			}
		}
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[] { "AlertID" };
			}
		}
		/// <summary>
		/// Finder used by the ParentFinder link to attach an Alert to a chosen parent.
		/// </summary>
		public class ParentFinderView : Platform.Application.Views.ParentFinderView<Alert, Alert>
		{

			/// <summary>
			/// Builds an Alert from the parameters, sets the chosen parent and takes AlertID from
			/// PrimaryKeyID (Guid.Empty when absent), then saves through Alert.App.Update.
			/// </summary>
			public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
			{
				Alert value = Alert.App.New(Parameters);
				value.ParentID = ParentID;
				value.ParentSystemClassID = ParentSystemClassID;
				value.AlertID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
				return Alert.App.Update(value);

			}

			/// <summary>
			/// Picklist creation helper whose target type is Alert.
			/// </summary>
			public class CreateByPickList : CreateByPickListBase
			{
				public override Type TargetType
				{
					get
					{
						return typeof(Alert);
					}
				}
			}
			/// <summary>
			/// Returns a new list holding only Alert on every read.
			/// </summary>
			public override List<Type> OperatingOnTypes
			{
				get
				{
					List<Type> ListOfTypesToUse = new List<Type>() { typeof(Alert) };



					return ListOfTypesToUse;
				}
			}
		}

		/// <summary>
		/// Join view whose create and save steps are delegates to Alert.App, with AlertView as both
		/// the main view and the join-concern view.
		/// </summary>
		public class NiceView : NiceOpenJoinCrudViewBase<Alert, Alert.Full, Alert.App, Galsanex.Platform.Application.Data.tw_Alert, System.Guid,
Alert, Alert.Composite, System.Guid, NiceView>
		{
			[DataField]
			public string AlertTitle { get; set; }
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewGuid)]
			[IsRequired]
			[NiceName("Alert")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual System.Guid AlertID { get; set; }
			[IsRequired]
			[NiceName("System Alert")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[SystemAlertsPickList]
			public virtual System.Guid SystemAlertID { get; set; }
			[IsRequired]
			[NiceName("Output Type")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[StringLength(50)]
			[Searchable]
			[NewValue("")]
			[SystemAlertOutputTypePickList]
			public virtual System.String OutputType { get; set; }

			[PicklistField(PicklistName = typeof(DistributionList.DistributionListPickList), Mode = PicklistMode.Single)]
			[ForeignKey(typeof(DistributionList), "Title", "DistributionListTitle", "DistributionList")]
			[IsRequired]
			[NiceName("Distribution List")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Guid DistributionListID { get; set; }
			[IsRequired]
			[NiceName("Comparison Data")]
			[DataField]
			[DoNotEncode]
			[IsTextArea]
			[Searchable]
			[NewValue("")]
			public virtual System.String ComparisonData { get; set; }



			[IsRequired]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[NewValue(NewValue.SpecialValue.UtcNow)]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
			public virtual System.DateTime Created { get; set; }
			[NiceName("Created By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
			[IsRequired]
			[NiceName("Modified")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[NewValue(NewValue.SpecialValue.UtcNow)]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
			public virtual System.DateTime Modified { get; set; }
			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }
			[DataField]
			[NiceName("Type of Parent")]
			public string ParentSystemClassTitle { get; set; }
			[DataField]
			[NiceName("Distribution List")]
			public string DistributionListTitle { get; set; }
			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }

			/// <summary>
			/// Plain properties without DataField attributes, declared alongside the ones above.
			/// </summary>
			public bool SendData { get; set; }
			public Guid? EmailAccountID { get; set; }
			public Guid? GeneralSystemAlertID { get; set; }
			public string OutputTypeTitle { get; set; }

			/// <summary>
			/// Extends the inherited grid state by adding Alert to its OperatingOnTypes list.
			/// </summary>
			public override StateConfiguration Grid
			{
				get
				{
					var config = base.Grid;
					config.OperatingOnTypes.Add(typeof(Alert));
					return config;
				}
			}

			public override MethodConfiguration GridMethodConfiguration
			{
				get
				{
					// OverrideGridMethodConfiguration wins when set. Otherwise reflection picks
					// the SearchComposites overload taking a Guid and a QueryModifier; GetMethod
					// returns null if no overload has exactly those parameter types.
					return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(Alert.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
				}
			}
			/// <summary>
			/// This and the constant properties below ignore writes, so their values cannot be
			/// changed by setting them.
			/// </summary>
			public override System.Type MainViewType
			{
				get
				{
					return typeof(AlertView);
				}
				set
				{
				}
			}
			public override System.Type JoinConcernViewType
			{
				get
				{
					return typeof(AlertView);
				}
				set
				{
				}
			}
			public override System.String JoinConcernTitlePropertyName
			{
				get
				{
					return "AlertTitle";
				}
				set
				{
				}
			}
			public override System.String QuickAddEmptyStringErrorMessage
			{
				get
				{
					return "Please provide an Alert!";
				}
				set
				{
				}
			}
			public override System.String QuickSaveMask
			{
				get
				{
					return "Saving Alert";
				}
				set
				{
				}
			}
			public override System.String AddLinkText
			{
				get
				{
					return "[+] Add Alert...";
				}
				set
				{
				}
			}



			/// <summary>
			/// Handing out Alert.App methods as delegates lets the base class create and save join
			/// objects and composites without knowing Alert.App.
			/// </summary>
			public override System.Func<System.Guid, int, Galsanex.Platform.Application.Alert> MethodForNewJoinObject
			{
				get
				{
					return Alert.App.New;
				}
				set
				{
				}
			}
			public override Func<Alert, ValidationResultCollection> MethodForUpdateJoinObject
			{
				get
				{
					return Alert.App.Update;
				}
				set
				{
				}
			}
			public override Func<Guid, int, string, Alert.Composite> MethodForNewComposite
			{
				get
				{
					return Alert.App.NewComposite;
				}
				set
				{
				}
			}
			public override Func<Alert.Composite, ValidationResultCollection> MethodForUpdateComposite
			{
				get
				{
					return Alert.App.UpdateComposite;
				}
				set
				{
				}
			}


		}
	}
}
