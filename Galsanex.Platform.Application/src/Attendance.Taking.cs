/*
 * Builds, looks up and saves attendance records for an attendee list under a parent record on a
 * given day. ReconcileListFor is the main path: it loads status groups, auto-set rules and the
 * parent's existing attendance. It then returns each attendee's existing record, or creates and
 * inserts a new one whose default statuses may be overridden by GetAttendanceAutoSetFor.
 * GetTruanciesForAttendee joins attendance to truancy rules and punishments, and SaveAttendance
 * clears hidden times before updating records. The writes in ReconcileListFor and SaveAttendance
 * each run in a read-committed transaction that is completed only when every step succeeded.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.ComponentModel.DataAnnotations;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    public partial class Attendance : GalsanexPlatformObject<Attendance, tw_Attendance>, IFilterable
    {
        #region App

        public partial class App : GalsanexCrudApplicationLogic<Attendance, tw_Attendance, Full, Guid, App>
        {
            /// <summary>
            /// Returns every attendance whose AttendedOn text falls between the start and the end
            /// of the given day. The bounds are compared as strings, so the test is only correct
            /// while ToProperString produces text that sorts in date order.
            /// </summary>
            public static PagedResult<Full> GetAttendOnFor(DateTime attended) 
            {
                var attendedon = attended.MakeStartDate().ToProperString();
                var enddate = attended.MakeEndDate().ToProperString();

                using (var dc = NewDataContext)
                {
                    return search_query(dc).Where(a => a.AttendedOn.CompareTo(attendedon) >= 0 && a.AttendedOn.CompareTo(enddate) <= 0).Apply(dc, null);
                }

            }

            /// <summary>
            /// Returns one attendance per attendee of the parent on Date, reusing existing records
            /// and inserting the missing ones in a single submit. It returns null only when
            /// SwallowNotSet is true and an AttendanceIsNotTakenForThisDay exception reaches the
            /// outer catch. It returns an empty list when the trait yields no attendees.
            /// </summary>
            public static List<Full> ReconcileListFor(Guid ParentID, int ParentSystemClassID, DateTime Date, bool DontSetDefaults, bool SwallowNotSet, bool OnlyGetExisting)
            {
                var vrc = ValidationResultCollection.Success;

                var attendances = new List<Full>();

                // get all AttendanceStatuses
                var groups = AttendanceStatusGroup.App.SearchWithStatuses();
                // Search may return null or an empty page; falling back to an empty list keeps the
                // auto-set lookups below from failing on null.
                var autosets = AttendanceStatusGroupAutoSet.App.Search()?.PagedData ?? new List<AttendanceStatusGroupAutoSet.Full>();
                var statuses = new List<AttendanceStatus>();
                // Flattens the statuses of every group into one list, so a status can be found by
                // ID whatever group it belongs to.
                foreach (var sts in groups.Select(x => x.AttendanceStatuses))
                    foreach (var st in sts) statuses.Add(st);

                var attends_on_date = GetAttendOnFor(Date) ?? new PagedResult<Full>();
                var default_arrival_group = groups.Where(x => x.Default && x.IsArrival).FirstOrDefault();
                // Without a group that is both Default and IsArrival there is no starting arrival
                // status, so the whole reconcile stops here.
                if (default_arrival_group == null) throw new Exception("There is no Default Arrival AttendanceStatusGroup.  Please set Default to true and Arrival to true on an Attendance Status Group.");
                var default_arrival_status = default_arrival_group.AttendanceStatuses != null ? default_arrival_group.AttendanceStatuses.Where(x => x.Default).FirstOrDefault() : null;
                // The default departure comes from a "Self" auto-set rule keyed on the default
                // arrival status. For example, if the default arrival is status A and a Self rule
                // maps A to departure status D, the status D is used. If no such rule exists the
                // value is null, and the loop throws once it needs to create a record.
                var default_departure_status = statuses.Where(x => autosets.Where(a => a.AttendanceStatusID == default_arrival_status.AttendanceStatusID && a.DepartureAttendanceStatusID.HasValue && a.OnType == "Self").Select(y => y.DepartureAttendanceStatusID).FirstOrDefault() == x.AttendanceStatusID).FirstOrDefault();
                var autoset_time = 0.0d;
                var current_datetime = DateTime.Now;
                var current_time = DateTimeHelper.ExtractTime(current_datetime);

                // OnlyGetExisting is passed on, so the trait can narrow the attendee list as well
                // as the loop below.
                var attendees = AttendanceTakenForTrait.GetAttendeesFor(ParentID, ParentSystemClassID, Date, OnlyGetExisting);

                // The template carries the parent ID and parent system class that every new record
                // copies at the start of the loop body.
                var new_attendance_tpl = new Full(New(ParentID, ParentSystemClassID));

                var start_time = DateTime.UtcNow;

                // Loads the parent's attendance for every date in one call. The per-attendee match
                // below then picks the record for this date by its start-of-day string.
                var all_of_the_dates_attendances = GetByParentID(ParentID); // ++speed
                var date_string = Date.MakeStartDate().ToProperString();
                if (attendees != null)
                {
                    using (var dc = NewDataContext)
                    {
                        using (var ts = TransactionHelper.NewReadCommitted())
                        {
                            try
                            {
                                // Ordering by title makes the returned list, and the insert order,
                                // alphabetical by attendee.
                                foreach(var attendee in attendees.OrderBy(x => x.AttendeeTitle))
                                {
                                    // if it already has an Attendance, skip
                                    if (all_of_the_dates_attendances != null)
                                    {
                                        var existing = all_of_the_dates_attendances.Where(x => x.AttendeeID == attendee.AttendeeID && x.AttendedOn == date_string).FirstOrDefault();
                                        if (existing != null)
                                        {
                                            // An existing record is returned as stored. Defaults
                                            // and auto-sets are not applied to it.
                                            attendances.Add(existing);
                                            continue;
                                        }
                                    }

                                    // In read-only mode attendees without a record are simply left
                                    // out of the result.
                                    if (OnlyGetExisting)
                                        continue;

                                    var use_arrival_status = default_arrival_status;
                                    var use_depart_status = default_departure_status;

                                    if (use_arrival_status == null)
                                        throw new Exception("No Default Arrival Status");
                                    if (use_depart_status == null)
                                        throw new Exception("No Default Departure Status");

                                    var timer = DateTime.Now;
                                    // A matching parent auto-set rule can replace the arrival
                                    // status, the departure status or both. Each part is only
                                    // replaced when the rule sets that ID.
                                    var default_arrival_group_autoset = GetAttendanceAutoSetFor(attendee.AttendeeID, Date, ParentSystemClassID, autosets, attends_on_date.PagedData);
                                    if (default_arrival_group_autoset != null)
                                    {
                                        if (default_arrival_group_autoset.ArrivalAttendanceStatusID != null)
                                            use_arrival_status = statuses.Where(x => x.AttendanceStatusID == default_arrival_group_autoset.ArrivalAttendanceStatusID).FirstOrDefault();
                                        if (default_arrival_group_autoset.DepartureAttendanceStatusID != null) // could we auto depart them?
                                            use_depart_status = statuses.Where(x => x.AttendanceStatusID == default_arrival_group_autoset.DepartureAttendanceStatusID).FirstOrDefault();
                                    }
                                    autoset_time = autoset_time + ((DateTime.Now - timer).TotalSeconds);

                                    // These groups decide ShowArrivalTime and ShowDepartureTime.
                                    // Either flag falls back to true when its status's group is
                                    // not among the loaded groups.
                                    var show_arrival_time_on_group = groups.Where(x => x.AttendanceStatusGroupID == use_arrival_status.AttendanceStatusGroupID).FirstOrDefault();
                                    var show_departure_time_on_group = groups.Where(x => x.AttendanceStatusGroupID == use_depart_status.AttendanceStatusGroupID).FirstOrDefault();

                                    // AttendedOn is stored as the full Date string here, while the
                                    // existing-record match above uses the start-of-day string.
                                    var attended_on = Date.ToProperString();
                                    // This checks the database, not the preloaded list, so a row
                                    // already stored under this string is skipped. That row is not
                                    // added to the returned list.
                                    var already_taken = dc.tw_Attendances.Where(x => x.ParentID == new_attendance_tpl.ParentID && x.AttendeeID == attendee.AttendeeID && x.AttendedOn == attended_on).Count() > 0;
                                    if (already_taken) continue;

                                    var at = new Full();
                                    at.CopyProperties(new_attendance_tpl);
                                    at.AttendanceID = Guid.NewGuid();

                                    at.AttendeeID = attendee.AttendeeID;
                                    at.AttendeeParentSystemClassID = attendee.AttendeeSystemClassID;
                                    at.AttendedOn = attended_on;
                                    at.AttendeeTitle = attendee.AttendeeTitle;
                                    at.ArrivalAttendanceStatusGroupID = use_arrival_status?.AttendanceStatusGroupID;
                                    at.DepartureAttendanceStatusGroupID = use_depart_status?.AttendanceStatusGroupID;
                                    // With DontSetDefaults the status IDs stay null, but the group
                                    // IDs above are still filled in.
                                    at.ArrivalStatusID = (use_arrival_status == null || DontSetDefaults) ? null : (Guid?)use_arrival_status.AttendanceStatusID;
                                    at.DepartureStatusID = (use_depart_status == null || DontSetDefaults) ? null : (Guid?)use_depart_status.AttendanceStatusID;

                                    at.ArrivalTime = null;
                                    at.DepartureTime = null;

                                    at.ShowArrivalTime = show_arrival_time_on_group != null ? show_arrival_time_on_group.ShowTime : true;
                                    at.ShowDepartureTime = show_departure_time_on_group != null ? show_departure_time_on_group.ShowTime : true;


                                    attendances.Add(at);

                                    var row = new tw_Attendance();
                                    // CreatedBy is set on the model before copying, so both the
                                    // returned record and the inserted row carry the current user.
                                    at.CreatedBy = PermissionHelper.CurrentUserID;
                                    row.CopyProperties(at);

                                    dc.tw_Attendances.InsertOnSubmit(row);
                                }

                                var end_time = DateTime.UtcNow;

                                var attending_in_time_span = (end_time - start_time).TotalSeconds;
                                try
                                {
                                    // All new rows go to the database in one SubmitChanges. A
                                    // failure is turned into a validation error, so the
                                    // transaction is left uncompleted and none of the rows are
                                    // kept.
                                    dc.SubmitChanges();
                                }
                                catch (Exception ex)
                                {
                                    vrc += Galsanex.Common.Lib.Validation.ValidationResult.Exception("Some attendance records caused errors while generating!  NO ATTENDANCE RECORDS WERE GENERATED, please contact tech support immediately.  Error was: " + ex.Message);
            }
                                if (vrc.WasSuccessful)
                                    ts.Complete();
                            }
                            catch (Exception ex)
                            {
                                // The exception is unwrapped first, so the type test below sees
                                // the underlying error rather than a wrapper.
                                ex = ex.GetActualException();
                                
                                // When the caller asks to swallow this case, the transaction is
                                // completed and null tells the caller attendance is not taken that
                                // day. Every other error is rethrown.
                                if (SwallowNotSet && ex is AttendanceIsNotTakenForThisDay)
                                {
                                    ts.Complete();
                                    return null;
                                }
                                else
                                    throw ex;
                            }
                        }
                    }
                }

                return attendances;
            }

            /// <summary>
            /// Adds an AttendeeID column filter to the given modifier, creating one when null, and
            /// runs the standard search. A modifier passed in by the caller is changed in place.
            /// </summary>
            public static PagedResult<Full> GetByAttendeeID(Guid AttendeeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AttendeeID", "System.Guid", AttendeeID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// The student's truant attendance records (Truancies tab): those whose arrival or
            /// departure status a truancy rule counts (the rule TruancyRuleID, or any), taken on a
            /// day of the term TermID when one is given. Each carries the punishments made from it;
            /// it is cleared when one of them clears the violation.
            /// </summary>
            public static PagedResult<Full> GetTruanciesForAttendee(Guid AttendeeID, Guid? TermID, bool? IsCleared, Guid? TruancyRuleID, QueryModifier modifier = null)
            {
                var term = TermID.HasValue ? Term.App.Get(TermID.Value) : null;
                using (var dc = NewDataContext)
                {
                    // Kept as a deferred query of the status IDs the chosen rule counts, or every
                    // rule when TruancyRuleID is null. It is cast to Guid? so Contains can compare
                    // it with the nullable status columns when it is composed into the query
                    // below.
                    var statuses = dc.tw_TruancyRuleJoinAttendanceStatus.Where(j => TruancyRuleID == null || j.TruancyRuleID == TruancyRuleID).Select(j => (Guid?)j.AttendanceStatusID);
                    var rows = search_query(dc).Where(a => a.AttendeeID == AttendeeID && (statuses.Contains(a.ArrivalStatusID) || statuses.Contains(a.DepartureStatusID))).ToList();
                    // The term filter runs in memory after ToList, because it parses the stored
                    // date strings with ToDateTime.
                    if (term != null)
                        rows = rows.Where(a => a.AttendedOn.ToDateTime().Date >= term.BeginDate.ToDateTime().Date && a.AttendedOn.ToDateTime().Date <= term.EndDate.ToDateTime().Date).ToList();

                    var ids = rows.Select(a => a.AttendanceID).ToList();
                    // Loads the punishments for all matched records in one query. They are then
                    // split per record in memory.
                    var punishments = (from j in dc.tw_AttendanceJoinPunishments
                                       where ids.Contains(j.AttendanceID)
                                       join p in dc.tw_Punishments on j.PunishmentID equals p.PunishmentID
                                       join t in dc.tw_PunishmentTypes on p.PunishmentTypeID equals t.PunishmentTypeID
                                       select new { j.AttendanceID, p.ClearsViolation, t.Title }).ToList();
                    foreach (var a in rows)
                    {
                        var mine = punishments.Where(x => x.AttendanceID == a.AttendanceID).ToList();
                        // For example, a record with punishments titled "Detention" (not clearing)
                        // and "Suspension" (clearing) becomes cleared, with the description
                        // "Detention, Suspension".
                        a.IsCleared = mine.Any(x => x.ClearsViolation);
                        a.PunishmentsDescription = string.Join(", ", mine.Select(x => x.Title));
                    }
                    // IsCleared is only known after the punishments are applied, so this filter
                    // also runs in memory.
                    if (IsCleared.HasValue)
                        rows = rows.Where(a => a.IsCleared == IsCleared.Value).ToList();

                    // Paging and the modifier's sorting and filters are applied to the in-memory
                    // list through AsQueryable.
                    return rows.AsQueryable().Apply(dc, modifier);
                }
            }

            /// <summary>
            /// Returns the occurrence's records in which an arrival or departure status has been
            /// set. Records with neither status are left out.
            /// </summary>
            public static PagedResult<Full> GetAttendanceRecordsWithStatusesForOccurrence(Guid OccurrenceID)
            {
                using (var dc = NewDataContext)
                {
                    return search_query(dc).Where(a => a.ParentID == OccurrenceID && (a.ArrivalStatusID != null || a.DepartureStatusID != null)).Apply(dc, null);
                }
            }

            /// <summary>
            /// Finds a "Parent" auto-set rule for an attendee from their school-day record in
            /// Today. It returns null when Today is empty, when the attendance itself is for a
            /// SchoolDay, when the type has no AttendanceTakenForTrait, or when nothing matches.
            /// </summary>
            public static AttendanceStatusGroupAutoSet GetAttendanceAutoSetFor(Guid AttendeeID, DateTime Date, int AttendanceForSystemClassID, List<AttendanceStatusGroupAutoSet.Full> AutoSets, List<Attendance.Full> Today)
            {
                using (var dc = NewDataContext)
                {
                    var sc_id = new SchoolDay().GetSystemClassId();
                    if (Today != null && Today.Count > 0 && AttendanceForSystemClassID != sc_id)
                    {
                        var type = SystemClass.App.GetType(AttendanceForSystemClassID);
                        // Creates an instance of the system class type, so the
                        // AttendanceTakenForTrait attached to it can be read.
                        var instance = TraitAttribute.CreateOn(typeof(AttendanceTakenForTrait), Activator.CreateInstance(type)) as AttendanceTakenForTrait;
                        if (instance != null)
                        {
                            // The lookup only runs when the trait lists types to check. Each type
                            // only has to create an IGalsanexPlatformObject, because the search
                            // below always looks at school-day records.
                            var cto = instance.NewAttendanceCheckThese;
                            if (cto != null && cto.Length > 0)
                            {
                                // loop through the explicitly stated "Types to check"
                                foreach (var ct in cto)
                                {
                                    var new_instance = Activator.CreateInstance(ct) as IGalsanexPlatformObject;
                                    if (new_instance != null)
                                    {
                                        // see if there is data there today
                                        var find = Today.Where(x => x.ParentSystemClassID == sc_id && x.AttendeeID == AttendeeID).FirstOrDefault();
                                        if (find != null)
                                        {
                                            // check parent checks for an arrival status autoset (only need to check parent)
                                            var parent_check = AutoSets.Where(x => x.OnType == "Parent" && x.AttendanceStatusID == find.ArrivalStatusID).FirstOrDefault();
                                            if (parent_check != null)
                                                return parent_check;

                                            parent_check = AutoSets.Where(x => x.OnType == "Parent" && x.AttendanceStatusID == find.DepartureStatusID).FirstOrDefault();
                                            if (parent_check != null)
                                                return parent_check;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }
            /// <summary>
            /// Updates each attendance in turn, clearing a time when its status's group hides
            /// times. It stops at the first failed update and commits only if all updates
            /// succeeded, so one failure rolls back the earlier updates too. A null list commits
            /// nothing and returns success.
            /// </summary>
            public static ValidationResultCollection SaveAttendance(List<Attendance> Attendances)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var vrc = ValidationResultCollection.Success;
                    if (Attendances != null)
                    { 
                        // Loads the groups once for the whole batch rather than per record.
                        var groups = AttendanceStatusGroup.App.SearchWithStatuses();
                        foreach (var attend in Attendances)
                        {
                            // clear times if we are not showing them
                            if (attend.ArrivalStatusID != null)
                            {
                                // Finds the group that owns the arrival status. If no group is
                                // found, the time is kept.
                                var group = groups.Where(x => x.AttendanceStatuses.Select(y => y.AttendanceStatusID).Contains(attend.ArrivalStatusID.Value)).FirstOrDefault();
                                if (group != null)
                                {
                                    if (!group.ShowTime)
                                        attend.ArrivalTime = null;
                                }
                            }
                            if (attend.DepartureStatusID != null)
                            {
                                var group = groups.Where(x => x.AttendanceStatuses.Select(y => y.AttendanceStatusID).Contains(attend.DepartureStatusID.Value)).FirstOrDefault();
                                if (group != null)
                                {
                                    if (!group.ShowTime)
                                        attend.DepartureTime = null;
                                }
                            }

                            // The results are accumulated, so the returned collection holds the
                            // failure that ended the loop.
                            vrc += Update(attend);
                            if (!vrc.WasSuccessful)
                                break;
                        }
                    }
                    if (vrc.WasSuccessful)
                        ts.Complete();
                    return vrc;
                }
            }
        }
        #endregion
    }
}
