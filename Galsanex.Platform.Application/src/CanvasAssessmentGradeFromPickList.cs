/*
 * Lists the grading periods of the Canvas course linked to the given CourseID, followed by an
 * "Overall Grade" entry valued "-1". Missing input or a failing Canvas call gives an empty list
 * with no placeholder. A missing client gives the not-authenticated item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class CanvasAssessmentGradeFromPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> toReturn = new List<PickListItem>();

            ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();
            parms = parms ?? new ParameterDictionary();

            Guid? courseID = parms.GetValueOr<Guid?>("CourseID", null);
            // Without a CourseID the list is returned empty, not with a message item.
            if (!courseID.HasValue) return toReturn;


            JalmeVo.Integrations.SDKs.Canvas.Lib.Client client = Canvas.CanvasClient.Current;
            if (client != null)
            {
                // get the integration data
                int canvasID = IntegrationData.App.GetCanvasCourseIDFromCourseID((Guid)courseID);

                List<JalmeVo.Integrations.SDKs.Canvas.Lib.Models.GradingPeriods> periods = null;
                try
                {
                    // The arguments 1 and 10 are passed to the call as they stand. Any exception
                    // from it, such as a permission error, ends with an empty list.
                    periods = client.CoursesManager.GetGradingPeriods(canvasID, 1, 10).GradingPeriods.ToList();
                }
                catch { return toReturn; } // errors if user lacks permission

                foreach (JalmeVo.Integrations.SDKs.Canvas.Lib.Models.GradingPeriods p in periods)
                {
                    toReturn.Add(new PickListItem(p.Title, p.Id.ToString()));
                }

                // This item comes after every period, and its value "-1" sits apart from the
                // numeric period ids.
                toReturn.Add(new PickListItem("Overall Grade", "-1"));


                if (toReturn.Count == 0) toReturn.Add(new PickListItem("No Courses Found", null));
            }
            else toReturn.Add(new PickListItem(Canvas.App.CANVAS_NO_AUTH_MESSAGE, null));
            return toReturn;
        }
    }
}
