/*
 * Defines the admin CRUD view for document versions. Attributes on each property tell the base
 * view how to show, sort, default and lock that field in grids and forms. The "ForDocument"
 * members build a second set of states, layouts and actions for working with the versions of one
 * document. Each one passes the matching base configuration (Grid, GridForm, New, NewForm, Edit,
 * EditForm, Delete) through RunAdjustment and then renames its commands and property names. The
 * command strings, layout commands and property names such as "EditForDocument" must match across
 * these members, because the layouts find the states and actions by those names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The Guid type argument is the key type, matching DocumentVersionID, the only property marked
    /// as primary key.
    /// </summary>
    public class DocumentVersionView : CrudViewBaseSimple<DocumentVersion, DocumentVersion.Full, DocumentVersion.App, tw_DocumentVersion, Guid>
    {

        /// <summary>
        /// Each new record gets a fresh Guid. The field is hidden and disabled, and GridColumns
        /// gives it a width of 0.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Document Version")]
        [Sortable]
        [DataField]
        [DoNotEncode]   // if not included in data fields...
        [Hidden]
        [Disabled]
        public virtual Guid DocumentVersionID { get; set; }

        /// <summary>
        /// Picked from Document.DocumentPickList. The foreign key maps Document.Title into
        /// DocumentTitle for display. The ForDocument new and edit forms remove this field.
        /// </summary>
        [PicklistField( PicklistName = typeof(Document.DocumentPickList), Mode = PicklistMode.PickThenManage)]
        [ForeignKey(typeof(Document), nameof(Document.Title), nameof(DocumentTitle), "Document" )]
        [IsRequired]
        [NiceName("Document")]
        [Sortable]
        [DataField]
        [DoNotEncode]   // if not included in data fields...
        public virtual Guid DocumentID { get; set; }

        /// <summary>
        /// Carries the looked-up document title. GridInitialSort sorts on it, and the ForDocument
        /// grid removes its column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Document")]
        public string DocumentTitle { get; set; }


        [IsRequired]
        [NiceName("Version")]
        [Sortable]
        [DataField]
        [DoNotEncode]   // if not included in data fields...
        public virtual int Version { get; set; }

        /// <summary>
        /// Raw document bytes as a LINQ-to-SQL Binary. NewFormFields offers it, and GridColumns
        /// shows it at width 120.
        /// </summary>
        [NiceName("Document Data")]
        [Sortable]
        [DataField]
        [DoNotEncode]   // if not included in data fields...
        public virtual System.Data.Linq.Binary DocumentData { get; set; }

        /// <summary>
        /// Set to the current date and time for new records and disabled in forms.
        /// EditFormAdditionalDataFields still loads it on edit.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]   // if not included in data fields...
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]   // if not included in data fields...
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Gets the same new-record default as Created, and is also added to the edit data fields.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]   // if not included in data fields...
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]   // if not included in data fields...
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// A grid state that lists versions through DocumentVersion.App.GetByDocumentID instead of
        /// the default grid query, and lays them out with ForDocumentForm.
        /// </summary>
        public virtual StateConfiguration ForDocument
        {
            get
            {
                var returnValue = this.RunAdjustment(this.Grid);

                returnValue.Command = "FORDOCUMENT";
                returnValue.LayoutCommand = "FORDOCUMENTFORM";
                returnValue.Method = MethodConfiguration.MethodInvoke(typeof(DocumentVersion.App), "GetByDocumentID");
                // Names DocumentID as the property used for the match, by name, so it must stay in
                // step with the property above.
                returnValue.OperatingOnTypeMatchPropertyName = nameof(DocumentID);

                return returnValue;
            }
        }

        /// <summary>
        /// Takes the standard grid form and redirects its menus and toolbars to the ForDocument
        /// states and actions, so that new, edit and delete stay in the document context.
        /// </summary>
        public virtual LayoutConfiguration ForDocumentForm
        {
            get
            {
                var returnValue = this.RunAdjustment(this.GridForm);

                returnValue.LayoutCommand = "FORDOCUMENTFORM";

                // Only items that are GridConfiguration are changed. Each is cast, edited in place
                // and returned.
                returnValue.Items.ChangeBy((LayoutFieldConfiguration a) => a is GridConfiguration, (LayoutFieldConfiguration a) =>
                {
                    var grid = a as GridConfiguration;

                    // The title column is dropped from this grid.
                    grid.ColumnSetup.RemoveBy(nameof(DocumentTitle));

                    // Different options for what we do on "Delete"...
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        // Delete now calls the DeleteForDocument action below, which is titled
                        // "Remove" to match.
                        x.PropertyName = "DeleteForDocument";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-click = edit
                    grid.DoubleClickPropertyName = "EditForDocument";
                    // Let's a add an edit for the lookup as well...
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = "EditForDocument",
                        Title = "Edit "
                    });
                    // Retitles the original Edit item so it stands apart from the
                    // "EditForDocument" item inserted just before this.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return grid;
                });
                // The toolbar's New button opens the NewForDocument state instead of the plain New
                // state.
                returnValue.TopToolbar.ChangePropertyName("New", "NewForDocument");
                // The sort is adjusted only when the base form has no initial sort yet, so an
                // existing sort is kept.
                if (returnValue.InitialSort == null) AdjustGridSort(returnValue);
                returnValue.TopToolbar.ChangePropertyName("Delete", "DeleteForDocument");
                returnValue.Label = LabelConfiguration.TextOnly("Document Versions");
                // The bottom toolbar can be null, so the "Tree" button is removed only when a
                // toolbar is there.
                if (returnValue.BottomToolbar != null) returnValue.BottomToolbar.RemoveBy("Tree");

                // Focus goes to the first focusable item of the items as changed above.
                returnValue.FocusPropertyName = FirstFocusableField(returnValue.Items);

                return returnValue;
            }
        }

        /// <summary>
        /// NewForDocumentForm puts this header first by the name "NewForDocumentTemplate". The
        /// {{#with __view}} block reads Title from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForDocumentTemplate {
            get {
                return @"<div class='tw-info-header'>Add Document Version to Document <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForDocument
        {
            get
            {
                var returnValue = this.RunAdjustment(this.New);

                returnValue.Command = "NEWFORDOCUMENT";
                returnValue.LayoutCommand = "NEWFORDOCUMENTFORM";
                // Passing null text leaves an icon-only label.
                returnValue.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");


                return returnValue;
            }
        }

        public virtual LayoutConfiguration NewForDocumentForm
        {
            get
            {
                var returnValue = this.RunAdjustment(this.NewForm);

                var documentMap = new ParameterMap("DocumentVersionTitle", "DocumentVersionTitle");

                returnValue.LayoutCommand = "NEWFORDOCUMENTFORM";
                // DocumentID is removed from the form, so the user is not asked to pick a document
                // here.
                returnValue.Items.RemoveBy(nameof(DocumentID));
                returnValue.Label.Text = "Add Document Version to Document";

                // Inserted at index 0 so the header comes before every other item.
                returnValue.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDocumentTemplate"));
                // Any item for DocumentVersionID is replaced by a horizontal field set. That field
                // set holds the same field at Anchor95 size under a search-or-create label.
                returnValue.Items.ReplaceBy(x => x.PropertyName == nameof(DocumentVersionID), new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Document Version or create a new one..."),
                    Layout = FieldSetLayout.Horizontal,
                    Items = new List<LayoutFieldConfiguration>(){FieldConfiguration.Auto(nameof(DocumentVersionID)).WithSize(SizeConfiguration.Anchor95)}
                });
                returnValue.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                returnValue.TopToolbar.SetEnter("SaveNewAndNew");

                returnValue.FocusPropertyName = FirstFocusableField(returnValue.Items);

                return returnValue;
            }
        }




        public virtual StateConfiguration EditForDocument
        {
            get
            {
                var returnValue = this.RunAdjustment(this.Edit);

                returnValue.Command = "EDITFORDOCUMENT";
                returnValue.LayoutCommand = "EDITFORDOCUMENTFORM";
                // Passing null text leaves an icon-only label.
                returnValue.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return returnValue;
            }
        }

        public virtual LayoutConfiguration EditForDocumentForm
        {
            get
            {
                var returnValue = this.RunAdjustment(this.EditForm);

                returnValue.LayoutCommand = "EDITFORDOCUMENTFORM";

                // As in the new form, DocumentID is not offered for change here.
                returnValue.Items.RemoveBy(nameof(DocumentID));
                // Unlike the other forms, this uses MarkFirstFocusField on the items rather than
                // setting FocusPropertyName.
                MarkFirstFocusField(returnValue.Items);

                return returnValue;
            }
        }

        public virtual ActionConfiguration DeleteForDocument
        {
            get
            {
                var returnValue = this.RunAdjustment(this.Delete);

                returnValue.Command = "DELETEFORDOCUMENT";
                // Relabels the base Delete action as "Remove". The grid context menu in
                // ForDocumentForm uses the same title.
                returnValue.Label.Text = "Remove";

                return returnValue;
            }
        }

        /// <summary>
        /// Columns are listed in display order. A width of 0 is given to the two ID columns, so
        /// their values are there without taking grid space.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var returnValue = new FastColumnList();
                returnValue.Add(nameof(DocumentVersionID), 0);
                returnValue.Add(nameof(DocumentTitle), 120);
                returnValue.Add(nameof(DocumentID), 0);
                returnValue.Add(nameof(Version), 120);
                returnValue.Add(nameof(DocumentData), 120);
                return returnValue;
            }
        }
		public override string GridLabelText
        {
            get
            {
                return "Document Versions";
            }
        }

        /// <summary>
        /// Sorts ascending by document title. This is the value the base view takes as the grid's
        /// initial sort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = nameof(DocumentTitle), Direction = SortDirection.Ascending };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Document Version";
            }
        }

        /// <summary>
        /// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted
        /// NewFormFields. It then appends the modifiable fieldset for the record's ID.
        /// NewFormFields builds a new list on each get, so this append does not change the new
        /// form.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var returnValue = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                returnValue.Add(GetModifiableFieldset(nameof(DocumentVersionID)));
                return returnValue;
            }
        }


        /// <summary>
        /// Adds each audit field and DocumentTitle only when it is missing, so no field appears
        /// twice. With NewFormAdditionalDataFields returning only DocumentVersionID, the result is
        /// DocumentVersionID, Created, CreatedBy, Modified, ModifiedBy and DocumentTitle, in that
        /// order.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // make sure that @created and @created by are in there, as well as all fields that we otherwise need
                var returnValue = this.NewFormAdditionalDataFields;
                var list = returnValue.ToList();
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                if (!list.Contains(nameof(DocumentTitle))) list.Add(nameof(DocumentTitle));
                returnValue = list.ToArray();
                return returnValue;
            }
        }



        public override string NewFormTitle
        {
            get
            {
                return "Add Document Version";
            }
        }

        /// <summary>
        /// Returns a new list on each get, which lets EditFormFields add to it safely.
        /// DocumentVersionID is not among these items.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(DocumentID)),
                    FieldConfiguration.Auto(nameof(Version)),
                    FieldConfiguration.Auto(nameof(DocumentData))
                };
            }
        }

        /// <summary>
        /// The ID is loaded as extra data even though no field for it is shown.
        /// EditFormAdditionalDataFields builds on this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { nameof(DocumentVersionID) };
            }
        }





    }
}
