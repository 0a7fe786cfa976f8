/*
 * Lists the core requirement areas of one core requirement join that are not yet joined to a given
 * course or course template. The key is read as a ParameterDictionary. The join id is required,
 * and the result is null without it or when the area lookup has no data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CoreRequirementAreasForCoreRequirementJoinPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var key_params = key as Galsanex.Common.Lib.ParameterDictionary;

            var join_id = key_params?.GetValueOr("CoreRequirementJoinID", (Guid?)null);
            var course_id = key_params?.GetValueOr("CourseID", (Guid?)null);
            var ct_id = key_params?.GetValueOr("CourseTemplateID", (Guid?)null);

            if (join_id == null)
                return null;

            var areas = CoreRequirementArea.App.GetByCoreRequirementJoinID(join_id.Value).PagedData;

            if (areas == null)
                return null;

            // Stays null when the course or template has no existing area joins, and the filter
            // below then keeps every area.
            List<Guid> already_guids = null;

            // The course id takes precedence over the template id: when both are given, only the
            // course's joins decide which areas are left out.
            if (course_id != null)
            {
                var already = course_id == null ? null : CoreRequirementAreaJoinCourse.App.GetByCourseID(course_id.Value).PagedData;
                if (already != null && already.Count > 0)
                    already_guids = already.Select(x => x.CoreRequirementAreaID).Distinct().ToList();
            }
            else if (ct_id != null)
            {
                var already = ct_id == null ? null : CoreRequirementAreaJoinCourseTemplate.App.GetByCourseTemplateID(ct_id.Value).PagedData;
                if (already != null && already.Count > 0)
                    already_guids = already.Select(x => x.CoreRequirementAreaID).Distinct().ToList();
            }

            return areas.Where(x => already_guids == null || !already_guids.Contains(x.CoreRequirementAreaID)).Select(x => new PickListItem(x.Title, x.CoreRequirementAreaID.ToString())).ToList();
        }
    }
}
