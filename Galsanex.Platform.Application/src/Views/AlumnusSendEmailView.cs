/*
 * Configures the shared send-email view for alumni rows of type AlumnusStandardQueryBasic by
 * overriding the base class's hooks with fixed values. Most hooks are member names given as
 * strings, so they must match AlumnusStandardQueryBasic properties exactly, and renaming a
 * property there is not caught by the compiler. The alumnus ID serves as the selection key, the
 * return target key and the parent ID.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public class AlumnusSendEmailView:SendEmailViewBase<AlumnusStandardQueryBasic>
    {
        public override string FormTitle { get { return "Send Email to Alumni"; } }
        public override string PropertyNameToGetSelectionIDsOn
        {
            get
            {
                return "AlumnusID";
            }
        }
        
        public override string PropertyNameToGetEmailAddressFrom
        {
            get
            {
                return "EmailAddress";
            }
        }
        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get
            {
                return "AlumnusID";
            }
        }
        public override Func<AlumnusStandardQueryBasic, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // Builds the label by string interpolation, e.g. "Ana" and "Ruiz" give "Ana Ruiz";
                // a null part becomes empty, so a missing first name yields " Ruiz".
                return a => { return $"{a.Firstname} {a.Lastname}"; };
            }
        }


        /// <summary>
        /// Ignores the results and always returns success.
        /// </summary>
        public override Common.Lib.Validation.ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            //we're not going to create email history records currently in alumnus side
           return ValidationResultCollection.Success;

        }

        public override string ParentIDPropertyName
        {
            get
            {
                return "AlumnusID";
            }
        }

        public override int ParentSystemClassID
        {
            get
            {
                // Creates a throwaway Alumnus on every read only to ask it for its class ID.
                return new Alumnus().GetSystemClassId();
            }
        }

        public override Type ViewTypeForTemplateHints
        {
            get
            {
                return typeof(AlumnusSendEmailView);
            }
        }








    }
}
