/*
 * Chooses which payment modes to offer, using two key entries to switch between a schedule-aware
 * list and a fixed default of Authorize.net plus Other. In the schedule-aware path, the schedule
 * choice sets which of three modes appear. Whether Authorize.net is configured changes both that
 * set and the label of the offline item. Items always appear in the order Authorize.net, offline,
 * none. SetDefaults restricts the pick list to a single selection.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;

namespace Galsanex.Platform.Application {
    public class PaymentModePickList : PickList {

        public const string AuthorizeNet = "AuthorizeNet";
        public const string Offline = "Offline";
        public const string None = "None";

        public override List<PickListItem> GetItems(object key) {
            // A key that is not a ParameterDictionary becomes an empty one, so both lookups fall
            // back to their defaults and the fixed list is returned.
            ParameterDictionary keyDict = key as ParameterDictionary ?? new ParameterDictionary();
            var listenForGivePayOption = keyDict.GetValueOr<bool>("ListenForGiveOnceOption", false);
            var scheduleChoice = keyDict.GetValueOr<string>("GiveOncePaymentScheduleChoice", null);
            // Both conditions are needed. If either is missing, the fixed two-item list at the end
            // is returned.
            if (listenForGivePayOption == true && !String.IsNullOrEmpty(scheduleChoice)) {
                var items = new List<PickListItem>();
                var showAuth = false;
                var showOffline = false;
                var showNone = false;

                // Read once per call and used twice: to decide the Future modes and to pick the
                // offline label.
                bool setupForAuthorizeNet = AuthNetConfig.HasAuthorizeNET;

                // Choice to modes: LogPastDonation gives offline only. Future gives Authorize.net
                // when configured, otherwise offline, and in both cases none. True gives none
                // only. Any other non-empty value gives Authorize.net and offline.
                if (scheduleChoice == "LogPastDonation") {
                    showOffline = true;
                } else if (scheduleChoice == "Future") {
                    if (setupForAuthorizeNet)
                        showAuth = true;
                    else {
                        showAuth = false;
                        showOffline = true;
                    }
                    showNone = true;
                } else if (scheduleChoice == "True") {
                    showNone = true;
                } else {
                    showAuth = true;
                    showOffline = true;
                }

                if (showAuth) {
                        items.Add(new PickListItem("Credit Card or eCheck processed by Authorize.net", PaymentModePickList.AuthorizeNet));
                }
                // Without braces, this if governs the whole if/else below. Example: the choice
                // Future without Authorize.net yields Enter Payment Now, followed by the
                // manual-entry item.
                if (showOffline)
                    if (scheduleChoice == "Future") {
                        if (setupForAuthorizeNet)
                            items.Add(new PickListItem("Other", PaymentModePickList.Offline));
                        else
                            items.Add(new PickListItem("Enter Payment Now", PaymentModePickList.Offline));
                    } else {
                        // Reached for LogPastDonation and for unmatched choices. The Other label
                        // is used whenever Authorize.net is configured.
                        if (setupForAuthorizeNet)
                            items.Add(new PickListItem("Other", PaymentModePickList.Offline));
                        else
                            items.Add(new PickListItem("Offline/Other Payment", PaymentModePickList.Offline));
                    }
                if (showNone)
                    items.Add(new PickListItem("Payment will be entered manually in the future", PaymentModePickList.None));
                return items;
            }

            return new List<PickListItem>() {
                new PickListItem("Credit Card or eCheck processed by Authorize.net", PaymentModePickList.AuthorizeNet),
                new PickListItem("Other", PaymentModePickList.Offline)
        };
        }

        /// <summary>
        /// Single mode means only one payment mode can be picked at a time.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config) {
            config.Mode = PicklistMode.Single;
            return config;
        }
    }
}
