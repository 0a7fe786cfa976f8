/*
 * Builds the combined attendance view for the CRUD application layer. It provides a composite
 * query that pairs filtered attendance searches by AttendanceID, a lookup by attendance and parent
 * key, and factories that build a composite from a standalone record and a parent-bound record
 * sharing one key. It also provides a transactional update that saves both halves. Get relies on
 * search_query_composite for its rows, the From overload builds on the plain factory, and
 * UpdateComposite saves the standalone half first so that a similar-record match can redirect the
 * second half.
 */
using System;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    public partial class Attendance
    {
        public partial class App : GalsanexCrudApplicationLogic<Attendance, tw_Attendance, Full, Guid, App>
        {
            #region IQueryable Composite
            /// <summary>
            /// Both sides come from search_query with the same modifier, so each row joins to its
            /// own match by AttendanceID. Every field of the result is copied from the left side
            /// only.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
            {
                IQueryable<Full> query = search_query(ctx, modifier);
                IQueryable<Full> query1 = search_query(ctx, modifier);

                IQueryable<Composite> result =
                    query
                        .Join(query1,
                            obj => obj.AttendanceID,
                            t => t.AttendanceID,
                           (obj, t) => new Composite
                           {
                               AttendanceID = obj.AttendanceID,
                               ParentID = obj.ParentID,
                               ParentSystemClassID = obj.ParentSystemClassID,
                               AttendeeID = obj.AttendeeID,
                               AttendeeParentSystemClassID = obj.AttendeeParentSystemClassID,
                               AttendedOn = obj.AttendedOn,
                               ArrivalStatusID = obj.ArrivalStatusID,
                               ArrivalTime = obj.ArrivalTime,
                               DepartureStatusID = obj.DepartureStatusID,
                               DepartureTime = obj.DepartureTime,
                               RSVPID = obj.RSVPID,
                               Optional = obj.Optional,
                               Note = obj.Note,
                               Created = obj.Created,
                               CreatedBy = obj.CreatedBy,
                               Modified = obj.Modified,
                               ModifiedBy = obj.ModifiedBy,
                               ArrivalStatusTitle = obj.ArrivalStatusTitle,
                               DepartureStatusTitle = obj.DepartureStatusTitle,
                               ParentSystemClassTitle = obj.ParentSystemClassTitle,
                               AttendeeParentSystemClassTitle = obj.AttendeeParentSystemClassTitle,
                               ParentTitle = obj.ParentTitle 
                           });

                return result;
            }
            #endregion

            public static Composite Get(Guid AttendanceID, Guid ParentID)
            {
                QueryModifier modifier = new QueryModifier();
                // Both filters compare Guid values passed as strings, and a row must match both.
                // An attendance stored under a different parent therefore yields null.
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("AttendanceID", "System.Guid", AttendanceID.ToString()));
                using (var ctx = NewDataContext)
                {
                    var result = search_query_composite(ctx, modifier).Select(s => s);
                    // The query runs inside the using block, so it executes before the context is
                    // disposed. FirstOrDefault returns null when no row passes the filters.
                    return result.Apply(ctx, modifier).FirstOrDefault();
                }
            }

            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                var simple = New();

                var dependent = New(ParentID, ParentSystemClassID);
                // The parent-bound record takes the standalone record's key so that both halves of
                // the composite describe the same attendance.
                dependent.AttendanceID = simple.AttendanceID;

                var result = new Composite(simple, dependent);

                return result;
            }
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var bundle = NewComposite(ParentID, ParentSystemClassID);

                // When Attendance carries an expands trait, the From text is expanded into a
                // dictionary of values that is applied onto the new composite. Without the trait,
                // the plain composite is returned unchanged.
                var from = TraitAttribute.CreateOn<ExpandsTrait, Attendance>(bundle.Target);
                if (from != null)
                    bundle.ApplyDictionary(from.Expand(From));

                return bundle;
            }

            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                // Nothing is committed unless scope.Complete runs. A validation failure or an
                // exception disposes the scope and rolls back the first update as well.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var simple = new Attendance();
                    simple.CopyProperties(obj);

                    var dependent = new Attendance();
                    dependent.CopyProperties(obj);

                    var result = ValidationResultCollection.Success;
                    try
                    {
                        result += Update(simple);
                    }
                    catch (FoundSimilar fnd)
                    {
                        // FoundSimilar is not treated as a failure here and leaves result as it
                        // was. The dependent record is pointed at the existing similar record's
                        // AttendanceID and is still saved.
                        dependent.AttendanceID = fnd.SimilarObject.GetValue<System.Guid>("AttendanceID");
                    }

                    // The dependent update is skipped when the first update returned validation
                    // errors, so the transaction then ends without completing.
                    if (result.WasSuccessful)
                        result += Update(dependent);

                    if (result.WasSuccessful)
                        scope.Complete();

                    return result;
                }
            }
        }
    }
}
