/*
 * Builds a LINQ to SQL query that returns the person IDs of guardians whose wards are enrolled in
 * a chosen term or academic year, exposed as a system filter on Person. The chosen year or term
 * gives its term-program rows, which are joined to enrollments, then to admissions, students and
 * guardian records. Optional begin and end dates narrow this to students whose earliest enrollment
 * falls in that range. When NoOtherWardsOutside is set, guardians who also guard students enrolled
 * in other terms are removed. The query is only composed here and runs when the caller enumerates
 * it.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Linq.Dynamic;
using TW = Galsanex.Platform.Application.Data;
using DevExpress.XtraRichEdit;
using Application = Galsanex.Common.Lib.Application;
using DevExpress.XtraRichEdit.API.Native;
using System.Runtime.CompilerServices;
using System.Web;
using System.Data.SqlClient;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, TW.tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, ITitleExpression<tw_Person>
    {
        public partial class SystemFilters
        {
            /// <summary>
            /// The Parameter names are the keys the method reads from Parameters, so renaming one
            /// means renaming both. TermID and the two dates are optional here, but the method
            /// still insists on either a year or a term.
            /// </summary>
            [SystemFilter(typeof(Person),
                          CategoryTitle = "Guardians and Relatives")]
            [global::Galsanex.Common.Lib.Parameter("NoOtherWardsOutside", "Boolean", Order = 0)]
            [global::Galsanex.Common.Lib.Parameter("SuperTermID", "Guid", Order = 1, PickListType = typeof(SuperTerm.SuperTermPickList), Title = "Academic Year")]
            [global::Galsanex.Common.Lib.Parameter("TermID", "Guid", Order = 2, PickListType = typeof(Term.TermPickList), Title = "Term", IsRequired = false)]
            [global::Galsanex.Common.Lib.Parameter("BeginDate", "DateTime", Order = 3, Title = "Begin Date (optional)", IsRequired = false)]
            [global::Galsanex.Common.Lib.Parameter("EndDate", "DateTime", Order = 4, Title = "End Date (optional)", IsRequired = false)]
            public static IQueryable<Guid> GuardiansOfNewStudentsAsOf(System.Data.Linq.DataContext Context, ParameterDictionary Parameters)
            {
                var supertermid = Parameters.GetValueOr<Guid?>("SuperTermID", null);
                var termid = Parameters.GetValueOr<Guid?>("TermID", null);

                // 1 January 1900 stands for "no date", so a date actually entered as that day is
                // treated as absent too.
                DateTime nulldate = new DateTime(1900, 1, 1);
                // The dates become strings because EnrollmentDate is compared with String.Compare
                // below, not as a DateTime.
                var begindate = (Parameters.GetValueOr<DateTime?>("BeginDate", null) ?? nulldate).ToProperString();
                var enddate = (Parameters.GetValueOr<DateTime?>("EndDate", null) ?? nulldate).ToProperString();
                var notherwardsoutside = Parameters.GetValueOr<Boolean>("NoOtherWardsOutside", false);

                string nullstring = nulldate.ToProperString();

                // Without either ID the term query below would match no terms, so the call fails
                // early instead.
                if (!termid.HasValue && !supertermid.HasValue) throw new Exception("an Academic Year or Term is required to use the Guardians of New Student As Of filter.");
                // A term takes precedence. If both IDs are given, clearing the year makes the
                // query below match only that term, not every term of the year.
                if (termid.HasValue) supertermid = null;

                // Term-program rows of the chosen term, or of every term in the chosen year.
                var tjps_of_terms = Context.GetTable<tw_Term>().Where(x => (termid != null && x.TermID == (Guid)termid) || (supertermid != null && x.SuperTermID == (Guid)supertermid))
                                           .Join(Context.GetTable<tw_TermJoinProgram>(), x => x.TermID, x => x.TermID, (t, tjp) => tjp);

                // without both dates every enrollment counts; otherwise only a student's first enrollment inside the date range
                var nws = Context.GetTable<tw_Enrollment>().Where(e => (begindate == nullstring || enddate == nullstring)
                    || (String.Compare(e.EnrollmentDate, begindate) >= 0 && String.Compare(e.EnrollmentDate, enddate) <= 0
                        && Context.GetTable<tw_Admission>().Where(x => x.AdmissionID == e.AdmissionID)
                                  .Join(Context.GetTable<tw_Admission>(), x => x.StudentID, x => x.StudentID, (a1, a2) => a2)
                                  .Join(Context.GetTable<tw_Enrollment>(), x => x.AdmissionID, x => x.AdmissionID, (a2, en1) => en1)
                                  .OrderBy(x => x.EnrollmentDate)
                                  .Select(x => x.EnrollmentID)
                                  .FirstOrDefault() == e.EnrollmentID));

                // Inside a date range, an enrollment is kept only when it has the earliest
                // EnrollmentDate across all admissions of the same student, and both bounds are
                // inclusive. For example, with a range covering this year, a student first
                // enrolled last year drops out even if re-enrolled this year.
                var nws_tjps = tjps_of_terms.Join(nws, tjp => tjp.TermJoinProgramID, e => e.TermJoinProgramID, (tjp, e) => e);
                var adm_of_enrollments = nws_tjps.Join(Context.GetTable<tw_Admission>(), e => e.AdmissionID, x => x.AdmissionID, (en, adm) => adm);

                var st_of_admissions = adm_of_enrollments.Join(Context.GetTable<tw_Student>(), ad => ad.StudentID, x => x.StudentID, (ad, st) => st);
                // Guardian rows link to the student through GuardianOfPersonID. No Distinct is
                // applied, so a guardian with two matching wards, or a ward with two matching
                // enrollments, appears more than once.
                var guardians = st_of_admissions.Join(Context.GetTable<tw_Guardian>(), st => st.PersonID, x => x.GuardianOfPersonID, (st, g) => g).Select(x => x.PersonID);

                // NoOtherWardsOutside defaults to false, which leaves the list as it is.
                if (notherwardsoutside)
                {
                    // This is the complement of the earlier term query: every term except the
                    // chosen one, or every term outside the chosen year. Since only one ID is
                    // still set, just one side of the OR can match.
                    var o_tjps = Context.GetTable<tw_Term>().Where(x => (termid != null && x.TermID != (Guid)termid) || (supertermid != null && x.SuperTermID != (Guid)supertermid))
                                        .Join(Context.GetTable<tw_TermJoinProgram>(), x => x.TermID, x => x.TermID, (t, tjp) => tjp);
                    var o_enr = o_tjps.Join(Context.GetTable<tw_Enrollment>(), x => x.TermJoinProgramID, x => x.TermJoinProgramID, (tjp, en) => en);
                    var o_adm = o_enr.Join(Context.GetTable<tw_Admission>(), x => x.AdmissionID, x => x.AdmissionID, (en, adm) => adm);
                    var o_st = o_adm.Join(Context.GetTable<tw_Student>(), x => x.StudentID, x => x.StudentID, (ad, st) => st)
                                    .Where(st => !st_of_admissions.Select(n => n.StudentID).Contains(st.StudentID));
                    // Any student enrolled in another term counts here, except the new students
                    // themselves.
                    var sh = o_st.Join(Context.GetTable<tw_Guardian>(), x => x.PersonID, x => x.GuardianOfPersonID, (st, g) => g).Select(x => x.PersonID);

                    // Drops a guardian if any other ward has an enrollment
                    // outside the chosen year or term.
                    guardians = guardians.Where(pid => !sh.Contains(pid));
                }

                // The query is returned unexecuted and is translated to SQL when the caller
                // enumerates it.
                return guardians;
            }
        }
    }
}
