using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester
{
   /// <summary>
   /// Datasource and row type in one: the second type argument is this class, so each instance
   /// carries one student's matrix item for one course.
   /// </summary>
   public class AssessmentMatrixQuery : GalsanexReportDatasourceBase<AssessmentMatrixQuery.Parameters, AssessmentMatrixQuery>
   {
      #region Public classes
      /// <summary>
      /// A class containing parameters for the report.
      /// </summary>
      public class Parameters
      {
         /// <summary>
         /// Gets or sets an enrollment ID.
         /// </summary>
         public Guid? EnrollmentID { get; set; }

         #region Terms
         /// <summary>
         /// Gets or sets the chosen term type for the report.  Values may be: <c>SuperTerm</c> or <c>Term</c>.
         /// </summary>
         public string ChooseTermType { get; set; }
         /// <summary>
         /// Gets or sets the ID of a term.
         /// </summary>
         public Guid? TermID { get; set; }
         /// <summary>
         /// Gets or sets the ID of a super term.
         /// </summary>
         public Guid? SuperTermID { get; set; }
         #endregion
         #region Programs
         /// <summary>
         /// Gets or sets the chosen program type for the report.  Values may be: <c>Program</c> or <c>ProgramGroup</c> or <c>StartEndProgram</c>.
         /// </summary>
         public string ChooseProgramType { get; set; }
         /// <summary>
         /// Gets or sets the ID of a program.
         /// </summary>
         public Guid? ProgramID { get; set; }
         /// <summary>
         /// Gets or sets the ID of a program group.
         /// </summary>
         public Guid? ProgramGroupID { get; set; }
         /// <summary>
         /// Gets or sets the ID of the starting value for a range of programs.
         /// </summary>
         public Guid? StartProgramID { get; set; }
         /// <summary>
         /// Gets or sets the ID of the ending value for a range of programs.
         /// </summary>
         public Guid? EndProgramID { get; set; }
         #endregion
      }
      /// <summary>
      /// One cell of a matrix row: an assessment period and the value recorded for it.
      /// </summary>
      public class AssessmentPeriodItem
      {
         public Guid AssessmentPeriodID { get; set; }
         public string AssessmentPeriodTitle { get; set; }
         /// <summary>
         /// Dates and values are held as display text, and nothing here parses or orders them.
         /// </summary>
         public string DueDate { get; set; }
         public string AssessmentValue { get; set; }
      }
      #endregion
      /// <summary>
      /// Only the term filter is checked here. The enrollment and program choices pass through
      /// without validation.
      /// </summary>
      public override ValidationResultCollection ValidateParameters(Parameters Parameters)
      {
         ValidationResultCollection rtnValue = ValidationResultCollection.Success;
         // ChooseTermType decides whether TermID or SuperTermID is the ID that must be supplied.
         rtnValue += TermChoiceWithDatePickList.ValidateWithRequireWithThrow(Parameters.ChooseTermType, Parameters.TermID, Parameters.SuperTermID, null);
         return rtnValue;
      }

      /// <summary>
      /// One row per student, course, matrix and matrix item recorded for the chosen enrollments,
      /// with the value of each assessment period in due-date order: the scale item's title, else
      /// the written description.
      /// </summary>
      public override List<AssessmentMatrixQuery> Run(Parameters Parameters)
      {
         using (var ctx = (PlatformDataContext)new EvaluationMatrix().GetDataContext())
         {
            var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, Parameters.ChooseTermType, Parameters.TermID, Parameters.SuperTermID, null,
               Parameters.ChooseProgramType, Parameters.ProgramID, Parameters.ProgramGroupID, Parameters.StartProgramID, Parameters.EndProgramID,
               true, true, true, true, true, true, true, true, true, true);
            var values = (from r in ctx.tw_Registrations
                          where enrollment_ids.Contains(r.EnrollmentID) && (Parameters.EnrollmentID == null || r.EnrollmentID == Parameters.EnrollmentID)
                          let e = r.tw_Enrollment
                          let p = e.tw_Admission.tw_Student.tw_Person
                          let t = e.tw_TermJoinProgram.tw_Term
                          from rjap in r.tw_RegistrationJoinAssessmentPeriods
                          from v in rjap.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods
                          join mi in ctx.tw_EvaluationMatrixItems on v.EvaluationMatrixItemID equals mi.EvaluationMatrixItemID
                          join m in ctx.tw_EvaluationMatrixes on mi.EvaluationMatrixID equals m.EvaluationMatrixID
                          let ap = rjap.tw_AssessmentPeriod
                          orderby p.Lastname, p.Firstname, r.tw_Course.Title, m.Title, mi.Order, ap.AssessmentDueDate
                          select new
                          {
                             p.PersonID, TermAbrev = t.TranscriptAbbreviation, TermBeginDate = t.BeginDate, p.Firstname, p.Lastname, r.RegistrationID, Course = r.tw_Course.Title,
                             Matrix = m.DisplayTitle ?? m.Title, mi.EvaluationMatrixItemID, MatrixItem = mi.Title, ap.AssessmentPeriodID, AssessmentPeriodTitle = ap.tw_AssessmentPeriodType.Title, ap.AssessmentDueDate,
                             Value = ctx.tw_EvaluationMatrixScaleItems.Where(si => si.EvaluationMatrixScaleItemID == v.EvaluationMatrixScaleItemID).Select(si => si.Title).FirstOrDefault() ?? v.Description
                          }).ToList();
            return values.GroupBy(x => new { x.RegistrationID, x.EvaluationMatrixItemID }).Select(g => new AssessmentMatrixQuery
            {
               PersonID = g.First().PersonID,
               TermAbrev = g.First().TermAbrev,
               TermBeginDate = g.First().TermBeginDate,
               Firstname = g.First().Firstname,
               Lastname = g.First().Lastname,
               Course = g.First().Course,
               Matrix = g.First().Matrix,
               MatrixItem = g.First().MatrixItem,
               Assessments = g.Select(x => new AssessmentPeriodItem { AssessmentPeriodID = x.AssessmentPeriodID, AssessmentPeriodTitle = x.AssessmentPeriodTitle, DueDate = x.AssessmentDueDate.ToShortDateString(), AssessmentValue = x.Value }).ToList()
            }).ToList();
         }
      }

      public Guid PersonID { get; set; }
      public string TermAbrev { get; set; }
      public string TermBeginDate { get; set; }
      public string Firstname { get; set; }
      public string Lastname { get; set; }
      public string Course { get; set; }
      public string Matrix { get; set; }
      public string MatrixItem { get; set; }
      /// <summary>
      /// Not initialised here, so it stays null until the datasource fills it.
      /// </summary>
      public List<AssessmentPeriodItem> Assessments { get; set; }
   }
}
