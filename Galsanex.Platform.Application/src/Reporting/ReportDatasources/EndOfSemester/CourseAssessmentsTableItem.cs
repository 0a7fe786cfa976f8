/*
 * Holds one course assessments table: header items, each with a display title, weight text, course
 * title and a flag for leaving it out of weighting, plus the registration rows.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester
{
   public class CourseAssessmentsTableItem
   {

      public List<TableHeaderItem> Header { get; set; }
      public List<RegistrationJoinAssessmentPeriod.Full> Items{get;set;}
      public class TableHeaderItem
      {

         public string DisplayTitle { get; set; }
         public string WeightDisplay { get; set; }
         public string CourseTitle { get; set; }
         public bool ExcludeFromWeighting {get;set;}

      }
   }
}
