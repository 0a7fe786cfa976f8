/*
 * Lists the other payment schedules on the invoice that owns the schedule named by the
 * PaymentScheduleID parameter. Each item shows the due date and the amount due, with the schedule
 * id as the value. A missing id or an unknown schedule gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class OtherPaymentSchedulesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            var parameters = key as ParameterDictionary ?? new ParameterDictionary();
            
            if (parameters != null)
            {
                // Get Current Payment Schedule Id
                var paymentscheduleid = parameters.GetValueOr<Guid?>("PaymentScheduleID", null);
                if (paymentscheduleid != null) 
                {
                    // Get Payment Schedule
                    PaymentSchedule ps = PaymentSchedule.App.Get((Guid)paymentscheduleid);
                    if (ps != null)
                    {
                        // Get Payment Schedules for Invoice
                        PagedResult<PaymentSchedule.Full> pss = PaymentSchedule.App.GetByInvoiceID(ps.InvoiceID);
                        
                        // List Remaining Available Schedules
                        foreach (var record in pss.PagedData)
                        {
                            // Comparing a Guid with a Guid? uses lifted equality, so only the
                            // current schedule is excluded.
                            if (record.PaymentScheduleID != paymentscheduleid)
                                list.Add(new PickListItem(String.Format("{0:M/dd/yyyy} {1:C2}", record.PaymentDueDate, record.AmountDue), record.PaymentScheduleID.ToString()));
                        }
                    }
                }
            }

            return list;
        }
    }
}
