/*
 * Builds a grading view of one gradebook: it loads the gradebook, then in one data context reads
 * the filtered entries, every grade on them, the scale template items and the category weights.
 * Each registration of the course gets one entry per gradebook entry plus a summary entry.
 * Per-grade values come from RegistrationJoinGradebookEntry.App.CalculateGradeOrPointsDisplay, and
 * the summary adds up the points it returns, grouped by category.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Gradebook
    {
        public partial class App
        {
            public static Gradebook.Full GetFullGradingShape(Guid GradebookID, Guid? CourseJoinAssessmentPeriodID, Guid? FilterGradebookCategoryID, Guid? RegistrationID)
            {
                // Passing null for both dates leaves the due-date filter off.
                return GetFullGradingShape(GradebookID, CourseJoinAssessmentPeriodID, FilterGradebookCategoryID, RegistrationID, null, null);
            }

            /// <summary>
            /// The gradebook with its course's registrations (only RegistrationID's when given), each with
            /// its grades on the gradebook's entries (those of the assessment period and the category when
            /// given, due between StartDate and EndDate when given) and a summary: the points earned over
            /// the points possible as a fraction, as a grade's Percentage is, shown out of 100 in its
            /// PercentageDisplay (extra credit adds to the earned side only), by category and averaged by
            /// the categories' weights when the gradebook weights them, rounded to the gradebook's Rounding,
            /// with the highest grade of its scale template that the percentage reaches. Each grade's cell
            /// (GradeOrPoints, its scale grade, points and percentage) and the points it earns are
            /// RegistrationJoinGradebookEntry.App.CalculateGradeOrPointsDisplay's.
            /// </summary>
            public static Gradebook.Full GetFullGradingShape(Guid GradebookID, Guid? CourseJoinAssessmentPeriodID, Guid? FilterGradebookCategoryID, Guid? RegistrationID, DateTime? StartDate, DateTime? EndDate)
            {
                var gradebook = GetFull(GradebookID);
                // An unknown gradebook returns null before any data context is opened.
                if (gradebook == null)
                    return null;
                gradebook.CourseJoinAssessmentPeriodID = CourseJoinAssessmentPeriodID;
                using (var ctx = NewDataContext)
                {
                    // Each null filter is skipped by its own clause. Entries are ordered by due
                    // date, and that order becomes the order of every registration's Entries list.
                    var entries = ctx.tw_GradebookEntries.Where(e => e.GradebookID == GradebookID
                        && (CourseJoinAssessmentPeriodID == null || e.CourseJoinAssessmentPeriodID == CourseJoinAssessmentPeriodID)
                        && (FilterGradebookCategoryID == null || e.GradebookCategoryID == FilterGradebookCategoryID)
                        && (StartDate == null || e.DueDate >= StartDate) && (EndDate == null || e.DueDate <= EndDate))
                        .OrderBy(e => e.DueDate).ToList();
                    var entryIDs = entries.Select(e => e.GradebookEntryID).ToList();
                    // Grades are loaded once for all entries and all registrations, then matched
                    // in memory for each registration below.
                    var grades = ctx.tw_RegistrationJoinGradebookEntries.Where(g => entryIDs.Contains(g.GradebookEntryID)).ToList();
                    // The scale is sorted by AtLeast descending, so the first item at or below the
                    // percentage is the highest one reached. With items at 90, 80 and 70 and a
                    // percentage of 85, the first with AtLeast <= 85 is 80.
                    var scale = ctx.tw_GradebookScaleItemTemplates.Where(s => s.GradebookScaleTemplateID == gradebook.GradebookScaleTemplateID).OrderByDescending(s => s.AtLeast).ToList();
                    var scaleItems = scale.Select(s => new GradebookScaleItemTemplate(s)).ToList();
                    var notations = GradebookSpecialNotationItem.App.Search().PagedData;
                    // A category with no WeightPercentage gets weight 0, which keeps it out of the
                    // weighted average.
                    var weights = ctx.tw_GradebookCategories.Where(c => c.GradebookID == GradebookID).ToList()
                        .ToDictionary(c => c.GradebookCategoryID, c => (decimal)(c.WeightPercentage ?? 0));

                    // The query is materialized first, then Registration.App.GetFull is called
                    // once for each registration row.
                    gradebook.Registrations = ctx.tw_Registrations.Where(r => r.CourseID == gradebook.CourseID && (RegistrationID == null || r.RegistrationID == RegistrationID))
                        .ToList().Select(r => Registration.App.GetFull(r.RegistrationID)).ToList();
                    foreach (var reg in gradebook.Registrations)
                    {
                        reg.UseGradebookCategories = gradebook.UseGradebookCategories;
                        reg.Entries = new List<GradebookEntry.Full>();
                        var earned = new Dictionary<Guid, decimal>();
                        var possible = new Dictionary<Guid, decimal>();
                        foreach (var e in entries)
                        {
                            var entry = new GradebookEntry.Full(new GradebookEntry(e)) { RegistrationID = reg.RegistrationID };
                            // A registration with no grade on an entry still gets that entry, but
                            // it adds nothing to the summary.
                            var g = grades.FirstOrDefault(x => x.GradebookEntryID == e.GradebookEntryID && x.RegistrationID == reg.RegistrationID);
                            reg.Entries.Add(entry);
                            if (g == null)
                                continue;
                            entry.Entry = new RegistrationJoinGradebookEntry.Full(new RegistrationJoinGradebookEntry(g));
                            var cell = RegistrationJoinGradebookEntry.App.CalculateGradeOrPointsDisplay(entry, entry.Entry, notations, scaleItems, 0);
                            entry.GradeOrPoints = cell.GradeOrPoints;
                            entry.GradebookScaleItemTitle = cell.GradebookScaleItemTitle;
                            entry.PointsDisplay = cell.PointsDisplay;
                            entry.PercentageDisplay = cell.PercentageDisplay;
                            entry.IsSpecial = cell.IsSpecial;
                            entry.SpecialType = cell.SpecialType;
                            entry.Points = cell.CalculatedPoints;
                            // A grade whose CalculatedPoints is null is shown but counts in
                            // neither earned nor possible.
                            if (entry.Points == null)
                                continue;
                            // Without categories, or for an entry that has no category, points are
                            // pooled under Guid.Empty.
                            var category = gradebook.UseGradebookCategories && e.GradebookCategoryID != null ? e.GradebookCategoryID.Value : Guid.Empty;
                            earned[category] = earned.ContainsKey(category) ? earned[category] + entry.Points.Value : entry.Points.Value;
                            // A category whose entries are all extra credit keeps possible at 0.
                            // It is then left out of graded and of the weighted average, though
                            // its points still count in summary.Points.
                            possible[category] = (possible.ContainsKey(category) ? possible[category] : 0) + (e.IsExtraCredit ? 0 : e.TotalPoints);
                        }

                        var summary = new GradebookEntry.Full { GradebookID = GradebookID, RegistrationID = reg.RegistrationID, Title = "" };
                        summary.Points = earned.Values.Sum();
                        summary.PointsDisplay = Common.Lib.Helpers.TextHelper.FormatDecimalToTwoPlaces(summary.Points);
                        // The cast drops any fractional part of the summed possible points.
                        summary.TotalPoints = (int)possible.Values.Sum();
                        var graded = possible.Keys.Where(k => possible[k] > 0).ToList();
                        // Weighting applies only when at least one graded category has a positive
                        // weight. Category A at 45/50 with weight 60 and B at 16/20 with weight 40
                        // give (90*60 + 80*40)/100 = 86.
                        if (gradebook.UseGradbookCategoryWeighting && graded.Any(k => weights.ContainsKey(k) && weights[k] > 0))
                        {
                            var weighted = graded.Where(k => weights.ContainsKey(k) && weights[k] > 0).ToList();
                            // Graded categories with zero or missing weight drop out of both sums.
                            summary.Percentage = weighted.Sum(k => earned[k] / possible[k] * 100 * weights[k]) / weighted.Sum(k => weights[k]);
                        }
                        else if (summary.TotalPoints > 0)
                            summary.Percentage = summary.Points.Value / summary.TotalPoints * 100;
                        // Rounding happens on the 0–100 scale, before the scale lookup. With
                        // Rounding 1, 86.25 becomes 86.3.
                        summary.Percentage = Math.Round(summary.Percentage, gradebook.Rounding, MidpointRounding.AwayFromZero);
                        // When nothing is graded, the display is empty and Title stays "".
                        summary.PercentageDisplay = graded.Count == 0 ? "" : summary.Percentage + "%";
                        if (graded.Count > 0)
                            summary.Title = scale.Where(s => s.AtLeast <= summary.Percentage).Select(s => s.Abbreviation).FirstOrDefault() ?? "";
                        // The value is stored as a fraction only after the display text and the
                        // scale title have been set from the 0–100 value.
                        summary.Percentage /= 100;
                        reg.Summary = summary;
                    }
                }
                return gradebook;
            }
        }
    }
}
