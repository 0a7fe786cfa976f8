/*
 * Exposes invoice payment reminders as a datasource. GetRawData reads an optional DueDate
 * parameter and returns the page that Invoice.App.GetPaymentReminders produces. The properties
 * declare the reminder columns, with money and date-only display attributes for the grid.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class PaymentRemindersQuery : GalsanexDatasourceBase<Invoice, PaymentReminder, PaymentRemindersQuery>
    {

        /// <summary>
        /// A missing DueDate is passed as null. Selected and modifier go straight through, and only
        /// the PagedData list of the result is returned.
        /// </summary>
        public override List<PaymentReminder> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            var dueDate = Parameters.GetValueOr<DateTime?>("DueDate", null);
            return Invoice.App.GetPaymentReminders(dueDate,Selected, modifier).PagedData;
        }

        public override Type ViewName()
        {
            return typeof(Invoice);
        }

        public override Guid DatasourceID()
        {
            return new Guid("12E3642F-B9B1-4546-A6B3-EAFE13E7B5CC");
        }

        public override string DatasourceTitle()
        {
            return "Invoice Payment Reminders";
        }

        public override string MetaDataParentPropertyName()
        {
            // Names InvoiceID as the parent property for metadata, unlike the payment-plan
            // datasources, which return null.
            return "InvoiceID";
        }

        public Guid InvoiceID { get; set; }
        public string InvoiceNumber { get; set; }
        [IsMoney]
        public decimal InvoiceAmount { get; set; }
        public string OwnerDescription { get; set; }
        [DatetimeDisplay(Display=DatetimeDisplayEnum.Date)]
        public DateTime InvoiceDate { get; set; }
        [IsMoney]
        public decimal PaidToDate { get; set; }
        [IsMoney]
        public decimal AmountDue{ get; set; }
        public string BillingEmailAddress { get; set; }
        [DatetimeDisplay(Display=DatetimeDisplayEnum.Date)]
        public DateTime DueBy { get; set; }
        [DatetimeDisplay(Display=DatetimeDisplayEnum.Date)]
        public DateTime? LastRemindedOn { get; set; }
        [IsMoney]    
        public decimal? AmountRemaining { get; set; }

        public string BillingName { get; set; }
        public string BillingAddress { get; set; }
    }

}
