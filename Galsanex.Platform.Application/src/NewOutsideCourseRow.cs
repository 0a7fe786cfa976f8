/*
 * Describes one course row of an outside transcript, with its credits, department and core
 * requirement area links and a list of assessments.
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
    public class NewOutsideCourseRow
    {
        public string Title { get; set; }
        public string CourseNumber { get; set; }
        public string ProgramAbbreviation { get; set; }
        public decimal? TotalCredits { get; set; }
        public int RowNumber { get; set; }
        public Guid? DepartmentID { get; set; }
        public Guid? CoreRequirementAreaID { get; set; }
        /// <summary>
        /// These CoreRequirementAreaJoinOutsideCourse fields have no null state, so an unset credit
        /// or term number reads as 0.
        /// </summary>
        public decimal CoreRequirementAreaJoinOutsideCourseCreditsWorth { get; set; }
        public string CoreRequirementAreaJoinOutsideCourseTermAbbreviation { get; set; }
        public int CoreRequirementAreaJoinOutsideCourseTermNumber { get; set; }
        public List<NewOutsideAssessment> Assessments { get; set; }
    }
}
