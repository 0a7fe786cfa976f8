/*
 * Takes the base alumnus application role types and turns each label "X" into "Guardian of X",
 * leaving the stored values as the base class set them.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class GuardiansOfAlumniRolesPickList : AlumnusApplicationRoleTypePicklist
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = base.GetItems(key);
            // When the base returns null, the method returns null as well, without prefixing
            // anything.
            if (list != null)
            {
                foreach (var item in list)
                    item.Text = "Guardian of " + item.Text;
            }

            return list;
        }
    }
}
