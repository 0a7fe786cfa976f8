/*
 * Configures the shared send-email view for the guardians of students registered in a course,
 * keyed by RegistrationID. Here the guardian is identified by PersonID. The parent is the
 * registration itself, so ParentIDPropertyName and ParentSystemClassID both refer to Registration.
 */
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Views.Emailing.Registrations
{
    public class GuardianSendEmailView : SendEmailViewBase<RegistrationGuardiansForCourseQuery>
    {
        public override Func<EmailTarget, List<RegistrationGuardiansForCourseQuery>, RegistrationGuardiansForCourseQuery> TemplateSelector
        {
            get
            {
                return (target, list) =>
                {
                    // Matches PersonID against SelectorID and RegistrationID against TargetID. A
                    // non-Guid SelectorID or no matching row yields null, and duplicate matches
                    // resolve to the first in list order.
                    if (target.SelectorID is Guid selector_id)
                    {
                        var reg_id = target.TargetID;
                        return list.Where(x => x.PersonID == selector_id && x.RegistrationID == reg_id).FirstOrDefault();
                    }
                    else return null;
                };
            }
        }

        public override string PropertyNameForDataSelection => nameof(RegistrationGuardiansForCourseQuery.PersonID);

        public override string FormTitle => "Send Email to Guardians of Student in Course";

        public override string PropertyNameToGetSelectionIDsOn => nameof(RegistrationGuardiansForCourseQuery.RegistrationID);

        public override string PropertyNameToGetEmailAddressFrom => nameof(RegistrationGuardiansForCourseQuery.ParentEmailAddress);

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses => nameof(RegistrationGuardiansForCourseQuery.RegistrationID);

        public override Func<RegistrationGuardiansForCourseQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // A null part prints as empty, so a parent with only the first name Ann gives "Ann
                // ".
                return r => $"{r.ParentFirstname} {r.ParentLastname}";
            }
        }

        /// <summary>
        /// Always reports success without reading the send results.
        /// </summary>
        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string TargetIDPropertyName => nameof(RegistrationGuardiansForCourseQuery.RegistrationID);

        public override string ParentIDPropertyName => nameof(RegistrationGuardiansForCourseQuery.RegistrationID);

        public override int ParentSystemClassID => new Galsanex.Platform.Application.Registration().GetSystemClassId();

        public override Type ViewTypeForTemplateHints => typeof(PersonView);
    }
}
