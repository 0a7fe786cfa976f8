using System;
using System.Web;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.Linq;
using System.Security.Cryptography;
using Galsanex;
namespace Galsanex.Platform.Application
{
    public class EnrollmentWidgets {
        /// <summary>
        /// Private and nested, so only members of EnrollmentWidgets can build or read these items.
        /// The start, completion and cancel times are held as strings, so they must be parsed
        /// before they can be compared or sorted as dates.
        /// </summary>
        private class MPFRequestItem {
            public Guid MultiPartFormRequestID { get; set; }
            public Guid MultiPartFormID { get; set; }
            public string MultiPartFormTitle { get; set; }
            public Guid MPFInstanceID { get; set; }
            public Guid MultiPartFormRequestBatchID { get; set; }
            public string MultiPartFormRequestBatchTitle { get; set; }
            public string MPFInstanceDueDate { get; set; }
            public string StartedOn { get; set; }
            public string CompletedOn { get; set; }
            public string CanceledOn { get; set; }
            /// <summary>
            /// FormDueDate is nullable, so a form with no due date holds null. FormDueDateString is
            /// a separate property, and nothing in this class keeps the two in step.
            /// </summary>
            public DateTime? FormDueDate { get; set; }
            public string FormDueDateString { get; set; }
        }
        private class ContractFormsInstanceItem {
            public Guid MultiPartFormID { get; set; }
            public string MultiPartFormTitle { get; set; }
            public Guid MPFInstanceID { get; set; }
            public string MPFInstanceDueDate { get; set; }
            public string StartedOn { get; set; }
            public string CompletedOn { get; set; }
            public string CanceledOn { get; set; }
            /// <summary>
            /// Unlike the string date fields, Created is a non-nullable DateTime, so it stays
            /// DateTime.MinValue if never assigned.
            /// </summary>
            public DateTime Created { get; set; }
            public Guid ProgramID { get; set; }
            public int ProgramOrder { get; set; }
            public string ProgramTitle { get; set; }
            public Guid LeadID { get; set; }
            public string LeadFirstName { get; set; }
            public string LeadLastName { get; set; }
            public bool IsReenrollment { get; set; }
            public string LeadType { get; set; }
            public string ContractDate { get; set; }
            public bool ReleaseToParents { get; set; }

            /// <summary>
            /// The contract, enrollment and re-enrollment due dates and their program overrides are
            /// all held side by side as strings. This class does not choose between them.
            /// </summary>
            public string ContractDueDateOverride { get; set; }
            public string LeadEnrollmentConfigurationTitle { get; set; }
            public Guid LeadEnrollmentConfigurationSuperTermID { get; set; }
            public string EnrollmentContractDueDate { get; set; }
            public string ReEnrollmentContractDueDate { get; set; }
            public string EnrollmentContractProgramOverrideDueDate { get; set; }
            public string ReEnrollmentContractProgramOverrideDueDate { get; set; }
            public bool HasSplitContract { get; set; }
        }
        private class ProgramItem {
             public Guid ProgramID { get; set; }
             public bool IsReenrollment { get; set; }
             public int ProgramOrder { get; set; }
             public int Count { get; set; }
        }
        public static class App {
        }
    }
}
