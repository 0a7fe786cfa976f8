/*
 * Supplies a fixed pick list of two bank account types. Each item's display text and stored value
 * are the same public constant.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class AchAccountTypesPickList : Galsanex.Common.Admin.Views.PickList
    {
		public const string Checking = "Checking";
		public const string Savings = "Savings";

        /// <summary>
        /// Builds a new list on every call, in the order Checking then Savings.
        /// </summary>
        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
			
			List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>() {
				new Common.Admin.Views.PickListItem(Checking, Checking),
				new Common.Admin.Views.PickListItem(Savings, Savings),
				
			};
			
			return items;
        }
    }
}
