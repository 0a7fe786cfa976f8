/*
 * Restricts the inherited page-item list to items with the document-upload view's MPFBaseID.
 */
using System;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormPageItemsForMPFFileUploadOnlyPickList : MultiPartFormPageItemsForMPFPickList
    {
        public override Guid? FilterByMPFBaseID { get { return new Views.UploadDocumentMPFView().MPFBaseID; } }
    }
}
