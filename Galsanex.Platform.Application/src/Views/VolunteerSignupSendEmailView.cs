/*
 * Sets up the shared send-email base for volunteer signup rows. Selection, return targets and the
 * parent link are keyed on VolunteerSignupID, and each address is read from
 * PersonDefaultEmailAddress.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
    public class VolunteerSignupSendEmailView : SendEmailViewBase<VolunteerSignupQuery>
    {
        public override string FormTitle => "Send Email to Volunteers ";

        /// <summary>
        /// nameof ties these property names to VolunteerSignupQuery members, so a rename there
        /// breaks the build instead of the lookup.
        /// </summary>
        public override string PropertyNameToGetSelectionIDsOn => nameof(VolunteerSignupQuery.VolunteerSignupID);

        public override string PropertyNameToGetEmailAddressFrom =>
            nameof(VolunteerSignupQuery.PersonDefaultEmailAddress);

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses =>
            nameof(VolunteerSignupQuery.VolunteerSignupID);

        /// <summary>
        /// First and last volunteer names are joined by a space. A null last name leaves a trailing
        /// space.
        /// </summary>
        public override Func<VolunteerSignupQuery, string> BuildEmailAddressTitleFunction => a => $"{a.VolunteerFirstName} {a.VolunteerLastName}";

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        /// <summary>
        /// Parent ID reads VolunteerSignupID, matching selection and return targets.
        /// </summary>
        public override string ParentIDPropertyName => nameof(VolunteerSignupQuery.VolunteerSignupID);

        /// <summary>
        /// The parent class ID comes from VolunteerSignup, consistent with the signup ID used as
        /// the parent property.
        /// </summary>
        public override int ParentSystemClassID => new VolunteerSignup().GetSystemClassId();

        public override Type ViewTypeForTemplateHints => typeof(VolunteerSignupSendEmailView);
    }
}
