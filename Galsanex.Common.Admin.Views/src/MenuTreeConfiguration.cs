/*
 * A tree configuration that differs only by reporting its Type as MenuTree.
 */
using System;
using System.Web;

namespace Galsanex.Common.Admin.Views
{
    public class MenuTreeConfiguration : TreeConfiguration
    {
        public override LayoutFieldType Type { get { return LayoutFieldType.MenuTree; } }
    }
}
