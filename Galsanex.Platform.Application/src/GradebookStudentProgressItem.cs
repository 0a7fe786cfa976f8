/*
 * Keeps one grade record per student registration inside a student-progress container, with stored
 * calculated values and optional override values. GetNewForEntry builds unsaved records from the
 * course gradebook's live grading shape. GetFullStudentDetail and
 * GetFullStudentDetailWithAssessmentPeriod load a stored record and its entries, then pass them to
 * ProcessGetFullStudentDetail. That method groups the entries into categories with point totals
 * and lets override values replace the calculated ones. The cascading delete removes or counts
 * child entries before the record goes, and the picklist lists records by calculated grade.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A grading container for a student's grades for a course.
    /// </summary>
    [GradebookStudentProgressItem.CascadingDelete]
    public partial class GradebookStudentProgressItem : GalsanexPlatformObject<GradebookStudentProgressItem, tw_GradebookStudentProgressItem>
    {
        //========== GENERATED FIELDS - DO NOT MODIFY DIRECTLY ==========
        #region Fields
        ///<summary>
        ///Get or set GradebookStudentProgressItemID
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Gradebook Student Progress Item"), Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Hidden, Galsanex.Common.Admin.Views.Disabled, Galsanex.Common.Lib.Application.PrimaryKey, Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)] public System.Guid GradebookStudentProgressItemID {get; set; }

        ///<summary>
        ///Get or set GradebookStudentProgressID
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Gradebook Student Progress"), Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(GradebookStudentProgress.GradebookStudentProgressPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.DropDown), Galsanex.Common.Lib.Application.ForeignKey(typeof(GradebookStudentProgress), "Title", "GradebookStudentProgressTitle", "Gradebook Student Progress")] public System.Guid GradebookStudentProgressID {get; set; }

        ///<summary>
        ///Get or set RegistrationID
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Student"), Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Registration.RegistrationPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.DropDown), Galsanex.Common.Lib.Application.ForeignKey(typeof(Registration), null, "RegistrationTitle", "Registration")] public System.Guid RegistrationID {get; set; }

        ///<summary>
        ///Get or set TotalPossiblePoints
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Total Possible Points"), Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode] public decimal TotalPossiblePoints {get; set; }

        ///<summary>
        ///Get or set CalculatedGrade
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Calculated Grade"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Searchable] public string CalculatedGrade {get; set; }

        ///<summary>
        ///Get or set CalculatedPoints
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Calculated Points"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode] public decimal? CalculatedPoints {get; set; }

        ///<summary>
        ///Get or set CalculatedPercentage
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Calculated Percentage"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode] public decimal? CalculatedPercentage {get; set; }

        ///<summary>
        ///Get or set OverrideGrade
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Override Grade"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Searchable, Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ProgressDefaultGradebookScaleTemplateItemsPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.DropDown)] public string OverrideGrade {get; set; }

        ///<summary>
        ///Get or set OverridePoints
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Override Points"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode] public decimal? OverridePoints {get; set; }

        ///<summary>
        ///Get or set OverridePercentage
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Override Percentage"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode] public decimal? OverridePercentage {get; set; }

        ///<summary>
        ///Get or set Created
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Created"), Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Disabled, Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.TimeStampNow)] public System.DateTime Created {get; set; }

        ///<summary>
        ///Get or set CreatedBy
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Created By"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Disabled] public System.Guid? CreatedBy {get; set; }

        ///<summary>
        ///Get or set Modified
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Modified"), Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Disabled, Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.TimeStampNow)] public System.DateTime Modified {get; set; }

        ///<summary>
        ///Get or set ModifiedBy
        ///</summary>
        [Galsanex.Common.Admin.Views.NiceName("Modified By"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Disabled] public System.Guid? ModifiedBy {get; set; }

        #endregion
        //========== END GENERATED FIELDS ==========  

        // ========== START OF CUSTOM CODE AREA ==========
        #region Constructors

        public GradebookStudentProgressItem() : base() { }

        /// <summary>
        /// Builds the object from a row of the mapped table type; the copying is done by the base
        /// class.
        /// </summary>
        public GradebookStudentProgressItem(tw_GradebookStudentProgressItem obj) : base(obj) { }

        #endregion

        #region Framework Handlers
        /// <summary>
        /// Each call creates a new context that the caller owns. CommandTimeout is in seconds for a
        /// LINQ to SQL context, so 36000 allows a command to run up to ten hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            PlatformDataContext ctx = new PlatformDataContext(this.GetConnectionString());

            ctx.CommandTimeout = 36000;

            return ctx;
        }
        /// <summary>
        /// Creates a throwaway instance only to reach GetDataContext. Each read returns a new
        /// context with the same long timeout, which the caller must dispose.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                object ctx = new GradebookStudentProgressItem().GetDataContext();
                return ctx as PlatformDataContext;
            }
        }


        /// <summary>
        /// Always throws, so any code path that asks this type for a system class id fails at run
        /// time.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type GradebookStudentProgressItem does not have its SystemClassId set!");
        }

        /// <summary>
        /// A fixed name that does not change with the runtime type, so a Full instance reports the
        /// same name as its base.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "GradebookStudentProgressItem";
            }
        }
        #endregion

        #region Applications
        ///<Summary>
        ///A grading container for a student's grades for a course.
        ///</Summary>
        public partial class App : GalsanexCrudApplicationLogic<GradebookStudentProgressItem, tw_GradebookStudentProgressItem, Full, Guid, App>
        {
            /// <summary>
            /// Adds the filter to the caller's modifier rather than to a copy, so a modifier reused
            /// across calls keeps gaining filters. A null modifier is replaced by a fresh one,
            /// which gives the default search with only this filter.
            /// </summary>
            public static PagedResult<Full> GetByGradebookStudentProgressID(Guid GradebookStudentProgressID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("GradebookStudentProgressID", "System.Guid", GradebookStudentProgressID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Presets only the parent progress key through the parameter dictionary. Any other
            /// required fields, such as RegistrationID, are left for the caller to set.
            /// </summary>
            public static GradebookStudentProgressItem NewWithGradebookStudentProgressID(Guid GradebookStudentProgressID)
            {
                GradebookStudentProgressItem obj = GradebookStudentProgressItem.App.New(new ParameterDictionary().AddTo("GradebookStudentProgressID", GradebookStudentProgressID));

                return obj;
            }

            /// <summary>
            /// Same pattern as GetByGradebookStudentProgressID: the caller's modifier is mutated,
            /// and a null modifier gets a new one.
            /// </summary>
            public static PagedResult<Full> GetByRegistrationID(Guid RegistrationID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("RegistrationID", "System.Guid", RegistrationID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Presets only the registration key. The parent progress key must still be set before
            /// the record is usable.
            /// </summary>
            public static GradebookStudentProgressItem NewWithRegistrationID(Guid RegistrationID)
            {
                GradebookStudentProgressItem obj = GradebookStudentProgressItem.App.New(new ParameterDictionary().AddTo("RegistrationID", RegistrationID));

                return obj;
            }

            ///<summary>
            ///Calculates and returns a show of all the student grading shapes
            ///for a grade book and period for the specified course.  Creates a fresh copy
            ///of the progress items which is not saved.
            ///</summary>
            public static List<Full> GetNewForEntry(Guid CourseID, DateTime? StartDate, DateTime? EndDate, Guid? CourseJoinAssessmentPeriodID, Guid? GradebookID)
            {
                // Returns null when the course has no gradebook. When the gradebook exists but has
                // no registrations in range, the method returns an empty list instead, so callers
                // must handle both results.
                var gb_app = Gradebook.App.GetByCourse(CourseID);

                if (gb_app == null)
                {
                    return null;
                }

                List<GradebookScaleItemTemplate> scale_items = null;

                var finalList = new List<Full>();

                // The grading shape is limited by the optional assessment period and the start and
                // end dates.
                var shape = Gradebook.App.GetFullGradingShape(gb_app.GradebookID, CourseJoinAssessmentPeriodID, null, null, StartDate, EndDate);

                if (shape != null && shape.Registrations != null && shape.Registrations.Count > 0)
                {
                    if (scale_items == null && gb_app.GradebookScaleTemplateID != null)
                    {
                        scale_items = GradebookScaleItemTemplate.App.GetByGradebookScaleTemplateID(gb_app.GradebookScaleTemplateID, null).Select<GradebookScaleItemTemplate.Full, GradebookScaleItemTemplate>(x => x).ToList();
                    }

                    // One result item is kept per RegistrationID. If the shape lists a
                    // registration more than once, the later row overwrites the grade and
                    // percentage values of the earlier one.
                    foreach (var reg in shape.Registrations)
                    {
                        // Linear search through the items built so far, so the cost grows with the
                        // square of the number of registrations.
                        var curr_p_item = finalList.Where(x => x.RegistrationID == reg.RegistrationID).FirstOrDefault();

                        if (curr_p_item == null)
                        {
                            // The new item is wrapped in Full so it can carry display-only fields.
                            // Its GradebookStudentProgressID is not set here.
                            curr_p_item = new Full(GradebookStudentProgressItem.App.New());

                            curr_p_item.RegistrationID = reg.RegistrationID;

                            curr_p_item.StudentTitle = reg.EnrollmentTitle;

                            finalList.Add(curr_p_item);
                        }

                        curr_p_item.CalculatedGrade = reg.Summary.Title;

                        // Formatting to nine decimals and parsing back rounds the value to nine
                        // places, so 0.8766666666667 becomes 0.876666667. Both steps use the
                        // current culture, so the decimal separator survives the round trip. The
                        // value stays a fraction and is not multiplied by 100.
                        curr_p_item.CalculatedPercentage = Convert.ToDecimal(string.Format("{0:F9}", reg.Summary.Percentage));

                        curr_p_item.PercentageDisplay = reg.Summary.PercentageDisplay;

                        // With category weighting, raw points are not meaningful for the whole
                        // course. The point fields are therefore not filled from the summary, and
                        // Weighted tells consumers to rely on the percentage.
                        if (gb_app.UseGradbookCategoryWeighting == true)
                        {
                            curr_p_item.Weighted = true;
                        }
                        else
                        {
                            // Unweighted case: the summary total is cast to decimal. Missing
                            // earned points become 0 rather than null.
                            curr_p_item.TotalPossiblePoints = (decimal)reg.Summary.TotalPoints;

                            curr_p_item.CalculatedPoints = reg.Summary.Points.GetValueOrDefault();
                        }

                    }
                }

                return finalList;
            }

            /// <summary>
            /// Needs a non-null item, because its fields are read even when there are no entries.
            /// With a null or empty entry list, Categories is left as it was and only the override
            /// and percentage steps at the end run.
            /// </summary>
            public static Full ProcessGetFullStudentDetail(Guid GradebookStudentProgressItemID, Full item, List<GradebookStudentProgressItemEntry.Full> all_entries)
            {
                if (all_entries != null && all_entries.Count > 0)
                {
                    // Categories come from the parent progress record, not from the entries. A
                    // null page is replaced by an empty list so the loop below still runs.
                    var categories = GradebookStudentProgressCategory.App.GetByGradebookStudentProgressID(item.GradebookStudentProgressID, null).PagedData
                        ?? new List<GradebookStudentProgressCategory.Full>();

                    // The "No Category" row is only added when some entry has no
                    // GradebookCategoryID. Its insertion position has no effect, because the loop
                    // below orders all categories by Title.
                    if (all_entries.Count(x => x.GradebookCategoryID == null) > 0)
                    {
                        // Guid.Empty marks this synthetic row, and the category filter below
                        // selects the null-category entries when it sees that marker.
                        categories.InsertAt(0, new GradebookStudentProgressCategory.Full()
                        {
                            GradebookCategoryID = Guid.Empty,
                            Title = "No Category"
                        });
                    }

                    // Every special notation item is loaded once with a default search and reused
                    // for each entry, instead of being looked up per entry.
                    var all_special_notations = GradebookSpecialNotationItem.App.Search(null).PagedData;

                    // Scale items are resolved through the parent progress record and passed to
                    // the grade calculator for scale-type entries.
                    var scale_items = GradebookScaleItemTemplate.App.GetForGradebookStudentProgress(item.GradebookStudentProgressID);

                    List<EOSGradebookCategory> categoryRecords = new List<EOSGradebookCategory>();
                    //process entries
                    foreach (var cat in categories.OrderBy(x => x.Title))
                    {
                        var cat_id = cat.GradebookCategoryID;

                        // Deferred query: it is run again by the Count and the ordered loop below.
                        var entries = cat_id == Guid.Empty ? all_entries.Where(x => x.GradebookCategoryID == null) : all_entries.Where(x => x.GradebookCategoryID == cat_id);

                        var w = cat.WeightedPercentage;

                        var n = cat.Title;

                        // The weight display is the weight's default string form followed by a
                        // percent sign, and it stays null for categories without a weight.
                        EOSGradebookCategory category = new EOSGradebookCategory()
                        {
                            Title = n,
                            WeightPercentDisplay = w == null ? null : string.Format("{0}%", w)
                        };

                        // The category is added before its entries are processed. Categories with
                        // no entries still appear in the result, and they get a placeholder row.
                        categoryRecords.Add(category);

                        // Points start at 0 rather than null, so the null check further down
                        // always passes. The total is an int because entry totals are added as
                        // integer values.
                        decimal? cat_points = 0;

                        int cat_total_points = 0;

                        List<EOSGradebookEntry> summaries = new List<EOSGradebookEntry>();

                        if (entries.Count() > 0)
                        {
                            foreach (var entry in entries.OrderBy(x => x.DueDate))
                            {
                                GradebookSpecialNotationItem.Full special_notation = entry.GradebookScaleItemID == null ? null : all_special_notations.Where(x => x.GradebookSpecialNotationItemID == entry.GradebookScaleItemID.Value).FirstOrDefault();

                                GradebookScaleItemTemplate scale_item = entry.GradebookScaleItemID == null || special_notation != null ? null : scale_items.Where(x => x.GradebookScaleItemTemplateID == entry.GradebookScaleItemID.Value).FirstOrDefault();

                                // The grading type is chosen in a fixed order. A matching special
                                // notation gives "SPECIAL", then an out-of total gives "Out Of",
                                // then a stored percentage gives "Percentage", then a scale item
                                // id gives "Scale", and otherwise "Points". An entry with both a
                                // percentage and a scale item id is therefore treated as
                                // "Percentage".
                                var type = (special_notation != null ? "SPECIAL" : entry.OutOfTotalPoints == null ? entry.Percentage == null ? entry.GradebookScaleItemID == null ? "Points" : "Scale" : "Percentage" : "Out Of");

                                // Builds a temporary gradebook entry and student result from the
                                // stored values, so this shared calculator produces the same
                                // display strings and calculated points as live grading.
                                var c_grade = RegistrationJoinGradebookEntry.App.CalculateGradeOrPointsDisplay(new GradebookEntry.Full()
                                {
                                    GradingType = type,
                                    TotalPoints = entry.TotalPoints.Value,
                                    OutOfTotalPoints = entry.OutOfTotalPoints

                                }, new RegistrationJoinGradebookEntry()
                                {

                                    Points = entry.Points,
                                    OutOfPoints = entry.OutOfPoints,
                                    Percentage = entry.Percentage,
                                    GradebookScaleItemID = entry.GradebookScaleItemID
                                }, all_special_notations, scale_items, 0);

                                summaries.Add(new EOSGradebookEntry()
                                {
                                    Title = entry.Title,
                                    DueDate = entry.DueDate,
                                    IsExtraCredit = entry.IsExtraCredit,
                                    Points = entry.Points,
                                    PointsDisplay = c_grade.PointsDisplay,
                                    TotalPoints = entry.TotalPoints,
                                    Percentage = entry.Percentage,
                                    PercentageDisplay = c_grade.PercentageDisplay,
                                    GradebookScaleItemTitle = c_grade.GradebookScaleItemTitle,
                                    OutOfPoints = entry.OutOfPoints,
                                    OutOfTotalPoints = entry.OutOfTotalPoints,
                                    CalculatedPoints = c_grade.CalculatedPoints,
                                    SpecialType = c_grade.SpecialType
                                });


                                // Extra-credit points are added to the earned points but, below,
                                // not to the possible total. For example, 8 of 10, 9 of 10 and 2
                                // extra credit give 19 points out of 20, which is 95.00 percent.
                                if (c_grade.CalculatedPoints != null)
                                {
                                    cat_points = cat_points + c_grade.CalculatedPoints;
                                }

                                // An entry adds to the possible total only when it has a total, is
                                // not extra credit, and produced calculated points. Ungraded
                                // entries therefore lower neither the points nor the percentage.
                                if (entry.TotalPoints != null && !entry.IsExtraCredit && c_grade.CalculatedPoints != null)
                                {
                                    cat_total_points += entry.TotalPoints.Value;
                                }
                            }

                            category.Entries = summaries;

                            // The total check prevents division by zero. When no graded
                            // non-extra-credit entry exists, the category keeps its entries but
                            // gets no points, totals or percent.
                            if (cat_points != null && cat_total_points > 0)
                            {
                                category.Points = cat_points.Value;

                                category.PointsDisplay = TextHelper.FormatDecimalToTwoPlaces(cat_points.Value);

                                category.TotalPoints = cat_total_points;

                                category.TotalPointsDisplay = TextHelper.FormatDecimalToTwoPlaces(Convert.ToDecimal(cat_total_points));

                                // The category percent is raw earned over possible times 100, with
                                // no category weight applied.
                                category.PercentDisplay = TextHelper.FormatDecimalToTwoPlaces((cat_points.Value
                                    / Convert.ToDecimal(cat_total_points)) * 100);
                            }
                        }
                        else
                        {
                            // A single placeholder row, so an empty category still shows something
                            // under its title.
                            summaries.Add(new EOSGradebookEntry()
                            {
                                Title = "No assignments in this category."
                            });

                            category.Entries = summaries;
                        }

                    }

                    // Replaces any categories already on the item.
                    item.Categories = categoryRecords;
                }

                // An override percentage is used as given. Otherwise the stored fraction is scaled
                // to a percentage, so 0.875 becomes 87.5 and is shown as "87.50". The scaling
                // changes the item itself, so processing the same item twice multiplies by 100
                // again.
                item.CalculatedPercentage = item.OverridePercentage ?? item.CalculatedPercentage * 100;

                item.PercentageDisplay = TextHelper.FormatDecimalToTwoPlaces(item.CalculatedPercentage);

                // An empty override string counts as no override, so the calculated grade stays.
                item.CalculatedGrade = !string.IsNullOrEmpty(item.OverrideGrade) ? item.OverrideGrade : item.CalculatedGrade;

                return item;
            }

            /// <summary>
            /// The progress item with its categories and entries worked out (ProcessGetFullStudentDetail).
            /// </summary>
            public static Full GetFullStudentDetail(Guid GradebookStudentProgressItemID)
            {
                // Loads the item with GetFull and all its stored entries, then lets
                // ProcessGetFullStudentDetail build the categories and apply overrides.
                var item = GetFull(GradebookStudentProgressItemID);
                var entries = GradebookStudentProgressItemEntry.App.GetByGradebookStudentProgressItemID(GradebookStudentProgressItemID).PagedData;
                return ProcessGetFullStudentDetail(GradebookStudentProgressItemID, item, entries);
            }

            /// <summary>
            /// As GetFullStudentDetail, counting only the entries of gradebook entries in that course
            /// assessment period.
            /// </summary>
            public static Full GetFullStudentDetailWithAssessmentPeriod(Guid GradebookStudentProgressItemID, Guid CourseJoinAssessmentPeriodID)
            {
                var item = GetFull(GradebookStudentProgressItemID);
                // Collects the ids of gradebook entries in the period, then keeps only the
                // progress entries that point at one of them. Categories with no matching entries
                // get the placeholder row.
                var inPeriod = GradebookEntry.App.GetByCourseJoinAssessmentPeriodID(CourseJoinAssessmentPeriodID).Select(x => x.GradebookEntryID).ToList();
                var entries = GradebookStudentProgressItemEntry.App.GetByGradebookStudentProgressItemID(GradebookStudentProgressItemID).PagedData
                    .Where(x => inPeriod.Contains(x.GradebookEntryID)).ToList();
                return ProcessGetFullStudentDetail(GradebookStudentProgressItemID, item, entries);
            }
        }
        #endregion

        public class SystemFilters
        {
        }

        /// <summary>
        /// Hooked to the class by the attribute on GradebookStudentProgressItem, so it runs before
        /// a record of this type is deleted.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// An unconfirmed call deletes nothing: it counts child entries and returns an
            /// Information result asking for confirmation. A confirmed call deletes each child
            /// entry and merges their results. Objects of any other type pass with plain success.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                //first do default 
                ValidationResultCollection retColl = ValidationResultCollection.Success;

                GradebookStudentProgressItem item = to_delete as GradebookStudentProgressItem;

                if (item == null)
                {
                    return retColl;
                }

                //Check for dependent records
                using (TransactionScope sc = TransactionHelper.NewReadCommitted())
                {
                    String Message = "";
                    int numAffected = 0;

                    // Child entries are read inside a read-committed transaction scope so the
                    // count or deletes and the completion decision share one scope.
                    var entries = GradebookStudentProgressItemEntry.App.GetByGradebookStudentProgressItemID(item.GradebookStudentProgressItemID, null);

                    if (entries != null && entries.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var entry in entries)
                            {
                                // Each child result is added to the collection, so one failed
                                // child delete makes the whole result unsuccessful and keeps the
                                // scope from completing.
                                retColl += GradebookStudentProgressItemEntry.App.Delete(entry.GradebookStudentProgressItemEntryID, true);
                            }
                        }
                        else
                        {
                            // A null record count is treated as zero, and then no message is
                            // added.
                            numAffected = entries.TotalRecords.GetValueOrDefault();

                            if (numAffected > 0)
                                Message += String.Format("<b>{0}</b> Gradebook Student Progress Item Entries will also be deleted.<br/>", numAffected);
                        }
                    }


                    // The confirmation prompt is added only on the unconfirmed path, where no
                    // deletes were made.
                    if (!String.IsNullOrEmpty(Message) && retColl.WasSuccessful)
                        retColl.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Information,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + Message
                        });

                    //Complete the transaction
                    if (retColl.WasSuccessful)
                        sc.Complete();

                    return retColl;
                }
            }
        }

        /// <summary>
        /// A full model returning all fields and the specified nested objects.
        /// The datacontext used to create this object and any sub objects must
        /// be valid and any objects retrieved from the database are not deferred.
        /// Additional nested models must be added by hand.
        /// </summary>
        [System.Xml.Serialization.XmlType("GradebookStudentProgressItemFull", Namespace = "https://www.vendor.example/schemas/GradebookStudentProgressItemFull")]
        public class Full : GradebookStudentProgressItem, IExtend<GradebookStudentProgressItem, GradebookStudentProgressItem.Full>
        {
            public Full() { }
            /// <summary>
            /// Fills this model from another object's values. GetNewForEntry uses it to wrap a new
            /// base record.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            [DataField, NiceName("Gradebook Student Progress")]
            public String GradebookStudentProgressTitle { get; set; }
            [DataField, NiceName("Registration")]
            public String RegistrationTitle { get; set; }

            //Custom Properties
            public string StudentTitle { get; set; }

            /// <summary>
            /// Set by GetNewForEntry when the gradebook weights categories. In that case the point
            /// fields are not filled from the summary.
            /// </summary>
            public bool Weighted { get; set; }

            /// <summary>
            /// Filled by ProcessGetFullStudentDetail with one record per category, ordered by
            /// title, each holding its entries and totals.
            /// </summary>
            public List<EOSGradebookCategory> Categories { get; set; }

            /// <summary>
            /// Comes straight from the grading summary in GetNewForEntry.
            /// ProcessGetFullStudentDetail instead sets it to the two-place form of the final
            /// percentage.
            /// </summary>
            public string PercentageDisplay { get; set; }

            public string SnapshotPeriodTitle { get; set; }
        }

        public class GradebookStudentProgressItemPickList : PickList
        {
            //This method returns the entire list.  Add records by creating new PickListItem objects.
            public override List<PickListItem> GetItems(Object key)
            {
                //Start with an empty list
                List<PickListItem> retList = new List<PickListItem>();

                //Set up a search modifier
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "CalculatedGrade");

                //Create empty response 
                PagedResult<GradebookStudentProgressItem.Full> records = null;

                //Just default this to true.  Can be changed any number of ways.
                bool ShouldSearch = true;

                // A key that is not a parameter dictionary is replaced by an empty one, so the
                // dictionary is never null below and the search runs without a filter.
                ParameterDictionary temp_dictionary = key as ParameterDictionary ?? new ParameterDictionary();

                if (temp_dictionary != null)
                {
                    //here you can do actual validations on Key or just leave it to autochecking
                }

                // The only supported filter narrows the list to one record id. Other keys in the
                // dictionary are ignored.
                if (temp_dictionary != null && temp_dictionary.ContainsKey("GradebookStudentProgressItemID") && temp_dictionary["GradebookStudentProgressItemID"] != null)
                {
                    modifier.AddSearch("GradebookStudentProgressItemID", temp_dictionary["GradebookStudentProgressItemID"].ToString());

                }

                if (ShouldSearch)
                    records = GradebookStudentProgressItem.App.Search(modifier);

                // An empty result gives a single "None to display" item with a null value, never
                // an empty list.
                if (records == null || records.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    // Each item shows the calculated grade and carries the record id as its value,
                    // so several records with the same grade show identical labels.
                    foreach (var record in records)
                        retList.Add(new PickListItem(Convert.ToString(record.CalculatedGrade), Convert.ToString(record.GradebookStudentProgressItemID)));

                    return retList;
                }

            }

            /// <summary>
            /// The setter ignores any value given to it, so the operating type is always this
            /// class.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(GradebookStudentProgressItem);
                }
                set
                {
                    //Set it anyway you need here.  This is here for legacy reasons only!
                }
            }

            /// <summary>
            /// Points the picklist's finder at the view type for this record.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.GradebookStudentProgressItemView);
                }
            }

        }
    }
}
