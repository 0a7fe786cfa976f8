/*
 * Defines a three-option pick list that filters which students a course view shows by attrition
 * status, with each stored value exposed as a public constant.
 */
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CourseShowLeftPickList : PickList
    {
        public const string HideAttrition = "HideAttrition";
        /// <summary>
        /// The stored value is "Show" and not the constant's name, so code should compare against
        /// ShowLeft rather than a literal.
        /// </summary>
        public const string ShowLeft = "Show";
        public const string OnlyLeft = "OnlyLeft";

        #region IPickList Members

        /// <summary>
        /// The key is ignored, and every call returns the same three options.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            // DatabasePicklistAccess.GetDefault(Type) takes the first item, so HideAttrition must
            // stay first to remain the default.
            return new List<PickListItem>
            {
                new PickListItem("(Default) Hide Attrition Students",HideAttrition),
                new PickListItem("Show All Students",ShowLeft),
                new PickListItem("Hide Active Students",OnlyLeft),
            };
        }

        #endregion
    }
}
