/*
 * Configures the shared send-email view for the guardians of enrollments. Each setting names an
 * EnrollmentGuardianQuery property that the base class uses for selection IDs, addresses, targets
 * and parents, and nameof keeps those names in step with the properties. Each guardian gets the
 * template row for its own enrollment, and a successful send needs no follow-up.
 */
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Views.Emailing.Enrollments
{
    public class GuardianSendEmailView : SendEmailViewBase<EnrollmentGuardianQuery>
    {
        public override Func<EmailTarget, List<EnrollmentGuardianQuery>, EnrollmentGuardianQuery> TemplateSelector
        {
            get
            {
                return (target, list) =>
                {
                    // SelectorID must hold a Guid or no row is chosen. Among matching rows the
                    // first in list order wins, and FirstOrDefault gives null when that guardian
                    // is not on the enrollment.
                    if (target.SelectorID is Guid selector_id)
                    {
                        var enr_id = target.TargetID;
                        return list.Where(x => x.GuardianPersonID == selector_id && x.EnrollmentID == enr_id).FirstOrDefault();
                    }
                    else return null;
                };
            }
        }

        public override string FormTitle => "Send Email to Enrollment Guardians";

        public override string PropertyNameToGetSelectionIDsOn => nameof(EnrollmentGuardianQuery.EnrollmentID);

        public override string PropertyNameToGetEmailAddressFrom => nameof(EnrollmentGuardianQuery.GuardianEmail);

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses => nameof(EnrollmentGuardianQuery.EnrollmentID);

        public override Func<EnrollmentGuardianQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // A null name part prints as empty, so first name Ann with no last name gives "Ann
                // ".
                return e => $"{e.GuardianFirstname} {e.GuardianLastname}";
            }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string PropertyNameForDataSelection => nameof(EnrollmentGuardianQuery.GuardianPersonID);

        public override string TargetIDPropertyName => nameof(EnrollmentGuardianQuery.EnrollmentID);

        public override string ParentIDPropertyName => nameof(EnrollmentGuardianQuery.PersonID);

        public override int ParentSystemClassID => new Galsanex.Platform.Application.Person().GetSystemClassId();

        public override Type ViewTypeForTemplateHints => typeof(PersonView);
    }
}
