/*
 * Offers the signature methods a form may accept (electronic, offline or either), each shown and
 * stored as the same public constant, so stored settings can be compared against eSignature,
 * Offline and Any.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormsSignaturesAllowedPickList : Galsanex.Common.Admin.Views.PickList
    {
		public const string eSignature = "eSignature";
		public const string Offline = "Offline";
		public const string Any = "Any";

        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
			
			return new List<Common.Admin.Views.PickListItem> ( ) {
				new Common.Admin.Views.PickListItem(eSignature, eSignature),
				new Common.Admin.Views.PickListItem(Offline, Offline),
				new Common.Admin.Views.PickListItem(Any, Any),
			} ;
        }
    }
}
