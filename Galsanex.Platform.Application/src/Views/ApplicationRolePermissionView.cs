/*
 * Builds the admin CRUD configuration for records that link an application permission code to a
 * parent object, which is identified by a parent Guid and a parent system class ID. Parent-scoped
 * variants (ForParent, NewForParent, EditForParent, DeleteForParent) start from the base Grid,
 * New, Edit and Delete states and layouts, then change their commands, labels, toolbars and
 * fields. Three computed data fields (EditorViewType, MapParentIDToOnEdit, EditParentCommand) are
 * read from the selected row by EditParentDynamic, which opens the parent's own editor.
 * ParentFinder, SaveParentFinderNew and the nested ParentFinderView let a user pick or create a
 * parent and save a linked record. NiceView supplies the inline join view, with delegates for
 * creating and updating join objects and composites.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using ApplicationRolePermissionJoin = Galsanex.Platform.Application.ApplicationRolePermission;

using ApplicationRolePermissionTable = Galsanex.Platform.Application.Data.tw_ApplicationRolePermission;
using ApplicationRolePermission = Galsanex.Platform.Application.ApplicationRolePermission;

using Galsanex.Common;
using Galsanex.Common.Admin;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The ApplicationRolePermissionJoin and ApplicationRolePermission aliases both resolve to the
    /// same type, so this view's record type and its join type are one class. The base is
    /// parameterised by that type, its Full and App nested types, the table type and a Guid key.
    /// </summary>
    public class ApplicationRolePermissionView : CrudViewBaseSimple<ApplicationRolePermissionJoin, ApplicationRolePermission.Full, ApplicationRolePermission.App, ApplicationRolePermissionTable, System.Guid>
    {
        /// <summary>The ApplicationRolePermission records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.ApplicationRolePermission.App), "GetByParentSystemClassID"));


        #region View Properties

        /// <summary>
        /// Searchable and sortable; the grid shows it 200 wide, and ForParentForm drops it because
        /// every row in that grid shares one parent.
        /// </summary>
        [DataField()]
        [Sortable()]
        [Searchable()]
        [DoNotEncode()]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        /// <summary>
        /// Named as the target property by the ForeignKey attribute on ParentSystemClassID, which
        /// points at SystemClass's Title.
        /// </summary>
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// EditParentDynamic names this property in GetViewNameFromPropertyName, so each row's
        /// parent class decides which editor view opens. The empty setter discards any assigned
        /// value.
        /// </summary>
        [DataField()]
        public System.Type EditorViewType
        {
            // The class ID is read as a nullable int, so a row without ParentSystemClassID passes
            // null to TraitHelper instead of failing a conversion.
            get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }

       /// <summary>
       /// Has no setter and always yields "EDIT"; EditParentDynamic reads it through
       /// GetCommandFromPropertyName as the command to run in the parent's editor.
       /// </summary>
       [DataField()]
       public string EditParentCommand
       {
            get { return "EDIT"; }
        }

        [DataField()]
        public string MapParentIDToOnEdit
        {
            // Returns the name of the parent type's first primary key, which is the parameter name
            // the parent's editor expects. It returns null when the class ID is missing, the type
            // is unknown, the instance is not an IGalsanexLinqObject, or there are no keys.
            get
            {
                int? parentSystemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
                if (parentSystemClassID != null)
                {
                    Type parentType = SystemClass.App.GetType(parentSystemClassID.Value);
                    if (parentType != null)
                    {
                        // An instance is created only to read PrimaryKeyNames;
                        // Activator.CreateInstance throws if the parent type has no public
                        // parameterless constructor.
                        IGalsanexLinqObject obj = Activator.CreateInstance(parentType) as IGalsanexLinqObject;
                        if (obj != null)
                        {
                            // Only the first key is used: for a type whose keys are ["A", "B"] the
                            // result is "A", and EditParentDynamic passes ParentID under that
                            // name.
                            string[] keys = obj.PrimaryKeyNames;
                            if (keys.Length > 0) return keys[0];
                        }
                    }
                }
                return null;
            }
            // Assignments are ignored; the value is always computed from ParentSystemClassID.
            set { }
        }

        /// <summary>
        /// A new record receives a freshly created ID through the NewValue attribute. The field is
        /// hidden and disabled, so users never type it, and NewFormAdditionalDataFields sends it
        /// with the new form.
        /// </summary>
        [PrimaryKey()]
        [NewValue(Common.Lib.Application.NewValue.SpecialValue.CreateNewIDValue)]
        [IsRequired()]
        [NiceName("Application Role Permission")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public virtual System.Guid ApplicationRolePermissionID { get; set; }

        /// <summary>
        /// Together with ParentSystemClassID it identifies the parent record, whatever class that
        /// parent belongs to.
        /// </summary>
        [IsRequired()]
        [NiceName("Parent")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public virtual System.Guid ParentID { get; set; }

        /// <summary>
        /// Chosen from SystemClassPickList in named mode. GridInitialSort orders rows by this
        /// numeric ID, not by the class title.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Named)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        [IsRequired()]
        [NiceName("Type of Parent")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public virtual int ParentSystemClassID { get; set; }

        /// <summary>
        /// Limited to 50 characters and marked required, yet a new record starts with an empty
        /// string, so the user must enter a value.
        /// </summary>
        [IsRequired()]
        [NiceName("Application Permission Code")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [StringLength(50)]
        [NewValue("")]
        public virtual string ApplicationPermissionCode { get; set; }

        /// <summary>
        /// Set to the current time on new records and disabled for editing;
        /// EditFormAdditionalDataFields adds it to the edit form's data.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateTime)]
        [NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record may have no creator ID; EditFormAdditionalDataFields adds it to
        /// the edit form's data.
        /// </summary>
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual System.Guid? CreatedBy { get; set; }

        /// <summary>
        /// Set to the current time on new records in the same way as Created, and also added by
        /// EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateTime)]
        [NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }

        /// <summary>
        /// Nullable like CreatedBy and added by EditFormAdditionalDataFields in the same way.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual System.Guid? ModifiedBy { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Replaces the state's OperatingOnTypes with a new list that holds this record type first,
        /// then any types TraitHelper reports. When TraitHelper returns null, the list holds only
        /// this type. The same state object is returned.
        /// </summary>
        public Common.Admin.Views.StateConfiguration ChangeForApplicationRolePermission(Common.Admin.Views.StateConfiguration state)
        {
            var operatingOnTypes = new List<Type> { typeof(ApplicationRolePermissionJoin) };
            var moreTypes = TraitHelper.GetOperatingOnTypesFor<ApplicationRolePermissionJoin>();
            if (moreTypes != null) foreach (var t in moreTypes) operatingOnTypes.AddTo(t);
            state.OperatingOnTypes = operatingOnTypes;
            return state;
        }
        /// <summary>
        /// Puts the ParentFinder action first, removes New, and renames the
        /// EditForApplicationRolePermissionForm entry to EditParentDynamic. The toolbar then offers
        /// find-or-create plus edit-parent instead of plain creation.
        /// </summary>
        public LayoutConfiguration ChangeForApplicationRolePermissionForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForApplicationRolePermissionForm", "EditParentDynamic");
            return layout;
        }

        #endregion

        #region Join States and Layouts

        /// <summary>
        /// Opens, in a window with command NEW, the view whose name is read from the row's ViewName
        /// property. When that window returns, SaveParentFinderNew runs with every returned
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
                    Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string> { "*" } })
                };

            }
        }

        /// <summary>
        /// Marked CausesDataChange, so the action is treated as one that changes data.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                    {
                        // Both spellings of the key are accepted; "SystemClassID" wins if both are
                        // present. If the class ID or PrimaryKeyID is missing, the action reports
                        // success without saving anything.
                        int? sysclassid = (p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null));
                        Guid? concernid = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                        if (sysclassid == null || concernid == null) return Common.Lib.Validation.ValidationResult.Successful;
                        // The record is first built from the returned parameters, then its parent
                        // fields are overwritten. For example, SystemClassId=12 with
                        // PrimaryKeyID=g saves a record with ParentSystemClassID 12 and ParentID
                        // g.
                        ApplicationRolePermission obj = ApplicationRolePermission.App.New(p);
                        obj.ParentID = concernid.Value;
                        obj.ParentSystemClassID = sysclassid.Value;
                        return ApplicationRolePermission.App.Update(obj);              
                    })
                };
            }
        }

        /// <summary>
        /// Opens the nested ParentFinderView in a window with command FIND, mapping between
        /// ApplicationRolePermissionID and ParentID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("ApplicationRolePermissionID", "ParentID")
                };
            }
        }

        /// <summary>
        /// A grid of one parent's records, loaded through GetByParentID. Its LayoutCommand
        /// "FORPARENTFORM" pairs it with ForParentForm.
        /// </summary>
        public virtual Common.Admin.Views.StateConfiguration ForParent
        {
            get
            {
                var state = Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(
                    typeof(ApplicationRolePermission.App), "GetByParentID");
                return state;
            }
        }

        /// <summary>
        /// Adapts the base grid layout for a grid where the parent is fixed. ChangeBy applies the
        /// lambda to each item that is a GridConfiguration.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var layout = GridForm;
                layout.LayoutCommand = "FORPARENTFORM";

                layout.Items.ChangeBy((a) => a is GridConfiguration, (a) =>
                {
                    GridConfiguration grid = a as GridConfiguration;

                    // All rows share the parent, so the parent ID and title columns carry no
                    // information here.
                    grid.ColumnSetup.RemoveBy("ParentID");
                    grid.ColumnSetup.RemoveBy("ParentTitle");
                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");

                    // Double-click opens the record itself rather than the relationship edit.
                    grid.DoubleClickPropertyName = "EditApplicationRolePermission";

                    // The new menu entry is inserted after "Edit" before "Edit" is retitled; both
                    // predicates look the entry up by property name, which the retitle leaves
                    // unchanged.
                    grid.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit",
                        new ContextMenuConfiguration 
                        { 
                            PropertyName = "EditApplicationRolePermission",
                            Title = "Edit Application Role Permission"
                        });
                    grid.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) =>
                        {
                            x.Title = "Edit Relationship to Application Role Permission";
                            return x;
                        });

                    return grid;
                });

                AdjustGridSort(layout);

                // The data field list loses the same three names as the grid columns.
                var names = layout.DataFields;
                names.Remove("ParentID");
                names.Remove("ParentTitle");
                names.Remove("ParentSystemClassTitle");

                // The insert must come before the renames: its predicate looks for "Edit", and
                // once that item becomes "EditForParent" the insert would no longer find its
                // anchor.
                layout.TopToolbar.InsertBefore((x) => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditApplicationRolePermission"));
                layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                // EditParentDynamic is dropped because the parent is already the context of this
                // grid.
                layout.TopToolbar.RemoveBy("EditParentDynamic");

                layout.Label = LabelConfiguration.TextOnly("Application Role Permissions");
                // Runs after all insertions, renames and removals so it sees the final list.
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                // The null-conditional call skips this step when the layout has no bottom toolbar.
                layout.BottomToolbar?.RemoveBy("Tree");
                return layout;
            }
        }

        /// <summary>
        /// A null label text leaves only the add-new icon.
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
        /// Adapts the base new form for use under a known parent; the two parent fields are removed
        /// from the form.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var layout = NewForm;
                var map = new ParameterMap("ApplicationRolePermissionTitle", "ApplicationRolePermissionTitle");
                layout.LayoutCommand = "NEWFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");

                // replace the item/fieldset for ApplicationRolePermissionID with an inline description about ApplicationRolePermissions
                layout.Items.ReplaceBy((x) => x.PropertyName == "ApplicationRolePermissionID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Application Role Permission or create a new one..."),
                    Layout = FieldSetLayout.Form,
                    Items = new List<LayoutFieldConfiguration>
                    {   
                        { FieldConfiguration.Auto("ApplicationRolePermissionID").WithSize(SizeConfiguration.Anchor95) }                               
                    }
                });
                // Focus goes to the ID field that now sits inside the replacement fieldset.
                layout.FocusPropertyName = "ApplicationRolePermissionID";

                return layout;
            }
        }

        /// <summary>
        /// Same as Edit, but with its own command, its own layout and the edit-relation icon.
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
        /// The parent fields are removed before MarkFirstFocusField runs, so focus lands on a field
        /// that stays in the form.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var layout = EditForm;
                layout.LayoutCommand = "EDITFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Uses the same edit-relation icon as EditForParent.
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }
        /// <summary>
        /// Reopens this same view in EDIT mode in a window, and only when a row is selected.
        /// ForParentForm wires it to double-click, the context menu and the toolbar.
        /// </summary>
        public virtual ViewLinkConfiguration EditApplicationRolePermission
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ApplicationRolePermissionView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Application Role Permission", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }
        /// <summary>
        /// IgnoreParameters "*" keeps the current view's parameters from being passed into the new
        /// window.
        /// </summary>
        public virtual ViewLinkConfiguration NewApplicationRolePermission
        {
            get
            {

                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ApplicationRolePermissionView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New ApplicationRolePermission", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }
        /// <summary>
        /// Starts from the base Delete action and clears its label text, leaving the button
        /// icon-only.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var action = this.Delete;
                action.Command = "DELETEFORPARENT";
                action.Label.Text = null;
                return action;
            }
        }
        /// <summary>
        /// The width-0 entries include the key, ParentID and the three helper fields, so
        /// EditParentDynamic can read them from the row while only the titles and the code take
        /// visible width.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList
        {
            { "ApplicationRolePermissionID", 0 },
            { "ParentID", 0 },
            { "ParentTitle", 200 },
            { "EditorViewType", 0 },
            { "MapParentIDToOnEdit", 0 },
            { "EditParentCommand", 0 },


            { "ParentSystemClassID", 0 },
            { "ParentSystemClassTitle", 100 },
            { "ApplicationPermissionCode", 120 },
        };
        public override string GridLabelText
        {
            get { return "Application Role Permissions"; }
        }
        /// <summary>
        /// Orders by the numeric class ID ascending, so rows of the same parent class appear
        /// together.
        /// </summary>
        public override Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Common.Lib.Linq.SortBy
                {
                    PropertyName = "ParentSystemClassID",
                    Direction = Common.Lib.Linq.SortDirection.Ascending
                };
            }
        }

        /// <summary>
        /// New is removed, so creation starts from the toolbar actions that
        /// ChangeForApplicationRolePermissionForm sets up.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();
            toolbar.RemoveBy("New").Cleanup();
            return toolbar;
        }

        /// <summary>
        /// Traced for a row with ParentSystemClassID 7: the view is TraitHelper's editor type for
        /// class 7, the command is "EDIT", and ParentID is passed under the first primary key name
        /// of class 7's type.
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

        public override string EditFormTitle
        {
            get
            {
                return "Edit Application Role Permission";
            }
        }

        /// <summary>
        /// Starts from OverrideNewFormItems when set, otherwise from the adjusted NewFormFields. It
        /// removes the two parent fields and appends GetModifiableFieldset's result for
        /// ApplicationRolePermissionID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.RemoveBy("ParentID");
                fields.RemoveBy("ParentSystemClassID");
                fields.Add(GetModifiableFieldset("ApplicationRolePermissionID"));
                return fields;
            }
        }

        /// <summary>
        /// Adds the four audit fields to the new form's list without duplicates:
        /// ["ApplicationRolePermissionID"] becomes five entries, and a name already present is not
        /// added again.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var f = NewFormAdditionalDataFields;

                var l = f.ToList();
                if (!l.Contains("Created")) l.Add("Created");
                if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
                if (!l.Contains("Modified")) l.Add("Modified");
                if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");

                f = l.ToArray();
                return f;
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Application Role Permission";
            }
        }

        /// <summary>
        /// The edit form and the parent-scoped forms derive from this list and remove the two
        /// parent fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    { FieldConfiguration.Auto("ParentID") },
                    { FieldConfiguration.Auto("ParentSystemClassID") },
                    { FieldConfiguration.Auto("ApplicationPermissionCode") }
                };
            }
        }

        /// <summary>
        /// The key is sent with the new form as data, although NewFormFields does not show it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] 
                { 
                    "ApplicationRolePermissionID"
                };
            }
        }
        #endregion

        #region Parent Finder Typed down view

        /// <summary>
        /// The finder that ParentFinder opens; it reports only this record type as its operating
        /// type.
        /// </summary>
        public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<ApplicationRolePermissionJoin, ApplicationRolePermission>
        {
            public override List<Type> OperatingOnTypes
            {
                get
                {
                    return new List<Type>
                    {
                        typeof(ApplicationRolePermissionJoin)
                    };
                }
            }
        
            /// <summary>
            /// Builds a record from the parameters and sets its parent to the selected ID and
            /// class. The record ID comes from PrimaryKeyID, or Guid.Empty when that key is absent,
            /// and the record is then saved through Update.
            /// </summary>
            public override Common.Lib.Validation.ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                var obj = ApplicationRolePermission.App.New(Parameters);
                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;
                obj.ApplicationRolePermissionID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return ApplicationRolePermission.App.Update(obj);
            }
            
            /// <summary>
            /// A pick-list creator whose target is the record type.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get
                    {
                        return typeof(ApplicationRolePermission);
                    }
                }
            }
        }  
        
        #endregion

        #region Inline Finder view

        /// <summary>
        /// An inline join view over the same type as both the concern and the join, with composites
        /// keyed by Guid. It repeats the record's own fields and adds the two parent titles.
        /// </summary>
        public class  NiceView : Galsanex.Common.Admin.Views.NiceOpenJoinCrudViewBase<ApplicationRolePermission, ApplicationRolePermission.Full, ApplicationRolePermission.App, ApplicationRolePermissionTable, System.Guid, ApplicationRolePermissionJoin, ApplicationRolePermission.Composite, System.Guid, NiceView>
        {
            [PrimaryKey()]
            [NewValue(Common.Lib.Application.NewValue.SpecialValue.CreateNewIDValue)]
            [IsRequired()]
            [NiceName("Application Role Permission")]
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Hidden()]
            [Disabled()]
            public virtual System.Guid ApplicationRolePermissionID { get; set; }

            [IsRequired()]
            [NiceName("Application Permission Code")]
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Searchable()]
            [StringLength(50)]
            [NewValue("")]
            public virtual string ApplicationPermissionCode { get; set; }

            [IsRequired()]
            [NiceName("Created")]
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Disabled()]
            [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateTime)]
            [NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
            public virtual System.DateTime Created { get; set; }

            [NiceName("Created By")]
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Disabled()]
            public virtual System.Guid? CreatedBy { get; set; }

            [IsRequired()]
            [NiceName("Modified")]
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Disabled()]
            [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateTime)]
            [NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
            public virtual System.DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Disabled()]
            public virtual System.Guid? ModifiedBy { get; set; }
            
            [DataField()]
            [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }
            
            [DataField()]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }
        
            /// <summary>
            /// Adds the join type to whatever operating types the base grid already lists.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    StateConfiguration state = base.Grid;
                    state.OperatingOnTypes.Add(typeof(ApplicationRolePermissionJoin));
                    return state;
                }
            }
            /// <summary>
            /// An OverrideGridMethodConfiguration wins when set. Otherwise SearchComposites is
            /// looked up by reflection with the exact (Guid, QueryModifier) signature; GetMethod
            /// returns null when no method matches.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration
            {         
                get
                {       
                    return 
                        base.OverrideGridMethodConfiguration ?? 
                        MethodConfiguration.MethodInvoke(typeof(ApplicationRolePermission.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(Common.Lib.QueryModifier) }));
                }
            }
            /// <summary>
            /// The outer view serves as both the main view and the join-concern view; the empty
            /// setters make these fixed.
            /// </summary>
            public override Type MainViewType { get { return typeof(ApplicationRolePermissionView); } set { } }
            public override Type JoinConcernViewType { get { return typeof(ApplicationRolePermissionView); } set { } }  
            /// <summary>
            /// The property name whose value is used as the title of the joined record.
            /// </summary>
            public override string JoinConcernTitlePropertyName { get { return "ApplicationRolePermissionTitle"; } set { } }
            
            /// <summary>
            /// The text shown when a quick add is attempted with an empty string.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide an Application Role Permission!"; } set { } }
            /// <summary>
            /// The mask text shown while a quick add is saving.
            /// </summary>
            public override string QuickSaveMask { get { return "Saving Application Role Permission"; } set { } }

            /// <summary>
            /// The link text that starts adding a record in the inline view.
            /// </summary>
            public override string AddLinkText { get { return "[+] Add Application Role Permission..."; } set { } }

            /// <summary>
            /// Delegates bound to the App methods that create and save join objects; the new-object
            /// delegate takes a Guid and an int.
            /// </summary>
            public override Func<Guid, int, ApplicationRolePermissionJoin> MethodForNewJoinObject { get { return ApplicationRolePermissionJoin.App.New; } set { } }

            public override Func<ApplicationRolePermissionJoin, Galsanex.Common.Lib.Validation.ValidationResultCollection> MethodForUpdateJoinObject { get { return ApplicationRolePermissionJoin.App.Update; } set { } }
            /// <summary>
            /// Delegates for creating and saving composites; the creator takes a Guid, an int and a
            /// string.
            /// </summary>
            public override Func<Guid, int, string, ApplicationRolePermission.Composite> MethodForNewComposite { get { return ApplicationRolePermission.App.NewComposite; } set { } }
            public override Func<ApplicationRolePermission.Composite, Galsanex.Common.Lib.Validation.ValidationResultCollection> MethodForUpdateComposite { get { return ApplicationRolePermission.App.UpdateComposite; } set { } }
        }
        
        #endregion
    }
}
