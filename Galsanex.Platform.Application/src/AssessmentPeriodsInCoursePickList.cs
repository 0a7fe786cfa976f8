/*
 * Lists the assessment periods linked to one course, sorted by due date. The course comes from a
 * ParameterDictionary key that carries a CourseID.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class AssessmentPeriodsInCoursePickList : Galsanex.Common.Admin.Views.PickList
    {

        public override List<PickListItem> GetItems(object key)
        {

            var p = key as ParameterDictionary ?? new ParameterDictionary();

            if (p == null)
                return null;

            // A key that is not a ParameterDictionary becomes an empty dictionary. Without a
            // CourseID entry the method returns null, not an empty list.
            var CourseID = p.GetValueOr<Guid?>("CourseID", null);

            if (CourseID == null)
                return null;

            var coursesPeriods = CourseJoinAssessmentPeriod.App.GetByCourseID(CourseID.Value);

            // Each label is the period type title followed by the due date in short-date form in
            // parentheses, and the value is the assessment period ID.
            return coursesPeriods.OrderBy(x => x.AssessmentPeriodDue).Select(x => new PickListItem(string.Format("{0} ({1:d})", x.AssessmentPeriodTypeTitle, x.AssessmentPeriodDue), x.AssessmentPeriodID.ToString())).ToList();

        }
    }
}
