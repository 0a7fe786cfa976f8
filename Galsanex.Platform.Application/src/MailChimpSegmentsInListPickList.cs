/*
 * Lists the segments of one MailChimp list, chosen by the ListId parameter, sorted by segment
 * name, with each static segment id as the value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.MailChimp.Lib;
using MailChimp.Lists;

namespace Galsanex.Platform.Application
{
    public class MailChimpSegmentsInListPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var parameters = key as ParameterDictionary ?? new ParameterDictionary();

            var list_id = parameters.GetValueOr<string>("ListId", null);

            // A missing or empty ListId returns null rather than an empty list, so callers must
            // handle both results.
            if (string.IsNullOrEmpty(list_id)) return null;

            var list = new List<PickListItem>();
            var segments = ListManagement.GetSegmentsForList(list_id);
            if (segments != null)
            {
                foreach (var segment in segments.OrderBy(x => x.SegmentName))
                {
                    // The id is converted to a string because item values are strings.
                    list.Add(new PickListItem(segment.SegmentName, segment.StaticSegmentId.ToString()));
                }
            }
            return list;
        }
    }
}
