/*
 * Builds the options at run time from the meta data keys returned for the lead contract system
 * class. Each key serves as both text and value.
 */
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MetaDataUniqueKeysForLeadContractPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A new LeadContract is created only to obtain its system class id.
            var System_ClassID = new LeadContract().GetSystemClassId();
            return MetaDataValue.App.GetUniqueKeysForSystemClassID(System_ClassID)
                .Select(x => new PickListItem(x, x)).ToList();
        }

        /// <summary>
        /// Always true, and any assignment is discarded.
        /// </summary>
        public override bool IsPublic { get => true; set { } }
    }
}
