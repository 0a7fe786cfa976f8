/*
 * Offers donors a choice of payment schedules and shapes the list by the recurring-billing
 * setting. Without recurring billing, only paying now and offline installments appear. With it,
 * the future-date and online-installment options are inserted between those two. BillMeLater and
 * LogPastDonation are not among the returned options.
 */
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;

namespace Galsanex.Platform.Application
{
    public class DonationHowToPayOptionPickList : PickList
    {
        /// <summary>
        /// Some stored values differ from the constant names, for example PayAllAtFutureDate stores
        /// "Future", so code should compare against the constants.
        /// </summary>
        public const string PayNow = "PayNow";
        public const string PayAllAtFutureDate = "Future";
        public const string PayInInstallmentsOnline = "OnlineInstallments";
        public const string PaySomeNowAndInstallmentsOffline = "PaySomeNowAndInstallmentsOffline";
        public const string BillMeLater = "BillMeLater";
        public const string LogPastDonation = "LogPastDonation";

        #region IPickList Members

        public override List<PickListItem> GetItems(object key)
        {
            // Offline installments sit second by default; with recurring billing the inserts at 1
            // and 2 push it to fourth, giving now, future date, online installments, offline.
            var how_to_pay_collection = new List<Galsanex.Common.Admin.Views.PickListItem>() { new PickListItem("Pay now in full", PayNow),new PickListItem("Pay in installments offline (e.g., cash, mail checks, etc.)", PaySomeNowAndInstallmentsOffline) };
            // AllowRecurBilling is read on each call, so the options follow the setting's value at
            // the time of the call.
            if (AuthNetConfig.AllowRecurBilling)
            {
                how_to_pay_collection.Insert(1, new PickListItem("Pay in full on a future date", PayAllAtFutureDate));
                how_to_pay_collection.Insert(2, new PickListItem("Pay in installments with automatic online payments", PayInInstallmentsOnline));
            }
            return how_to_pay_collection;
        }

        #endregion
    }
}
