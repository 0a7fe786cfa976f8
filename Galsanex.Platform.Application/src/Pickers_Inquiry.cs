/*
 * Pick lists for inquiry screens: inquiry methods drawn from templates and from inquiries, fixed
 * inquiry and payment statuses, a yes/no overdue filter, and the guardians tied to a lead. The two
 * method lists return distinct stored values and switch on AllowNew in their configuration; the
 * fixed lists ignore the key. The lead list reads a ParameterDictionary key and resolves the lead
 * before loading its people.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class InquiryTemplateMethodPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> result = new List<PickListItem>();

            // Each distinct method string becomes both text and value, in the order the call
            // returns them.
            List<string> uniqueInquiryMethods = InquiryTemplate.App.GetUniqueInquiryMethods();

            foreach (var item in uniqueInquiryMethods)
            {
                result.Add(new PickListItem(item, item));
            }


            return result;
        }

        /// <summary>
        /// Turns on AllowNew in the configuration handed in and returns that same object rather
        /// than a new one.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.AllowNew = true;
            return config;
        }
    }

    public class InquiryMethodPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> result = new List<PickListItem>();

            // Unlike the template list, the distinct methods here come from Inquiry.App rather
            // than InquiryTemplate.App.
            List<string> uniqueInquiryMethods = Inquiry.App.GetUniqueInquiryMethods();

            foreach (var item in uniqueInquiryMethods)
            {
                result.Add(new PickListItem(item, item));
            }


            return result;
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.AllowNew = true;
            return config;
        }
    }

    public class InquiryStatusPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> result = new List<PickListItem>();

            result.Add(new PickListItem("Active", "Active"));
            // Some stored values are shorter than their labels: "Stalled / Inactive" saves
            // "Stalled" and "Failed / Not Interested" saves "Failed".
            result.Add(new PickListItem("Stalled / Inactive", "Stalled"));
            result.Add(new PickListItem("On-Hold", "On-Hold"));
            result.Add(new PickListItem("Failed / Not Interested", "Failed"));
            result.Add(new PickListItem("Completed", "Completed"));

            return result;
        }
    }

    public class InquiryHasOverdueTasksPickList : PickList
    {
        /// <summary>
        /// Values are the strings "true" and "false", not booleans, so a consumer compares or
        /// parses them as text.
        /// </summary>
        public const string YES = "true";
        public const string NO = "false";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem("Yes", YES),
                new PickListItem("No", NO)
            };
        }
    }

    public class PaymentScheduleStatusPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> result = new List<PickListItem>();

            result.Add(new PickListItem("Paid", "Paid"));
            result.Add(new PickListItem("Unpaid", "Unpaid"));
            // "All" carries the four-letter string "null" as its value, not a null reference.
            result.Add(new PickListItem("All", "null"));

            return result;
        }
    }


    public class LeadApplicationResponsiblePersonsPickList : PickList
    {

        /// <summary>
        /// Returns null, not an empty list, when no lead can be found or it has no people. The lead
        /// comes from an explicit LeadID first; otherwise from the LeadID of the LeadContract
        /// loaded by LeadApplicationID.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary queryParameters = key as ParameterDictionary ?? new ParameterDictionary();
            if (queryParameters == null)
                return null;

            Guid? leadID = queryParameters.GetValueOr<Guid?>("LeadID", null);
            if (!leadID.HasValue)
            {
                Guid? leadApplicationID = queryParameters.GetValueOr<Guid?>("LeadApplicationID", null);
                if (!leadApplicationID.HasValue)
                    return null;

                LeadContract leadContract = LeadContract.App.Get(leadApplicationID.Value);
                if (leadContract == null)
                    return null;
                leadID = leadContract.LeadID;
            }

            if (!leadID.HasValue)
                return null;

            var personsInLeadContract = LeadJoinPerson.App.GetByLeadID(leadID.Value);

            if (personsInLeadContract == null || personsInLeadContract.Count == 0)
                return null;

            // Of the people joined to the lead, only guardians are kept, sorted by PersonTitle and
            // valued by PersonID; if none are guardians the result is an empty list rather than
            // null.
            return personsInLeadContract.PagedData
                                        .Where(x=>x.IsGuardian)  // Leads that are not guardians are not of interest here
                                        .OrderBy(x => x.PersonTitle)
                                        .Select(x => new PickListItem(x.PersonTitle, x.PersonID.ToString()))
                                        .ToList();
        }
    }
}
