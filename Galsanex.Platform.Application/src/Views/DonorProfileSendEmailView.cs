/*
 * Configures the generic send-email view for donor profile rows by overriding the base class's
 * settings: a fixed form title, property names given as strings, a function that builds a display
 * label for each row, and the types used for the parent record and template hints. No state is
 * kept, and each getter returns a constant or a freshly computed value. After a successful send,
 * the hook does nothing and reports success.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;



namespace Galsanex.Platform.Application.Views
{
    public class DonorProfileSendEmailView : SendEmailViewBase<DonorProfileStandardQuery>
    {
        public override string FormTitle
        {
            get
            {
                return "Send Email to Donor Profile Members";
            }
        }

        /// <summary>
        /// Selection, return target and parent ID all use the same DonorProfileID string. All three
        /// therefore refer to one property of the query row. These are plain strings, so renaming
        /// that property on the query is not caught at compile time.
        /// </summary>
        public override string PropertyNameToGetSelectionIDsOn
        {
            get
            { 
                return "DonorProfileID"; 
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
                return "DonorProfileID";
            }
        }

        public override Func<DonorProfileStandardQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                // The label is only the giving name, so a row whose GivingName is null produces a
                // null label.
                return dp => dp.GivingName;
            }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override string ParentIDPropertyName
        {
            get { return "DonorProfileID"; }
        }

        public override int ParentSystemClassID
        {
            get
            {
                // A new DonorProfile is created on every read, only to ask it for its system class
                // ID.
                return new DonorProfile().GetSystemClassId();
            }
        }

        public override Type ViewTypeForTemplateHints
        {
            get
            {
                return typeof(Views.DonorProfileView);
            }
        }

    }
}
