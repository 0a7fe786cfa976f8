/*
 * Defines the admin screens for document access log records: a main grid, a read-only detail form,
 * and a set of "for document" states that show the log as a related list under one document. Each
 * ForDocument, NewForDocument, EditForDocument and DeleteForDocument member starts from the
 * matching base configuration through base.RunAdjustment, then sets its own command strings. Each
 * state's LayoutCommand names the layout member that sets the same LayoutCommand, which is how the
 * two are paired. Attributes on the data properties declare each field's label, sorting,
 * searching, requiredness and display.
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
    public class DocumentAccessLogView : CrudViewBaseSimple<DocumentAccessLog, DocumentAccessLog.Full, DocumentAccessLog.App, tw_DocumentAccessLog, Guid>
    {
        // Grid Default View
        public override string GridInitialSortProperty
        {
            // The grid's initial sort property is AccessDate, newest first. GridInitialSort
            // further down separately names DocumentTitle, ascending, as a SortBy object.
            get
            {
                return "AccessDate";
            }
        }
        public override SortDirection GridInitialSortDirection
        {
            get
            {
                return SortDirection.Descending;
            }
        }
        /// <summary>
        /// Removing New and Delete from the top toolbar leaves no create or delete button on the
        /// main grid. Edit is relabelled as View with its own icon, because the edit form below
        /// only displays values.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.RemoveBy("Delete");
            layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("View", "tw-icon-viewlatest")));
            return layout;
        }

        /// <summary>
        /// The detail form loads its record by invoking the method named GetFull on
        /// DocumentAccessLog.App.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration { get { return MethodConfiguration.MethodInvoke(typeof(DocumentAccessLog.App), "GetFull"); } }
        
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Assigning a new list replaces the whole toolbar with a single Close action, so the
            // detail form offers no save.
            layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
            // Each field renders through a template. For example, a document titled Handbook at
            // version 3 shows as "Handbook:3" in the DocumentID field.
            layout.Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("DocumentID").WithTemplate("{{DocumentTitle}}:{{Version}}")
            , FieldConfiguration.Auto("AccessDate").WithTemplate("{{AccessDate}}")
            , FieldConfiguration.Auto("IPAddress").WithTemplate("{{IPAddress}}")
            , FieldConfiguration.Auto("UserID").WithTemplate("{{UserID}}")
            };
            // The templates above read DocumentTitle and Version, so both are listed here next to
            // the key fields and the other displayed values.
            layout.DataFields = new List<string> { "DocumentID", "DocumentAccessLogID", "DocumentTitle", "AccessDate", "Version", "IPAddress", "UserID" };
            return layout;
        }

        /// <summary>
        /// This is the primary key. New records start with the UnsavedGuid special value, and the
        /// Hidden and Disabled attributes keep it out of user editing.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.UnsavedGuid)]
        [IsRequired]
        [NiceName("Document Access Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid DocumentAccessLogID { get; set; }

        /// <summary>
        /// The picklist opens Document.DocumentPickList. The foreign key names Document's Title,
        /// the DocumentTitle property and the Document type alongside this key.
        /// </summary>
        [PicklistField(PicklistName = typeof(Document.DocumentPickList), Mode = PicklistMode.ViewImmediately)]
        [ForeignKey(typeof(Document), "Title", "DocumentTitle", "Document")]
        [IsRequired]
        [NiceName("Document")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid DocumentID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Document")]
        public string DocumentTitle { get; set; }

        [IsRequired]
        [NiceName("Version")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int Version { get; set; }

        /// <summary>
        /// The date is displayed as elapsed time rather than as a calendar value.
        /// </summary>
        [IsRequired]
        [NiceName("Access Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ElapsedTime)]
        [ManagedDateTime]
        public virtual DateTime AccessDate { get; set; }

        /// <summary>
        /// The user is optional: the type is nullable and carries no IsRequired attribute.
        /// </summary>
        [NiceName("User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? UserID { get; set; }

        [NiceName("IP Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string IPAddress { get; set; }

        // Related for Document
        public virtual StateConfiguration ForDocument
        {
            get
            {
                // This state lists the logs for one document. Its data comes from GetByDocumentID,
                // and OperatingOnTypeMatchPropertyName ties the list to the parent through
                // DocumentID. LayoutCommand FORDOCUMENTFORM is the value ForDocumentForm sets.
                var config = base.RunAdjustment(Grid);
                config.Command = "FORDOCUMENT";
                config.LayoutCommand = "FORDOCUMENTFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(DocumentAccessLog.App), "GetByDocumentID");
                config.OperatingOnTypeMatchPropertyName = "DocumentID";

                return config;
            }
        }
        public virtual LayoutConfiguration ForDocumentForm
        {
            get
            {
                var config = base.RunAdjustment(GridForm);
                config.LayoutCommand = "FORDOCUMENTFORM";

                // The changes apply only to grid items. The per-document grid drops the
                // DocumentTitle column, and the Delete context entry is redirected to
                // DeleteForDocument under the title Remove.
                config.Items.ChangeBy(x => x is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy("DocumentTitle");
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForDocument";
                        x.Title = "Remove";
                        return x;
                    });

                    // Double-click and a new "Edit " context entry both go to EditForDocument. The
                    // existing Edit entry is renamed "Edit Relationship to ". Entries are matched
                    // by PropertyName, so inserting before renaming does not change which entry is
                    // renamed.
                    g.DoubleClickPropertyName = "EditForDocument";

                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = "EditForDocument",
                        Title = "Edit "
                    });

                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return g;
                });

                // The toolbar's New and Delete property names are rerouted to the per-document
                // states.
                config.TopToolbar.ChangePropertyName("New", "NewForDocument");
                // A default sort is applied only when the base layout has not already set one.
                if (config.InitialSort == null) AdjustGridSort(config);

                config.TopToolbar.ChangePropertyName("Delete", "DeleteForDocument");
                
                config.Label = LabelConfiguration.TextOnly("Document Access Logs");
                
                // BottomToolbar can be null here, so Tree is removed only when a bottom toolbar
                // exists.
                if (config.BottomToolbar != null)
                {
                    config.BottomToolbar.RemoveBy("Tree");
                }
                
                config.FocusPropertyName = FirstFocusableField(config.Items);
                
                return config;
            }

        }
        [TemplateField]
        public string NewForDocumentTemplate
        {
            get
            {
                // The header reads Title from the __view context and names the document that
                // records are being added to.
                return "<div class='tw-info-header'>Add Document Access Log to Document <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForDocument
        {
            get
            {
                // The label has an icon but no text (the text argument is null).
                var config = base.RunAdjustment(New);
                config.Command = "NEWFORDOCUMENT";
                config.LayoutCommand = "NEWFORDOCUMENTFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }
        public virtual LayoutConfiguration NewForDocumentForm
        {
            get
            {
                var config = base.RunAdjustment(NewForm);
                var map = new ParameterMap("DocumentAccessLogTitle", "DocumentAccessLogTitle");
        
                config.LayoutCommand = "NEWFORDOCUMENTFORM";
                // DocumentID is taken out of the add form, and a header template is inserted at
                // the top to show the target document instead.
                config.Items.RemoveBy("DocumentID");
                config.Label.Text = "Add Document Access Log to Document";
                config.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDocumentTemplate"));
        
                // The DocumentAccessLogID item is swapped for a horizontal fieldset that holds
                // that same field at Anchor95 size, under a find-or-create label.
                config.Items.ReplaceBy(x => x.PropertyName == "DocumentAccessLogID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Document Access Log or create a new one..."),
                    Layout = FieldSetLayout.Horizontal,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("DocumentAccessLogID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
        
                // Save-and-continue becomes save-and-new and is bound to Enter, so pressing Enter
                // saves and reopens an empty add form.
                config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                config.TopToolbar.SetEnter("SaveNewAndNew");
                config.FocusPropertyName = FirstFocusableField(config.Items);
        
                return config;
            }
        }
        public virtual StateConfiguration EditForDocument
        {
            get
            {
                var config = base.RunAdjustment(Edit);
                config.Command = "EDITFORDOCUMENT";
                config.LayoutCommand = "EDITFORDOCUMENTFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }
        public virtual LayoutConfiguration EditForDocumentForm
        {
            get
            {
                // As in the add form, DocumentID is removed before the first focus field is
                // marked, so focus lands on a field that stays in the form.
                var config = base.RunAdjustment(EditForm);
                config.LayoutCommand = "EDITFORDOCUMENTFORM";
                config.Items.RemoveBy("DocumentID");
                MarkFirstFocusField(config.Items);
                return config;
            }
        }
        public virtual ActionConfiguration DeleteForDocument
        {
            get
            {
                // The label text Remove matches the context menu title set in ForDocumentForm.
                var config = base.RunAdjustment(Delete);
                config.Command = "DELETEFORDOCUMENT";
                config.Label.Text = "Remove";
                return config;
            }
        }

        // View Definition

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The two GUID keys are added with width 0, while the readable columns get width
                // 120.
                var list = new FastColumnList();
                list.Add("DocumentAccessLogID", 0);
                list.Add("DocumentTitle", 120);
                list.Add("DocumentID", 0);
                list.Add("Version", 120);
                list.Add("AccessDate", 120);
                list.Add("UserID", 120);
                list.Add("IPAddress", 120);

                return list;
            }
        }

        public override string GridLabelText { get { return "Document Access Logs"; } }
        
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "DocumentTitle", Direction = SortDirection.Ascending };
            }
        }

        public override string EditFormTitle { get { return "Edit Document Access Log"; } }
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // The edit fields reuse the add form's list: OverrideNewFormItems when it is set,
                // otherwise NewFormFields passed through AdjustNewFormItems.
                var newFormItems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                return newFormItems;
            }
        }
        public override string[] EditFormAdditionalDataFields {
            get {
                // The list is built from the add form's array, ["DocumentAccessLogID"], and
                // DocumentTitle is appended only if missing. This yields ["DocumentAccessLogID",
                // "DocumentTitle"] without adding a duplicate if the base list ever includes it.
                var fields = NewFormAdditionalDataFields;
                var newFields = new List<string>(fields);
                if (!newFields.Contains("DocumentTitle")) newFields.Add("DocumentTitle");
                fields = newFields.ToArray();
                return fields;
            }
         }

        public override string NewFormTitle { get { return "Add Document Access Log"; } }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The add form lists the editable properties in display order. The
                // DocumentAccessLogID key is not among them and is requested separately through
                // NewFormAdditionalDataFields.
                return new List<LayoutFieldConfiguration>
                    {
                    FieldConfiguration.Auto("DocumentID"),
                        FieldConfiguration.Auto("Version"),
                        FieldConfiguration.Auto("AccessDate"),
                        FieldConfiguration.Auto("UserID"),
                        FieldConfiguration.Auto("IPAddress")
                        };
            }
        }
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "DocumentAccessLogID" }; } }

    }
}
