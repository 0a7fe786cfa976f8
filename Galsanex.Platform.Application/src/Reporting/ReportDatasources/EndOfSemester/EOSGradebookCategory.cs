/*
 * Plain data shapes for a gradebook section of an end-of-semester report. A category carries its
 * own totals and the list of entries beneath it. Most values appear twice, as a raw number and as
 * a preformatted display string.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester
{
  /// <summary>
  /// One gradebook category with its aggregate score. TotalPoints is non-nullable here, while the
  /// entry-level total may be null.
  /// </summary>
  public class EOSGradebookCategory
  {
    public string Title { get; set; }
    public decimal? Points { get; set; }
    public string PointsDisplay { get; set; }
    public int TotalPoints { get; set; }
    public string TotalPointsDisplay { get; set; }
    public string PercentDisplay { get; set; }
    public string WeightPercentDisplay { get; set; }
    public List<EOSGradebookEntry> Entries { get; set; }
  }

  /// <summary>
  /// One graded item within a category; Order is an explicit sort key rather than relying on list
  /// position.
  /// </summary>
  public class EOSGradebookEntry
  {
    public string Title { get; set; }
    public decimal? Points { get; set; }
    public string PointsDisplay { get; set; }
    public int? TotalPoints { get; set; }
    public string TotalPointsDisplay { get; set; }
    public int Order { get; set; }
    public decimal? CalculatedPoints { get; set; }
    public string CalculatedPointsDisplay { get; set; }
    public bool IsExtraCredit { get; set; }
    public DateTime? DueDate { get; set; }
    public decimal? Percentage { get; set; }
    public decimal? OutOfPoints { get; set; }
    public int? OutOfTotalPoints { get; set; }
    public string PercentageDisplay { get; set; }
    public string GradebookScaleItemTitle { get; set; }
    public string SpecialType { get; set; }
  }
}
