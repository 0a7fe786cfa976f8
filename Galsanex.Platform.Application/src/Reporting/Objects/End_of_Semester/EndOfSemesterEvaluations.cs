/*
 * Data shapes for an end-of-semester evaluation report. EndOfSemesterFull holds one student's
 * header details for a term and program, plus a list of EndOfSemesterItem entries. Each entry
 * carries course, teacher, department and narrative text along with its evaluation matrices.
 * EndOfSemesterEvaluationMatrixItem describes one matrix item with its scale items. All
 * constructors are empty, so every list starts as null.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin;


namespace Galsanex.Platform.Application.Reporting.Objects.End_of_Semester
{
    /// <summary>
    /// Carries matrix-level fields (ID, title, description, order) beside item-level fields, so
    /// rows for one matrix repeat the same matrix values. The two Order ints allow sorting first by
    /// matrix and then by item.
    /// </summary>
    public class EndOfSemesterEvaluationMatrixItem
    {
        public List<EvaluationMatrixScaleItem.Full> ScaleItems { get; set; }
        public Guid EvaluationMatrixID { get; set; }
        public string EvaluationMatrixTitle { get; set; }
        public string EvaluationMatrixDescription { get; set; }
        public int EvaluationMatrixOrder { get; set; }
        public int ItemOrder { get; set; }
        public string ItemTitle { get; set; }
        public string ItemDescription { get; set; }
        public string ItemAssessment { get; set; }
        public EndOfSemesterEvaluationMatrixItem()
        {

        }

    }

    public class EndOfSemesterFull
    {
        public Guid StudentID { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }
        public string StudentDisplayTitle { get; set; }
        public string TermAndProgramDisplayTitle { get; set; }
        public string SchoolName { get; set; }
        public string SchoolAddress { get; set; }
        public string SchoolLogoLocation { get; set; }
        public Guid ProgramID { get; set; }
        public Guid AssessmentPeriodID { get; set; }
        public string ProgramTitle { get; set; }
        public Guid TermID { get; set; }
        public string TermTitle { get; set; }
        public string TermProgramDisplay { get; set; }
        public string TermProgramDisplayShort { get; set; }
        public string ParentSalutation { get; set; }
        public string ParentAddress { get; set; }
        public string AttendanceSummary { get; set; }
        public string TranscriptSummary { get; set; }
        public string TranscriptTermSummary { get; set; }
        /// <summary>
        /// Null until a caller assigns it. Rendering code has to handle a student with no items.
        /// </summary>
        public List<EndOfSemesterItem> Items { get; set; }

        public EndOfSemesterFull()
        {

        }
    }
    public class EndOfSemesterItem
    {
        public Guid AddressID { get; set; }
        public Guid? SuperTermID { get; set; }
        public string SuperTermTitle { get; set; }
        public string TeacherTitle { get; set; }
        public string AssessmentTitle { get; set; }
        /// <summary>
        /// MatrixHtml, NarrativeText, GridText, KeyText, TitleFont and BlockBegin are ready-made
        /// strings, and the class does no escaping or formatting of them.
        /// </summary>
        public string MatrixHtml { get; set; }
        public bool IsBlock { get; set; }
        public string CourseTitle { get; set; }
        public string CourseDescription { get; set; }
        /// <summary>
        /// DepartmentOrder is non-nullable while DepartmentID is nullable, so an item without a
        /// department still sorts with an order of 0 unless one is set.
        /// </summary>
        public int DepartmentOrder { get; set; }
        public string DepartmentTitle { get; set; }
        public Guid? DepartmentID { get; set; }
        public int Order { get; set; }
        public string NarrativeText { get; set; }
        public string GridText { get; set; }
        public string KeyText { get; set; }
        public string TitleFont { get; set; }
        public string BlockBegin { get; set; }
        public List<EvaluationMatrixJoin.Full> Matrices { get; set; }
        /// <summary>
        /// Plain flag defaulting to false, so grades stay off for any item where it is not set.
        /// </summary>
        public bool ShowGrades { get; set; }
        public EndOfSemesterItem()
        {

        }
    }
}
