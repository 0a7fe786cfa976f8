/*
 * Holds one program-level feedback record as plain settable properties with no logic: its text,
 * inquiry, status, provider, receiver, and the program, term and assessment period it belongs to.
 */
using System;

namespace Galsanex.Platform.Application
{
    // ---------------------------------
    // FeedbackProviderPortalProgramShape
    // ---------------------------------

    public class FeedbackProviderPortalProgramShape
    {

#pragma warning disable 1591

        public string Feedback { get; set; }

        public Guid? FeedbackProviderID { get; set; }

        public Guid FeedbackReceiverID { get; set; }

        public string ProgramTitle { get; set; }

        public string AssessmentPeriodTitle { get; set; }

        public string Status { get; set; }


        /// <summary>
        /// Kept separately from Status, and nothing here derives one from the other, so code that
        /// fills the shape must set both.
        /// </summary>
        public bool StatusBool
        {
            get;
            set;
        }

        public Guid ProgramID { get; set; }

        public Guid AssessmentPeriodID { get; set; }

        public string Inquiry { get; set; }

        public string TermTitle { get; set; }

#pragma warning restore 1591

    }

}
