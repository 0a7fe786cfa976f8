/*
 * Holds one row of enrollment figures for a program and term pair, with no behavior of its own. It
 * carries the two identifying Guids, display titles for the program, the term and the current and
 * next super terms, and nullable integer counts for enrollments, lead outcomes, class sizes and
 * remaining spots.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public class EnrollmentCountsItem
    {
        public Guid ProgramID { get; set; }
        public Guid TermID { get; set; }
        public string ProgramDisplayTitle { get; set; }
        public string TermDisplayTitle { get; set; }
        public string CurrentSuperTermTitle { get; set; }
        public string NextSuperTermTitle { get; set; }

        /// <summary>
        /// The counts are nullable, so a null means no figure was supplied and is kept apart from a
        /// real count of zero.
        /// </summary>
        public int? EnrollmentCount { get; set; }
        public int? ReEnrollmentCount { get; set; }
        public int? EnrolledLeftCount { get; set; }

        public int? LeadWithdrawnCount { get; set; }
        public int? LeadFailedCount { get; set; }
        public int? LeadWaitlistCount { get; set; }
        public int? LeadOnHoldCount { get; set; }
        public int? LeadContractReturnedCount { get; set; }
        public int? LeadEnrollmentInProgressCount { get; set; }
        public int? LeadEnrollmentSkippedCount { get; set; }
        public int? LeadEnrollmentCompletedCount { get; set; }
        public int? TotalLeadsCount { get; set; }

        public int? OtherLeadsCount { get; set; }

        public int? ClassIdealSize { get; set; }
        public int? ClassMaxSize { get; set; }
        public int? ClassGuesstimateSize { get; set; }

        public int? SpotsLeft { get; set; }
    }
}
