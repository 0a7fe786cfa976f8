/*
 * Serves as the base for pick lists of saved filters. Subclasses supply a system class id, and
 * GetItems returns that class's published, public filters owned by the current user, sorted by
 * title. Each item's label carries the filter's last count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    public abstract class ObjectFilterPickList : PickList
    {
        #region abstracts

        public abstract int SystemClassID { get; }

        #endregion abstracts

        #region PickList Implemenation

        public override List<PickListItem> GetItems(object key)
        {
            var user_id = PermissionHelper.CurrentUserID;
            var list = new List<PickListItem>();

            var filters = Filter.App.GetBySystemClassID(SystemClassID);
            if (filters != null)
            {
                foreach (var filter in filters.Where(x => x.IsPublished && x.IsPublic).OrderBy(x => x.Title))
                {
                    // Filters owned by other users are skipped, and a null current user id skips
                    // every filter, so the list ends up empty.
                    if (user_id == null || filter.UserID != user_id)
                        continue;

                    var text = filter.Title;
                    // With the title Active and a LastCount of 42, the text becomes "Active (42)";
                    // a null count leaves the title alone.
                    if (filter.LastCount != null)
                        text += string.Format(" ({0})", filter.LastCount);

                    // The value is the filter id as a string.
                    list.Add(new PickListItem(text, filter.FilterID.ToString()));
                }
            }

            return list;
        }

        #endregion PickList Implemenation
    }
}
