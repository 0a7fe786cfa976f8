using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Returns a PickList containing the available SystemClass
    /// </summary>
    public class SystemClassNamePickList : PickList
    {
        /// <summary>
        /// Returns a PickList containing the available SystemClasss
        /// </summary>
        /// <param name="key">No Key Value is required for this picklist</param>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> ans = new List<PickListItem>();
            // The context is disposed at the end of the block, so the query must be materialised
            // with ToList inside it.
            using (var ctx = new Data.PlatformDataContext(Data.Connection.GetConnectionString()))
            {
                var list = ctx.tw_SystemClasses.OrderBy(sc => sc.Title);

                foreach (var item in list.ToList())
                {
                    // Type names under the Lib namespace are rewritten to Application, e.g.
                    // "Galsanex.Platform.Lib.X" becomes "Galsanex.Platform.Application.X". Other
                    // names pass through unchanged.
                    ans.Add(new PickListItem(item.Title, item.FullyQualifiedTypeName.Replace("Galsanex.Platform.Lib", "Galsanex.Platform.Application")));
                }
            }
            return ans;
        }

       

        /// <summary>
        /// returns the SystemClass type
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof(SystemClass);
            }
            // Assigned values are ignored, so this list always operates on SystemClass.
            set
            {

            }
        }
    }

}
