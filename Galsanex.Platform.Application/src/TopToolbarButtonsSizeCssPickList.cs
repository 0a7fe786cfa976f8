/*
 * Offers top toolbar button sizes, and each item's value is one of the constants below.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class TopToolbarButtonsSizeCssPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string Default = "";
        /// <summary>
        /// Apart from Default, each constant is a CSS class name of the form
        /// tw-top-toolbar-*-buttons. The labels are the constant names, so a stored value can be
        /// matched against these constants.
        /// </summary>
        public const string Medium = "tw-top-toolbar-medium-buttons";
        public const string Big = "tw-top-toolbar-big-buttons";
        public const string Long = "tw-top-toolbar-long-buttons";
        public const string Tall = "tw-top-toolbar-tall-buttons";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            // Items appear as Default, Medium, Big, Long and Tall, with Default first.
            return new List<PickListItem>(){
                new PickListItem("Default", Default),
                new PickListItem("Medium", Medium),
                new PickListItem("Big", Big),
                new PickListItem("Long", Long),
                new PickListItem("Tall", Tall)
            };
        }

    }
}
