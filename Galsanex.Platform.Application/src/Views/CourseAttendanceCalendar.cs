/*
 * Course attendance calendar. Its calendars are either the one course named by a CourseID
 * parameter or, without one, the courses the logged-in teacher has today. Each calendar ID is the
 * course ID as a string. The items method turns the selected calendar IDs back into GUIDs and
 * loads occurrences for them within a date window. Each occurrence becomes an item that opens
 * AttendanceView for that occurrence in an 800 by 600 dialog.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Views;
using System.Linq;
using Galsanex.Common.Lib.Charts;

namespace Galsanex.Platform.Application.Views
{
    public class CourseAttendanceCalendar : CalendarViewBase
    {   
        /// <summary>
        /// The base getter builds a new form on every read, so removing the top toolbar here
        /// changes only this copy.
        /// </summary>
        public override LayoutConfiguration Calendar
        {
            get
            {
                LayoutConfiguration calendar = base.Calendar;

                calendar.TopToolbar = null;

                return calendar;
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                // The lambda returns null, meaning no calendars, when CourseID names no course,
                // when nobody is logged in, or when the teacher has no courses today.
                return MethodConfiguration.LambdaMethod((p) => {

                    Guid? courseId = p.GetValueOr<Guid?>("CourseID", null);

                    if (courseId != null)
                    {
                        Course c = Course.App.Get(courseId.Value);

                        if (c != null)
                        {
                            return new List<CalendarUI> {
                            new CalendarUI {
                                Title = c.Title,
                                CalendarID = c.CourseID.ToString(),
                                Color = "#3D4"
                            }
                        };
                        }
                    }
                    else
                    {
                        Person person = Person.App.GetLoggedInPerson();
                        if (person == null) return null;

                        PagedResult<CourseJoinTeacher.Full> courses = CourseJoinTeacher.App.ForTeacherForToday(person.PersonID);

                        if (courses == null || courses.Count == 0) return null;

                        // Seeded from the current millisecond (0 to 999), so colours change
                        // between loads and a course keeps no fixed colour; two loads in the same
                        // millisecond get the same colours.
                        Random randy = new Random(DateTime.Now.Millisecond);

                        // Courses are ordered by title first, so colours are taken from the one
                        // generator in title order.
                        return courses.OrderBy(x => x.CourseTitle).Select(x => new CalendarUI {
                            Title = x.CourseTitle,
                            CalendarID = x.CourseID.ToString(),
                            Color = ChartColors.GenerateRandomRGBColor(randy)
                        }).ToList();
                    }

                    return null;
                });
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod((p) =>
                {
                    // The Calendars parameter carries the selected calendar IDs; each is turned
                    // into a string and parsed as a GUID, and a value that is not a GUID makes the
                    // Guid constructor throw. A missing or empty array leaves courseIds empty, and
                    // it is still passed on.
                    object[] methodArgs = p.GetValueOr<object[]>("Calendars", null);
                    List<Guid> courseIds = new List<Guid>();

                    if (methodArgs != null && methodArgs.Length > 0)
                    {
                        foreach (object arg in methodArgs)
                        {
                            courseIds.Add(new Guid(Convert.ToString(arg)));
                        }
                    }

                    QueryModifier qm = p.GetQueryModifiers();
                    // Without dates from the query modifiers, the window runs from one month
                    // before now to one month after, so about two months of occurrences.
                    DateTime beginDate = qm.StartDate ?? DateTime.Now.AddMonths(-1);
                    DateTime endDate = qm.EndDate ?? DateTime.Now.AddMonths(1);

                    // Sent together with each OccurrenceID so the attendance view receives its
                    // parent both by ID and by system class.
                    int systemClassId = new Occurrence().GetSystemClassId();

                    // list of occurrences
                    List<Occurrence.Full> occurrences = Course.App.GetForAttendanceCalendar(courseIds, beginDate, endDate);

                    if (occurrences == null) return null;

                    #region Return list of CalendarItems

                    List<CalendarItem> calendarItems = new List<CalendarItem>();

                    foreach (Occurrence.Full o in occurrences)
                    {
                        // The item ID is a new GUID on every load, so it cannot identify an
                        // occurrence across loads. CalendarID uses the occurrence's ParentID
                        // string, which places the item in the calendar whose ID is the same
                        // string.
                        calendarItems.Add(new CalendarItem
                        {
                            ID = Guid.NewGuid().ToString(),
                            CalendarID = o.ParentID.ToString(),
                            StartDate = o.BeginDateTime,
                            EndDate = o.EndDateTime,
                            Title = o.Title,
                            ViewName = typeof(AttendanceView),
                            StateCommand = "FORPARENTLIST",
                            Parameters = new ParameterDictionary().AddTo("ParentID", o.OccurrenceID).AddTo("ParentSystemClassID", systemClassId),
                            Launch = new LaunchConfiguration()
                            {
                                Type = LaunchType.Dialog,
                                Size = SizeConfiguration.Box(800, 600)
                            }
                        });
                    }

                    return calendarItems;

                    #endregion

                });
            }
        }

        public override List<Type> OperatingOnTypes
        {
            get
            {
                List<Type> types = new List<Type>();

                types.Add(typeof(Occurrence));

                types.Add(typeof(Course));

                return types;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Attendance Calendar";
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                // No context menu is offered on attendance items.
                return null;
            }
        }
    }
}   
