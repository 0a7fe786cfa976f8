/*
 * Configures the generic send-email view for payment reminder rows keyed by invoice, and records a
 * reminder date after a successful send. Send results carry target IDs taken from the InvoiceID
 * return target property. The success hook uses those IDs to reload the matching reminder rows,
 * then loads, stamps and saves every payment schedule listed on each row. The validation result of
 * each save is added into the collection returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;


namespace Galsanex.Platform.Application.Views
{
    public class PaymentReminderSendEmailView : SendEmailViewBase<PaymentPlanEndUserReminderByInvoiceQuery>
    {
        public override string FormTitle
        {
            get
            {
                return "Send Email for Payment Reminders via Invoice";
            }
        }

        public override string PropertyNameToGetSelectionIDsOn
        {
            get { return "InvoiceID"; }
        }

        public override string PropertyNameToGetEmailAddressFrom
        {
            get { return "PersonEmailAddress"; }
        }

        public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses
        {
            get
            {
                return "InvoiceID";
            }
        }

        public override Func<PaymentPlanEndUserReminderByInvoiceQuery, string> BuildEmailAddressTitleFunction
        {
            get 
            { 
                // Only the first name is used as the label; the last name is not included.
                return i => i.PersonFirstname;
            }
        }

        public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> Results)
        {
            ValidationResultCollection vrcResult = ValidationResultCollection.Success;

            // All result target IDs are collected into one list and passed as the invoiceIDs
            // filter, so the query runs once for the whole batch rather than once per result.
            var payplanStandards = new PaymentPlanEndUserReminderByInvoiceQuery().GetRawData(invoiceIDs: Results.Select(x => x.Target.TargetID).ToList()); 
      
            foreach (var payplanStandard in payplanStandards)
            {
                // A reminder row can list several schedule IDs. Each one is fetched and saved
                // separately, so a row with three schedules costs three Get and three Update
                // calls.
                foreach (var psID in payplanStandard.PaymentScheduleIDs)
                {
                    var ps = GalsanexCrudApplicationLogic<PaymentSchedule, tw_PaymentSchedule, PaymentSchedule.Full, Guid, PaymentSchedule.App>
                        .Get(psID);
                    // DateTime.UtcNow is read again for each schedule, so schedules stamped in one
                    // send can hold slightly different times.
                    ps.LastRemindedDate = DateTime.UtcNow.ToProperString();
                    // A failed update does not stop the loop, and later schedules are still
                    // processed. Each update's result is merged into vrcResult with the type's +
                    // operator.
                    vrcResult += GalsanexCrudApplicationLogic<PaymentSchedule, tw_PaymentSchedule, PaymentSchedule.Full, Guid, PaymentSchedule.App>
                        .Update(ps);
                }
            }

            return vrcResult;
        }

        public override string ParentIDPropertyName
        {
            // The parent is the person, not the invoice used for selection. The parent ID property
            // and the system class below must therefore both describe Person.
            get { return "PersonID"; }
        }

        public override int ParentSystemClassID
        {
            get
            {
                return new Person().GetSystemClassId();
            }
        }

        public override Type ViewTypeForTemplateHints
        {
            get
            {
                // Template hints point at a PaymentReminder type outside the Views namespace, not
                // at a view class.
                return typeof(Galsanex.Platform.Application.PaymentReminder);
            }
        }
    }
}
