/*
 * Offers a two-way filter on whether a record has a saved PDF, shown to users as having or lacking
 * an official copy. The key is ignored.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MPFHasSavedPDFFile : PickList
    {
        /// <summary>
        /// The values differ from the shown labels, so selections must be compared against these
        /// constants, not the labels.
        /// </summary>
        public const string HasSavedPDFFile = "HasSavedPDFFile";
        public const string DoesNotHaveSavedPDFFile = "DoesNotHaveSavedPDFFile";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem("Has Official Copy", HasSavedPDFFile),
                new PickListItem("Does Not Have Official Copy", DoesNotHaveSavedPDFFile),
            };
        }
    }
}
