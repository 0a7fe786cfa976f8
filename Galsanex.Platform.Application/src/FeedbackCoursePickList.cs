/*
 * Lists the courses a teacher can receive new feedback for. With a TeacherID in the key, the
 * portal query returns course IDs, applying the key's query modifiers. Each ID is then loaded to
 * show the course title.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class FeedbackCoursePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>();

            Galsanex.Common.Lib.ParameterDictionary param = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            Guid? _teacherID = param.GetValueOr<Guid?>("TeacherID", null);

            Guid? cst = ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.CurrentSuperTerm>.GetValue();

            List<Guid> feedback = new List<Guid>();

            if (_teacherID == null) feedback = null;
            else feedback = FeedbackReceiver.App.NewCourseFeedbackPortalView(_teacherID.Value, param.GetQueryModifiers());

            // A missing TeacherID and an empty or null result both produce the same single
            // placeholder with a null value.
            if (feedback == null || feedback.Count == 0)
            {
                return new List<PickListItem>(){
                    new PickListItem("None to display", null)
                };
            }

            foreach (Guid id in feedback)
            {
                // Each course is fetched separately, and items follow the order of the IDs
                // returned by the query.
                Course course = Course.App.Get(id);

                results.Add(new PickListItem(string.Format("{0}", course.Title), course.CourseID.ToString()));
            }

            return results;
        }
    }
}
