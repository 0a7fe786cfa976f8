/*
 * Builds the admin screen configuration for family-member records: the data fields with their
 * display attributes, the grid, and the new and edit forms, all on top of the CrudViewBaseSimple
 * base. It adds versions of those screens scoped to one person or one family, and an impersonation
 * command. Each scoped state or form takes the base Grid, New, Edit, Delete, GridForm, NewForm or
 * EditForm through RunAdjustment, then renames its Command and LayoutCommand. A state and the form
 * it opens share the same LayoutCommand string, for example "FORPERSONFORM". Impersonation runs in
 * two steps: the LaunchImpersonate lambda stores a cache entry and returns a SessionID, and
 * LaunchImpersonateForm then shows that SessionID inside a link.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Linq;
using System.Web;
using System;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The last type argument, System.Guid, is the key type and matches FamilyMemberID, which
    /// carries PrimaryKey and a NewGuid default below.
    /// </summary>
    public class FamilyMemberView
        : CrudViewBaseSimple<FamilyMember, FamilyMember.Full, FamilyMember.App, tw_FamilyMember, System.Guid>
    {
        /// <summary>
        /// Holds the impersonation token returned by the LaunchImpersonate lambda.
        /// LaunchImpersonateForm lists "SessionID" in its DataFields so that its template can fill
        /// in {{SessionID}}. It stays null until that lambda has run.
        /// </summary>
        [DataField]
        public Guid? SessionID { get; set; } = null;

        /// <summary>
        /// Requires a selected row. Its LayoutCommand points at LaunchImpersonateForm, so the
        /// object the lambda returns is what that form displays.
        /// </summary>
        public StateConfiguration LaunchImpersonate
        {
            get
            {
                var layout = new StateConfiguration();
                layout.Command = "LAUNCHIMPERSONATE";
                layout.LayoutCommand = "LAUNCHIMPERSONATEFORM";
                layout.Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate");
                layout.Selection = SelectionConfiguration.RequiredAndEnableOn();
                layout.Method = MethodConfiguration
                    .LambdaMethod(parameters
                    =>
                    {
                        // The caller must be logged in. A null current user ID throws with a
                        // message for the user, so the GetValueOrDefault on the line after the
                        // check never falls back to the default.
                        var operatingUserIDNullable = PermissionHelper.CurrentUserID;
                        if (operatingUserIDNullable == null) throw new Exception("You must be logged-in to use this function!");
                        var operatingUserID = operatingUserIDNullable.GetValueOrDefault();

                        // PersonID comes from the call parameters and defaults to null when
                        // absent. If the lookup yields null, GetValueOrDefault turns it into
                        // Guid.Empty, and the next line rejects that with an error instead of
                        // creating a session.
                        var personUserID = Person.App.GetMostRecentUserIDByPersonID(parameters.GetValueOr<Guid?>("PersonID", null)).GetValueOrDefault();
                        if (personUserID == Guid.Empty) throw new Exception("Sorry, the person you selected does not have a user account so you cannot impersonate them!");

                        //Now create a custom session that can be read by the Portal project
                        var cache = HttpContext.Current.Cache;
                        // A new random GUID serves both as the cache key and as the token the user
                        // carries in the link.
                        var guid = Guid.NewGuid();
                        // Puts the impersonated user first and the operating user second. For
                        // example, person user A and operator B give "A||B".
                        var sso = String.Format("{0}||{1}", personUserID, operatingUserID);
                        // Expires at an absolute time one day from now, measured on local time.
                        // NoSlidingExpiration means reading the entry does not extend its life.
                        cache.Add(guid.ToString(), sso, null, DateTime.Now.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);

                        // Returns a single row whose SessionID property has the same name as the
                        // view's SessionID data field, which is how the form binds the new token.
                        return new List<object> { new { SessionID = guid } };
                    })
                ;
                return layout;
            }
        }
        /// <summary>
        /// Shows the token as a link to /portal?SESSION={{SessionID}} that opens in a new browser
        /// tab. Close is the only toolbar action.
        /// </summary>
        public LayoutConfiguration LaunchImpersonateForm
        {
            get
            {
                var layout = new FormConfiguration();
                layout.LayoutCommand = "LAUNCHIMPERSONATEFORM";
                layout.Label = LabelConfiguration.TextOnly("Impersonation Session Ready");
                layout.DataFields = new List<string>
                {
                    "SessionID",
                };
                layout.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close"),
                };
                layout.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("Your impersonation session is ready to go:<br/><a target=\"_blank\" href=\"/portal?SESSION={{SessionID}}\">Impersonate Person</a>"),
                };
                return layout;
            }
        }

        /// <summary>
        /// Opens PersonView's EDIT state in a window for the selected row. AdjustGridForm adds it
        /// to the grid toolbar by its property name, "EditPerson".
        /// </summary>
        public ViewLinkConfiguration EditPerson
        {
            get
            {
                var layout = new ViewLinkConfiguration();
                layout.ViewName = typeof(PersonView);
                layout.Command = "EDIT";
                layout.Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit");
                layout.Selection = SelectionConfiguration.RequiredAndEnableOn();
                layout.Launch = LaunchConfiguration.Window;
                return layout;
            }
        }

        /// <summary>
        /// Delete is first removed from the base toolbar and then re-added with an emphasised label
        /// only when CurrentUserIsJalmeVoAdmin returns true, so every other user loses the toolbar
        /// Delete. Removing it before the conditional add keeps a second Delete button off the
        /// toolbar for those users. EditPerson and LaunchImpersonate are then appended by property
        /// name, which must match the properties above.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            //For whatever reason, we're restricting delete to superadmin
            layout.TopToolbar.RemoveBy("Delete");
            if (PermissionHelper.CurrentUserIsJalmeVoAdmin()) layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Delete").WithLabel(LabelConfiguration.TextAndIcon("<em>Delete</em>", "tw-icon-delete")));

            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("EditPerson"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("LaunchImpersonate"));

            return layout;
        }
        /// <summary>
        /// Takes the family and person pickers out of the edit form, so an existing membership is
        /// edited only through its other fields.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Items.RemoveBy("FamilyID");
            layout.Items.RemoveBy("PersonID");
            return layout;
        }

        #region --Generated--

        /// <summary>
        /// FamilyMemberID is hidden and disabled and gets a new GUID when a record is created.
        /// GridColumns gives it width 0, and the new form carries it only as an additional data
        /// field.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Family Member"), Sortable, DataField, DoNotEncode(), Hidden(), Disabled()]
        public virtual System.Guid FamilyMemberID { get; set; }
        /// <summary>
        /// FamilyID is a single-choice picklist over Family.FamilyPickList. GridColumns gives it
        /// width 0, so the searchable FamilyTitle column is what the grid shows in its place.
        /// </summary>
        [PicklistField(PicklistName = typeof(Family.FamilyPickList), Mode = PicklistMode.Single), ForeignKey(typeof(Family), "FamilyNameCalculated", "FamilyTitle", "Family"), IsRequired, NiceName("Family"), Sortable, DataField, DoNotEncode()]
        public virtual System.Guid FamilyID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Family")]
        public string FamilyTitle { get; set; }
        /// <summary>
        /// PersonID uses a just-in-time single picklist with type-ahead off. The finder edits
        /// through PersonView.NiceView, new persons cannot be created from it, and PersonTitle is
        /// named as its display property.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.JITSingle, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person"), IsRequired, NiceName("Person"), Sortable, DataField, DoNotEncode()]
        public virtual System.Guid PersonID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Person")]
        public string PersonTitle { get; set; }
        /// <summary>
        /// Stored as a bool that is always set (IsRequired), yet shown through BoolDisplay as Yes,
        /// No or unknown.
        /// </summary>
        [IsRequired, NiceName("Financially Responsible"), Sortable, DataField, DoNotEncode(), BoolDisplay("Yes", "No", "unknown")]
        public virtual bool FinanciallyResponsible { get; set; }
        [PicklistField(PicklistName = typeof(FamilyMemberRolePickList), Mode = PicklistMode.Single), IsRequired, NiceName("Role"), Sortable, DataField, DoNotEncode(), Searchable, StringLength(50)]
        public virtual string Role { get; set; }
        [IsRequired, NiceName("Default"), Sortable, DataField, DoNotEncode(), BoolDisplay("Yes", "No", "unknown")]
        public virtual bool Default { get; set; }
        /// <summary>
        /// Active defaults to true on new records, and it renders as HTML spans through
        /// DoNotEncode. GridTopToolbar also adds a filter on it.
        /// </summary>
        [IsRequired, NiceName("Active"), Sortable, DataField, DoNotEncode(), NewValue(true), BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        public virtual bool Active { get; set; }
        /// <summary>
        /// Created and Modified both default to the current date and are disabled. They, CreatedBy
        /// and ModifiedBy reach the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode(), NewValue(NewValue.SpecialValue.CurrentDate), Disabled()]
        public virtual System.DateTime Created { get; set; }
        [NiceName("Created By"), Sortable, DataField, DoNotEncode(), Disabled()]
        public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode(), NewValue(NewValue.SpecialValue.CurrentDate), Disabled()]
        public virtual System.DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode(), Disabled()]
        public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }

        /// <summary>
        /// Starts from the adjusted Grid state but loads rows with FamilyMember.App.GetByPersonID,
        /// naming PersonID as the operating-on match property.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORPERSON";
                state.LayoutCommand = "FORPERSONFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(FamilyMember.App), "GetByPersonID");
                state.OperatingOnTypeMatchPropertyName = "PersonID";
                return state;
            }
        }

        /// <summary>
        /// The person column is dropped from this grid. Delete in the context menu is renamed to
        /// DeleteForPerson, titled "Remove". Double-click goes to EditForPerson, which is inserted
        /// right after Edit. The final ChangeBy matches PropertyName "Edit" exactly, so it retitles
        /// only the original item, and the inserted EditForPerson keeps its "Edit " title.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPERSONFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("PersonTitle");

                    //The changes we'll make to the main grid need to be made to the context menus as well
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForPerson"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditForPerson";
                    grid.ContextMenu.InsertAfter(g => g.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForPerson",
                        Title = "Edit ",
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                    return grid;
                });

                // The toolbar New and Delete buttons point at the person-scoped states, so they
                // match the context menu changes above.
                layout.TopToolbar.ChangePropertyName("New", "NewForPerson");
                // Applies the default sort only when the adjusted grid form came back without one,
                // so an existing InitialSort is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                layout.Label = LabelConfiguration.TextOnly("Family Members");
                // BottomToolbar may be null, so the guard prevents a null reference before Tree is
                // removed.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The header that NewForPersonForm inserts as its first item, referenced by the property
        /// name "NewForPersonTemplate".
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate { get { return @"<div class='tw-info-header'>Add Family Member to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>"; } }
        /// <summary>
        /// Copies the adjusted New state, renames its commands, and keeps only the add-new icon as
        /// its label.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORPERSON";
                state.LayoutCommand = "NEWFORPERSONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// The PersonID field is removed and the header template is placed at index 0. The
        /// FamilyMemberID item is replaced by a float-wrapped fieldset that holds that field at
        /// Anchor95 size. SaveNewAndContinue becomes SaveNewAndNew, and Enter is bound to it, so
        /// each save leaves a fresh form open.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(NewForm);
                ParameterMap map = new ParameterMap("FamilyMemberTitle", "FamilyMemberTitle");
                layout.LayoutCommand = "NEWFORPERSONFORM";
                layout.Items.RemoveBy("PersonID");
                layout.Label.Text = string.Format("Add Family Member to Person");
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "FamilyMemberID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Family Member or create a new one..."),
                    Layout = FieldSetLayout.FloatWrap,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("FamilyMemberID").WithSize(SizeConfiguration.Anchor95),
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Copies the adjusted Edit state under person-scoped command names, which is the target of
        /// the grid's double-click and its EditForPerson menu item.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORPERSON";
                state.LayoutCommand = "EDITFORPERSONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }
        /// <summary>
        /// Removes PersonID from the adjusted edit form, then marks the first focusable field among
        /// the remaining items.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORPERSONFORM";
                layout.Items.RemoveBy("PersonID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Copies the adjusted Delete action under a person-scoped command and relabels it
        /// "Remove", matching the context menu title.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                ActionConfiguration state = RunAdjustment(Delete);
                state.Command = "DELETEFORPERSON";
                state.Label.Text = "Remove";
                return state;
            }
        }

        /// <summary>
        /// Mirrors ForPerson but loads rows with GetByFamilyID and names FamilyID as the match
        /// property.
        /// </summary>
        public virtual StateConfiguration ForFamily
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORFAMILY";
                state.LayoutCommand = "FORFAMILYFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(FamilyMember.App), "GetByFamilyID");
                state.OperatingOnTypeMatchPropertyName = "FamilyID";
                return state;
            }
        }

        /// <summary>
        /// Mirrors ForPersonForm with family-scoped names. It removes the FamilyTitle column
        /// instead of PersonTitle, and it renames New and Delete to NewForFamily and
        /// DeleteForFamily.
        /// </summary>
        public virtual LayoutConfiguration ForFamilyForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORFAMILYFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("FamilyTitle");

                    //The changes we'll make to the main grid need to be made to the context menus as well
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForFamily"; x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = "EditForFamily";
                    grid.ContextMenu.InsertAfter(g => g.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForFamily",
                        Title = "Edit ",
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                    return grid;
                });

                layout.TopToolbar.ChangePropertyName("New", "NewForFamily");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForFamily");
                layout.Label = LabelConfiguration.TextOnly("Family Members");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The header pulls FamilyNameCalculated from the __view context through the {{#with
        /// __view}} block.
        /// </summary>
        [TemplateField]
        public string NewForFamilyTemplate { get { return @"<div class='tw-info-header'>Add Family Member to Family <b>{{#with __view}}{{FamilyNameCalculated}}{{/with}}</b></div>"; } }
        /// <summary>
        /// Family-scoped copy of the New state with only the add-new icon as its label.
        /// </summary>
        public virtual StateConfiguration NewForFamily
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORFAMILY";
                state.LayoutCommand = "NEWFORFAMILYFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Same reshaping as NewForPersonForm, but it removes FamilyID and inserts
        /// NewForFamilyTemplate at index 0.
        /// </summary>
        public virtual LayoutConfiguration NewForFamilyForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(NewForm);
                ParameterMap map = new ParameterMap("FamilyMemberTitle", "FamilyMemberTitle");
                layout.LayoutCommand = "NEWFORFAMILYFORM";
                layout.Items.RemoveBy("FamilyID");
                layout.Label.Text = string.Format("Add Family Member to Family");
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFamilyTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "FamilyMemberID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Family Member or create a new one..."),
                    Layout = FieldSetLayout.FloatWrap,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("FamilyMemberID").WithSize(SizeConfiguration.Anchor95),
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Family-scoped copy of the Edit state, used by the family grid's double-click and menu
        /// item.
        /// </summary>
        public virtual StateConfiguration EditForFamily
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORFAMILY";
                state.LayoutCommand = "EDITFORFAMILYFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }
        /// <summary>
        /// Removes FamilyID from the adjusted edit form and marks the first focusable field.
        /// </summary>
        public virtual LayoutConfiguration EditForFamilyForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORFAMILYFORM";
                layout.Items.RemoveBy("FamilyID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Family-scoped copy of the Delete action, relabelled "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForFamily
        {
            get
            {
                ActionConfiguration state = RunAdjustment(Delete);
                state.Command = "DELETEFORFAMILY";
                state.Label.Text = "Remove";
                return state;
            }
        }

        /// <summary>
        /// Width 0 is given to FamilyMemberID, FamilyID and PersonID, while the readable
        /// FamilyTitle and PersonTitle columns get 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns { get { FastColumnList cols = new FastColumnList(); cols.Add("FamilyMemberID", 0); cols.Add("FamilyTitle", 120); cols.Add("FamilyID", 0); cols.Add("PersonTitle", 120); cols.Add("PersonID", 0); cols.Add("FinanciallyResponsible", 198); cols.Add("Role", 120); cols.Add("Default", 63); cols.Add("Active", 54); return cols; } }
        public override string GridLabelText { get { return "Family Members"; } }
        /// <summary>
        /// Default order is by family title, ascending. The scoped forms fall back to
        /// AdjustGridSort only when no initial sort is set.
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "FamilyTitle", Direction = SortDirection.ASC }; } }
        /// <summary>
        /// Inserts an Active filter picklist after the separator in the base toolbar. Its last
        /// argument, "true", lines up with Active's NewValue(true) default.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            List<ToolbarItemConfiguration> toolbar = base.GridTopToolbar();
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.Seperator, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, "true"));
            return toolbar;
        }
        public override string EditFormTitle { get { return "Edit Family Member"; } }
        /// <summary>
        /// The edit form reuses the new form's items, taking OverrideNewFormItems if set and
        /// otherwise the adjusted NewFormFields. It then appends the modifiable fieldset built for
        /// FamilyMemberID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields { get { List<LayoutFieldConfiguration> items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); items.Add(GetModifiableFieldset("FamilyMemberID")); return items; } }
        /// <summary>
        /// Starts from NewFormAdditionalDataFields and appends each audit and title field only when
        /// it is missing. With today's base of ["FamilyMemberID"], the result is FamilyMemberID,
        /// Created, CreatedBy, Modified, ModifiedBy, FamilyTitle, PersonTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields { get { string[] fields = NewFormAdditionalDataFields; List<string> fieldsList = fields.ToList(); if (!fieldsList.Contains("Created")) fieldsList.Add("Created"); if (!fieldsList.Contains("CreatedBy")) fieldsList.Add("CreatedBy"); if (!fieldsList.Contains("Modified")) fieldsList.Add("Modified"); if (!fieldsList.Contains("ModifiedBy")) fieldsList.Add("ModifiedBy"); if (!fieldsList.Contains("FamilyTitle")) fieldsList.Add("FamilyTitle"); if (!fieldsList.Contains("PersonTitle")) fieldsList.Add("PersonTitle"); fields = fieldsList.ToArray(); return fields; } }
        public override string NewFormTitle { get { return "Add Family Member"; } }
        /// <summary>
        /// The order of this list is the field order on the new form and, through EditFormFields,
        /// on the edit form as well.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("FamilyID"), FieldConfiguration.Auto("PersonID"), FieldConfiguration.Auto("FinanciallyResponsible"), FieldConfiguration.Auto("Role"), FieldConfiguration.Auto("Default"), FieldConfiguration.Auto("Active") }; } }
        /// <summary>
        /// FamilyMemberID travels with the form data without being one of its visible fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "FamilyMemberID" }; } }
        #endregion
    }
}
