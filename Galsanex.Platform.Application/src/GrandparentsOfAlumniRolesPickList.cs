/*
 * Reuses the alumnus application role type list and prefixes each label with "Grandparents of", so
 * "X" reads "Grandparents of X" while values stay unchanged.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class GrandparentsOfAlumniRolesPickList : AlumnusApplicationRoleTypePicklist
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = base.GetItems(key);
            // A null list from the base class is passed through as null.
            if (list != null)
            {
                foreach (var item in list)
                    item.Text = "Grandparents of " + item.Text;
            }

            return list;
        }
    }
}
