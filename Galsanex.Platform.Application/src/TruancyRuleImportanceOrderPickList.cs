using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Describes how should the rules gets sorted when there 
    /// are several rules that could trigger on the same date
    /// </summary>
    public class TruancyRuleImportanceOrderPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// The values drop the word "Rules" that the constant names contain, so compare against the
        /// constants, not hand-typed strings.
        /// </summary>
        public const string MoreImportantRulesFirst = "MoreImportantFirst";
        public const string LessImportantRulesFirst = "LessImportantFirst";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            // More important first is listed first, so it is the first option shown.
            return new List<PickListItem>(){
                new PickListItem("More Important Rules First", MoreImportantRulesFirst),
                new PickListItem("Less Important Rules First", LessImportantRulesFirst)
            };
        }

    }
}
