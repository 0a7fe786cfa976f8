/*
 * Configures the shared send-email view so that guardians can be emailed about their students'
 * health vaccinations, keyed by StudentID. The nameof strings name the
 * StudentGuardianHealthVaccinationQuery properties that the base class reads. The template
 * selector picks one row for each guardian and student pair.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application.Views.Emailing
{
    public class HealthVaccinationCheckSendEmailView : SendEmailViewBase<StudentGuardianHealthVaccinationQuery>
    {
        public override Func<EmailTarget, List<StudentGuardianHealthVaccinationQuery>, StudentGuardianHealthVaccinationQuery> TemplateSelector
        {
            get
            {
                return (target, list) =>
                {
                    // Returns null unless SelectorID holds a Guid. Otherwise it returns the first
                    // row whose GuardianPersonID equals that Guid and whose StudentID equals
                    // TargetID, held here in enr_id. Several matching rows resolve to the first,
                    // and no match gives null.
                    if (target.SelectorID is Guid selector_id)
                    {
                        var enr_id = target.TargetID;
                        return list.Where(x => x.GuardianPersonID == selector_id && x.StudentID == enr_id).FirstOrDefault();
                    }
                    else return null;
                };
            }
        }

        public override string FormTitle => "Send Email to Guardians of Students for Health Vaccinations";

        public override string PropertyNameToGetSelectionIDsOn => nameof(StudentGuardianHealthVaccinationQuery.StudentID);

        public override string PropertyNameToGetEmailAddressFrom => nameof(StudentGuardianHealthVaccinationQuery.GuardianEmail);

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses => nameof(StudentGuardianHealthVaccinationQuery.StudentID);

        public override Func<StudentGuardianHealthVaccinationQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                return e => $"{e.GuardianFirstname} {e.GuardianLastname}";
            }
        }

        /// <summary>
        /// The results are not examined; Success comes back even when the list is empty.
        /// </summary>
        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string PropertyNameForDataSelection => nameof(StudentGuardianHealthVaccinationQuery.GuardianPersonID);

        public override string TargetIDPropertyName => nameof(StudentGuardianHealthVaccinationQuery.StudentID);

        public override string ParentIDPropertyName => nameof(StudentGuardianHealthVaccinationQuery.PersonID);

        /// <summary>
        /// Parent IDs come from PersonID and are paired with the class ID of a Person built afresh
        /// on each read.
        /// </summary>
        public override int ParentSystemClassID => new Galsanex.Platform.Application.Person().GetSystemClassId();

        public override Type ViewTypeForTemplateHints => typeof(PersonView);
    }
}
