/*
 * Builds a calendar view for one student. Reads the student named by the StudentID parameter and
 * shows it as a single calendar titled with the person's first and last name. The calendar's items
 * combine that student's courses with gradebook entries that have due dates, all within the
 * requested date range. The calendar list and the item query are linked by the student ID:
 * CalendarID is the StudentID text, and the item query parses the selected calendar IDs back into
 * Guids to look up courses and the student's person.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using static Galsanex.Common.Admin.Views.MethodConfiguration;
using Parameters = Galsanex.Common.Lib.ParameterDictionary;


using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class StudentCalendar : CalendarViewBase
    {
        public override LayoutConfiguration Calendar
        {
            get
            {
                // Starts from the base layout and clears TopToolbar, so this view shows no top
                // toolbar.
                var l = base.Calendar;
                l.TopToolbar = null;
                return l;
            }
        }

        public override MethodConfiguration CalendarsMethodConfiguration => LambdaMethod(p =>
        {
            // Without a StudentID parameter, or when no student matches it, the lambda returns
            // null instead of a list.
            var studentIDNullable = p.GetValueOr<Guid?>("StudentID");
            if (studentIDNullable.HasValue)
            {
                var student = Galsanex.Platform.Application.Student.App.Get(studentIDNullable.Value);
                if (student != null)
                {
                    var person = Person.App.Get(student.PersonID);
                    return new List<CalendarUI> { new CalendarUI
                    {
                        Title = $"{person.Firstname} {person.Lastname}",
                        CalendarID = student.StudentID.ToString(),
                        Color = "#3D4"
                    }};
                }
            }
            // if not found or student ID not specified, return null
            return null;
        });

        public override MethodConfiguration ItemsMethodConfiguration=> LambdaMethod(p =>
        {
            // Each selected calendar ID is the StudentID text produced by
            // CalendarsMethodConfiguration; with none selected, the lambda returns null.
            var calendars = p.GetValueOr<object[]>("Calendars");
            if (calendars == null || calendars.Length == 0)
                return null;

            var calendarIds = new List<Guid>();
            foreach (var cal in calendars)
                calendarIds.Add(new Guid(Convert.ToString(cal)));

            var qm = p.GetQueryModifiers();
            // When the query gives no range, the window runs from one month before now to one
            // month after.
            var startDate = qm.StartDate ?? DateTime.Now.AddMonths(-1);   //I am being paranoid with always specifying query dates.
            var endDate = qm.EndDate ?? DateTime.Now.AddMonths(1);

            var courses = Course.App.GetForStudents(calendarIds, startDate, endDate);
            var calendarItems = new List<CalendarItem>();
            foreach(var c in courses)
                calendarItems.Add(new CalendarItem { ID = Guid.NewGuid().ToString(), CalendarID = c.StudentID.Value.ToString(), StartDate = c.BeginDateTime, EndDate = c.EndDateTime, Title = c.Title });

            var personIds = new List<Guid>();
            // Maps each person back to the student calendar that asked for them. If two selected
            // students share a person, the later one overwrites the entry, and that person's due
            // dates go only to that calendar.
            var calendarByPerson = new Dictionary<Guid, string>();
            foreach (var id in calendarIds)
            {
                var student = Galsanex.Platform.Application.Student.App.Get(id);
                if (student != null)
                {
                    personIds.Add(student.PersonID);
                    calendarByPerson[student.PersonID] = student.StudentID.ToString();
                }
            }

            var entries = GradebookEntry.App.GetForPersons(personIds, startDate, endDate);
            foreach(var e in entries)
                if (e.DueDate != null)
                    calendarItems.Add(new CalendarItem { ID = Guid.NewGuid().ToString(), CalendarID = calendarByPerson[e.PersonID.Value], StartDate = e.DueDate.Value, EndDate = e.DueDate.Value, Title = e.Title });

            return calendarItems;
        });

        public override List<Type> OperatingOnTypes
        {
            get
            {
                var l = new List<Type>();
                l.Add(typeof(Occurrence));
                l.Add(typeof(Course));
                return l;
            }
        }

        public override string CalendarTitle => "Student Calendar";

        public override List<ContextMenuConfiguration> EventContextMenu => null;
    }
}
