/*
 * Restricts the inherited page-item list to items with the yes-or-no view's MPFBaseID.
 */
using System;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormPageItemsForMPFYesOrNoOnlyPickList : MultiPartFormPageItemsForMPFPickList
    {
        public override Guid? FilterByMPFBaseID { get { return new Views.YesOrNoMPFView().MPFBaseID; } }
    }
}
