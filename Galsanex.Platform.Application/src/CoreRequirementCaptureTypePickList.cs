/*
 * Supplies the two ways a core requirement is captured, by program or by program group.
 */
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CoreRequirementCaptureTypePickList : PickList
    {
        public const string Program = "Program";
        /// <summary>
        /// The join pick list compares CaptureType with this exact string, space included, to
        /// choose the program group title.
        /// </summary>
        public const string ProgramGroup = "Program Group";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem("By Program",Program),
                new PickListItem("By Program Group",ProgramGroup)
            };
        }
    }
}
