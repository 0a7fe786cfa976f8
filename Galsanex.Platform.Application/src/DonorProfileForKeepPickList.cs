/*
 * Narrows the base donor profile list by dropping the profile named in the DonorProfilePersonID
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class DonorProfileForKeepPickList : DonorProfile.DonorProfilePickList {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> all = base.GetItems(key);

            var p = (key as ParameterDictionary) ?? new ParameterDictionary();
            var supposedToBeRemoved = p.GetValueOr("DonorProfilePersonID", (Guid?)null);
            
            if(supposedToBeRemoved.HasValue)
            {
                // The Guid becomes its default hyphenated string, so base values must use that
                // form to match; without the parameter the list comes back whole.
                var withOut = supposedToBeRemoved.Value.ToString();
                all = all.Where(x => x.Value != withOut).ToList();
            }
           
            return all;
        }

    }
}
