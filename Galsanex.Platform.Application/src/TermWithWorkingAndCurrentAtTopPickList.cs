/*
 * Lists every term, newest first by BeginDate, and places the working term and the current term at
 * the top under labelled prefixes. Both top entries are found by scanning the same search result,
 * so a term missing from that result gets no top entry. OperatingOnType pins this list to Term.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public class TermWithWorkingAndCurrentAtTopPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();
            var qm = new QueryModifier();
            // A descending BeginDate sort puts the newest term first in the main list.
            var sort = new SortBy { PropertyName = "BeginDate", Direction = SortDirection.Descending };

            qm.Sorts = new List<SortBy> { sort };

            var workingTermID = WorkingTerm.GetValue();
            var currentTermID = CurrentTerm.GetOtherOrValue();

            var temp = Term.App.Search( qm );

            // If the search returns nothing, the list is empty, not null.
            if (temp != null && temp.PagedData != null)
            {
                // Each prefixed entry is added at most once because of the break. If the working
                // term and the current term are the same, that term appears twice at the top and
                // again in the main list, so item values are not unique.
                if (workingTermID.HasValue)
                {
                    foreach (var t in temp.PagedData)
                    {
                        if (t.TermID == workingTermID.Value)
                        {
                            items.Add( new PickListItem( "Working Term: " + Term.TermPickList.BuildTitle( t ), t.TermID.ToString() ) );
                            break;
                        }
                    }
                }

                if (currentTermID.HasValue)
                {
                    foreach (var t in temp.PagedData)
                    {
                        if (t.TermID == currentTermID.Value)
                        {
                            items.Add( new PickListItem( "Current Term: " + Term.TermPickList.BuildTitle( t ), t.TermID.ToString() ) );
                            break;
                        }
                    }
                }

                // The full list follows and includes the terms already shown at the top.
                foreach (var t in temp.PagedData)
                {
                    items.Add( new PickListItem( Term.TermPickList.BuildTitle( t ), t.TermID.ToString() ) );
                }
            }

            return items;
        }

        /// <summary>
        /// The getter is fixed to Term and the setter discards any value.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof( Term );
            }
            set
            {
            }
        }
    }
}
