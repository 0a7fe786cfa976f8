/*
 * Builds the admin screens for IntegrationData records: the fields each row exposes, the grid
 * columns, the new and edit forms, and a set of named state, layout and action configurations.
 * Each scoped variant (…ForIntegrationSyncLog, …ForParent) starts from a base configuration (Grid,
 * GridForm, New, NewForm, Edit, EditForm or Delete), sets its own Command and LayoutCommand
 * strings, and removes the fields that its scope already fixes. A state and its layout are paired
 * only by matching LayoutCommand strings, and many members name other members through string
 * literals, so renaming any of them means updating those strings. Parent links are created through
 * ParentFinder with ParentFinderView.OnSelect, or through ParentFinderNew with
 * SaveParentFinderNew. Each of these sets ParentID and ParentSystemClassID and then calls
 * IntegrationData.App.Update. EditParentDynamic opens the parent's own editor, using per-row
 * values computed from ParentSystemClassID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Besides the stored columns, the class declares computed row values (EditorViewType,
    /// MapParentIDToOnEdit, EditParentCommand) and configuration properties that toolbars, context
    /// menus and return actions look up by their property names.
    /// </summary>
    public class IntegrationDataView :
        CrudViewBaseSimple<IntegrationData, IntegrationData.Full, IntegrationData.App, tw_IntegrationData, Guid>
    {
        /// <summary>
        /// Display-only title of the parent record. It is absent from NewFormFields, is carried on
        /// edit through EditFormAdditionalDataFields, and is dropped from the ForParent grid.
        /// </summary>
        [DataField, Sortable, Searchable, DoNotEncode, NiceName("Item Title")]
        public string ParentTitle { get; set; }
        [DataField, Sortable, Searchable, NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Computed for each row from the ParentSystemClassID held in the transform object, not
        /// from the ParentSystemClassID property. The empty setter discards assignments, so the
        /// value always comes from TraitHelper. EditParentDynamic reads it through
        /// GetViewNameFromPropertyName.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get
            {
                // The class ID is read as int?, so a row without ParentSystemClassID passes null
                // on to TraitHelper.
                return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
            }
            set { }
        }

        /// <summary>
        /// Constant command that EditParentDynamic reads through GetCommandFromPropertyName, so the
        /// parent's editor opens with its "EDIT" command. It has no setter, unlike the other
        /// computed fields.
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
        /// Name of the parent type's first primary key, so EditParentDynamic can pass ParentID
        /// under the name the parent's editor expects. Returns null when there is no
        /// ParentSystemClassID, the class ID resolves to no type, the type is not an
        /// IGalsanexLinqObject, or it has no key names.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                int? systemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
                if (systemClassID.HasValue)
                {
                    // The lookup can yield null for a class ID that maps to no type, which ends
                    // the chain with a null result.
                    Type parentType = SystemClass.App.GetType(systemClassID.Value);
                    if (parentType != null)
                    {
                        // An instance is built only to read its PrimaryKeyNames.
                        // Activator.CreateInstance needs a public parameterless constructor and
                        // throws when there is none, so that case raises an exception instead of
                        // returning null.
                        var linqObject = Activator.CreateInstance(parentType) as IGalsanexLinqObject;
                        if (linqObject != null)
                        {
                            string[] keyNames = linqObject.PrimaryKeyNames;
                            // Only the first key is used. For a composite key such as {"A", "B"},
                            // the result is "A".
                            if (keyNames.Length != 0) return keyNames[0];
                        }
                    }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// Primary key. New records get a fresh Guid through NewValue. Both New…Form variants
        /// replace this field with an inline fieldset. ParentFinderView.OnSelect sets it from the
        /// PrimaryKeyID parameter and falls back to Guid.Empty when that parameter is absent.
        /// </summary>
        [PrimaryKey, DataField, Sortable, DoNotEncode, Hidden, Disabled, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Integration Data")]
        public virtual Guid IntegrationDataID { get; set; }
        /// <summary>
        /// Required foreign key, filled from the sync-log picklist. The …ForIntegrationSyncLog
        /// forms remove it, and ForIntegrationSyncLog matches rows on it through
        /// OperatingOnTypeMatchPropertyName.
        /// </summary>
        [PicklistField(PicklistName = typeof(IntegrationSyncLog.IntegrationSyncLogPickList), Mode = PicklistMode.Fill),
        ForeignKey(typeof(IntegrationSyncLog), "IntegrationCode", "IntegrationSyncLogTitle", "Integration Sync Log"),
        DataField, Sortable, NiceName("Integration Sync Log"), DoNotEncode, IsRequired]
        public virtual Guid IntegrationSyncLogID { get; set; }
        [NiceName("Integration Sync Log"), Sortable, DataField, Searchable]
        public string IntegrationSyncLogTitle { get; set; }
        /// <summary>
        /// ParentID and ParentSystemClassID identify the parent record and its class, and every
        /// code path that links a parent sets both together.
        /// </summary>
        [DataField, Sortable, DoNotEncode, NiceName("Parent"), IsRequired]
        public virtual Guid ParentID { get; set; }
        /// <summary>
        /// Feeds SystemClass.App.GetType in MapParentIDToOnEdit and TraitHelper.GetEditorViewType
        /// in EditorViewType.
        /// </summary>
        [DataField, Sortable, DoNotEncode, NiceName("Type of Parent"), IsRequired]
        public virtual int ParentSystemClassID { get; set; }
        /// <summary>
        /// Namespace, Key and Value start as empty strings on new records. Namespace is capped at
        /// 255 characters and Key at 512, while Value has no StringLength cap.
        /// </summary>
        [NiceName("Namespace"), Sortable, DataField, Searchable, DoNotEncode, IsRequired, StringLength(255), NewValue("")]
        public virtual string Namespace { get; set; }
        [NiceName("Key"), Sortable, DataField, Searchable, DoNotEncode, IsRequired, StringLength(512), NewValue("")]
        public virtual string Key { get; set; }
        [NiceName("Value"), DataField, Searchable, DoNotEncode, IsTextArea, IsRequired, NewValue("")]
        public virtual string Value { get; set; }
        [NiceName("Type"), Sortable, DataField, DoNotEncode, IsRequired]
        public virtual int Type { get; set; }
        /// <summary>
        /// Stored as a string of up to 150 characters, next to an optional integer type.
        /// </summary>
        [NiceName("External Timestamp"), Sortable, DataField, Searchable, DoNotEncode, StringLength(150), NewValue("")]
        public virtual string ExternalTimestamp { get; set; }
        [NiceName("External Timestamp Type"), Sortable, DataField, DoNotEncode]
        public virtual int? ExternalTimestampType { get; set; }
        /// <summary>
        /// Created and Modified default to the current time on new records and are Disabled, so the
        /// form cannot edit them. EditFormAdditionalDataFields still carries them, together with
        /// CreatedBy and ModifiedBy.
        /// </summary>
        [NiceName("Created"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.DateTimeNow), Disabled, IsRequired]
        public virtual DateTime Created { get; set; }
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.DateTimeNow), Disabled, IsRequired]
        public virtual DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Replaces state.OperatingOnTypes with a new list, discarding the previous contents. The
        /// list holds IntegrationData first, then each type returned by TraitHelper for
        /// IntegrationData. When TraitHelper returns null, the list holds only IntegrationData. The
        /// same state object is mutated and returned.
        /// </summary>
        public StateConfiguration ChangeForIntegrationData(StateConfiguration state)
        {
            var types = new List<Type>() { typeof(IntegrationData) };
            var traitTypes = TraitHelper.GetOperatingOnTypesFor<IntegrationData>();
            if (traitTypes != null)
            {
                // AddTo is used instead of Add. Whatever rule it applies to repeated types is
                // defined by that extension.
                foreach (Type traitType in traitTypes) types.AddTo(traitType);
            }
            state.OperatingOnTypes = types;
            return state;
        }

        /// <summary>
        /// Mutates the given layout's top toolbar and returns it. ParentFinder goes first and New
        /// is removed. The EditForIntegrationDataForm entry is renamed to EditParentDynamic, so
        /// that button opens the parent's editor instead.
        /// </summary>
        public LayoutConfiguration ChangeForIntegrationDataForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForIntegrationDataForm", "EditParentDynamic");
            return layout;
        }

        #region Nested Classes
        /// <summary>
        /// Join-style view over IntegrationData and its Composite. Every creation and update
        /// delegate below is bound to an IntegrationData.App method, and its empty setters make
        /// each override a fixed value.
        /// </summary>
        public class NiceView
            : NiceOpenJoinCrudViewBase<IntegrationData, IntegrationData.Full, IntegrationData.App, tw_IntegrationData, Guid, IntegrationData, IntegrationData.Composite, Guid, NiceView>
        {
            [PrimaryKey, DataField, Sortable, DoNotEncode, Hidden, Disabled, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Integration Data")]
            public virtual Guid IntegrationDataID { get; set; }
            [NiceName("Integration Sync Log"), DataField]
            public string IntegrationSyncLogTitle { get; set; }
            [PicklistField(PicklistName = typeof(IntegrationSyncLog.IntegrationSyncLogPickList), Mode = PicklistMode.Fill),
            ForeignKey(typeof(IntegrationSyncLog), "IntegrationCode", "IntegrationSyncLogTitle", "Integration Sync Log"),
            DataField, Sortable, NiceName("Integration Sync Log"), DoNotEncode, IsRequired]
            public virtual Guid IntegrationSyncLogID { get; set; }
            [NiceName("Parent"), DataField]
            public string ParentTitle { get; set; }
            [NiceName("Namespace"), Sortable, DataField, Searchable, DoNotEncode, IsRequired, StringLength(255), NewValue("")]
            public virtual string Namespace { get; set; }
            [NiceName("Key"), Sortable, DataField, Searchable, DoNotEncode, IsRequired, StringLength(512), NewValue("")]
            public virtual string Key { get; set; }
            [NiceName("Value"), DataField, Searchable, DoNotEncode, IsTextArea, IsRequired, NewValue("")]
            public virtual string Value { get; set; }
            [NiceName("Type"), Sortable, DataField, DoNotEncode, IsRequired]
            public virtual int Type { get; set; }
            [NiceName("External Timestamp"), Sortable, DataField, Searchable, DoNotEncode, StringLength(150), NewValue("")]
            public virtual string ExternalTimestamp { get; set; }
            [NiceName("External Timestamp Type"), Sortable, DataField, DoNotEncode]
            public virtual int? ExternalTimestampType { get; set; }
            [NiceName("Created"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.DateTimeNow), Disabled, IsRequired]
            public virtual DateTime Created { get; set; }
            [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? CreatedBy { get; set; }
            [NiceName("Modified"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.DateTimeNow), Disabled, IsRequired]
            public virtual DateTime Modified { get; set; }
            [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// Appends IntegrationData to the list that base.Grid returns. This needs base.Grid to
            /// supply a non-null OperatingOnTypes list, because Add would throw on null.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    StateConfiguration state = base.Grid;
                    state.OperatingOnTypes.Add(typeof(IntegrationData));
                    return state;
                }
            }
            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // An explicit OverrideGridMethodConfiguration wins. Otherwise
                    // SearchComposites(Guid, QueryModifier) is bound by reflection. Type.GetMethod
                    // returns null when no overload with that exact signature exists.
                    return OverrideGridMethodConfiguration ??
                        MethodConfiguration.MethodInvoke(
                            typeof(IntegrationData.App).GetMethod(
                                "SearchComposites",
                                new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }
            /// <summary>
            /// These overrides ignore assignment, so callers cannot repoint the join at another
            /// view or change these texts at run time.
            /// </summary>
            public override Type MainViewType { get { return typeof(IntegrationDataView); } set { } }
            public override Type JoinConcernViewType { get { return typeof(IntegrationDataView); } set { } }
            public override string JoinConcernTitlePropertyName { get { return "IntegrationDataTitle"; } set { } }
            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide an Integration Data!"; } set { } }
            public override string QuickSaveMask { get { return "Saving Integration Data"; } set { } }
            public override string AddLinkText { get { return "[+] Add Integration Data..."; } set { } }
            /// <summary>
            /// Method groups are converted to delegates here, so the signatures of
            /// IntegrationData.App.New, Update, NewComposite and UpdateComposite must match these
            /// Func types exactly.
            /// </summary>
            public override System.Func<Guid, int, IntegrationData> MethodForNewJoinObject { get { return IntegrationData.App.New; } set { } }
            public override System.Func<IntegrationData, ValidationResultCollection> MethodForUpdateJoinObject { get { return IntegrationData.App.Update; } set { } }
            public override System.Func<Guid, int, string, IntegrationData.Composite> MethodForNewComposite { get { return IntegrationData.App.NewComposite; } set { } }
            public override System.Func<IntegrationData.Composite, ValidationResultCollection> MethodForUpdateComposite { get { return IntegrationData.App.UpdateComposite; } set { } }



        }
        #endregion

        #region NewParentFinder
        /// <summary>
        /// Opens a window that creates a new record in the view named by the row's ViewName
        /// property. When that window returns, the SaveParentFinderNew action runs, with
        /// ReturnParameters set to "*".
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
                    Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration() { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<String>() { "*" } }),
                };
            }
        }

        /// <summary>
        /// Return action for ParentFinderNew. It links the record just created as the parent of a
        /// new IntegrationData. Example: p = {SystemClassId: 7, PrimaryKeyID: g} makes the first
        /// lookup null, falls back to 7, and saves a new row with ParentID g and
        /// ParentSystemClassID 7.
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
                        // Both key spellings are accepted. When both are present, "SystemClassID"
                        // wins because it is read first.
                        int? SystemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                        Guid? FinderClassID = p.GetValueOr<Guid?>("PrimaryKeyID", null);

                        // If either value is missing, the action reports success without saving
                        // anything, so an incomplete return leaves the data unchanged.
                        if (!SystemClassID.HasValue)
                        {
                            return ValidationResult.Successful;
                        }
                        if (!FinderClassID.HasValue)
                        {
                            return ValidationResult.Successful;
                        }
                        // The new object is seeded from all returned parameters first, so the
                        // explicit parent assignments that follow override any parent values found
                        // in p.
                        var pedb = IntegrationData.App.New(p);
                        pedb.ParentID = FinderClassID.Value;
                        pedb.ParentSystemClassID = SystemClassID.Value;

                        return IntegrationData.App.Update(pedb);
                    }),
                };
            }
        }

        /// <summary>
        /// Opens ParentFinderView with its FIND command and a mapping between IntegrationDataID and
        /// ParentID. The link itself is then saved by ParentFinderView.OnSelect.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("IntegrationDataID", "ParentID"),
                };
            }
        }

        /// <summary>
        /// Grid scoped to one sync log. It loads rows through
        /// IntegrationData.App.GetByIntegrationSyncLogID and matches the operating object on
        /// IntegrationSyncLogID. Its LayoutCommand must equal the one set in
        /// ForIntegrationSyncLogForm.
        /// </summary>
        public virtual StateConfiguration ForIntegrationSyncLog
        {
            get
            {
                StateConfiguration state = RunAdjustment(Grid);

                state.Command = "FORINTEGRATIONSYNCLOG";
                state.LayoutCommand = "FORINTEGRATIONSYNCLOGFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(IntegrationData.App), "GetByIntegrationSyncLogID");
                state.OperatingOnTypeMatchPropertyName = "IntegrationSyncLogID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForIntegrationSyncLogForm
        {
            get
            {
                // Starts from GridForm passed through RunAdjustment, then edits the grid items:
                // the sync-log title column is removed, because every row shares one sync log, and
                // double-click goes to EditParentDynamic.
                LayoutConfiguration form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORINTEGRATIONSYNCLOGFORM";

                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("IntegrationSyncLogTitle");
                    // Only the context-menu entry named "Delete" is repointed and retitled
                    // "Remove", which matches the label that DeleteForIntegrationSyncLog sets.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForIntegrationSyncLog";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid;
                });
                // The default sort is applied only when no initial sort is set yet. ForParentForm
                // calls AdjustGridSort without this check.
                if (form.InitialSort == null) AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForIntegrationSyncLog");
                form.Label = LabelConfiguration.TextOnly("Integration Datas");

                // The null-conditional call skips layouts that have no bottom toolbar.
                form.BottomToolbar?.RemoveBy("Tree");

                // The focus field is computed after all item edits, so it is chosen from the final
                // item list.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Handlebars header text showing the IntegrationCode taken from the __view object.
        /// NewForIntegrationSyncLogForm inserts it as the first form item through its property
        /// name.
        /// </summary>
        [TemplateField]
        public string NewForIntegrationSyncLogTemplate
        {
            get
            {
                return  @"<div class='tw-info-header'>Add Integration Data to Integration Sync Log <b>{{#with __view}}{{IntegrationCode}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// A New state passed through RunAdjustment. Its label has null text and only the add-new
        /// icon.
        /// </summary>
        public virtual StateConfiguration NewForIntegrationSyncLog
        {
            get
            {
                StateConfiguration state = RunAdjustment(New);
                state.Command = "NEWFORINTEGRATIONSYNCLOG";
                state.LayoutCommand = "NEWFORINTEGRATIONSYNCLOGFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form used inside a sync log. The sync-log picker is removed, the header template
        /// goes on top, and IntegrationDataID is wrapped in an inline fieldset sized Anchor95.
        /// </summary>
        public virtual LayoutConfiguration NewForIntegrationSyncLogForm
        {
            get
            {
                LayoutConfiguration form = RunAdjustment(NewForm);
                ParameterMap pMap = new ParameterMap("IntegrationDataTitle", "IntegrationDataTitle");
                form.LayoutCommand = "NEWFORINTEGRATIONSYNCLOGFORM";

                // The picker is removed because the field is already set by the scope. The edit
                // variant removes the same field.
                form.Items.RemoveBy("IntegrationSyncLogID");

                form.Label.Text = "Add Integration Data to Integration Sync Log";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForIntegrationSyncLogTemplate"));
                form.Items.ReplaceBy(x => x.PropertyName == "IntegrationDataID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Integration Data or create a new one..."),
                        Layout = FieldSetLayout.Inline,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("IntegrationDataID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                // The SaveNewAndContinue button becomes SaveNewAndNew, and Enter triggers it, so
                // the user can add entries one after another.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        /// <summary>
        /// Edit state for the sync-log scope. Only the commands and the label change, and the label
        /// has null text with the edit icon.
        /// </summary>
        public virtual StateConfiguration EditForIntegrationSyncLog
        {
            get
            {
                StateConfiguration state = RunAdjustment(Edit);
                state.Command = "EDITFORINTEGRATIONSYNCLOG";
                state.LayoutCommand = "EDITFORINTEGRATIONSYNCLOGFORM";

                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        /// <summary>
        /// Starts from EditForm passed through RunAdjustment and removes the sync-log field.
        /// MarkFirstFocusField runs after that removal, so it cannot pick the removed field.
        /// </summary>
        public virtual LayoutConfiguration EditForIntegrationSyncLogForm
        {
            get
            {
                LayoutConfiguration form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORINTEGRATIONSYNCLOGFORM";

                form.Items.RemoveBy("IntegrationSyncLogID");


                MarkFirstFocusField(form.Items);
                return form;
            }
        }



        /// <summary>
        /// A Delete action passed through RunAdjustment, with its own command and the label text
        /// "Remove". The delete action must have a non-null Label.
        /// </summary>
        public virtual ActionConfiguration DeleteForIntegrationSyncLog
        {
            get
            {
                var u = RunAdjustment(Delete);
                u.Command = "DELETEFORINTEGRATIONSYNCLOG";
                u.Label.Text = "Remove";
                return u;
            }
        }

        /// <summary>
        /// Grid scoped to one parent. It loads rows through IntegrationData.App.GetByParentID and
        /// uses Grid as returned, without RunAdjustment. Its LayoutCommand pairs it with
        /// ForParentForm.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                StateConfiguration state = Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";

                state.Method = MethodConfiguration.MethodInvoke(typeof(IntegrationData.App), "GetByParentID");
                return state;
            }
        }

        /// <summary>
        /// Parent-scoped grid layout. The parent columns are hidden, Edit and Delete are swapped
        /// for their ForParent variants, and EditIntegrationData and NewForParent are added.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                LayoutConfiguration form = GridForm;
                form.LayoutCommand = "FORPARENTFORM";
                form.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("ParentID");
                        grid.ColumnSetup.RemoveBy("ParentTitle");
                        grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");


                        grid.DoubleClickPropertyName = "EditIntegrationData";
                        // The new entry is named EditIntegrationData, so the following ChangeBy,
                        // which matches only "Edit", does not retitle it.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditIntegrationData", Title = "Edit Integration Data" });

                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to Integration Data";
                            return x;
                        });
                        return grid;
                    });


                AdjustGridSort(form);

                // The parent fields are also taken out of the layout's DataFields list, not only
                // out of the grid columns.
                List<String> fields = form.DataFields;
                fields.Remove("ParentID");
                fields.Remove("ParentTitle");
                fields.Remove("ParentSystemClassTitle");

                // This must run before "Edit" is renamed to EditForParent, because InsertBefore
                // finds its anchor by the name "Edit".
                form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditIntegrationData"));
                form.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));

                // EditParentDynamic is removed because the parent is already the context of this
                // screen.
                form.TopToolbar.RemoveBy("EditParentDynamic");

                form.Label = LabelConfiguration.TextOnly("Integration Datas");

                // CleanupToolbarList runs after every toolbar insertion, rename and removal, and
                // its result replaces the toolbar.
                form.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(form.TopToolbar);
                form.BottomToolbar?.RemoveBy("Tree");
                return form;
            }
        }

        /// <summary>
        /// New state for the parent scope, with null text and the add-new icon. Its LayoutCommand
        /// pairs it with NewForParentForm.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                StateConfiguration state = New;
                state.Command = "NEWFORPARENT";
                state.LayoutCommand = "NEWFORPARENTFORM";

                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Removes both parent fields, because the scope supplies them, and wraps IntegrationDataID
        /// in an inline fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                LayoutConfiguration form = NewForm;
                ParameterMap pMap = new ParameterMap("IntegrationDataTitle", "IntegrationDataTitle");
                form.LayoutCommand = "NEWFORPARENTFORM";

                form.Items.RemoveBy("ParentID");
                form.Items.RemoveBy("ParentSystemClassID");

                form.Items.ReplaceBy(x => x.PropertyName == "IntegrationDataID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Integration Data or create a new one..."),
                        Layout = FieldSetLayout.Inline,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("IntegrationDataID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );

                // Focus is fixed to IntegrationDataID instead of being computed from the items.
                form.FocusPropertyName = "IntegrationDataID";

                return form;
            }
        }

        /// <summary>
        /// Edit state for the parent scope, shown with the edit-relation icon only.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                StateConfiguration state = Edit;
                state.Command = "EDITFORPARENT";
                state.LayoutCommand = "EDITFORPARENTFORM";

                state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");


                return state;
            }
        }

        /// <summary>
        /// Removes both parent fields before MarkFirstFocusField runs, so the focus is placed on a
        /// remaining field.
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
        /// The default edit button uses the same edit-relation icon as EditForParent.
        /// </summary>
        public override LabelConfiguration EditButtonLabel { get { return LabelConfiguration.IconOnly("tw-icon-edit-relation"); } }

        /// <summary>
        /// Opens this view's EDIT command in a window. A row must be selected, and the action is
        /// enabled only then.
        /// </summary>
        public virtual ViewLinkConfiguration EditIntegrationData
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(IntegrationDataView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Integration Data", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        /// <summary>
        /// Opens a blank New window in this view. IgnoreParameters "*" keeps the caller's
        /// parameters out of the new record.
        /// </summary>
        public virtual ViewLinkConfiguration NewIntegrationData
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(IntegrationDataView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New IntegrationData", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" }
                };
            }
        }

        /// <summary>
        /// Uses Delete without RunAdjustment and clears the label text, unlike
        /// DeleteForIntegrationSyncLog, which sets it to "Remove".
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var u = Delete;
                u.Command = "DELETEFORPARENT";

                u.Label.Text = null;
                return u;
            }
        }

        /// <summary>
        /// Edit state that opens the parent's editor: the view comes from EditorViewType, the
        /// command from EditParentCommand, and the ParentID goes under the key name given by
        /// MapParentIDToOnEdit. It is the double-click action in ForIntegrationSyncLogForm and is
        /// removed in ForParentForm.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get {
                var l = this.Edit;
                l.Command = "EDITPARENTDYNAMIC";
                l.GetViewNameFromPropertyName = "EditorViewType";
                l.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");

                l.GetCommandFromPropertyName = "EditParentCommand";
                l.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");

                return l;
            }
        }

        #endregion
        #region Data Element Overrides
        /// <summary>
        /// Finder used by ParentFinder. Choosing a parent creates and saves a new IntegrationData
        /// that points at it.
        /// </summary>
        public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<IntegrationData, IntegrationData>
        {

            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // The new object is seeded from Parameters, then the chosen parent and the
                // PrimaryKeyID override any values seeded from them.
                var o = IntegrationData.App.New(Parameters);
                o.ParentID = ParentID;
                o.ParentSystemClassID = ParentSystemClassID;
                o.IntegrationDataID = Parameters.GetValueOr("PrimaryKeyID", System.Guid.Empty);

                return IntegrationData.App.Update(o);
            }

            /// <summary>
            /// Returns a new single-item list on each call, so callers can change it without
            /// affecting later calls.
            /// </summary>
            public override List<Type> OperatingOnTypes
            {
                get
                {
                    var result = new List<Type>();
                    result.Add(typeof(IntegrationData));
                    return result;
                }
            }

            /// <summary>
            /// Makes picklist-driven creation in the finder target IntegrationData.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType { get { return typeof(IntegrationData); } }
            }

        }
        #endregion

        #region IntegrationDataView Default

        public override string EditFormTitle
        {
            get
            {
                return "Edit Integration Data";
            }
        }


        /// <summary>
        /// Starts from the new-form items, either OverrideNewFormItems when set or the adjusted
        /// NewFormFields. It drops the parent fields, because the parent is changed through
        /// EditParentDynamic, and appends a modifiable fieldset for IntegrationDataID. When
        /// OverrideNewFormItems is set, that same list is modified.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var items = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                items.RemoveBy("ParentID");
                items.RemoveBy("ParentSystemClassID");
                items.Add(GetModifiableFieldset("IntegrationDataID"));
                return items;
            }
        }
        /// <summary>
        /// Extends the new form's extra fields with audit, parent and sync-log values, each added
        /// only when missing, so the order is kept and nothing repeats. Example: with the default
        /// {"IntegrationDataID"}, the result holds 10 names, starting with IntegrationDataID.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var result = this.NewFormAdditionalDataFields;
                var list = result.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("ParentID")) list.Add("ParentID");
                if (!list.Contains("ParentSystemClassID")) list.Add("ParentSystemClassID");
                if (!list.Contains("ParentTitle")) list.Add("ParentTitle");
                if (!list.Contains("ParentSystemClassTitle")) list.Add("ParentSystemClassTitle");
                if (!list.Contains("IntegrationSyncLogTitle")) list.Add("IntegrationSyncLogTitle");

                result = list.ToArray();
                return result;
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Integration Data";
            }
        }

        /// <summary>
        /// Returns a new list on each call, and its order is the field order on the form.
        /// IntegrationDataID is not listed here. It travels through NewFormAdditionalDataFields
        /// instead.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("IntegrationSyncLogID"),
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("Namespace"),
                    FieldConfiguration.Auto("Key"),
                    FieldConfiguration.Auto("Value"),
                    FieldConfiguration.Auto("Type"),
                    FieldConfiguration.Auto("ExternalTimestamp"),
                    FieldConfiguration.Auto("ExternalTimestampType")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "IntegrationDataID" };
            }
        }

        /// <summary>
        /// Columns with width 0 are present but not visible, as the values read by name show: the
        /// IDs, plus the three computed values EditorViewType, MapParentIDToOnEdit and
        /// EditParentCommand that EditParentDynamic reads by property name.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var result = new FastColumnList();
                #region

                result.Add("IntegrationDataID", 0);
                result.Add("IntegrationSyncLogTitle", 120);
                result.Add("IntegrationSyncLogID", 0);
                result.Add("ParentID", 0);
                result.Add("ParentTitle", 200);
                result.Add("EditorViewType", 0);
                result.Add("MapParentIDToOnEdit", 0);
                result.Add("EditParentCommand", 0);
                result.Add("ParentSystemClassID", 0);
                result.Add("ParentSystemClassTitle", 100);
                result.Add("Namespace", 120);
                result.Add("Key", 120);
                result.Add("Value", 120);
                result.Add("Type", 120);
                result.Add("ExternalTimestamp", 120);
                result.Add("ExternalTimestampType", 120);
                #endregion

                return result;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Integration Datas";
            }
        }

        /// <summary>
        /// Rows start sorted by sync-log title, ascending. ForIntegrationSyncLogForm removes that
        /// column but keeps whatever initial sort is already set.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "IntegrationSyncLogTitle", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// The base grid toolbar loses its New button, then Cleanup is called on the result of
        /// RemoveBy.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var result = base.GridTopToolbar();
            result.RemoveBy("New").Cleanup();
            return result;
        }
        #endregion
    }

}
