/*
 * Restricts the inherited page-item list to items with the agree view's MPFBaseID.
 */
using System;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormPageItemsForMPFAgreedOnlyPickList : MultiPartFormPageItemsForMPFPickList
    {
        public override Guid? FilterByMPFBaseID { get { return new Views.AgreeMPFView().MPFBaseID; } }
    }
}
