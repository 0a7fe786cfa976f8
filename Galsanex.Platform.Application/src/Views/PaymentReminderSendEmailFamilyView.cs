/*
 * Sends payment-reminder emails chosen per family, reading rows from
 * PaymentPlanEndUserReminderByFamilyQuery and taking each address from PersonEmailAddress. After a
 * successful send, OnSendNowSuccess queries again for the targets that were emailed. It stamps
 * LastRemindedDate with the current UTC time on every payment schedule those rows list, saves each
 * one and gathers the validation results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    /*<ProtectedSource>*/

    #region [Supporting Types]

    #endregion [Supporting Types]

    #region [Constructor]

    #endregion [Constructor]

    public partial class PaymentReminderSendEmailFamilyView
        : SendEmailViewBase<PaymentPlanEndUserReminderByFamilyQuery>
    {
        /*</ProtectedSource>*/
        #region class: SendEmailViewBase impl

        public override string FormTitle
        { get { return "Send Email for Payment Reminders via Family"; } }

        public override string PropertyNameToGetSelectionIDsOn
        { get { return "FamilyID"; } }

        public override string PropertyNameToGetEmailAddressFrom
        { get { return "PersonEmailAddress"; } }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        { get { return "FamilyID"; } }

        /// <summary>
        /// Raw HTML markup whose text tells the user nothing is due for the selected families and
        /// where to look.
        /// </summary>
        public override string EmptyTemplate {
            get {
                return "<h4>No Payment Reminders to Send for selected families. If you are expecting to be able to email, check the payment schedule on the family invoices, as well as their payment plan(s) and payment methods.</h4>";
            }
        }

        public override Func<PaymentPlanEndUserReminderByFamilyQuery, string> BuildEmailAddressTitleFunction
        {
            get
            {
                return (i) =>
                {
                    // The address title is the first name alone, with no last name, unlike the
                    // family view.
                    return i.PersonFirstname;
                };
            }
        }
        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> Results)
        {
            var ret = ValidationResultCollection.Success;
            // Feeds the TargetID of each sent result as the third argument, with the first two
            // left null, to fetch the reminder rows for those targets.
            var retrievedData = (new PaymentPlanEndUserReminderByFamilyQuery())
                .GetRawData(null
                    , null
                    ,Results.Select(x => x.Target.TargetID).ToList()
                );

            // Every schedule ID in every returned row is updated; a schedule listed in two rows is
            // fetched and saved twice.
            foreach (var item in retrievedData)
            {
                foreach (var psid in item.PaymentScheduleIDs)
                {
                    var existing = PaymentSchedule.App.Get(psid);
                    // Stores the send time as a string through ToProperString, matching the
                    // string-typed date fields.
                    existing.LastRemindedDate = DateTime.UtcNow.ToProperString();

                    // Results are added with +=, so a failed update is collected and the loop
                    // keeps going through the remaining schedules.
                    ret += PaymentSchedule.App.Update(existing);
                }
            }

             
            return ret;
        }

        /// <summary>
        /// The parent is keyed by PersonID and the Person system class, while selection and return
        /// targets use FamilyID.
        /// </summary>
        public override string ParentIDPropertyName {get {return "PersonID";} }

        public override int ParentSystemClassID { get { return (new Person()).GetSystemClassId(); } }


        /// <summary>
        /// Template hints are taken from the PaymentReminder type, not from a family view.
        /// </summary>
        public override Type ViewTypeForTemplateHints{get{return typeof(PaymentReminder);}}

        #endregion

        /*<ProtectedSource>*/
       //---------------------
        #region [OverlyPopularCode]

        #endregion [OverlyPopularCode]
        //---------------------
        /*</ProtectedSource>*/
        /*<ProtectedSource>*/
    }
}
