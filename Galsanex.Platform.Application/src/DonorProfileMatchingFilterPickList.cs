/*
 * Defines the fixed and data-driven choice lists used by donation, pledge, recurring-gift,
 * matching and thank-you screens. Each class overrides GetItems to build PickListItem pairs of
 * display label, then stored value, and the list order is the order the items are built in. The
 * public constants are the stored values, so code reading a selection compares against them rather
 * than the labels, which often differ. Two lists add an option only when
 * AuthNetConfig.AllowRecurBilling is set. Two are filled from DonationCampaign.App queries sorted
 * by title, and one forwards to ThankYou.ThankYouPickList after adding a parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Offers matching on giving name and email address together, or on just one of them. The key
    /// argument is ignored, and the stored values are the short constants below rather than the
    /// longer labels.
    /// </summary>
    public class DonorProfileMatchingFilterPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string Both = "Both";
        public const string GivingName = "Giving Name";
        public const string EmailAddress = "Email Address";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // Built from an array, so the three items appear in this order. For example, choosing
            // "Giving Name Only" stores "Giving Name", which contains a space and must be compared
            // exactly.
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>(new Galsanex.Common.Admin.Views.PickListItem[]{
                new Common.Admin.Views.PickListItem("Giving Name and Email Address", Both),
                new Common.Admin.Views.PickListItem("Giving Name Only", GivingName),
                new Common.Admin.Views.PickListItem("Email Address Only", EmailAddress)});
            return items;
        }
    }
    /// <summary>
    /// Filters donor profiles by their anonymity setting. The labels describe the donor, while the
    /// stored values are Anonymous and Not Anonymous.
    /// </summary>
    public class AnonymousDonorProfilesPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string Anonymous = "Anonymous";
        public const string NotAnonymous = "Not Anonymous";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>(new Galsanex.Common.Admin.Views.PickListItem[]{
                new Common.Admin.Views.PickListItem("Donates Anonymous", Anonymous),
                new Common.Admin.Views.PickListItem("Does Not Donate Anonymous", NotAnonymous)});
            return items;
        }
    }
    /// <summary>
    /// Stores the same two values as AnonymousDonorProfilesPickList, but shows each value itself as
    /// its label.
    /// </summary>
    public class AnonymousDonationsPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string Anonymous = "Anonymous";
        public const string NotAnonymous = "Not Anonymous";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>(new Galsanex.Common.Admin.Views.PickListItem[]{
                new Common.Admin.Views.PickListItem(Anonymous, Anonymous),
                new Common.Admin.Views.PickListItem(NotAnonymous, NotAnonymous)});
            return items;
        }
    }
    /// <summary>
    /// Units for a pledge interval. The labels read "Week(s)", "Month(s)" and "Year(s)", while the
    /// values are the upper-case codes WEEK, MONTH and YEAR.
    /// </summary>
    public class PledgeIntervalsPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string WEEK = "WEEK";
        public const string MONTH = "MONTH";
        public const string YEAR = "YEAR";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>(new Galsanex.Common.Admin.Views.PickListItem[] { 
                new Common.Admin.Views.PickListItem("Week(s)", WEEK), 
                new Common.Admin.Views.PickListItem("Month(s)", MONTH), 
                new Common.Admin.Views.PickListItem("Year(s)", YEAR) });

        }
    }
    /// <summary>
    /// Options for changing an existing recurring gift. Each label is an HTML fragment: a heading,
    /// then an indented note in a tw-tiny-text paragraph.
    /// </summary>
    public class ChangeRecurringGiftOptionsPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// The Payment constant holds "Convert", so the change-payment-information option is stored
        /// and compared as "Convert", not "Payment".
        /// </summary>
        public const string Payment = "Convert";
        public const string Amount = "Amount";
        public const string Reschedule = "Reschedule";
        public const string Cancel = "Cancel";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // The first item stores the four-letter string "null", not a null reference, so the
            // no-change choice is recognised by that text.
            return new List<Common.Admin.Views.PickListItem>(
                new Common.Admin.Views.PickListItem[] { 
                    new Common.Admin.Views.PickListItem("<span>None<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                No changes will be made.\r\n                                </p></span>", "null"),
                    new Common.Admin.Views.PickListItem("<span>Change the amount of the Recurring Gift<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                Changes the amount charged each time for this Gift.\r\n                                </p></span>\r\n                                ", Amount), 
                    new Common.Admin.Views.PickListItem("<span>Change payment information<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                Continue paying on the same schedule but change payment information.\r\n                                </p></span>", ChangeRecurringGiftOptionsPickList.Payment), 
                    new Common.Admin.Views.PickListItem("Change payment schedule<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                Changing the payment schedule may require re-entering payment information as well.<br/><i>This action can take 10 to 30 seconds to complete.</i>\r\n                                </p></span>", Reschedule),
                    new Common.Admin.Views.PickListItem("Cancel further payments and close this Recurring Gift<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                You will no longer be charged.\r\n                                </p></span>", Cancel)});

        }
    }
    /// <summary>
    /// Options for an existing pledge that pays automatically. Unlike the offline list, it always
    /// offers Convert, which here cancels the automatic payments and switches to manual ones.
    /// </summary>
    public class ChangePledgeOnlineOptionsPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string Convert = "Convert";
        public const string Amount = "Amount";
        public const string Reschedule = "Reschedule";
        public const string Cancel = "Cancel";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // The order is None, Convert, Amount, Reschedule, Cancel. The None item again stores
            // the string "null".
            return new List<Common.Admin.Views.PickListItem>(new Common.Admin.Views.PickListItem[] { 
                    new Common.Admin.Views.PickListItem("<span>None<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                No changes will be made to the pledge.\r\n                                </p></span>", "null"),
                    new Common.Admin.Views.PickListItem("<span>Cancel Automatic Payments and convert to Offline Payments<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                Cancel the automatic payment subscriptions tied to this Pledge.  Future payments will be made manually.\r\n                                </p></span>", Convert), 
                    new Common.Admin.Views.PickListItem("<span>Change the Total Amount of the pledge<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                Changing the amount of this online pledge requires re-entering the payment information.\r\n                                </p></span>\r\n                                ", Amount), 
                    new Common.Admin.Views.PickListItem("Re-schedule the remainder of the pledge<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                Change the schedule of the remaining amount of the pledge with the option to change the amount of the pledge as well.\r\n                                </p></span>", Reschedule),
                    new Common.Admin.Views.PickListItem("Cancel the remainder and close the pledge<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                This will change the amount of the pledge to the current amount paid and mark it as Complete.\r\n                                </p></span>", Cancel)});

        }
    }
    /// <summary>
    /// Options for a pledge paid manually. It uses the same four codes as the online list, but
    /// Convert here means switching to automatic billing and is offered only when recurring billing
    /// is allowed.
    /// </summary>
    public class ChangePledgeOfflineOptionsPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string Convert = "Convert";
        public const string Amount = "Amount";
        public const string Reschedule = "Reschedule";
        public const string Cancel = "Cancel";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // Starts with four items, None, Amount, Reschedule and Cancel, before the optional
            // Convert item is considered.
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>(new Common.Admin.Views.PickListItem[] { 
                    new Common.Admin.Views.PickListItem("<span>None<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                No changes will be made to the pledge.\r\n                                </p></span>", "null"),
                    new Common.Admin.Views.PickListItem("<span>Change the Total Amount of the pledge<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                Change the amount of the pledge and adjust the remaining payment installment schedule amounts\r\n                                </p></span>\r\n                                ", Amount), 
                    new Common.Admin.Views.PickListItem("Re-schedule the remainder of the pledge<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                Change the schedule of the remaining amount of the pledge with the option to change the amount of the pledge as well.\r\n                                </p></span>", Reschedule),
                    new Common.Admin.Views.PickListItem("Cancel the remainder and close the pledge<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                This will change the amount of the pledge to the current amount paid and mark it as Complete.\r\n                                </p></span>", Cancel)});
            // 2nd option is only available when AuthNet is allowing Recurring Billing
            if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowRecurBilling)
            {
                // Inserting at index 1 places Convert right after None, so with the flag set the
                // order is None, Convert, Amount, Reschedule, Cancel. Without the flag, Convert is
                // absent and cannot be chosen from this list.
                items.Insert(1, new Common.Admin.Views.PickListItem("<span>Convert to Automatic Payments<br/>\r\n                                <p class=\"tw-tiny-text\" style=\"margin-left:20px;\">\r\n                                Enter online credit card or eCheck information and this pledge will bill automatically, rather than via manual payments.\r\n                                </p></span>", Convert));
            }
            return items;

        }
    }
    /// <summary>
    /// Fixed give options for an admin entry form. Unlike DonationGiveOptionPickList, its Recur and
    /// InKind items are always present. Its values are literals equal to that class's GiveOnce,
    /// RecurringGift and InKind constants.
    /// </summary>
    public class AdminDonationGiveOptionPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>(
                new Common.Admin.Views.PickListItem[] { 
                     new Common.Admin.Views.PickListItem("One-time Gift or Pledge", "Once"),
                     new Common.Admin.Views.PickListItem("Ongoing Gift", "Recur"), 
                     new Common.Admin.Views.PickListItem("In Kind Gift", "InKind")});
            return items;
        }
    }
    public class DonationCampaignForDonationHistoryFilterPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // Campaigns come from DonationCampaign.App.GetForDonationHistory. A null result is
            // passed on as a null list rather than an empty one.
            List<DonationCampaign.Full> items = DonationCampaign.App.GetForDonationHistory();
            if (items == null)
                return null;
            // Sorted by title for display. Each value is the campaign ID as text (ID 42 becomes
            // "42"), so a selection must be parsed back to a number.
            return items.OrderBy(x => x.Title).Select(x => new Common.Admin.Views.PickListItem(x.Title, x.DonationCampaignID.ToString())).ToList();
        }
    }
    /// <summary>
    /// Filters donation history by source: one-time gifts, gifts produced by recurring gifts, or
    /// completed pledges. There is no entry for open pledges.
    /// </summary>
    public class DonationHistoryTypeFilterPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string Recurs = "Recurs";
        public const string Pledges = "Pledges";
        public const string Gifts = "Gifts";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>(
                new Common.Admin.Views.PickListItem[] { 
                     new Common.Admin.Views.PickListItem("One-time Gifts", Gifts),
                     new Common.Admin.Views.PickListItem("Gift made from Recurring Gifts", Recurs), 
                     new Common.Admin.Views.PickListItem("Completed Pledges", Pledges)});
        }

    }
    /// <summary>
    /// A two-item filter whose values, "Recurring Gifts" and "Open Pledges", contain spaces. They
    /// differ from the DonationTypeFilterPickList codes for similar choices.
    /// </summary>
    public class MyActiveDonationsTypeFilterPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string RecurringGifts = "Recurring Gifts";
        public const string OpenPledges = "Open Pledges";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>(
                new Common.Admin.Views.PickListItem[] { 
                     new Common.Admin.Views.PickListItem(RecurringGifts, RecurringGifts),
                     new Common.Admin.Views.PickListItem(OpenPledges, OpenPledges)});
        }
    }
    /// <summary>
    /// Matching status values, each shown as its own label. Note that MatchGift stores "Is Match
    /// Gift", not "MatchGift".
    /// </summary>
    public class GiftMatchingStatusPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string None = "None";
        public const string Waiting = "Waiting";
        public const string Complete = "Complete";
        public const string MatchGift = "Is Match Gift";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>(
                new Common.Admin.Views.PickListItem[] { 
                     new Common.Admin.Views.PickListItem(None, None),
                     new Common.Admin.Views.PickListItem(Waiting, Waiting), 
                     new Common.Admin.Views.PickListItem(Complete, Complete),
                     new Common.Admin.Views.PickListItem(MatchGift, MatchGift)});
        }
    }
    /// <summary>
    /// The broadest donation type filter. AllPaid and AllPledges combine other choices: going by
    /// their labels, AllPaid is all gifts plus completed pledges, and AllPledges is completed plus
    /// open pledges.
    /// </summary>
    public class DonationTypeFilterPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string RecurringGifts = "RecurringGifts";
        public const string OneTime = "OnetimeGifts";
        public const string CompletedPledges = "CompletedPledges";
        public const string OpenPledges = "OpenPledges";
        public const string AllPaid = "AllPaid";
        public const string AllPledges = "AllPledges";
        public const string AutomaticPledgesOpen = "AutomaticPledgesOpen";
        public const string OfflinePledgesOpen = "OfflinePledgesOpen";
        public const string InKindDonation = "InKindDonation";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // The combined choices come first, then the single categories, then open pledges split
            // into automatic and offline, and in-kind donations last.
            return new List<Common.Admin.Views.PickListItem>(
                new Common.Admin.Views.PickListItem[] { 
                     new Common.Admin.Views.PickListItem("All Gifts + Completed Pledges", AllPaid),
                     new Common.Admin.Views.PickListItem("All Pledges (Completed + Open)", AllPledges), 
                     new Common.Admin.Views.PickListItem("Gifts made from Recurring Gift", RecurringGifts), 
                     new Common.Admin.Views.PickListItem("One-Time Gifts", OneTime),
                     new Common.Admin.Views.PickListItem("Completed Pledges", CompletedPledges), 
                     new Common.Admin.Views.PickListItem("Open Pledges", OpenPledges),
                     new Common.Admin.Views.PickListItem("Open Automatic Payment Pledges", AutomaticPledgesOpen),
                     new Common.Admin.Views.PickListItem("Open Offline Manual Payment Pledges", OfflinePledgesOpen),
                     new Common.Admin.Views.PickListItem("In Kind Donations", InKindDonation)});
        }
    }
    /// <summary>
    /// The recurring item's label is "Recurring Gift", while its stored value is RECUR, "Recur
    /// Gift". The other two items use their value as the label.
    /// </summary>
    public class DonationTypeForThankYouPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string GIFT = "Gift";
        public const string PLEDGE = "Pledge";
        public const string RECUR = "Recur Gift";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            items.Add(new Common.Admin.Views.PickListItem(GIFT, GIFT));
            items.Add(new Common.Admin.Views.PickListItem(PLEDGE, PLEDGE));
            items.Add(new Common.Admin.Views.PickListItem("Recurring Gift", RECUR));
            return items;
        }
    }
    /// <summary>
    /// Four matching filters. ANY stores "AnyMatching" and UNMATCHED has a capital M, and string ==
    /// is case-sensitive, so comparisons must use the constants' exact text.
    /// </summary>
    public class GiftMatchingFilterPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string MATCHED = "Matched";
        public const string UNMATCHED = "UnMatched";
        public const string ANY = "AnyMatching";
        public const string NONE = "None";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>(new Common.Admin.Views.PickListItem[] { 
                new Common.Admin.Views.PickListItem("All Matched Gifts", MATCHED), 
                new Common.Admin.Views.PickListItem("Unmatched Gifts", UNMATCHED), 
                new Common.Admin.Views.PickListItem("Any Gift with Matching indicated", ANY), 
                new Common.Admin.Views.PickListItem("No gift matching indicated", NONE)});
        }
    }
    /// <summary>
    /// Declares three change choices, but GetItems offers only ChangeSchedule, so ChangePayment and
    /// ChangeBoth never come from this list.
    /// </summary>
    public class PledgeChangeChoicePickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string ChangeSchedule = "ChangeSchedule";
        public const string ChangePayment = "ChangePaymentInfo";
        public const string ChangeBoth = "ChangeBoth";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // A key that is not a ParameterDictionary, including null, is replaced with a new
            // empty one. The dictionary is not read any further here.
            Galsanex.Common.Lib.ParameterDictionary pd = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();
            if (pd == null)
                return null;
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            items.Add(new Common.Admin.Views.PickListItem("Change Schedule Only", ChangeSchedule));
            return items;
        }
        /// <summary>
        /// Sets RADIO mode on the configuration passed in and returns that same object.
        /// </summary>
        public override Common.Admin.Views.PicklistConfiguration SetDefaults(Common.Admin.Views.PicklistConfiguration config)
        {
            config.Mode = Common.Admin.Views.PicklistMode.RADIO;
            return config;
        }
    }
    /// <summary>
    /// Built the same way as the donation-history campaign list, but its campaigns come from
    /// GetForMyActiveDonations. A null result again yields null.
    /// </summary>
    public class DonationCampaignForMyActiveDonationsFilterPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<DonationCampaign.Full> items = DonationCampaign.App.GetForMyActiveDonations();
            if (items == null)
                return null;
            return items.OrderBy(x => x.Title).Select(x => new Common.Admin.Views.PickListItem(x.Title, x.DonationCampaignID.ToString())).ToList();
        }
    }
    /// <summary>
    /// Narrows ThankYou.ThankYouPickList to recurring gifts by passing a ThankYouType through the
    /// key.
    /// </summary>
    public class RecurringGiftThankYouPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // When the caller passes a ParameterDictionary, the as-cast yields that same object,
            // so the entry written next stays in the caller's dictionary. Otherwise a fresh
            // dictionary carries it.
            Galsanex.Common.Lib.ParameterDictionary pd = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();
            // Overwrites any ThankYouType the caller set, so this list always asks for "Recurring
            // Gifts".
            pd["ThankYouType"] = "Recurring Gifts";
            return new ThankYou.ThankYouPickList().GetItems(pd);
        }
    }
    /// <summary>
    /// Payment-timing choices for an admin entering a donation. The two pledge labels embed HTML
    /// spans with examples and guidance, while the values are plain codes such as
    /// "OnlineInstallments".
    /// </summary>
    public class DonationAdminHowToPayOptionPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>(
                new Common.Admin.Views.PickListItem[] { 
                     new Common.Admin.Views.PickListItem("Pay in full now", "PayNow"),
                     new Common.Admin.Views.PickListItem("Pay in full on a future date", "Future"), 
                     new Common.Admin.Views.PickListItem("Log a past gift", "LogPastDonation"), 
                     new Common.Admin.Views.PickListItem("Pledge (each installment processed automatically)<br /><span style='display: inline-block; margin-left: 25px; font-size: 12px'>e.g., paid by authorize.net, payroll deduction, etc.<br />Select this option when payment method is identical for each installment.</span>", "OnlineInstallments"), 
                     new Common.Admin.Views.PickListItem("Pledge (each installment logged manually)<br /><span style='display: inline-block; margin-left: 25px; font-size: 12px'>e.g., check or cash payments<br />Select this option when payment method may vary for each installment (e.g., check payments since their number varies each installment) or if payment method is currently unknown. </span>", "PaySomeNowAndInstallmentsOffline")});

            return items;
        }
    }
    /// <summary>
    /// Give options for donors. Only GiveOnce is always present; RecurringGift is added only when
    /// recurring billing is allowed, and InKind is never added by this method.
    /// </summary>
    public class DonationGiveOptionPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string GiveOnce = "Once";
        public const string RecurringGift = "Recur";
        public const string InKind = "InKind";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>(
                new Common.Admin.Views.PickListItem[] { 
                     new Common.Admin.Views.PickListItem("Give a One-time Gift or Pledge", GiveOnce)});
            // With AllowRecurBilling off, the list holds the single "Give a One-time Gift or
            // Pledge" item.
            if(Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowRecurBilling)
            {
                items.Add(new Common.Admin.Views.PickListItem("Set up an Ongoing Gift", RecurringGift));
            }
            return items;
        }
    }
    /// <summary>
    /// Gift and pledge types with no recurring option. The pledge item shows "Pledge" but stores
    /// "Open Pledge".
    /// </summary>
    public class DonationTypeNoRecurPickList : Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            items.Add(new Common.Admin.Views.PickListItem("Gift", "Gift"));
            items.Add(new Common.Admin.Views.PickListItem("Pledge", "Open Pledge"));
            return items;
        }
    }
    /// <summary>
    /// "Hands-On" stores OFFLINE and "Hands-Off" stores ARB, so the labels and codes share no
    /// wording.
    /// </summary>
    public class RecurringGiftFilterByOfflinePickList : Common.Admin.Views.PickList
    {
        public const string OFFLINE = "OFFLINE";
        public const string ARB = "ARB";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            items.Add(new Common.Admin.Views.PickListItem("Hands-On", OFFLINE));
            items.Add(new Common.Admin.Views.PickListItem("Hands-Off", ARB));
            return items;
        }
    }
}
