/*
 * Builds the admin screens for user records: the main grid, the new and edit forms, toolbar
 * actions, and a set of person-scoped variants. Each property builds a fresh configuration object
 * on every read. Properties are tied together by name strings: a command's LayoutCommand must
 * equal the LayoutCommand of the layout that shows its result, and toolbar items, grid
 * double-clicks and templates refer to other properties by name. The impersonation action stores a
 * ticket in the ASP.NET cache and returns its key, which the follow-up form shows as a portal link
 * through the SessionID data field. The ForPerson, NewForPerson, EditForPerson and DeleteForPerson
 * members each start from a base configuration through RunAdjustment, then rename commands and
 * toolbar entries so they point at one another rather than at the plain commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The last type argument is Guid, matching the type of the UserID property marked PrimaryKey
    /// below.
    /// </summary>
    public class UserView : CrudViewBaseSimple<User, User.Full, User.App, tw_User, Guid>
    {
        /// <summary>
        /// Holds the impersonation ticket. LaunchImpersonate returns a row carrying it, and
        /// LaunchImpersonateForm lists it in DataFields and reads it through the {{SessionID}}
        /// template placeholder.
        /// </summary>
        [DataField]
        public Guid? SessionID { get; set; }

        public StateConfiguration LaunchImpersonate
        {
            get {
                StateConfiguration Config = new StateConfiguration();

                // LayoutCommand must stay equal to the one set in LaunchImpersonateForm, or the
                // returned ticket is not shown in that form.
                Config.Command = "LAUNCHIMPERSONATE";
                Config.LayoutCommand = "LAUNCHIMPERSONATEFORM";
                Config.Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate");
                // A row must be selected before the button is enabled, since the method needs a
                // target UserID.
                Config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                Config.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // Throws before anything is cached when nobody is logged in, so every ticket
                    // records a known impersonator.
                    Guid? CurrentUserGuid = PermissionHelper.CurrentUserID;
                    if (!CurrentUserGuid.HasValue)
                        throw new Exception("You must be logged-in to use this function!");

                    // The target is read from the "UserID" call parameter. If it is absent, the
                    // value falls back to null and the next check throws.
                    Guid? UserGuidToImpersonate = p.GetValueOr<Guid?>("UserID", null);
                    if (!UserGuidToImpersonate.HasValue)
                        throw new Exception("A UserID was not provided to LaunchImpersonate!");

                    // HttpContext.Current exists only during a request, so this method works only
                    // when run inside one.
                    var Cache = System.Web.HttpContext.Current.Cache;

                    // A fresh random Guid serves as the cache key, so Cache.Add never finds an
                    // existing entry under that key.
                    Guid Ticket = Guid.NewGuid();
                    // Stores the target first and the impersonator second, separated by "||". For
                    // example, target 1111… and current user 2222… give "1111…||2222…".
                    String Data = String.Format("{0}||{1}", UserGuidToImpersonate, CurrentUserGuid);
                    // The entry expires one day after creation (local time). A zero sliding window
                    // means reads do not extend its life, and Normal priority leaves it open to
                    // eviction under memory pressure.
                    Cache.Add(Ticket.ToString(), Data, null, DateTime.Now.AddDays(1), TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);

                    // Returns a single row whose SessionID property supplies the SessionID data
                    // field of the follow-up form.
                    return new List<object>() {
                new
                {
                                SessionID = Ticket
                }
            };
                });

                return Config;
            }
        }

        /// <summary>
        /// Deactivates rather than deletes. ChangeForPersonForm swaps this in for DeleteForPerson
        /// on person-scoped toolbars.
        /// </summary>
        public ActionConfiguration DeactivateUser
        {
            get
            {
                ActionConfiguration Config = new ActionConfiguration();

                Config.Label = LabelConfiguration.TextAndIcon("Deactivate User", "tw-icon-delete");
                Config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                Config.Command = "DEACTIVATEUSER";
                // Marks the action as one that changes data, and OperatingOnTypes names User as
                // the affected type.
                Config.CausesDataChange = true;
                Config.OperatingOnTypes = new List<Type>() { typeof(User) };
                // The work is done by User.App's DisableUnified method, called by name, so
                // renaming that method breaks this action at run time.
                Config.Method = MethodConfiguration.MethodInvoke(typeof(User.App), "DisableUnified");

                return Config;
            }
        }
        /// <summary>
        /// Shows the result of LaunchImpersonate. Its layout command is the one LaunchImpersonate
        /// sets, and its only data field is SessionID.
        /// </summary>
        public LayoutConfiguration LaunchImpersonateForm
        {
            get {
                LayoutConfiguration Config = new FormConfiguration();

                Config.LayoutCommand = "LAUNCHIMPERSONATEFORM";
                Config.Label = LabelConfiguration.TextOnly("Impersonation Session Ready");
                Config.DataFields = new List<string>() { "SessionID" };

                // The toolbar holds just a Close action, so this form only displays the ticket and
                // saves nothing.
                Config.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
                Config.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField(@"Your impersonation session is ready to go:<br/><a target=""_blank"" href=""/portal?SESSION={{SessionID}}"">Impersonate Person</a>")
                };

                return Config;
            }
        }

        /// <summary>
        /// Opens UnifiedUserView with its EDIT command for the selected row. ChangeForPersonForm
        /// routes the Edit button and grid double-clicks here.
        /// </summary>
        public ViewLinkConfiguration EditUnified
        {
            get
            {
                ViewLinkConfiguration Config = new ViewLinkConfiguration();

                Config.ViewName = typeof(UnifiedUserView);
                Config.Command = "EDIT";
                Config.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                Config.Selection = SelectionConfiguration.RequiredAndEnableOn();

                return Config;
            }
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // The string must match the LaunchImpersonate property name for the button to resolve.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("LaunchImpersonate"));
            return layout;
        }

        /// <summary>
        /// Names UserName as the initial sort property. GridInitialSort below separately returns an
        /// ascending PersonTitle sort.
        /// </summary>
        public override string GridInitialSortProperty
        {
            get
            {
                return "UserName";
            }
        }

        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // RemoveBy returns the list, which lets the two removals chain and the result be
            // returned directly.
            return Columns.RemoveBy("ProviderUserKey").RemoveBy("Email");
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Subview tabs are found by their view type, not by title, so the titles set in
            // EditFormFields can differ from the ones shown here.
            layout.Items.ChangeTabTitle(typeof(UserJoinEmailAccountView),"<span style='font-size: 12px;'>Email accounts authorized to use (send/read)</span>");
            layout.Items.ChangeTabTitle(typeof(DistributionListJoinUserView), "Distribution Lists");
            layout.Items.ChangeTabTitle(typeof(TaskTemplateView), "Assigned Task Templates");
            layout.Items.ChangeTabTitle(typeof(TaskView), "Current Tasks");
            layout.Items.ChangeTabTitle(typeof(TaskView), "Closed Tasks");
            // The person link is dropped from the edit layout, so PersonID is set only when a user
            // is created.
            layout.Items.RemoveBy("PersonID");
            return layout;
        }

        /// <summary>
        /// Ignores the incoming Fields and returns a fixed list: PersonID, then FirstName and
        /// LastName side by side in a 95% anchored row, then ProviderUserKey. EditFormFields builds
        /// on this list too when OverrideNewFormItems is null.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("PersonID"),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                        FieldConfiguration.Auto("FirstName"),
                        FieldConfiguration.Auto("LastName")
                    ),
                    FieldConfiguration.Auto("ProviderUserKey")
                };
        }

        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // The new form keeps no SaveNewAndContinue button.
            layout.TopToolbar.RemoveBy("SaveNewAndContinue");
            // Cleanup's return value replaces the toolbar list.
            layout.TopToolbar = layout.TopToolbar.Cleanup();
            return layout;
        }

        public LayoutConfiguration ChangeForPersonForm(LayoutConfiguration Form)
        {
            // Clears the initial value of the Active toolbar item, so no Active filter value is
            // preset on the person-scoped grid.
            Form.TopToolbar.ChangeBy(x => x.PropertyName == "Active", x => { x.InitialValue = null; return x; });
            // Edit and DeleteForPerson are renamed to EditUnified and DeactivateUser, and
            // NewForPerson is removed, so this person-scoped form cannot add users.
            Form.TopToolbar.ChangePropertyName("Edit", "EditUnified");
            Form.TopToolbar.ChangePropertyName("DeleteForPerson", "DeactivateUser");
            Form.TopToolbar.RemoveBy("NewForPerson");

            // Only the first grid in the items is changed. When the form has no grid this returns
            // null and the grid steps are skipped.
            var Grid = Form.Items.GetFirstGrid();

            if (Grid != null)
            {
                Grid.DoubleClickPropertyName = "EditUnified";

                if (Grid.ContextMenu != null)
                {
                    // Removes the DeleteForPerson menu entry, leaving DeactivateUser on the
                    // toolbar as the way to take a user away.
                    Grid.ContextMenu.RemoveBy(x => x.PropertyName == "DeleteForPerson");
                }
            }

            return Form;
        }

        #region User
        /// <summary>
        /// New records start with the empty Guid. The key is hidden and disabled, so users never
        /// type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.EmptyGuid)]
        [IsRequired]
        [NiceName("User")]
        [Sortable]
        [DataField, DoNotEncode, Hidden, Disabled]
        public virtual System.Guid UserID { get; set; } 
        #endregion

        #region Person
        /// <summary>
        /// Picked through the Person picklist, with PersonTitle as the text shown beside the chosen
        /// Guid.
        /// </summary>
        [PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.ShowButtonOrDropdownOrTypeAdvanceSearch, JITDisplayPropertyName = "PersonTitle")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [NiceName("Person")]
        [Sortable]
        [DataField, DoNotEncode]
        public virtual System.Guid PersonID { get; set; }

        /// <summary>
        /// Display text for the linked person. It is searchable and is the column GridInitialSort
        /// orders by.
        /// </summary>
        [DataField, Sortable, Searchable]
        [NiceName("Person")]
        public string PersonTitle { get; set; } 
        #endregion

        #region UserName
        [IsRequired]
        [NiceName("User Name")]
        [DataField, DoNotEncode, StringLength(255), Searchable, Sortable]
        public virtual string UserName { get; set; } 
        #endregion

        #region Active
        /// <summary>
        /// Renders true and false as styled Active/Inactive spans, with "unknown" as the third
        /// display value. New users start active.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>",
            "<span class='tw-inactive'>Inactive</span>",
            "unknown")]

        [NewValue(true)]
        public virtual bool Active { get; set; } 
        #endregion

        #region Created
        /// <summary>
        /// Filled with the current time on a new record and disabled, so the form shows it but does
        /// not let users edit it.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; } 
        #endregion

        #region CreatedBy
        [NiceName("Created By")]
        [Sortable]
        [DataField, DoNotEncode, Disabled]
        public virtual System.Guid? CreatedBy { get; set; } 
        #endregion

        #region Modified
        /// <summary>
        /// Like Created, it starts at the current time on a new record and cannot be edited in the
        /// form.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; } 
        #endregion

        #region ModifiedBy
        [NiceName("Modified By")]
        [Sortable]
        [DataField, DoNotEncode, Disabled]
        public virtual System.Guid? ModifiedBy { get; set; } 
        #endregion

		/// <summary>
		/// Person-scoped grid state. It starts from the base Grid state, loads rows through
		/// User.App's GetByPersonID, and names PersonID as the property matched for the operating
		/// type.
		/// </summary>
		public virtual StateConfiguration ForPerson
        {
            get
            {
                StateConfiguration Config = RunAdjustment(Grid);
                Config.Command = "FORPERSON";
                Config.LayoutCommand = "FORPERSONFORM";
                Config.Method = MethodConfiguration.MethodInvoke(typeof(User.App), "GetByPersonID");
                Config.OperatingOnTypeMatchPropertyName = "PersonID";
                return Config;
            }
        }

        /// <summary>
        /// Starts from the base grid form and rewrites every grid item in it. The PersonTitle
        /// column is dropped, Delete becomes a "Remove" item named DeleteForPerson, double-clicks
        /// go to EditForPerson, and an EditForPerson menu item is inserted after Edit.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var Config = RunAdjustment(GridForm);
                Config.LayoutCommand = "FORPERSONFORM";
                Config.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;

                    grid.ColumnSetup.RemoveBy("PersonTitle");

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForPerson"; x.Title = "Remove"; return x; });

                    grid.DoubleClickPropertyName = "EditForPerson";

                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForPerson",
                        Title = "Edit "
                    });
                    // The insert above matches on PropertyName "Edit", which this retitle leaves
                    // unchanged, so the two steps work in either order.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });

                    return grid;
                });

                Config.TopToolbar.ChangePropertyName("New", "NewForPerson");
                // Falls back to AdjustGridSort only when the copied form carries no initial sort.
                if (Config.InitialSort == null) AdjustGridSort(Config);
                Config.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                Config.Label = LabelConfiguration.TextOnly("Users");
                // The bottom toolbar may be null, so the Tree item is removed only when a toolbar
                // exists.
                if (Config.BottomToolbar != null) Config.BottomToolbar.RemoveBy("Tree");
                // Focus is computed after all item changes, so it points at a field that is still
                // present.
                Config.FocusPropertyName = FirstFocusableField(Config.Items);
                return Config;
            }
        }

        /// <summary>
        /// Used by name in NewForPersonForm's first TemplateField item.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add User to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Reuses the base New state under person-scoped command names, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                StateConfiguration Config = RunAdjustment(New);
                Config.Command = "NEWFORPERSON";
                Config.LayoutCommand = "NEWFORPERSONFORM";
                Config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return Config;
            }
        }

        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                // Starts from the base new form. PersonID is removed and a header template is
                // placed at index 0 so it appears first.
                var config = RunAdjustment(NewForm);
                var map = new ParameterMap("UserTitle", "UserTitle");

                config.LayoutCommand = "NEWFORPERSONFORM";
                config.Items.RemoveBy("PersonID");
                
                config.Label.Text = "Add User to Person";
                config.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                // Any item named UserID is replaced by a field set holding the UserID field at 95%
                // anchored width.
                config.Items.ReplaceBy(x => x.PropertyName == "UserID", new FieldSetConfiguration{ Label = LabelConfiguration.TextOnly("Find an existing User or create a new one..."), Layout=FieldSetLayout.Simple, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("UserID").WithSize(SizeConfiguration.Anchor95) } });
                config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // Pressing Enter runs SaveNewAndNew, the button renamed just above.
                config.TopToolbar.SetEnter("SaveNewAndNew");
                
                config.FocusPropertyName = FirstFocusableField(config.Items);
                return config;
            }
        }

        /// <summary>
        /// Reuses the base Edit state under the EDITFORPERSON command and layout names, with an
        /// icon-only label.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                StateConfiguration Config = RunAdjustment(Edit);
                Config.Command = "EDITFORPERSON";
                Config.LayoutCommand = "EDITFORPERSONFORM";
                Config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return Config;
            }
        }

        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                // Same as the base edit form without the PersonID item, with the focus field
                // marked on the remaining items.
                LayoutConfiguration config = RunAdjustment(EditForm);
                config.LayoutCommand = "EDITFORPERSONFORM";
                config.Items.RemoveBy("PersonID");
                MarkFirstFocusField(config.Items);
                return config;
            }
        }

        /// <summary>
        /// The base Delete action under the DELETEFORPERSON command, labelled "Remove".
        /// ForPersonForm points the grid's Delete entries here.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORPERSON";
                config.Label.Text = "Remove";
                return config;
            }
        }
        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList config = new FastColumnList();
                // UserID is listed with width 0, so the column stays in the list while the two
                // visible columns are UserName and Active.
                config.Add("UserID", 0);
                config.Add("UserName", 120);
                config.Add("Active", 54);
                return config;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Users";
            }
        }

        public override SortBy GridInitialSort
        {
            get { return new SortBy() { PropertyName = "PersonTitle", Direction = SortDirection.Ascending }; }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar() {
            List<ToolbarItemConfiguration> topToolbar = base.GridTopToolbar();
            // Places an Active status picklist filter right after the first Label item in the base
            // toolbar.
            topToolbar.InsertAfter(t => t.Type == ToolbarItemType.Label, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, true, false, true));
            return topToolbar;
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit User";
            }
        }
        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the new-form item list (the override if set, else the
                // adjusted new-form fields) and appends one 400-high tab of subviews.
                List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration() {

                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration> { SubviewConfiguration.SimpleAsFit("Belongs to Distribution Lists", typeof(DistributionListJoinUserView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("Email Accounts in this User", typeof(UserJoinEmailAccountView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("Activity Logs", typeof(ActivityLogView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("Import Logs", typeof(ImportLogView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("User Single Sign Ons", typeof(UserSingleSignOnView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("Export Maps", typeof(ExportMapView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("Reports", typeof(ReportView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("System Message Users", typeof(SystemMessageUserView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("Chart Bundles using for Owner User", typeof(ChartBundleView), "FORUSER").WithMap("UserID", "OwnerUserID"),
                           SubviewConfiguration.SimpleAsFit("Mail Merges using for Owner User", typeof(MailMergeView), "FORUSER").WithMap("UserID", "OwnerUserID"),
                           SubviewConfiguration.SimpleAsFit("Person User Codes", typeof(PersonUserCodeView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("Runtime Filter Parameter Templates", typeof(RuntimeFilterParameterTemplateView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("Report Parameter Templates", typeof(ReportParameterTemplateView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("System Filter Runtime Parameter Templates", typeof(SystemFilterRuntimeParameterTemplateView), "FORUSER"),
                           SubviewConfiguration.SimpleAsFit("Tasks using for Assigned User", typeof(TaskView), "FORUSER").WithMap("UserID", "AssignedUserID"),
                           SubviewConfiguration.SimpleAsFit("Tasks using for Closed By", typeof(TaskView), "FORUSER").WithMap("UserID", "ClosedBy"),
                           SubviewConfiguration.SimpleAsFit("Task Templates using for Assigned User", typeof(TaskTemplateView), "FORUSER").WithMap("UserID", "AssignedUserID"),
                           SubviewConfiguration.SimpleAsFit("Documents using for Owner User", typeof(DocumentView), "FORUSER").WithMap("UserID", "OwnerUserID"),
                           GetModifiableTab("UserID")
                    }
                });


                return fields;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new-form data fields ("UserID") and appends the audit fields and
                // PersonTitle. The Contains checks keep any name from appearing twice, giving
                // UserID, Created, CreatedBy, Modified, ModifiedBy, PersonTitle.
                string[] a = NewFormAdditionalDataFields;
                var list = a.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("PersonTitle")) list.Add("PersonTitle");

                a = list.ToArray();
                return a;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add User";
            }
        }
        /// <summary>
        /// The default new-form fields. AdjustNewFormItems discards this list and returns its own.
        /// </summary>
        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("PersonID"),
                    FieldConfiguration.Auto("UserName"),
                    FieldConfiguration.Auto("Active"),
                };
            }
        }
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Sends UserID with the form data even though no visible field shows it.
                return new[] { "UserID" };
            }
        }
    }
}
