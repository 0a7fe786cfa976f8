/*
 * Lists every course of one term, sorted by title. Each item shows the course title with its term
 * title in parentheses and stores the course id. A missing term id gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CoursesInTermPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var key_params = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (key_params == null) return null;

            var id = key_params.GetValueOr("TermID", (Guid?)null);

            if (!id.HasValue) return null;

            var courses = Course.App.GetByTermID(id.Value);

            return courses.OrderBy(x => x.Title).Select(x => new PickListItem(string.Format("{0} ({1})", x.Title, x.TermTitle), x.CourseID.ToString())).ToList();
        }
    }
}
