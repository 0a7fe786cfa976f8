/*
 * One flattened class result per row: identifiers and ordering for program, department and term,
 * the assessment earned and its values, the class credits, and the flags that decide whether the
 * row counts.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Reporting
{
    public class TranscriptItem
    {
        public Guid AdmissionID { get; set; }
        public Guid ProgramID { get; set; }
        public Guid SuperTermID { get; set; }
        public string ProgramTitle { get; set; }
        public int ProgramOrder { get; set; }
        public string DepartmentTitle { get; set; }
        public int DepartmentOrder { get; set; }
        public Guid DepartmentID { get; set; }
        public string AdmissionNotes { get; set; }
        public string EnrollmentNotes { get; set; }
        public string ClassTitle { get; set; }
        public Guid TermID { get; set; }
        public string TermCode { get; set; }
        public DateTime? TermBegins { get; set; }
        public string AssessmentTitle { get; set; }
        public string AssessmentAbbreviation { get; set; }
        /// <summary>
        /// Multiplied by the scaled credits to form the plain GPA numerator.
        /// </summary>
        public decimal AssessmentValue { get; set; }
        /// <summary>
        /// Replaces AssessmentValue in weighted GPA only when IsWeighted is set and this has a
        /// value.
        /// </summary>
        public decimal? AssessmentHonorsValue { get; set; }
        /// <summary>
        /// The summary methods compute earned credits themselves rather than reading this.
        /// </summary>
        public decimal CreditsEarned { get; set; }
        public decimal ClassCredits { get; set; }
        /// <summary>
        /// A row counts at all only when both this and RegOnTranscript are set.
        /// </summary>
        public bool ClassOnTranscript { get; set; }
        /// <summary>
        /// A row enters GPA only when this, RegInGPA, CreditTypeInGPA and AssessmentInGPA are all
        /// set.
        /// </summary>
        public bool ClassInGPA { get; set; }
        public bool RegOnTranscript { get; set; }
        public bool RegInGPA { get; set; }
        /// <summary>
        /// A percentage: 100 keeps the full class credits, and 50 halves them.
        /// </summary>
        public decimal RegPercentOfCredit { get; set; }
        public bool CreditTypeInGPA { get; set; }
        public bool AssessmentInGPA { get; set; }
        /// <summary>
        /// Earned credits need both this and AssessmentEarnsCredit.
        /// </summary>
        public bool CreditTypeEarnCredit { get; set; }
        public bool IsHonors { get; set; }
        public bool IsWeighted { get; set; }
        public bool AssessmentEarnsCredit { get; set; }

        public Enrollment Enrollment { get; set; }

        public List<TranscriptProgramSummary> Summary { get; set; }
        public List<Term> Terms { get; set; }
        public Program Program { get; set; }
    }
}
