/*
 * Extends the admission application logic with four jobs: listing a student's admissions whose
 * latest log is open, changing the status of an open admission through its latest log, creating an
 * admission together with its first log and an optional deferral or enrollment, and defining query
 * columns derived from admission logs relative to the client's current date. Both write methods
 * work inside a read-committed transaction scope and call Complete only when every step succeeded,
 * so a failing step also undoes the writes made before it.
 */
#pragma warning disable CS0105 // using directive appeared previously in this namespace
using System.Linq;
using System.Collections.Generic;
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public partial class Admission : GalsanexPlatformObject<Admission, tw_Admission>, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, App>
        {
            /// <summary>
            /// The student's admissions whose latest log is still open (no left date).
            /// </summary>
            public static List<Admission.Full> GetOpen(Guid StudentID)
            {
                // A null PagedData becomes an empty list, so a student with no admissions yields
                // an empty result instead of an exception.
                var admissions = GetByStudentID(StudentID).PagedData ?? new List<Admission.Full>();
                // Each admission costs one GetLatest lookup; only admissions whose latest log
                // passes IsLogOpen are kept.
                return admissions.Where(a => AdmissionLog.App.IsLogOpen(AdmissionLog.App.GetLatest(a.AdmissionID))).ToList();
            }

            /// <summary>
            /// Changes the open admission as the choice says. "Select an Admitted/Re-Admitted Type"
            /// sets the open log's matriculation status; "Select an Attrition Type" closes the log
            /// on LeftDate with the reason and left status; "Select a Graduation Date" sets the
            /// admission's graduation date (and class of) and closes the log on that date with the
            /// given left status, else the graduated one, and AttritionStatus, else Graduated. The log is
            /// saved with the chosen AttritionStatus, which AdmissionLog.App.Update asks for on closing.
            /// </summary>
            public static Common.Lib.Validation.ValidationResultCollection ChangeOpenToStatus(Guid AdmissionID, Guid? MatriculationStatusID, string Choice, string GraduationDate, string LeftDate, string LeftReason, string AttritionStatus, Guid? ClassOfID)
            {
                // Errors accumulate in this collection; later steps check WasSuccessful on it
                // before running.
                var result = Common.Lib.Validation.ValidationResultCollection.Success;
                AdmissionLog log = AdmissionLog.App.GetLatest(AdmissionID);
                // When the latest log is not open, nothing is changed and a single error keyed to
                // "AdmissionID" is returned.
                if (!AdmissionLog.App.IsLogOpen(log))
                {
                    result.AddResult("AdmissionID", "The admission is not open.");
                    return result;
                }
                // The left status starts as MatriculationStatusID. A non-empty AttritionStatus
                // replaces it with the first status whose Title or UniqueCode equals that text. If
                // no status matches, the starting value stays, so "Withdrawn" with no matching row
                // keeps MatriculationStatusID.
                Guid? leftStatusID = MatriculationStatusID;
                if (!string.IsNullOrEmpty(AttritionStatus))
                    using (var ctx = NewDataContext)
                        leftStatusID = ctx.GetTable<tw_MatriculationStatus>().Where(m => m.Title == AttritionStatus || m.UniqueCode == AttritionStatus).Select(m => (Guid?)m.MatriculationStatusID).FirstOrDefault() ?? leftStatusID;

                // The status lookup runs in its own context before the scope opens, so only the
                // admission and log writes belong to the transaction.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // Choice must match the UI text exactly. Any other value leaves the log fields
                    // untouched, but the log is still saved below with AttritionStatus.
                    if (Choice == "Select an Admitted/Re-Admitted Type")
                    {
                        // Without a MatriculationStatusID the open log keeps its current status.
                        if (MatriculationStatusID.HasValue) log.MatriculationStatusID = MatriculationStatusID.Value;
                    }
                    else if (Choice == "Select an Attrition Type")
                    {
                        // The log is closed with LeftDate exactly as passed, even when it is
                        // empty.
                        log.LeftDate = LeftDate;
                        log.LeftReason = LeftReason;
                        log.LeftStatusID = leftStatusID;
                    }
                    else if (Choice == "Select a Graduation Date")
                    {
                        var admission = Get(AdmissionID);
                        admission.GraduationDate = GraduationDate;
                        if (ClassOfID.HasValue) admission.ClassOfID = ClassOfID.Value;
                        result += Update(admission);
                        // Example: GraduationDate "X" with an empty LeftDate closes the log on
                        // "X"; a non-empty LeftDate wins over the graduation date.
                        log.LeftDate = string.IsNullOrEmpty(LeftDate) ? GraduationDate : LeftDate;
                        log.LeftReason = LeftReason;
                        // When neither the AttritionStatus lookup nor MatriculationStatusID gave
                        // an id, the graduated status is fetched, or created if it does not exist
                        // yet.
                        log.LeftStatusID = leftStatusID ?? MatriculationStatus.App.GetOrCreateGraduated().MatriculationStatusID;
                        // Only the graduation path fills in a default AttritionStatus; the other
                        // paths pass on whatever the caller gave, possibly empty.
                        if (string.IsNullOrEmpty(AttritionStatus)) AttritionStatus = AttritionStatusesPickList.Graduated;
                    }
                    // The log is saved from a parameter dictionary built from its fields, plus the
                    // extra "AttritionStatus" key.
                    if (result.WasSuccessful)
                        result += AdmissionLog.App.Update(log.AdmissionLogID, new ParameterDictionary(log).AddTo("AttritionStatus", AttritionStatus));
                    // If Complete is skipped, disposing the scope rolls back the admission update
                    // done on the graduation path as well.
                    if (result.WasSuccessful)
                        scope.Complete();
                }
                return result;
            }

            /// <summary>
            /// Inserts the new admission from Changes under AdmissionID and opens its first log on
            /// the admitted date (with the given matriculation status, else the default). With
            /// NewChoice "Defer Admission" the admission is then deferred (DeferUntilDate,
            /// DeferTermID, DeferProgramID, DeferredNote); otherwise, when AlsoEnroll is set, the
            /// student is enrolled in the admitted term (LeadAdmittedTermID or AdmittedTermID) and
            /// program, tied to TieToLeadID.
            /// </summary>
            public static Common.Lib.Validation.ValidationResultCollection UpdateNewForUI(Guid AdmissionID, ParameterDictionary Changes)
            {
                var result = Common.Lib.Validation.ValidationResultCollection.Success;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // The admission is built from Changes, and its AdmissionID is then
                    // overwritten, so the caller's parameter decides the key regardless of what
                    // Changes holds.
                    var admission = New(Changes);
                    admission.AdmissionID = AdmissionID;
                    result += Update(admission);

                    if (result.WasSuccessful)
                    {
                        // The first log is created only after the admission saved successfully. It
                        // uses the status from Changes when present, else the default status.
                        var log = AdmissionLog.App.New();
                        log.AdmissionID = AdmissionID;
                        log.MatriculationStatusID = Changes.GetValueOr<Guid?>("MatriculationStatusID", null) ?? MatriculationStatus.App.GetDefault().MatriculationStatusID;
                        // The log opens on the admitted date, so a new admission counts as open
                        // from that date.
                        log.BeginDate = admission.AdmittedDate;
                        result += AdmissionLog.App.Update(log);
                    }

                    // The lead id is read once and passed to either the deferral or the
                    // enrollment.
                    var tieToLeadID = Changes.GetValueOr<Guid?>("TieToLeadID", null);
                    // Deferral wins: when NewChoice is Deferred, AlsoEnroll is ignored and only
                    // AlsoFutureEnroll reaches DeferAdmission.
                    if (result.WasSuccessful && Changes.GetValueOr<string>("NewChoice", null) == AdmissionNewChoicePickList.Deferred)
                    {
                        result += DeferAdmission(AdmissionID, Changes.GetValueOr<string>("DeferUntilDate", null), Changes.GetValueOr<bool>("AlsoFutureEnroll", false),
                            Changes.GetValueOr<Guid?>("DeferTermID", null), Changes.GetValueOr<Guid?>("DeferProgramID", null), Changes.GetValueOr<string>("DeferredNote", null), tieToLeadID);
                    }
                    else if (result.WasSuccessful && Changes.GetValueOr<bool>("AlsoEnroll", false))
                    {
                        // A lead-supplied term overrides the admission's own. Example:
                        // LeadAdmittedTermID T1 and AdmittedTermID T2 enroll in T1; without T1 the
                        // enrollment uses T2.
                        var termID = Changes.GetValueOr<Guid?>("LeadAdmittedTermID", null) ?? admission.AdmittedTermID;
                        // Missing term or program skips enrollment silently, with no error added,
                        // so the admission still commits.
                        if (termID.HasValue && admission.AdmittedProgramID.HasValue)
                            result += Enrollment.App.QuickEnroll(AdmissionID, admission.AdmittedDate, termID.Value, admission.AdmittedProgramID.Value, tieToLeadID);
                    }

                    // The admission, its first log and any deferral or enrollment commit together
                    // or not at all.
                    if (result.WasSuccessful)
                        scope.Complete();
                }
                return result;
            }

            /// <summary>
            /// Supplies extra named columns as expression trees over a tw_Admission row. Because
            /// the lambdas query Context directly, each column can become a correlated subquery
            /// rather than a separate call per row.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_Admission, object>>> AdditionalSelections(DataContext Context)
            {
                // Today is computed once per call. Every date test compares it with BeginDate or
                // LeftDate as text through string.Compare, so results match calendar order only
                // when the stored strings and ToProperString sort the same way.
                var today_str = ClientSettingsHelper.ClientNow().ToProperString();

                // For the status columns, the latest log begun on or before today decides. Its
                // starting status shows unless it has a left status and the left date is not in
                // the future; a future left date keeps the starting status. CurrentlyLeft only
                // checks whether that log has a left status, giving false when no log has begun.
                // LastLeftDate is the greatest non-empty LeftDate. NextReadmitDate is the earliest
                // BeginDate after today. HasFutureReadmit counts only logs that begin later and
                // have no left status. LeadID is the first lead pointing at the admission.
                return new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_Admission, object>>> {

                    { "SearchName", a => a.tw_Student.tw_Person.Firstname + " " + a.tw_Student.tw_Person.Lastname }
                    ,{ "MatriculationStatusID", a =>
                            ( Guid? ) Context.GetTable<tw_AdmissionLog>()
                            .Where(al => al.AdmissionID == a.AdmissionID && string.Compare(al.BeginDate, today_str) <= 0)
                            .OrderByDescending(x => x.BeginDate)
                            .Select( al => (al.LeftStatusID == null ||
                                        (( al.LeftDate != null ) && (al.LeftDate != "") && (string.Compare(al.LeftDate, today_str) > 0))
                                        ? al.MatriculationStatusID
                                        : al.LeftStatusID))
                            .FirstOrDefault()
                    }
                    ,{ "MatriculationStatusTitle", a => Context.GetTable<tw_AdmissionLog>()
                            .Where(al => al.AdmissionID == a.AdmissionID && string.Compare(al.BeginDate, today_str) <= 0)
                            .OrderByDescending(x => x.BeginDate)
                            .Select( al => (al.LeftStatusID == null ||
                                        (( al.LeftDate != null ) && (al.LeftDate != "") && (string.Compare(al.LeftDate, today_str) > 0))
                                        ? al.tw_MatriculationStatusStart.Title
                                        : al.tw_MatriculationStatusLeft.Title ) )
                            .FirstOrDefault()
                    }
                    ,{ "CurrentlyLeft", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where(al => al.AdmissionID == a.AdmissionID && string.Compare(al.BeginDate, today_str) <= 0)
                            .OrderByDescending(x=>x.BeginDate)
                            .Select( al => (bool?) (al.LeftStatusID != null) )
                            .FirstOrDefault() ?? false

                    }
                    ,{ "LastLeftDate", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where( al => al.AdmissionID == a.AdmissionID && al.LeftDate != null && al.LeftDate != "")
                            .OrderByDescending( x => x.LeftDate)
                            .Select( x => x.LeftDate)
                            .FirstOrDefault()

                    }
                    ,{ "NextReadmitDate", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where( al => al.AdmissionID == a.AdmissionID && string.Compare( today_str, al.BeginDate) < 0 )
                            .OrderBy(x => x.BeginDate)
                            .Select( x => x.BeginDate)
                            .FirstOrDefault()

                    },
                    {"HasFutureLeft", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where( al => al.AdmissionID == a.AdmissionID && al.LeftDate != null && al.LeftDate != "" )
                            .Where( al => string.Compare( today_str, al.LeftDate) < 0 )
                            .Count() > 0
                                },
                    { "HasFutureReadmit", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where( al => al.AdmissionID == a.AdmissionID && al.LeftStatusID == null )
                            .Where( al => string.Compare(today_str, al.BeginDate) < 0 )
                            .Count() > 0
                        }
                    ,{ "LeadID", a =>
                            Context.GetTable<tw_Lead>().Where( l => l.AdmissionID == (Guid?) a.AdmissionID)
                            .Select( x => x.LeadID)
                            .FirstOrDefault()
                    }
                };
            }
        }
    }
}
