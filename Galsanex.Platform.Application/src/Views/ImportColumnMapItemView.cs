/*
 * Defines how import column map items are shown and edited: attributes on each property describe
 * the field, and the overridden properties build the grid columns and the new and edit forms. A
 * second set of configurations (the ForImportColumnMap, NewForImportColumnMap,
 * EditForImportColumnMap and DeleteForImportColumnMap members) reuses the base Grid, GridForm,
 * New, NewForm, Edit, EditForm and Delete configurations for items listed under one parent import
 * column map. Each one gets a base configuration from RunAdjustment and changes it inside the
 * lambda passed to Tee. These states and layouts are linked only by their command strings, so a
 * string changed in one place must be changed in the other.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using System.Linq;
using Galsanex.Common.Lib.Data;
using System;

namespace Galsanex.Platform.Application.Views 
{ 
    public class ImportColumnMapItemView : CrudViewBaseSimple<ImportColumnMapItem, ImportColumnMapItem.Full, ImportColumnMapItem.App, tw_ImportColumnMapItem, Guid>
    {
        /// <summary>
        /// Width of the parent-title column, used in GridColumns.
        /// </summary>
        protected const int ForImportColumnMapImportColumnMapTitleWidth = 120;
        /// <summary>
        /// Loads rows through ImportColumnMapItem.App.GetByImportColumnMapID and matches them on
        /// ImportColumnMapID. Its LayoutCommand must equal the one set in ForImportColumnMapForm.
        /// </summary>
        public virtual StateConfiguration ForImportColumnMap { get { return RunAdjustment(Grid).Tee(a => { a.Command = "FORIMPORTCOLUMNMAP"; a.LayoutCommand = "FORIMPORTCOLUMNMAPFORM"; a.Method = MethodConfiguration.MethodInvoke(typeof(ImportColumnMapItem.App), nameof(ImportColumnMapItem.App.GetByImportColumnMapID)); a.OperatingOnTypeMatchPropertyName = nameof(ImportColumnMapID); }); } }
        /// <summary>
        /// Drops the parent-title column from the grid. Points the context-menu Delete entry and
        /// the Delete toolbar button at DeleteForImportColumnMap, and sends double-click to
        /// EditForImportColumnMap. The new "Edit " entry is found by PropertyName "Edit", so
        /// changing the title of the existing Edit entry afterwards does not affect it. The sort is
        /// set only when none exists, and the Tree button is removed only when there is a bottom
        /// toolbar.
        /// </summary>
        public virtual LayoutConfiguration ForImportColumnMapForm { get { return RunAdjustment(GridForm).Tee(b => { b.LayoutCommand = "FORIMPORTCOLUMNMAPFORM"; b.Items.ChangeBy(a => a is GridConfiguration, a => { ((GridConfiguration)a).ColumnSetup.RemoveBy("ImportColumnMapTitle"); ((GridConfiguration)a).ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForImportColumnMap"; x.Title = "Remove"; return x; });((GridConfiguration)a).DoubleClickPropertyName = "EditForImportColumnMap"; ((GridConfiguration)a).ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForImportColumnMap", Title = "Edit " });  ((GridConfiguration)a).ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });  return a; }); b.TopToolbar.ChangePropertyName("New", "NewForImportColumnMap"); if (b.InitialSort == null) AdjustGridSort(b); b.TopToolbar.ChangePropertyName("Delete", "DeleteForImportColumnMap"); b.Label = LabelConfiguration.TextOnly("Import Column Map Items"); if (b.BottomToolbar != null) b.BottomToolbar.RemoveBy("Tree"); b.FocusPropertyName = FirstFocusableField(b.Items); }); } }

        /// <summary>
        /// Disabled, so users cannot edit it; new records get the creation date.
        /// </summary>
        [IsRequired] 
        [NiceName("Created")] 
        [Sortable] 
        [NewValue(NewValue.SpecialValue.CreationDate)] 
        [DataField] 
        [DoNotEncode] 
        [Disabled] 
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [Disabled] 
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// New records are also given the creation date here, not a separate value.
        /// </summary>
        [IsRequired] 
        [NiceName("Modified")] 
        [Sortable] 
        [NewValue(NewValue.SpecialValue.CreationDate)] 
        [DataField] 
        [DoNotEncode] 
        [Disabled] 
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [Disabled] 
        public virtual Guid? ModifiedBy { get; set; }

    
        /// <summary>
        /// The primary key is hidden and disabled but is still carried in the grid at width 0 and
        /// in the forms through NewFormAdditionalDataFields.
        /// </summary>
        [NiceName("Import Column Map Item")] 
        [PrimaryKey] 
        [NewValue(NewValue.SpecialValue.MagicGuid)] 
        [IsRequired] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [Hidden] 
        [Disabled] 
        public virtual Guid ImportColumnMapItemID { get; set; }

        /// <summary>
        /// Foreign key to ImportColumnMap, shown through ImportColumnMapTitle. The per-map new and
        /// edit forms remove it because the parent is already known.
        /// </summary>
        [NiceName("Import Column Map")] 
        [PicklistField(PicklistName = typeof(ImportColumnMap.ImportColumnMapPickList), Mode = PicklistMode.View)] 
        [ForeignKey(typeof(ImportColumnMap), "Title", "ImportColumnMapTitle", "Import Column Map")] 
        [IsRequired] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        public virtual Guid ImportColumnMapID { get; set; }

        /// <summary>
        /// Display text for the parent. The per-map grid removes this column, and the edit form
        /// receives it as an extra data field.
        /// </summary>
        [NiceName("Import Column Map")] 
        [Searchable] 
        [Sortable] 
        [DataField] 
        public string ImportColumnMapTitle { get; set; }

        /// <summary>
        /// Required, at most 1000 characters, and new records start with an empty string.
        /// </summary>
        [NiceName("Incoming Column Name")] 
        [StringLength(1000)] 
        [IsRequired] 
        [Searchable] 
        [Sortable] 
        [DataField] 
        [DoNotEncode]
        [NewValue("")] 
        public virtual string IncomingColumnName { get; set; }

        /// <summary>
        /// Chosen from ImportColumnNamesPickList in select mode; this field is not marked required.
        /// </summary>
        [NiceName("Map To Column Name")] 
        [StringLength(1000)] 
        [PicklistField(PicklistName = typeof(ImportColumnNamesPickList), Mode = PicklistMode.Select)] 
        [Searchable] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [NewValue("")] 
        public virtual string MapToColumnName { get; set; }

        [NiceName("Transformation")] 
        [StringLength(100)] 
        [Searchable] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        [NewValue("")] 
        public virtual string Transformation { get; set; }

        /// <summary>
        /// GridInitialSort sorts on this field in ascending order.
        /// </summary>
        [NiceName("Order")] 
        [IsRequired] 
        [Searchable] 
        [Sortable] 
        [DataField] 
        [DoNotEncode] 
        public virtual int Order { get; set; }


        /// <summary>
        /// The ID columns are added with width 0, and the visible columns get their widths here.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns { get { var columns = new FastColumnList(); columns.Add("ImportColumnMapItemID", 0); columns.Add("ImportColumnMapTitle", ForImportColumnMapImportColumnMapTitleWidth); columns.Add("ImportColumnMapID", 0); columns.Add("IncomingColumnName", 120); columns.Add("MapToColumnName", 120); columns.Add("Transformation", 120); columns.Add("Order", 120); return columns; } }
        public override string GridLabelText { get { return "Import Column Map Items"; } }
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending }; } }
        public override string EditFormTitle { get { return "Edit Import Column Map Item"; } }
        /// <summary>
        /// Starts from OverrideNewFormItems if it is set, or from the adjusted NewFormFields
        /// otherwise, then appends a modifiable fieldset for the ID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields { get { var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); items.Add(GetModifiableFieldset("ImportColumnMapItemID")); return items; } }
        /// <summary>
        /// Adds the audit fields and the parent title to the new-form extras, skipping any that are
        /// already there so none appears twice. For example, [ImportColumnMapItemID] becomes six
        /// entries.
        /// </summary>
        public override string[] EditFormAdditionalDataFields { get { var fields = NewFormAdditionalDataFields; var list = fields.ToList(); if(!list.Contains("Created")) list.Add("Created"); if(!list.Contains("CreatedBy")) list.Add("CreatedBy"); if(!list.Contains("Modified")) list.Add("Modified"); if(!list.Contains("ModifiedBy")) list.Add("ModifiedBy");  if(!list.Contains("ImportColumnMapTitle")) list.Add("ImportColumnMapTitle");  fields = list.ToArray(); return fields; } }
        public override string NewFormTitle { get { return "Add Import Column Map Item"; } }
        /// <summary>
        /// The parent ID comes first here; the per-map new form removes it.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("ImportColumnMapID"), FieldConfiguration.Auto("IncomingColumnName"), FieldConfiguration.Auto("MapToColumnName"), FieldConfiguration.Auto("Transformation"), FieldConfiguration.Auto("Order") }; } }
        /// <summary>
        /// Only the ID is sent with the new form beyond its visible fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { nameof(ImportColumnMapItemID) }; } }
        /// <summary>
        /// Pairs with NewForImportColumnMapForm through "NEWFORIMPORTCOLUMNMAPFORM", and shows an
        /// icon with no text.
        /// </summary>
        public virtual StateConfiguration NewForImportColumnMap { get { return RunAdjustment(New).Tee(a => { a.Command = "NEWFORIMPORTCOLUMNMAP"; a.LayoutCommand = "NEWFORIMPORTCOLUMNMAPFORM"; a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); }); } }
        /// <summary>
        /// Removes the parent field and puts the template header first. Replaces the ID field with
        /// a vertical fieldset so the user can pick an existing item or create one. Swaps
        /// SaveNewAndContinue for SaveNewAndNew and binds Enter to it, so several items can be
        /// added in a row.
        /// </summary>
        public virtual LayoutConfiguration NewForImportColumnMapForm { get { return RunAdjustment(NewForm).Tee(b => { var map = new ParameterMap("ImportColumnMapItemTitle", "ImportColumnMapItemTitle"); b.LayoutCommand = "NEWFORIMPORTCOLUMNMAPFORM"; b.Items.RemoveBy(nameof(ImportColumnMapID)); b.Label.Text = "Add Import Column Map Item to Import Column Map"; b.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForImportColumnMapTemplate")); b.Items.ReplaceBy(x => x.PropertyName == "ImportColumnMapItemID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Import Column Map Item or create a new one..."), Layout = FieldSetLayout.Vertical, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(ImportColumnMapItemID)).WithSize(SizeConfiguration.Anchor95) } } ); b.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew"); b.TopToolbar.SetEnter("SaveNewAndNew");  b.FocusPropertyName = FirstFocusableField(b.Items); }); } }
        public virtual StateConfiguration EditForImportColumnMap { get { return RunAdjustment(Edit).Tee(a => { a.Command = "EDITFORIMPORTCOLUMNMAP"; a.LayoutCommand = "EDITFORIMPORTCOLUMNMAPFORM"; a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); }); } }
        /// <summary>
        /// Removes the parent field because the parent is fixed in this context, then sets focus on
        /// the first field.
        /// </summary>
        public virtual LayoutConfiguration EditForImportColumnMapForm { get { return RunAdjustment(EditForm).Tee(b => { b.LayoutCommand = "EDITFORIMPORTCOLUMNMAPFORM"; b.Items.RemoveBy(nameof(ImportColumnMapID)); MarkFirstFocusField(b.Items); }); } }

        /// <summary>
        /// The same delete action, relabelled "Remove" and given its own command.
        /// </summary>
        public virtual ActionConfiguration DeleteForImportColumnMap { get { return RunAdjustment(Delete).Tee(a => { a.Command = "DELETEFORIMPORTCOLUMNMAP"; a.Label.Text = "Remove"; }); } }

        /// <summary>
        /// Handlebars-style template that shows the Title of __view in bold in the header;
        /// NewForImportColumnMapForm inserts it as its first item.
        /// </summary>
        [TemplateField] 
        public string NewForImportColumnMapTemplate { get { return "<div class='tw-info-header'>Add Import Column Map Item to Import Column Map <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

    }
}
