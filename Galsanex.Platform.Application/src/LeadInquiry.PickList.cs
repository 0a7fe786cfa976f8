/*
 * Supplies the pick list for lead inquiries. It searches inquiries through LeadInquiry.App,
 * optionally narrowed to one inquiry ID, and turns each result into an item labelled with its
 * inquiry date and keyed by its ID. OperatingOnType and FinderType tie the list to LeadInquiry and
 * its editor view.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.Linq;
using System.Transactions;


namespace Galsanex.Platform.Application
{
    public partial class LeadInquiry
    {
        public class LeadInquiryPickList : Galsanex.Common.Admin.Views.PickList
        {
            public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
            {
                List<Galsanex.Common.Admin.Views.PickListItem> ret = new List<Galsanex.Common.Admin.Views.PickListItem>();

                // Starts from a modifier whose default sort is DateOfInquiry, so items appear in
                // inquiry-date order.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "DateOfInquiry");

                PagedResult<LeadInquiry.Full> dp = null;
                bool render_none = true;

                // A key that is not a ParameterDictionary, null included, becomes an empty
                // dictionary, so no ID filter is added.
                ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
                if (dict != null && dict.ContainsKey("LeadInquiryID"))
                {
                    object keyval = dict["LeadInquiryID"];
                    if (keyval != null)
                        modifier.AddSearch("LeadInquiryID", keyval.ToString());
                }

                if (render_none) dp = LeadInquiry.App.Search(modifier);

                if (dp == null || dp.TotalRecords == 0)
                {
                    // An empty or missing result still yields one item, "None to display", with a
                    // null value, so the list is never empty.
                    return new List<PickListItem>(new PickListItem[] { new PickListItem("None to display", null) });
                }
                else
                {
                    foreach (LeadInquiry.Full tmp in dp)
                        ret.Add(new PickListItem(Convert.ToString(tmp.DateOfInquiry), Convert.ToString(tmp.LeadInquiryID)));
                }
                return ret;
            }

            public override Type OperatingOnType { get { return typeof(LeadInquiry); } set { } }

            public override Type FinderType
            {
                get
                {
                    return typeof(Views.LeadInquiryView);
                }
            }
        }
    }
}
