/*
 * Supplies the two fixed choices for how an assessment is entered, letter grade or percentage,
 * storing one of the two constants below as each choice's value.
 */
using System.Collections.Generic;
using System.Web;

namespace Galsanex.Platform.Application
{
    public class AssessmentEntryTypePickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string LetterGrade = "LetterGrade";
        public const string Percentage = "Percentage";

        /// <summary>
        /// The key is ignored, so every caller gets the same two items in this order.
        /// </summary>
        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Galsanex.Common.Admin.Views.PickListItem>
            {
                new Common.Admin.Views.PickListItem("Letter Grade", LetterGrade),
                new Common.Admin.Views.PickListItem(Percentage, Percentage)
            };
        }
    }
}
