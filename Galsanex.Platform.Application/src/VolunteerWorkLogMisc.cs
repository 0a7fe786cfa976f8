/*
 * Stores and edits volunteer work-log entries, each a row that ties a volunteer to clock-in and
 * clock-out times, an optional activity category and volunteer event, minutes worked and approval
 * flags. The nested App class wraps the generic CRUD logic: its search helpers add column filters,
 * its Update and UI save path keep MinutesWorked in step with the clock times, and its read paths
 * fill display strings on the Full type. Times are kept in stored form and converted to and from
 * the client timezone only at the UI boundary. A picklist and a cascading-delete hook plug the
 * type into the shared framework.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Transactions;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.ClientSettings;

    /// <summary>
    /// Points the framework at the nested CascadingDelete class, whose OnBeforeDelete runs before a
    /// record of this type is removed.
    /// </summary>
    [VolunteerWorkLogMisc.CascadingDelete]
    public class VolunteerWorkLogMisc : GalsanexPlatformObject<VolunteerWorkLogMisc, Data.tw_VolunteerWorkLogMisc>
    {
        #region tw_VolunteerWorkLogMisc

        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
        [NiceName("Volunteer Work Log Misc")]
        [Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public System.Guid VolunteerWorkLogMiscID { get; set; }

        [PicklistField(PicklistName = typeof(Volunteer.VolunteerPickList), Mode = PicklistMode.Key)]
        [ForeignKey(typeof(Volunteer), null, "VolunteerTitle", "Volunteer"), IsRequired]
        [NiceName("Volunteer")]
        [Sortable, DataField, DoNotEncode]
        public System.Guid VolunteerID { get; set; }

        [PicklistField(PicklistName = typeof(ActivityType.ActivityTypePickList), Mode = PicklistMode.Key)]
        [ForeignKey(typeof(ActivityType), "Title", "ActivityTypeTitle", "Activity Category")]
        [NiceName("Activity Category")]
        [Sortable, DataField, DoNotEncode]
        public System.Guid? ActivityTypeID { get; set; }

        [NiceName("Clocked In")]
        [Sortable, DataField, DoNotEncode, ManagedDateTime, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public Nullable<System.DateTime> ClockedIn { get; set; }

        [NiceName("Clocked Out")]
        [Sortable, DataField, DoNotEncode, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), ManagedDateTime]
        public Nullable<System.DateTime> ClockedOut { get; set; }

        /// <summary>
        /// Required and non-nullable, so it holds 0 rather than null when no duration is known;
        /// App.Update and PerformUpdateForUI overwrite it from the clock times whenever both are
        /// set.
        /// </summary>
        [NiceName("Minutes Worked")]
        [Sortable, DataField, DoNotEncode, IsRequired]
        public Int32 MinutesWorked { get; set; }

        /// <summary>
        /// Both this flag and WorkExcused start as true on new records, while SupervisorApproved
        /// starts as false unless the auto-approve client setting flips it on save.
        /// </summary>
        [NiceName("Work Completed")]
        [Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true), IsRequired]
        public bool WorkCompleted { get; set; }

        [NiceName("Work Excused")]
        [Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true), IsRequired]
        public bool WorkExcused { get; set; }

        [NiceName("Supervisor Approved")]
        [Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false), IsRequired]
        public bool SupervisorApproved { get; set; }

        /// <summary>
        /// Holds a person key; the readable name shown beside it comes from the ApprovedByTitle
        /// selection built in App.AdditionalSelections.
        /// </summary>
        [NiceName("Approved By")]
        [Sortable, DataField, DoNotEncode]
        [PicklistField(JITDisplayPropertyName = "ApprovedByTitle", Mode = PicklistMode.KeyAndDisplay, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), DisableFinder = true, TurnOffTypeAhead = true, AllowNew = false)]
        public Guid? ApprovedBy { get; set; }

        [NiceName("Notes")]
        [Sortable, DataField, DoNotEncode, Searchable, StringLength(1000), NewValue("")]
        public string Notes { get; set; }

        [NiceName("Created"), DoNotEncode, DataField, Sortable, Disabled, NewValue(NewValue.SpecialValue.Now), IsRequired]
        public System.DateTime Created { get; set; }

        [NiceName("Created By"), DoNotEncode, DataField, Sortable, Disabled]
        public System.Guid? CreatedBy { get; set; }

        [NiceName("Modified"), DoNotEncode, DataField, Sortable, Disabled, NewValue(NewValue.SpecialValue.Now), IsRequired]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By"), DoNotEncode, DataField, Sortable, Disabled]
        public System.Guid? ModifiedBy { get; set; }

        [PicklistField(PicklistName = typeof(VolunteerEvent.VolunteerEventPickList), Mode = PicklistMode.Key)]
        [ForeignKey(typeof(VolunteerEvent), "Title", "VolunteerEventTitle", "Volunteer Event")]
        [NiceName("Volunteer Event")]
        [Sortable, DataField, DoNotEncode]
        public System.Guid? VolunteerEventID { get; set; }

        #endregion tw_VolunteerWorkLogMisc

        #region construction and data context retrieval

        public VolunteerWorkLogMisc() { }

        public VolunteerWorkLogMisc(Data.tw_VolunteerWorkLogMisc obj)
            : base(obj) { }

        /// <summary>
        /// Every call builds a fresh PlatformDataContext from this object's connection string, so
        /// the caller owns it and must dispose it.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            var ctx = new Data.PlatformDataContext(this.GetConnectionString());

            // DataContext.CommandTimeout is in seconds, so 36000 lets a single query run for up to
            // ten hours before it times out.
            ctx.CommandTimeout = 36000;

            return ctx;
        }

        /// <summary>
        /// Each read creates a new context through a throwaway instance;
        /// GetMiscWorkedSinceForLoggedIn wraps it in a using block so it is disposed.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get { return new VolunteerWorkLogMisc().GetDataContext() as Data.PlatformDataContext; }
        }

        #endregion construction and data context retrieval

        #region Identification

        /// <summary>
        /// Callers asking this type for a system class id always get an exception instead of a
        /// number.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type VolunteerWorkLogMisc does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "VolunteerWorkLogMisc"; } }

        #endregion Identification

        #region Internal Application Logic

        /// <summary>
        /// Static entry points for reading and saving work-log entries, built on the generic CRUD
        /// logic keyed by Guid and returning Full objects for reads.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<VolunteerWorkLogMisc, Data.tw_VolunteerWorkLogMisc, VolunteerWorkLogMisc.Full, System.Guid, App>
        {
            #region Search methods

            /// <summary>
            /// Searches VolunteerWorkLogMiscs based on a specific ActivityTypeID
            /// </summary>
            /// <param name="ActivityTypeID"></param>
            /// <param name="modifier">The query modifier - sorting, paging, etc</param>
            /// <returns>List of VolunteerWorkLogMisc objects (full) based on the search or none if nothing matches</returns>
            public static PagedResult<VolunteerWorkLogMisc.Full> GetByActivityTypeID(System.Guid ActivityTypeID, QueryModifier modifier = null)
            {
                // A caller-supplied modifier is changed in place, so the ActivityTypeID filter
                // stays on it after the call and stacks with any filters already present.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ActivityTypeID", "System.Guid", ActivityTypeID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new VolunteerWorkLogMisc object with a specific ActivityTypeID  (NOTE: Not saved until Insert() is called)
            /// </summary>
            /// <param name="ActivityTypeID"></param>
            /// <returns>A new VolunteerWorkLogMisc object with the ActivityTypeID preset</returns>
            public static VolunteerWorkLogMisc NewWithActivityTypeID(System.Guid ActivityTypeID)
            {
                VolunteerWorkLogMisc obj;
                // Only ActivityTypeID is preset; the other fields take their attribute defaults,
                // and nothing is written until the object is saved.
                obj = New(new ParameterDictionary().AddTo("ActivityTypeID", ActivityTypeID));
                return obj;
            }

            /// <summary>
            /// Searches VolunteerWorkLogMiscs based on a specific VolunteerID
            /// </summary>
            /// <param name="VolunteerID"></param>
            /// <param name="modifier">The query modifier - sorting, paging, etc</param>
            /// <returns>List of VolunteerWorkLogMisc objects (full) based on the search or none if nothing matches</returns>
            public static PagedResult<VolunteerWorkLogMisc.Full> GetByVolunteerID(System.Guid VolunteerID, QueryModifier modifier = null)
            {
                // As with the activity search, the VolunteerID filter is appended to the caller's
                // modifier rather than to a copy.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("VolunteerID", "System.Guid", VolunteerID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new VolunteerWorkLogMisc object with a specific VolunteerID  (NOTE: Not saved until Insert() is called)
            /// </summary>
            /// <param name="VolunteerID"></param>
            /// <returns>A new VolunteerWorkLogMisc object with the VolunteerID preset</returns>
            public static VolunteerWorkLogMisc NewWithVolunteerID(System.Guid VolunteerID)
            {
                VolunteerWorkLogMisc obj;
                obj = New(new ParameterDictionary().AddTo("VolunteerID", VolunteerID));
                return obj;
            }

            /// <summary>
            /// Searches VolunteerWorkLogMiscs based on a specific VolunteerEventID
            /// </summary>
            /// <param name="VolunteerEventID"></param>
            /// <param name="modifier">The query modifier - sorting, paging, etc</param>
            /// <returns>List of VolunteerWorkLogMisc objects (full) based on the search or none if nothing matches</returns>
            public static PagedResult<VolunteerWorkLogMisc.Full> GetByVolunteerEventID(System.Guid VolunteerEventID, QueryModifier modifier = null)
            {
                // Filters by event using the Guid's string form, the same way as the other two
                // search helpers.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("VolunteerEventID", "System.Guid", VolunteerEventID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new VolunteerWorkLogMisc object with a specific VolunteerEventID  (NOTE: Not saved until Insert() is called)
            /// </summary>
            /// <param name="VolunteerEventID"></param>
            /// <returns>A new VolunteerWorkLogMisc object with the VolunteerEventID preset</returns>
            public static VolunteerWorkLogMisc NewWithVolunteerEventID(System.Guid VolunteerEventID)
            {
                VolunteerWorkLogMisc obj;
                obj = New(new ParameterDictionary().AddTo("VolunteerEventID", VolunteerEventID));
                return obj;
            }

            #endregion Search methods

            /// <summary>
            /// Extra computed columns for search queries, keyed by the names of the matching Full
            /// properties so each value lands in the property of the same name.
            /// </summary>
            public override System.Collections.Generic.Dictionary<string, Expression<Func<Data.tw_VolunteerWorkLogMisc, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var d = new System.Collections.Generic.Dictionary<string, Expression<Func<Data.tw_VolunteerWorkLogMisc, object>>>();
                // Joins through the volunteer to the person row and joins first and last name with
                // one space.
                d.Add("SearchName", v => v.tw_Volunteer.tw_Person.Firstname + " " + v.tw_Volunteer.tw_Person.Lastname);
                // Runs as a subquery against the person table; FirstOrDefault leaves
                // ApprovedByTitle null when ApprovedBy is null or matches no person.
                d.Add("ApprovedByTitle", v => Context.GetTable<Data.tw_Person>().Where(p => p.PersonID == v.ApprovedBy).Select(p => p.Firstname + " " + p.Lastname).FirstOrDefault());

                return d;
            }

            #region Overridden methods

            /// <summary>
            /// Saves field changes through the base CRUD Update, then, only if that succeeded,
            /// reloads the row and recomputes MinutesWorked from the saved clock times.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection Update(System.Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var validate = GalsanexCrudApplicationLogic<VolunteerWorkLogMisc, Data.tw_VolunteerWorkLogMisc, VolunteerWorkLogMisc.Full, Guid, App>.Update(PrimaryKeyID, Changes);
                if (validate.WasSuccessful)
                {
                    // The record is reloaded so the check uses the values as saved, including
                    // clock times that this change did not touch.
                    var obj = Get(PrimaryKeyID);
                    if(obj.ClockedIn.HasValue && obj.ClockedOut.HasValue)
                    {
                        // Convert.ToInt32 rounds the double to the nearest whole minute (halves go
                        // to the even number); 09:00 to 10:30 gives 90.
                        var minutes = Convert.ToInt32((obj.ClockedOut.Value - obj.ClockedIn.Value).TotalMinutes);
                        // A second save happens only when the stored minutes disagree with the
                        // clock span, so an unchanged entry costs no extra write.
                        if(obj.MinutesWorked != minutes)
                        {
                            obj.MinutesWorked = minutes;
                            // With one argument this binds to an inherited Update overload, not
                            // this method; its result is discarded and the first validation result
                            // is returned.
                            Update(obj);
                        }
                    }
                }
                return validate;
            }

            /// <summary>
            /// Hides the base GetFull to add a display line showing the client-local date of the
            /// clock-in and the time worked.
            /// </summary>
            public new static VolunteerWorkLogMisc.Full GetFull(System.Guid PrimaryKeyID)
            {
                var log = GalsanexCrudApplicationLogic<VolunteerWorkLogMisc, Data.tw_VolunteerWorkLogMisc, VolunteerWorkLogMisc.Full, Guid, App>.GetFull(PrimaryKeyID);
                // The guard covers a missing record and entries without both clock times, which
                // come back with MinutesWorkedDisplay left unset.
                if (log != null && log.ClockedIn.HasValue && log.ClockedOut.HasValue)
                {
                    var date = ClientSettingsHelper.NormalizeToClientTimezone(log.ClockedIn.Value);
                    // Uses the span between the clock times rather than the stored MinutesWorked,
                    // formats the date with the short "d" pattern and wraps it in bold HTML tags.
                    log.MinutesWorkedDisplay = $"<b>{date:d}</b>: {DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(Convert.ToInt32((log.ClockedOut.Value - log.ClockedIn.Value).TotalMinutes))} worked";
                }
                return log;
            }

            /// <summary>
            /// Returns null, not an empty list, when no volunteer is logged in; otherwise lists
            /// that volunteer's entries clocked out after StartDate, with display strings filled
            /// in.
            /// </summary>
            public static System.Collections.Generic.List<VolunteerWorkLogMisc.Full> GetMiscWorkedSinceForLoggedIn(DateTime StartDate)
            {
                List<Full> log = null;
                var volunteer = Volunteer.App.GetLoggedIn();
                if (volunteer != null)
                {
                    using (var ctx = NewDataContext)
                    {
                        // Entries whose ClockedOut is null fail the greater-than test and are left
                        // out.
                        var results = from v in search_query(ctx, null)
                                      where v.VolunteerID == volunteer.VolunteerID
                                      && v.ClockedOut > StartDate
                                      select v;

                        log = results.ToList();

                        foreach (var item in log)
                        {
                            // Unlike GetFull, this display uses the stored MinutesWorked value.
                            item.MinutesWorkedDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(item.MinutesWorked);
                            // The general "g" pattern in client time is lowercased, so an "PM"
                            // marker shows as "pm".
                            if (item.ClockedIn.HasValue)
                                item.ClockedInDisplay = $"{ClientSettingsHelper.NormalizeToClientTimezone((DateTime)item.ClockedIn):g}".ToLower();
                            if (item.ClockedOut.HasValue)
                                item.ClockedOutDisplay = $"{ClientSettingsHelper.NormalizeToClientTimezone((DateTime)item.ClockedOut):g}".ToLower();
                        }
                    }
                }
                return log;
            }

            /// <summary>
            /// Validates and saves a work-log entry posted from the UI for the given volunteer,
            /// supporting either explicit clock times or a plain hours-and-minutes duration.
            /// </summary>
            public static ValidationResultCollection PerformUpdateForUI(Guid VolunteerID, ParameterDictionary p)
            {
                var results = ValidationResultCollection.Success;

                var timeSelectorChoice = p.GetValueOr<string>("Choice");
                if (string.IsNullOrEmpty(timeSelectorChoice))
                {
                    // An empty Choice stops at once, so no other field errors are reported
                    // alongside it.
                    results.AddResult("Choice", "Please choose which type of Time entry to use.");
                    return results;
                }
                var clockDate = p.GetValueOr<DateTime?>("ClockDate");
                int? clockedIn = p.GetValueOr<int?>("ClockedInTime");
                int? clockedOut = p.GetValueOr<int?>("ClockedOutTime");
                var volunteerWorkLogId = p.GetValueOr<Guid?>("VolunteerWorkLogID");
                // Notes defaults to the empty string rather than null when it is not posted.
                var notes = p.GetValueOr<string>("Notes", "");
                int? hours = p.GetValueOr<int?>("Hours");
                int? minutes = p.GetValueOr<int?>("Minutes");
                Guid? activityTypeId = p.GetValueOr<Guid?>("ActivityTypeID");
                Guid? volunteerEventId = p.GetValueOr<Guid?>("VolunteerEventID");

                //Validate common logic 
                if (!clockDate.HasValue) results.AddResult(ValidationResult.InvalidField("ClockDate", "Please provide a date the work occurred on."));

                //Validate the Specific/Manual entry version
                if (timeSelectorChoice == "Specific")
                {
                    // In Specific mode any posted duration is dropped and both clock times become
                    // required.
                    hours = null;
                    minutes = null;
                    if (!clockedIn.HasValue) results.AddResult(ValidationResult.InvalidField("ClockedInTime", "Please indicate the time you starting working."));
                    if (!clockedOut.HasValue) results.AddResult(ValidationResult.InvalidField("ClockedOutTime", "Please indicate the time you stopped working."));
                }
                else if (timeSelectorChoice == "Non")
                {
                    // In Non mode posted clock times are dropped; missing hours or minutes count
                    // as zero, and both zero is rejected.
                    clockedIn = null;
                    clockedOut = null;

                    hours = hours ?? 0;
                    minutes = minutes ?? 0;

                    if (hours == 0 && minutes == 0)
                    {
                        results.AddResult(ValidationResult.InvalidField("Hours", "Please enter Hours and Minutes worked, greater than zero!"));
                    }
                    else
                    {
                        // The duration becomes a pair of clock values starting at 0: 2 hours and
                        // 15 minutes gives 2 * 100 + 15 = 215 as the clock-out value.
                        clockedIn = 0;
                        clockedOut = (hours * 100) + minutes;
                    }
                }

                // Returns all collected field errors together; with any other Choice value neither
                // branch runs and the posted clock times are used as they are.
                if (!results.WasSuccessful)
                {
                    return results;
                }

                var obj = NewWithVolunteerID(VolunteerID);
                obj.ActivityTypeID = activityTypeId;
                // Takes the ID from the posted data when present so the save targets that record;
                // otherwise a new Guid is generated.
                obj.VolunteerWorkLogMiscID = p.GetValueOr<Guid>("VolunteerWorkLogMiscID", Guid.NewGuid());
                obj.ApprovedBy = p.GetValueOr<Guid?>("ApprovedBy");

                // When the client auto-approve setting is on, the entry is marked approved on
                // save; otherwise it keeps the SupervisorApproved default.
                var autoApproveWorkLogs = ClientSettingBase<bool, VolunteerAutoApproveWorkLogs>.GetValue();
                if (autoApproveWorkLogs)
                    obj.SupervisorApproved = true;

                if (clockDate.HasValue)
                {
                    // Both times start from midnight of the chosen date, so a missing time value
                    // stays at midnight.
                    var clockedInDateTime = new DateTime(clockDate.Value.Year, clockDate.Value.Month, clockDate.Value.Day);
                    if (clockedIn.HasValue) clockedInDateTime = DateTimeHelper.ChangeTime(clockedInDateTime, clockedIn.Value);

                    var clockedOutDateTime = new DateTime(clockDate.Value.Year, clockDate.Value.Month, clockDate.Value.Day);
                    if (clockedOut.HasValue) clockedOutDateTime = DateTimeHelper.ChangeTime(clockedOutDateTime, clockedOut.Value);

                    // The order check is done on the client-local times before conversion, and
                    // returns an exception result instead of saving.
                    if (clockedInDateTime > clockedOutDateTime) return ValidationResultCollection.CreateException("The clocked IN time cannot be after the clocked OUT time.");

                    // Converts both times from client-local to stored form after the check, so
                    // ClockedIn and ClockedOut are saved in the same form App.Update compares.
                    clockedInDateTime = ClientSettingsHelper.NormalizeFromClientTimezone(clockedInDateTime);
                    clockedOutDateTime = ClientSettingsHelper.NormalizeFromClientTimezone(clockedOutDateTime);

                    obj.ClockedIn = clockedInDateTime;
                    obj.ClockedOut = clockedOutDateTime;
                    // The (int) cast truncates partial minutes, unlike the rounding in App.Update,
                    // which can later adjust this value by one.
                    obj.MinutesWorked = (int)(clockedOutDateTime - clockedInDateTime).TotalMinutes;
                    obj.WorkCompleted = true;
                    obj.Notes = notes;
                }

                // An event link is only set when posted, so an absent value leaves
                // VolunteerEventID null.
                if (volunteerEventId.HasValue) obj.VolunteerEventID = volunteerEventId.Value;

                // Calls the base Update explicitly to bypass the hiding overload above, so
                // MinutesWorked is saved exactly as computed here.
                var result = GalsanexCrudApplicationLogic<VolunteerWorkLogMisc, Data.tw_VolunteerWorkLogMisc, Full, Guid, App>.Update(obj);

                // Only a successful save gets the friendly message; failures return the base
                // validation messages unchanged.
                if (result.WasSuccessful) result.Message = "Your work log was saved successfully.";

                return result;
            }

            #endregion Overridden methods
        }

        #endregion Internal Application Logic

        #region External Facing Lists and Objects

        [System.Xml.Serialization.XmlType("VolunteerWorkLogMiscFull", Namespace = "https://schemas.example/schemas/VolunteerWorkLogMiscFull")]
        public class Full : VolunteerWorkLogMisc, IExtend<VolunteerWorkLogMisc, Full>
        {
            public Full() { }

            public Full(object obj)
            {
                // Copies matching values from the given object onto this instance through the
                // shared Apply helper.
                ApplicationCommon.Apply(this, obj);
            }

            public Full(Object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #region Additional Properties

            [DataField, NiceName("Activity Type")]
            public string ActivityTypeTitle { get; set; }

            [DataField, NiceName("Volunteer")]
            public string VolunteerTitle { get; set; }

            [DataField, NiceName("Volunteer Event")]
            public string VolunteerEventTitle { get; set; }

            /// <summary>
            /// These values are not data fields; they are filled from AdditionalSelections or by
            /// the App read methods.
            /// </summary>
            public string ApprovedByTitle { get; set; }
            public string SearchName { get; set; }

            public string MinutesWorkedDisplay { get; set; }

            public string ClockedInDisplay { get; set; }

            public string ClockedOutDisplay { get; set; }
            #endregion
        }

        #endregion External Facing Lists and Objects

        #region Picklists

        /// <summary>
        /// This picklist represents VolunteerWorkLogMisc objects.
        /// </summary>
        public class VolunteerWorkLogMiscPickList : PickList
        {
            /// <summary>
            /// Gets a List of PickListItems representing VolunteerWorkLogMisc objects.
            /// Can be supplied a key-value pair of VolunteerWorkLogMisc-fieldnames and
            /// the values that those fields must match.  If no keys are provided,
            /// all VolunteerWorkLogMisc objects are returned.
            /// </summary>
            /// <param name="key">A ParameterDictionary of field filters that must
            /// be matched when returning the PickListItems.</param>
            /// <returns>A List of PickListItems matching the filter criteria.</returns>
            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                // Builds picklist entries labelled by Notes and valued by the record ID,
                // optionally narrowed to one volunteer.
                List<PickListItem> items = new List<PickListItem>();
                // Sorts by Notes by default, so entries appear in the same order as their labels.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Notes");

                var domainObjs = (PagedResult<VolunteerWorkLogMisc.Full>)null;

                bool SearchingForVolunteerWorkLogMiscs = true;

                //Determine if we are working with a parameter
                //dictionary meaning that we are working with a specific
                //VolunteerID.
                var Filters = key as ParameterDictionary ?? new ParameterDictionary();

                if (Filters.ContainsKey("VolunteerID"))
                {
                    var v = Filters["VolunteerID"];
                    // A null VolunteerID value is ignored, so the list is not narrowed.
                    if (v != null) modifier.AddSearch("VolunteerID", v.ToString());
                }

                if (SearchingForVolunteerWorkLogMiscs) domainObjs = VolunteerWorkLogMisc.App.Search(modifier);

                if (domainObjs == null || domainObjs.TotalRecords == 0)
                {
                    // An empty result gives a single placeholder item with a null value instead of
                    // an empty list.
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }

                foreach (VolunteerWorkLogMisc.Full domainObj in domainObjs)
                    items.Add(new PickListItem(Convert.ToString(domainObj.Notes), Convert.ToString(domainObj.VolunteerWorkLogMiscID)));

                return items;
            }

            /// <summary>
            /// The setter ignores assigned values, so the picklist always reports this type.
            /// </summary>
            public override System.Type OperatingOnType
            {
                get
                {
                    return typeof(VolunteerWorkLogMisc);
                }
                set { }
            }

            public override Type FinderType
            {
                // Names the view the framework opens when a user searches for an item from this
                // picklist.
                get { return typeof (Views.VolunteerWorkLogMiscView); }
            }
        }

        #endregion Picklists

        #region System Filters

        public class SystemFilters
        {
        }

        #endregion System Filters

        #region Cascading Delete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a delete inside a read-committed transaction; anything other than a
            /// work-log entry passes straight through with a success result.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var result = ValidationResultCollection.Success;

                var itemToDelete = to_delete as VolunteerWorkLogMisc;
                if (itemToDelete == null) return result;

                using (TransactionScope tran = TransactionHelper.NewReadCommitted())
                {
                    var constraints = string.Empty;

                    // A confirmation prompt listing the constraints is added only when constraints
                    // text is present and nothing has failed yet.
                    if (!string.IsNullOrEmpty(constraints) && result.WasSuccessful)
                    {
                        result.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = $"Are you sure you want to delete this record?<br/><br/>{constraints}"
                        });
                    }

                    // The transaction is completed only on success; otherwise disposing the scope
                    // rolls back any work done inside it.
                    if (result.WasSuccessful) tran.Complete();

                    return result;
                }
            }
        }

        #endregion
    }
}
