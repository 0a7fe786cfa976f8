/*
 * Defines an admission log: one period of a student's admission, with a begin status and date and,
 * once the student leaves, a left status, date and reason. The nested App class queries and
 * creates logs. Its custom Update normalizes the date strings, saves the record, then rereads it
 * and creates, updates or deletes attrition status records for the terms and super-terms that the
 * begin or left date falls in. All of this runs in one transaction. Validates checks a log's own
 * dates and then the date order of every log of the same admission. Full adds display titles and
 * computed columns, and AdmissionLogPickList lists logs by begin date.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Both dates are stored as strings of at most 50 characters, and every ordering in this class
	/// (latest, first, next, in-order checks) is a string comparison. Ordering is therefore only as
	/// correct as the string format that Update writes through ToProperString.
	/// </summary>
	[Validates]
	[CascadingDelete]
	public class AdmissionLog: GalsanexPlatformObject<AdmissionLog, tw_AdmissionLog>
	{
		
		#region FIELDS

		/// <summary>
		/// Gets a new Guid when a record is built with New. Validate uses it both to find the
		/// stored copy of this log and to pick it out of its admission's list.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Admission Logs")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid AdmissionLogID { get; set; }

		/// <summary>
		/// Groups logs: Update, Validate and the Get helpers all gather sibling logs through this
		/// id.
		/// </summary>
		[PicklistField(PicklistName = typeof(Admission.AdmissionPickList), Mode = PicklistMode.Add)]
		[ForeignKey(typeof(Admission), "AdmittedDate", "AdmissionTitle", "Admission")]
		[IsRequired]
		[NiceName("Admission")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid AdmissionID { get; set; }

		/// <summary>
		/// Required status the log begins with, a foreign key to MatriculationStatus.
		/// </summary>
		[MatriculationStatusNotLeftPickList]
		[ForeignKey(typeof(MatriculationStatus), "Title", "MatriculationStatusTitle", "Matriculation Status")]
		[IsRequired]
		[NiceName("Matriculation Status")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid MatriculationStatusID { get; set; }

		/// <summary>
		/// Update rewrites a parseable value into ToProperString form and turns an empty or
		/// unparseable one into null. Logs are sorted and compared by this string.
		/// </summary>
		[IsRequired]
		[NiceName("Begin Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public string BeginDate { get; set; }

		/// <summary>
		/// Null means no left status. Update clears LeftDate whenever this ends up null, and
		/// Validate requires LeftDate whenever it is set.
		/// </summary>
		[MatriculationStatusLeftPickList]
		[ForeignKey(typeof(MatriculationStatus), "Title", "LeftStatusTitle", "Left Status")]
		[NiceName("Left Status")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? LeftStatusID { get; set; }

		/// <summary>
		/// Null or empty marks the log as open in IsLogOpen and ValidateLogsAreInOrder, and it goes
		/// through the same normalization in Update as BeginDate.
		/// </summary>
		[NiceName("Left Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public string LeftDate { get; set; }

		/// <summary>
		/// Free text; InsertForNewAdmission stores the deferred note here.
		/// </summary>
		[NiceName("Left Reason")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		public string LeftReason { get; set; }

		/// <summary>
		/// Filled with the system date when a record is created through New.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.SystemDate)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.SystemDate)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		#endregion

		#region INITIALIZATION ROUTINES

		public AdmissionLog()
			: base() {}

		public AdmissionLog(tw_AdmissionLog obj)
			: base(obj)
		{
		}
		
		#endregion
		
		/// <summary>
		/// Builds a fresh context on every call, with a command timeout of 36000 seconds. The
		/// caller owns it and must dispose it, as GetListForUI does with using.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Static code has no instance, so a throwaway AdmissionLog is built only to reach the
		/// instance GetDataContext and its connection string.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new AdmissionLog().GetDataContext() as PlatformDataContext;
			}
		}
		
		/// <summary>
		/// Throws on every call, so no code path may ask an AdmissionLog for a system class id. The
		/// attrition joins below take theirs from Term and SuperTerm instead.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type AdmissionLog does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				return "AdmissionLog";
			}
		}

		/// <summary>
		/// Static CRUD logic for AdmissionLog; queries return Full, which carries the joined titles
		/// and computed columns.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<AdmissionLog, tw_AdmissionLog, Full, Guid, App>
		{
            
            
            
            /// <summary>
            /// A null modifier is replaced by a new one. A column filter on MatriculationStatusID
            /// is then added to it before the shared Search runs.
            /// </summary>
            public static Common.Lib.PagedResult<Full> GetByMatriculationStatusID(Guid MatriculationStatusID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                
                modifier.AddColumnFilter(new ColumnFilter("MatriculationStatusID", "System.Guid", MatriculationStatusID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Creates an unsaved log through New, with MatriculationStatusID preset from the
            /// parameter dictionary.
            /// </summary>
            public static AdmissionLog NewWithMatriculationStatusID(Guid MatriculationStatusID)
            {
                ParameterDictionary d = new ParameterDictionary();
                
                d.AddTo("MatriculationStatusID", MatriculationStatusID);

                AdmissionLog result = New(d);

                return result;
            }
            
            
            
            
            /// <summary>
            /// Same pattern as GetByMatriculationStatusID, filtering on the nullable LeftStatusID
            /// column.
            /// </summary>
            public static Common.Lib.PagedResult<Full> GetByLeftStatusID(Guid LeftStatusID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                
                modifier.AddColumnFilter(new ColumnFilter("LeftStatusID", "System.Guid", LeftStatusID.ToString()));

                return Search(modifier);
            }

            public static AdmissionLog NewWithLeftStatusID(Guid LeftStatusID)
            {
                ParameterDictionary d = new ParameterDictionary();
                
                d.AddTo("LeftStatusID", LeftStatusID);

                AdmissionLog result = New(d);

                return result;
            }
            
            
            
            
            /// <summary>
            /// Main lookup for sibling logs; Update, Validate, GetFirst, GetLatest, GetNext and
            /// InsertForNewAdmission all read its PagedData.
            /// </summary>
            public static Common.Lib.PagedResult<Full> GetByAdmissionID(Guid AdmissionID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                
                modifier.AddColumnFilter(new ColumnFilter("AdmissionID", "System.Guid", AdmissionID.ToString()));

                return Search(modifier);
            }

            public static AdmissionLog NewWithAdmissionID(Guid AdmissionID)
            {
                ParameterDictionary d = new ParameterDictionary();
                
                d.AddTo("AdmissionID", AdmissionID);

                AdmissionLog result = New(d);

                return result;
            }
            
		    #region CUSTOM LOGIC

            /// <summary>
            /// Extra projected columns keyed by name, matching the Full properties of the same
            /// names. HasLeft is true exactly when LeftStatusID is not null, so it agrees with the
            /// rule Update keeps.
            /// </summary>
            public override Dictionary<string, Expression<Func<Data.tw_AdmissionLog, object>>> AdditionalSelections(DataContext Context)
            {
                var s = new Dictionary<string, Expression<Func<Data.tw_AdmissionLog, object>>>
                {
                    {"BeginStatusUniqueCode", al => al.tw_MatriculationStatusStart.UniqueCode},
                    {"LeftStatusUniqueCode", al => al.tw_MatriculationStatusLeft.UniqueCode},
                    {"HasLeft", al => al.LeftStatusID != null}
                };
                return s;
            }

            /// <summary>
            /// Hides the inherited Update of the same signature. The save and all attrition changes
            /// share one read-committed TransactionScope. Every early return skips Complete, so
            /// disposing the scope rolls back the base save as well.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    // The stored record before the save, kept so that old and new left status and
                    // left date can be compared afterwards. If the id is not found, it is null and
                    // the attrition step is skipped.
                    var previous = Get(PrimaryKeyID);

                    // Evaluate any write-up of the logs to the Admission

                    var bgd = Changes.GetValueOr<string>("BeginDate", null);

                    // A missing key leaves BeginDate untouched. An empty string or a value that
                    // Convert.ToDateTime rejects becomes null, with no error reported. A parseable
                    // value is stored in ToProperString form, so later string comparisons see one
                    // format.
                    if (bgd != null)
                    {
                        if (bgd == "")
                            Changes["BeginDate"] = null;
                        else
                        {
                            try
                            {
                                var dt = Convert.ToDateTime(bgd);

                                Changes["BeginDate"] = dt.ToProperString();
                            }
                            catch
                            {
                                Changes["BeginDate"] = null;
                            }
                        }
                    }

                    // Same normalization as BeginDate, applied to LeftDate.
                    var ld = Changes.GetValueOr<string>("LeftDate", null);

                    if (ld != null)
                    {
                        if (ld == "")
                            Changes["LeftDate"] = null;
                        else
                        {
                            try
                            {
                                var dt = Convert.ToDateTime(ld);

                                Changes["LeftDate"] = dt.ToProperString();
                            }
                            catch
                            {
                                Changes["LeftDate"] = null;
                            }
                        }
                    }

                    // A null LeftStatusID in Changes, or none stored when Changes leaves it out,
                    // also clears LeftDate, so saving through here never leaves a left date
                    // without a left status.
                    var leftS = Changes.ContainsKey("LeftStatusID") ? Changes.GetValueOr<Guid?>("LeftStatusID", null) : previous?.LeftStatusID;

                    // A missing key falls back to the stored status, so an update that leaves
                    // LeftStatusID out still clears LeftDate on a log that has no left status.
                    if (leftS == null)
                    {
                        Changes["LeftDate"] = null;
                    }

                    // Calls the base class explicitly; an unqualified Update with these arguments
                    // would resolve to this method and recurse.
                    var result = GalsanexCrudApplicationLogic<AdmissionLog, tw_AdmissionLog, Full, Guid, App>.Update(PrimaryKeyID, Changes);

                    // Attrition work runs only after a successful save of an existing record.
                    if (result.WasSuccessful && previous != null)
                    {
                        // Reread so that the comparisons below see the stored, normalized values,
                        // including LeftDate cleared above.
                        var current = Get(PrimaryKeyID);

                        // True when the log is now left as Deferred, or when its left status has
                        // just been removed. In both cases the attrition joins below are deleted
                        // rather than written.
                        var isLeftDeferred = false;

                        if (current.LeftStatusID != null)
                        {
                            // Looks up the Deferred matriculation status and compares its id with
                            // the saved left status.
                            var defSt = MatriculationStatus.App.GetOrCreateDeferred();

                            if (defSt.MatriculationStatusID == current.LeftStatusID) isLeftDeferred = true;
                        }
                        else if (current.LeftStatusID == null && previous.LeftStatusID != null)
                        {
                            isLeftDeferred = true; // In this case we're *closing* a log we're reopening for deletion
                        }

                        // Current client time in the same string form as BeginDate, so the string
                        // comparison below gives a date order.
                        var now = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();

                        // An open log reopens the student. If it begins later than now, future
                        // re-admits are recorded for the terms and super-terms containing
                        // BeginDate; otherwise their attritions are revoked. A failure returns at
                        // once, leaving the transaction uncompleted.
                        if (current.LeftStatusID == null)
                        {
                            var admission = Admission.App.Get(previous.AdmissionID);

                            // This is a log change which opens the Student and is not Deferred

                            var terms = Term.App.GetByDateFor(previous.AdmissionID, current.BeginDate);
                            var superTerms = SuperTerm.App.GetByDateFor(previous.AdmissionID, current.BeginDate);

                            if (now.CompareTo(current.BeginDate) < 0) // If the Begin Date is in the Future...
                            {
                                result += AttritionStatusJoin.App.FutureReAdmits(admission.StudentID, current.BeginDate, superTerms, terms, true);
                            }
                            else
                            {
                                result += AttritionStatusJoin.App.RevokeFor(admission.StudentID, superTerms, terms); 
                            }

                            if (!result.WasSuccessful) return result; 
                        }

                        // Runs when either the left status or the left date differs from the
                        // stored record; a save that changes neither leaves attrition records
                        // alone.
                        if (current.LeftStatusID != previous.LeftStatusID || current.LeftDate != previous.LeftDate) // If the LeftStatus or LeftDate is Changed, need to write up Attritions
                        {
                            // AttritionStatus is not a column; it comes only through Changes and
                            // becomes the status code of the join records.
                            var attritionStatus = Changes.GetValueOr<string>("AttritionStatus", null);

                            // A newly set, non-deferred left status needs an attrition type.
                            // Without one the method returns before any join is touched, and the
                            // base save is rolled back.
                            if (!isLeftDeferred && (current.LeftStatusID != null && current.LeftStatusID != previous.LeftStatusID)
                                && string.IsNullOrEmpty(attritionStatus))
                            {
                                result.AddResult("AttritionStatus", "School Year and Term Attrition Type is required when changing Closed Status.");

                                return result;
                            }

                            // Loaded again here because the open-log branch above may not have
                            // run.
                            var admission = Admission.App.Get(previous.AdmissionID);

                            // This is a change to the Log which affects the Attrition Statuses.

                            var terms = Term.App.GetLatestFor(previous.AdmissionID, current.LeftDate ?? previous.LeftDate);
                            var superTerms = SuperTerm.App.GetLatestFor(previous.AdmissionID, current.LeftDate ?? previous.LeftDate);

                            // For each term: an existing join for this student is looked up by
                            // term id. A missing one is created from the current left date and
                            // attrition type, which fails without a type. A deferred change
                            // deletes the join, while any other change copies only the fields that
                            // changed and saves it.
                            if (terms != null)
                            {
                                foreach (Term term in terms)
                                {
                                    var atj = AttritionStatusJoin.App.Get(admission.StudentID, term.TermID);

                                    if (atj == null && !isLeftDeferred)
                                    {
                                        if (string.IsNullOrEmpty(attritionStatus))
                                        {
                                            result.AddResult("AttritionStatus", "School Year and Term Attrition Type is required for this change.");

                                            return result;
                                        }

                                        atj = AttritionStatusJoin.App.New();

                                        atj.StudentID = admission.StudentID;
                                        atj.ParentID = term.TermID;
                                        atj.ParentSystemClassID = term.GetSystemClassId();
                                        atj.AttritionDate = current.LeftDate;
                                        atj.StatusCode = attritionStatus;
                                    }

                                    if (atj != null)
                                    {
                                        if (isLeftDeferred)
                                            result += AttritionStatusJoin.App.Delete(atj, true);
                                        else
                                        {
                                            if (current.LeftDate != previous.LeftDate)
                                                atj.AttritionDate = current.LeftDate;

                                            if (current.LeftStatusID != previous.LeftStatusID)
                                                atj.StatusCode = attritionStatus;

                                            result += AttritionStatusJoin.App.Update(atj);
                                        }
                                    }
                                }
                            }

                            // Same handling as the term loop, keyed by super-term id and its
                            // system class id.
                            if (superTerms != null)
                            {
                                foreach (SuperTerm superTerm in superTerms)
                                {
                                    var atj = AttritionStatusJoin.App.Get(admission.StudentID, superTerm.SuperTermID);

                                    if (atj == null && !isLeftDeferred)
                                    {
                                        if (string.IsNullOrEmpty(attritionStatus))
                                        {
                                            result.AddResult("AttritionStatus", "School Year and Term Attrition Type is required for this change.");

                                            return result;
                                        }

                                        atj = AttritionStatusJoin.App.New();

                                        atj.StudentID = admission.StudentID;
                                        atj.ParentID = superTerm.SuperTermID;
                                        atj.ParentSystemClassID = superTerm.GetSystemClassId();
                                        atj.AttritionDate = current.LeftDate;
                                        atj.StatusCode = attritionStatus;
                                    }

                                    if (atj != null)
                                    {
                                        if (isLeftDeferred)
                                            result += AttritionStatusJoin.App.Delete(atj, true);
                                        else
                                        {
                                            if (current.LeftDate != previous.LeftDate)
                                                atj.AttritionDate = current.LeftDate;

                                            if (current.LeftStatusID != previous.LeftStatusID)
                                                atj.StatusCode = attritionStatus;

                                            result += AttritionStatusJoin.App.Update(atj);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Complete is reached only when the whole result succeeded, so a failed
                    // attrition update also undoes the log save.
                    if (result.WasSuccessful) scope.Complete();

                    return result;
                }
            }
            
			#endregion

            #region ADDITIONAL CODE

            /// <summary>
            /// Queries the context directly instead of the paged Search and returns all logs of the
            /// admission, latest BeginDate first. ToList runs inside using because the query is
            /// deferred and the context is disposed on leaving.
            /// </summary>
            public static List<Full> GetListForUI(Guid AdmissionID)
            {
                using (var Context = NewDataContext)
                {
                    var query = search_query(Context, null).Where(x => x.AdmissionID == AdmissionID)
                        .OrderByDescending(x => x.BeginDate);

                    return query.ToList();
                };
            }
            /// <summary>
            /// The earliest log by BeginDate string, or null when there is no page data or it is
            /// empty.
            /// </summary>
            public static Full GetFirst(Guid AdmissionID)
            {
                var list = GetByAdmissionID(AdmissionID, null).PagedData;

                if (list != null)
                {
                    return list.OrderBy(x => x.BeginDate).FirstOrDefault();
                }
                return null;
            }

            /// <summary>
            /// Sorts logs by BeginDate. Each log must begin strictly after the previous log's
            /// LeftDate, and an open log (empty LeftDate) must be the last one. Problems are joined
            /// into one LeftDate message. Example: if A begins at a1 and leaves at l1, B must begin
            /// after l1, and A must not be open.
            /// </summary>
            public static ValidationResultCollection ValidateLogsAreInOrder(List<Full> Logs)
            {
                var result = ValidationResultCollection.Success;

                if (Logs == null || Logs.Count == 0) return result;

                var message = "";

                // Despite its name, this holds the previous log's LeftDate. When that was null,
                // the next log's begin check is skipped.
                string prevBegin = null;
                // Index of the last log in sorted order, the only place an open log is allowed.
                var counter = Logs.Count - 1;

                var index = 0;

                foreach (var log in Logs.OrderBy(x => x.BeginDate))
                {
                    if (prevBegin != null)
                    {
                        if (!(string.Compare(log.BeginDate, prevBegin) > 0))
                        {
                            message += "The log beginning on " + log.BeginDate + " begins on or before the previous log which ends on "
                                + prevBegin + ".<br/>";
                        }
                    }

                    if (string.IsNullOrEmpty(log.LeftDate) && index != counter)
                    {
                        message += "The log beginning on " + log.BeginDate + " is OPEN but has logs after it!  This condition can cause issues in the system and should be repaired.<br/>";
                    }

                    prevBegin = log.LeftDate;

                    index++;
                }

                if (!string.IsNullOrEmpty(message))
                    result.AddResult("LeftDate", message);

                return result;
            }

            /// <summary>
            /// A null log counts as not open; otherwise only the left date decides, not the left
            /// status.
            /// </summary>
            public static bool IsLogOpen(AdmissionLog log)
            {
                if (log == null) return false;

                return string.IsNullOrEmpty(log.LeftDate);
            }

            /// <summary>
            /// The log with the greatest BeginDate string, or null if the admission has none.
            /// </summary>
            public static Full GetLatest(Guid AdmissionID)
            {
                var list = GetByAdmissionID(AdmissionID, null).PagedData;

                if (list != null && list.Count > 0)
                {
                    var result = list.OrderByDescending(x => x.BeginDate).FirstOrDefault();

                    return result;
                }
                return null;
            }

            /// <summary>
            /// Among the same admission's logs, returns the one with the smallest BeginDate
            /// strictly greater than this log's, or null if there is none.
            /// </summary>
            public static Full GetNext(Guid AdmissionLogID)
            {
                var log = Get(AdmissionLogID);

                var list = GetByAdmissionID(log.AdmissionID, null).PagedData;

                if (list != null && list.Count > 0)
                {
                    var prospect = list.OrderBy(x => x.BeginDate).Where(x => string.Compare(x.BeginDate, log.BeginDate) > 0);

                    return prospect.FirstOrDefault();
                }
                return null;
            }

            /// <summary>
            /// Only for an admission that has no logs yet; any existing log yields a validation
            /// error and nothing is saved. The one-argument Update here is the inherited save, not
            /// the custom Update above, so no attrition records are written.
            /// </summary>
            public static ValidationResultCollection InsertForNewAdmission(Guid AdmissionID, string BeginDate, bool IsDeferred, string DeferredNote)
            {
                var result = ValidationResultCollection.Success;

                var existing = GetByAdmissionID(AdmissionID, null);

                if (existing != null && existing.Count > 0)
                {
                    result.AddResult("AdmissionID", "This Admission already has Admission Logs, please do not use InsertForNewAdmission.");

                    return result;
                }

                var log = New();

                log.AdmissionID = AdmissionID;
                var defaultS = MatriculationStatus.App.GetDefault();
                log.MatriculationStatusID = defaultS.MatriculationStatusID;
                log.BeginDate = BeginDate;

                // A deferred admission gets a log closed on its first day: left status Deferred,
                // LeftDate equal to BeginDate, and the note as reason.
                if (IsDeferred) // This will be a log that has a LeftDate and LeftStatus and a Reason
                {
                    var deferredS = MatriculationStatus.App.GetOrCreateDeferred();

                    log.LeftStatusID = deferredS.MatriculationStatusID;
                    log.LeftDate = BeginDate;
                    log.LeftReason = DeferredNote;
                }

                result = Update(log);

                return result;
            }

            #endregion
		}
		
		public class SystemFilters
		{
		}

		public class Validates : Common.Lib.Application.Validates
		{
			/// <summary>
			/// Dates are compared as strings. LeftDate is required only when a left status is set
			/// and at least one date is empty.
			/// </summary>
			public override ValidationResultCollection Validate()
			{
				var result = ValidationResultCollection.Success;
                var log = this.This as AdmissionLog;

                // check dates here for the opposite if dates exist then check right thing
                if ((!string.IsNullOrEmpty(log.BeginDate)) && (!string.IsNullOrEmpty(log.LeftDate)))
                {
                    if (log.LeftDate.CompareTo(log.BeginDate) < 0)
                    {
                        result.AddResult("LeftDate", "The Left Date cannot be before the Begin Date.");
                    }
                }
                else if (log.LeftStatusID != null && string.IsNullOrEmpty(log.LeftDate))
                {
                    result.AddResult("LeftDate", "The Left Date is required when Left Status is set.");
                }

                // Sibling logs as stored, before this save; an empty list stands in when the
                // search returns no page data.
                var logs = AdmissionLog.App.GetByAdmissionID(log.AdmissionID, null).PagedData ?? new List<Full>();

                // Null means the log is not stored yet, and the latest-log rule below is skipped
                // for new records.
                var previous = App.Get(log.AdmissionLogID);

                // Fires for any stored log without a left status that is not the latest by
                // BeginDate, not only when the status is being removed.
                if (previous != null && logs.Count() > 0 && log.LeftStatusID == null)
                {
                    var latestLog = logs.OrderByDescending(x => x.BeginDate).FirstOrDefault();

                    if (latestLog != null && latestLog.AdmissionLogID != log.AdmissionLogID)
                    {
                        result.AddResult("LeftStatusID", "The Left Status cannot be removed from this Admission Log because it is not the Latest for this Admission.  Only the Latest Log can have its Left Status removed manually.");
                    }
                }

                // evaluate the entire list of logs (once we change them) for consistency

                if (result.WasSuccessful)
                {
                    // Replaces the stored copy with the edited one, or appends a new log, so the
                    // order check sees the list as it will be after the save.
                    if (logs != null && logs.Count() > 0)
                    {
                        var matching = logs.Where(x => x.AdmissionLogID == log.AdmissionLogID).FirstOrDefault();

                        if (matching == null)
                        {
                            logs.Add(new Full(log));
                        }
                        else
                        {
                            matching.CopyProperties(log);
                        }

                        result += App.ValidateLogsAreInOrder(logs);
                    }
                }

                return result;
			}
		}

		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Returns success at once for anything that is not an AdmissionLog. A warning asking
			/// for confirmation is added only when message is non-empty.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var result = ValidationResultCollection.Success;

				var item = to_delete as AdmissionLog;

				if (item == null) return result;

				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					var message = "";

					if (!string.IsNullOrEmpty(message) && result.WasSuccessful)
						result.AddResult(new ValidationResult
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question,
							Message = "Are you sure you want to delete this record?<br/><br/>" + message
						});

					if (result.WasSuccessful) scope.Complete();

					return result;
				}
			}
		}

        /// <summary>
        /// Adds display titles whose names match the third argument of the ForeignKey attributes
        /// above, plus the computed columns named in AdditionalSelections.
        /// </summary>
        [XmlType("AdmissionLogFull", Namespace = "https://www.studentrecords.example/schemas/AdmissionLogFull")]
        public class Full : AdmissionLog, IExtend<AdmissionLog, Full>
		{			
			[DataField]
            [NiceName("Matriculation Status")]
            public string MatriculationStatusTitle { get; set; }
            
            [DataField]
            [NiceName("Left Status")]
            public string LeftStatusTitle { get; set; }
            
            [DataField]
            [NiceName("Admission")]
            public string AdmissionTitle { get; set; }

            public string BeginStatusUniqueCode { get; set; }

            public string LeftStatusUniqueCode { get; set; }

            public bool HasLeft { get; set; }

            #region INITIALIZATION ROUTINES

			public Full()
			{
				// Needed for XML Serialization and EF Population
			}

			// Called in Apply to construct from an arg
			public Full(object obj)
			{
				// Fills this from obj through ApplicationCommon.Apply; Validate uses it to add an
				// unsaved log to the list being checked.
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			#endregion
		}

		public class AdmissionLogPickList : PickList
		{
			/// <summary>
			/// Items are labeled by BeginDate and valued by the log id as a string, in BeginDate
			/// order by default. A ParameterDictionary key carrying AdmissionLogID narrows the
			/// search; any other key is replaced by an empty dictionary. With no results the list
			/// holds a single item with a null value.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				var result = new List<PickListItem>();
				var modifier = QueryModifier.EnsureDefaultSorting(null, "BeginDate");
				var returnData = (PagedResult<AdmissionLog.Full>)null;

                var vals = key as ParameterDictionary ?? new ParameterDictionary(); // it could also be the ID

				if (vals != null && vals.ContainsKey("AdmissionLogID"))
				{
					var val = vals["AdmissionLogID"];

					if (val != null) modifier.AddSearch("AdmissionLogID", val.ToString());
				}

				if (returnData == null) returnData = App.Search(modifier);

				if (returnData == null || returnData.TotalRecords == 0)
				{
					return new List<PickListItem>
                        {
                            new PickListItem("None to display", null)
                        };
				}
				else foreach (var d in returnData)
					{
						result.Add(new PickListItem(Convert.ToString(d.BeginDate), Convert.ToString(d.AdmissionLogID)));
                    }

				return result;
			}

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(AdmissionLog);
                }
                // Ignores assigned values; the type is always AdmissionLog.
                set
                {

                }
            }

            public override Type FinderType
            {
                get { return typeof(Views.AdmissionLogView); }
            }
		} 
	}
}
