/*
 * Defines the admin view for chart date range records. Attributed properties declare each stored
 * field and how grids and forms treat it. A computed description turns the selection type and its
 * date inputs into one line of text. Paired states and layouts scope the list to one chart or one
 * super term. Each builds on a base state or layout via RunAdjustment and then renames commands,
 * toolbar buttons and context menu entries to the scoped variants. Each state's LayoutCommand must
 * equal the LayoutCommand its paired layout sets (FORCHART opens FORCHARTFORM), and edit forms
 * reuse the new-form layout.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Fields = Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Data;
using Galsanex.Platform.Application.Data;



namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Typed over the ChartDateRange record, its Full and App nested types, tw_ChartDateRange and a
    /// Guid key, which matches the Guid ChartDateRangeID marked as primary key below.
    /// </summary>
    public class ChartDateRangeView : CrudViewBaseSimple<ChartDateRange, ChartDateRange.Full, ChartDateRange.App, tw_ChartDateRange, Guid>
    {

        /// <summary>
        /// Computed, read-only data field. Each value is read through GetFromTransformObject by
        /// property name rather than from this view's own properties, so the text follows whatever
        /// object that helper exposes.
        /// </summary>
        [DataField]
        [NiceName("Description")]
        public string GridDescription
        {
            get
            {

                // Branches use exact, case-sensitive equality with the same strings the new form's
                // data awareness uses. Any other value, including null, falls through to an empty
                // string.
                string sel_type = GetFromTransformObject<string>(nameof(SelectionType));
                if (sel_type == "Overall") return "Overall";
                else if (sel_type == "As Of") return "As-Of " + GetFromTransformObject<string>(nameof(AsOfDate));
                else if (sel_type == "Since") return "Since " + GetFromTransformObject<string>(nameof(SinceDate));
                else if (sel_type == "Date Difference")
                {
                    // Each count is nullable. A null or zero count is left out of the text.
                    int? days = GetFromTransformObject<int?>(nameof(DiffDays));
                    int? months = GetFromTransformObject<int?>(nameof(DiffMonths));
                    int? years = GetFromTransformObject<int?>(nameof(DiffYears));

                    // Parts are joined in days, months, years order with ", ". For example, days
                    // 0, months 3 and years 1 give "3 Months, 1 Years", and days 7 alone gives "7
                    // Days".
                    string str = "";
                    if (days.HasValue && days.Value != 0) str = string.Format("{0} Days", days);
                    if (months.HasValue && months.Value != 0)
                    {
                        if (!string.IsNullOrEmpty(str)) str += ", ";
                        str += string.Format("{0} Months", months);
                    }
                    if (years.HasValue && years.Value != 0)
                    {
                        if (!string.IsNullOrEmpty(str)) str += ", ";
                        str += string.Format("{0} Years", years);
                    }

                    // When all three counts are null or zero, the result is "Date Difference:
                    // Today".
                    if (string.IsNullOrEmpty(str)) str = "Today";
                    return "Date Difference: " + str;
                }
                else if (sel_type == "Range")
                {
                    // The dates are stored as strings, so they are printed exactly as stored, with
                    // no parsing or reformatting.
                    string begindate = GetFromTransformObject<string>(nameof(BeginDate));
                    string enddate = GetFromTransformObject<string>(nameof(EndDate));

                    // Only null counts as missing here. Empty strings pass this check and are
                    // formatted as they are.
                    if (begindate != null && enddate != null)
                    {
                        return string.Format("Date Range: {0} to {1}", begindate, enddate);
                    }
                    else return "Date Range: incomplete range detected!";
                }
                else return "";
            }
        }

        /// <summary>
        /// Replaces the generated new-form layout with a hand-built one. It has rows for
        /// title/order and super term/color, a radio group filled from
        /// ChartDateRangeSelectionTypePickList, and date inputs that each appear only when
        /// SelectionType has their value. A new list is built on every read, so EditFormFields can
        /// append to it without changing later reads.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                // ChartID and SelectionMode are not placed in this layout. Each data awareness
                // Value must equal a picklist value for its inputs to become visible.
                var fields = new List<LayoutFieldConfiguration>
                {
                    new Horizontal(new Fields.Horizontal() { nameof(ChartDateRange.Title), nameof(ChartDateRange.Order) }),
                    new Horizontal(new Fields.Horizontal() { nameof(ChartDateRange.SuperTermID), FieldConfiguration.ColorPicker(nameof(ChartDateRange.Color)) }),

                    FieldConfiguration.RadioGroup(nameof(ChartDateRange.SelectionType), "Include Data From:", new RadioGroupConfiguration()
                    {
                        Items = new ChartDateRangeSelectionTypePickList().GetItems(null)
                    }),

                    new Horizontal(new Fields.Horizontal(){ nameof(ChartDateRange.BeginDate), nameof(ChartDateRange.EndDate) })
                    .WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = nameof(ChartDateRange.SelectionType), Value = "Range", Type = DataAwareChangeTypeEnum.Show }),


                    FieldConfiguration.Auto(nameof(ChartDateRange.AsOfDate)).WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = nameof(ChartDateRange.SelectionType), Value = "As Of", Type = DataAwareChangeTypeEnum.Show }),
                    FieldConfiguration.Auto(nameof(ChartDateRange.SinceDate)).WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = nameof(ChartDateRange.SelectionType), Value = "Since", Type = DataAwareChangeTypeEnum.Show }),

                    new Horizontal(new Fields.Horizontal() { nameof(ChartDateRange.DiffDays), nameof(ChartDateRange.DiffMonths), nameof(ChartDateRange.DiffYears) })
                    .WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = nameof(ChartDateRange.SelectionType), Value = "Date Difference", Type = DataAwareChangeTypeEnum.Show })
                };

                return fields;
            }
        }

        /// <summary>
        /// Mutates the given layout in place and returns the same instance. It adds GridDescription
        /// to the layout's data fields and replaces the first grid's column setup.
        /// </summary>
        public LayoutConfiguration ChangeForChartForm(LayoutConfiguration layout)
        {
            // Lists the computed description as a data field of the layout, so the description
            // column added below names a field the layout also requests.
            layout.DataFields.Add(nameof(this.GridDescription));
            var grid = layout.Items.GetFirstGrid();

            // Replaces the whole column setup rather than editing it. Only these five columns
            // remain, with the widths given, and the ID and date columns are dropped.
            grid.ColumnSetup = new List<GridColumnConfiguration>()
            { 
                GridColumnConfiguration.Simple(nameof(ChartDateRange.Order), 50),
                GridColumnConfiguration.Simple(nameof(ChartDateRange.Title), 200),
                GridColumnConfiguration.Simple(nameof(ChartDateRange.SelectionType), 100),
                GridColumnConfiguration.Simple(nameof(ChartDateRange.Color), 60),
                GridColumnConfiguration.Simple(nameof(this.GridDescription), 300)
            };
            return layout;
        }

        //Attributes/properties
        [NewValue(NewValue.SpecialValue.NewGuid)] 
        [IsRequired]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Hidden]
        [NiceName("Chart Date Range")]
        [Sortable]
        [PrimaryKey]
        public virtual Guid ChartDateRangeID { get; set; }

        /// <summary>
        /// Required link to a chart. The ForeignKey attribute names Chart's Title and this view's
        /// ChartTitle property as the display companion, and the picklist shows descriptions
        /// instead of raw Guids.
        /// </summary>
        [PicklistField(PicklistName = typeof(Chart.ChartPickList), Mode = PicklistMode.GetDescription)]
        [ForeignKey(typeof(Chart), "Title", "ChartTitle", "Chart")]
        [IsRequired]
        [DataField]
        [DoNotEncode]
        [NiceName("Chart")]
        [Sortable]
        public virtual Guid ChartID { get; set; }
        /// <summary>
        /// Display companion for ChartID. It is searchable and listed in grids and in the edit
        /// form's extra data fields, and the chart-scoped grid removes its column.
        /// </summary>
        [DataField][Sortable][Searchable]
        [NiceName("Chart")]
        public string ChartTitle { get; set; }

        [IsRequired]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [NiceName("Title")]
        [Sortable]
        [Searchable]
        [StringLength(100)]
        public virtual string Title { get; set;   }

        /// <summary>
        /// Required display order. The default grid sort uses it in ascending order.
        /// </summary>
        [IsRequired]
        [DataField]
        [DoNotEncode]
        [NiceName("Order")]
        [Sortable]
        [Searchable]
        public virtual int Order { get; set;   }

        /// <summary>
        /// Defaults to "Range", so a new record opens with the begin and end date inputs visible.
        /// GridDescription and the form's data awareness both key off this value.
        /// </summary>
        [IsRequired]
        [DataField]
        [DoNotEncode]
        [NewValue("Range")]
        [NiceName("Selection Type")]
        [Sortable]
        [Searchable]
        [ChartDateRangeSelectionTypePickList]
        [StringLength(50)]
        public virtual string SelectionType { get; set;   }

        /// <summary>
        /// Required, with a default from the selection mode picklist. It appears in NewFormFields
        /// and the grid but not in the custom new-form layout.
        /// </summary>
        [IsRequired]
        [DataField]
        [DoNotEncode]
        [NewValue("Went Into Status")]
        [NiceName("Selection Mode")]
        [Sortable]
        [Searchable]
        [ChartDateRangeSelectionModePickList]
        [StringLength(50)]
        public virtual string SelectionMode { get; set;   }

        /// <summary>
        /// Optional, stored as a string of up to 50 characters. The custom new form edits it with a
        /// color picker.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [NiceName("Color")]
        [Sortable]
        [Searchable]
        [StringLength(50)]
        public virtual string Color { get; set;   }

        /// <summary>
        /// Optional link labelled "Academic Year". SuperTermTitle carries its display text, and
        /// ForSuperTerm filters the list by this key.
        /// </summary>
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.GetDescription)]
        [ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Academic Year")]
        [DataField]
        [DoNotEncode]
        [NiceName("Academic Year")]
        [Sortable]
        public virtual Nullable<Guid> SuperTermID { get; set;   }
        /// <summary>
        /// Display companion for SuperTermID. It is added to the edit form's extra data fields, and
        /// the super-term-scoped grid removes its column.
        /// </summary>
        [DataField][Sortable][Searchable]
        [NiceName("Academic Year")]
        public string SuperTermTitle { get; set; }

        /// <summary>
        /// Dates are kept as managed-date strings of up to 50 characters, defaulting to empty.
        /// Begin and end are shown only when SelectionType is "Range".
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [ManagedDate]
        [NiceName("Begin Date")]
        [Sortable]
        [Searchable]
        [StringLength(50)]
        public virtual string BeginDate { get; set;   }

        /// <summary>
        /// Paired with BeginDate. GridDescription needs both to be non-null to print a full range.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [ManagedDate]
        [NiceName("End Date")]
        [Sortable]
        [Searchable]
        [StringLength(50)]
        public virtual string EndDate { get; set;   }

        /// <summary>
        /// Shares the label "Select Date" with SinceDate. The data awareness shows only one of the
        /// two, keyed on "As Of" or "Since".
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [ManagedDate]
        [NiceName("Select Date")]
        [Sortable]
        [Searchable]
        [StringLength(50)]
        public virtual string AsOfDate { get; set;   }

        /// <summary>
        /// Shown only when SelectionType is "Since", and printed after "Since " in the description.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [ManagedDate]
        [NiceName("Select Date")]
        [Sortable]
        [Searchable]
        [StringLength(50)]
        public virtual string SinceDate { get; set;   }

        /// <summary>
        /// Offsets are nullable, and GridDescription treats null and zero alike. The three inputs
        /// share one row shown for "Date Difference".
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Day(s) Ago From Today")]
        [Sortable]
        public virtual Nullable<int> DiffDays { get; set;   }

        /// <summary>
        /// Months offset, used the same way as DiffDays and printed between days and years.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Month(s) Ago From Today")]
        [Sortable]
        public virtual Nullable<int> DiffMonths { get; set;   }

        /// <summary>
        /// Years offset, printed last in the description.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Year(s) Ago From Today")]
        [Sortable]
        public virtual Nullable<int> DiffYears { get; set;   }


        //Special system audit fields
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Created")]
        [Sortable]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Disabled in forms and appended to the edit form's extra data fields along with the other
        /// audit fields.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Created By")]
        [Sortable]
        public virtual Nullable<Guid> CreatedBy { get; set; }

        /// <summary>
        /// Like Created, it defaults to now when a record is made. It is disabled, so forms show it
        /// but do not edit it.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Modified")]
        [Sortable]
        public virtual DateTime Modified { get; set;   }

        /// <summary>
        /// Disabled audit field, added once to the edit form's extra data fields.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Modified By")]
        [Sortable]
        public virtual Nullable<Guid> ModifiedBy { get; set; }

        //Custom states
        public virtual StateConfiguration ForChart
        {
            // Grid state scoped to one chart. Rows come from ChartDateRange.App.GetByChartID, and
            // ChartID is named as the property matched against the owning object.
            get
            {
                var s = RunAdjustment(Grid);

                // FORCHART opens the layout whose LayoutCommand is FORCHARTFORM, set in
                // ForChartForm below.
                s.Command = "FORCHART";
                s.LayoutCommand = "FORCHARTFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(ChartDateRange.App), "GetByChartID");
                s.OperatingOnTypeMatchPropertyName = nameof(ChartID);

                return s;
            }
        }


        public virtual LayoutConfiguration ForChartForm
        {
            get
            {
                // Starts from the standard grid form, and every change below targets the
                // chart-scoped actions.
                var com = RunAdjustment(GridForm);
                com.LayoutCommand = "FORCHARTFORM";

                com.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;

                    // Drops the chart title column from the grid.
                    grid.ColumnSetup.RemoveBy(nameof(ChartTitle));
                    // The context menu's Delete entry is pointed at DeleteForChart and titled
                    // "Remove", so it runs the chart-scoped action defined below.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForChart";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-clicking a row opens EditForChart instead of the generic edit.
                    grid.DoubleClickPropertyName = "EditForChart";
                    // Adds an EditForChart entry after Edit, then retitles the generic Edit. Both
                    // steps match on PropertyName, which the retitle leaves unchanged.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForChart", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return grid;
                });

                // Toolbar New and Delete are renamed to the chart-scoped states and actions,
                // mirroring the context menu changes.
                com.TopToolbar.ChangePropertyName("New", "NewForChart");
                // Applies the default sort only when the base layout has none, keeping any sort it
                // already set.
                if (com.InitialSort == null) AdjustGridSort(com);

                com.TopToolbar.ChangePropertyName("Delete", "DeleteForChart");
                com.Label = LabelConfiguration.TextOnly("Chart Date Ranges");
                // The bottom toolbar may be null, so the Tree button is removed only when the
                // toolbar exists.
                if (com.BottomToolbar != null) com.BottomToolbar.RemoveBy("Tree");

                // Focus is chosen after all item changes, so it points at a field in the final
                // layout.
                com.FocusPropertyName = FirstFocusableField(com.Items);


                return com;
            }
        }

        [TemplateField]
        public string NewForChartTemplate
        {
            // Header shown at the top of the chart-scoped new form. The bold part takes Title from
            // the __view context, not from the record's own Title field.
            get { return @"<div class='tw-info-header'>Add Chart Date Range to Chart <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }
        public virtual StateConfiguration NewForChart
        {
            get
            {
                // Based on the New state, with commands pointing at NEWFORCHARTFORM and an add-new
                // icon label with no text.
                var s = RunAdjustment(New);

                s.Command = "NEWFORCHART";
                s.LayoutCommand = "NEWFORCHARTFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return s;
            }
        }

        public virtual LayoutConfiguration NewForChartForm
        {
            get
            {
                // Starts from the standard new form. It removes the ChartID input, puts the header
                // template first, and wraps the ID field in a fieldset for finding or creating a
                // range.
                var com = RunAdjustment(NewForm);
                var chartTitleMap = new ParameterMap("ChartDateRangeTitle", "ChartDateRangeTitle");
                com.LayoutCommand = "NEWFORCHARTFORM";

                com.Items.RemoveBy(nameof(ChartDateRange.ChartID));
                com.Label.Text = "Add Chart Date Range to Chart";
                com.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForChartTemplate)));

                // The item whose PropertyName is ChartDateRangeID is swapped for a two-column
                // fieldset holding that same field at anchor 95 size.
                com.Items.ReplaceBy(x => x.PropertyName == nameof(ChartDateRange.ChartDateRangeID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Chart Date Range or create a new one..."),
                        Layout = FieldSetLayout.TwoColumns,
                        Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto(nameof(ChartDateRange.ChartDateRangeID)).WithSize(SizeConfiguration.Anchor95)
                            }
                    }
                );

                // Replaces the toolbar's SaveNewAndContinue with SaveNewAndNew and makes Enter
                // trigger it.
                com.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                com.TopToolbar.SetEnter("SaveNewAndNew");

                // Focus is computed last, after the template and fieldset have been inserted.
                com.FocusPropertyName = FirstFocusableField(com.Items);

                return com;
            }
        }
        public virtual StateConfiguration EditForChart
        {
            get
            {
                // Based on the Edit state, with its layout command set to EDITFORCHARTFORM and an
                // edit icon label.
                var s = RunAdjustment(Edit);

                s.Command = "EDITFORCHART";
                s.LayoutCommand = "EDITFORCHARTFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return s;
            }
        }
        public virtual LayoutConfiguration EditForChartForm
        {
            get
            {
                // The standard edit form with ChartID removed. Focus is set through
                // MarkFirstFocusField on the items instead of assigning FocusPropertyName.
                var com = RunAdjustment(EditForm);
                com.LayoutCommand = "EDITFORCHARTFORM";

                com.Items.RemoveBy(nameof(ChartDateRange.ChartID));

                MarkFirstFocusField(com.Items);

                return com;
            }
        }
        public virtual ActionConfiguration DeleteForChart
        {
            get
            {
                // Delete action renamed to DELETEFORCHART and labelled "Remove". Grid menus and
                // toolbars reach it through the DeleteForChart name.
                var com = RunAdjustment(Delete);

                com.Command = "DELETEFORCHART";
                com.Label.Text = "Remove";

                return com;
            }
        }

        public virtual StateConfiguration ForSuperTerm
        {
            get
            {
                // Same pattern as ForChart, but rows come from GetBySuperTermID and SuperTermID is
                // the matched property.
                var s = RunAdjustment(Grid);

                s.Command = "FORSUPERTERM";
                s.LayoutCommand = "FORSUPERTERMFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(ChartDateRange.App), "GetBySuperTermID");
                s.OperatingOnTypeMatchPropertyName = nameof(SuperTermID);

                return s;
            }
        }


        public virtual LayoutConfiguration ForSuperTermForm
        {
            get
            {
                // Mirror of ForChartForm for super terms. It removes the super term title column
                // and routes delete, edit and new to the super-term-scoped members.
                var com = RunAdjustment(GridForm);
                com.LayoutCommand = "FORSUPERTERMFORM";

                com.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;

                    grid.ColumnSetup.RemoveBy(nameof(SuperTermTitle));
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForSuperTerm";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForSuperTerm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForSuperTerm", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return grid;
                });

                com.TopToolbar.ChangePropertyName("New", "NewForSuperTerm");
                // The default sort is applied only when the base layout has none.
                if (com.InitialSort == null) AdjustGridSort(com);

                com.TopToolbar.ChangePropertyName("Delete", "DeleteForSuperTerm");
                com.Label = LabelConfiguration.TextOnly("Chart Date Ranges");
                // Tree is removed only when a bottom toolbar exists.
                if (com.BottomToolbar != null) com.BottomToolbar.RemoveBy("Tree");

                com.FocusPropertyName = FirstFocusableField(com.Items);


                return com;
            }
        }

        [TemplateField]
        public string NewForSuperTermTemplate
        {
            // Header for the super-term-scoped new form. The bold part comes from Title in the
            // __view context.
            get { return @"<div class='tw-info-header'>Add Chart Date Range to Super Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }
        public virtual StateConfiguration NewForSuperTerm
        {
            get
            {
                // Based on New, with commands pointing at NEWFORSUPERTERMFORM.
                var s = RunAdjustment(New);

                s.Command = "NEWFORSUPERTERM";
                s.LayoutCommand = "NEWFORSUPERTERMFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return s;
            }
        }

        public virtual LayoutConfiguration NewForSuperTermForm
        {
            get
            {
                // Same steps as NewForChartForm, except that SuperTermID is the removed field and
                // the header mentions the super term.
                var com = RunAdjustment(NewForm);
                var supertermTitleMap = new ParameterMap("ChartDateRangeTitle", "ChartDateRangeTitle");
                com.LayoutCommand = "NEWFORSUPERTERMFORM";

                com.Items.RemoveBy(nameof(ChartDateRange.SuperTermID));
                com.Label.Text = "Add Chart Date Range to Super Term";
                com.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForSuperTermTemplate)));

                com.Items.ReplaceBy(x => x.PropertyName == nameof(ChartDateRange.ChartDateRangeID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Chart Date Range or create a new one..."),
                        Layout = FieldSetLayout.TwoColumns,
                        Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto(nameof(ChartDateRange.ChartDateRangeID)).WithSize(SizeConfiguration.Anchor95)
                            }
                    }
                );

                // Enter and the toolbar both run SaveNewAndNew in place of SaveNewAndContinue.
                com.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                com.TopToolbar.SetEnter("SaveNewAndNew");

                com.FocusPropertyName = FirstFocusableField(com.Items);

                return com;
            }
        }
        public virtual StateConfiguration EditForSuperTerm
        {
            get
            {
                // Based on Edit, with its layout command set to EDITFORSUPERTERMFORM.
                var s = RunAdjustment(Edit);

                s.Command = "EDITFORSUPERTERM";
                s.LayoutCommand = "EDITFORSUPERTERMFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return s;
            }
        }
        public virtual LayoutConfiguration EditForSuperTermForm
        {
            get
            {
                // The standard edit form without the SuperTermID input. The first focusable field
                // is marked in the items.
                var com = RunAdjustment(EditForm);
                com.LayoutCommand = "EDITFORSUPERTERMFORM";

                com.Items.RemoveBy(nameof(ChartDateRange.SuperTermID));

                MarkFirstFocusField(com.Items);

                return com;
            }
        }
        public virtual ActionConfiguration DeleteForSuperTerm
        {
            get
            {
                // Delete action renamed to DELETEFORSUPERTERM and labelled "Remove".
                var com = RunAdjustment(Delete);

                com.Command = "DELETEFORSUPERTERM";
                com.Label.Text = "Remove";

                return com;
            }
        }

        //grid customizations

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Default grid columns in display order. Each ID column follows its title column
                // with width 0.
                var fcl = new FastColumnList();

                fcl.Add(nameof(ChartDateRange.Title), 240);
                fcl.Add(nameof(ChartDateRange.ChartDateRangeID), 0);
                fcl.Add(nameof(ChartTitle), 120);
                fcl.Add(nameof(ChartDateRange.ChartID), 0);
                fcl.Add(nameof(ChartDateRange.Order), 120);
                fcl.Add(nameof(ChartDateRange.SelectionType), 120);
                fcl.Add(nameof(ChartDateRange.SelectionMode), 120);
                fcl.Add(nameof(ChartDateRange.Color), 120);
                fcl.Add(nameof(SuperTermTitle), 120);
                fcl.Add(nameof(ChartDateRange.SuperTermID), 0);
                fcl.Add(nameof(ChartDateRange.BeginDate), 120);
                fcl.Add(nameof(ChartDateRange.EndDate), 120);
                fcl.Add(nameof(ChartDateRange.AsOfDate), 120);
                fcl.Add(nameof(ChartDateRange.SinceDate), 120);
                fcl.Add(nameof(ChartDateRange.DiffDays), 120);
                fcl.Add(nameof(ChartDateRange.DiffMonths), 120);
                fcl.Add(nameof(ChartDateRange.DiffYears), 120);

                return fcl;
            }
        }


        /// <summary>
        /// Label of the default grid.
        /// </summary>
        public override string GridLabelText { get { return "Chart Date Ranges"; } }
        /// <summary>
        /// The default grid sorts by Order, ascending. The scoped grid forms fall back to
        /// AdjustGridSort when their base layout has no initial sort.
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy() { PropertyName = nameof(ChartDateRange.Order), Direction = SortDirection.Ascending }; } }

        //default form overrides
        public override string EditFormTitle { get { return "Edit Chart Date Range: {{Title}}"; } }

        /// <summary>
        /// Uses OverrideNewFormItems when it is non-null and otherwise falls back to the adjusted
        /// NewFormFields. It then appends a modifiable fieldset for the ID. Appending is safe
        /// because each source returns a fresh list.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = (this.OverrideNewFormItems ?? this.AdjustNewFormItems(NewFormFields));
                fields.Add(GetModifiableFieldset(nameof(ChartDateRange.ChartDateRangeID)));

                return fields;
            }
        }

        /// <summary>
        /// Copies the new form's extra data fields and adds each audit and title field only if
        /// absent, so no name is listed twice.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = this.NewFormAdditionalDataFields;
                var ls = fields.ToList();
                if (!ls.Contains(nameof(Created))) ls.Add(nameof(Created));
                if (!ls.Contains(nameof(CreatedBy))) ls.Add(nameof(CreatedBy));
                if (!ls.Contains(nameof(Modified))) ls.Add(nameof(Modified));
                if (!ls.Contains(nameof(ModifiedBy))) ls.Add(nameof(ModifiedBy));
                if (!ls.Contains(nameof(ChartTitle))) ls.Add(nameof(ChartTitle));
                if (!ls.Contains(nameof(SuperTermTitle))) ls.Add(nameof(SuperTermTitle));

                fields = ls.ToArray();

                return fields;
            }
        }

        public override string NewFormTitle { get { return "Add Chart Date Range"; } }

        /// <summary>
        /// Flat default field list in declaration order. Within this view, EditFormFields uses it
        /// only when OverrideNewFormItems is null.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto(nameof(ChartDateRange.ChartID)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.Title)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.Order)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.SelectionType)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.SelectionMode)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.Color)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.SuperTermID)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.BeginDate)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.EndDate)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.AsOfDate)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.SinceDate)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.DiffDays)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.DiffMonths)),
                        FieldConfiguration.Auto(nameof(ChartDateRange.DiffYears))
                    };
            }
        }
        /// <summary>
        /// The record ID is sent with the new form as extra data, although it is not a visible
        /// input.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[]{ nameof(ChartDateRange.ChartDateRangeID) }; } }
    }
}
