/*
 * Offers a fixed pick list of four admission change choices. Each entry uses the same constant
 * string as both its display text and its stored value. A caller that compares a selected value
 * against these constants is therefore matching the full prompt text.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class AdmissionChangeChoicePickList : PickList
    {
        public const string Continue = "Select an Admitted/Re-Admitted Type";
        public const string Graduated = "Select a Graduation Date";
        public const string Left = "Select an Attrition Type";
        public const string Deferred = "Defer Enrollment";


        /// <summary>
        /// The key is ignored. A new list is built on every call, in the order Continue, Graduated,
        /// Left, Deferred.
        /// </summary>
        public override List<PickListItem> GetItems(dynamic key)
        {
            return new List<PickListItem>() {
                new PickListItem(AdmissionChangeChoicePickList.Continue,AdmissionChangeChoicePickList.Continue ),
                new PickListItem(AdmissionChangeChoicePickList.Graduated, AdmissionChangeChoicePickList.Graduated),
                new PickListItem(AdmissionChangeChoicePickList.Left, AdmissionChangeChoicePickList.Left),
                new PickListItem(AdmissionChangeChoicePickList.Deferred, AdmissionChangeChoicePickList.Deferred)
            };


        }
    }
}
