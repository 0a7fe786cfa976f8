/*
 * Models a volunteer's work log against a signup: clock-in and clock-out times, minutes worked,
 * completion and excusal flags, and supervisor approval. Attributes on each property tell the
 * platform's generic data layer about keys, required fields, defaults for new records and display.
 * The nested Full type adds display and time-of-day fields, filled either by AdditionalSelections
 * or by GetFull and NewFull in App. App.Update is the central save path: it stamps the approver on
 * a new approval, merges dates with times of day, derives minutes, saves through the base CRUD
 * logic, then recalculates the signup's requirement time and completion. Approve saves through
 * Update, so the same steps run there.
 */
using System;
using Galsanex.Common.Lib;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Newtonsoft.Json;
using System.Data.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;
using Newtonsoft.Json.Converters;
using System.Transactions;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The names listed match the data properties declared below, from the key through Notes; the
	/// audit fields Created, CreatedBy, Modified and ModifiedBy are not in the list.
	/// </summary>
	[GenerateOrder(new[]
	{
	    "VolunteerWorkLogID",
	    "VolunteerSignupID",
	    "ClockedIn",
	    "ClockedOut",
	    "MinutesWorked",
	    "WorkCompleted",
	    "WorkExcused",
	    "SupervisorApproved",
	    "ApprovedBy",
	    "Notes"
	})]
	[VolunteerWorkLog.CascadingDelete]
	public class VolunteerWorkLog : GalsanexPlatformObject<VolunteerWorkLog, tw_VolunteerWorkLog>, IFilterable
	{
		// Each new record gets a fresh Guid as its key through NewValue.SpecialValue.NewGuid, and
		// the field is marked Hidden and Disabled.
		[PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Volunteer Work Log")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Hidden, Disabled]
		public Guid VolunteerWorkLogID { get; set; }

		// Required link to the owning signup, chosen from a select-only picklist; the ForeignKey
		// names VolunteerSignupTitle, the display property declared on Full. Update uses this id
		// after saving to recalculate the signup.
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.VolunteerSignup.VolunteerSignupPickList), Mode = PicklistMode.Selectonly)]
		[ForeignKey(typeof(VolunteerSignup), null, "VolunteerSignupTitle", "VolunteerSignup")]
		[IsRequired]
		[NiceName("Volunteer Signup")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid VolunteerSignupID { get; set; }

        // Only the date part is displayed; the time of day travels separately as
        // Full.ClockedInTime, and Update folds it back in with Combine before saving.
        [NiceName("Clocked In")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [DoNotConvertDateTime]
        public DateTime? ClockedIn { get; set; }

        [NiceName("Clocked Out")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [DoNotConvertDateTime]
        public DateTime? ClockedOut { get; set; }

		// Required, but Update fills it from the clock times only when work is completed and the
		// value given is 0, so a nonzero entry is kept as entered.
		[IsRequired]
		[NiceName("Minutes Worked")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int MinutesWorked { get; set; }

		[NiceName("Work Completed")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [BoolDisplay("Yes", "No")]
		[NewValue(false)]
		public bool WorkCompleted { get; set; }

		[NiceName("Work Excused")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [BoolDisplay("Yes", "No")]
		[NewValue(false)]
		public bool WorkExcused { get; set; }

		// Update records ApprovedBy only when this flag moves from false in the stored record to
		// true in the incoming changes.
		[NiceName("Approved?")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [NewValue(false)]
        [BoolDisplay("<span style=\"color:#080\">Yes</span>", "<span style=\"color: #800\">No</span>", "")]
		public bool SupervisorApproved { get; set; }

		// Holds the ProviderUserKey of the membership user who approved the log, set by Update or
		// Approve.
		[NiceName("Approved By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? ApprovedBy { get; set; }

		// Limited to 1000 characters, searchable, and defaulted to an empty string; Update also
		// replaces null with an empty string, and the picklist uses it as the item label.
		[NiceName("Notes")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[NewValue("")]
		public string Notes { get; set; }

		// Set to the current time when a record is created and shown down to seconds; it is
		// disabled for editing, as are the other audit fields below.
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTimeWithSeconds)]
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
		[NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTimeWithSeconds)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Disabled]
		public Guid? ModifiedBy { get; set; }

		public VolunteerWorkLog() {}
		public VolunteerWorkLog(tw_VolunteerWorkLog obj) : base(obj) {}
		// Every context made for this type gets a CommandTimeout of 36000 seconds, which is ten
		// hours.
		public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        // Returns a new context on each read, so each caller owns it and must dispose it, as
        // GetFilterCount and GetForPerson do with using.
        protected static PlatformDataContext NewDataContext
		{
			get { return new VolunteerWorkLog().GetDataContext() as PlatformDataContext; }
		}
		// Puts the id on a fresh modifier's FilterID, builds the search query, applies the
		// modifier and counts, all before the context is disposed at the end of the using block.
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
			QueryModifier modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using (PlatformDataContext ctx = NewDataContext)
            {
                IQueryable<VolunteerWorkLog.Full> query = VolunteerWorkLog.App.search_query(ctx, modifier);
                int result = query.Apply(ctx, modifier).Count();
				return result;
			}
		}
		public override int GetSystemClassId()
		{
			throw new Exception("The type VolunteerWorkLog does not have its SystemClassId set!");
		}
		
		// The name under which permissions for this type are looked up.
		public override string SecurableName { get { return "VolunteerWorkLog"; } }
		
		// Extended view of a work log used by App's read methods, carrying values not stored in
		// the log's own table.
		[XmlType("VolunteerWorkLogFull", Namespace = "https://schemas.example/schemas/VolunteerWorkLogFull")]
		public class Full : VolunteerWorkLog, IExtend <VolunteerWorkLog, VolunteerWorkLog.Full>
        {
			#region Generated Code
			public Full() { }
			/// <summary>
			/// Copies matching values from another object through ApplicationCommon.Apply; NewFull
			/// uses this to turn a new VolunteerWorkLog into a Full.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
			[DataField]
			[NiceName("Volunteer Signup")]
			public string VolunteerSignupTitle { get; set; }
            #endregion

            /// <summary>
            /// Time-of-day parts of ClockedIn and ClockedOut in the form ExtractTime returns and
            /// Combine takes; SetTimes fills them when loading and Update merges them back when
            /// saving.
            /// </summary>
            public int? ClockedInTime { get; set; }
            public int? ClockedOutTime { get; set; }
            /// <summary>
            /// ActivityTitle and the three minute totals are filled by NewFull and
            /// NewFullForComplete from the signup and its time slot.
            /// </summary>
            public string ActivityTitle { get; set; }
            public int MinutesRequired { get; set; }
            public int MinutesRemaining { get; set; }
            public int MinutesAlreadyWorked { get; set; }
            public string ApprovedByTitle { get; set; }

            /// <summary>
            /// PersonID, VolunteerTitle and SupervisorPersonID are filled by AdditionalSelections;
            /// ClockDate is filled by NewFull from the signup's occurrence.
            /// </summary>
            public Guid? VolunteerID { get; set; }
            public Guid? PersonID { get; set; }
            public Guid? ActivityID { get; set; }
            public string VolunteerTitle { get; set; }
            public string SupervisorTitle { get; set; }
            public Guid? SupervisorPersonID { get; set; }
            /// <summary>
            /// Set to true by NewFull and NewFullForComplete.
            /// </summary>
            public bool HasBeenSubmitted { get; set; }
            public DateTime? ClockDate { get; set; }
            public string FullTitle { get; set; }
        }

		// Static query and save operations for work logs, built on the generic CRUD logic.
		public class App : GalsanexCrudApplicationLogic <VolunteerWorkLog, tw_VolunteerWorkLog, VolunteerWorkLog.Full, Guid, VolunteerWorkLog.App> 
		{
            /// <summary>
            /// Adds a column filter on VolunteerSignupID to the given modifier, or a new one when
            /// null, then runs the standard Search.
            /// </summary>
            public static PagedResult<VolunteerWorkLog.Full> GetByVolunteerSignupID(Guid VolunteerSignupID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("VolunteerSignupID", typeof(Guid).ToString(), VolunteerSignupID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Creates an unsaved log with VolunteerSignupID already set alongside the NewValue
            /// defaults.
            /// </summary>
            public static VolunteerWorkLog NewWithVolunteerSignupID(Guid VolunteerSignupID)
            {
                VolunteerWorkLog log = New(new ParameterDictionary().AddTo("VolunteerSignupID", VolunteerSignupID));
                return log;
            }
            /// <summary>
            /// The volunteer's columns come through signup, then volunteer, then person, so they are
            /// filled only when that chain exists. GetForPerson filters on PersonID, which depends
            /// on this selection, as GetBySupervisorID does on SupervisorPersonID.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_VolunteerWorkLog, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                // Each key names a property on Full that receives the selected value; for example
                // a person with Lastname Smith and Firstname Jo gives VolunteerTitle "Smith, Jo".
                Dictionary<string, System.Linq.Expressions.Expression<Func<tw_VolunteerWorkLog, object>>> dic = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_VolunteerWorkLog, object>>>();
                dic.Add("PersonID", x => x.tw_VolunteerSignup.tw_Volunteer.PersonID);
                dic.Add("VolunteerTitle", x=> x.tw_VolunteerSignup.tw_Volunteer.tw_Person.Lastname + ", " + x.tw_VolunteerSignup.tw_Volunteer.tw_Person.Firstname);
                // The supervisor of the signup's activity.
                dic.Add("SupervisorPersonID", x => x.tw_VolunteerSignup.tw_ActivityTimeSlot.tw_Activity.SupervisorPersonID);
                return dic;
            }

            /// <summary>
            /// Calls the base GetFull explicitly, then splits ClockedIn and ClockedOut into their
            /// time-of-day fields; a missing record returns null without that step.
            /// </summary>
            public static VolunteerWorkLog.Full GetFull(Guid VolunteerWorkLogID)
            {
                VolunteerWorkLog.Full p = GalsanexCrudApplicationLogic<VolunteerWorkLog, tw_VolunteerWorkLog, VolunteerWorkLog.Full, Guid, VolunteerWorkLog.App>.GetFull(VolunteerWorkLogID);
                if (p != null)
                    SetTimes(p);
                return p;
            }
            /// <summary>
            /// Builds an unsaved Full prefilled from the signup: the activity title from its time
            /// slot, minute totals from SetMinutesPlaceholders, and clock date and times from its
            /// occurrence when it has one. An empty id throws; a signup that is not found leaves
            /// only the signup id and the defaults.
            /// </summary>
            public static VolunteerWorkLog.Full NewFull(Guid VolunteerSignupID)
            {
                if (VolunteerSignupID == Guid.Empty)
                    throw new Exception("VolunteerSignupID was not provided!  Can't get a new work log record.");
                VolunteerWorkLog.Full log = new VolunteerWorkLog.Full(NewWithVolunteerSignupID(VolunteerSignupID));
                VolunteerSignup.Full signup = GalsanexCrudApplicationLogic<VolunteerSignup, tw_VolunteerSignup, VolunteerSignup.Full, Guid, VolunteerSignup.App>.GetFull(VolunteerSignupID);
                if (signup != null)
                {
                    ActivityTimeSlot ts = GalsanexCrudApplicationLogic<ActivityTimeSlot, tw_ActivityTimeSlot, ActivityTimeSlot.Full, Guid, ActivityTimeSlot.App>.Get(signup.ActivityTimeSlotID);
                    if (ts != null)
                    {
                        log.ActivityTitle = ts.Title;
                    }
                    // SetMinutesPlaceholders fills the signup's minute totals before they are read
                    // into the log.
                    VolunteerSignup.App.SetMinutesPlaceholders(signup);
                    log.MinutesRemaining = signup.MinutesRemaining;
                    log.MinutesAlreadyWorked = signup.MinutesWorked;
                    log.MinutesWorked = signup.MinutesWorked;
                    log.HasBeenSubmitted = true;
                    if (signup.OccurrenceID.HasValue)
                    {
                        Occurrence occ = GalsanexCrudApplicationLogic<Occurrence, tw_Occurrence, Occurrence.Full, Guid, Occurrence.App>.Get(signup.OccurrenceID.Value);
                        if (occ != null)
                        {
                            //let's default the texts to meet the dates/times of the occurrence
                            DateTime begin = occ.BeginDateTime.NormalizeToClientTimezone();
                            DateTime end = occ.EndDateTime.NormalizeToClientTimezone();
                            // ClockDate takes the occurrence's begin, while the two time fields
                            // keep only the time of day of begin and end after conversion to the
                            // client's timezone.
                            log.ClockDate = begin;
                            log.ClockedInTime = begin.ExtractTime();
                            log.ClockedOutTime = end.ExtractTime();
                        }
                    }
                }
                return log;
            }
            /// <summary>
            /// Same prefill as NewFull except that no occurrence is read, so ClockDate and both
            /// time fields stay null.
            /// </summary>
            public static VolunteerWorkLog.Full NewFullForComplete(Guid VolunteerSignupID)
            {
                if (VolunteerSignupID == Guid.Empty)
                    throw new Exception("VolunteerSignupID was not provided!  Can't get a new work log record.");
                VolunteerWorkLog.Full log = new VolunteerWorkLog.Full(NewWithVolunteerSignupID(VolunteerSignupID));
                VolunteerSignup.Full signup = GalsanexCrudApplicationLogic<VolunteerSignup, tw_VolunteerSignup, VolunteerSignup.Full, Guid, VolunteerSignup.App>.GetFull(VolunteerSignupID);
                if (signup != null)
                {
                    ActivityTimeSlot ts = GalsanexCrudApplicationLogic<ActivityTimeSlot, tw_ActivityTimeSlot, ActivityTimeSlot.Full, Guid, ActivityTimeSlot.App>.Get(signup.ActivityTimeSlotID);
                    if (ts != null)
                    {
                        log.ActivityTitle = ts.Title;
                    }
                    VolunteerSignup.App.SetMinutesPlaceholders(signup);
                    log.MinutesRemaining = signup.MinutesRemaining;
                    log.MinutesAlreadyWorked = signup.MinutesWorked;
                    log.MinutesWorked = signup.MinutesWorked;
                    log.HasBeenSubmitted = true;
                }
                return log;

            }
            /// <summary>
            /// The logs of the activities the person supervises. The filter is added to the
            /// caller's modifier instance, just as in GetByVolunteerSignupID.
            /// </summary>
            public static PagedResult<VolunteerWorkLog.Full> GetBySupervisorID(Guid SupervisorID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("SupervisorPersonID", typeof(Guid).ToString(), SupervisorID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Turns the whole object into a dictionary and routes it through the dictionary
            /// Update, so approval, time merging and recalculation all apply.
            /// </summary>
            public static ValidationResultCollection Update(VolunteerWorkLog full)
            {
                return Update(full.VolunteerWorkLogID, new ParameterDictionary(full.AsDictionary()));
            }
            /// <summary>
            /// Restricts the search query to logs whose PersonID, from AdditionalSelections,
            /// matches, then applies the modifier; the modifier is passed on unchanged, null
            /// included.
            /// </summary>
            public static PagedResult<VolunteerWorkLog.Full> GetForPerson(Guid PersonID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = VolunteerWorkLog.NewDataContext)
                {
                    return search_query(ctx, modifier).Where(x=>x.PersonID == PersonID).Apply(ctx, modifier);
                }
            }
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;


                // Built from the changes alone, so any field missing from them keeps the Full
                // default; for example a missing SupervisorApproved reads as false.
                Full newstats = new Full();
                newstats.ApplyDictionary(Changes);
                
                
                // Reads the stored record to detect a change from unapproved to approved; that
                // change needs a logged-in user, and without one an exception result returns
                // before anything is saved.
                VolunteerWorkLog log = VolunteerWorkLog.App.Get(PrimaryKeyID);
                if (log != null && (!log.SupervisorApproved && newstats.SupervisorApproved))
                {
                    System.Web.Security.MembershipUser User = Galsanex.Common.Lib.PermissionHelper.GetUser();
                    if (User == null)
                        return ValidationResultCollection.CreateException("You must be logged-in to approve work logs!");
                    newstats.ApprovedBy = (Guid)User.ProviderUserKey;
                }

                // Each date is merged with its time of day only when both are present; otherwise
                // the date stays as given.
                if (newstats.ClockedIn.HasValue && newstats.ClockedInTime.HasValue)
                    newstats.ClockedIn = newstats.ClockedIn.Value.Combine(newstats.ClockedInTime.Value);
                if (newstats.ClockedOut.HasValue && newstats.ClockedOutTime.HasValue)
                    newstats.ClockedOut = newstats.ClockedOut.Value.Combine(newstats.ClockedOutTime.Value);
                // Example: ClockedIn 09:00 and ClockedOut 11:30 on the same day give a span of 150
                // minutes; the int cast drops any part minute, so 90.5 minutes becomes 90.
                if(newstats.WorkCompleted && newstats.ClockedOut.HasValue && newstats.ClockedIn.HasValue && newstats.MinutesWorked == 0)
                {
                    TimeSpan ts = newstats.ClockedOut.Value - newstats.ClockedIn.Value;
                    newstats.MinutesWorked = (int)ts.TotalMinutes;
                }
                newstats.Notes = newstats.Notes ?? "";
                // The base Update receives the adjusted values from newstats, not the original
                // Changes.
                ParameterDictionary full = new ParameterDictionary(newstats.AsDictionary());
                full.RemoveModifiables();
                results += GalsanexCrudApplicationLogic<VolunteerWorkLog, tw_VolunteerWorkLog, VolunteerWorkLog.Full, Guid, VolunteerWorkLog.App>.Update(PrimaryKeyID, full);
                // The requirement time is recalculated only after a successful save and only when
                // the signup has a VolunteerWorkRequirementID.
                if (results.WasSuccessful)
                {
                    VolunteerSignup signup = VolunteerSignup.App.Get(newstats.VolunteerSignupID);
                    if(signup != null && signup.VolunteerWorkRequirementID.HasValue)
                    {
                        VolunteerWorkRequirement.App.RecalculateTime(signup.VolunteerWorkRequirementID.Value);
                    }
                }
                // Runs whether or not the save succeeded, for the signup id carried in the
                // changes.
                VolunteerSignup.App.RecalcComplete(newstats.VolunteerSignupID);
                return results;
            }

            /// <summary>
            /// Approves with no explicit user, so the logged-in user is looked up.
            /// </summary>
            public static ValidationResultCollection Approve(Guid VolunteerWorkLogID) => Approve(VolunteerWorkLogID, null);
            /// <summary>
            /// Throws when the log does not exist; an already approved log returns Success
            /// unchanged. Otherwise the approver is the given user or else the logged-in user, with
            /// an exception when neither exists, and the log is saved through Update.
            /// </summary>
            public static ValidationResultCollection Approve(Guid VolunteerWorkLogID, Guid? UserID)
            {
                VolunteerWorkLog log = VolunteerWorkLog.App.Get(VolunteerWorkLogID);
                if (log == null) throw new Exception("The work log being approved does not exist!");
                if(!log.SupervisorApproved)
                {
                    log.SupervisorApproved = true;
                    //determine the user
                    if(!UserID.HasValue)
                    {
                        System.Web.Security.MembershipUser User = Galsanex.Common.Lib.PermissionHelper.GetUser();
                        if (User != null)
                            UserID = (Guid)User.ProviderUserKey;
                    }
                    if (!UserID.HasValue)
                        throw new Exception("A User must be present when approving Volunteer Work Logs, but none was supplied or found.");
                    log.ApprovedBy = UserID.Value;
                    return Update(log);

                }
                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Fills each time-of-day field only when its date is present, leaving the other null.
            /// </summary>
            private static void SetTimes(Full log)
            {
                if (log.ClockedIn.HasValue)
                    log.ClockedInTime = log.ClockedIn.Value.ExtractTime();
                if (log.ClockedOut.HasValue)
                    log.ClockedOutTime = log.ClockedOut.Value.ExtractTime();
            }
		}
		// Holds no members.
		public class SystemFilters
		{}
        
        // Runs before a work log is deleted and returns the results that decide whether deletion
        // goes ahead.
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Anything that is not a VolunteerWorkLog returns success at once; otherwise the work
            /// runs inside a read-committed transaction scope that is completed only when the
            /// results are successful.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                VolunteerWorkLog obj = to_delete as VolunteerWorkLog;
                if (obj == null) return results;
                using (TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string cascadingdeleteTitles = "";
                    if(!String.IsNullOrEmpty(cascadingdeleteTitles) && results.WasSuccessful)
                        results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult
                        {
                            ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + cascadingdeleteTitles
                        });
                    if (results.WasSuccessful)ts.Complete();
                    return results;
                }
            }
        }
        // Supplies picklist entries for work logs, labelled by Notes with the log id as the value.
        public class VolunteerWorkLogPickList : PickList
		{
			/// <summary>
			/// Searches all logs sorted by Notes; when there are none, it returns a single "None to
			/// display" item whose value is null.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Notes");
				PagedResult<Full> all = null;
				bool fake = true;
				if (fake) all = VolunteerWorkLog.App.Search(modifier);
				if (all == null || all.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}
				foreach (Full obj in all)
				{
					items.Add(new PickListItem(obj.Notes.ToString(), obj.VolunteerWorkLogID.ToString()));
				}
				return items;
			}
			/// <summary>
			/// The setter ignores any assignment, so the type is always VolunteerWorkLog.
			/// </summary>
			public override Type OperatingOnType
			{
				get { return typeof(VolunteerWorkLog); }
				set {}
			}
			/// <summary>
			/// Points the picklist's finder at VolunteerWorkLogView.
			/// </summary>
			public override Type FinderType
			{
				get { return typeof(Galsanex.Platform.Application.Views.VolunteerWorkLogView); }
			}
		}
	}
}
