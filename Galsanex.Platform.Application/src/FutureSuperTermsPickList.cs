using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Gets a picklist of the SuperTerms that have not yet ended
    /// </summary>
    public class FutureSuperTermsPickList : PickList
    {
        /// <summary>
        /// Gets a picklist of the SuperTerms that have not yet ended
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            var superterms = SuperTerm.App.Search();
            // EndDate is compared as a string, so ToProperString must give a format that sorts by
            // date. Going back one day keeps a term ending today (UTC).
            var today = DateTime.UtcNow.AddDays(-1).ToProperString();

            // A blank EndDate counts as open-ended and is always kept.
            return superterms.Where(x => (String.IsNullOrEmpty(x.EndDate) || string.Compare(x.EndDate, today) >= 0))
                             .OrderBy(x => x.BeginDate)
                             .Select(x => new PickListItem(x.Title, x.SuperTermID.ToString())).ToList();
        }
        public override bool IsPublic
        {
            get
            {
                return true;
            }
            // Assignments are ignored, so this list is always public.
            set
            {
            }
        }
       
    }
}
