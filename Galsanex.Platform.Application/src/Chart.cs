/*
 * Defines the chart record, the attributes that drive its admin screens, and the logic that turns
 * a chart's settings into bar-chart categories and series. Chart.Full adds the joined program
 * titles, a derived FilterBy value and the computed chart output. App.Update makes the three
 * program-filter fields match a FilterBy choice before passing the changes to the generic CRUD
 * update. SetDataAsBarChart reads the chart's date ranges and data columns, counts the matching
 * values for each cell and can transpose the result, and SetGridForDisplay renders that output as
 * an HTML table. CascadingDelete deletes or reports the dependent data columns and date ranges
 * before a chart is removed, and ChartPickList lists charts by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Charts;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Ties this entity to the nested CascadingDelete class below, whose OnBeforeDelete handles the
    /// chart's data columns and date ranges before the chart itself is deleted.
    /// </summary>
    [Chart.CascadingDelete]
    public class Chart : GalsanexPlatformObject<Chart, tw_Chart>
    {
        /// <summary>
        /// Primary key, filled with a new Guid when a record is created; it is hidden and disabled
        /// in admin views, so users never edit it.
        /// </summary>
        [Common.Lib.Application.PrimaryKey]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Guid)]
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Chart")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Hidden]
        [Common.Admin.Views.Disabled]
        public System.Guid ChartID { get; set; }

        /// <summary>
        /// Required display title of at most 100 characters; new records start with an empty
        /// string, so the required check is what makes the user enter one.
        /// </summary>
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Title")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Searchable]
        [StringLength(100)]
        [Common.Lib.Application.NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// Chart type chosen from ChartTypePickList, defaulting to "Bar"; SetDataAsBarChart builds
        /// bar-style output and does not read this value.
        /// </summary>
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Type")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Searchable]
        [StringLength(50)]
        [ChartTypePickList]
        [Common.Lib.Application.NewValue("Bar")]
        public string Type { get; set; }

        /// <summary>
        /// Orientation from ChartOrientationPickList, defaulting to "time-x"; SetDataAsBarChart
        /// transposes categories and series only when the value is exactly "time-y".
        /// </summary>
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Select what bars represent")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Searchable]
        [StringLength(50)]
        [ChartOrientationPickList]
        [Common.Lib.Application.NewValue("time-x")]
        public string Orientation { get; set; }

        /// <summary>
        /// Grouping mode that picks the branch in SetDataAsBarChart: "Data Columns" (the default),
        /// "Date Ranges", "Program" or "Program Group"; any other value yields empty categories and
        /// data.
        /// </summary>
        [ChartGroupByPickList]
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Group By")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Searchable]
        [StringLength(100)]
        [Common.Lib.Application.NewValue("Data Columns")]
        public string GroupBy { get; set; }

        /// <summary>
        /// Start of a program range filter; SetDataAsBarChart applies the range only when
        /// EndProgramID is also set, and the ForeignKey attribute fills StartProgramTitle on
        /// Chart.Full.
        /// </summary>
        [PicklistField(
            PicklistName = typeof(ProgramNoParentPickList),
            Mode = PicklistMode.Override
        )]
        [ForeignKey(
            typeof(Program),
            "Title",
            "StartProgramTitle",
            "Start Program"
        )]
        [NiceName("Start Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Nullable<System.Guid> StartProgramID { get; set; }

        /// <summary>
        /// End of the program range; without StartProgramID as well, no range filter is applied.
        /// Its title lands in Chart.Full.EndProgramTitle.
        /// </summary>
        [PicklistField(
            PicklistName = typeof(ProgramNoParentPickList),
            Mode = PicklistMode.Override
        )]
        [ForeignKey(
            typeof(Program),
            "Title",
            "EndProgramTitle",
            "End Program"
        )]
        [NiceName("End Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Nullable<System.Guid> EndProgramID { get; set; }

        /// <summary>
        /// Optional program group filter; when set, it takes precedence over the program range both
        /// in the derived FilterBy value and in SetDataAsBarChart's program filter.
        /// </summary>
        [PicklistField(
            PicklistName = typeof(ProgramGroup.ProgramGroupPickList),
            Mode = PicklistMode.Override
        )]
        [ForeignKey(
            typeof(ProgramGroup),
            "Title",
            "ProgramGroupTitle",
            "Program Group"
        )]
        [NiceName("Program Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Nullable<System.Guid> ProgramGroupID { get; set; }

        /// <summary>
        /// Set to the current time on creation and disabled in the UI; neither this file nor
        /// Modified below updates it on save.
        /// </summary>
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Created")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Optional id of the creating user; nothing in this file assigns it.
        /// </summary>
        [Common.Admin.Views.NiceName("Created By")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        public System.Nullable<System.Guid> CreatedBy { get; set; }

        /// <summary>
        /// Defaults to the current time on creation and is disabled in the UI, the same way as
        /// Created.
        /// </summary>
        [Common.Lib.Application.IsRequired]
        [Common.Admin.Views.NiceName("Modified")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        [Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Optional id of the last modifying user; nothing in this file assigns it.
        /// </summary>
        [Common.Admin.Views.NiceName("Modified By")]
        [Common.Admin.Views.Sortable]
        [Common.Admin.Views.DataField]
        [Common.Admin.Views.DoNotEncode]
        [Common.Admin.Views.Disabled]
        public System.Nullable<System.Guid> ModifiedBy { get; set; }



        /// <summary>
        /// Parameterless constructor, also used by NewDataContext to get an instance it can call
        /// GetDataContext on.
        /// </summary>
        public Chart()
        {
        }



        /// <summary>
        /// Builds the entity from its tw_Chart data row through the base class.
        /// </summary>
        public Chart(tw_Chart obj) : base(obj) { }



        /// <summary>
        /// Each call returns a new context, so callers own it and should dispose it.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours
            // before it times out.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Shortcut for static code: creates a throwaway Chart only to call GetDataContext, so each
        /// read gives a new undisposed PlatformDataContext.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            // The as cast yields null if GetDataContext is overridden to return some other context
            // type.
            get { return new Chart().GetDataContext() as PlatformDataContext; }
        }



        /// <summary>
        /// Throws on every call, so any caller that needs a SystemClassId for Chart fails with this
        /// exception.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new System.Exception("The type Chart does not have its SystemClassId set!");
        }



        /// <summary>
        /// Name under which chart permissions are looked up; it matches the class name.
        /// </summary>
        public override string SecurableName
        {
            get { return "Chart"; }
        }


        /// <summary>
        /// CRUD logic for charts plus the queries and chart-building routines used by the views;
        /// the generic arguments bind the entity, its data row, the Full view model, the Guid key
        /// and this class itself.
        /// </summary>
        public class App : Common.Lib.Application.GalsanexCrudApplicationLogic<
            Chart,
            tw_Chart,
            Chart.Full,
            System.Guid,
            App>
        {
            /// <summary>
            /// Returns the charts not yet linked to the given bundle, with the caller's paging and
            /// filtering from modifier.
            /// </summary>
            public static PagedResult<Chart.Full> GetNotInChartBundle(System.Guid ChartBundleID, QueryModifier modifier = null)
            {
                // The context is disposed when the method returns, so the query and Apply both run
                // inside this block.
                using (var ctx = Chart.NewDataContext)
                {
                    // Join table that links bundles to charts.
                    var table = ChartBundleJoinChart.App.table(ctx);
                    // Excludes every chart whose ID shows up in a join row for this bundle, as a
                    // subquery, and then applies the modifier's search, sort and paging.
                    var results = App.search_query(ctx, modifier).Where(
                            a => !table.Where(b => b.ChartBundleID == ChartBundleID).Select(b => b.ChartID).Contains(a.ChartID)
                        ).Apply(ctx, modifier);

                    return results;
                }
            }

            /// <summary>
            /// Adds a StartProgramID equality filter to the modifier and runs the standard search;
            /// a modifier passed in by the caller is changed in place.
            /// </summary>
            public static PagedResult<Chart.Full> GetByStartProgramID(System.Guid StartProgramID, QueryModifier modifier = null)
            {
                // A null modifier is replaced so the filter always has somewhere to go.
                modifier = modifier ?? new QueryModifier();
                // The filter carries the column name, the Guid type's full name and the id as
                // text, for example ColumnFilter("StartProgramID", "System.Guid", "<guid>").
                modifier.AddColumnFilter(new ColumnFilter("StartProgramID", typeof(System.Guid).FullName, StartProgramID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new, unsaved chart with StartProgramID preset through the parameter
            /// dictionary given to New.
            /// </summary>
            public static Chart NewWithStartProgramID(System.Guid StartProgramID)
            {
                Chart obj = New(new ParameterDictionary().AddTo("StartProgramID", StartProgramID));
                return obj;
            }


            /// <summary>
            /// Same as GetByStartProgramID, but filters on EndProgramID.
            /// </summary>
            public static PagedResult<Chart.Full> GetByEndProgramID(System.Guid EndProgramID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("EndProgramID", typeof(System.Guid).FullName, EndProgramID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new chart with EndProgramID preset.
            /// </summary>
            public static Chart NewWithEndProgramID(System.Guid EndProgramID)
            {
                Chart obj = New(new ParameterDictionary().AddTo("EndProgramID", EndProgramID));
                return obj;
            }


            /// <summary>
            /// Same pattern again, filtering on ProgramGroupID.
            /// </summary>
            public static PagedResult<Chart.Full> GetByProgramGroupID(System.Guid ProgramGroupID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ProgramGroupID", typeof(System.Guid).FullName, ProgramGroupID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new chart with ProgramGroupID preset.
            /// </summary>
            public static Chart NewWithProgramGroupID(System.Guid ProgramGroupID)
            {
                Chart obj = New(new ParameterDictionary().AddTo("ProgramGroupID", ProgramGroupID));
                return obj;
            }


            /// <summary>
            /// Adds a computed FilterBy column to query results so the edit form can show which
            /// filter mode a stored chart uses.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_Chart, object>>> AdditionalSelections(DataContext Context)
            {
                var s = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_Chart, object>>>();

                // ProgramGroupID wins over the range; a row with only EndProgramID set still reads
                // "None" because just StartProgramID is tested. For example, a group set and a
                // start set gives "Program Group", and a start only gives "Program Range".
                s.Add(
                    "FilterBy",
                    (
                        p
                        =>
                        p.ProgramGroupID != null
                        ?
                        "Program Group"
                        :
                        p.StartProgramID != null
                        ?
                        "Program Range"
                        :
                        "None"
                    )
                );

                return s;
            }



            /// <summary>
            /// A fresh record has no filter ids, so FilterBy is set to "None" here to match what
            /// AdditionalSelections would compute for it.
            /// </summary>
            public static Chart.Full GetNewFull()
            {
                var record = new Chart.Full(App.New());
                record.FilterBy = "None";
                return record;
            }





            /// <summary>
            /// Hides the generic Update so FilterBy from the form decides which filter ids to keep;
            /// the other ids are forced to null in Changes before saving.
            /// </summary>
            public static new ValidationResultCollection Update(System.Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var result = ValidationResultCollection.Success;
                var chart = Get(PrimaryKeyID);

                // FilterBy is not a stored column; it only steers the normalisation below. When it
                // is missing or empty, Changes pass through unchanged.
                var filterBy = Changes.GetValueOr("FilterBy", (string)null);

                if (!String.IsNullOrEmpty(filterBy))
                {
                    // "None" clears all three filter ids, so the chart is not filtered by program
                    // at all.
                    if (filterBy == "None")
                    {
                        Changes["StartProgramID"] = null;
                        Changes["EndProgramID"] = null;
                        Changes["ProgramGroupID"] = null;

                    }
                    else if (filterBy == "Program Group")
                    {
                        // Group mode drops any program range so only the group filter stays.
                        Changes["StartProgramID"] = null;
                        Changes["EndProgramID"] = null;

                        // The group id must be in Changes itself; a value already stored on the
                        // record does not count, so an edit that leaves it out fails validation.
                        var program_group_id = Changes.GetValueOr<Guid?>("ProgramGroupID", null);

                        if (program_group_id == null)
                        {
                            result.AddResult(
                                "ProgramGroupID",
                                "Please indicate the Program Group."
                            );

                            // Returns before saving, so none of the nulling above is written.
                            return result;
                        }
                    }
                    else if (filterBy == "Program Range")
                    {
                        // Range mode drops the group, because a group id would otherwise take
                        // precedence in SetDataAsBarChart.
                        Changes["ProgramGroupID"] = null;

                        // Both ends are checked before returning, so the user sees both messages
                        // at once when both are missing.
                        if (Changes.GetValueOr<Guid?>("StartProgramID", null) == null)
                        {
                            result.AddResult(
                                "StartProgramID",
                                "Please indicate the Starting Program."
                            );
                        }

                        if (Changes.GetValueOr<Guid?>("EndProgramID", null) == null)
                        {
                            result.AddResult(
                                "EndProgramID",
                                "Please indicate the Ending Program."
                            );
                        }

                        // Saves nothing unless both range ends were given.
                        if (result.WasSuccessful == false)
                        {
                            return result;
                        }
                    }
                }

                // Calls the base class's static Update by its full generic type name, so the call
                // does not recurse into this method. A FilterBy value other than the three handled
                // ones also ends up here untouched.
                return Common.Lib.Application.GalsanexCrudApplicationLogic<
                    Chart,
                    tw_Chart,
                    Chart.Full,
                    System.Guid,
                    App>.Update(PrimaryKeyID, Changes);
            }


            /// <summary>
            /// Loads the chart with joined titles and fills Categories and Data; it throws
            /// ChartHasNoDateRanges or ChartHasNoDataColumns when the chart lacks either.
            /// </summary>
            public static Chart.Full GetFullWithData(System.Guid ChartID)
            {
                var chart = GetFull(ChartID);
                chart = SetDataAsBarChart(chart);
                return chart;
            }

            /// <summary>
            /// Loads the chart, computes its data and renders GridDisplayHtml, so callers get both
            /// the raw series and a table.
            /// </summary>
            public static Chart.Full GetFullWithGridForDisplay(System.Guid ChartID)
            {
                var chart = GetFull(ChartID);
                chart = SetGridForDisplay(chart);

                return chart;
            }

            /// <summary>
            /// Computes the bar data and renders it as an HTML table with category columns and one
            /// row per series.
            /// </summary>
            public static Chart.Full SetGridForDisplay(Chart.Full chart)
            {
                chart = SetDataAsBarChart(chart);

                var html = "";
                html += "<table class=\"tw-chart-as-grid\">";
                // The empty first header cell sits above the column of series titles.
                html += "<tr><th></th>";

                var categories = chart.Categories;
                // Header cells follow category ID order; the data cells below are sorted by
                // DateTimeInTicks, which SetDataAsBarChart sets to the matching category ID, so
                // columns line up.
                foreach (var category in categories.OrderBy(x => x.ID))
                {
                    // Titles come from user data and are HTML-encoded; the numeric values below
                    // are written as is.
                    html += "<th>" + HttpUtility.HtmlEncode(category.Title) + "</th>";
                }
                html += "</tr>";

                foreach (var series in chart.Data)
                {
                    html += "<tr><td>" + HttpUtility.HtmlEncode(series.Title) + "</td>";
                    // A series missing a point for some category would shift its later cells left,
                    // since cells are written in sequence and not matched by ID.
                    foreach (var data in series.Data.OrderBy(x => x.DateTimeInTicks))
                    {
                        html += "<td>" + data.Value.ToString() + "</td>";
                    }
                    html += "</tr>";
                }
                html += "</table><br/>";

                chart.GridDisplayHtml = html;
                return chart;
            }

            /// <summary>
            /// Builds categories and series from the chart's date ranges and data columns, counting
            /// the values that pass the program filter. For "Data Columns" and "Date Ranges" one
            /// axis is the column list and the other the range list. For "Program" and "Program
            /// Group" categories are programs or groups and each series is one column and range
            /// pair. "time-y" then swaps the two axes.
            /// </summary>
            public static Chart.Full SetDataAsBarChart(Chart.Full chart)
            {
                var program_group_id = chart.ProgramGroupID;
                var start_program_id = chart.StartProgramID;
                var end_program_id = chart.EndProgramID;

                // All programs and all program groups are loaded without paging modifiers; the
                // "Program" and "Program Group" branches use them for categories.
                var programs = Program.App.Search(null);
                var program_map_to_parents = Program.App.GetProgramMapToTopLevelPrograms();
                var program_groups = ProgramGroup.App.Search(null).PagedData;

                // Null means no program filter; a list limits every count to values whose
                // ProgramID is in it.
                List<Guid> acceptable_program_ids = null;

                // A group filter takes precedence; its join rows give the member program ids, with
                // duplicates removed.
                if (program_group_id != null)
                {
                    var program_group_records = ProgramGroupJoinProgram.App.GetByProgramGroupID(program_group_id.Value, null);
                    acceptable_program_ids = program_group_records.Select(x => x.ProgramID).Distinct().ToList();
                }
                else if (start_program_id != null && end_program_id != null)
                {
                    acceptable_program_ids = Program.App.GetProgramsBetween(start_program_id.Value, end_program_id.Value);
                }

                var group_by = chart.GroupBy;
                // Date ranges and data columns are ordered by their Order field, which fixes
                // category and series order and the index-based IDs assigned below.
                var date_ranges = ChartDateRange.App.GetByChartID(chart.ChartID, null).PagedData.OrderBy(x => x.Order).ToList();
                // A chart with no date ranges cannot be charted, so this throws and does not
                // return an empty chart.
                if (date_ranges == null || date_ranges.Count == 0) throw new ChartHasNoDateRanges();

                var data_columns = ChartDataColumn.App.GetByChartID(chart.ChartID, null).PagedData.OrderBy(x => x.Order).ToList();
                if (data_columns.Count == 0) throw new ChartHasNoDataColumns();

                // Catalogue of every available data column; entries are matched to the chart's
                // columns by ID to get their titles.
                var all_data_columns = ChartDataColumnHelper.GetAllDataColumns();

                var data = new List<BarChartSeries>();
                var categories = new List<BarChartCategory>();

                var category_count = 0;

                // Categories are the chart's data columns and series are its date ranges. For
                // example, 2 columns and 3 ranges give categories 0 and 1 and three series, each
                // with two counts.
                if (group_by == "Data Columns")
                {
                    foreach (var col in data_columns)
                    {
                        var information_column = all_data_columns.Where(x => x.ID == col.DataColumnID).FirstOrDefault();

                        var category = new BarChartCategory();
                        // An override title is shown as a prefix in front of the catalogue title,
                        // for example "Leads: Open"; without one, only the catalogue title is
                        // used.
                        category.Title = String.IsNullOrEmpty(col.OverrideTitle) ? information_column.Title : $"{col.OverrideTitle}: {information_column.Title}";
                        category.ID = category_count;
                        categories.Add(category);
                        category_count++;
                    }

                    // Resetting this counter is not needed, because the loop below numbers points
                    // with its own data_count.
                    category_count = 0;
                    foreach (var series_db in date_ranges)
                    {
                        var series = new BarChartSeries();
                        series.Title = series_db.Title;

                        series.Data = new List<BarChartData>();

                        var data_count = 0;
                        foreach (var data_point in data_columns)
                        {
                            // Each cell is one GetValueFor call, so building the chart makes
                            // columns × ranges calls; the cell's value is the number of returned
                            // values that pass the program filter.
                            var values = ChartDataColumn.App.GetValueFor(data_point.DataColumnID, series_db).Values.Where(x => acceptable_program_ids == null || acceptable_program_ids.Contains(x.ProgramID));
                            var number_of = values.Count();
                            // DateTimeInTicks holds the column index, which equals that column's
                            // category ID, so SetGridForDisplay and the transposition can match
                            // points to categories.
                            series.Data.Add(new BarChartData() { DateTimeInTicks = data_count, Value = number_of });
                            data_count++;
                        }

                        data.Add(series);
                    }
                }
                else if (group_by == "Date Ranges")
                {
                    // Categories are the date ranges, numbered from 0 in range order; series are
                    // data columns.
                    foreach (var category_db in date_ranges)
                    {
                        var category = new BarChartCategory();
                        category.Title = category_db.Title;
                        category.ID = category_count;
                        categories.Add(category);
                        category_count++;
                    }

                    category_count = 0;

                    foreach (var data_point in data_columns)
                    {
                        var series = new BarChartSeries();
                        var information_column = all_data_columns.Where(x => x.ID == data_point.DataColumnID).FirstOrDefault();
                        // Series titles here use only the catalogue title; OverrideTitle is not
                        // applied in this branch.
                        series.Title = information_column.Title;

                        series.Data = new List<BarChartData>();

                        var data_count = 0;
                        // One point for each date range, numbered in the same order as the
                        // categories above.
                        foreach (var series_db in date_ranges)
                        {
                            var values = ChartDataColumn.App.GetValueFor(data_point.DataColumnID, series_db).Values.Where(x => acceptable_program_ids == null || acceptable_program_ids.Contains(x.ProgramID));
                            var number_of = values.Count();
                            series.Data.Add(new BarChartData() { DateTimeInTicks = data_count, Value = number_of });
                            data_count++;
                        }

                        data.Add(series);
                    }
                }
                else if (group_by == "Program" || group_by == "Program Group")
                {
                    // Maps a program or group id to its category ID, which becomes DateTimeInTicks
                    // on every point for that category.
                    var category_ID_map = new Dictionary<Guid?, int>();

                    // Category IDs here start at 1, unlike the 0-based branches; the final sort by
                    // ID and the grid only depend on the order.
                    var counter = 1;
                    if (group_by == "Program")
                    {
                        // Only top-level programs, those with no parent, become categories, in
                        // Order sequence; programs excluded by the filter are skipped so they get
                        // no column.
                        foreach (var category_db in programs.PagedData.Where(x => x.ParentProgramID == null).OrderBy(x => x.Order))
                        {
                            if (acceptable_program_ids != null && !acceptable_program_ids.Contains(category_db.ProgramID)) continue;

                            category_ID_map[category_db.ProgramID] = counter;
                            categories.Add(new BarChartCategory() { Title = category_db == null ? "unknown" : category_db.Title, ID = counter });

                            counter++;
                        }
                    }
                    else
                    {
                        // With a group filter, only that group becomes a category; otherwise every
                        // group does, in Order sequence.
                        foreach (var category_db in program_groups.OrderBy(x => x.Order))
                        {
                            if (program_group_id != null && category_db.ProgramGroupID != program_group_id) continue;

                            category_ID_map[category_db.ProgramGroupID] = counter;
                            categories.Add(new BarChartCategory() { Title = category_db == null ? "unknown" : category_db.Title, ID = counter });

                            counter++;
                        }
                    }



                    // One series per data column per date range. For example, 2 columns and 3
                    // ranges give 6 series, titled like "Leads: Open - Q1".
                    foreach (var data_point in data_columns)
                    {
                        var all_col = all_data_columns.Where(x => x.ID == data_point.DataColumnID).FirstOrDefault();
                        var base_title = String.IsNullOrEmpty(data_point.OverrideTitle) ? all_col.Title : $"{data_point.OverrideTitle}: {all_col.Title}";

                        foreach (var series_db in date_ranges)
                        {
                            var series = new BarChartSeries();
                            // The range name is appended only when there is more than one range,
                            // since a single range adds no information.
                            series.Title = date_ranges.Count == 1 ? base_title : $"{base_title} - {series_db.Title}";

                            var value_counts = new Dictionary<Guid, int>();
                            // acceptable_program_ids is applied to these values. Counts for IDs
                            // without a category are built but never emitted.
                            var values = ChartDataColumn.App.GetValueFor(data_point.DataColumnID, series_db).Values.Where(x => acceptable_program_ids == null || acceptable_program_ids.Contains(x.ProgramID));

                            var new_data = new List<BarChartData>();

                            foreach (var value in values)
                            {
                                if (group_by == "Program")
                                {
                                    // Values with an empty ProgramID are not counted under any
                                    // program.
                                    if (value.ProgramID != Guid.Empty)
                                    {
                                        var count = value_counts.ContainsKey(value.ProgramID) ? value_counts[value.ProgramID] : 0;
                                        count = count + 1;
                                        value_counts[value.ProgramID] = count;
                                    }
                                }
                                else
                                {
                                    // Values without a ProgramGroupID are not counted for any
                                    // group.
                                    if (value.ProgramGroupID != null)
                                    {
                                        var count = value_counts.ContainsKey(value.ProgramGroupID.Value) ? value_counts[value.ProgramGroupID.Value] : 0;
                                        count = count + 1;
                                        value_counts[value.ProgramGroupID.Value] = count;
                                    }
                                }
                            }

                            if (group_by == "Program")
                            {
                                // Every mapped category gets a point, with 0 where no value was
                                // counted, so all series have the same length and line up in the
                                // grid.
                                foreach (var category_db in programs.PagedData.Where(x => x.ParentProgramID == null).OrderBy(x => x.Order))
                                {
                                    if (category_ID_map.ContainsKey(category_db.ProgramID) == false) continue;

                                    var count = value_counts.ContainsKey(category_db.ProgramID) ? value_counts[category_db.ProgramID] : 0;

                                    new_data.Add(new BarChartData()
                                    {
                                        DateTimeInTicks = category_ID_map[category_db.ProgramID],
                                        Value = count
                                    });
                                }
                            }
                            else
                            {
                                // Walks the same ordered groups as the category loop, so points
                                // come out in category order.
                                foreach (var category_db in program_groups.OrderBy(x => x.Order))
                                {
                                    if (category_ID_map.ContainsKey(category_db.ProgramGroupID) == false) continue;

                                    var count = value_counts.ContainsKey(category_db.ProgramGroupID) ? value_counts[category_db.ProgramGroupID] : 0;

                                    new_data.Add(new BarChartData()
                                    {
                                        DateTimeInTicks = category_ID_map[category_db.ProgramGroupID],
                                        Value = count
                                    });
                                }
                            }

                            series.Data = new_data;

                            data.Add(series);
                        }
                    }


                }

                // Swaps axes: each old series becomes a category numbered from 0, and each old
                // category becomes a series that holds one value from every old series.
                if (chart.Orientation == "time-y")
                {
                    var transposed_categories = new List<BarChartCategory>();
                    var transposed_data = new List<BarChartSeries>();

                    var series_count = 0;
                    foreach (var series in data)
                    {
                        // The new category ID is the old series' position, which is also the
                        // DateTimeInTicks given to points in the loop below.
                        transposed_categories.Add(new BarChartCategory() { ID = series_count, Title = series.Title });

                        series_count++;
                    }

                    // Old categories are visited in ID order, so the new series follow the old
                    // column order.
                    foreach (var category in categories.OrderBy(x => x.ID))
                    {
                        var new_data = new List<BarChartData>();

                        var new_series = new BarChartSeries();
                        new_series.Title = category.Title;

                        series_count = 0;
                        foreach (var series in data)
                        {
                            new_data.Add(new BarChartData()
                            {
                                DateTimeInTicks = series_count,
                                Value = series.Data.Where(x => x.DateTimeInTicks == category.ID).Select(x => x.Value).FirstOrDefault()
                            });

                            series_count++;
                        }

                        new_series.Data = new_data;
                        transposed_data.Add(new_series);
                    }

                    categories = transposed_categories;
                    data = transposed_data;
                }


                // Categories are sorted by ID so the column order matches the ID order that
                // SetGridForDisplay and the points rely on.
                chart.Categories = categories.OrderBy(x => x.ID).ToList();
                chart.Data = data;
                return chart;
            }


        }

        /// <summary>
        /// Container for system-level filters on charts; it declares no members.
        /// </summary>
        public class SystemFilters
        {
        }



        /// <summary>
        /// Before a chart is deleted, either reports how many dependent data columns and date
        /// ranges will go with it or, once confirmed, deletes them.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var result = ValidationResultCollection.Success;

                var chart = to_delete as Chart;
                // Anything that is not a Chart passes through with a successful result and no
                // checks.
                if (chart == null) return result;

                // Dependent deletes happen inside a read-committed transaction that is completed
                // only when every result succeeded.
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    var extra_information = "";
                    var number_affected = 0;

                    var data_columns = ChartDataColumn.App.GetByChartID(chart.ChartID, null);
                    if (data_columns != null && data_columns.TotalRecords > 0)
                    {
                        // When confirmed, each data column is deleted with its own confirmation
                        // flag set, and each child result is merged into result, so any failure
                        // stops the commit.
                        if (Confirmed)
                        {
                            foreach (var data_column in data_columns)
                            {
                                result += ChartDataColumn.App.Delete(data_column.ChartDataColumnID, true);
                            }
                        }
                        else
                        {
                            // When not yet confirmed, nothing is deleted; the count goes into the
                            // warning text.
                            number_affected = data_columns.TotalRecords.GetValueOrDefault();
                            if (number_affected > 0)
                            {
                                extra_information += $"<b>{number_affected}</b> Chart Lead Statuses (i.e., Data Columns) will also be removed.<br/>";
                            }
                        }
                    }

                    // Reset so the date range count does not carry over the data column count.
                    number_affected = 0;
                    var date_ranges = ChartDateRange.App.GetByChartID(chart.ChartID, null);
                    if (date_ranges != null && date_ranges.TotalRecords > 0)
                    {
                        // Date ranges follow the same confirm-then-delete pattern as the data
                        // columns.
                        if (Confirmed)
                        {
                            foreach (var date_range in date_ranges)
                            {
                                result += ChartDateRange.App.Delete(date_range.ChartDateRangeID, true);
                            }
                        }
                        else
                        {
                            number_affected = date_ranges.TotalRecords.GetValueOrDefault();
                            if (number_affected > 0)
                            {
                                extra_information += $"<b>{number_affected}</b> Chart Date Ranges will also be deleted.<br/>";
                            }
                        }
                    }

                    // Extra text only exists on an unconfirmed pass, so this turns the result into
                    // a Question that asks the user to confirm before the delete goes ahead; on a
                    // confirmed pass no question is added.
                    if (!String.IsNullOrEmpty(extra_information) && result.WasSuccessful)
                    {
                        result.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question,
                            Message = "Are you sure you want to delete this record?" + "<br/><br/>" + extra_information
                        });
                    }

                    // On an unconfirmed pass nothing has been written, so completing the
                    // transaction commits no changes.
                    if (result.WasSuccessful) trans.Complete();
                    return result;
                }
            }
        }

        /// <summary>
        /// The XML type name and namespace set how Chart.Full is serialized, separately from Chart.
        /// </summary>
        [System.Xml.Serialization.XmlType("ChartFull", Namespace = "https://www.vendor.example/schemas/" + "ChartFull")]
        public class Full : Chart, IExtend<Chart, Chart.Full>
        {
            public Full() { }
            /// <summary>
            /// Copies matching values from an arbitrary object or argument array through
            /// ApplicationCommon.Apply; GetNewFull uses this to wrap a new Chart.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            [Common.Admin.Views.DataField]
            [Common.Admin.Views.NiceName("Start Program")]
            public string StartProgramTitle { get; set; }

            [Common.Admin.Views.DataField]
            [Common.Admin.Views.NiceName("End Program")]
            public string EndProgramTitle { get; set; }

            [Common.Admin.Views.DataField]
            [Common.Admin.Views.NiceName("Program Group")]
            public string ProgramGroupTitle { get; set; }

            /// <summary>
            /// Filled by SetDataAsBarChart; null until that runs.
            /// </summary>
            public List<BarChartCategory> Categories { get; set; }
            /// <summary>
            /// One series per row of the bar chart; each point's DateTimeInTicks holds a category
            /// ID, not a time value.
            /// </summary>
            public List<BarChartSeries> Data { get; set; }
            /// <summary>
            /// Filled by SetGridForDisplay with an HTML table of Categories and Data.
            /// </summary>
            public string GridDisplayHtml { get; set; }

            /// <summary>
            /// "None", "Program Group" or "Program Range"; computed on reads by
            /// AdditionalSelections and read by Update to decide which filter ids to clear.
            /// </summary>
            public string FilterBy { get; set; }
        }

        /// <summary>
        /// Lists charts by title for picklists, optionally narrowed to one ChartID.
        /// </summary>
        public class ChartPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var items = new List<PickListItem>();
                // Results are sorted by Title by default.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Chart.Full> list = null;

                var has_key = true;

                // A key that is not a ParameterDictionary is treated as an empty one, so all
                // charts are listed.
                var parameters = (key as ParameterDictionary) ?? new ParameterDictionary();

                if (parameters is ParameterDictionary && parameters.ContainsKey("ChartID"))
                {
                    var keyid = parameters["ChartID"];
                    // A null ChartID value adds no search, so the full list comes back.
                    if (keyid != null) modifier.AddSearch("ChartID", keyid.ToString());
                }

                if (has_key) list = Chart.App.Search(modifier);

                if (list == null || list.TotalRecords == 0)
                {
                    // When nothing matches, a single placeholder item with a null value is
                    // returned.
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    // Display text is the title and the value is the ChartID as a string.
                    foreach (var record in list) items.Add(new PickListItem(Convert.ToString(record.Title), Convert.ToString(record.ChartID)));
                    return items;
                }
            }

            public override Type OperatingOnType
            {
                get { return typeof(Chart); }
                // The setter ignores any value, so the type is always Chart.
                set { }
            }

            /// <summary>
            /// Views.ChartView is the type used to look up charts from this picklist.
            /// </summary>
            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.ChartView); }
            }
        }
    }
}
