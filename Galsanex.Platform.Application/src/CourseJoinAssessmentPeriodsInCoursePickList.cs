/*
 * Lists the assessment periods joined to one course, sorted by due date. Each is labelled by
 * period type title with the short due date in parentheses, and valued by the join record's ID
 * rather than the assessment period ID.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public class CourseJoinAssessmentPeriodsInCoursePickList : PickList
    {
        public override List<PickListItem> GetItems(dynamic key)
        {
            ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();

            if (dict != null)
            {

                Guid? courseid = dict.GetValueOr<Guid?>("CourseID", null);

                if (courseid != null)
                {

                    var cjaps = CourseJoinAssessmentPeriod.App.GetByCourseID(courseid ?? Guid.Empty);


                    return cjaps.OrderBy(x=>x.AssessmentPeriodDue).Select(x => new PickListItem($"{x.AssessmentPeriodTypeTitle} ({x.AssessmentPeriodDue:d})", x.CourseJoinAssessmentPeriodID.ToString())).ToList();
                }
            }
            // Null is returned when CourseID is missing, including when the key is not a
            // ParameterDictionary.
            return null;
        }
    }
}
