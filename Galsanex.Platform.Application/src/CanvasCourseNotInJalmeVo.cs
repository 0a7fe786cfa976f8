/*
 * Lists the Canvas courses the current client returns for the teacher role that have no
 * integration record yet, so only unlinked courses are offered. Stored values under the CANVAS
 * namespace, the Course model's full type name and key "id" are converted to integers and compared
 * with each Canvas course id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    public class CanvasCourseNotInJalmeVo : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> courses = new List<PickListItem>();
            JalmeVo.Integrations.SDKs.Canvas.Lib.Client client = Canvas.CanvasClient.Current;
            if (client != null)
            {
                IEnumerable<JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course> canvasCourses = client.CoursesManager.GetCourses("teacher");

                List<IntegrationData.Full> canvas_courses_in_jalmevo = IntegrationData.App.GetByNamespaceKey("CANVAS", typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName, "id");
                // The query is lazy, so it runs in the loop below, and the stored ids are
                // projected again for each Canvas course. A stored value that Convert.ToInt32
                // cannot parse throws at that point.
                IEnumerable<JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course> shownCourses = from x in canvasCourses where !canvas_courses_in_jalmevo.Select(y => Convert.ToInt32(y.Value)).Contains(x.Id) select x;
                foreach (JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course course in shownCourses)
                {
                    courses.Add(new PickListItem(course.Name, course.Id.ToString()));
                }

                // The placeholder appears both when Canvas returns nothing and when every course
                // is already linked.
                if (courses.Count == 0) courses.Add(new PickListItem("No Courses Found", null));
            }
            else courses.Add(new PickListItem(Canvas.App.CANVAS_NO_AUTH_MESSAGE, null));
            return courses;
        }
    }
}
