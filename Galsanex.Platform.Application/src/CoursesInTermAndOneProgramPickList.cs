/*
 * Lists the courses of one term for a single program, resolved through the same program-choice
 * lookup as the program-and-term list but with the type fixed to "By Program". If the lookup
 * yields no programs, every course of the term is listed instead. A missing term id gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CoursesInTermAndOneProgramPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var key_params = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (key_params == null) return null;

            List<Course.Full> courses = null;

            var term_id = key_params.GetValueOr("TermID", (Guid?)null);

            if (!term_id.HasValue) return null;

            var program_id = key_params.GetValueOr("ProgramID", (Guid?)null);

            var program_for_course_choices = Program.App.GetListOfProgramsManagedForProgramChoice("By Program", program_id, null, null, null);

            if (program_for_course_choices == null || program_for_course_choices.Count == 0)
            {
                courses = Course.App.GetByTermID(term_id.Value).PagedData;
            }
            else
            {
                courses = Course.App.GetInProgramsAndTerm(program_for_course_choices, term_id.Value);
            }

            // Sorting by title and then by program order keeps a course title that appears in
            // several programs grouped together.
            return courses.OrderBy(x => x.Title).ThenBy(x => x.ProgramOrder).Select(x => new PickListItem(string.Format("{0} : {1}", x.Title, x.ProgramTitle), x.CourseID.ToString())).ToList();
        }
    }
}
