/*
 * Configures the shared send-email view for students in a course. Selection and target IDs come
 * from RegistrationID and the address from StudentEmailAddress. It has no TemplateSelector,
 * PropertyNameForDataSelection or TargetIDPropertyName override, so the base class versions apply.
 */
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views.Emailing.Registrations
{
    public class StudentSendEmailView : SendEmailViewBase<RegistrationStudentForCourseQuery>
    {
        public override string FormTitle => "Send Email to Students in Course";

        public override string PropertyNameToGetSelectionIDsOn => nameof(RegistrationStudentForCourseQuery.RegistrationID);

        public override string PropertyNameToGetEmailAddressFrom => nameof(RegistrationStudentForCourseQuery.StudentEmailAddress);

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses => nameof(RegistrationStudentForCourseQuery.RegistrationID);

        public override Func<RegistrationStudentForCourseQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // The display name is StudentFirstname and StudentLastname joined by one space.
                return r => $"{r.StudentFirstname} {r.StudentLastname}";
            }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        /// <summary>
        /// Parent IDs are read from RegistrationID; the class ID below comes from a Person built on
        /// each read.
        /// </summary>
        public override string ParentIDPropertyName => nameof(RegistrationStudentForCourseQuery.RegistrationID);

        public override int ParentSystemClassID => new Galsanex.Platform.Application.Person().GetSystemClassId();

        public override Type ViewTypeForTemplateHints => typeof(RegistrationView);
    }
}
