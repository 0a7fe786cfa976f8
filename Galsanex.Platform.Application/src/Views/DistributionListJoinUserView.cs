/*
 * Defines the admin CRUD view for the record that links a distribution list to a user. Attributes
 * on the properties describe each column, and the property getters build the grid, new-form,
 * delete and link configurations. Two mirrored families of members cover the link from either
 * side. The ForDistributionList family lists and adds the users of one list through
 * GetByDistributionListID, and the ForUser family lists and adds the lists of one user through
 * GetByUserID. Each family starts from the base Grid, GridForm, New, NewForm or Delete
 * configuration passed through RunAdjustment, then points commands, toolbar items and menu entries
 * at its own members by property-name strings.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments bind the view to the DistributionListJoinUser entity, its Full and App
    /// types, the tw_DistributionListJoinUser table and a Guid key. Members refer to each other by
    /// property-name strings such as "NewForDistributionList" or "EditForUserForm", so renaming a
    /// property means updating every string that names it.
    /// </summary>
    public class DistributionListJoinUserView : CrudViewBaseSimple<DistributionListJoinUser, DistributionListJoinUser.Full, DistributionListJoinUser.App, tw_DistributionListJoinUser, System.Guid>
    {
        // AdjustNewFormItems - default form fields to use when not otherwise specified.
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Groups the DistributionListID and UserID fields into one Horizontal through
            // MoveIntoHorizontal. EditFormFields also goes through this method whenever
            // OverrideNewFormItems is null, so a change here reshapes the edit form as well.
            return Galsanex.Common.Admin.Views.Extensions.MoveIntoHorizontal(Fields, new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal()
            {
                "DistributionListID",
                "UserID"
            });
        }

        // DistributionListJoinUserID - Primary Key in DistributionListJoinUser
        [PicklistField(PicklistName = typeof(DistributionList.DistributionListPickList), Mode = PicklistMode.AutoPopulateListOfPicklistOptionsInAutoRenderedField)]
        [ForeignKey(typeof(DistributionList), "Title", "DistributionListJoinUserTitle", "DistributionListJoinUser")]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.CopySource1)]
        [IsRequired]
        [NiceName("Distribution List Join User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
		public virtual System.Guid DistributionListJoinUserID { get; set; }

        // DistributionListJoinUserTitle - Title in DistributionListJoinUser
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Distribution List Join User")]
        public string DistributionListJoinUserTitle { get; set; }

        // DistributionListID - Foreign Key to DistributionList
        [PicklistField(PicklistName = typeof(DistributionList.DistributionListPickList), Mode = PicklistMode.AutoPopulateListOfPicklistOptionsInAutoRenderedField)]
        [ForeignKey(typeof(DistributionList), "Title", "DistributionListTitle", "Distribution List")]
        [IsRequired]
        [NiceName("Distribution List")]
        [Sortable]
        [DataField]
        [DoNotEncode]
		public virtual System.Guid DistributionListID { get; set; }

        // DistributionListTitle - Title of Distribution List the Distribution List Join User Entry Belongs to
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Distribution List")]
        public string DistributionListTitle { get; set; }

        // UserID - Foreign Key to User
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.AutoPopulateListOfPicklistOptionsInAutoRenderedField)]
        [ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
        [IsRequired]
        [NiceName("User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
		public virtual System.Guid UserID { get; set; }

        // UserTitle - Title of User the Distribution List Join User Entry Belongs to
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("User")]
        public string UserTitle { get; set; }

        // Created - Date and Time the Distribution List Join User Entry Was Created in the Database
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.TwLocaleDate)]
        public virtual System.DateTime Created { get; set; }

        // CreatedBy - User ID if Known of User Who Created the Distribution List Join User Entry
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy { get; set; }

        // Modified - Date and Time the Distribution List Join User Entry Was Last Modified in the Database
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.TwLocaleDate)]
        public virtual System.DateTime Modified { get; set; }

        // ModifiedBy - User ID if Known of User Who Last Modified the Distribution List Join User Entry in the Database
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }

        /// <summary>
        /// Grid state for the users of one distribution list. Its LayoutCommand string has to equal
        /// the LayoutCommand set in ForDistributionListForm, or the two are not paired.
        /// </summary>
        public virtual StateConfiguration ForDistributionList
        {
            get
            {
                // Begins from the shared Grid state as returned by RunAdjustment, so only the
                // settings assigned below differ from the ordinary list view.
                var cfg = RunAdjustment(Grid);
                cfg.Command = "FORDISTRIBUTIONLIST";
                cfg.LayoutCommand = "FORDISTRIBUTIONLISTFORM";
                // Rows come from GetByDistributionListID on the App type, and DistributionListID
                // is named as the join field that ties rows to the record being operated on.
                cfg.Method = MethodConfiguration.MethodInvoke(typeof(DistributionListJoinUser.App), "GetByDistributionListID");
                cfg.OperatingOnTypeMatchPropertyName = "DistributionListID";
				var types = cfg.OperatingOnTypes ?? new List<Type>(); if (!types.Contains(typeof(User))) types.Add(typeof(User)); if (!types.Contains(typeof(DistributionList))) types.Add(typeof(DistributionList));
                return cfg;
            }
        }
        /// <summary>
        /// Layout shown for the ForDistributionList state, reusing the standard grid form and
        /// retargeting its actions to the members of this family.
        /// </summary>
        public virtual LayoutConfiguration ForDistributionListForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORDISTRIBUTIONLISTFORM";
				// For each grid in the layout, drops the DistributionListTitle column, points the
				// Delete menu entry and double-click at this family's members, inserts an "Edit
				// User" entry after Edit, then retitles Edit. The insert must run before the
				// retitle because both find the entry by PropertyName "Edit". The trailing
				// statement renames the toolbar New to NewForDistributionList.
				layout.Items.ChangeBy(a => a is GridConfiguration, a => { var g = a as GridConfiguration; g.ColumnSetup.RemoveBy("DistributionListTitle"); g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForDistributionList"; x.Title = "Remove"; return x; }); g.DoubleClickPropertyName = "EditForDistributionListForm"; g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForDistributionListForm", Title = "Edit User" }); g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to User"; return x; });  return g; });				layout.TopToolbar.ChangePropertyName("New", "NewForDistributionList");
                // A sort already present on the layout is kept; AdjustGridSort only fills the gap
                // when InitialSort is null.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                // Places the user-edit link just before the toolbar item still named "Edit".
                // Renaming Delete afterwards does not disturb this lookup.
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForDistributionListForm"));
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForDistributionList");
                layout.Label = LabelConfiguration.TextOnly("Using this Distribution List");
                // BottomToolbar may be null here, hence the check before removing the Tree entry.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                // Computed last so that it sees the final item list after all the changes above.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        [TemplateField]
        public string NewForDistributionListTemplate
        {
            get
            {
                // Header for the add form. It reads Title from the __view context, shown in bold.
                return "<div class='tw-info-header'>Add User to Distribution List <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New-record state used by the grid's renamed New button. The label passes null text, so
        /// only the add icon is shown.
        /// </summary>
        public virtual StateConfiguration NewForDistributionList
        {
            get
            {
                var cfg = RunAdjustment(New);
                cfg.Command = "NEWFORDISTRIBUTIONLIST";
                cfg.LayoutCommand = "NEWFORDISTRIBUTIONLISTFORM";
                cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return cfg;
            }
        }
        public virtual LayoutConfiguration NewForDistributionListForm
        {
            get
            {
                // Builds on the standard new form. DistributionListID is removed next, so this
                // form asks only for the user.
                LayoutConfiguration layout = RunAdjustment(NewForm);
                ParameterMap pmap = new ParameterMap("UserName", "UserTitle");
                layout.LayoutCommand = "NEWFORDISTRIBUTIONLISTFORM";
				layout.Items.RemoveBy("DistributionListID");
                layout.Label.Text = "Add User to Distribution List";
				// Inserted at index 0 after the removal, so the header template is always the
				// first item.
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDistributionListTemplate"));
				// Swaps the bare UserID field for a single-column fieldset holding the same field
				// at Anchor95 size, with a prompt label above it.
				layout.Items.ReplaceBy(x => x.PropertyName == "UserID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing User or create a new one..."), Layout = FieldSetLayout.SingleColumn, Items = new List<LayoutFieldConfiguration>() {FieldConfiguration.Auto("UserID").WithSize(SizeConfiguration.Anchor95)} });
				// Renames the continue-save button to SaveNewAndNew and makes it the Enter action,
				// so pressing Enter saves and opens a fresh form for the next user.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");       
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// RunAdjustment(Delete) reaches the Delete override at the end of this class through
        /// virtual dispatch, so this action also carries the "Removing..." mask. Only the command
        /// and label text change.
        /// </summary>
        public virtual ActionConfiguration DeleteForDistributionList
        {
            get
            {
                var cfg = RunAdjustment(Delete);
                cfg.Command = "DELETEFORDISTRIBUTIONLIST";
                cfg.Label.Text = "Remove";
                return cfg;
            }
        }
        /// <summary>
        /// Link that opens the selected row in UserView's EDIT command in a window. A selection is
        /// required before it is enabled. It is used by the toolbar, the grid double-click, the
        /// context menu and the edit-form button.
        /// </summary>
        public virtual ViewLinkConfiguration EditForDistributionListForm
        {
            get
            {
                var ret = new ViewLinkConfiguration();
                ret.ViewName = typeof(UserView);
                ret.Command = "EDIT";
                ret.Label = LabelConfiguration.TextAndIcon("Edit User", "tw-icon-edit");
                ret.Launch = LaunchConfiguration.Window;
                ret.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return ret;
            }
        }
        /// <summary>
        /// Opens UserView's NEW command in a window with "*" in IgnoreParameters. Unlike the edit
        /// link, it sets no selection rule.
        /// </summary>
        public virtual ViewLinkConfiguration NewUserForDistributionList
        {
            get
            {
                var ret = new ViewLinkConfiguration();
                ret.ViewName = typeof(UserView);
                ret.Command = "NEW";
                ret.Label = LabelConfiguration.TextAndIcon("Create New User", "tw-icon-edit");
                ret.Launch = LaunchConfiguration.Window;
                ret.IgnoreParameters = new List<string> { "*" };
                return ret;
            }
        }

        /// <summary>
        /// Mirror of ForDistributionList for one user: rows come from GetByUserID, and UserID is
        /// the match field. LayoutCommand must equal the string set in ForUserForm.
        /// </summary>
        public virtual StateConfiguration ForUser
        {
            get
            {
                var cfg = RunAdjustment(Grid);
                cfg.Command = "FORUSER";
                cfg.LayoutCommand = "FORUSERFORM";
                cfg.Method = MethodConfiguration.MethodInvoke(typeof(DistributionListJoinUser.App), "GetByUserID");
                cfg.OperatingOnTypeMatchPropertyName = "UserID";
				var types = cfg.OperatingOnTypes ?? new List<Type>(); if (!types.Contains(typeof(User))) types.Add(typeof(User)); if (!types.Contains(typeof(DistributionList))) types.Add(typeof(DistributionList));
                return cfg;
            }
        }
        public virtual LayoutConfiguration ForUserForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORUSERFORM";
				// Same grid rework as the distribution-list side, but it drops UserTitle and
				// targets the ForUser members. The trailing statement renames the toolbar New to
				// NewForUser.
				layout.Items.ChangeBy(a => a is GridConfiguration, a => { var g = a as GridConfiguration; g.ColumnSetup.RemoveBy("UserTitle"); g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForUser"; x.Title = "Remove"; return x; }); g.DoubleClickPropertyName = "EditForUserForm"; g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForUserForm", Title = "Edit User" }); g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to User"; return x; });  return g; });				layout.TopToolbar.ChangePropertyName("New", "NewForUser");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForUserForm"));
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
                layout.Label = LabelConfiguration.TextOnly("Belongs to Distribution Lists");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        [TemplateField]
        public string NewForUserTemplate
        {
            get
            {
                // Reads UserName, not Title, from the __view context.
                return "<div class='tw-info-header'>Add User <b>{{#with __view}}{{UserName}}{{/with}}</b> to Distribution List</div>";
            }
        }
        public virtual StateConfiguration NewForUser
        {
            get
            {
                var cfg = RunAdjustment(New);
                cfg.Command = "NEWFORUSER";
                cfg.LayoutCommand = "NEWFORUSERFORM";
                cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return cfg;
            }
        }
        public virtual LayoutConfiguration NewForUserForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(NewForm);
                ParameterMap pmap = new ParameterMap("Title", "DistributionListTitle");
                layout.LayoutCommand = "NEWFORUSERFORM";
				// The user is removed from the form here, so only the distribution list is asked
				// for. The template and fieldset steps below follow the same order as
				// NewForDistributionListForm.
				layout.Items.RemoveBy("UserID");
                layout.Label.Text = "Add Distribution List to User";
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));
				layout.Items.ReplaceBy(x => x.PropertyName == "DistributionListID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Distribution List or create a new one..."), Layout = FieldSetLayout.SingleColumn, Items = new List<LayoutFieldConfiguration>() {FieldConfiguration.Auto("DistributionListID").WithSize(SizeConfiguration.Anchor95)} });
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");       
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Remove action for the per-user grid. Through RunAdjustment(Delete), it also carries the
        /// "Removing..." mask from the Delete override.
        /// </summary>
        public virtual ActionConfiguration DeleteForUser
        {
            get
            {
                var cfg = RunAdjustment(Delete);
                cfg.Command = "DELETEFORUSER";
                cfg.Label.Text = "Remove";
                return cfg;
            }
        }
        /// <summary>
        /// Opens the selected row in DistributionListView's EDIT command in a window, with a
        /// required selection.
        /// </summary>
        public virtual ViewLinkConfiguration EditForUserForm
        {
            get
            {
                var ret = new ViewLinkConfiguration();
                ret.ViewName = typeof(DistributionListView);
                ret.Command = "EDIT";
                ret.Label = LabelConfiguration.TextAndIcon("Edit Distribution List", "tw-icon-edit");
                ret.Launch = LaunchConfiguration.Window;
                ret.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return ret;
            }
        }
        /// <summary>
        /// Opens DistributionListView's NEW command in a window with "*" in IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewDistributionListForUser
        {
            get
            {
                var ret = new ViewLinkConfiguration();
                ret.ViewName = typeof(DistributionListView);
                ret.Command = "NEW";
                ret.Label = LabelConfiguration.TextAndIcon("Create New Distribution List", "tw-icon-edit");
                ret.Launch = LaunchConfiguration.Window;
                ret.IgnoreParameters = new List<string> { "*" };
                return ret;
            }
        }

        // GridColumns - Columns available for grid view including columns not part of the default column setup/initial configuration.
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The three ID columns are listed with width 0, and the two title columns with
                // width 120.
                FastColumnList ret = new FastColumnList();
                ret.Add("DistributionListJoinUserID", 0);
                ret.Add("DistributionListTitle", 120);
                ret.Add("DistributionListID", 0);
                ret.Add("UserTitle", 120);
                ret.Add("UserID", 0);
                return ret;
            }
        }

        // GridLabelText - Label Text for List View
        public override string GridLabelText
        {
            get { return "Distribution List Join Users"; }
        }

        // GridInitialSort - Initial Sort for List View
        public override SortBy GridInitialSort
        {
			// Default sort for the grid; ForDistributionListForm and ForUserForm call
			// AdjustGridSort only when a layout has no InitialSort.
			get { return new SortBy { PropertyName = "DistributionListJoinUserTitle", Direction = SortDirection.Ascending }; }
        }

        // EditFormTitle - Title on Edit Form
        public override string EditFormTitle
        {
            get { return "Edit  User to Distribution List "; }
        }
		
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                // Both placeholders read fields from the record itself, which is why
                // EditFormAdditionalDataFields adds UserTitle and DistributionListTitle.
                return "<div style='padding: 10px;'>User :&nbsp;&nbsp;<b>{{UserTitle}}</b><br/>"
							+ "<br/>Distribution List:&nbsp;&nbsp;<b>{{DistributionListTitle}}</b></div>";
            }
        }	
		
		// EditFormFields - Form Fields for Edit Form
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from the same list the new form would use: OverrideNewFormItems when it
                // is set, otherwise the adjusted NewFormFields.
                List<LayoutFieldConfiguration> ret = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Button row with links to the related user and distribution list. Each link
                // auto-selects the first record, so it works without a grid selection.
                ret.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button("EditForUserForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForDistributionListForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));

                // Also inserted at index 0, after the button row, so the final order is header
                // first and button row second.
                ret.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));

                // The two ID pickers are removed, so the link itself cannot be re-pointed from the
                // edit form. Only the header and buttons show the two related records.
                ret.RemoveBy("UserID");
                ret.RemoveBy("DistributionListID");

                // Appended last, after the removals, so it ends up at the bottom of the form.
                ret.Add(GetModifiableFieldset("DistributionListJoinUserID"));
				
                return ret;
            }
        }

        // EditFormAdditionalDataFields - List of Fields to Include in Edit Form that are not being used by a Layout Field Configuration from EditFormFields, but that are needed for supporting other functionality.
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Builds on the new form's extra fields, which at present hold only
                // DistributionListJoinUserID.
                string[] ret = NewFormAdditionalDataFields;

                // Each name is added only if absent, so names already in the new-form list are not
                // repeated. With the current new-form array of one name, the result has eight
                // entries.
                List<string> list = ret.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("DistributionListJoinUserTitle")) list.Add("DistributionListJoinUserTitle");
                if (!list.Contains("DistributionListTitle")) list.Add("DistributionListTitle");
                if (!list.Contains("UserTitle")) list.Add("UserTitle");

                ret = list.ToArray();

                return ret;
            }
        }

        // NewFormTitle - Title on New Form
        public override string NewFormTitle
        {
            get { return "Add  User to Distribution List "; }
        }

        // NewFormFields - Form Fields for New Form
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Both foreign keys are edited through automatic fields. Their PicklistField
                // attributes supply the choices.
                return new List<LayoutFieldConfiguration>
                {
					FieldConfiguration.Auto("DistributionListID"), 
					FieldConfiguration.Auto("UserID")
                };
            }
        }

        // NewFormAdditionalDataFields - List of Fields to Include in New Form that are not being used by a Layout Field Configuration from NewFormFields, but that are needed for supporting other functionality.
        public override string[] NewFormAdditionalDataFields
        {
            // The key is carried with the form even though it has no visible field.
            get { return new[] { "DistributionListJoinUserID" }; }
        }

        // DeleteLabel - Label for Delete Action
        public override LabelConfiguration DeleteLabel
        {
            // Label with "Remove" text and the remove icon.
            get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); }
        }

        // Delete - Delete Action
        public override ActionConfiguration Delete
        {
            get
            {
                // Keeps the base Delete action and only sets the busy mask. The two per-side
                // delete actions pass through this override as well.
                var ret = base.Delete;
                ret.Mask = "Removing...";
                return ret;
            }
        }
    }
}
