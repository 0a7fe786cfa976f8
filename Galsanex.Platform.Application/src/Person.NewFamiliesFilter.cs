/*
 * Builds a system filter that yields the person IDs of students in new families, optionally with
 * their guardians. An enrollment counts as new when its program is not marked as excluded from new
 * families and the student's latest earlier enrollment is either absent or in an excluded program.
 * Those enrollments are narrowed to an academic year or term, then student IDs, guardian IDs or
 * both are returned as a query.
 */
using System;
using System.Linq;
using System.Web;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Person : Galsanex.Platform.Application.GalsanexPlatformObject<Person, Data.tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, ITitleExpression<tw_Person>
    {
        public partial class SystemFilters
        {
            [SystemFilter(typeof(Person), CategoryTitle = "Misc", AdvancedUIViewName = typeof(Views.PersonSystemFilters), AdvancedUICommand = "NEWFAMILIESASOF")]
            [Parameter("SuperTermID", "Guid", Order = 0, PickListType = typeof(SuperTerm.SuperTermPickList), Title = "Academic Year")]
            [Parameter("TermID", "Guid", Order = 1, PickListType = typeof(Galsanex.Platform.Application.Term.TermPickList), Title = "Term")]
            [Parameter("IncludeStudents", "Boolean", Order = 5, Title = "Include Students", IsRequired = false)]
            [Parameter("IncludeGuardians", "Boolean", Order = 10, Title = "Include Guardians", IsRequired = false)]
            public static IQueryable<Guid> NewFamiliesAsOf(System.Data.Linq.DataContext Context, ParameterDictionary Parameters)
            {
                var supertermid = Parameters.GetValueOr<Guid?>("SuperTermID");
                var termid = Parameters.GetValueOr<Guid?>("TermID");
                var termchoice = Parameters.GetValueOr<string>("TermChoice");
                // Missing include flags default to false, so a filter with neither flag set
                // reaches the final null branch.
                var includestudents = Parameters.GetValueOr<bool>("IncludeStudents", false);
                var includeguardians = Parameters.GetValueOr<bool>("IncludeGuardians", false);

                var TermChoiceResult = TermChoiceWithDatePickList.ValidateWithRequireWithThrow(termchoice, termid, supertermid, null);

                if (TermChoiceResult.WasSuccessful == false)
                {
                    // Only the first reported problem is surfaced, as a plain exception carrying
                    // that problem's message.
                    var x = TermChoiceResult.ExceptionsWarningsAndFatals[0];
                    throw new Exception(x.Message);
                }

                // prev is the same student's other enrollment with the latest term BeginDate
                // before this one's; dates are compared as strings, so this is text order.
                // Example: excluded program then normal program keeps the second enrollment; two
                // normal enrollments keep only the first.
                var query = Context.GetTable<tw_Enrollment>().Select(e => new { e, prev = Context.GetTable<tw_Enrollment>().Where(e2 => e2.tw_Admission.StudentID == e.tw_Admission.StudentID && e2.EnrollmentID != e.EnrollmentID && string.Compare(e2.tw_TermJoinProgram.tw_Term.BeginDate, e.tw_TermJoinProgram.tw_Term.BeginDate) < 0).OrderByDescending(e2 => e2.tw_TermJoinProgram.tw_Term.BeginDate).FirstOrDefault() })
                 .Where(h => (h.e.tw_TermJoinProgram.tw_Program.DontIncludeInNewFamilies == false || h.e.tw_TermJoinProgram.tw_Program.DontIncludeInNewFamilies == null) && (h.prev == null || h.prev.tw_TermJoinProgram.tw_Program.DontIncludeInNewFamilies == true))
                .Select(h => new { TermID = h.e.tw_TermJoinProgram.TermID, SuperTermID = h.e.tw_TermJoinProgram.tw_Term.SuperTermID, PersonID = h.e.tw_Admission.tw_Student.PersonID });

                // A termchoice matching neither string adds no term filter, so enrollments from
                // every term remain.
                if (termchoice == "By Academic Year")
                {
                    query = query.Where(x => x.SuperTermID == supertermid.Value);
                }
                else if (termchoice == "By Term")
                {
                    query = query.Where(x => x.TermID == termid.Value);
                }

                //The guardians of the students found above.
                var dataIn = Context.GetTable<tw_Guardian>();

                // Keeps guardian rows whose GuardianOfPersonID is one of the new-family student
                // IDs; the next line takes the guardians' own PersonIDs.
                var idsIn = dataIn.Where(g => query.Select(x => x.PersonID).Contains(g.GuardianOfPersonID));

                var guardianQuery = idsIn.Select(g => g.PersonID);

                //Students only.
                if (includeguardians == false && includestudents)
                {
                    return query.Select(x => x.PersonID);
                }
                //Guardians only.
                else if (includestudents == false && includeguardians)
                {
                    return guardianQuery;
                }
                //Both
                else if (includeguardians == true && includestudents == true)
                {
                    // Union returns each ID once, so a person who is both a new student and such a
                    // guardian is not repeated.
                    return query.Select(x => x.PersonID).Union(guardianQuery);
                }
                else
                {
                    // Neither include flag is true here, so callers get null rather than an empty
                    // query.
                    return null;
                }
            }
        }
    }
}
