/*
 * Lists every course the current Canvas client returns for the teacher role, labelled by name and
 * valued by the numeric id as a string. It adds a placeholder when nothing comes back, and the
 * not-authenticated item when there is no client.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    public class CanvasCoursesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> courses = new List<PickListItem>();
            JalmeVo.Integrations.SDKs.Canvas.Lib.Client client = Canvas.CanvasClient.Current;
            if (client != null)
            {
                IEnumerable<JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course> canvasCourses = client.CoursesManager.GetCourses("teacher");

                foreach (JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course course in canvasCourses)
                {
                    courses.Add(new PickListItem(course.Name, course.Id.ToString()));
                }

                // The placeholder carries a null value rather than a course id.
                if (courses.Count == 0) courses.Add(new PickListItem("No Courses Found", null));
            }
            else courses.Add(new PickListItem(Canvas.App.CANVAS_NO_AUTH_MESSAGE, null));
            return courses;
        }
    }
}
