/*
 * Configures how DocumentJoin records, each linking a Document to a parent row of some system
 * class, are listed, created, edited and removed. Each configuration property starts from a base
 * state or layout (Grid, GridForm, New, NewForm, Edit, EditForm, Delete) and adjusts it. There are
 * two families: one scoped to a single document (ForDocument, NewForDocument, DeleteForDocument)
 * and one scoped to a single parent (ForParent, NewForParent, EditForParent, DeleteForParent).
 * Each state's LayoutCommand string equals the LayoutCommand its matching layout property sets.
 * Three computed row fields (EditorViewType, MapParentIDToOnEdit, EditParentCommand) let
 * EditParentDynamic open whichever editor suits each row's parent class.
 */
namespace Galsanex.Platform.Application.Views {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Linq;
    using System.Data.Linq;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;
    
    public partial class DocumentJoinView : CrudViewBaseSimple<DocumentJoin,DocumentJoin.Full,DocumentJoin.App,Data.tw_DocumentJoin,System.Guid> {
        /// <summary>The DocumentJoin records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.DocumentJoin.App), "GetByParentSystemClassID"));


        /// <summary>
        /// Display text for the parent row; it is marked DoNotEncode, unlike ParentSystemClassTitle
        /// below.
        /// </summary>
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
        /// Resolves the editor view for the current row from its ParentSystemClassID on every read.
        /// The empty setter discards incoming values, so the result always follows the row's class.
        /// EditParentDynamic reads this property by name to choose which view to open.
        /// </summary>
        [DataField]
        public System.Type EditorViewType {
            get {
                return TraitHelper.GetEditorViewType(base.GetFromTransformObject<int?>("ParentSystemClassID"));
            }
            set {
            }
        }

        /// <summary>
        /// Constant command that EditParentDynamic reads through GetCommandFromPropertyName, so the
        /// parent's editor opens in its EDIT state.
        /// </summary>
        [DataField]
        public string EditParentCommand {
            get {
                return "EDIT";
            }
        }

        /// <summary>
        /// Returns the name of the parent class's first primary key. EditParentDynamic passes the
        /// row's ParentID under this name. For example, if the parent class reports the key names
        /// {"ItemID"}, the getter returns "ItemID" and the editor receives ParentID as ItemID.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit {
            get {
                var parentSystemClassID = base.GetFromTransformObject<int?>("ParentSystemClassID");
                if (parentSystemClassID.HasValue) {
                    var parentType = SystemClass.App.GetType(parentSystemClassID.Value);
                    if (parentType != null) {
                        // An instance is created only to read PrimaryKeyNames.
                        // Activator.CreateInstance throws if the type has no parameterless
                        // constructor. The "as" cast yields null for types that are not
                        // IGalsanexLinqObject, and the code then falls through to null.
                        var parentObject = Activator.CreateInstance(parentType) as IGalsanexLinqObject;
                        if (parentObject != null) {
                            var primaryKeyNames = parentObject.PrimaryKeyNames;
                            // Only the first key is used, so a class with a composite key maps
                            // just its first column. An empty key list falls through to null.
                            if (primaryKeyNames.Length != 0) return primaryKeyNames[0];
                        }
                    }
                }
                // Reached when the class ID is missing, the type is not found, the instance is not
                // a linq object, or no keys exist.
                return null;
            }
            // The empty setter discards incoming values; the name is always recomputed from the
            // row.
            set {
            }
        }

