/*
 * Admin view for import log line items, giving a grid with new, edit and delete forms. The
 * attributed properties at the top declare each data field: its label, whether it is required or
 * sortable, and how a new value is seeded. The generic base view supplies the default Grid, New,
 * Edit and Delete configurations, and the overrides at the bottom feed it columns, titles and form
 * fields. Two parallel regions reshape those defaults for when line items are listed under one
 * import log or under one import result type. In each region, the state's LayoutCommand must equal
 * the LayoutCommand its form sets, so those strings must change together.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Linq;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.UI;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The type arguments give the entity, its Full and App types, the data table and a Guid key,
    /// which matches ImportLogLineItemID, the property marked PrimaryKey.
    /// </summary>
    public class ImportLogLineItemView : CrudViewBaseSimple<ImportLogLineItem, ImportLogLineItem.Full, ImportLogLineItem.App, Data.tw_ImportLogLineItem, System.Guid>
    {
        /// <summary>
        /// Names the sort column by property name; RowNumber orders the line items by their row
        /// number.
        /// </summary>
        public override string GridInitialSortProperty
        {
            get { return "RowNumber"; }
        }

        /* IMPORT LOG LINE ITEM ID */
        [NewValue(NewValue.SpecialValue.Guid)]
        [PrimaryKey]
        [IsRequired]
        [NiceName("Import Log Line Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ImportLogLineItemID { get; set; }

        /* IMPORT LOG ID */
        [PicklistField(PicklistName = typeof(ImportLog.ImportLogPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(ImportLog), "Filename", "ImportLogTitle", "Import Log")]
        [IsRequired]
        [NiceName("Import Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ImportLogID { get; set; }

        /// <summary>
        /// Display partner of ImportLogID: the ForeignKey attribute above names this property as
        /// the target for the import log's Filename column. That text is searchable, while the Guid
        /// is not.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Import Log")]
        public string ImportLogTitle { get; set; }

        /* IMPORT RESULT TYPE ID */
        [PicklistField(PicklistName = typeof(ImportResultType.ImportResultTypePickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(ImportResultType), "Title", "ImportResultTypeTitle", "Import Result Type")]
        [IsRequired]
        [NiceName("Import Result Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ImportResultTypeID { get; set; }

        /// <summary>
        /// Display partner of ImportResultTypeID: the ForeignKey attribute names this property as
        /// the target for the result type's Title column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Import Result Type")]
        public string ImportResultTypeTitle { get; set; }

        /* ROW NUMBER */
        [IsRequired]
        [NiceName("Row Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int RowNumber { get; set; }

        /* ROW DATA */
        [IsRequired]
        [NiceName("Row Data")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string RowData { get; set; }

        /* CREATED */
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Created)]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual DateTime Created { get; set; }

        /* CREATED BY */
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /* MODIFIED */
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Created)]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual DateTime Modified { get; set; }
        
        /* MODIFIED BY */
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }


        #region ImportLog Resources


        /// <summary>
        /// Grid state for the line items of one import log. It starts from the base Grid state and
        /// gets its own command and layout command; the layout command ties it to ForImportLogForm.
        /// Rows are loaded by GetByImportLogID on the App type.
        /// </summary>
        public virtual StateConfiguration ForImportLog
        {
            get
            {
                // RunAdjustment is applied to the base Grid state first, so the settings below are
                // laid on top of the default grid.
                var configuration = RunAdjustment(Grid);

                configuration.Command = "FORIMPORTLOG";
                configuration.LayoutCommand = "FORIMPORTLOGFORM";

                // The loader is named by a string, so renaming GetByImportLogID on the App type is
                // not caught by the compiler.
                configuration.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(ImportLogLineItem.App), "GetByImportLogID");
                // ImportLogID is the property of this view that is matched against the import log
                // being operated on, which limits the grid to that log's rows.
                configuration.OperatingOnTypeMatchPropertyName = "ImportLogID";

                return configuration;
            }
        }


        /// <summary>
        /// Layout for the ForImportLog state. It reshapes the base grid form so that every new,
        /// edit and delete action from it goes through the ForImportLog variants.
        /// </summary>
        public virtual LayoutConfiguration ForImportLogForm
        {
            get
            {
                var configuration = RunAdjustment(GridForm);

                configuration.LayoutCommand = "FORIMPORTLOGFORM";


                // The first lambda picks out each item that is a GridConfiguration, and the second
                // returns its replacement, which here is the same grid after it has been changed
                // in place.
                configuration.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = (GridConfiguration)a;

                        // Every row in this grid belongs to the same import log, so the import log
                        // title column is removed.
                        grid.ColumnSetup.RemoveBy("ImportLogTitle");

                        // The Delete menu entry is pointed at DeleteForImportLog and relabelled
                        // Remove, matching that action's label.
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForImportLog";
                                x.Title = "Remove";
                                return x;
                            });

                        // Double-clicking a row opens the scoped edit state rather than the plain
                        // Edit state.
                        grid.DoubleClickPropertyName = "EditForImportLog";
                        // The new entry is inserted after Edit before Edit is retitled. Its
                        // PropertyName is EditForImportLog, not Edit, so the ChangeBy below
                        // retitles only the original entry.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForImportLog", Title = "Edit " });
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            }
                        );

                        return grid;
                    });

                // The toolbar's New and Delete buttons are rerouted to the scoped states so they
                // stay within this import log.
                configuration.TopToolbar.ChangePropertyName("New", "NewForImportLog");
                // A fallback sort is applied only when the base form supplied none, so an existing
                // InitialSort is kept.
                if (configuration.InitialSort == null) AdjustGridSort(configuration);
                configuration.TopToolbar.ChangePropertyName("Delete", "DeleteForImportLog");

                configuration.Label = LabelConfiguration.TextOnly("Import Log Line Items");

                // Some layouts have no bottom toolbar, so the Tree entry is removed only when a
                // bottom toolbar exists.
                if (configuration.BottomToolbar != null) configuration.BottomToolbar.RemoveBy("Tree");

                // Focus is set after the items have been changed, so it is based on the final list
                // of fields.
                configuration.FocusPropertyName = FirstFocusableField(configuration.Items);

                return configuration;
            }
        }


        /// <summary>
        /// Header shown at the top of NewForImportLogForm. It reads Filename from the __view object
        /// in the template data so the header names the parent import log.
        /// </summary>
        [TemplateField]
        public string NewForImportLogTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Import Log Line Item to Import Log <b>{{#with __view}}{{Filename}}{{/with}}</b></div>";
            }
        }


        /// <summary>
        /// New state for adding a line item under one import log; its layout command selects
        /// NewForImportLogForm.
        /// </summary>
        public virtual StateConfiguration NewForImportLog
        {
            get
            {
                var configuration = RunAdjustment(New);

                configuration.Command = "NEWFORIMPORTLOG";
                configuration.LayoutCommand = "NEWFORIMPORTLOGFORM";

                // A null text with the addnew icon makes the button show only its icon.
                configuration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return configuration;
            }
        }


        /// <summary>
        /// New-item layout used under one import log. It drops the parent field, adds the template
        /// header and changes the save buttons.
        /// </summary>
        public virtual LayoutConfiguration NewForImportLogForm
        {
            get
            {
                var configuration = RunAdjustment(NewForm);
                var mapping = new ParameterMap(
                    "ImportLogLineItemTitle", "ImportLogLineItemTitle");

                configuration.LayoutCommand = "NEWFORIMPORTLOGFORM";

                // ImportLogID is removed because this form is opened from within one import log's
                // grid.
                configuration.Items.RemoveBy("ImportLogID");

                configuration.Label.Text = "Add Import Log Line Item to Import Log";
                // InsertAt(0) puts the template header above all the other fields.
                configuration.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForImportLogTemplate"));

                // If an item for ImportLogLineItemID is in the list, it is replaced by an anchored
                // field set holding that same field at Anchor95 size, under a find-or-create
                // label.
                configuration.Items.ReplaceBy(
                    x => x.PropertyName == "ImportLogLineItemID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Import Log Line Item or create a new one..."),
                        Layout = FieldSetLayout.Anchor,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("ImportLogLineItemID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );

                // Save-and-continue becomes save-and-new, and Enter is bound to it, so several
                // line items can be entered in a row for the same import log.
                configuration.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                configuration.TopToolbar.SetEnter("SaveNewAndNew");

                configuration.FocusPropertyName = FirstFocusableField(configuration.Items);

                return configuration;
            }
        }


        /// <summary>
        /// Edit state opened from the scoped grid's double-click or its EditForImportLog menu
        /// entry.
        /// </summary>
        public virtual StateConfiguration EditForImportLog
        {
            get
            {
                var configuration = RunAdjustment(Edit);

                configuration.Command = "EDITFORIMPORTLOG";
                configuration.LayoutCommand = "EDITFORIMPORTLOGFORM";

                configuration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return configuration;
            }
        }


        /// <summary>
        /// Edit layout used under one import log. ImportLogID is removed so the line item can't be
        /// moved to another log from here.
        /// </summary>
        public virtual LayoutConfiguration EditForImportLogForm
        {
            get
            {
                var configuration = RunAdjustment(EditForm);

                configuration.LayoutCommand = "EDITFORIMPORTLOGFORM";

                configuration.Items.RemoveBy("ImportLogID");
                // Focus is marked after the removal so it does not land on the field that was
                // taken out.
                MarkFirstFocusField(configuration.Items);

                return configuration;
            }
        }


        /// <summary>
        /// Delete action named by the scoped grid's menu and toolbar; it gets its own command and
        /// the label Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForImportLog
        {
            get
            {
                var configuration = RunAdjustment(Delete);

                configuration.Command = "DELETEFORIMPORTLOG";
                configuration.Label.Text = "Remove";

                return configuration;
            }
        }
        #endregion


        #region ImportResultType Resources


        /// <summary>
        /// Same pattern as ForImportLog, but it is keyed on ImportResultTypeID and loads rows
        /// through GetByImportResultTypeID.
        /// </summary>
        public virtual StateConfiguration ForImportResultType
        {
            get
            {
                var configuration = RunAdjustment(Grid);

                configuration.Command = "FORIMPORTRESULTTYPE";
                configuration.LayoutCommand = "FORIMPORTRESULTTYPEFORM";

                configuration.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(ImportLogLineItem.App), "GetByImportResultTypeID");
                configuration.OperatingOnTypeMatchPropertyName = "ImportResultTypeID";

                return configuration;
            }
        }


        /// <summary>
        /// Mirrors ForImportLogForm: it hides the result type title column and routes new, edit and
        /// delete to the ForImportResultType variants.
        /// </summary>
        public virtual LayoutConfiguration ForImportResultTypeForm
        {
            get
            {
                var configuration = RunAdjustment(GridForm);

                configuration.LayoutCommand = "FORIMPORTRESULTTYPEFORM";


                configuration.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = (GridConfiguration)a;

                        // All rows share one result type, so its title column is removed.
                        grid.ColumnSetup.RemoveBy("ImportResultTypeTitle");

                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForImportResultType";
                                x.Title = "Remove";
                                return x;
                            });

                        grid.DoubleClickPropertyName = "EditForImportResultType";
                        // As in the import log region, the new entry is inserted before Edit is
                        // retitled, and its different PropertyName keeps it out of the retitle.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForImportResultType", Title = "Edit " });
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            }
                        );

                        return grid;
                    });

                configuration.TopToolbar.ChangePropertyName("New", "NewForImportResultType");
                // The fallback sort runs only when no InitialSort came from the base form.
                if (configuration.InitialSort == null) AdjustGridSort(configuration);
                configuration.TopToolbar.ChangePropertyName("Delete", "DeleteForImportResultType");

                configuration.Label = LabelConfiguration.TextOnly("Import Log Line Items");

                if (configuration.BottomToolbar != null) configuration.BottomToolbar.RemoveBy("Tree");

                configuration.FocusPropertyName = FirstFocusableField(configuration.Items);

                return configuration;
            }
        }


        /// <summary>
        /// Header for NewForImportResultTypeForm. It reads Title, not Filename, from __view because
        /// the parent here is a result type.
        /// </summary>
        [TemplateField]
        public string NewForImportResultTypeTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Import Log Line Item to Import Result Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }


        /// <summary>
        /// New state for adding a line item under one result type; its layout command selects
        /// NewForImportResultTypeForm.
        /// </summary>
        public virtual StateConfiguration NewForImportResultType
        {
            get
            {
                var configuration = RunAdjustment(New);

                configuration.Command = "NEWFORIMPORTRESULTTYPE";
                configuration.LayoutCommand = "NEWFORIMPORTRESULTTYPEFORM";

                configuration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return configuration;
            }
        }


        /// <summary>
        /// Mirrors NewForImportLogForm, but removes ImportResultTypeID and uses the result type
        /// header.
        /// </summary>
        public virtual LayoutConfiguration NewForImportResultTypeForm
        {
            get
            {
                var configuration = RunAdjustment(NewForm);
                var mapping = new ParameterMap(
                    "ImportLogLineItemTitle", "ImportLogLineItemTitle");

                configuration.LayoutCommand = "NEWFORIMPORTRESULTTYPEFORM";

                // The result type comes from the surrounding grid, so its field is removed from
                // the form.
                configuration.Items.RemoveBy("ImportResultTypeID");

                configuration.Label.Text = "Add Import Log Line Item to Import Result Type";
                configuration.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForImportResultTypeTemplate"));

                configuration.Items.ReplaceBy(
                    x => x.PropertyName == "ImportLogLineItemID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Import Log Line Item or create a new one..."),
                        Layout = FieldSetLayout.Anchor,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("ImportLogLineItemID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );

                // Enter and the toolbar both use save-and-new, as in the import log form.
                configuration.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                configuration.TopToolbar.SetEnter("SaveNewAndNew");

                configuration.FocusPropertyName = FirstFocusableField(configuration.Items);

                return configuration;
            }
        }


        /// <summary>
        /// Edit state reached from the result type grid's double-click or its menu entry.
        /// </summary>
        public virtual StateConfiguration EditForImportResultType
        {
            get
            {
                var configuration = RunAdjustment(Edit);

                configuration.Command = "EDITFORIMPORTRESULTTYPE";
                configuration.LayoutCommand = "EDITFORIMPORTRESULTTYPEFORM";

                configuration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return configuration;
            }
        }


        /// <summary>
        /// ImportResultTypeID is removed before focus is marked, so the result type can't be
        /// changed here and focus skips that field.
        /// </summary>
        public virtual LayoutConfiguration EditForImportResultTypeForm
        {
            get
            {
                var configuration = RunAdjustment(EditForm);

                configuration.LayoutCommand = "EDITFORIMPORTRESULTTYPEFORM";

                configuration.Items.RemoveBy("ImportResultTypeID");
                MarkFirstFocusField(configuration.Items);

                return configuration;
            }
        }


        /// <summary>
        /// Delete action used by the result type grid, labelled Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForImportResultType
        {
            get
            {
                var configuration = RunAdjustment(Delete);

                configuration.Command = "DELETEFORIMPORTRESULTTYPE";
                configuration.Label.Text = "Remove";

                return configuration;
            }
        }
        #endregion


        /// <summary>
        /// ID columns get width 0 and stay in the list next to their 120-wide title columns.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var fcl = new FastColumnList();
                fcl.Add("ImportLogLineItemID", 0);
                fcl.Add("ImportLogTitle", 120);
                fcl.Add("ImportLogID", 0);
                fcl.Add("ImportResultTypeTitle", 120);
                fcl.Add("ImportResultTypeID", 0);
                fcl.Add("RowNumber", 120);
                fcl.Add("RowData", 120);
                return fcl;
            }
        }

        public override string GridLabelText
        {
            get { return "" + "Import Log Line Items"; }
        }

        /// <summary>
        /// Default sort is ascending by import log title; the scoped forms call AdjustGridSort only
        /// when this leaves InitialSort null.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "ImportLogTitle", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending }; }
        }

        public override string EditFormTitle
        {
            get { return "Edit Import Log Line Item"; }
        }

        /// <summary>
        /// Edit fields start from OverrideNewFormItems when it is set, otherwise from the adjusted
        /// NewFormFields. A tab is then added holding the line item's actions subview and the
        /// modifiable tab for ImportLogLineItemID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
 
                // The tab is 400 high. The subview shows ImportLogLineItemActionView in its
                // FORIMPORTLOGLINEITEM state for the line item being edited.
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Import Log Line Item Actions", typeof (ImportLogLineItemActionView), "FORIMPORTLOGLINEITEM"),
                        GetModifiableTab("ImportLogLineItemID")
                    }
                });

                return fields;
            }
        }

        /// <summary>
        /// Builds on the new form's extra fields and adds the audit and title fields, each only if
        /// it is not already listed.
        /// </summary>
        public override string[] EditFormAdditionalDataFields {
            get {
                var additional = NewFormAdditionalDataFields;

                var list = additional.ToList();
                // With the default NewFormAdditionalDataFields of ImportLogLineItemID, the result
                // has seven entries: ImportLogLineItemID, Created, CreatedBy, Modified,
                // ModifiedBy, ImportLogTitle, ImportResultTypeTitle.
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains(@"ImportLogTitle")) list.Add(@"ImportLogTitle");
                if (!list.Contains(@"ImportResultTypeTitle")) list.Add(@"ImportResultTypeTitle");
                additional = list.ToArray();

                return additional;
            } 
        }

        public override string NewFormTitle
        {
            get { return "Add Import Log Line Item"; }
        }

        /// <summary>
        /// The only user-entered fields. The key, the created and modified values and the titles
        /// are not listed; the attributes and the additional data fields handle them.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ImportLogID"),
                    FieldConfiguration.Auto("ImportResultTypeID"),
                    FieldConfiguration.Auto("RowNumber"),
                    FieldConfiguration.Auto("RowData")
                };
            }
        }

        /// <summary>
        /// The key is sent as extra data rather than as a form item, and
        /// EditFormAdditionalDataFields builds on this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new[] {"ImportLogLineItemID"}; }
        }
    }
}
