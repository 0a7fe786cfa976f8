/*
 * Provides the term-choice picklists and their validation. The dated list offers academic year,
 * term and date, while the plain list reuses it without the date choice.
 * ValidateWithRequireWithThrow checks that the selected choice came with the value it needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public class TermChoicePickList : PickList
    {
        public const string TERM = "By Term";
        public const string SUPERTERM = "By Academic Year";

        public override List<PickListItem> GetItems(object key)
        {
            // The plain list is built from the dated list so both share order and text. The "By
            // Date" item is found by its value and removed, leaving By Academic Year followed by
            // By Term.
            var items = new TermChoiceWithDatePickList().GetItems(null);
            var date = items.FirstOrDefault(x => x.Value == "By Date");

            if (date != null)
                items.Remove(date);

            return items;
        }
    }

    public class TermChoiceWithDatePickList : PickList
    {
        public const string TERM = "By Term";
        public const string SUPERTERM = "By Academic Year";
        public const string DATE = "By Date";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() { new PickListItem(SUPERTERM, SUPERTERM), new PickListItem(TERM, TERM), new PickListItem(DATE, DATE) };
        }


        /// <summary>
        /// Adds a result for the field the chosen option requires when that field is null or empty;
        /// an unrecognized choice adds nothing.
        /// </summary>
        public static ValidationResultCollection ValidateWithRequireWithThrow(string TermChoice, Guid? TermID, Guid? SuperTermID, string AsOfDate)
        {

            var ans = ValidationResultCollection.Success;

            if (TermChoice == SUPERTERM)
            {
                if (SuperTermID == null)
                    ans.AddResult("SuperTermID", "Please provide an Academic Year");

            }
            else if (TermChoice == TERM)
            {
                if (TermID == null)
                    ans.AddResult("TermID", "Please provide a Term");

            }
            else if (TermChoice == DATE)
            {
                if (string.IsNullOrEmpty(AsOfDate))
                {
                    ans.AddResult("AsOfDate", "Please indicate the As Of Date");

                }
            }
            return ans;
        }
    }

}
