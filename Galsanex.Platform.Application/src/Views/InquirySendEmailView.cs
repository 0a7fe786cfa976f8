/*
 * Configures the generic send-email view for inquiry join rows, where addresses come from the
 * person on each joined row. Each override returns a constant string, a label-building function or
 * a type, and no state is shared between members. Selection and parent use the inquiry ID, while
 * the return target uses the join row's own ID. The success hook does nothing further and reports
 * success.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;



namespace Galsanex.Platform.Application.Views
{
    public class InquirySendEmailView : SendEmailViewBase<InquiryJoinStandardQuery>
    {
        public override string FormTitle
        {
            get
            {
                return "Send Email to Inquiry Relatives";
            }
        }

        public override string PropertyNameToGetSelectionIDsOn
        {
            get { return "InquiryID"; }
        }

        public override string PropertyNameToGetEmailAddressFrom
        {
            get { return "PersonEmail"; }
        }

        /// <summary>
        /// The return target is InquiryJoinID, a different property from the InquiryID used for
        /// selection and parent. Changing one of them does not change the others.
        /// </summary>
        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get { return "InquiryJoinID"; }
        }

        public override Func<InquiryJoinStandardQuery, string> BuildEmailAddressTitleFunction
        {
            get 
            { 
                // string.Format turns a null argument into an empty string. A row with a null
                // first name and the last name "Smith" therefore gets the label " Smith", with a
                // leading space.
                return ij => string.Format("{0} {1}", ij.PersonFirstname, ij.PersonLastname); 
            }
        }

        public override string ParentIDPropertyName
        {
            get { return "InquiryID"; }
        }

        public override int ParentSystemClassID
        {
            get
            {
                // A new Inquiry is built on each read only to obtain its system class ID.
                return new Inquiry().GetSystemClassId();
            }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results)
        {
            return ValidationResultCollection.Success;
        }

        public override Type ViewTypeForTemplateHints
        {
            get
            {
                return typeof(Views.InquiryView);
            }
        }


    }
}
