/*
 * Lists the courses of one term that the lookup ties to the logged-in teacher and that have a
 * gradebook, sorted by title. The teacher comes from inside that lookup, not from the key. A
 * missing term id gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CoursesInTermForLoggedInTeacherHasGradebookPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var key_params = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (key_params == null) return null;

            var term_id = key_params.GetValueOr("TermID", (Guid?)null);

            if (!term_id.HasValue) return null;

            var courses = CourseJoinTeacher.App.GetCoursesForLoggedInTeacherAndTermAndHasGradebook(term_id.Value);

            return courses.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title, x.CourseID.ToString())).ToList();
        }
    }
}
