/*
 * Plain data holder for one department's credit and grade figures on a transcript-style report,
 * tagged with its program and ordering values; it has no behaviour of its own.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting
{
    public class DepartmentSummary
    {
        public decimal ClassCredits { get; set; }

        public decimal CreditsEarned { get; set; }

        public decimal GPA { get; set; }

        public string DepartmentTitle { get; set; }

        public int DepartmentOrder { get; set; }

        public decimal GPACredits { get; set; }

        public String AverageAssessmentAbbrev { get; set; }

        public String ProgramTitle { get; set; }

        public Guid ProgramID { get; set; }

        public Int32 ProgramOrder { get; set; }

        /// <summary>
        /// There is no initializer, so this stays null until a caller assigns a list.
        /// </summary>
        public List<TranscriptProgramSummary> Summary { get; set; }

        public decimal WeightedGPA { get; set; }

        public String EnrollmentNotes { get; set; }
    }
}
