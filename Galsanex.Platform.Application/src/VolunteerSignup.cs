/*
 * Persists a volunteer's signup as a tw_VolunteerSignup row and supplies the queries and actions
 * around it. The App class extends the standard search with AdditionalSelections, so every Full
 * result also carries joined fields such as PersonID, activity details, occurrence times and the
 * summed MinutesWorked, and most finders filter on those joined fields. Completion depends on a
 * fixed call order: RecalcComplete loads the Full record, SetMinutesPlaceholders sums the work
 * logs, and only a change in completion state is written back through Update. Each helper opens
 * its own data context and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// A volunteer's signup for an activity time slot: either a number of blocks of a non-scheduled
	/// slot, or one occurrence of a scheduled slot. Work logs are entered against it, and it is
	/// complete once the logged minutes reach NumberOfMinutes.
	/// </summary>
	[GenerateOrder(new[]
	{
		"VolunteerSignupID",
		"VolunteerID",
		"VolunteerWorkRequirementID",
		"ActivityTimeSlotID",
		"OccurrenceID",
		"NumberOfBlocks",
		"NumberOfMinutes",
		"CompletedOn",
		"ExcusedOn",
		"WithdrawnOn",
		"Notes"
	})]
	public partial class VolunteerSignup : GalsanexPlatformObject<VolunteerSignup, tw_VolunteerSignup>, IFilterable, ITitleExpression<tw_VolunteerSignup>
	{
		// A new Guid is assigned when the record is created; the field is hidden and not editable.
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Volunteer Signup")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden, Disabled]
		public Guid VolunteerSignupID { get; set; }

		// Shown through VolunteerTitle, which the Full type exposes as a joined title.
		[PicklistField(PicklistName = typeof(Volunteer.VolunteerPickList), Mode = PicklistMode.Combo)]
		[ForeignKey(typeof(Volunteer), null, "VolunteerTitle", "Volunteer")]
		[IsRequired]
		[NiceName("Volunteer")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid VolunteerID { get; set; }

		// Nullable, so a signup can exist without a work requirement.
		[PicklistField(PicklistName = typeof(VolunteerWorkRequirement.VolunteerWorkRequirementPickList), Mode = PicklistMode.Combo)]
		[ForeignKey(typeof(VolunteerWorkRequirement), "Notes", "VolunteerWorkRequirementTitle", "VolunteerWorkRequirement")]
		[NiceName("Volunteer Work Requirement")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? VolunteerWorkRequirementID { get; set; }

		// NewForOccurrenceFull fills this from the occurrence's ParentID.
		[PicklistField(PicklistName = typeof(ActivityTimeSlot.ActivityTimeSlotPickList), Mode = PicklistMode.Combo)]
		[ForeignKey(typeof(ActivityTimeSlot), "Title", "ActivityTimeSlotTitle", "ActivityTimeSlot")]
		[IsRequired]
		[NiceName("Activity Time Slot")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid ActivityTimeSlotID { get; set; }

		// Null marks a block signup and a value marks a signup for one occurrence;
		// GetForVolunteerAndTimeSlot, GetOccurrenceSignupsFor and
		// RemoveNonOccurrenceFromActivityForLoggedIn each select on this distinction.
		[ForeignKey(typeof(Occurrence), "Title", "OccurrenceTitle", "Occurrence")]
		[NiceName("Occurrence")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? OccurrenceID { get; set; }

		// New signups start at one block.
		[IsRequired]
		[NiceName("Number Of Blocks")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(1)]
		public int NumberOfBlocks { get; set; }

		// RecalcComplete compares logged minutes against this target; for an occurrence signup it
		// is the occurrence's length in minutes.
		[IsRequired]
		[NiceName("Number Of Minutes")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int NumberOfMinutes { get; set; }

		// Set to UTC now by RecalcComplete and cleared again when the logged minutes fall below
		// NumberOfMinutes.
		[NiceName("Completed On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public DateTime? CompletedOn { get; set; }

		// GetFullList counts an excused signup as done, the same as a completed one.
		[NiceName("Excused On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public DateTime? ExcusedOn { get; set; }

		// A withdrawn signup appears in neither the incomplete nor the completed list.
		[NiceName("Withdrawn On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public DateTime? WithdrawnOn { get; set; }

		[NiceName("Notes")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[NewValue("")]
		public string Notes { get; set; }

		// New signups start with alerts off and neither alert flag set.
		[NiceName("Send Alerts")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(false)]
		public bool SendAlerts { get; set; }

		[NiceName("First Alert Sent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(false)]
		public bool FirstAlertSent { get; set; }

		[NiceName("Second Alert Sent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(false)]
		public bool SecondAlertSent { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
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
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		public VolunteerSignup() { }
		public VolunteerSignup(tw_VolunteerSignup obj) : base(obj) { }
		// CommandTimeout is in seconds, so 36000 allows a command to run up to 10 hours.
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		// Each access creates a new context, which the caller must dispose, as the using blocks in
		// this class do.
		protected static PlatformDataContext NewDataContext
		{
			get { return new VolunteerSignup().GetDataContext() as PlatformDataContext; }
		}
		// The id may name a whole filter or a single condition; the count runs as a database query
		// and loads no rows.
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using (PlatformDataContext ctx = NewDataContext)
			{
				return VolunteerSignup.App.search_query(ctx, modifier).Apply(ctx, modifier).Count();
			}
		}
		public override int GetSystemClassId()
		{
			// Next to Activity (1600) and ActivityTimeSlot (1601); used as the parent class of
			// signup alerts and emails.
			return 1602;
		}

		public override string SecurableName { get { return "VolunteerSignup"; } }

		/// <summary>
		/// "Lastname, Firstname - time slot title".
		/// </summary>
		Expression<Func<tw_VolunteerSignup, string>> ITitleExpression<tw_VolunteerSignup>.GetTitleExpression(DataContext ctx)
		{
			// Expressed as an expression tree so the title is built inside the query, following
			// signup to volunteer to person, and signup to time slot.
			return x => x.tw_Volunteer.tw_Person.Lastname + ", " + x.tw_Volunteer.tw_Person.Firstname + " - " + x.tw_ActivityTimeSlot.Title;
		}

		// Adds joined titles and computed display values to the stored fields; the object
		// constructors copy their input through ApplicationCommon.Apply.
		[XmlType("VolunteerSignupFull", Namespace = "https://schemas.example/schemas/VolunteerSignupFull")]
		public class Full : VolunteerSignup, IExtend<VolunteerSignup, VolunteerSignup.Full>
		{
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			/// <summary>
			/// Each Title property matches the name given as the third argument of the
			/// corresponding ForeignKey attribute on the base type.
			/// </summary>
			[DataField, NiceName("Volunteer")]
			public string VolunteerTitle { get; set; }
			[DataField, NiceName("Volunteer Work Requirement")]
			public string VolunteerWorkRequirementTitle { get; set; }
			[DataField, NiceName("Activity Time Slot")]
			public string ActivityTimeSlotTitle { get; set; }
			[DataField, NiceName("Occurrence")]
			public string OccurrenceTitle { get; set; }

			/// <summary>
			/// PersonID through MinutesWorked are filled from AdditionalSelections under matching
			/// names.
			/// </summary>
			public Guid? PersonID { get; set; }
			public Guid? ActivityID { get; set; }
			public string ActivityTitle { get; set; }
			public Guid? ActivityTypeID { get; set; }
			public string ActivityTypeTitle { get; set; }
			public DateTime? BeginDateTime { get; set; }
			public DateTime? EndDateTime { get; set; }
			public int MinutesWorked { get; set; }
			/// <summary>
			/// MinutesRemaining and the Display strings are computed in code, by
			/// SetMinutesPlaceholders or GetFullList, and are not part of the search query.
			/// </summary>
			public int MinutesRemaining { get; set; }
			public string DateTimeDisplay { get; set; }
			public string MinutesWorkedDisplay { get; set; }
			public string MinutesRemainingDisplay { get; set; }
			public string EmailAddress { get; set; }
			public string HomePhone { get; set; }
			public string CellPhone { get; set; }
		}

		public class App : GalsanexCrudApplicationLogic<VolunteerSignup, tw_VolunteerSignup, VolunteerSignup.Full, Guid, VolunteerSignup.App>
		{
			/// <summary>
			/// Each key must match a Full property name. The casts to Guid? and DateTime? let a
			/// missing relation yield null, and BeginDateTime and EndDateTime stay null for block
			/// signups.
			/// </summary>
			public override Dictionary<string, Expression<Func<tw_VolunteerSignup, object>>> AdditionalSelections(DataContext Context)
			{
				var dic = new Dictionary<string, Expression<Func<tw_VolunteerSignup, object>>>();
				dic.Add("PersonID", x => (Guid?)x.tw_Volunteer.PersonID);
				dic.Add("ActivityID", x => (Guid?)x.tw_ActivityTimeSlot.ActivityID);
				dic.Add("ActivityTitle", x => x.tw_ActivityTimeSlot.tw_Activity.Title);
				dic.Add("ActivityTypeID", x => (Guid?)x.tw_ActivityTimeSlot.tw_Activity.ActivityTypeID);
				dic.Add("ActivityTypeTitle", x => x.tw_ActivityTimeSlot.tw_Activity.tw_ActivityType.Title);
				dic.Add("BeginDateTime", x => x.OccurrenceID == null ? null : (DateTime?)x.tw_Occurrence.BeginDateTime);
				dic.Add("EndDateTime", x => x.OccurrenceID == null ? null : (DateTime?)x.tw_Occurrence.EndDateTime);
				// Summing as int? and applying ?? 0 turns the empty sum into 0; for example, logs
				// of 30 and 45 give 75, and no logs give 0.
				dic.Add("MinutesWorked", x => x.tw_VolunteerWorkLogs.Sum(l => (int?)l.MinutesWorked) ?? 0);
				return dic;
			}

			/// <summary>
			/// Adds the Guid column filter to the caller's modifier, or to a new one when none is
			/// given, then runs the standard search.
			/// </summary>
			private static PagedResult<Full> GetByColumn(string Column, Guid ID, QueryModifier modifier)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter(Column, typeof(Guid).ToString(), ID.ToString()));
				return Search(modifier);
			}
			public static PagedResult<Full> GetByVolunteerID(Guid VolunteerID, QueryModifier modifier = null)
			{
				return GetByColumn("VolunteerID", VolunteerID, modifier);
			}
			public static PagedResult<Full> GetByActivityTimeSlotID(Guid ActivityTimeSlotID, QueryModifier modifier = null)
			{
				return GetByColumn("ActivityTimeSlotID", ActivityTimeSlotID, modifier);
			}
			public static PagedResult<Full> GetByOccurrenceID(Guid OccurrenceID, QueryModifier modifier = null)
			{
				return GetByColumn("OccurrenceID", OccurrenceID, modifier);
			}
			public static PagedResult<Full> GetByVolunteerWorkRequirementID(Guid VolunteerWorkRequirementID, QueryModifier modifier = null)
			{
				return GetByColumn("VolunteerWorkRequirementID", VolunteerWorkRequirementID, modifier);
			}
			public static PagedResult<Full> GetForPerson(Guid PersonID, QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					// Filters on the joined PersonID, and Apply runs before the context is
					// disposed.
					return search_query(ctx, modifier).Where(x => x.PersonID == PersonID).Apply(ctx, modifier);
				}
			}
			/// <summary>
			/// Every signup on any time slot of the activity.
			/// </summary>
			public static List<Full> GetByActivityID(Guid ActivityID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					// A null modifier means no paging, and ToList materializes the rows while the
					// context is still open.
					return search_query(ctx, null).Where(x => x.ActivityID == ActivityID).ToList();
				}
			}
			/// <summary>
			/// The volunteer's signups for the occurrences of a scheduled slot.
			/// </summary>
			public static List<Full> GetOccurrenceSignupsFor(Guid VolunteerID, Guid ActivityTimeSlotID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					return search_query(ctx, null).Where(x => x.VolunteerID == VolunteerID && x.ActivityTimeSlotID == ActivityTimeSlotID && x.OccurrenceID != null).ToList();
				}
			}
			/// <summary>
			/// The volunteer's block signup (no occurrence) on the slot, or null.
			/// </summary>
			public static Full GetForVolunteerAndTimeSlot(Guid VolunteerID, Guid ActivityTimeSlotID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					return search_query(ctx, null).FirstOrDefault(x => x.VolunteerID == VolunteerID && x.ActivityTimeSlotID == ActivityTimeSlotID && x.OccurrenceID == null);
				}
			}
			/// <summary>
			/// Anyone's signup for the occurrence of the slot, or null.
			/// </summary>
			public static VolunteerSignup Get(Guid ActivityTimeSlotID, Guid OccurrenceID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					// Reads the raw table, so the result has no Full fields; when several rows
					// match, the first is returned.
					var row = ctx.tw_VolunteerSignups.FirstOrDefault(x => x.ActivityTimeSlotID == ActivityTimeSlotID && x.OccurrenceID == OccurrenceID);
					return row == null ? null : new VolunteerSignup(row);
				}
			}
			public static VolunteerSignup NewWithActivityTimeSlotID(Guid ActivityTimeSlotID)
			{
				// Passes only the slot id; every other field keeps its NewValue default.
				return New(new ParameterDictionary().AddTo("ActivityTimeSlotID", ActivityTimeSlotID));
			}
			public static VolunteerSignup New(Guid ActivityTimeSlotID)
			{
				return NewWithActivityTimeSlotID(ActivityTimeSlotID);
			}
			/// <summary>
			/// A new signup for one occurrence: its slot is the occurrence's parent and its minutes
			/// the occurrence's length.
			/// </summary>
			public static Full NewForOccurrenceFull(Guid OccurrenceID)
			{
				// If the occurrence is not found, the slot and minutes keep the values New
				// assigned. The cast truncates partial minutes, so 9:00 to 10:30 gives 90 and 45.5
				// minutes gives 45.
				var f = new Full(New(new ParameterDictionary().AddTo("OccurrenceID", OccurrenceID)));
				var occ = Occurrence.App.Get(OccurrenceID);
				if (occ != null)
				{
					f.ActivityTimeSlotID = occ.ParentID;
					f.NumberOfMinutes = (int)(occ.EndDateTime - occ.BeginDateTime).TotalMinutes;
				}
				return f;
			}

			/// <summary>
			/// Fills MinutesWorked from the signup's work logs and MinutesRemaining (never below 0).
			/// </summary>
			public static void SetMinutesPlaceholders(Full signup)
			{
				// A null signup is ignored.
				if (signup == null) return;
				using (PlatformDataContext ctx = NewDataContext)
				{
					// Recomputes the sum from the database, replacing any MinutesWorked value
					// already loaded.
					signup.MinutesWorked = ctx.tw_VolunteerWorkLogs.Where(l => l.VolunteerSignupID == signup.VolunteerSignupID).Sum(l => (int?)l.MinutesWorked) ?? 0;
				}
				// For example, 60 required and 75 worked gives 0 remaining instead of -15.
				signup.MinutesRemaining = Math.Max(0, signup.NumberOfMinutes - signup.MinutesWorked);
			}

			/// <summary>
			/// Marks the signup complete once its logged minutes reach NumberOfMinutes, and clears
			/// the completion when they fall short.
			/// </summary>
			public static ValidationResultCollection RecalcComplete(Guid VolunteerSignupID)
			{
				var signup = GetFull(VolunteerSignupID);
				// A missing signup is treated as success, and nothing is changed.
				if (signup == null) return ValidationResultCollection.Success;
				SetMinutesPlaceholders(signup);
				// With NumberOfMinutes at 0 this is always true, so the signup counts as complete
				// before any minutes are logged.
				bool complete = signup.MinutesWorked >= signup.NumberOfMinutes;
				// Writes only when completion state changes, so the original CompletedOn timestamp
				// is kept on repeat calls. Example: 120 required, 120 logged, CompletedOn null, so
				// the field is set; if a log is later removed and 90 remain, it is cleared.
				if (complete == signup.CompletedOn.HasValue) return ValidationResultCollection.Success;
				signup.CompletedOn = complete ? DateTime.UtcNow : (DateTime?)null;
				// Sends only CompletedOn, so no other field is touched.
				return Update(VolunteerSignupID, new ParameterDictionary().AddTo("CompletedOn", signup.CompletedOn));
			}

			public static PagedResult<Full> GetFullIncompleteList(Guid VolunteerID, QueryModifier modifier = null)
			{
				return GetFullList(VolunteerID, false, modifier);
			}
			public static PagedResult<Full> GetFullCompletedList(Guid VolunteerID, QueryModifier modifier = null)
			{
				return GetFullList(VolunteerID, true, modifier);
			}
			private static PagedResult<Full> GetFullList(Guid VolunteerID, bool Completed, QueryModifier modifier)
			{
				PagedResult<Full> result;
				using (PlatformDataContext ctx = NewDataContext)
				{
					// Completed true selects rows that have CompletedOn or ExcusedOn set; false
					// selects rows with neither. For example, an excused signup with no
					// CompletedOn lands in the completed list. Withdrawn rows are excluded from
					// both.
					result = search_query(ctx, modifier)
						.Where(x => x.VolunteerID == VolunteerID && x.WithdrawnOn == null && (x.CompletedOn != null || x.ExcusedOn != null) == Completed)
						.Apply(ctx, modifier);
				}
				// The portal's summary shows the occurrence's date and the minutes as the volunteer's totals are shown.
				foreach (var s in result.PagedData)
				{
					// Runs on the paged items after the context is closed, using the MinutesWorked
					// value that came from the search selection.
					s.MinutesRemaining = Math.Max(0, s.NumberOfMinutes - s.MinutesWorked);
					s.MinutesWorkedDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(s.MinutesWorked);
					s.MinutesRemainingDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(s.MinutesRemaining);
					// Block signups have no occurrence times, so their DateTimeDisplay stays
					// unset.
					if (s.BeginDateTime.HasValue && s.EndDateTime.HasValue) s.DateTimeDisplay = Occurrence.App.MakeOccurrenceTimeDisplayFromUtcDates(s.BeginDateTime.Value, s.EndDateTime.Value);
				}
				return result;
			}

			/// <summary>
			/// Activity types that have scheduled (occurrence) time slots; with OnlyLoggedIn, only
			/// those the logged-in volunteer has signed up for.
			/// </summary>
			public static List<ActivityType.Full> GetActivityTypesWithOccurrence(bool OnlyLoggedIn)
			{
				Guid? volunteerID = null;
				if (OnlyLoggedIn)
				{
					var vol = Volunteer.App.GetLoggedIn();
					// When no volunteer is logged in, an empty list is returned without querying.
					if (vol == null) return new List<ActivityType.Full>();
					volunteerID = vol.VolunteerID;
				}
				using (PlatformDataContext ctx = NewDataContext)
				{
					// A null volunteerID disables the signup condition, so every activity type
					// with a scheduled time slot qualifies.
					var ids = ctx.tw_ActivityTimeSlots
						.Where(ts => ts.UseOccurrences && (volunteerID == null || ts.tw_VolunteerSignups.Any(s => s.VolunteerID == volunteerID)))
						.Select(ts => ts.tw_Activity.ActivityTypeID)
						.Distinct().ToList();
					// Loads every activity type and keeps, in memory, only those whose ids were
					// found.
					return ActivityType.App.Search(null).PagedData.Where(x => ids.Contains(x.ActivityTypeID)).ToList();
				}
			}

			/// <summary>
			/// Removes the logged-in volunteer's block signups (no occurrence) on the activity.
			/// </summary>
			public static ValidationResultCollection RemoveNonOccurrenceFromActivityForLoggedIn(Guid ActivityID)
			{
				var vol = Volunteer.App.GetLoggedIn();
				// Returns an error result, without deleting anything, when no volunteer is logged
				// in.
				if (vol == null) return ValidationResultCollection.CreateException("You must be logged-in as a volunteer to remove signups.");
				var results = ValidationResultCollection.Success;
				// Loads every signup on the activity, filters in memory to this volunteer's block
				// signups, and combines each Delete result with +=.
				foreach (var s in GetByActivityID(ActivityID).Where(x => x.VolunteerID == vol.VolunteerID && x.OccurrenceID == null))
					results += Delete(s.VolunteerSignupID, true);
				return results;
			}

			/// <summary>
			/// Emails the volunteer that the signup was made, to the person's default email address.
			/// </summary>
			public static ValidationResultCollection SendInitialReminder(Guid VolunteerSignupID)
			{
				var signup = GetFull(VolunteerSignupID);
				// A missing signup returns an error result, and no email is sent.
				if (signup == null) return ValidationResultCollection.CreateException("The volunteer signup to remind of does not exist!");
				string email;
				using (PlatformDataContext ctx = NewDataContext)
				{
					// Takes the person's default address; email is null when there is none and is
					// passed along unchanged.
					email = ctx.tw_EmailAddresses.Where(e => e.Default && e.ParentID == signup.PersonID).Select(e => e.Email).FirstOrDefault();
				}
				// Times are converted to the client timezone; block signups have no times, so this
				// part of the message is empty.
				string when = signup.BeginDateTime.HasValue && signup.EndDateTime.HasValue
					? DateTimeHelper.MakeOccurrenceSpanDisplay(signup.BeginDateTime.Value.NormalizeToClientTimezone(), signup.EndDateTime.Value.NormalizeToClientTimezone())
					: "";
				string subject = "Volunteer Signup: " + signup.ActivityTitle;
				string body = $"<p>{signup.VolunteerTitle},</p><p>You have signed up for {signup.ActivityTimeSlotTitle} - {signup.ActivityTitle} {when}.</p>";
				// Links the email to this signup through its id and the class id 1602, read from a
				// fresh instance.
				return EmailAccount.App.SendEndUserManagedEmail(VolunteerSignupID, new VolunteerSignup().GetSystemClassId(), email, subject, body, true, false);
			}
		}

		public class VolunteerSignupPickList : PickList
		{
			/// <summary>
			/// Items are ordered by volunteer title and take the signup id as their value; an empty
			/// result gives a single placeholder item whose value is null.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				var ret = new List<PickListItem>();
				foreach (var item in App.Search(null).PagedData.OrderBy(x => x.VolunteerTitle))
					ret.Add(new PickListItem(item.VolunteerTitle + " - " + item.ActivityTimeSlotTitle, item.VolunteerSignupID.ToString()));
				if (ret.Count == 0)
					return new List<PickListItem> { new PickListItem("None to display", null) };
				return ret;
			}
			/// <summary>
			/// The setter discards the value, so the type is always VolunteerSignup.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(VolunteerSignup); } set { } }
			public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.VolunteerSignupView); } }
		}
	}
}
