/*
 * Holds one row of outstanding-forms data for a form within a request batch and program. Each row
 * carries eligibility and progress counts, due dates in both date and string form, and a program
 * order value. The type is pure data with no logic.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class OutstandingFormsItem
    {
        public Guid MultiPartFormRequestBatchID { get; set; }
        public string MultiPartFormRequestBatchTitle { get; set; }
        public Guid MultiPartFormID { get; set; }
        public string MultiPartFormTitle { get; set; }
        public bool IsRequired { get; set; }
        /// <summary>
        /// These counts are non-nullable and default to 0. No relation between them is enforced
        /// here.
        /// </summary>
        public int EligibleForForm { get; set; }
        public int FormsSentCount { get; set; }
        public int FormsNotStartedCount { get; set; }
        public int FormsStartedCount { get; set; }
        public int FormsNotCompletedCount { get; set; }
        public int FormsCompletedCount { get; set; }
        /// <summary>
        /// Each due date has a nullable DateTime and a string companion, and nothing here keeps the
        /// two in step.
        /// </summary>
        public DateTime? FormDueDate { get; set; }
        public string FormDueDateString { get; set; }
        public DateTime? EnrollmentFormDueDate { get; set; }
        public string EnrollmentFormDueDateString { get; set; }
        public DateTime? ReEnrollmentFormDueDate { get; set; }
        public string ReEnrollmentFormDueDateString { get; set; }
        public Guid ProgramID { get; set; }
        public int ProgramOrder { get; set; }
        public string ProgramTitle { get; set; }
        public string FormLeadType { get; set; }
    }
}
