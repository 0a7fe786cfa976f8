/*
 * Two system filters each build a deferred query of person IDs for a person filter to match
 * against, and neither runs until the caller enumerates the result. One compares each person's
 * phone number count with a chosen operator. The other checks that the chosen start and end
 * classes have graduation dates, narrows alumni by those dates and by alumnus role type, and then
 * maps the matching alumni to their guardians.
 */
using JalmeVo.Common;
using System;
using System.Data.Linq.SqlClient;
using System.Net.Mail;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, Data.tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, ITitleExpression<tw_Person>
    {
        public partial class SystemFilters
        {
            #region Filters

            /// <summary>
            /// Takes an operator name and a count from the parameters and returns the IDs of people
            /// whose phone number count satisfies the comparison.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Email, Addresses, Phones", DescriptionTemplate = "Phone Number Count")]
            [Parameter("Operator", "String", PickListType = typeof(BasicNumberConditionOperatorPickList), Order = 0)]
            [Parameter("Count", "int", Order = 1)]
            public static IQueryable<Guid> PhoneNumberCount(System.Data.Linq.DataContext Context, ParameterDictionary Parameters)
            {
                var table = Context.GetTable<tw_Person>();
                string pnoperator = Parameters.GetValueOr<string>("Operator", null);
                var pncount = Parameters.GetValueOr<int?>("Count");
                // Both parameters are required, and a missing one throws before any query is
                // built.
                if (!pncount.HasValue) throw new Exception("Phone Number Count filter requires a Count value!");
                if (string.IsNullOrEmpty(pnoperator)) throw new Exception("Phone Number Count filter requires an Operator value!");

                // The count is a correlated subquery over the phone number join rows whose
                // ParentID is the person, so a person with no phone numbers counts as 0 and is
                // still included.
                var modTable = table.Select(x => new
                {
                    PersonID = x.PersonID,
                    Count = (int?)Context.GetTable<tw_PhoneNumberJoin>().Where(aj => aj.ParentID == x.PersonID).Count() ?? 0
                });

                // Only these four operator names add a condition; any other operator leaves the
                // query unfiltered, so every person is returned.
                switch (pnoperator)
                {
                    case "GreaterThan":
                        modTable = modTable.Where(a => a.Count > pncount);
                        break;
                    case "LessThan":
                        modTable = modTable.Where(a => a.Count < pncount);
                        break;
                    case "Equal":
                        modTable = modTable.Where(a => a.Count == pncount);
                        break;
                    case "NotEqual":
                        modTable = modTable.Where(a => a.Count != pncount);
                        break;
                }

                return modTable.Select(x => x.PersonID);
            }

            /// <summary>
            /// Returns the person IDs of guardians of alumni that fall within an optional class
            /// range and an optional role type.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Guardians and Relatives")]
            [Parameter("StartClassOfID", "Guid", PickListType = typeof(ClassOf.ClassOfPickList), Order =0)]
            [Parameter("EndClassOfID", "Guid", PickListType = typeof(ClassOf.ClassOfPickList), Order = 1)]
            [Parameter("ApplicationRoleTypeID", "Guid", PickListType = typeof(AlumnusApplicationRoleTypePicklist), Title = "Type of Alumni", Order =2)]
            public static IQueryable<Guid> GuardiansOfAlumni(System.Data.Linq.DataContext Context, ParameterDictionary Parameters) 
            {
                // An end point whose class has no graduation date throws here, before the range
                // lookup uses the dates.
                Guid? classofidstart = Parameters.GetValueOr<Guid?>("StartClassOfID");
                if (classofidstart != null)
                {
                    var gradyear = ClassOf.App.Get(classofidstart.Value);
                    if(gradyear != null && string.IsNullOrEmpty(gradyear.GraduationDate))
                        throw new Exception($"The Start Class Of {gradyear.Title} does not have a Graduation date so it cannot be used with this filter.");
                }
                Guid? classofidend = Parameters.GetValueOr<Guid?>("EndClassOfID");
                if (classofidend !=null)
                {
                    var gradyear = ClassOf.App.Get(classofidend.Value);
                    if (gradyear != null && string.IsNullOrEmpty(gradyear.GraduationDate))
                        throw new Exception($"The End Class Of {gradyear.Title} does not have a Graduation date so it cannot be used with this filter.");
                }
                Guid? approleid = Parameters.GetValueOr<Guid?>("ApplicationRoleTypeID");
                var table = Context.GetTable<tw_Alumnus>().AsQueryable();
                if(classofidstart.HasValue || classofidend.HasValue)
                {
                    // With only one end point given, the range lookup is called with the other end
                    // null.
                    var classof = ClassOf.App.GetRange(classofidstart, classofidend);
                    // The first dated class in the range gives the lower bound; for example, a
                    // range whose classes graduate in 2018, 2019 and 2020 gives 2018.
                    var startdate = classof.Count > 0 ? classof.Where(x => x.GraduationDate != null).FirstOrDefault().GraduationDate : null;
                    // Reversing the range lets the same FirstOrDefault lookup pick the last dated
                    // class as the upper bound.
                    classof.Reverse();
                    var enddate = classof.Count > 0 ? classof.Where(x => x.GraduationDate != null).FirstOrDefault().GraduationDate : null;
                    // Alumni are matched by the graduation date of any class within the bounds,
                    // not by membership in the list itself.
                    table = table.Where(a => Context.GetTable<tw_ClassOf>().Where(x => x.GraduationDate.CompareTo(startdate) >= 0 && x.GraduationDate.CompareTo(enddate) <= 0).Select(x => x.ClassOfID).Contains(a.ClassOfID.Value));
                }
                if (approleid.HasValue)
                    table = table.Where(a => a.ApplicationRoleTypeID == approleid);
                // Each alumnus is paired with every guardian row whose GuardianOfPersonID is that
                // alumnus, and the guardian's PersonID is returned, so a guardian of several
                // matching alumni appears once per alumnus.
                var personlist = table.Join(Context.GetTable<tw_Guardian>(), a => a.PersonID, g => g.GuardianOfPersonID, (a, g) => g.PersonID); 
                return personlist;
            }

            #endregion Filters

        }
    }
}
