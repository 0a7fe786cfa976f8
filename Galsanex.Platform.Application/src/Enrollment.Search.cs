/*
 * Runs read-only enrollment searches that return paged Full records. Each public method opens its
 * own data context and builds a query from search_query with the caller's modifier. It then
 * narrows that query by term, program or enrollment ID, and calls Apply while the context is still
 * open. GetFull reuses Search with a one-column filter and takes the first row.
 */
using System;
using System.Linq;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Enrollment : GalsanexPlatformObject<Enrollment, Data.tw_Enrollment>, IFilterable, ITitleExpression<Data.tw_Enrollment>
    {
        public partial class App : GalsanexCrudApplicationLogic<Enrollment, Data.tw_Enrollment, Enrollment.Full, Guid, Enrollment.App>
        {
            public static PagedResult<Full> GetByTermAndProgram(Guid TermID, Guid ProgramID, QueryModifier modifier = null)
            {
                using (var ctx = Enrollment.NewDataContext)
                {
                    // This query is never enumerated here; it is composed into the filter below,
                    // so the database evaluates it as a subquery and no IDs are held in memory.
                    var cached = ctx.tw_TermJoinPrograms.Where(t => t.TermID == TermID && t.ProgramID == ProgramID).Select(p => p.TermJoinProgramID);
                    // A term and program pair can match several link rows, and an enrollment is
                    // kept when its TermJoinProgramID equals any of them.
                    var result = App.search_query(ctx, modifier).Where(x => cached.Contains(x.TermJoinProgramID));

                    return result.Apply(ctx, modifier);
                }
            }

            public static PagedResult<Full> GetByTermAndProgramForChangeProgram(Guid TermID, Guid ProgramID, QueryModifier modifier = null)
            {
                using (var ctx = Enrollment.NewDataContext)
                {
                    // The qualifying enrollment IDs come entirely from this call. The flags are
                    // positional, so their order must match the callee's parameters; moving one
                    // changes which enrollments qualify.
                    var enrollments = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, "By Term", TermID, null, null, "By Program", ProgramID, null, null, null, false, false, false, false, false, true, false, false, false, false);

                    var result = App.search_query(ctx, modifier)
                        .Where(e => enrollments.Contains(e.EnrollmentID));

                    return result.Apply(ctx, modifier);
                }
            }

            public static PagedResult<Full> GetByTerm(Guid TermID)
            {
                using (var ctx = Enrollment.NewDataContext)
                {
                    // This method takes no modifier from the caller, so results are always sorted
                    // by SearchName ascending and never paged or filtered by caller input; the
                    // same modifier goes to both search_query and Apply.
                    QueryModifier modifier = QueryModifier.SingleSort("SearchName", Galsanex.Common.Lib.Linq.SortDirection.ASC);
                    // Only the term is matched, so enrollments in every program offered in that
                    // term are returned.
                    var result = App.search_query(ctx, modifier)
                        .Where(x => ctx.tw_TermJoinPrograms
                        .Where(t => t.TermID == TermID)
                            .Select(p => p.TermJoinProgramID).Contains(x.TermJoinProgramID));

                    return result.Apply(ctx, modifier);
                }
            }

            public static Full GetFull(Guid PrimaryKeyID)
            {
                // The filter is on the primary key, so at most one row is expected; the lookup
                // goes through Search and gets the same projection as other results.
                QueryModifier modifier = QueryModifier.SingleColumnFilter("EnrollmentID", PrimaryKeyID);
                PagedResult<Full> pagedResult = Search(modifier);

                // Both null checks and the count check lead to a null return rather than an
                // exception when no enrollment has that ID.
                if (pagedResult != null && pagedResult.PagedData != null)
                {
                    if (pagedResult.PagedData.Count > 0)
                    {
                        return pagedResult.PagedData[0];
                    }
                }

                return null;
            }
            public static PagedResult<Full> Search(QueryModifier modifier = null)
            {
                using (var ctx = Enrollment.NewDataContext)
                {
                    IQueryable<Full> enrollments;

                    enrollments = App.search_query(ctx, modifier);

                    // The inner join drops any enrollment whose TermJoinProgramID has no matching
                    // row in tw_TermJoinPrograms.
                    enrollments = from e in enrollments
                                  join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                                  select new Full(e)
                                  {
                                      // The initializer sets each listed field after the Full(e)
                                      // constructor runs. TermJoinProgramTitle is built from the
                                      // term and program titles joined by one space, so "Term A"
                                      // and "Program B" give "Term A Program B".
                                      EnrollmentID = e.EnrollmentID,
                                      EnrollmentDate = e.EnrollmentDate,
                                      LeadID = e.LeadID,
                                      AdmissionID = e.AdmissionID,
                                      StudentID = e.StudentID,
                                      AdmissionTitle = e.AdmissionTitle,
                                      AttendanceNotes = e.AttendanceNotes,
                                      AdmissionPersonTitle = e.AdmissionPersonTitle,
                                      GeneratedAttendanceNotes = e.GeneratedAttendanceNotes,
                                      AutoRegister = e.AutoRegister,
                                      CreditTypeID = e.CreditTypeID,
                                      CreditTypeTitle = e.CreditTypeTitle,
                                      SchoolDistrictID = e.SchoolDistrictID,
                                      SchoolDistrictTitle = e.SchoolDistrictTitle,
                                      TermJoinProgramID = e.TermJoinProgramID,
                                      TermJoinProgramTitle = e.TermTitle + " " + e.ProgramTitle,
                                      TermTitle = e.TermTitle,
                                      TermID = e.TermID,
                                      ProgramTitle = e.ProgramTitle,
                                      ProgramID = e.ProgramID,
                                      ProgramOrder = e.ProgramOrder,
                                      Created = e.Created,
                                      CreatedBy = e.CreatedBy,
                                      Modified = e.Modified,
                                      ModifiedBy = e.ModifiedBy,
                                      TranscriptNotes = e.TranscriptNotes,
                                      SearchName = e.SearchName
                                  };


                    // The modifier is applied after the projection, so its sorts and filters refer
                    // to Full's property names, such as SearchName and EnrollmentID.
                    return enrollments.Apply(ctx, modifier);
                }
            }
        }
    }
}
