/*
 * Finds the person IDs of guardians who have no user row and whose ward is a student enrolled in
 * the chosen academic-year super term, for use as a filter over people. The enrollment set comes
 * from a shared Enrollment helper and is nested into one LINQ to SQL query over guardians, users,
 * admissions and enrollments.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Linq;
    using System.Data;
    using System.Data.Linq;
    using System.Data.Linq.SqlClient;
    using System.Linq.Expressions;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Admin;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Common.Admin.Views;

    public partial class Person : GalsanexPlatformObject<Person, tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, ITitleExpression<tw_Person>
    {

        public partial class SystemFilters
        {

            /// <summary>
            /// The attributes register the filter under its category and declare the two required
            /// parameters that the method reads below.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle="Guardians and Relatives")]
            [Parameter("SuperTermID", "System.Guid", PickListType=typeof(SuperTerm.SuperTermPickList), IsRequired=true)]
            [Parameter("ShowAttrition", "Boolean", IsRequired = true)]
            public static IQueryable<System.Guid> GuardiansNotSignupedYet(DataContext context, ParameterDictionary Parameters)
            {
                Nullable<System.Guid> SuperTermID = Parameters.GetValueOr<System.Guid?>("SuperTermID", null);
                // A missing super term ID stops the filter with an exception instead of matching
                // every year.
                if (SuperTermID == null) throw new Exception("an Academic Year is required!");
                bool showAttrition = Parameters.GetValueOr<bool>("ShowAttrition", false);

                // Yields the enrollment IDs for the super term, with showAttrition passed through
                // to the helper.
                var enrollment_query = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(context, "By Academic Year", null, SuperTermID.Value, null, null, null, null, null, null, true, true, true, true, true, true, true, true, true, showAttrition);
                // A guardian qualifies when no tw_User has its PersonID and its GuardianOfPersonID
                // is the PersonID of a student admitted under one of those enrollments.
                var guardians_query = context.GetTable<tw_Guardian>().
                    Select(g => new { g, user = context.GetTable<tw_User>().Where(u => u.PersonID == g.PersonID).FirstOrDefault() }).
                    Where(x => x.user == null && context.GetTable<tw_Admission>().Join(context.GetTable<tw_Enrollment>(),
                        a => a.AdmissionID,
                        e => e.AdmissionID,
                        (a, e) => new { a, e }).
                        Where(h => enrollment_query.Contains(h.e.EnrollmentID)).
                        Select(h => h.a.tw_Student.PersonID).Contains(x.g.GuardianOfPersonID)).
                        Select(h => h.g.PersonID);
                // Nothing runs here; the query executes when the caller enumerates it.
                return guardians_query;
            }

        }
    }
}
