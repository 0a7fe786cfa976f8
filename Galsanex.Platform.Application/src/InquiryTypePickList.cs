/*
 * Lists the inquiry types returned by GetUniqueInquiryTypes, each used as both text and value, in
 * the order returned.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class InquiryTypePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();
            foreach (var inquiry_type in Inquiry.App.GetUniqueInquiryTypes())
            {
                list.Add(new PickListItem(inquiry_type, inquiry_type));
            }
            return list;
        }

        /// <summary>
        /// AllowNew permits a value that is not among the returned items to be entered.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.AllowNew = true;
            return config;
        }
    }
}
