/*
 * Builds the admin screens for discipline records, which attach to a parent record of any system
 * class through the ParentID and ParentSystemClassID pair. Each screen variant is a pair of
 * properties: a state that sets a Command, a LayoutCommand and often a data method, and a layout
 * that reuses that LayoutCommand and edits a base grid or form. The variants cover the general
 * grid, the records of one parent, of one punishment type and of one system class. Toolbar items,
 * context menus and double-click actions refer to other members of the class by property name. The
 * strings must therefore match real property names, and the compiler does not check them. The
 * nested NiceView supplies quick add through a join, and ParentFinderView attaches a record to a
 * parent chosen in a finder window.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Tw = Galsanex.Platform.Application;


namespace Galsanex.Platform.Application.Views
{
    using Extensions = Galsanex.Common.Admin.Views.Extensions;
    public class PunishmentView : CrudViewBaseSimple<Punishment, Punishment.Full, Punishment.App, tw_Punishment, System.Guid>
    {
    /// <summary>The Punishment records of one system class: a tab of System Class's edit form.</summary>
    public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
        .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Punishment.App), "GetByParentSystemClassID"));


    [DataField]
    [NiceName("Truancy Description")]
    public string TruancyDescription { get; set; }

    public override LabelConfiguration GridLabel => LabelConfiguration.TextOnly("Discipline");

    public override LabelConfiguration EditFormLabel => LabelConfiguration.TextOnly("Edit Discipline");

        public override LabelConfiguration NewFormLabel => LabelConfiguration.TextOnly("Add Discipline");

        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// The editor view for the parent record is worked out from the row's ParentSystemClassID,
        /// read by name through the transform object. The empty setter discards any value assigned
        /// to it, so the getter always recomputes the view. EditParentDynamic reads this property
        /// by name to decide which view to open.
        /// </summary>
        [DataField]
        public System.Type EditorViewType
        {
            get
            {
                return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
            }
            set { }
        }
        /// <summary>
        /// This is a fixed command string with no setter. EditParentDynamic reads it through
        /// GetCommandFromPropertyName, so the parent's editor is always opened with the EDIT
        /// command.
        /// </summary>
        [DataField]
        public string EditParentCommand { get { return "EDIT"; } }
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                // Returns the first primary key name of the parent's class. It yields null when
                // the class ID is null, the class is unknown, the created instance is not an
                // IGalsanexLinqObject, or the class has no keys.
                var classID = GetFromTransformObject<int?>("ParentSystemClassID");
                if (classID != null)
                {
                    var type = SystemClass.App.GetType(classID.Value);
                    if (type != null)
                    {
                        // Activator.CreateInstance needs a public parameterless constructor on the
                        // resolved type and throws when there is none. The "as" cast turns a type
                        // that is not an IGalsanexLinqObject into null rather than an exception.
                        var obj = System.Activator.CreateInstance(type) as IGalsanexLinqObject;
                        if (obj != null)
                        {
                            // Only the first key name is used, so a parent class with a composite
                            // key is mapped by its first key alone.
                            var keys = obj.PrimaryKeyNames;
                            if (keys.Length > 0)
                            {
                                return keys[0];
                            }
                        }
                    }
                }
                return null;
            }
            // Assignments are ignored, so a value bound back from the client cannot replace the
            // computed key name.
            set { }
        }
        
        /// <summary>
        /// NewValue NewGuid gives each new record its own key before the first save. Hidden and
        /// Disabled keep the key off the user's hands, while its value still posts back with the
        /// form.
        /// </summary>
        [PrimaryKey]
        [NiceName("Punishment")]
        [IsRequired]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        virtual public System.Guid PunishmentID { get; set; }

        [NiceName("Parent")]
        [IsRequired]
        [Sortable]
        [DataField]
        [DoNotEncode]
        virtual public System.Guid ParentID { get; set; }
        
        /// <summary>
        /// This is the class half of the polymorphic parent link. ForeignKey resolves the
        /// SystemClass Title into ParentSystemClassTitle for display, and the picklist limits the
        /// choices to SystemClassPickList entries.
        /// </summary>
        [NiceName("Type of Parent")]
        [IsRequired]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        [PicklistField(Mode = PicklistMode.Required, PicklistName = typeof(SystemClass.SystemClassPickList))]
        virtual public System.Int32 ParentSystemClassID { get; set; }

        /// <summary>
        /// ForeignKey fills PunishmentTypeTitle from the PunishmentType Title.
        /// ForPunishmentTypeForm drops that column again, because there every row shares one type.
        /// </summary>
        [NiceName("Discipline Type")]
        [IsRequired]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ForeignKey(typeof(PunishmentType), "Title", "PunishmentTypeTitle", "Discipline Type")]
        [PicklistField(Mode = PicklistMode.Required, PicklistName = typeof(PunishmentType.PunishmentTypePickList))]
        virtual public System.Guid PunishmentTypeID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Discipline Type")]
        public string PunishmentTypeTitle { get; set; }

        [NiceName("Reason")]
        [NewValue("")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        virtual public string Reason { get; set; }

        [NiceName("Clears Violation")]
        [Sortable]
        [NewValue(true)]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        virtual public System.Boolean ClearsViolation { get; set; }

        [NiceName("Served")]
        [Sortable]
        [NewValue(true)]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        virtual public System.Boolean Served { get; set; }

        [NiceName("Served Note")]
        [Searchable]
        [DataField]
        [DoNotEncode]
        virtual public string ServedNote { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on a new record. Both are
        /// disabled, so they are shown but not edited on the form.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateLeftDayRight)]
        [DataField]
        [Sortable]
        [DoNotEncode]
        [NiceName("Created")]
        [Disabled]
        virtual public System.DateTime Created { get; set; }

        
        [DataField]
        [Sortable]
        [DoNotEncode]
        [NiceName("Created By")]
        [Disabled]
        virtual public System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateLeftDayRight)]
        [DataField]
        [Sortable]
        [DoNotEncode]
        [NiceName("Modified")]
        [Disabled]
        virtual public System.DateTime Modified { get; set; }

        
        [DataField]
        [Sortable]
        [DoNotEncode]
        [NiceName("Modified By")]
        [Disabled]
        virtual public System.Guid? ModifiedBy { get; set; }

        
        
        /// <summary>
        /// Sets which record types this state operates on. The list always begins with Punishment,
        /// followed by whatever TraitHelper reports for Punishment. When TraitHelper returns null,
        /// only Punishment remains. The same state object that was passed in is changed and
        /// returned.
        /// </summary>
        public StateConfiguration ChangeForPunishment(StateConfiguration state)
        {
            var typeList = new List<System.Type>() { typeof(Punishment) };
            var types = TraitHelper.GetOperatingOnTypesFor<Punishment>();
            if (types != null)
            {
                foreach (var t in types)
                {
                    typeList.AddTo<System.Type>(t);
                }
            }
            // This replaces any OperatingOnTypes list the state already had rather than merging
            // into it.
            state.OperatingOnTypes = typeList;
            return state;
        }

        /// <summary>
        /// Puts the ParentFinder link first on the top toolbar, removes New, and renames the
        /// EditForPunishmentForm item to EditParentDynamic. Adding to a parent therefore goes
        /// through the finder, and editing opens the parent's own editor. The layout passed in is
        /// changed in place and returned.
        /// </summary>
        public LayoutConfiguration ChangeForPunishmentForm(LayoutConfiguration layout)
        {

            
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            Extensions.ChangePropertyName(layout.TopToolbar, "EditForPunishmentForm", "EditParentDynamic");
            return layout;
        }



        /// <summary>
        /// This link opens, in a window, a NEW form for a parent record. The view comes from the
        /// row's ViewName property rather than a fixed type. When the window returns, it calls
        /// SaveParentFinderNew with all of its returned parameters ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                var result = new ViewLinkConfiguration()
                {
                    Command = "NEW",
                };
                result.GetViewNameFromPropertyName = "ViewName";
                result.Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew");
                result.Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration()
                {
                    ActionPropertyName = "SaveParentFinderNew",
                    ReturnParameters = new List<string>() { "*" }
                });
                return result;
            }
        }
        /// <summary>
        /// Runs after a parent record has been created through ParentFinderNew, and links a new
        /// Punishment to that parent. CausesDataChange is set so the change made by the save is
        /// signalled to the screen.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                var result = new ActionConfiguration();
                result.Command = "PARENTFINDERSAVENEW";
                result.CausesDataChange = true;
                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // The class ID is looked up first as SystemClassID and then as SystemClassId.
                    // For example, parameters {SystemClassId: 7, PrimaryKeyID: g} miss on the
                    // first key, take 7 from the second, and save a Punishment with ParentID g and
                    // ParentSystemClassID 7.
                    const string key1 = "SystemClassID";
                    const string key2 = "SystemClassId";

                    var systemclassid = p.GetValueOr<int?>(key1, null);
                    if (systemclassid == null)
                        systemclassid = p.GetValueOr<int?>(key2, null);
                    var parentid = p.GetValueOr<System.Guid?>("PrimaryKeyID", null);
                    // When either the class ID or the new parent's key is missing, nothing is
                    // saved and success is still returned. The calling window therefore closes
                    // without an error.
                    if (systemclassid == null) return ValidationResult.Successful;
                    if (parentid == null) return ValidationResult.Successful;
                    // The new Punishment is built from all the returned parameters. ParentID and
                    // ParentSystemClassID are then set explicitly, so they override anything that
                    // New read from p. Update's validation result becomes the action's result.
                    var o = Tw.Punishment.App.New(p);
                    o.ParentID = parentid.Value;
                    o.ParentSystemClassID = systemclassid.Value;
                    return Tw.Punishment.App.Update(o);
                });
                return result;
            }
        }
        /// <summary>
        /// This link opens ParentFinderView in a window with the FIND command so the user can pick
        /// an existing parent. The ParameterMap links PunishmentID with the finder's ParentID
        /// parameter.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(ParentFinderView);
                result.Command = "FIND";
                result.Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew");
                result.Launch = LaunchConfiguration.Window;
                result.ParameterMapping = new ParameterMap("PunishmentID", "ParentID");
                return result;
            }
        }

        #region Punishment By Type
        /// <summary>
        /// Lists the punishments of one punishment type through
        /// Punishment.App.GetByPunishmentTypeID. OperatingOnTypeMatchPropertyName ties the rows to
        /// the type through PunishmentTypeID. The LayoutCommand must match the one set in
        /// ForPunishmentTypeForm.
        /// </summary>
        virtual public StateConfiguration ForPunishmentType
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORPUNISHMENTTYPE";
                result.LayoutCommand = "FORPUNISHMENTTYPEFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(Tw.Punishment.App), "GetByPunishmentTypeID");
                result.OperatingOnTypeMatchPropertyName = "PunishmentTypeID";
                return result;
            }
        }
        virtual public LayoutConfiguration ForPunishmentTypeForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORPUNISHMENTTYPEFORM";

                // Only grid items are altered. They lose the type column, which is the same on
                // every row here, and their Delete entry becomes "Remove" through
                // DeleteForPunishmentType. A double click on a row opens the parent's editor
                // instead of this record.
                result.Items.ChangeBy(a =>
                {
                    if (a is GridConfiguration)
                    {
                        var gc = a as GridConfiguration;
                        gc.ColumnSetup.RemoveBy("PunishmentTypeTitle");
                        gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForPunishmentType";
                            x.Title = "Remove";
                            return x;
                        });
                        gc.DoubleClickPropertyName = "EditParentDynamic";
                        return gc;
                    }
                    return a;
                });

                // The sort is adjusted only when no initial sort is set yet, so an existing sort
                // is kept.
                if (result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForPunishmentType");
                result.Label = LabelConfiguration.TextOnly("Punishments");
                if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
                // Focus goes to the first focusable item of the layout as it stands after the
                // changes above.
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// The header uses Handlebars-style markup. It reads Title from the __view object so that
        /// the punishment type's title appears in bold.
        /// </summary>
        [TemplateField]
        public string NewForPunishmentTypeTemplate { get => "<div class='tw-info-header'>Add Punishment to Punishment Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }

        virtual public StateConfiguration NewForPunishmentType
        {
            get
            {
                
                var result = RunAdjustment(New);
                result.Command = "NEWFORPUNISHMENTTYPE";
                result.LayoutCommand = "NEWFORPUNISHMENTTYPEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// The new form is used inside a punishment type context. PunishmentTypeID is removed from
        /// the fields, and the template header is placed first so the form names the type being
        /// added to.
        /// </summary>
        virtual public LayoutConfiguration NewForPunishmentTypeForm
        {
            get
            {
                    var result = RunAdjustment(NewForm);
                    var parameterMap = new ParameterMap("PunishmentTitle", "PunishmentTitle");

                    result.LayoutCommand = "NEWFORPUNISHMENTTYPEFORM";
                    result.Items.RemoveBy("PunishmentTypeID");
                    result.Label.Text = "Add Punishment to Punishment Type";
                    result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPunishmentTypeTemplate"));

                    // The PunishmentID field is wrapped in an anchored field set labelled "Find an
                    // existing Punishment or create a new one...", with the field at 95 percent
                    // width.
                    result.Items.ReplaceBy(x => x.PropertyName == "PunishmentID", new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Punishment or create a new one..."),
                        Layout=FieldSetLayout.Anchor,
                        Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("PunishmentID").WithSize(SizeConfiguration.Anchor95) }
                    });                

                    // The save-and-continue button becomes save-and-new, and the Enter key
                    // triggers it. Several records can then be entered in a row for the same type.
                    result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    result.TopToolbar.SetEnter("SaveNewAndNew");
                    // Focus is computed after the template and field set have been inserted, so it
                    // lands on the first focusable item of the final layout.
                    result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        virtual public StateConfiguration EditForPunishmentType
        {
            get
            {
                var result = RunAdjustment(Edit);
                result.Command = "EDITFORPUNISHMENTTYPE";
                result.LayoutCommand = "EDITFORPUNISHMENTTYPEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }
        /// <summary>
        /// The type field is removed from this edit form, as in the new form for a type, since the
        /// surrounding context already fixes the type.
        /// </summary>
        virtual public LayoutConfiguration EditForPunishmentTypeForm
        {
            get
            {
                var result = RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORPUNISHMENTTYPEFORM";
                result.Items.RemoveBy("PunishmentTypeID");
                MarkFirstFocusField(result.Items);

                return result;
            }
        }
        /// <summary>
        /// This is the base Delete action with the DELETEFORPUNISHMENTTYPE command, under the label
        /// "Remove". ForPunishmentTypeForm points its toolbar and context menu at this property by
        /// name.
        /// </summary>
        virtual public ActionConfiguration DeleteForPunishmentType
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORPUNISHMENTTYPE";
                result.Label.Text = "Remove";
                return result;
            }
        }
        #endregion

        #region CrudViewBase Base Stuff


        /// <summary>
        /// Lists the punishments of one parent record through Punishment.App.GetByParentID. Unlike
        /// the punishment type variant, it starts from Grid directly rather than through
        /// RunAdjustment.
        /// </summary>
        virtual public StateConfiguration ForParent
        {
            get
            {
                var result = Grid;
                result.Command = "FORPARENT";
                result.LayoutCommand = "FORPARENTFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(Tw.Punishment.App), "GetByParentID");
                return result;
            }
        }

        virtual public LayoutConfiguration ForParentForm
        {
            get
            {
                var result = GridForm;
                result.LayoutCommand = "FORPARENTFORM";
                // Every row here shares one parent, so the parent columns are dropped. Double
                // click opens the punishment itself through EditPunishment.
                result.Items.ChangeBy(a =>
                {
                    if (a is GridConfiguration)
                    {
                        var gc = a as GridConfiguration;
                        gc.ColumnSetup.RemoveBy("ParentID");
                        gc.ColumnSetup.RemoveBy("ParentTitle");
                        gc.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                        gc.DoubleClickPropertyName = "EditPunishment";

                        // EditPunishment is inserted after the Edit entry, and only after that is
                        // Edit retitled. The ChangeBy match is on PropertyName "Edit", so the
                        // newly inserted entry keeps its own title.
                        gc.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditPunishment", Title = "Edit Punishment" });
                        gc.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                       {
                           x.Title = "Edit Relationship to Punishment";
                           return x;
                       });

                        return gc;
                    }
                    return a;
                });

                AdjustGridSort(result);


                // The parent fields are also taken out of the data fields that are loaded, not
                // just out of the visible columns.
                List<string> l = result.DataFields;
                l.Remove("ParentID");
                l.Remove("ParentTitle");
                l.Remove("ParentSystemClassTitle");

                // This order matters. EditPunishment has to be inserted before the Edit item is
                // renamed to EditForParent, because the insert finds its place by the name "Edit".
                result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditPunishment"));
                result.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                result.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                result.TopToolbar.RemoveBy("EditParentDynamic");

                result.Label = LabelConfiguration.TextOnly("Punishments");
                // Cleanup runs last, after all inserts, renames and removals on the toolbar.
                result.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(result.TopToolbar);
                if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
                return result;
            }
        }

        
        virtual public StateConfiguration NewForParent
        {
            get
            {
                var result = New;
                result.Command = "NEWFORPARENT";
                result.LayoutCommand = "NEWFORPARENTFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// The parent is given by the surrounding context, so ParentID and ParentSystemClassID are
        /// removed. The PunishmentID picker is wrapped in an anchored field set and given the
        /// initial focus.
        /// </summary>
        virtual public LayoutConfiguration NewForParentForm
        {
            get
            {
                var result = NewForm;
                var parameterMap = new ParameterMap("PunishmentTitle", "PunishmentTitle");

                result.LayoutCommand = "NEWFORPARENTFORM";
                result.Items.RemoveBy("ParentID");
                result.Items.RemoveBy("ParentSystemClassID");
                result.Items.ReplaceBy(x => x.PropertyName == "PunishmentID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Punishment or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("PunishmentID").WithSize(SizeConfiguration.Anchor95) }
                });
                result.FocusPropertyName = "PunishmentID";

                return result;
            }
        }
        virtual public StateConfiguration EditForParent
        {
            get
            {
                var result = Edit;
                result.Command = "EDITFORPARENT";
                result.LayoutCommand = "EDITFORPARENTFORM";
                result.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return result;
            }
        }
        /// <summary>
        /// The parent link fields are removed from this form as well, so editing the relationship
        /// cannot move the record to another parent.
        /// </summary>
        virtual public LayoutConfiguration EditForParentForm
        {
            get
            {
                var result = EditForm;
                result.LayoutCommand = "EDITFORPARENTFORM";
                result.Items.RemoveBy("ParentID");
                result.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }
        public override LabelConfiguration EditButtonLabel => LabelConfiguration.IconOnly("tw-icon-edit-relation");

        /// <summary>
        /// This link opens this same view's EDIT state in a window. It needs a selected row and is
        /// enabled only when one is selected.
        /// </summary>
        virtual public ViewLinkConfiguration EditPunishment
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(PunishmentView);
                result.Command = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Edit Punishment","tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return result;
            }
        }
        /// <summary>
        /// This link opens a NEW form for this view in a window. IgnoreParameters "*" keeps the
        /// caller's parameters out of the form, so the new record starts blank.
        /// </summary>
        virtual public ViewLinkConfiguration NewPunishment
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(PunishmentView);
                result.Command = "NEW";
                result.Label = LabelConfiguration.TextAndIcon("Create New Punishment","tw-icon-addnew");
                result.Launch = LaunchConfiguration.Window;
                result.IgnoreParameters = new List<string>() { "*" };
                return result;
            }
        }
        /// <summary>
        /// This is the base Delete action with its own command. Setting the label text to null
        /// leaves the button without text.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var result = Delete;
                result.Command = "DELETEFORPARENT";
                result.Label.Text = null;
                return result;
            }
        }


        /// <summary>
        /// The order here sets the grid's column order. Entries with width 0 are listed anyway.
        /// EditParentDynamic reads EditorViewType, MapParentIDToOnEdit and EditParentCommand by
        /// property name, and the key fields carry the IDs that row actions use.
        /// </summary>
        public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var result = new FastColumnList();
                result.Add("PunishmentID", 0);
                result.Add("ParentID", 0);
                result.Add("ParentTitle", 200);
                result.Add("EditorViewType", 0); //synthetic,virtual
                result.Add("MapParentIDToOnEdit", 0); //synthetic,virtual

                result.Add("EditParentCommand", 0); //synthetic,virtual
                result.Add("ParentSystemClassID", 0);
                result.Add("ParentSystemClassTitle", 100);
                result.Add("PunishmentTypeTitle", 120);
                result.Add("PunishmentTypeID", 0); 
                result.Add("Reason", 120);
                result.Add("ClearsViolation", 135);
                result.Add("Served", 54);
                result.Add("ServedNote", 120);
                return result;
            }
        }
        public override string GridLabelText => "Punishments";
        /// <summary>
        /// Rows are sorted first by the parent's class ID in ascending order.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = "ParentSystemClassID", Direction = SortDirection.Ascending };
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var result = base.GridTopToolbar();
            // New is removed from the general grid's toolbar. In this view, records are created
            // through the parent-specific or type-specific states instead.
            result.RemoveBy("New").Cleanup();
            return result;
        }
        /// <summary>
        /// This opens the editor of whatever record owns the selected punishment. The view comes
        /// from the row's EditorViewType and the command from EditParentCommand, which is always
        /// "EDIT". The ParameterMap pairs the row's ParentID with MapParentIDToOnEdit, whose value
        /// is the parent class's first key name. The parent's editor can therefore receive the ID
        /// under that name.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var result = Edit;
                result.Command = "EDITPARENTDYNAMIC";
                result.GetViewNameFromPropertyName = "EditorViewType";
                result.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                result.GetCommandFromPropertyName = "EditParentCommand";
                result.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return result;
            }
        }
        public override string EditFormTitle => "Edit Punishment";
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // An OverrideNewFormItems list takes priority. Otherwise the new form's fields are
                // adjusted and reused, so fields added to NewFormFields also appear when editing.
                var result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The parent link is removed so it cannot be changed while editing. A tab is then
                // added that lists the attendances this punishment belongs to, together with the
                // modifiable tab keyed on PunishmentID.
                result.RemoveBy("ParentID");
                result.RemoveBy("ParentSystemClassID");
                result.AddTo(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            SubviewConfiguration.SimpleAsFit("Belongs to Attendances", typeof(AttendanceJoinPunishmentView), "FORPUNISHMENT"),
                            GetModifiableTab("PunishmentID")
                        }
                });
                return result;

            }
        }
        /// <summary>
        /// The list starts from NewFormAdditionalDataFields, and each name is added only if it is
        /// not already there, so no name appears twice. With the NewFormAdditionalDataFields shown
        /// here, the result is PunishmentID followed by the nine names below, in that order.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var result = NewFormAdditionalDataFields;
                var l = result.ToList();
                if (!l.Contains("Created")) l.Add("Created");
                if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
                if (!l.Contains("Modified")) l.Add("Modified");
                if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
                if (!l.Contains("ParentID")) l.Add("ParentID");
                if (!l.Contains("ParentSystemClassID")) l.Add("ParentSystemClassID");
                if (!l.Contains("ParentTitle")) l.Add("ParentTitle");
                if (!l.Contains("ParentSystemClassTitle")) l.Add("ParentSystemClassTitle");
                if (!l.Contains("PunishmentTypeTitle")) l.Add("PunishmentTypeTitle");
                result = l.ToArray();
                return result;
            }
        }
        public override string NewFormTitle => "Add Punishment";
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // This field order is the form's field order. The edit form takes this list and
                // removes the two parent fields from it.
                var result =
                    new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("ParentID"),
                        FieldConfiguration.Auto("ParentSystemClassID"),
                        FieldConfiguration.Auto("PunishmentTypeID"),
                        FieldConfiguration.Auto("Reason"),
                        FieldConfiguration.Auto("ClearsViolation"),
                        FieldConfiguration.Auto("Served"),
                        FieldConfiguration.Auto("ServedNote"),
                    };
                return result;
            }
        }
        public override string[] NewFormAdditionalDataFields => new string[] { "PunishmentID" };
        #endregion

        #region overrides for PunishmentView.NiceView
        /// <summary>
        /// A join-style grid with quick add for punishments. It sets the view types, labels,
        /// messages and the App methods that a quick add uses to create and save records. Each
        /// override has an empty setter, so its value is fixed and cannot be assigned.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<Punishment, Punishment.Full, Punishment.App, tw_Punishment, System.Guid, Punishment, Punishment.Composite, System.Guid, PunishmentView.NiceView>
        {
            public override StateConfiguration Grid
            {
                get
                {
                    var result = base.Grid;
                    // Punishment is added to whatever OperatingOnTypes list the base grid state
                    // already holds.
                    result.OperatingOnTypes.Add(typeof(Punishment));
                    return result;
                }
            }
            /// <summary>
            /// The Guid and QueryModifier overload of SearchComposites is looked up by reflection.
            /// If Punishment.App has no method with that name and those parameter types, GetMethod
            /// returns null. An OverrideGridMethodConfiguration, when set, is used instead.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration => OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(Punishment.App).GetMethod("SearchComposites", new System.Type[] { typeof(System.Guid), typeof(QueryModifier) }));

            [PrimaryKey]
            [NiceName("Punishment")]
            [IsRequired]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            virtual public System.Guid PunishmentID { get; set; }
            
            [NiceName("Discipline Type")]
            [IsRequired]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [ForeignKey(typeof(PunishmentType), "Title", "PunishmentTypeTitle", "Discipline Type")]
            [PicklistField(Mode = PicklistMode.Required, PicklistName = typeof(PunishmentType.PunishmentTypePickList))]
            virtual public System.Guid PunishmentTypeID { get; set; }
            [DataField]
            [NiceName("Punishment Type")]
            public string PunishmentTypeTitle { get; set; }

            [NiceName("Reason")]
            [NewValue("")]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [IsTextArea]
            virtual public string Reason { get; set; }

            [NiceName("Clears Violation")]
            [Sortable]
            [NewValue(true)]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            virtual public System.Boolean ClearsViolation { get; set; }

            [NiceName("Served")]
            [Sortable]
            [NewValue(true)]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            virtual public System.Boolean Served { get; set; }

            [NiceName("Served Note")]
            [Searchable]
            [DataField]
            [DoNotEncode]
            virtual public string ServedNote { get; set; }

            [IsRequired]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateLeftDayRight)]
            [DataField]
            [Sortable]
            [DoNotEncode]
            [NiceName("Created")]
            [Disabled]
            virtual public System.DateTime Created { get; set; }

            
            [DataField]
            [Sortable]
            [DoNotEncode]
            [NiceName("Created By")]
            [Disabled]
            virtual public System.Guid? CreatedBy { get; set; }

            [IsRequired]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateLeftDayRight)]
            [DataField]
            [Sortable]
            [DoNotEncode]
            [NiceName("Modified")]
            [Disabled]
            virtual public System.DateTime Modified { get; set; }

            
            [DataField]
            [Sortable]
            [DoNotEncode]
            [NiceName("Modified By")]
            [Disabled]
            virtual public System.Guid? ModifiedBy { get; set; }

            [DataField]
            [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }


            #region Adding Punishment to Person/Student/Staff template view stuff

            public override System.Type MainViewType { get { return typeof(PunishmentView); } set { } }

            public override System.Type JoinConcernViewType { get { return typeof(PunishmentView); } set { } }

            public override string JoinConcernTitlePropertyName { get { return "PunishmentTitle"; } set { } }

            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a Punishment!"; } set { } }

            public override string QuickSaveMask { get { return "Saving Punishment"; } set { } }

            public override string AddLinkText { get { return "[+] Add Punishment..."; } set { } }

            /// <summary>
            /// These four delegates bind quick add to Punishment.App. The first two create and save
            /// a plain Punishment from a Guid and an int, and the last two do the same for a
            /// Composite, which also takes a string.
            /// </summary>
            public override System.Func<System.Guid, int, Punishment> MethodForNewJoinObject { get { return Punishment.App.New; } set { } }

            public override System.Func<Punishment, ValidationResultCollection> MethodForUpdateJoinObject { get { return Punishment.App.Update; } set { } }

            public override System.Func<System.Guid, int, string, Punishment.Composite> MethodForNewComposite { get { return Punishment.App.NewComposite; } set { } }

            public override System.Func<Punishment.Composite, ValidationResultCollection> MethodForUpdateComposite { get { return Punishment.App.UpdateComposite; } set { } }
            #endregion
        }
        #endregion

        #region punishmentview.parentfinderview
        /// <summary>
        /// A finder window that links a new Punishment to the parent the user picks. ParentFinder
        /// and ChangeForPunishmentForm open it.
        /// </summary>
        public class ParentFinderView : Tw.Views.ParentFinderView<Punishment, Punishment>
        {
            public override ValidationResultCollection OnSelect(System.Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // The record is built from the window's parameters. The chosen parent then
                // overrides ParentID and ParentSystemClassID.
                var o = Tw.Punishment.App.New(Parameters);
                o.ParentID = ParentID;
                o.ParentSystemClassID = ParentSystemClassID;
                // The key is taken from PrimaryKeyID. When that parameter is missing, Guid.Empty
                // is used.
                o.PunishmentID = Parameters.GetValueOr<System.Guid>("PrimaryKeyID", System.Guid.Empty);
                return Tw.Punishment.App.Update(o);
            }

            /// <summary>
            /// A new list holding only Punishment is built on every read, so changes made to one
            /// returned list do not carry over to the next.
            /// </summary>
            public override List<System.Type> OperatingOnTypes
            {
                get
                {
                    var result = new List<System.Type>();
                    result.Add(typeof(Punishment));
                    return result;
                }
            }
            /// <summary>
            /// A picklist for creating records. Its TargetType makes it produce Punishment records.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override System.Type TargetType => typeof(Punishment);
            }

        }
        #endregion


    }
}
