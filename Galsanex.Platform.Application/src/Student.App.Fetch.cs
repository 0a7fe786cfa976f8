/*
 * Looks up students by partial first and last name, joining each student row to its person row for
 * the names and handing the query to Apply with the open data context to build a paged result of
 * Full records.
 */
using System;
using System.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public partial class Student
    {
        public partial class App: GalsanexCrudApplicationLogic<Student, tw_Student, Full, Guid, App>
        {
            public static PagedResult<Full> FindByFirstnameAndLastname(string Firstname, string Lastname)
            {
                // Apply has to run the query here, because the context is disposed when this block
                // ends.
                using (var dc = NewDataContext)
                {
                    // The inner join drops students with no matching person. Both names must
                    // contain their search text as a substring.
                    var query = from s in dc.tw_Students
                                join p in dc.tw_Persons on s.PersonID equals p.PersonID
                                where p.Firstname.Contains(Firstname) && p.Lastname.Contains(Lastname)
                                select new Full(s) { Firstname = p.Firstname, Lastname = p.Lastname };

                    return query.Apply(dc, null);
                }
            }
        }
    }
}
