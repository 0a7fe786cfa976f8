using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    #region CanvasLicencePickList

    public class CanvasLicencePickList : PickList
    {
        /// <summary>
        /// Each code names its terms with underscores. For example, cc_by_nc_sa stands for
        /// attribution, non-commercial and share alike, which matches its label in GetItems.
        /// </summary>
        public const string Private = "private";
        public const string cc_by_nc_nd = "cc_by_nc_nd";
        public const string cc_by_nc_sa = "cc_by_nc_sa";
        public const string cc_by_nc = "cc_by_nc";
        public const string cc_by_nd = "cc_by_nd";
        public const string cc_by_sa = "cc_by_sa";
        public const string cc_by = "cc_by";
        /// <summary>
        /// Public stores public_domain, so this value differs from the constant's name.
        /// </summary>
        public const string Public = "public_domain";
        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> dl = new List<PickListItem>();

            dl.Add(new PickListItem("Private Copyrighted", Private));
            dl.Add(new PickListItem("CC Attribution Non-Commercial No Derivatives", cc_by_nc_nd));
            dl.Add(new PickListItem("CC Attribution Non-Commercial Share Alike", cc_by_nc_sa));
            dl.Add(new PickListItem("CC Attribution Non-Commercial", cc_by_nc));
            dl.Add(new PickListItem("CC Attribution No Derivatives", cc_by_nd));
            dl.Add(new PickListItem("CC Attribution Share Alike", cc_by_sa));
            dl.Add(new PickListItem("CC Attribution", cc_by));
            dl.Add(new PickListItem("Public Domain", Public));

            return dl;
        }
    }
    #endregion
}
