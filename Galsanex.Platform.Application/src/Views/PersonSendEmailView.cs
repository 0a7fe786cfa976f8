/*
 * Configures the generic send-email view for basic person query rows. Person ID serves as the
 * selection key, the return target and the parent ID. Each override returns a constant string, a
 * label function or a type, and no state is shared between members. The address is read from the
 * DefaultEmailAddressTitle property, and each row is labelled with the person's first and last
 * name. The success hook does nothing further and reports success.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;


namespace Galsanex.Platform.Application.Views
{
    public class PersonSendEmailView : SendEmailViewBase<PersonStandardQueryBasic>
    {
        public override string FormTitle
        {
        get 
        {
            return "Send Email to People";
        }
        }

        public override string PropertyNameToGetSelectionIDsOn
        {
            get
            {
                return "PersonID";
            }
        }

        public override string PropertyNameToGetEmailAddressFrom
        {
            get 
            {
                // The property named for the email address is DefaultEmailAddressTitle. It is a
                // plain string, so it must match the query's property name exactly.
                return "DefaultEmailAddressTitle";
            }
        }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get 
            {
                return "PersonID";
            }
        }

        public override Func<PersonStandardQueryBasic, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // string.Format renders null as empty. A person with the first name "Ann" and a
                // null last name gets the label "Ann ", with a trailing space.
                return p => 
                    string.Format("{0} {1}", p.Firstname, p.Lastname);
            }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName
        {
            get { return "PersonID"; }
        }

        public override int ParentSystemClassID
        {
            get
            {
                // A new Person is created on every read, only to ask it for its system class ID.
                return new Person().GetSystemClassId();
            }
        }

        public override Type ViewTypeForTemplateHints
        {
            get
            {
                return typeof(Views.PersonView);
            }
        }
    }
}
