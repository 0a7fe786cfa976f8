/*
 * Searches students by their linked person's name, keeping those whose joined persons match one of
 * two related-name pairs or who have no person joins at all. The filtered rows are projected to
 * Person.Full and handed to Apply on the same data context to produce the paged result.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class Student : GalsanexPlatformObject<Student, tw_Student>, IFilterable, ITitleExpression<tw_Student>
    {
        public partial class App : GalsanexCrudApplicationLogic<Student, tw_Student, Full, Guid, App>
        {

            public static PagedResult<Person.Full> FuzzySearch(string Firstname, string Lastname,
                                                        string Related1Firstname, string Related1Lastname,
                                                        string Related2Firstname, string Related2Lastname)
            {
                // The context is disposed when this block ends, so Apply must finish its work with
                // ctx before the method returns.
                using (var ctx = NewDataContext)
                {
                    // Each student is paired with its own person row through PersonID.
                    var query = from s in ctx.tw_Students
                                join p in ctx.tw_Persons on s.PersonID equals p.PersonID
                                select new { s, p };

                    // Because && binds tighter than ||, a join matches on (Related1 first and
                    // last) or (Related2 first and last), and a null in a pair rules that pair
                    // out. With Related1 set to "Ann"/"Lee" and Related2 null, a student joined to
                    // "Ann Leeds" qualifies, one whose joins all fail is excluded, and one with no
                    // joins qualifies anyway.
                    IQueryable<Person.Full> persons = query.Where(r => r.p.Firstname.Contains(Firstname) &&
                                                     r.p.Lastname.Contains(Lastname) &&
                                                     (
                                                     //Here are family members
                                                     (from pj in ctx.tw_PersonJoins join p2 in ctx.tw_Persons on pj.OtherPersonID equals p2.PersonID select new { pj, p2})
                                                         .Where(pj => pj.pj.PersonID == r.p.PersonID && (
                                                              (Related1Firstname != null && pj.p2.Firstname.Contains(Related1Firstname)) &&
                                                            (Related1Lastname != null && pj.p2.Lastname.Contains(Related1Lastname)) ||
                                                            (Related2Firstname != null && pj.p2.Firstname.Contains(Related2Firstname)) &&
                                                            (Related2Lastname != null && pj.p2.Lastname.Contains(Related2Lastname))
                                                        ))
                                                        .Select(pj => pj.p2).Count() > 0 ||
                                                     ctx.tw_PersonJoins.Where(pj2 => pj2.PersonID == r.p.PersonID).Count() == 0)
                                                        ).Select(r => new Person.Full(r.p));
                    // Apply is called with the context and null.
                    return persons.Apply(ctx, null);
                }
            }
        }
    }
}
