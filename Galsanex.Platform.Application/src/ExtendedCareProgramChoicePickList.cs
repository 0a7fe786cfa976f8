/*
 * Offers a choice between one program and all programs. Each item uses the same constant as label
 * and value, so changing the label text also changes the stored value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareProgramChoicePickList : PickList
    {
        public const string PROGRAM = "Individual Program";
        public const string ALLPROGRAMS = "All Programs";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>(new PickListItem[] {

                new PickListItem(PROGRAM, PROGRAM),
                new PickListItem(ALLPROGRAMS, ALLPROGRAMS),
            });
        }
    }
}
