/*
 * A single bag of report data combining course, department, teacher and term identity with
 * narratives, evaluation matrices, gradebook results, reflection and transcript notes. It holds no
 * logic. Related pieces sit side by side, such as each narrative and its Canvas-prefixed
 * counterpart, and primary and second matrices, so a report layout can choose between them.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester
{
  /// <summary>
  /// AddressID and CourseID are non-nullable, while the term and department IDs may be null.
  /// </summary>
  public class EndOfSemesterItem
  {
    public Guid AddressID { get; set; }
    public Guid? SuperTermID { get; set; }
    public string SuperTermTitle { get; set; }
    public string TeacherTitle { get; set; }
    public string AssessmentTitle { get; set; }
    public string MatrixHtml { get; set; }
    public bool IsBlock { get; set; }

    public Guid CourseID { get; set; }
    public string CourseTitle { get; set; }
    public string CourseDescription { get; set; }
    public string CourseAttendanceSummary { get; set; }
    /// <summary>
    /// Two department sort keys plus a separate Order give a report several levels to sort rows by.
    /// </summary>
    public int DepartmentOrder { get; set; }
    public int DepartmentSubOrder { get; set; }
    public string DepartmentTitle { get; set; }
    public Guid? DepartmentID { get; set; }

    public int Order { get; set; }

    /// <summary>
    /// Each narrative text has a Canvas-prefixed twin stored independently; nothing here copies one
    /// into the other.
    /// </summary>
    public string NarrativeText { get; set; }
    public string CanvasNarrativeText { get; set; }

    public string SecondNarrativeText { get; set; }
    public string CanvasSecondNarrativeText { get; set; }

    public string SecondNarrativeAssessmentTitle { get; set; }
    public string CanvasSecondNarrativeAssessmentTitle { get; set; }

    public string GridText { get; set; }
    public string KeyText { get; set; }

    public string TitleFont { get; set; }
    public string BlockBegin { get; set; }

    /// <summary>
    /// Matrices and SecondMatrices use the same join type; ComparisonMatrices uses a different item
    /// type.
    /// </summary>
    public List<EvaluationMatrixJoin.Full> Matrices { get; set; }
    public List<EvaluationMatrixJoin.Full> SecondMatrices { get; set; }
    public List<ComparisonMatrixItem> ComparisonMatrices { get; set; }

    public string GradebookOverallPercentageDisplay { get; set; }
    public List<EOSGradebookCategory> GradebookCategories { get; set; }

    public string StudentReflection { get; set; }

    public string AdmissionTranscriptNotes { get; set; }
    public string EnrollmentTranscriptNotes { get; set; }

    public CourseAssessmentsTableItem CourseAssessmentsTable { get; set; }

  }
}
