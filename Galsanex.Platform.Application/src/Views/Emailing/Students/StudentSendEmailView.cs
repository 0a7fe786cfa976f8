/*
 * Sets up the send-email form for StudentStandardQuery rows, where property names tell the base
 * view which column to read for selection IDs, returned target IDs and addresses. The parent
 * record is the person, found through PersonID with the Person system class ID, while targets stay
 * keyed by StudentID.
 */
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views.Emailing.Students
{
    /// <summary>
    /// Students selected and returned by StudentID, with the address taken from EmailAddress. The
    /// form title is the same text as the enrollments student view.
    /// </summary>
    public class StudentSendEmailView : SendEmailViewBase<StudentStandardQuery>
    {
        public override string FormTitle => "Send Email to Enrolled Students";

        public override string PropertyNameToGetSelectionIDsOn => nameof(StudentStandardQuery.StudentID);

        public override string PropertyNameToGetEmailAddressFrom => nameof(StudentStandardQuery.EmailAddress);

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses => nameof(StudentStandardQuery.StudentID);

        public override Func<StudentStandardQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // The label is first and last name joined by one space, and a null part becomes
                // empty text, leaving the space.
                return e => $"{e.Firstname} {e.Lastname}";
            }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            // Whatever the send results hold, this reports success and adds no follow-up step.
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName => nameof(StudentStandardQuery.PersonID);

        public override string TargetIDPropertyName => nameof(StudentStandardQuery.StudentID);

        /// <summary>
        /// A new Person is built on each read only to get its system class ID.
        /// </summary>
        public override int ParentSystemClassID => new Galsanex.Platform.Application.Person().GetSystemClassId();

        public override Type ViewTypeForTemplateHints => typeof(PersonView);
    }
}
