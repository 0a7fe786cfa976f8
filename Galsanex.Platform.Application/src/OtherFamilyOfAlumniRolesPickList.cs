using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class OtherFamilyOfAlumniRolesPickList : AlumnusApplicationRoleTypePicklist
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = base.GetItems(key);
            // A null base list comes back as null. Otherwise text is prefixed and values are left
            // unchanged.
            if (list != null)
            {
                foreach (var item in list)
                    item.Text = "Other Family of " + item.Text;
            }

            return list;
        }
    }
}
