/*
 * Builds a system filter on Person that yields the IDs of people linked to one tag through
 * tw_TagJoin rows. The method reads the TagID and IncludeInactive parameters described by the
 * attributes and returns a deferred query, or null when no tag is given.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
    public partial class Person : GalsanexPlatformObject<Person,tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, ITitleExpression<tw_Person> {
        public partial class SystemFilters {
            [Galsanex.Common.Lib.SystemFilter(typeof(Person), CategoryTitle = "Misc", TitleMethodType = typeof(App), TitleMethodName = "SetTaggedTitle", DescriptionTemplate = "Tagged With {TagID}")]
            [Galsanex.Common.Lib.Parameter("TagID", "Guid", Order = 0, PickListType = typeof(Tag.TagPickList))]
            [Galsanex.Common.Lib.Parameter("IncludeInactive", "Boolean", Order = 1, IsRequired = false)]
            public static IQueryable<Guid> TaggedWith(System.Data.Linq.DataContext Context, ParameterDictionary Parameters) {
                var dc = Context;
                Guid? TagID = Parameters.GetValueOr<Guid?>("TagID", null);
                // Defaults to false, so only join rows marked Active count unless the caller asks
                // otherwise.
                var IncludeInactive = Parameters.GetValueOr<bool>("IncludeInactive", false);
                // Without a tag there is nothing to match, so null is returned instead of a query.
                if (TagID != null) {
                    if (IncludeInactive) {
                        // The join keeps only rows whose ParentID matches a person; with no
                        // Distinct, a person tagged by two rows appears twice.
                        return dc.GetTable<tw_TagJoin>().Join(dc.GetTable<tw_Person>(), tagjoin => tagjoin.ParentID, p => p.PersonID, (tagjoin, p) => new { tagjoin, p }).Where(h => h.tagjoin.TagID == (Guid)TagID).Select(h => h.tagjoin.ParentID);
                    } else {
                        return dc.GetTable<tw_TagJoin>().Join(dc.GetTable<tw_Person>(), tagjoin => tagjoin.ParentID, p => p.PersonID, (tagjoin, p) => new { tagjoin, p }).Where(h => (h.tagjoin.TagID == (Guid)TagID && h.tagjoin.Active)).Select(h => h.tagjoin.ParentID);
                    }
                } else return null;
            }
        }
    }
}
