using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Person
    {
        /// <summary>The short form the views call for Person.App.Get.</summary>
        public static Person Get(Guid PersonID) => App.Get(PersonID);

        public partial class SystemFilters
        {
            /// <summary>
            /// The persons of the students Student's Enrollment Query finds (IncludeStudents),
            /// and/or those students' active guardians (IncludeGuardians); with neither, none.
            /// </summary>
            [SystemFilter(typeof(Person), Title = "Enrollment Query", AdvancedUIViewName = typeof(Galsanex.Platform.Application.Views.PersonSystemFilters), AdvancedUICommand = "ENROLLMENTDEEPSEARCH", TitleMethodType = typeof(SystemFilters), TitleMethodName = "EmitAdvancedEnrollmentSearchDescription")]
            public static IQueryable<Guid> EnrollmentDeepSearch(DataContext context, ParameterDictionary Parameters)
            {
                var studentIDs = Student.SystemFilters.EnrollmentDeepSearch(context, Parameters);
                var students = context.GetTable<tw_Student>().Where(s => studentIDs.Contains(s.StudentID)).Select(s => s.PersonID);
                var guardians = context.GetTable<tw_Guardian>().Where(g => g.Active && students.Contains(g.GuardianOfPersonID)).Select(g => g.PersonID);
                bool includeStudents = Parameters.GetValueOr<bool>("IncludeStudents", false);
                bool includeGuardians = Parameters.GetValueOr<bool>("IncludeGuardians", false);
                if (includeStudents && includeGuardians) return students.Union(guardians);
                if (includeStudents) return students;
                if (includeGuardians) return guardians;
                return students.Where(x => false);
            }
        }
    }
}
