using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Net.Mail;
using Galsanex.Common.Lib;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The view that stores a request for information about an enrollment and sends an email to the student
    /// </summary>
    public class MultiPartFormRequestBatchTypeEnrollmentsSendToStudentsView : MultiPartFormRequestBatchTypeViewBase
    {
        /// <summary>
		/// Should return a new instance of the MPFRequestBatchType the view will mastermind
		/// </summary>
		public override MPFRequestBatchTypeBase BatchType => new EnrollmentForStudentsMPFRequestBatchType();

        /// <summary>
		/// What is the name of the dataquery output property that holds the ID values of each candidate?
		/// </summary>
		public override string TargetIDPropertyName => "EnrollmentID";

        /// <summary>
        /// Returns the title of the form.
        /// </summary>
        public override string FormTitle => "Request Information about Enrollment and Alert the Student";

		/// <summary>
		/// Given a Target ID, a batch title, and a form title, returns a string that will replace the dummy token within the MASS MAIL DESIGN form 
		/// for the MPF Title.
		/// </summary>
		/// <param name="TargetID"></param>
		/// <param name="BatchTitle"></param>
		/// <param name="MultiPartFormTitle"></param>
		/// <returns></returns>
		public override String TitleMethod(Guid TargetID, string BatchTitle, string MultiPartFormTitle)
        {
            // The mass mail title is the enrollment's SearchName; the batch title and form title
            // passed in are ignored.
            var thing = Enrollment.App.GetFull(TargetID);
			return thing.SearchName;
        }

        /// <summary>
		/// Called for each Record that is returned from the associated query.
		/// Each Record should generate an item for the Candidates list.
		/// </summary>
		/// <param name="Record">A row in the candidate list.</param>
		public override List<Candidate> ProcessCandidate(ParameterDictionary Record)
        {
            // Each query row gives exactly one candidate, keyed on the enrollment; the person ID
            // and email come from the same row.
            var q = new EnrollmentStudentQuery();
            q.ApplyDictionary(Record);
            // One space joins Firstname and Lastname, so "A" and "B" give "A B". The same
            // text is used for both Name and OriginalTargetName.
            string name = string.Format("{0} {1}", q.Firstname, q.Lastname);

            return new List<Candidate>()
            {
                new Candidate()
                {
                    OriginalTargetID = q.EnrollmentID,
                    PersonID = q.PersonID,
                    Name = name,
                    OriginalTargetName = name,
                    EmailAddress = q.Email
                }
            };
        }
    }
}
