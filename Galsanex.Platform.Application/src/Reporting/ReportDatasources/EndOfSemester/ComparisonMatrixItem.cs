/*
 * Plain data holder with no logic: display text, a scale ID, a comparison-only flag and two lists
 * of full records.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester
{
   public class ComparisonMatrixItem
   {
      public string PublicDescription { get; set; }
      public string DisplayTitle { get; set; }
      public bool ShowComparisonMatrixOnly { get; set; }
      public string ScaleDescription { get; set; }
      public Guid EvaluationMatrixScaleID { get; set; }
      /// <summary>
      /// Neither list is initialised here, so each stays null until a caller assigns it.
      /// </summary>
      public List<AssessmentPeriod.Full> AssessmentPeriods { get; set; }
      public List<EvaluationMatrixJoin.Full> Items { get; set; }
   }
}
