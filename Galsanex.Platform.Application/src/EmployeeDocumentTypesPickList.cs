using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public class EmployeeDocumentTypesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            //Get the setting value, if it exists
            var docTypeTag = PortalEmployeeDocumentsTagID.GetValue();
            // When no tag setting is configured, the result is null rather than an empty list.
            if (!docTypeTag.HasValue)
                return null;

            //Find all types used in documents for person documents 
            var types = DocumentType.App.GetUniqueEmployeeTypesInUse(docTypeTag.Value);

            // A null lookup returns the empty list created above.
            if (types != null)
            {
                items = types.Select(x => new PickListItem(x.Title, x.DocumentTypeID.ToString())).ToList();
            }

            return items;
        }
    }

    /// <summary>
    /// Works like the employee list but reads the guardian documents tag and the public types in
    /// use.
    /// </summary>
    public class PublicDocumentTypesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            //Get the setting value, if it exists
            var docTypeTag = PortalGuardianDocumentsTagID.GetValue();
            // With no tag configured this returns null, not an empty list.
            if (!docTypeTag.HasValue)
                return null;

            //Find all types used in documents for person documents 
            var types = DocumentType.App.GetUniquePublicTypesInUse(docTypeTag.Value);

            if (types != null)
            {
                items = types.Select(x => new PickListItem(x.Title, x.DocumentTypeID.ToString())).ToList();
            }

            return items;
        }
    }
}
