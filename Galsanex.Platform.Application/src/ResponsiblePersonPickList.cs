/*
 * Offers two choices, has or does not have a responsible person. The items store the short codes
 * Has and DoesNotHave while showing longer labels, so stored values must be compared with the
 * constants, not the labels.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class ResponsiblePersonPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string HasResponsible = "Has";
        public const string DoesNotHaveResponsible = "DoesNotHave";
        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            return new List<Common.Admin.Views.PickListItem>()
            {
                new Common.Admin.Views.PickListItem("Has Responsible Person", HasResponsible),
                new Common.Admin.Views.PickListItem("Does not have Responsible Person", DoesNotHaveResponsible)
            };
        }
    }
}
