/*
 * Offers the assessment periods of a course that do not yet have a feedback receiver, so a new
 * receiver can be created for one of them. Periods are matched to receivers by AssessmentPeriodID,
 * sorted by due date and labelled with the period type title and due date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class FeedbackAssessmentPeriodsForNewReceiver : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            Galsanex.Common.Lib.ParameterDictionary param = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (param == null) return null;

            Guid? course_id = param.GetValueOr<Guid?>("CourseID", null);

            // Without a CourseID the result is null, not the placeholder below.
            if (course_id == null) return null;

            List<CourseJoinAssessmentPeriod.Full> periods =  CourseJoinAssessmentPeriod.App.GetByCourseID(course_id.Value).ToList();
            List<FeedbackReceiver.Full> receivers = FeedbackReceiver.App.GetByCourseID(course_id.Value).ToList();

            // Each period is checked against every receiver. The label date uses the short date
            // pattern of the current culture, and the value is the AssessmentPeriodID.
            List<PickListItem> items = periods
                .Where(a => !receivers.Any(b => a.AssessmentPeriodID == b.AssessmentPeriodID))
                .OrderBy(x => x.AssessmentPeriodDue)
                .Select(x => new PickListItem(String.Format("{0} ({1:d})", x.AssessmentPeriodTypeTitle, x.AssessmentPeriodDue), x.AssessmentPeriodID.ToString()))
                .ToList();

            if (items.Count > 0) return items;

            List<PickListItem> results = new List<PickListItem>();

            // When every period already has a receiver, or the course has no periods, a single
            // placeholder with a null value is returned.
            results.Add(new PickListItem("No Available Assessment Periods", null));

            return results;
        }
    }
}
