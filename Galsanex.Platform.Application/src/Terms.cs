/*
 * Three term pick lists live here. The first lists terms linked to one program and needs a
 * ProgramID in the key. The other two ignore the key and list what SearchInDateRange returns, one
 * anchored a day after the current UTC time and one at the current UTC time, each labelled by term
 * title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class TermsInProgramPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            var parms = key as ParameterDictionary ?? new ParameterDictionary();
            var programID = parms.GetValueOr( "ProgramID", (Guid?)null );

            // Unlike most pick lists, a missing ProgramID is an error here rather than a null or
            // empty result.
            if (!programID.HasValue) throw new Exception( "A ProgramID is required when using TermsInProgramPickList!" );

            var terms = TermJoinProgram.App.GetByProgramID( programID.Value );
            var items = new List<PickListItem>();

            if (terms != null)
            {
                // The newest term comes first by begin date. The label joins the super term and
                // the term, so super term "Year A" and term "Fall" give "Year A: Fall". A null
                // lookup result leaves the list empty.
                foreach (var t in terms.OrderByDescending( x => x.TermBeginDate ))
                {
                    items.Add( new PickListItem( string.Format( "{0}: {1}", t.SuperTermTitle, t.TermTitle ), t.TermID.ToString() ) );
                }
            }

            return items;
        }
    }
}

namespace Galsanex.Platform.Application
{
    public class FutureTermsPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            System.Collections.Generic.List<PickListItem> items = new System.Collections.Generic.List<PickListItem>();

            // One day after the current UTC time is passed as the single argument. Items keep the
            // order the search returns.
            PagedResult<Term.Full> terms = Term.App.SearchInDateRange(DateTime.UtcNow.AddDays(1));

            foreach (Term.Full t in terms)
            {
                items.Add( new PickListItem( t.Title, t.TermID.ToString() ) );
            }

            return items;
        }
    }
}

namespace Galsanex.Platform.Application
{
    public class PastTermsPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            System.Collections.Generic.List<PickListItem> items = new System.Collections.Generic.List<PickListItem>();

            // Null is passed as the first argument and the current UTC time as the second. Items
            // keep the order the search returns.
            PagedResult<Term.Full> terms = Term.App.SearchInDateRange( null, DateTime.UtcNow );

            foreach (Term.Full t in terms)
            {
                items.Add( new PickListItem( t.Title, t.TermID.ToString() ) );
            }

            return items;
        }
    }
}
