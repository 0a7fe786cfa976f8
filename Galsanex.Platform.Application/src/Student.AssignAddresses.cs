/*
 * Finds every student who has no address-join rows and links them to their guardians' default
 * addresses. One query reads each such student's person ID together with the address IDs of every
 * default join owned by a guardian of that student. A loop then creates one new address join per
 * address through AddressJoin.App.Update and adds each validation result to a single collection. A
 * summary of how many students were found, given addresses and left without them is set as that
 * collection's message.
 */
using System;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using System.Linq;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using System.Data.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Student : GalsanexPlatformObject<Student, Galsanex.Platform.Application.Data.tw_Student>,
        IFilterable, ITitleExpression<Galsanex.Platform.Application.Data.tw_Student>
    {
        public partial class App : GalsanexCrudApplicationLogic<Galsanex.Platform.Application.Student,
                                                         Galsanex.Platform.Application.Data.tw_Student,
                                                         Galsanex.Platform.Application.Student.Full, Guid,
                                                         Galsanex.Platform.Application.Student.App>
        {
            /// <summary>
            /// Assigns the default addresses of their guardians to any student that does not
            /// have an address.
            /// </summary>
            public static ValidationResultCollection AssignAddressesForThoseLacking()
            {
                // Both queries are turned into lists inside this using block, so all database
                // reads finish before the context is disposed.
                using (PlatformDataContext ctx = Student.NewDataContext)
                {
                    var people  = ctx.tw_Persons;
                    var students = ctx.tw_Students;

                    // A student qualifies only when no tw_AddressJoins row has the student's
                    // PersonID as ParentID.
                    var studentsWithNoAddress =
                        (
                        from p in people
                        join s in students on p.PersonID equals s.PersonID
                        where (
                                from x in ctx.tw_AddressJoins
                                where x.ParentID == p.PersonID
                                select x
                              ).Count() == 0
                        select new
                        {
                            StudentPersonID = p.PersonID,
                            Addresses =
                                (
                                    from aj in ctx.tw_AddressJoins
                                    where (
                                              from x in ctx.tw_Guardians
                                              where x.GuardianOfPersonID == p.PersonID
                                              select x.PersonID // giving you person ids of guardians of a particular student
                                          ).Contains(aj.ParentID) && aj.Default
                                    select aj.AddressID
                                ).ToList()
                        }
                        ).ToList();


                    // Starts as Success; each Update result is added to it with += in the loop
                    // below.
                    ValidationResultCollection vrc = ValidationResultCollection.Success;


                    int count = studentsWithNoAddress.Count();
                    int assigned = 0;
                    int notAssigned = 0;

                    // With 4 matches the message starts "Found 4 students lacking an address."
                    string message = (count == 0) ? "There are no students in the system lacking an address!" :
                        string.Format("Found {0} students lacking an address.", count);

                    foreach (var therecord in studentsWithNoAddress)
                    {
                        Guid studentPersonID = therecord.StudentPersonID;
                        var addresses = therecord.Addresses;

                        // A new Person supplies the system class ID that is stored as the join's
                        // parent class for the student.
                        int studentClassID = new Person().GetSystemClassId();

                        // A student counts as assigned once any guardian default address exists,
                        // whatever Update returns. Failures appear only in vrc.
                        if (addresses != null && addresses.Count > 0)
                        {
                            assigned++;
                            foreach (Guid addressId in addresses)
                            {
                                // Each guardian address gets its own new join whose parent is the
                                // student.
                                AddressJoin aj = AddressJoin.App.New();

                                aj.AddressID = addressId;
                                aj.ParentID = studentPersonID;
                                aj.ParentSystemClassID = studentClassID;

                                vrc += AddressJoin.App.Update(aj);
                            }
                        }
                        else
                        {
                            notAssigned++;
                        }

                    }

                    // Each student is counted in exactly one branch, so count equals assigned plus
                    // notAssigned. For example, count 5 with assigned 3 gives notAssigned 2 and
                    // the second message.
                    if (count == assigned)
                        message += string.Format("  Added addresses to all {0} of the student(s).", assigned);
                    else
                        message += string.Format("  Added addresses to {0} of the student(s), but unable to add addresses to {1} student(s).  The students may be lacking Guardians or their Guardians may be lacking addresses.",  assigned, notAssigned);

                    // The summary is set last, after every Update result has been added.
                    vrc.Message = message;

                    return vrc;
                }
            }
        }
    }
}
