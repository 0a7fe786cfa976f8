/*
 * Shows one student's course occurrences on a calendar. The calendars method reads StudentID,
 * loads that student and then its person record, and returns a single calendar whose ID is the
 * student's Guid text. The items method takes the selected calendar IDs back as Guids and fetches
 * course occurrences for those students within the query window. It then maps each occurrence to
 * an item under its student's calendar. The remaining overrides clear the base toolbar, fix the
 * title and the type list, and return null for the event context menu.
 */
#region using

using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

#endregion

namespace Galsanex.Platform.Application.Views
{
    public class AssignmentCalendar
        : CalendarViewBase
    {
        public override LayoutConfiguration Calendar
        {
            get
            {
                // Takes the base layout and clears only its top toolbar before handing it back.
                var baseClass = base.Calendar;
                baseClass.TopToolbar = null;
                return baseClass;
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration
        {
            get
            {
                return MethodConfiguration
                    .LambdaMethod(p =>
                    {
                        // A missing StudentID, or one that matches no student, falls through to
                        // the null return, so no calendar is listed.
                        var studentID = p.GetValueOr<Guid?>("StudentID");
                        if (studentID != null)
                        {
                            var student = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Student, tw_Student, Student.Full, Guid, Student.App>.Get(studentID.Value);
                            if (student != null)
                            {
                                var person = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, Guid, Person.App>.Get(student.PersonID);
                                return new List<CalendarUI>
                                {
                                    new CalendarUI
                                    {
                                        // The title is the first name and the last name joined by
                                        // a single space.
                                        Title = string.Format("{0} {1}", person.Firstname, person.Lastname),
                                        CalendarID = student.StudentID.ToString(),
                                        Color = "#3D4"
                                    }
                                };
                            }
                        }

                        return null;
                    });
            }
        }

        public override MethodConfiguration ItemsMethodConfiguration
        {
            get
            {
                return MethodConfiguration
                    .LambdaMethod(p =>
                    {
                        var calendars = p.GetValueOr<object[]>("Calendars", default);
                        // With no calendar selected there is nothing to load, so the method
                        // returns null before any query.
                        if (calendars == null || calendars.Length == 0)
                            return null;

                        var studentIDs = new List<Guid>();
                        foreach (var c in calendars)
                        {
                            // Each entry is turned to text and parsed as a Guid. The calendar IDs
                            // issued above are Guid strings, and text that is not a Guid throws
                            // FormatException.
                            studentIDs.Add(new Guid(Convert.ToString(c)));
                        }

                        var qm = p.GetQueryModifiers();
                        // Without bounds from the query modifiers, the window runs from one month
                        // before the local current time to one month after it.
                        var start = (qm.StartDate == null) ? DateTime.Now.AddMonths(-1) : (DateTime)qm.StartDate;
                        var end = (qm.EndDate == null) ? DateTime.Now.AddMonths(1) : (DateTime)qm.EndDate;
                        var occurrences = Course.App.GetForStudents(studentIDs, start, end);
                        var items = new List<CalendarItem>();
                        foreach(var o in occurrences)
                        {
                            // Each item gets a fresh random ID on every call, so item IDs differ
                            // between loads. CalendarID ties the item to its student's calendar.
                            items.Add(new CalendarItem
                            {
                                ID = Guid.NewGuid().ToString(),
                                CalendarID = o.StudentID.Value.ToString(),
                                StartDate = o.BeginDateTime,
                                EndDate = o.EndDateTime,
                                Title = o.Title
                            });
                        }

                        return items;
                    });
            }
        }

        /// <summary>
        /// Builds a new list holding Occurrence and Course on each read.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                var ops = new List<Type>();
                ops.Add(typeof(Occurrence));
                ops.Add(typeof(Course));
                return ops;
            }
        }

        public override string CalendarTitle
        {
            get
            {
                return "Student Calendar";
            }
        }

        public override List<ContextMenuConfiguration> EventContextMenu
        {
            get
            {
                return null;
            }
        }
    }
}