        /// <summary>
        /// Key of the join row, generated through NewValue's PrimaryKey value. It is hidden and
        /// disabled, so users never enter it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.PrimaryKey)]
        [IsRequired]
        [NiceName("Document Join")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid DocumentJoinID { get; set; }

        /// <summary>
        /// Limited to existing documents by the picklist. The ForeignKey links it to DocumentTitle,
        /// which supplies the text shown for the chosen document.
        /// </summary>
        [PicklistField(PicklistName = typeof(Document.DocumentPickList), Mode = PicklistMode.OnlyExisting)]
        [ForeignKey(typeof(Document), "Title", "DocumentTitle", "Document")]
        [IsRequired]
        [NiceName("Document")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid DocumentID { get; set; }

        /// <summary>
        /// Display title of the linked document. It is the default sort column and is kept as extra
        /// data on the edit form.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Document")]
        public string DocumentTitle { get; set; }

        /// <summary>
        /// Guid of the parent row. It has no picklist or foreign key; the class it belongs to is
        /// given by ParentSystemClassID.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid ParentID { get; set; }

        /// <summary>
        /// Class of the parent row, labelled "Tied To". The ForeignKey supplies
        /// ParentSystemClassTitle for display, and EditorViewType and MapParentIDToOnEdit both read
        /// this value.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.OnlyExisting)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Tied To")]
        [IsRequired]
        [NiceName("Tied To")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        /// <summary>
        /// Stamped through NewValue's Created value. It is disabled, so it is shown read-only.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Created)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// Has no NewValue attribute, unlike Created; it is disabled and shown read-only.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> CreatedBy { get; set; }

        /// <summary>
        /// Stamped through NewValue's Modified value and shown read-only.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Modified)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> ModifiedBy { get; set; }

        /// <summary>
        /// Replaces the state's OperatingOnTypes with DocumentJoin plus any types TraitHelper
        /// reports for DocumentJoin. Any types already on the state are dropped, and a null result
        /// from TraitHelper leaves just DocumentJoin.
        /// </summary>
        public StateConfiguration ChangeForDocument(StateConfiguration state) {
            var operatingOnTypes = new List<Type>() { typeof(DocumentJoin) };
            var additionalTypes = TraitHelper.GetOperatingOnTypesFor<DocumentJoin>();
            if (additionalTypes != null) {
                foreach (var type in additionalTypes) operatingOnTypes.AddTo(type);
            }
            state.OperatingOnTypes = operatingOnTypes;
            return state;
        }

        /// <summary>
        /// Puts the ParentFinder action first, removes New, and swaps the EditForDocumentForm
        /// button for EditParentDynamic. The swap only finds its target if EditForDocumentForm was
        /// already inserted, as ForDocumentForm does.
        /// </summary>
        public LayoutConfiguration ChangeForDocumentForm(LayoutConfiguration layout) {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(this.ParentFinder)));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName(nameof(this.EditForDocumentForm), nameof(this.EditParentDynamic));
            return layout;
        }

        /// <summary>
        /// Opens the NEW command of the view named by the row's ViewName property, in a window. On
        /// return, SaveParentFinderNew runs with every returned parameter ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew {
            get {
                var result = new ViewLinkConfiguration() { Command = "NEW" };
                result.GetViewNameFromPropertyName = "ViewName";
                result.Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew");
                result.Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration() {
                    ActionPropertyName = nameof(this.SaveParentFinderNew),
                    ReturnParameters = new List<string>() { "*" }
                });
                return result;
            }
        }

        /// <summary>
        /// Saves a join for a record just created through ParentFinderNew. Because CausesDataChange
        /// is set, the action is marked as changing data.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew {
            get {
                var result = new ActionConfiguration();
                result.Command = "PARENTFINDERSAVENEW";
                result.CausesDataChange = true;
                result.Method = MethodConfiguration.LambdaMethod((p) => {
                    // Both key casings are accepted, and the first one that is not null wins.
                    var systemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                    var primaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                    // If either ID is missing, the action returns success without saving, so
                    // closing the window without creating a record is not treated as an error.
                    if (!systemClassID.HasValue) return ValidationResult.Successful;
                    if (!primaryKeyID.HasValue) return ValidationResult.Successful;
                    // New fills the join from the same parameter set. ParentID and
                    // ParentSystemClassID are then overwritten from the returned record.
                    var newDocumentJoin = DocumentJoin.App.New(p);
                    newDocumentJoin.ParentID = primaryKeyID.Value;
                    newDocumentJoin.ParentSystemClassID = systemClassID.Value;
                    // The result of Update becomes the action's validation result.
                    return DocumentJoin.App.Update(newDocumentJoin);
                });
                return result;
            }
        }

        /// <summary>
        /// Opens ParentFinderView in a window to attach an existing record. The map sends
        /// DocumentID as ParentID, in the same source-then-target order as EditParentDynamic's map.
        /// </summary>
        public ViewLinkConfiguration ParentFinder {
            get {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(DocumentJoinView.ParentFinderView);
                result.Command = "FIND";
                result.Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew");
                result.Launch = LaunchConfiguration.Window;
                result.ParameterMapping = new ParameterMap("DocumentID", "ParentID");
                return result;
            }
        }

        /// <summary>
        /// Grid of joins for one document, loaded by GetByDocumentID.
        /// OperatingOnTypeMatchPropertyName ties rows to the document through DocumentID.
        /// </summary>
        public virtual StateConfiguration ForDocument {
            get {
                var result = base.RunAdjustment(this.Grid);
                result.Command = "FORDOCUMENT";
                result.LayoutCommand = "FORDOCUMENTFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(DocumentJoin.App), "GetByDocumentID");
                result.OperatingOnTypeMatchPropertyName = "DocumentID";
                var operatingOnTypes = result.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(Document))) operatingOnTypes.Add(typeof(Document));
                return result;
            }
        }

        /// <summary>
        /// Adjusts the grid for a single document. The DocumentTitle column is dropped because
        /// every row shares that document. Delete becomes Remove, and a double-click opens the
        /// parent's own editor.
        /// </summary>
        public virtual LayoutConfiguration ForDocumentForm {
            get {
                var layout = base.RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORDOCUMENTFORM";
                layout.Items.ChangeBy((item) => item is GridConfiguration, (item) => {
                    var grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("DocumentTitle");
                    grid.ContextMenu.ChangeBy((x) => x.PropertyName == "Delete", (x) => {
                        x.PropertyName = nameof(this.DeleteForDocument);
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = nameof(this.EditParentDynamic);
                    return grid;
                });
                // The base sort is applied only when no initial sort is already set.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                // EditForDocumentForm is placed before Edit, so ChangeForDocumentForm can later
                // swap it for EditParentDynamic.
                layout.TopToolbar.InsertBefore((x) => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(this.EditForDocumentForm)));
                layout.TopToolbar.ChangePropertyName("Delete", nameof(this.DeleteForDocument));
                layout.Label = LabelConfiguration.TextOnly("Using this Document");
                // BottomToolbar may be null, so the Tree item is removed only when a toolbar
                // exists.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Mustache-style markup that renders the Title of __view inside a bold header.
        /// </summary>
        [TemplateField]
        public string NewForDocumentTemplate {
            get {
                return "<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state derived from the adjusted base New. Its LayoutCommand points to
        /// NewForDocumentForm.
        /// </summary>
        public virtual StateConfiguration NewForDocument {
            get {
                var result = base.RunAdjustment(this.New);
                result.Command = "NEWFORDOCUMENT";
                result.LayoutCommand = "NEWFORDOCUMENTFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }

        /// <summary>
        /// DocumentID is removed from the inputs. The form label is a format pattern with two
        /// slots, and the header template is placed first.
        /// </summary>
        public virtual LayoutConfiguration NewForDocumentForm {
            get {
                var layout = base.RunAdjustment(this.NewForm);
                layout.LayoutCommand = "NEWFORDOCUMENTFORM";
                layout.Items.RemoveBy("DocumentID");
                layout.Label.Text = "Add {0} to {1}";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(this.NewForDocumentTemplate)));
                // Wraps the DocumentJoinID field in an anchored fieldset at 95% width, under a
                // prompt to find or create one.
                layout.Items.ReplaceBy((x) => x.PropertyName == "DocumentJoinID", new FieldSetConfiguration() {
                    Label = LabelConfiguration.TextOnly("Find an existing Document Join or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("DocumentJoinID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // The rename must come before SetEnter, because SetEnter names the new
                // SaveNewAndNew property.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Built on this class's Delete override, so it inherits the "Removing..." mask.
        /// </summary>
        public virtual ActionConfiguration DeleteForDocument {
            get {
                var result = base.RunAdjustment(this.Delete);
                result.Command = "DELETEFORDOCUMENT";
                result.Label.Text = "Remove";
                return result;
            }
        }

        /// <summary>
        /// Opens the selected row's Document in DocumentView, in a window. A selected row is
        /// required to enable it.
        /// </summary>
        public virtual ViewLinkConfiguration EditForDocumentForm {
            get {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(DocumentView);
                result.Command = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Edit Document", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return result;
            }
        }

        /// <summary>
        /// IgnoreParameters "*" opens DocumentView's NEW without passing any current parameters
        /// into it.
        /// </summary>
        public virtual ViewLinkConfiguration NewDocumentForDocument {
            get {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(DocumentView);
                result.Command = "NEW";
                result.Label = LabelConfiguration.TextAndIcon("Create New Document", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.IgnoreParameters = new List<string>() { "*" };
                return result;
            }
        }

        /// <summary>
        /// Grid of joins for one parent row, loaded by GetByParentID. It starts from Grid directly,
        /// not from RunAdjustment.
        /// </summary>
        public virtual StateConfiguration ForParent {
            get {
                var result = this.Grid;
                result.Command = "FORPARENT";
                result.LayoutCommand = "FORPARENTFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(DocumentJoin.App), "GetByParentID");
                return result;
            }
        }

        /// <summary>
        /// All rows share one parent, so the three parent columns are removed from the grid and
        /// also from DataFields. Double-click and an added context entry open the Document instead
        /// of the join.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm {
            get {
                var layout = this.GridForm;
                layout.LayoutCommand = "FORPARENTFORM";
                layout.Items.ChangeBy((item) => item is GridConfiguration, (item) => {
                    var grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ParentID");
                    grid.ColumnSetup.RemoveBy("ParentTitle");
                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                    grid.DoubleClickPropertyName = nameof(this.EditDocument);
                    grid.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = nameof(this.EditDocument), Title = "Edit Document" });
                    grid.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) => {
                        x.Title = "Edit Relationship to Document";
                        return x;
                    });
                    return grid;
                });
                // Unlike ForDocumentForm, the base sort is applied whether or not a sort already
                // exists.
                AdjustGridSort(layout);
                var dataFields = layout.DataFields;
                dataFields.Remove("ParentID");
                dataFields.Remove("ParentTitle");
                dataFields.Remove("ParentSystemClassTitle");
                // Order matters: EditDocument is inserted relative to Edit before Edit is renamed
                // to EditForParent. After the rename, the predicate would match nothing.
                layout.TopToolbar.InsertBefore((x) => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(this.EditDocument)));
                layout.TopToolbar.ChangePropertyName("Edit", nameof(this.EditForParent));
                layout.TopToolbar.ChangePropertyName("Delete", nameof(this.DeleteForParent));
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(this.NewForParent)));
                // EditParentDynamic would only reopen the parent already in context, so it is
                // removed here.
                layout.TopToolbar.RemoveBy(nameof(this.EditParentDynamic));
                layout.Label = LabelConfiguration.TextOnly("Document Joins");
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                return layout;
            }
        }

        public virtual StateConfiguration NewForParent {
            get {
                var result = this.New;
                result.Command = "NEWFORPARENT";
                result.LayoutCommand = "NEWFORPARENTFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }

        /// <summary>
        /// The parent fields are removed because the parent comes from context. Only DocumentID is
        /// asked for, and it also gets the initial focus.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm {
            get {
                var layout = this.NewForm;
                layout.LayoutCommand = "NEWFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                layout.Items.ReplaceBy((x) => x.PropertyName == "DocumentID", new FieldSetConfiguration() {
                    Label = LabelConfiguration.TextOnly("Find an existing Document or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("DocumentID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.FocusPropertyName = "DocumentID";
                return layout;
            }
        }

        public virtual StateConfiguration EditForParent {
            get {
                var result = this.Edit;
                result.Command = "EDITFORPARENT";
                result.LayoutCommand = "EDITFORPARENTFORM";
                result.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return result;
            }
        }

        /// <summary>
        /// Removes the parent fields from the base edit layout and marks the first focusable field.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm {
            get {
                var layout = this.EditForm;
                layout.LayoutCommand = "EDITFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Icon-only label, the same relation icon that EditForParent uses.
        /// </summary>
        public override LabelConfiguration EditButtonLabel {
            get {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }

        public virtual ViewLinkConfiguration EditDocument {
            get {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(DocumentView);
                result.Command = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Edit Document", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return result;
            }
        }

        /// <summary>
        /// Same as NewDocumentForDocument except for the add-new icon.
        /// </summary>
        public virtual ViewLinkConfiguration NewDocument {
            get {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(DocumentView);
                result.Command = "NEW";
                result.Label = LabelConfiguration.TextAndIcon("Create New Document", "tw-icon-addnew");
                result.Launch = LaunchConfiguration.Window;
                result.IgnoreParameters = new List<string>() { "*" };
                return result;
            }
        }

        /// <summary>
        /// Also built on the Delete override, so it carries the same mask and the label "Remove".
        /// </summary>
        public ActionConfiguration DeleteForParent {
            get {
                var result = this.Delete;
                result.Command = "DELETEFORPARENT";
                result.Label.Text = "Remove";
                return result;
            }
        }

        /// <summary>
        /// Only DocumentTitle, ParentTitle and ParentSystemClassTitle have a width above 0. The
        /// others, including the three computed fields EditParentDynamic names, are listed at width
        /// 0.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns {
            get {
                var columns = new FastColumnList();
                columns.Add("DocumentJoinID", 0);
                columns.Add("DocumentTitle", 200);
                columns.Add("DocumentID", 0);
                columns.Add("ParentID", 0);
                columns.Add("ParentTitle", 200);
                columns.Add("EditorViewType", 0);
                columns.Add("MapParentIDToOnEdit", 0);
                columns.Add("EditParentCommand", 0);
                columns.Add("ParentSystemClassID", 0);
                columns.Add("ParentSystemClassTitle", 100);
                return columns;
            }
        }

        public override string GridLabelText {
            get {
                return "Document Joins";
            }
        }

        public override SortBy GridInitialSort {
            get {
                return new SortBy() { PropertyName = "DocumentTitle", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// Removes New from the base toolbar and tidies what remains.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar() {
            var toolbar = base.GridTopToolbar();
            toolbar.RemoveBy("New").Cleanup();
            return toolbar;
        }

        /// <summary>
        /// Chooses the view, the parameter name and the command per row. Trace: a row's
        /// ParentSystemClassID gives the view through EditorViewType and gives "ItemID" through
        /// MapParentIDToOnEdit; ParentID is then passed as ItemID, and EditParentCommand supplies
        /// EDIT.
        /// </summary>
        public StateConfiguration EditParentDynamic {
            get {
                var result = base.Edit;
                result.Command = "EDITPARENTDYNAMIC";
                result.GetViewNameFromPropertyName = nameof(this.EditorViewType);
                result.GetViewNameParameterMap = new ParameterMap("ParentID", nameof(this.MapParentIDToOnEdit));
                result.GetCommandFromPropertyName = nameof(this.EditParentCommand);
                result.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return result;
            }
        }

        public override string EditFormTitle {
            get {
                return "Edit relationship with Document ";
            }
        }

        /// <summary>
        /// Its placeholders rely on ParentSystemClassTitle, ParentTitle and DocumentTitle, which
        /// EditFormAdditionalDataFields adds to the edit data.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit {
            get {
                return "<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Document:&nbsp;&nbsp;<b>{{DocumentTitle}}</b></div>";
            }
        }

        /// <summary>
        /// Builds on the new-form items, preferring OverrideNewFormItems when set. Both inserts go
        /// at index 0, so the header ends above the Edit Document button. The document and parent
        /// fields are removed, so editing cannot retarget the join.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                // The button requires a selection and auto-selects the first record, so it is
                // usable as soon as the form opens.
                fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Button(nameof(this.EditForDocumentForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));
                fields.InsertAt(0, FieldConfiguration.TemplateField(nameof(this.HeaderForEdit)));
                fields.RemoveBy("DocumentID");
                fields.RemoveBy("ParentID");
                fields.RemoveBy("ParentSystemClassID");
                fields.Add(GetModifiableFieldset("DocumentJoinID"));
                return fields;
            }
        }

        /// <summary>
        /// Merges the new-form extras with the audit and display fields, skipping duplicates. For
        /// example, starting from {"DocumentJoinID"}, the nine names are appended in order, giving
        /// 10 entries.
        /// </summary>
        public override string[] EditFormAdditionalDataFields {
            get {
                var dataFields = this.NewFormAdditionalDataFields.ToList();
                foreach (var dataField in new[] { "Created", "CreatedBy", "Modified", "ModifiedBy", "ParentID", "ParentSystemClassID", "ParentTitle", "ParentSystemClassTitle", "DocumentTitle" }) {
                    if (!dataFields.Contains(dataField)) dataFields.Add(dataField);
                }
                return dataFields.ToArray();
            }
        }

        public override string NewFormTitle {
            get {
                return "Add relationship with Document ";
            }
        }

        /// <summary>
        /// The three inputs that every derived new and edit form trims or wraps by property name.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                return new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto("DocumentID"),
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID")
                };
            }
        }

        /// <summary>
        /// DocumentJoinID travels as data without a visible field; EditFormAdditionalDataFields
        /// starts from this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields {
            get {
                return new string[] { "DocumentJoinID" };
            }
        }

        public override LabelConfiguration DeleteLabel {
            get {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// Adds the "Removing..." mask to the base Delete. DeleteForDocument and DeleteForParent
        /// build on this override.
        /// </summary>
        public override ActionConfiguration Delete {
            get {
                var result = base.Delete;
                result.Mask = "Removing...";
                result.SecureWith = null;
                return result;
            }
        }
    }
}
