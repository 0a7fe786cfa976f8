/*
 * Configures the shared send-email view for enrolled students, naming the EnrollmentStudentQuery
 * properties that supply enrollment IDs, the address and the parent person. It overrides neither
 * TemplateSelector nor PropertyNameForDataSelection, so the base class members apply.
 */
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views.Emailing.Enrollments
{
    public class StudentSendEmailView : SendEmailViewBase<EnrollmentStudentQuery>
    {
        public override string FormTitle => "Send Email to Enrolled Students";

        public override string PropertyNameToGetSelectionIDsOn => nameof(EnrollmentStudentQuery.EnrollmentID);

        public override string PropertyNameToGetEmailAddressFrom => nameof(EnrollmentStudentQuery.Email);

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses => nameof(EnrollmentStudentQuery.EnrollmentID);

        public override Func<EnrollmentStudentQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                return e => $"{e.Firstname} {e.Lastname}";
            }
        }

        /// <summary>
        /// Ignores the results list and reports success every time, so nothing further happens
        /// after a send.
        /// </summary>
        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName => nameof(EnrollmentStudentQuery.PersonID);

        public override string TargetIDPropertyName => nameof(EnrollmentStudentQuery.EnrollmentID);

        /// <summary>
        /// A new Person is built on each read just to supply its system class ID.
        /// </summary>
        public override int ParentSystemClassID => new Galsanex.Platform.Application.Person().GetSystemClassId();

        public override Type ViewTypeForTemplateHints => typeof(PersonView);
    }
}
