/*
 * Static query helpers on Course.App that each open a new data context, run one LINQ to SQL query
 * over the course tables, and build the result list before the context is disposed. The calendar
 * query uses the logged-in person's teaching courses for today when no course IDs are given. The
 * other queries filter courses of one term by program membership or by course template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class Course : IFilterable, ITitleAndDescription
    {

		public partial class App
		{
		public static List<Occurrence.Full> GetForAttendanceCalendar(List<Guid> CourseIDs, DateTime StartDate, DateTime EndDate)
		{
            // A null or empty list means "my courses". The method returns null, not an empty list,
            // when nobody is logged in or the person teaches no course today.
            if (CourseIDs == null || CourseIDs.Count == 0)
            {
			Galsanex.Platform.Application.Person person = Person.App.GetLoggedInPerson();
			if (person == null) return null;
			PagedResult<CourseJoinTeacher.Full> teacherCourses = CourseJoinTeacher.App.ForTeacherForToday(person.PersonID);
			if (teacherCourses == null || teacherCourses.Count == 0) return null;
			CourseIDs = teacherCourses.Select(x => x.CourseID).ToList();
            }
			using (var ctx = NewDataContext)
			{
				// Overlap uses strict comparisons, so touching ranges are excluded. For example,
				// an occurrence from 9:00 to 10:00 is left out when StartDate is 10:00.
				var occurrences = (
					from c in ctx.tw_Courses
					join o in ctx.tw_Occurrences on c.CourseID equals o.ParentID
					where CourseIDs.Contains(c.CourseID)
					   && (o.BeginDateTime < EndDate && o.EndDateTime > StartDate)
					select new Occurrence.Full(o)
					{
						Title = c.Title
						, Description = c.Description
						, ParentID = c.CourseID
					});

				// The query is deferred, so it must be materialized here. Enumerating it after the
				// context is disposed would fail.
				return occurrences.ToList();
			}
		}

        public static List<Course> GetInProgramAndTerm(Guid ProgramID, Guid TermID)
        {
            using (var ctx = NewDataContext)
            {
                var courses = (
                    from c in ctx.tw_Courses
                    join pjc in ctx.tw_ProgramJoinCourses on c.CourseID equals pjc.CourseID
                    where pjc.ProgramID == ProgramID
                       && c.TermID == TermID
                    select new Course(c)
                    );

                return courses.ToList();
            }
        }

        public static List<Course.Full> GetInProgramsAndTerm(List<Guid> ProgramIDs, Guid TermID)
        {
            using (var ctx = NewDataContext)
            {
                // For each course, pc is the first matching program by Order among ProgramIDs. A
                // course in several listed programs therefore appears once, titled with its
                // lowest-ordered program. A course in none of them is dropped by the pc != null
                // test.
                var courses = (
                    from c in ctx.tw_Courses
                    let pc = (
                        from pjc in ctx.tw_ProgramJoinCourses.Where(pjc => pjc.CourseID == c.CourseID).Where(pjc => ProgramIDs.Contains(pjc.ProgramID)).OrderBy(pjc => pjc.tw_Program.Order)
                        select pjc).FirstOrDefault()
                    where c.TermID == TermID
                       && pc != null
                    select new Course.Full(c)
                    {
                        Title = c.Title
                        , ProgramTitle = pc.tw_Program.Title
                        , ProgramOrder = pc.tw_Program.Order
                    }
                    );

                return courses.ToList();
            }
        }

        public static List<Course> GetForCourseTemplateAndTerm(List<Guid> CourseTemplateIDs, Guid TermID)
        {
            using (var ctx = NewDataContext)
            {
                var courses = 
                    (from c in ctx.tw_Courses
                     where CourseTemplateIDs.Contains(c.CourseTemplateID.Value)
                        && c.TermID == TermID
                     select new Course(c));

                return courses.ToList();
            }
        }        
		}
    }
}
