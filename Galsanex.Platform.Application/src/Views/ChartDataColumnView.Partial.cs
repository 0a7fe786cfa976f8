/*
 * Declares the persisted and displayed fields of a chart data column view, then derives
 * chart-scoped variants of the generic grid, new, edit and delete screens. The ForChart,
 * NewForChart and EditForChart getters start from RunAdjustment of the matching base state and set
 * Command and LayoutCommand. The LayoutCommand must match the LayoutCommand of the companion
 * ...Form getter (for example FORCHART pairs with FORCHARTFORM). DeleteForChart sets only a
 * Command. The chart-scoped grid is rewired so its context menu, double-click and toolbar invoke
 * these chart variants instead of the generic New, Edit and Delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Platform.Application.Data;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public partial class ChartDataColumnView : CrudViewBaseSimple<ChartDataColumn, ChartDataColumn.Full, ChartDataColumn.App, tw_ChartDataColumn, Guid>
    {
        /// <summary>
        /// Key generated automatically on new records and kept disabled and hidden. It is still
        /// listed in GridColumns with width 0 and sent as a new-form additional data field, so the
        /// value travels with each record without being shown.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Auto)]
        [IsRequired]
        [NiceName("Chart Data Column")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Hidden]
        public virtual Guid ChartDataColumnID { get; set; }

        /// <summary>
        /// Foreign key to Chart, chosen through the chart picklist as a value-and-name JSON pair.
        /// The attribute names ChartTitle, the property below, as the field that holds the chart's
        /// Title for display.
        /// </summary>
        [PicklistField(PicklistName = typeof(Chart.ChartPickList), Mode = PicklistMode.ValueAndNameJson)]
        [ForeignKey(typeof(Chart), "Title", "ChartTitle", "Chart")]
        [IsRequired]
        [NiceName("Chart")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ChartID { get; set; }

        /// <summary>
        /// Display-only companion of ChartID. It is dropped from the chart-scoped grid and added to
        /// the edit form's additional data fields.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Chart")]
        public string ChartTitle { get; set; }


        /// <summary>
        /// New records start with an empty string, and the value is limited to 100 characters.
        /// DataColumnTitle in the other half of this class resolves this value to a readable title.
        /// </summary>
        [IsRequired]
        [NiceName("Data Column")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [ChartDataColumnsPickList]
        public virtual string DataColumnID { get; set; }

        [NiceName("Override Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string OverrideTitle { get; set; }

        /// <summary>
        /// Rows sort ascending on this value by default, through GridInitialSort.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// Stamped with the current time on new records and not editable. Modified below follows
        /// the same rule.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Chart-scoped grid state. Rows are loaded through ChartDataColumn.App.GetByChartID, with
        /// ChartID named as the matching property, instead of the generic grid query.
        /// </summary>
        public virtual StateConfiguration ForChart
        {
            get
            {
                var config = RunAdjustment(this.Grid);
                config.Command = "FORCHART";
                config.LayoutCommand = "FORCHARTFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(ChartDataColumn.App), "GetByChartID");
                config.OperatingOnTypeMatchPropertyName = "ChartID";
                return config;
            }
        }

        public virtual LayoutConfiguration ForChartForm
        {
            get
            {
                var form = RunAdjustment(this.GridForm);

                form.LayoutCommand = "FORCHARTFORM";

                // Only grid items are rewritten. Delete becomes DeleteForChart titled Remove, and
                // double-click opens EditForChart. A new EditForChart entry is inserted after
                // Edit. The original Edit entry is kept and only retitled. The inserted entry's
                // PropertyName is EditForChart, so the later retitle of "Edit" leaves it alone.
                form.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("ChartTitle");
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForChart";
                                x.Title = "Remove";
                                return x;
                            }
                        );
                        grid.DoubleClickPropertyName = "EditForChart";
                        grid.ContextMenu.InsertAfter(
                            x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration { PropertyName = "EditForChart", Title = "Edit " }
                        );
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            }
                        );
                        return grid;
                    }
                    );
                    
                // The toolbar's New and Delete are pointed at the chart variants. AdjustGridSort
                // runs only when no initial sort is already set, so an existing sort is kept.
                form.TopToolbar.ChangePropertyName("New", "NewForChart");
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForChart");

                form.Label = LabelConfiguration.TextOnly("Chart Data Columns");

                // The bottom toolbar may be absent, so it is null-checked before the Tree item is
                // removed.
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        /// <summary>
        /// Handlebars-style header that shows the Title of __view. NewForChartForm inserts it as
        /// the first item by referring to this property's name.
        /// </summary>
        [TemplateField]
        public string NewForChartTemplate
        {
            get
            {
                return
@"<div class='tw-info-header'>Add Chart Data Column to Chart <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Chart-scoped new state. It inherits the generic New setup and shows only the add-new
        /// icon, because the label text is null.
        /// </summary>
        public virtual StateConfiguration NewForChart
        {
            get
            {
                var config = RunAdjustment(this.New);
                config.Command = "NEWFORCHART";
                config.LayoutCommand = "NEWFORCHARTFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }

        public virtual LayoutConfiguration NewForChartForm
        {
            get
            {
                // ChartID is removed from this form because the chart is already fixed by the
                // screen this form is opened from.
                var config = RunAdjustment(this.NewForm);

                var map = new ParameterMap("ChartDataColumnTitle", "ChartDataColumnTitle");

                config.LayoutCommand = "NEWFORCHARTFORM";
                config.Items.RemoveBy("ChartID");
                config.Label.Text = "Add Chart Data Column to Chart";
                config.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForChartTemplate"));
                // An item named ChartDataColumnID is swapped for a Grid2 fieldset that holds only
                // that field, sized Anchor95, under a find-or-create label.
                config.Items.ReplaceBy(x => x.PropertyName == "ChartDataColumnID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Chart Data Column or create a new one..."),
                        Layout = FieldSetLayout.Grid2,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("ChartDataColumnID").
                                WithSize(SizeConfiguration.Anchor95)
                        }
                    });
                // Save-and-continue is replaced by save-and-new, and Enter is bound to it, so
                // several columns can be added in a row.
                config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                config.TopToolbar.SetEnter("SaveNewAndNew");
                config.FocusPropertyName = FirstFocusableField(config.Items);
                return config;
            }
        }
        public virtual StateConfiguration EditForChart
        {
            get
            {
                var config = RunAdjustment(this.Edit);
                config.Command = "EDITFORCHART";
                config.LayoutCommand = "EDITFORCHARTFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }

        /// <summary>
        /// Like the new form, it hides ChartID. It marks the focus field with MarkFirstFocusField
        /// rather than assigning FocusPropertyName.
        /// </summary>
        public virtual LayoutConfiguration EditForChartForm
        {
            get
            {
                var config = RunAdjustment(this.EditForm);
                config.LayoutCommand = "EDITFORCHARTFORM";
                config.Items.RemoveBy("ChartID");
                MarkFirstFocusField(config.Items);
                return config;
            }
        }

        /// <summary>
        /// Delete action used by the rewired context menu and toolbar. Its "Remove" label matches
        /// the context menu title set in ForChartForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForChart
        {
            get
            {
                var config = RunAdjustment(this.Delete);
                config.Command = "DELETEFORCHART";
                config.Label.Text = "Remove";
                return config;
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // ChartDataColumnID and ChartID are listed with width 0. The other columns get
                // 120.
                return new FastColumnList
                {
                    { "ChartDataColumnID", 0 },
                    { "ChartTitle", 120 },
                    { "ChartID", 0 },
                    { "DataColumnID", 120 },
                    { "OverrideTitle", 120 },
                    { "Order", 120 }
                };
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Chart Data Columns";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "Order",
                    Direction = SortDirection.Ascending
                };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Chart Data Column";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Fields come from OverrideNewFormItems when it is set, otherwise from the
                // adjusted NewFormFields. The modifiable fieldset keyed on ChartDataColumnID is
                // then appended.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(GetModifiableFieldset("ChartDataColumnID"));
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Audit fields and ChartTitle are appended only if absent, so no name repeats.
                // With the current NewFormAdditionalDataFields the result is ChartDataColumnID,
                // Created, CreatedBy, Modified, ModifiedBy, ChartTitle.
                var additionalDataFields = NewFormAdditionalDataFields;
                List<string> fields = additionalDataFields.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                if (!fields.Contains("ChartTitle")) fields.Add("ChartTitle");
                additionalDataFields = fields.ToArray();
                return additionalDataFields;
            }
        }





        public override string NewFormTitle
        {
            get
            {
                return "Add Chart Data Column";
            }
        }

        /// <summary>
        /// nameof keeps these field names tied to the property names if a property is renamed.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(ChartID)),
                    FieldConfiguration.Auto(nameof(DataColumnID)),
                    FieldConfiguration.Auto(nameof(OverrideTitle)),
                    FieldConfiguration.Auto(nameof(Order))
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]
                {
                    nameof(ChartDataColumnID)
                };
            }
        }


    }
}
