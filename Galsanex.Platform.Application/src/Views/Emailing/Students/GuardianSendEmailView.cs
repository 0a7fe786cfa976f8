/*
 * Configures the shared send-email view for the guardians of students, keyed by StudentID, with
 * addresses from GuardianEmail and guardians identified by GuardianPersonID. The base class reads
 * these property names. The template selector then gives each guardian and student pair its own
 * template row.
 */
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Views.Emailing.Students
{
    public class GuardianSendEmailView : SendEmailViewBase<StudentGuardianQuery>
    {
        public override Func<EmailTarget, List<StudentGuardianQuery>, StudentGuardianQuery> TemplateSelector
        {
            get
            {
                return (target, list) =>
                {
                    // With no Guid in SelectorID, no row is returned. Otherwise it returns the
                    // first row that matches both that guardian and the student in TargetID, held
                    // in enr_id, or null when none matches.
                    if (target.SelectorID is Guid selector_id)
                    {
                        var enr_id = target.TargetID;
                        return list.Where(x => x.GuardianPersonID == selector_id && x.StudentID == enr_id).FirstOrDefault();
                    }
                    else return null;
                };
            }
        }

        public override string FormTitle => "Send Email to Guardians of Students";

        public override string PropertyNameToGetSelectionIDsOn => nameof(StudentGuardianQuery.StudentID);

        public override string PropertyNameToGetEmailAddressFrom => nameof(StudentGuardianQuery.GuardianEmail);

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses => nameof(StudentGuardianQuery.StudentID);

        public override Func<StudentGuardianQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // A null name prints as empty text in the interpolated string.
                return e => $"{e.GuardianFirstname} {e.GuardianLastname}";
            }
        }

        /// <summary>
        /// Send results are ignored; success is returned in every case.
        /// </summary>
        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string PropertyNameForDataSelection => nameof(StudentGuardianQuery.GuardianPersonID);

        public override string TargetIDPropertyName => nameof(StudentGuardianQuery.StudentID);

        public override string ParentIDPropertyName => nameof(StudentGuardianQuery.PersonID);

        public override int ParentSystemClassID => new Galsanex.Platform.Application.Person().GetSystemClassId();

        public override Type ViewTypeForTemplateHints => typeof(PersonView);
    }
}
