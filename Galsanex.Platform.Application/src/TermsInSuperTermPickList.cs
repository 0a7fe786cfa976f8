/*
 * Lists the terms of the super term named by SuperTermID in the key, in the order GetBySuperTermID
 * returns them, with the title as label and the term ID as value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class TermsInSuperTermPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            var parms = key as ParameterDictionary ?? new ParameterDictionary();
            var superTermID = parms.GetValueOr( "SuperTermID", (Guid?)null );

            // A missing SuperTermID throws instead of returning null or an empty list. A null
            // lookup result still gives an empty list.
            if (!superTermID.HasValue) throw new Exception( "A SuperTermID is required when using TermsInProgramAndSuperTermPickList!" );

            var list = Term.App.GetBySuperTermID( superTermID.Value );
            var items = new List<PickListItem>();

            if (list != null)
            {
                foreach (var item in list)
                {
                    items.Add( new PickListItem( item.Title, item.TermID.ToString() ) );
                }
            }

            return items;
        }
    }
}
