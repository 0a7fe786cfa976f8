/*
 * Configures the shared send-email view for company rows of type CompanyStandardQuery by
 * overriding each base hook with a fixed value. The string hooks must name CompanyStandardQuery
 * properties exactly, since the compiler cannot check them. The company ID is used for selection,
 * return targets and the parent ID, while the address is read from DefaultEmailAddressTitle.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public class CompanySendEmailView : SendEmailViewBase<CompanyStandardQuery>
    {
        public override string FormTitle { get { return "Send Email to Companies"; } }
        public override string PropertyNameToGetSelectionIDsOn
        {
            get
            {
                return "CompanyID";
            }
        }

        public override string PropertyNameToGetEmailAddressFrom
        {
            get
            {
                return "DefaultEmailAddressTitle";
            }
        }
        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get
            {
                return "CompanyID";
            }
        }
        public override Func<CompanyStandardQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // Labels each address with the company Title alone, so two companies with the same
                // title get identical labels.
                return c => { return c.Title; };
            }
        }

        /// <summary>
        /// Discards the results and always returns success, so no send becomes a validation failure
        /// here.
        /// </summary>
        public override Common.Lib.Validation.ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            //we're not going to create email history records currently in company side
            return ValidationResultCollection.Success;

        }

        public override string ParentIDPropertyName
        {
            get
            {
                return "CompanyID";
            }
        }

        public override int ParentSystemClassID
        {
            get
            {
                // Reads the class ID from a new Company instance on each access.
                return new Company().GetSystemClassId();
            }
        }

        public override Type ViewTypeForTemplateHints
        {
            get
            {
                // Template hints use CompanyView, not this class, unlike the alumnus view, which
                // returns its own type.
                return typeof(CompanyView);
            }
        }







    }
}
