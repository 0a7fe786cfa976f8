using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models;
using Galsanex.Common.Lib;
using CanvasEnrollment = JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Enrollment;

namespace Galsanex.Platform.Application
{
    public partial class Canvas
    {
        public partial class App
        {
            /// <summary>
            /// The course roster: one row per student registered in the course, matched by Canvas
            /// user ID against the linked Canvas course's enrollments. A student not enrolled there
            /// gets the "Add to Canvas" action.
            /// </summary>
            public static List<CanvasRosterItem> GetForRoster(Guid CourseID)
            {
                var client = CanvasClient.Current;

                // The linked Canvas course id is stored under the Canvas Course type's full name
                // with key "id", as CreateCourseAndRegisterStudents writes it.
                var course_fully_qualified = typeof(JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course).FullName;
                var stored = IntegrationData.App.GetByParentID(CourseID).Where(x => x.Namespace == course_fully_qualified && x.Key == "id").FirstOrDefault();
                int canvasCourseID = 0;
                if (stored != null) int.TryParse(stored.Value, out canvasCourseID);

                var enrollments = new List<CanvasEnrollment>();
                if (canvasCourseID != 0)
                    enrollments = (client.CoursesManager.GetEnrollment(new EnrollmentRequest { CourseId = canvasCourseID }, 1, 500) ?? Enumerable.Empty<CanvasEnrollment>()).ToList();

                var rows = new List<CanvasRosterItem>();
                foreach (var s in Student.App.GetListByCourseID(CourseID))
                {
                    int canvasUserID;
                    var enrollment = int.TryParse(s.CanvasUserId, out canvasUserID) ? enrollments.FirstOrDefault(e => e.UserId == canvasUserID) : null;
                    var row = new CanvasRosterItem
                    {
                        FirstnameJalmeVo = s.Firstname,
                        LastnameJalmeVo = s.Lastname,
                        NameCanvas = s.NameCanvas,
                        CanvasUserID = s.CanvasUserId,
                        JalmeVoRole = "Student",
                        JalmeVoEmail = s.DefaultEmailAddressTitle,
                        CourseID = CourseID,
                        CanvasCourseID = canvasCourseID,
                        StudentID = s.StudentID,
                        ParentID = s.StudentID,
                        ParentSystemClassID = s.GetSystemClassId(),
                        CanvasEnrollmentType = enrollment == null ? EnrollmentType.StudentEnrollment.ToString() : enrollment.Type.ToString(),
                        CanvasEnrollmentStatus = enrollment == null ? "Not Enrolled" : "Enrolled",
                    };
                    if (enrollment == null)
                    {
                        row.ViewNameForAction = typeof(Views.CanvasCourseView).GetFullName();
                        row.CommandForAction = "AddToCanvas";
                        row.AppButtonTitle = "Add to Canvas";
                    }
                    rows.Add(row);
                }
                return rows;
            }
        }
    }
}
