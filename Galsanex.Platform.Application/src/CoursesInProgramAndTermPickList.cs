/*
 * Lists the courses of one term, limited to the programs resolved from a program choice (type,
 * group, or start and end program). Items show "course title : program title", store the course
 * id, and are sorted by title and then by program order. A missing term id gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CoursesInProgramAndTermPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var key_params = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (key_params == null) return null;

            List<Course.Full> courses = null;

            var term_id = key_params.GetValueOr("TermID", (Guid?)null);

            if (!term_id.HasValue) return null;

            var program_type = key_params.GetValueOr<string>("ChooseProgramType", null);
            var program_group_id = key_params.GetValueOr("ProgramGroupID", (Guid?)null);
            var start_program_id = key_params.GetValueOr("StartProgramID", (Guid?)null);
            var end_program_id = key_params.GetValueOr("EndProgramID", (Guid?)null);

            // A start program with no end program is also passed as the single program. When both
            // are set, no single program is passed and only the start and end ids are.
            var single_program_id = start_program_id != null && end_program_id == null ? start_program_id : null;
            var program_for_course_choices = Program.App.GetListOfProgramsManagedForProgramChoice(program_type, single_program_id, program_group_id, start_program_id, end_program_id);

            // A null or empty program list means no program limit, so every course in the term is
            // listed.
            if (program_for_course_choices == null || program_for_course_choices.Count == 0)
            {
                courses = Course.App.GetByTermID(term_id.Value).PagedData;
            }
            else
            {
                courses = Course.App.GetInProgramsAndTerm(program_for_course_choices, term_id.Value);

            }
            
            return courses.OrderBy(x => x.Title).ThenBy(x => x.ProgramOrder).Select(x => new PickListItem(string.Format("{0} : {1}", x.Title, x.ProgramTitle), x.CourseID.ToString())).ToList();
        }
    }
}
