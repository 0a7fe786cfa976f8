/*
 * Holds one course-level feedback record for a student as plain settable properties: the course,
 * term and assessment period, provider and receiver, status, inquiry, and the student's name parts
 * and identification.
 */
using System;

namespace Galsanex.Platform.Application
{
    // ---------------------------------
    // FeedbackProviderShape
    // ---------------------------------

    public class FeedbackProviderShape
    {

#pragma warning disable 1591

        public Guid CourseID { get; set; }

        public Guid AssessmentPeriodID { get; set; }

        /// <summary>
        /// Nullable, unlike FeedbackReceiverID, so the shape can carry a record that has no
        /// provider.
        /// </summary>
        public Guid? FeedbackProviderID { get; set; }

        public Guid FeedbackReceiverID { get; set; }

        public string CourseTitle { get; set; }

        public string AssessmentPeriodTitle { get; set; }

        public string Status { get; set; }

        public bool StatusBool
        {
            get;
            set;
        }
        
        public string Inquiry { get; set; }


        public string FirstName { get; set; }


        public string LastName { get; set; }

        public string MiddleName { get; set; }


        public string StudentIdentification { get; set; }


        /// <summary>
        /// Set independently of FirstName, MiddleName and LastName; no code here builds it from
        /// them.
        /// </summary>
        public string FullName { get; set; }

        public Guid StudentID { get; set; }

        public string TermTitle { get; set; }

#pragma warning restore 1591
    }

}
