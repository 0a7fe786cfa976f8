/*
 * Gathers one student's outside transcript: school and school year, GPA figures, whether it counts
 * toward GPA, and its terms and courses.
 */
using System;
using System.Collections.Generic;
using NHunspell;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class NewOutsideTranscriptShape
    {
        public Guid StudentID { get; set; }
        public Guid? ProgramID { get; set; }
        public Guid? SuperTermID { get; set; }
        public string SchoolName { get; set; }
        public string SchoolYearAbbreviation { get; set; }
        public bool IncludeInGPACalculations { get; set; }
        /// <summary>
        /// The four GPA values are non-nullable decimals, so an unset one reads as 0 and can't be
        /// told apart from a real zero.
        /// </summary>
        public decimal GPA { get; set; }
        public decimal CollegeAdmissionsGPA { get; set; }
        public decimal WeightedGPA { get; set; }
        public decimal CollegeAdmissionsWeightedGPA { get; set; }
        public int NumberOfTerms { get; set; }
        public List<NewOutsideTerm> Terms { get; set; }
        public List<NewOutsideCourseRow> Courses { get; set; }
    }
}
