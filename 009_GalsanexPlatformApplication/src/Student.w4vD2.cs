using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class Student
    {
        public partial class App
        {
            /// <summary>
            /// Students registered in the course. ShowLeft as in CourseShowLeftPickList: "Show" keeps
            /// everyone, "OnlyLeft" only students who have left, anything else hides them. Each row
            /// opens in the given view.
            /// </summary>
            public static PagedResult<Full> GetListByCourseID(Guid CourseID, QueryModifier modifier = null, string ShowLeft = null, string ViewName = null)
            {
                using (var ctx = NewDataContext)
                {
                    var studentIDs = ctx.tw_Registrations.Where(r => r.CourseID == CourseID).Select(r => r.tw_Enrollment.tw_Admission.StudentID).Distinct().ToList();
                    var left = studentIDs.ToDictionary(id => id, id => IsCurrentlyLeft(id));

                    if (ShowLeft == CourseShowLeftPickList.OnlyLeft) studentIDs = studentIDs.Where(id => left[id] != null).ToList();
                    else if (ShowLeft != CourseShowLeftPickList.ShowLeft) studentIDs = studentIDs.Where(id => left[id] == null).ToList();

                    return search_query(ctx, modifier).Where(s => studentIDs.Contains(s.StudentID)).Apply(ctx, modifier, s =>
                    {
                        s.LeftStatus = left[s.StudentID];
                        s.Left = s.LeftStatus != null;
                        s.ViewName = ViewName;
                        return s;
                    });
                }
            }

            /// <summary>
            /// The course's students for an associate: those who have left are hidden.
            /// </summary>
            public static PagedResult<Full> GetListByCourseIDForAssociate(Guid CourseID, QueryModifier modifier = null)
            {
                return GetListByCourseID(CourseID, modifier, CourseShowLeftPickList.HideAttrition, null);
            }
        }

        public partial class Full
        {
            /// <summary>
            /// The Canvas user a student is being added from (the add-from-Canvas form).
            /// </summary>
            public int? CanvasUserID { get; set; }

            /// <summary>
            /// The term of a course row in the student's course list.
            /// </summary>
            public string TermTitle { get; set; }
        }
    }
}
