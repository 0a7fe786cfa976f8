/*
 * Lists active course templates, sorted by title, that are not in a given curriculum, or all
 * templates when no curriculum id is found. Each item shows the template title, followed by the
 * teacher title in parentheses when one exists, and stores the template id. When the lookup finds
 * nothing, the list holds a single "None to display" item with a null value instead of being
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CourseTemplatesNotInCurriculaPickList : Galsanex.Common.Admin.Views.PickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();

            var query = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, "Title");
            Galsanex.Common.Lib.PagedResult<Galsanex.Platform.Application.CourseTemplate.Full> data = null;

            // Stays true unless a non-empty curriculum id is read, which switches the lookup from
            // the full search to the not-in-curriculum query.
            var use_all = true;

            var key_params = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (key_params != null)
            {
                if (use_all)
                {
                    var curricula_id = key_params.GetValueOr("CurriculaID", new Guid());

                    if (curricula_id != new Guid())
                    {
                        data = CourseTemplate.App.GetNotInCurricula(curricula_id, query);
                        use_all = false;
                    }
                }
            }

            if (use_all)
                data = CourseTemplate.App.Search(query);

            if (data == null || data.TotalRecords == 0)
            {
                items = new List<PickListItem>
                {
                    new PickListItem("None to display", null)
                };
            }
            else
            {
                // Inactive templates are skipped here, so the list can end up empty even when data
                // has records, and in that case no "None to display" item is added.
                foreach (var x in data.OrderBy(x => x.Title))
                {
                    if (x.Active)
                    {
                        var title = x.Title;

                        if (!string.IsNullOrEmpty(x.TeacherTitle))
                            title += $" ({x.TeacherTitle})";

                        items.Add(new PickListItem(title, x.CourseTemplateID.ToString()));
                    }
                }
            }

            return items;
        }
    }
}
