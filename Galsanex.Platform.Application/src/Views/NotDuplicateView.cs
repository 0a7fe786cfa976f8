/*
 * Configures the admin screens for NotDuplicate records, each of which ties a parent record
 * (ParentID plus ParentSystemClassID) to an optional OtherID and carries created and modified
 * audit fields. The outer view exposes states, layouts, links and actions as properties, and their
 * Command and LayoutCommand strings pair them up, for example ForParent with ForParentForm.
 * Through these a parent screen can embed a grid of its rows, attach existing parents through
 * ParentFinderView, or add and edit rows in place. The computed fields EditorViewType,
 * MapParentIDToOnEdit and EditParentCommand travel with each grid row, so EditParentDynamic can
 * open the parent's own editor. The nested ParentFinderView saves a new join when a parent is
 * picked, and NiceView is a join view whose create and save steps delegate to NotDuplicate.App.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Reflection;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{

    /// <summary>
    /// The generic arguments bind this view to the NotDuplicate entity, its Full and App types,
    /// tw_NotDuplicate and a Guid key. The properties below must keep their names, because layouts,
    /// toolbars and parameter maps refer to them by string.
    /// </summary>
    public class NotDuplicateView : CrudViewBaseSimple<NotDuplicate, NotDuplicate.Full, NotDuplicate.App, tw_NotDuplicate, Guid>
    {

        /// <summary>
        /// Display-only columns about the parent. ForParentForm strips both from its grid columns
        /// and data fields.
        /// </summary>
        [DataField, Sortable, Searchable, DoNotEncode, NiceName("Item Title")]
        public string ParentTitle { get; set; }


        [DataField, Sortable, Searchable, NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }


        /// <summary>
        /// Resolved for each row from ParentSystemClassID through TraitHelper, and
        /// EditParentDynamic reads it as the view to open. The empty setter discards any assigned
        /// value, so the type is always recomputed from the class id.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }


        [DataField]
        public string EditParentCommand
        {
            // A fixed value that EditParentDynamic uses as the command for the parent's editor.
            get { return "EDIT"; }
        }


        /// <summary>
        /// Like EditorViewType, this is recomputed on every read and ignores assignment.
        /// GridColumns lists it, so the value is present on each row.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                // Gives the name of the parent type's first primary key, so EditParentDynamic can
                // pass ParentID under the name the parent editor expects. It returns null when the
                // class id is null, the type is unknown, the instance is not an IGalsanexLinqObject
                // or it has no key names.
                var parentSystemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
                if (parentSystemClassID != null)
                {
                    var byType = SystemClass.App.GetType(parentSystemClassID.Value);
                    if (byType != null)
                    {
                        // Activator.CreateInstance needs a public parameterless constructor and
                        // throws if the type has none. A type that does build but doesn't
                        // implement IGalsanexLinqObject becomes null through the as cast.
                        var primaryType = Activator.CreateInstance(byType) as IGalsanexLinqObject;
                        // Only the first key name is used. For a type whose PrimaryKeyNames is {
                        // "OrderID", "LineNo" }, the parent's Guid is mapped to OrderID alone.
                        if (primaryType != null && primaryType.PrimaryKeyNames.Length > 0)
                            return primaryType.PrimaryKeyNames[0];
                    }
                }
                return null;
            }
            set { }
        }


        /// <summary>
        /// A hidden, disabled key that gets a new value on create. EditFormFields brings it back in
        /// a modifiable fieldset, and NewFormAdditionalDataFields keeps it in the new form's data.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewPrimaryKey), IsRequired, NiceName("Not Duplicate"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid NotDuplicateID { get; set; }

        /// <summary>
        /// This property and ParentSystemClassID together identify the parent. OnSelect and
        /// SaveParentFinderNew set both, and the for-parent forms and EditFormFields remove both
        /// from their items.
        /// </summary>
        [IsRequired, NiceName("Parent"), Sortable, DataField, DoNotEncode]
        public virtual Guid ParentID { get; set; }
        [IsRequired, NiceName("Type of Parent"), Sortable, DataField, DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }


        [NiceName("Other"), Sortable, DataField, DoNotEncode]
        public virtual Guid? OtherID { get; set; }

        /// <summary>
        /// The audit fields are disabled on forms. Created and Modified get the user date on new
        /// records, and EditFormAdditionalDataFields adds all four to the edit form's data.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.UserDate)]
        public virtual DateTime Created { get; set; }
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }
        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime), NewValue(NewValue.SpecialValue.UserDate)]
        public virtual DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }



        #region Views

        #region noVerticalsState

        /// <summary>
        /// Use this to alter any state in this view for "NotDuplicateView".  This view could be edited independently 
        /// or embedded on your verticals to expose this relationship.
        /// </summary>
        /// <param name="state">The state definition</param>
        /// <returns></returns>
        public StateConfiguration ChangeForNotDuplicate(StateConfiguration state)
        {
            // The list always starts with NotDuplicate. Extra types are appended only when
            // TraitHelper returns a non-null list.
            var viewTypes = new List<Type> { typeof(NotDuplicate) };

            // Override the list of operating types only if need be.
            var otherViewTypes = TraitHelper.GetOperatingOnTypesFor<NotDuplicate>();
            if (otherViewTypes != null)
                foreach (var vt in otherViewTypes) viewTypes.AddTo(vt);

            // The passed state is changed in place and also returned.
            state.OperatingOnTypes = viewTypes;

            return state;
        }

        #endregion noVerticalsState


        #region noVerticalsForm

        /// <summary>
        /// Use this to alter the NOT DUPLICATE "grid" layout when this view is embedded on your verticals.  
        /// Vertical views should implement a Layout and a state by the same name, 
        /// "FormNotDuplicate" to get this embed functionality out-of-the-box.
        /// </summary>
        /// <param name="layout">The layout definition</param>
        /// <returns></returns>
        public LayoutConfiguration ChangeForNotDuplicateForm(LayoutConfiguration layout)
        {
            // Add an "Add Existing" action before the "New" action
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));

            // since the add existing will trigger a "NewForParent" add a New action is redundant.
            layout.TopToolbar.RemoveBy("New");

            // change the edit action to use the configured smart edit of this join
            layout.TopToolbar.ChangePropertyName("EditForNotDuplicateForm", "EditParentDynamic");

            // ParentFinder goes in at index 0, so Add Existing leads the toolbar.
            // EditForNotDuplicateForm is renamed so that the edit button opens the parent through
            // EditParentDynamic instead of editing the join row.
            return layout;
        }

        #endregion noVerticalsForm


        #region ParentFinder

        /// <summary>
        /// This is the link a parent finder follows to create a new parent. The view to open is
        /// read from the ViewName property, and the window's return runs SaveParentFinderNew.
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                var viewConfig = new ViewLinkConfiguration
                {
                    Command = "NEW",
                    // SystemClassID or PrimaryKeyID will be supplied by the parentfinder
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(
                        new ReturnActionConfiguration { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string> { "*" } })
                };

                return viewConfig;
            }
        }


        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                var viewConfig = new ActionConfiguration
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Both spellings of the class id key are accepted, with SystemClassID
                        // checked first. If neither has a value, or PrimaryKeyID is missing, the
                        // action reports success and saves nothing.
                        var systemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                        var primaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID", null);

                        if (systemClassID == null || primaryKeyID == null)
                            return ValidationResult.Successful;

                        // App.New fills the join from the parameters, and then the parent pair is
                        // overwritten. For SystemClassId 7 and PrimaryKeyID g, the saved row has
                        // ParentSystemClassID 7 and ParentID g.
                        var join = NotDuplicate.App.New(p);
                        join.ParentID = primaryKeyID.Value;
                        join.ParentSystemClassID = systemClassID.Value;

                        // The validation result from Update becomes the action's outcome.
                        return NotDuplicate.App.Update(join);
                    })
                };

                return viewConfig;
            }
        }



        /// <summary>ParentFinder Link</summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                // Opens the nested ParentFinderView in a window, with NotDuplicateID and ParentID
                // paired for that launch. The view's OnSelect does the save.
                var viewConfig = new ViewLinkConfiguration
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("NotDuplicateID", "ParentID")
                };

                return viewConfig;
            }
        }

        #endregion ParentFinder


        #region ForParent

        /// <summary>ForParent State</summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                // Built from the stock Grid state and given its own command pair. FORPARENTFORM
                // must match ForParentForm's LayoutCommand, or the state and layout won't pair.
                var viewConfig = Grid;
                viewConfig.Command = "FORPARENT";
                viewConfig.LayoutCommand = "FORPARENTFORM";

                // GetByParentID is named by a string, so the compiler won't catch a rename or a
                // signature change of that method.
                viewConfig.Method = MethodConfiguration.MethodInvoke(
                                        typeof(NotDuplicate.App), "GetByParentID");

                return viewConfig;
            }
        }


        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                // Starts from GridForm and reshapes it for the embedded grid, reusing the
                // FORPARENTFORM command that ForParent sets.
                var viewConfig = GridForm;
                viewConfig.LayoutCommand = "FORPARENTFORM";


                // The lambda is applied to the items matched as GridConfiguration. The parent
                // columns removed here match the data fields removed further down.
                viewConfig.Items.ChangeBy(
                                (a => a is GridConfiguration),
                                (a =>
                                {
                                    // we are in the grid configuration
                                    var gc = a as GridConfiguration;

                                    // remove the parent column's, we do not need them here
                                    gc.ColumnSetup.RemoveBy("ParentID");
                                    gc.ColumnSetup.RemoveBy("ParentTitle");
                                    gc.ColumnSetup.RemoveBy("ParentSystemClassTitle");

                                    // add edit to doubleclick
                                    gc.DoubleClickPropertyName = "EditNotDuplicate";

                                    // add our edit to the context menu
                                    gc.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                                                        new ContextMenuConfiguration { PropertyName = "EditNotDuplicate", Title = "Edit Not Duplicate" });

                                    // change the title of the other edit
                                    gc.ContextMenu.ChangeBy(
                                                x => x.PropertyName == "Edit", x =>
                                                {
                                                    // Only items whose PropertyName is still "Edit" get
                                                    // the new title, so the EditNotDuplicate entry
                                                    // inserted just above keeps its own title.
                                                    x.Title = "Edit Relationship to Not Duplicate"; return x;
                                                });

                                    return gc;
                                }));

                // all the stock adjustments
                AdjustGridSort(viewConfig);

                // these fields only for the main table and not for the parent render table.
                var df = viewConfig.DataFields;
                // Removing these from DataFields as well keeps the data fields consistent with the
                // columns dropped above.
                df.Remove("ParentID");
                df.Remove("ParentTitle");
                df.Remove("ParentSystemClassTitle");

                // add some specific toolbar commands
                viewConfig.TopToolbar.InsertBefore(
                                x => x.PropertyName == "Edit",
                                ToolbarItemConfiguration.Action("EditNotDuplicate"));

                // add our override smart editor for the standard edit, 
                // and the standard delete action will all be changed to their for parent versions
                viewConfig.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                // The Edit rename just above has to come after the InsertBefore, because that
                // insert finds its anchor by the name "Edit". Delete is swapped for
                // DeleteForParent.
                viewConfig.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");

                // also add the New
                viewConfig.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));

                // do not use smart edit on our table
                viewConfig.TopToolbar.RemoveBy("EditParentDynamic");


                // override the label
                viewConfig.Label = LabelConfiguration.TextOnly("Not Duplicates");

                // all done
                viewConfig.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(viewConfig.TopToolbar);
                // BottomToolbar is checked for null before the Tree item is removed.
                if (viewConfig.BottomToolbar != null)
                    viewConfig.BottomToolbar.RemoveBy("Tree");
                return viewConfig;
            }
        }

        #endregion ForParent


        #region NewForParent

        /// <summary>NewForParent State</summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                // Copies the stock New state and renames its command pair to match
                // NewForParentForm. The label has no text, only the add icon.
                var viewConfig = base.New;
                viewConfig.Command = "NEWFORPARENT";
                viewConfig.LayoutCommand = "NEWFORPARENTFORM";
                viewConfig.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return viewConfig;
            }
        }


        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var viewConfig = NewForm;

                var btn = new ParameterMap("NotDuplicateTitle", "NotDuplicateTitle");

                viewConfig.LayoutCommand = "NEWFORPARENTFORM";
                viewConfig.Items.RemoveBy("ParentID");
                viewConfig.Items.RemoveBy("ParentSystemClassID");
                // The NotDuplicateID item becomes a quick-add fieldset holding one auto field
                // sized Anchor95, and the next line gives that field focus.
                viewConfig.Items.ReplaceBy(
                  x => x.PropertyName == "NotDuplicateID",
                  new FieldSetConfiguration
                  {
                      Label = LabelConfiguration.TextOnly("Find an existing Not Duplicate or create a new one..."),
                      Layout = FieldSetLayout.QuickAdd,
                      Items = new List<LayoutFieldConfiguration>(new[]
                    {
                        FieldConfiguration.Auto("NotDuplicateID")
                          .WithSize(SizeConfiguration.Anchor95)
                    })
                  });

                viewConfig.FocusPropertyName = "NotDuplicateID";

                return viewConfig;
            }
        }

        #endregion NewForParent



        #region EditForParent

        /// <summary>EditForParent State</summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                // Copies the stock Edit state with its own command pair and the edit-relation
                // icon, which is the same icon EditButtonLabel uses.
                var viewConfig = base.Edit;
                viewConfig.Command = "EDITFORPARENT";
                viewConfig.LayoutCommand = "EDITFORPARENTFORM";
                viewConfig.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return viewConfig;
            }
        }


        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var viewConfig = EditForm;
                viewConfig.LayoutCommand = "EDITFORPARENTFORM";
                viewConfig.Items.RemoveBy("ParentID");
                viewConfig.Items.RemoveBy("ParentSystemClassID");

                // MarkFirstFocusField runs after the parent fields are removed, so it works on the
                // reduced item list.
                MarkFirstFocusField(viewConfig.Items);

                return viewConfig;
            }
        }

        #endregion EditForParent



        #region EditNotDuplicate

        public override LabelConfiguration EditButtonLabel
        {
            get { return LabelConfiguration.IconOnly("tw-icon-edit-relation"); }
        }


        public virtual ViewLinkConfiguration EditNotDuplicate
        {
            get
            {
                // Opens this same view's EDIT state in a window. ForParentForm wires this link to
                // double-click, to the context menu and to the top toolbar.
                var viewConfig = new ViewLinkConfiguration
                {
                    ViewName = typeof(NotDuplicateView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Not Duplicate", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };

                return viewConfig;
            }
        }


        public virtual ViewLinkConfiguration NewNotDuplicate
        {
            get
            {
                // Opens the NEW state of this view. Unlike EditNotDuplicate, it asks for no
                // selection.
                var viewConfig = new ViewLinkConfiguration
                {
                    ViewName = typeof(NotDuplicateView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New NotDuplicate", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };

                return viewConfig;
            }
        }

        #endregion EditNotDuplicate



        #region DeleteForParent

        public ActionConfiguration DeleteForParent
        {
            get
            {
                // Based on the stock Delete action, with only the command and the label text
                // changed. ForParentForm renames the toolbar's Delete to this action.
                var viewConfig = base.Delete;
                viewConfig.Command = "DELETEFORPARENT";
                viewConfig.Label.Text = null;
                return viewConfig;
            }
        }

        #endregion DeleteForParent



        #region GridView Implementation

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Each entry pairs a property name with a number. The key and the computed helper
                // fields get 0, but they are still listed, because EditParentDynamic reads
                // EditorViewType, MapParentIDToOnEdit and EditParentCommand from the selected row.
                return (List<GridColumnConfiguration>)new FastColumnList
                {
                    { "NotDuplicateID", 0 },
                    { "ParentID", 0 },
                    { "ParentTitle", 200 },
                    { "EditorViewType", 0 },
                    { "MapParentIDToOnEdit", 0 },
                    { "EditParentCommand", 0 },
                    { "ParentSystemClassID", 0 },
                    { "ParentSystemClassTitle", 100 },
                    { "OtherID", 120 },
                };
            }
        }

        public override String GridLabelText
        {
            get { return "Not Duplicates"; }
        }


        public override SortBy GridInitialSort
        {
            // Rows start ordered by parent class id, ascending.
            get { return new SortBy { PropertyName = "ParentSystemClassID", Direction = SortDirection.Ascending }; }
        }

        #endregion GridView Implementation



        #region Overrides

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            // Removes New from the stock grid toolbar and then calls Cleanup on the result.
            var toolbar = base.GridTopToolbar();

            // The New button is not valid for not duplicate navigation
            toolbar.RemoveBy("New").Cleanup();

            return toolbar;
        }



        public StateConfiguration EditParentDynamic
        {
            get
            {
                // Starts from the stock Edit state, but takes the target view, the command and the
                // key name from the selected row. If the row's class id resolves to a type whose
                // first key is OrderID, that type's editor opens with EDIT and receives ParentID
                // as OrderID.
                var viewConfig = base.Edit;
                viewConfig.Command = "EDITPARENTDYNAMIC";

                // Get those from "this" NotDuplicate and use them on the called view.
                viewConfig.GetViewNameFromPropertyName = "EditorViewType";
                viewConfig.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                viewConfig.GetCommandFromPropertyName = "EditParentCommand";

                viewConfig.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");

                return viewConfig;
            }
        }


        public override string EditFormTitle
        {
            get { return "Edit Not Duplicate"; }
        }


        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form reuses the new form's fields: an override list if one is set,
                // otherwise NewFormFields passed through AdjustNewFormItems. A field added to
                // NewFormFields therefore also appears here unless it is removed below.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.RemoveBy("ParentID");
                fields.RemoveBy("ParentSystemClassID");
                fields.Add(GetModifiableFieldset("NotDuplicateID"));
                return fields;
            }
        }


        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Each audit field is appended only if missing, so none of the four is added
                // twice. With the stock new-form list the result is NotDuplicateID, Created,
                // CreatedBy, Modified, ModifiedBy.
                var fields = NewFormAdditionalDataFields.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                return fields.ToArray();
            }
        }


        public override string NewFormTitle
        {
            get { return "Add Not Duplicate"; }
        }


        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The parent fields sit here so the standalone new form can set a parent. The
                // for-parent forms and EditFormFields remove them again.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("OtherID")
                };
            }
        }


        public override string[] NewFormAdditionalDataFields
        {
            get { return new[] { "NotDuplicateID" }; }
        }

        #endregion Overrides

        #endregion Views



        #region ParentFinder

        /// <summary> Does the real update for this join.</summary>
        public class ParentFinderView : ParentFinderView<NotDuplicate, NotDuplicate>
        {
            /// <summary>
            /// Limits the finder to NotDuplicate alone, whereas ChangeForNotDuplicate may add
            /// further types from TraitHelper.
            /// </summary>
            public override System.Collections.Generic.List<System.Type> OperatingOnTypes
            {
                get
                {
                    var result = new System.Collections.Generic.List<Type> { typeof(NotDuplicate) };
                    return result;
                }
            }

            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get { return typeof(NotDuplicate); }
                }
            }

            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID,
                            ParameterDictionary Parameters)
            {
                // Called with the picked parent's key and class id. App.New fills the join from
                // the parameters, and then the parent pair overwrites whatever those parameters
                // supplied.
                var join = NotDuplicate.App.New(Parameters);
                join.ParentID = ParentID;
                join.ParentSystemClassID = ParentSystemClassID;
                // Each selection gets its own fresh record key; PrimaryKeyID names the parent.
                join.NotDuplicateID = Guid.NewGuid();

                // The validation results from Update are returned as the outcome of the selection.
                return NotDuplicate.App.Update(join);
            }
        }

        #endregion ParentFinder



        #region Nice View

        /// <summary>
        /// A join-style view over NotDuplicate that repeats the outer view's key and audit
        /// properties and adds a parent title. It names itself as the last generic argument and
        /// supplies its behaviour through the overridden properties below.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<NotDuplicate, NotDuplicate.Full, NotDuplicate.App, 
                                    tw_NotDuplicate, Guid, NotDuplicate, NotDuplicate.Composite, Guid, NiceView>
        {
            #region Properties from NotDuplicate

            [PrimaryKey, NewValue(NewValue.SpecialValue.NewPrimaryKey), IsRequired, 
                        NiceName("Not Duplicate"), Sortable, DataField, DoNotEncode, 
                        Hidden, Disabled]
            public virtual Guid NotDuplicateID { get; set; }

            [NiceName("Other"), Sortable, DataField, DoNotEncode]
            public virtual Guid? OtherID { get; set; }

            [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, 
                        NewValue(NewValue.SpecialValue.UserDate)]
            public virtual DateTime Created { get; set; }

            [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? CreatedBy { get; set; }

            [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, 
                        Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime), 
                        NewValue(NewValue.SpecialValue.UserDate)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            #endregion Properties from NotDuplicate



            #region Properties From Parent

            [DataField, NiceName("Parent")]
            public string ParentTitle { get; set; }

            #endregion Properties From Parent



            #region Views

            public override StateConfiguration Grid
            {
                get
                {
                    // Adds NotDuplicate to the operating types of the base grid state before
                    // returning it.
                    var grid = base.Grid;
                    grid.OperatingOnTypes.Add(typeof(NotDuplicate));
					return grid;
                }
            }


            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // An override configuration takes priority. Otherwise reflection looks up
                    // SearchComposites taking exactly (Guid, QueryModifier), and GetMethod returns
                    // null if no such overload exists.
                    return
                        OverrideGridMethodConfiguration ??
                        MethodConfiguration.MethodInvoke(typeof(NotDuplicate.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }


            #region Abstract implementations

            /// <summary>
            /// These members return fixed values and their setters ignore assignments. Both view
            /// types point back at the outer NotDuplicateView.
            /// </summary>
            public override Type MainViewType
            {
                set { }
                get { return typeof(NotDuplicateView); }
            }

            public override System.Type JoinConcernViewType
            {
                set { }
                get { return typeof(NotDuplicateView); }
            }

            public override string JoinConcernTitlePropertyName
            {
                set { }
                get { return "NotDuplicateTitle"; }
            }


            /// <summary>
            /// Message and label strings that the base join view uses.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage
            {
                set { }
                get { return "Please provide a Not Duplicate!"; }
            }

            public override string QuickSaveMask
            {
                set { }
                get { return "Saving Not Duplicate"; }
            }

            public override string AddLinkText
            {
                set { }
                get { return "[+] Add Not Duplicate..."; }
            }


            /// <summary>
            /// Each method group binds to the App overload that matches the delegate's signature.
            /// Here that is New(Guid, int), not the parameter-dictionary New used by the finder
            /// code above.
            /// </summary>
            public override Func<Guid, int, NotDuplicate> MethodForNewJoinObject
            {
                set { }
                get { return NotDuplicate.App.New; }
            }

            public override Func<NotDuplicate, ValidationResultCollection> MethodForUpdateJoinObject
            {
                set { }
                get { return NotDuplicate.App.Update; }
            }

            /// <summary>
            /// NewComposite takes the two ids plus a string. UpdateComposite returns the validation
            /// results for the composite.
            /// </summary>
            public override Func<Guid, int, string, NotDuplicate.Composite> MethodForNewComposite
            {
                set { }
                get { return NotDuplicate.App.NewComposite; }
            }

            public override Func<NotDuplicate.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                set { }
                get { return NotDuplicate.App.UpdateComposite; }
            }
            #endregion Abstract implementations

            #endregion Views
        }
        #endregion Nice View
    }
}
