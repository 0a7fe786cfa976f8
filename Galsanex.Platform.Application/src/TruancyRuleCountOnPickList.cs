/*
 * Offers four count-on choices for truancy rules, each stored as a short code.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class TruancyRuleCountOnPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string Any = "Any";
        /// <summary>
        /// PerSchoolDay stores "SchoolDay" rather than its own name. PerCourse and AnyCourse store
        /// their names, and Any uses "Any" as both label and value.
        /// </summary>
        public const string PerSchoolDay = "SchoolDay";
        public const string PerCourse = "PerCourse";
        public const string AnyCourse = "AnyCourse";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            // The labels are spaced forms such as "Per School Day", while the values keep the
            // compact codes.
            return new List<PickListItem>(){
                new PickListItem(Any, Any),
                new PickListItem("Per School Day", PerSchoolDay),
                new PickListItem("Per Course", PerCourse),
                new PickListItem("Any Course", AnyCourse)
            };
        }

    }
}
