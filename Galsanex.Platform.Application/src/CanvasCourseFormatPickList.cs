/*
 * Supplies a fixed three-item list of course formats: On Campus, Online and Blended. Each is
 * stored as its lowercase constant, so other code can match a saved value against ON_CAMPUS,
 * ONLINE or BLENDED.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CanvasCourseFormatPickList : PickList
    {
        public const string ON_CAMPUS = "on_campus";
        public const string ONLINE = "online";
        public const string BLENDED = "blended";

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> toReturn = new List<PickListItem>();

            toReturn.Add(new PickListItem("On Campus", ON_CAMPUS));
            toReturn.Add(new PickListItem("Online", ONLINE));
            toReturn.Add(new PickListItem("Blended", BLENDED));

            return toReturn;
        }
    }
}
