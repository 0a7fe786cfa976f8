/*
 * Offers the two request states Open and Closed, each shown and stored as the same public
 * constant, so stored values can be matched against OPEN and CLOSED.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormRequestStatePickList : Galsanex.Common.Admin.Views.PickList
    {
		public const string OPEN = "Open";
		public const string CLOSED = "Closed";


        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
			
			return new List<Common.Admin.Views.PickListItem> ( ) {
				new Common.Admin.Views.PickListItem(OPEN, OPEN),
				new Common.Admin.Views.PickListItem(CLOSED, CLOSED),
				
			} ;
        }
    }
}
