/*
 * Builds a Person system filter that yields the PersonIDs of guardians whose student is enrolled
 * in the chosen academic year and whose guardians have no user account. The academic year and
 * attrition flag are read from the parameters, passed to the enrollment logic to get matching
 * enrollment IDs, and then composed into one query over guardians, admissions, enrollments and
 * users.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq.Expressions;


namespace Galsanex.Platform.Application
{
    public partial class Person
        : GalsanexPlatformObject<Person, tw_Person>
        , IEmailable
        , IFilterable
        , IFilterQualifier
        , IInvoiceOwner
        , IParentFinderTitleExpression<tw_Person>
        , ITaskable
        , ITitleExpression<tw_Person>
    {
        #region static system filters

        public partial class SystemFilters
        {
            /// <summary>
            /// These attributes register the method as a filter under its category and declare both
            /// parameters as required, with the academic year picked from super terms.
            /// </summary>
            [SystemFilter(typeof(Person), CategoryTitle = "Guardians and Relatives", Title = "Guardians of Students who have no Parents with User Accounts yet")]
            [Parameter("SuperTermID", "System.Guid", IsRequired = true, Title = "Academic Year", PickListType = typeof(SuperTerm.SuperTermPickList))]
            [Parameter("ShowAttrition", "Boolean", IsRequired = true)]
            public static IQueryable<Guid> GuardiansofStudentsWhoHaveNoParentsWithUserAccountsYet(DataContext context, ParameterDictionary Parameters)
            {
                // get the parameters
                var SuperTermID = Parameters.GetValueOr<Guid?>("SuperTermID");
                // A missing academic year stops the filter before any query is built.
                if (!SuperTermID.HasValue)
                    throw new Exception("an Academic Year is required!");

                // This flag is only forwarded, as the last argument, to the enrollment logic.
                var ShowAttrition = Parameters.GetValueOr<Boolean>("ShowAttrition");

                // get a list of enrollments given the super term with the other parameters provided
                IQueryable<Guid> enrollment_query = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(context, "By Academic Year", null, SuperTermID.Value, null, null, null, null, null, null, true, true, true, true, true, true, true, true, true, ShowAttrition);

                // The guardian table is used twice: once for the outer rows and once to find the
                // other guardians of the same student.
                var guardians = context.GetTable<tw_Guardian>();

                // If any one guardian of a student has a user row, all of that student's guardians
                // drop out. For example, with guardians A and B and a user only for B, neither is
                // returned. There is no Distinct, so a person guarding two matching students
                // appears twice.
                IQueryable<Guid> results =
                    from g in guardians
                    where
                        (from p in
                         (from a in context.GetTable<tw_Admission>()
                          join e in context.GetTable<tw_Enrollment>() on a.AdmissionID equals e.AdmissionID
                          select new { a, e })
                         where enrollment_query.Contains(p.e.EnrollmentID)
                         select p.a.tw_Student.PersonID).Contains(g.GuardianOfPersonID) && // the student has an active admission
                        (from g2 in guardians
                         where g2.GuardianOfPersonID == g.GuardianOfPersonID &&
                             (from u in context.GetTable<tw_User>()
                              where u.PersonID == g2.PersonID
                              select u).Count() > 0
                         select g2).Count() == 0     // no guardian of this student has a user account
                    select g.PersonID;

                // The query is returned unexecuted, so it runs as SQL only when the caller
                // enumerates or composes it.
                return results;
            }
        }

        #endregion
    }
}
