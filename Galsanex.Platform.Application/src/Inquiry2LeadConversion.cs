using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application {
    /// <summary>
    /// Converts the old Inquiry records into Leads, each with its LeadInquiry. Like Workflow2LeadConversion
    /// it only creates what is missing, so running it twice does no harm.
    /// </summary>
    public class Inquiry2LeadConversion {

        /// <summary>
        /// Gives every inquiry without an academic year the one its date of inquiry falls in (a lead
        /// needs one). Inquiries whose date falls in no academic year are left as they are.
        /// </summary>
        public static ValidationResultCollection ReconcileInquirySuperTerms() {
            ValidationResultCollection ret = ValidationResultCollection.Success;
            foreach (var inquiry in Inquiry.App.GetLackingSuperTerm()) {
                var st = SuperTerm.App.GetForDate(inquiry.DateOfInquiry);
                if (st == null) { continue; }
                inquiry.SuperTermID = st.SuperTermID;
                ret += Inquiry.App.Update(inquiry);
            }
            return (ret);
        }

        /// <summary>
        /// Creates a Lead (from the fields it shares with the inquiry) and its LeadInquiry for every
        /// inquiry with an academic year. The LeadInquiry takes the inquiry's ID, which records the
        /// conversion: an inquiry whose ID is already a LeadInquiry is skipped.
        /// </summary>
        public static ValidationResultCollection Reconcile() {
            ValidationResultCollection ret = ValidationResultCollection.Success;
            foreach (var inquiry in Inquiry.App.Search(null)) {
                if (inquiry.SuperTermID == null || LeadInquiry.App.Get(inquiry.InquiryID) != null) { continue; }
                using (var ts = TransactionHelper.NewReadCommitted()) {
                    var rc = ValidationResultCollection.Success;
                    var lead = Lead.App.New();
                    lead.LeadID = Guid.NewGuid();
                    lead.SuperTermID = inquiry.SuperTermID.Value;
                    lead.ProgramID = inquiry.InquiryFor;
                    lead.DateOfLead = inquiry.DateOfInquiry.ToProperString();
                    lead.Firstname = inquiry.Firstname;
                    lead.Lastname = inquiry.Lastname;
                    lead.Gender = inquiry.Gender;
                    lead.DateOfBirth = inquiry.DateOfBirth.ToProperString();
                    lead.HeardAboutID = inquiry.HeardAboutID;
                    lead.HeardAboutOther = inquiry.HeardAboutOther;
                    lead.HeardAboutDate = inquiry.HeardAboutDate.ToProperString();
                    lead.ClassOfID = inquiry.ClassOfID;
                    lead.StudentID = inquiry.StudentID;
                    lead.TrackingData = inquiry.TrackingData;
                    rc += Lead.App.Update(lead);
                    if (rc.WasSuccessful) {
                        var li = LeadInquiry.App.NewWithLeadID(lead.LeadID);
                        li.LeadInquiryID = inquiry.InquiryID;
                        li.DateOfInquiry = inquiry.DateOfInquiry.ToProperString();
                        rc += LeadInquiry.App.Update(li);
                    }
                    if (rc.WasSuccessful) { ts.Complete(); }
                    ret += rc;
                }
            }
            return (ret);
        }
    }
}
