/*
 * Configures the send-email form for leads, reading rows of LeadStandardQuery: selected IDs come
 * from LeadID, addresses from PersonEmail, return targets from LeadJoinPersonID, and each address
 * is titled with the person's first and last name. The parent is the lead, and template hints come
 * from LeadView.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
    public class LeadSendEmailView : SendEmailViewBase<LeadStandardQuery>
    {

        public override string FormTitle
        {
            get
            {
                return "Send Email to Lead Relatives";
            }
        }

        public override string PropertyNameToGetSelectionIDsOn
        {
            get
            {
                return "LeadID";
            }
        }

        public override string PropertyNameToGetEmailAddressFrom
        {
            get
            {
                return "PersonEmail";
            }
        }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get
            {
                return "LeadJoinPersonID";
            }
        }

        public override Func<LeadStandardQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // For "Ann" and "Lee" this yields "Ann Lee"; a null first name formats as empty,
                // giving " Lee".
                return ij => string.Format("{0} {1}", ij.PersonFirstname, ij.PersonLastname);
            }
        }

        public override string ParentIDPropertyName
        {
            get
            {
                return "LeadID";
            }
        }

        public override int ParentSystemClassID
        {
            get
            {
                // A new Lead is created on each read only to get its system class ID.
                return new Lead().GetSystemClassId();
            }
        }

        /// <summary>
        /// Returns Success whatever the results hold, so failed sends in the list do not change the
        /// outcome.
        /// </summary>
        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override Type ViewTypeForTemplateHints
        {
            get
            {
                return typeof(LeadView);
            }
        }

    }
}
