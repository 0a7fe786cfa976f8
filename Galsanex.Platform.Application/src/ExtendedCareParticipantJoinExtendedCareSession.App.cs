/*
 * Static application-layer operations for the records that join an extended-care participant to an
 * extended-care session. Each GetBy search adds one Guid column filter to the caller's
 * QueryModifier, or to a new one, and passes it to the base Search. Each NewWith factory seeds one
 * foreign key through the base New. For bulk signups, GetPossibleSignupsFor lists the enrolled
 * students with their current status. ProcessBulkSignups then resolves each included student to a
 * participant and calls SignupIfNotAlready, which uses Get so that no second join is made for the
 * same participant and session. The calendar methods turn session occurrences and signups into
 * CalendarItem lists.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views.Portals.ExtendedCare;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
	public partial class ExtendedCareParticipantJoinExtendedCareSession
	{
	/// <summary>
	/// <see cref="Galsanex.Platform.Application.ExtendedCareParticipantJoinExtendedCareSession"/> Business Logic application layer.
	/// </summary>
	/// <remarks>
	/// You should be aware of some differences between the ClassLogic and CRUD Application helpers provided.  Like the Full object and additional
	/// table functionality.
	/// </remarks>
	public partial class App : GalsanexCrudApplicationLogic<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, Guid, ExtendedCareParticipantJoinExtendedCareSession.App>
	{
		#region Extra Search Methods (Context)
		/// <summary>
		/// Search by PreferredExtendedCareSessionGroupID with a modifier
		/// </summary>
		/// <returns><see cref="Galsanex.Common.Lib.PagedResult<ExtendedCareParticipantJoinExtendedCareSession.Full>"/></returns>
		public static PagedResult<ExtendedCareParticipantJoinExtendedCareSession.Full> GetByPreferredExtendedCareSessionGroupID(Guid PreferredExtendedCareSessionGroupID, QueryModifier modifier = null)
		{
			// A null modifier is replaced by a new one. Otherwise the filter is added to the
			// caller's own object, not to a copy, so it is still on that object after the call
			// returns.
			modifier = modifier ?? new QueryModifier();
			// The filter gives the column name, the type name and the value as text.
			// Guid.ToString() produces the hyphenated 36-character form.
			modifier.AddColumnFilter(new ColumnFilter(
				"PreferredExtendedCareSessionGroupID",
				"System.Guid",
				PreferredExtendedCareSessionGroupID.ToString()
			));
			// The base Search runs the filtered query and returns a paged result of Full objects.
			return GalsanexCrudApplicationLogicBase<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App>.Search(modifier);
		}

        /// <summary>
        /// Create a new ExtendedCareParticipantJoinExtendedCareSession Object with defaults From the InView
        /// </summary>
		public static ExtendedCareParticipantJoinExtendedCareSession NewWithPreferredExtendedCareSessionGroupID(Guid PreferredExtendedCareSessionGroupID)
		{
			// New receives a dictionary with a single entry, so the new object starts with this
			// foreign key set. Every other field keeps whatever default the base New supplies.
			return GalsanexCrudApplicationLogicBase<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App>.New(new ParameterDictionary().AddTo("PreferredExtendedCareSessionGroupID", PreferredExtendedCareSessionGroupID));
		}
		/// <summary>
		/// Search by MultiPartFormInstanceID with a modifier
		/// </summary>
		/// <returns><see cref="Galsanex.Common.Lib.PagedResult<ExtendedCareParticipantJoinExtendedCareSession.Full>"/></returns>
		public static PagedResult<ExtendedCareParticipantJoinExtendedCareSession.Full> GetByMultiPartFormInstanceID(Guid MultiPartFormInstanceID, QueryModifier modifier = null)
		{
			// Same pattern as the group search, filtering on the MultiPartFormInstanceID column.
			modifier = modifier ?? new QueryModifier();
			modifier.AddColumnFilter(new ColumnFilter(
				"MultiPartFormInstanceID",
				"System.Guid",
				MultiPartFormInstanceID.ToString()
			));
			// Same base Search, so paging and other modifier settings apply unchanged.
			return GalsanexCrudApplicationLogicBase<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App>.Search(modifier);
		}

        /// <summary>
        /// Create a new ExtendedCareParticipantJoinExtendedCareSession Object with defaults From the InView
        /// </summary>
		public static ExtendedCareParticipantJoinExtendedCareSession NewWithMultiPartFormInstanceID(Guid MultiPartFormInstanceID)
		{
			return GalsanexCrudApplicationLogicBase<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App>.New(new ParameterDictionary().AddTo("MultiPartFormInstanceID", MultiPartFormInstanceID));
		}
		/// <summary>
		/// Search by ExtendedCareSessionID with a modifier
		/// </summary>
		/// <returns><see cref="Galsanex.Common.Lib.PagedResult<ExtendedCareParticipantJoinExtendedCareSession.Full>"/></returns>
		public static PagedResult<ExtendedCareParticipantJoinExtendedCareSession.Full> GetByExtendedCareSessionID(Guid ExtendedCareSessionID, QueryModifier modifier = null)
		{
			// Same pattern, filtering on the ExtendedCareSessionID column.
			modifier = modifier ?? new QueryModifier();
			modifier.AddColumnFilter(new ColumnFilter(
				"ExtendedCareSessionID",
				"System.Guid",
				ExtendedCareSessionID.ToString()
			));
			return GalsanexCrudApplicationLogicBase<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App>.Search(modifier);
		}

        /// <summary>
        /// Create a new ExtendedCareParticipantJoinExtendedCareSession Object with defaults From the InView
        /// </summary>
		public static ExtendedCareParticipantJoinExtendedCareSession NewWithExtendedCareSessionID(Guid ExtendedCareSessionID)
		{
			return GalsanexCrudApplicationLogicBase<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App>.New(new ParameterDictionary().AddTo("ExtendedCareSessionID", ExtendedCareSessionID));
		}
		/// <summary>
		/// Search by ExtendedCareParticipantID with a modifier
		/// </summary>
		/// <returns><see cref="Galsanex.Common.Lib.PagedResult<ExtendedCareParticipantJoinExtendedCareSession.Full>"/></returns>
		public static PagedResult<ExtendedCareParticipantJoinExtendedCareSession.Full> GetByExtendedCareParticipantID(Guid ExtendedCareParticipantID, QueryModifier modifier = null)
		{
			// Same pattern, filtering on the ExtendedCareParticipantID column.
			// GetSignupsForParticipantsForCalendar calls this with no modifier and reads only
			// PagedData.
			modifier = modifier ?? new QueryModifier();
			modifier.AddColumnFilter(new ColumnFilter(
				"ExtendedCareParticipantID",
				"System.Guid",
				ExtendedCareParticipantID.ToString()
			));
			return GalsanexCrudApplicationLogicBase<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App>.Search(modifier);
		}

        /// <summary>
        /// Create a new ExtendedCareParticipantJoinExtendedCareSession Object with defaults From the InView
        /// </summary>
		public static ExtendedCareParticipantJoinExtendedCareSession NewWithExtendedCareParticipantID(Guid ExtendedCareParticipantID)
		{
			// SignupIfNotAlready uses this to start a new join row before it sets the remaining
			// fields.
			return GalsanexCrudApplicationLogicBase<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App>.New(new ParameterDictionary().AddTo("ExtendedCareParticipantID", ExtendedCareParticipantID));
		}
		#endregion Extra Search Methods (Context)

		#region Additional Selections - Derived Fields
		/// <summary>
		/// ExtendedCareParticipantJoinExtendedCareSession.AdditionalSelections()
		/// ExtendedCareParticipantJoinExtendedCareSession business logic application layer
		/// </summary>
		/// <returns><see cref="Dictionary<string, Expression<Func<tw_ExtendedCareParticipantJoinExtendedCareSession, object>>>"/></returns>
		public override Dictionary<string, Expression<Func<tw_ExtendedCareParticipantJoinExtendedCareSession, object>>> AdditionalSelections(DataContext Context)
		{
			DateTime now = Galsanex.Common.Lib.Extension.MakeStartDate(DateTime.Now);

			// The keys match the names of the Full properties PersonTitle, Firstname and Lastname.
			// Each expression reads the person through the participant navigation of the row.
			Dictionary<string, Expression<Func<tw_ExtendedCareParticipantJoinExtendedCareSession, object>>> ret =
	        new Dictionary<string, Expression<Func<tw_ExtendedCareParticipantJoinExtendedCareSession, object>>>();
	        // Firstname A and Lastname B give "B, A". This is the reverse of the "Firstname
	        // Lastname" order built by GetTitleExpression.
	        ret.Add("PersonTitle", x => x.tw_ExtendedCareParticipant.tw_Person.Lastname + ", " + x.tw_ExtendedCareParticipant.tw_Person.Firstname);
	        ret.Add("Firstname", x => x.tw_ExtendedCareParticipant.tw_Person.Firstname);
	        ret.Add("Lastname", x => x.tw_ExtendedCareParticipant.tw_Person.Lastname);
			return ret;
		}
		#endregion Additional Selections - Derived Fields

		#region CustomCode
		/// <summary>
		/// These status texts equal the literal calendar IDs used in
		/// GetSignupsForParticipantsAndSessionForCalendar, so callers can pass these constants in
		/// its Statuses list.
		/// </summary>
		public const string SIGNED_UP = "Signed Up";
		public const string AVAILABLE = "Available";
		public const string OPTED_OUT = "Opted Out";
	    public const string WAITLIST = "Waitlist";
	    /// <summary>
	    /// Plain data holder for one occurrence shown on a session calendar. It has no logic of its
	    /// own.
	    /// </summary>
	    public class SessionCalendarItem
        {
            public Guid OccurrenceID{ get; set; }
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }
            public string Title { get; set; }
            public string CalendarID { get; set; }
            public Guid? ExtendedCareSignupID { get; set; }
            public string Command { get; set; }
            public int? Capacity { get; set; }
            public int SignupsCount { get; set; }
            public string Status { get; set; }
        }

		/// <summary>
		/// Builds a Full from a freshly defaulted object. When the ID has a value and the
		/// participant is found, only Firstname and Lastname are taken from that participant. A
		/// null ID or a missing participant leaves the names as New gave them.
		/// </summary>
		public static ExtendedCareParticipantJoinExtendedCareSession.Full NewForParticipant(Guid? ExtendedCareParticipantID)
		{
			// The cast to object selects the Full(Object) constructor, which copies the values of
			// the new base object through ApplicationCommon.Apply.
			var ret = new ExtendedCareParticipantJoinExtendedCareSession.Full((object)GalsanexCrudApplicationLogicBase<ExtendedCareParticipantJoinExtendedCareSession, tw_ExtendedCareParticipantJoinExtendedCareSession, ExtendedCareParticipantJoinExtendedCareSession.Full, ExtendedCareParticipantJoinExtendedCareSession.App>.New());
		    if (ExtendedCareParticipantID.HasValue)
		    {
		        ExtendedCareParticipant.Full participant = ExtendedCareParticipant.App.GetFull(ExtendedCareParticipantID.Value);
		        if (participant != null)
		        {
		            ret.Firstname = participant.Firstname;
		            ret.Lastname = participant.Lastname;
		        }
		    }
		    return ret;
		}

        public static List<ExtendedCareBulkSignup> GetPossibleSignupsFor(Guid? SuperTermID, Guid? ProgramID, Guid? ExtendedCareSessionID)
        {
            // Stays null unless all three IDs have values, so callers must allow for a null
            // result.
            List<ExtendedCareBulkSignup> ret = null;
            if (SuperTermID.HasValue && ProgramID.HasValue && ExtendedCareSessionID.HasValue)
            {
                using (var ctx = ExtendedCareParticipantJoinExtendedCareSession.NewDataContext)
                {
                    // The result is used below only as a set of enrollment IDs, through Contains.
                    var enrollments = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(
                        ctx,
                        "By Academic Year", null, SuperTermID, null,
                        "By Program", ProgramID, null, null, null,
                        // only the students still enrolled (continued on) in the academic year
                        true, false, false, false, false,
                        false, false, false, false,
                        false
                    );
                    var qry = ctx.tw_Enrollments.Where(e => enrollments.Contains(e.EnrollmentID));
                    // AlreadyID is the first join whose participant has the student's PersonID and
                    // whose session is the given one. The (Guid?) cast makes FirstOrDefault give
                    // null instead of Guid.Empty when no such join exists.
                    var data = (
                        from e in qry
                        select new
                        {
                            // A student with several matching enrollments produces several rows
                            // with the same StudentID. The GroupBy after ToList merges those rows.
                            StudentID = e.tw_Admission.StudentID,
                            Firstname = e.tw_Admission.tw_Student.tw_Person.Firstname,
                            Lastname  = e.tw_Admission.tw_Student.tw_Person.Lastname,
                            AlreadyID = ctx.tw_ExtendedCareParticipantJoinExtendedCareSessions
                                           .Where(j => j.tw_ExtendedCareParticipant.PersonID == e.tw_Admission.tw_Student.PersonID && 
                                                      j.ExtendedCareSessionID == ExtendedCareSessionID)
                                           .Select(j => (Guid?)j.ExtendedCareParticipantJoinExtendedCareSessionID)
                                           .FirstOrDefault()
                        }
                    )
                    .OrderBy(x => x.Lastname)
                    .ThenBy(x => x.Firstname)
                    .ToList()
                    .GroupBy(x => x.StudentID)
                    .Select(j => {
                        // Sorting and ToList run before GroupBy, and LINQ to Objects keeps groups
                        // in the order their first rows appear, so the list stays sorted by
                        // Lastname, then Firstname. Rows in one group share the student and
                        // therefore the person, so the first row's AlreadyID stands for the whole
                        // group.
                        var signup = new ExtendedCareBulkSignup
                        {
                            StudentID = j.First().StudentID,
                            Firstname = j.First().Firstname,
                            Lastname = j.First().Lastname
                        };

                        Guid? AlreadyID = j.First().AlreadyID;
                        // "Not Signed Up" has no constant of its own, unlike SIGNED_UP.
                        signup.Status = AlreadyID.HasValue ? SIGNED_UP : "Not Signed Up";
                        return signup;
                    });

                    // data is lazy, so this ToList runs the in-memory grouping while still inside
                    // the using block.
                    ret = data.ToList();
                }

            }
            return ret;
        }

        public static ValidationResultCollection ProcessBulkSignups(List<ExtendedCareBulkSignup> SignupsFromUI, Guid ExtendedCareSessionID, Guid? PreferredExtendedCareSessionGroupID, String Notes, bool IsApproved)
        {
            // A null list returns Success and changes nothing.
            ValidationResultCollection ret = ValidationResultCollection.Success;
            if (SignupsFromUI != null)
            {
                // Only rows the UI marked with Include are processed. All other rows are ignored.
                var include = SignupsFromUI.Where(x => x.Include);
                foreach (var x in include)
                {
                    // The participant may be created here for a student who had none.
                    var participant = ExtendedCareParticipant.App.GetOrCreateForStudent(x.StudentID);
                    // Results are combined with +=, so one student's failure does not stop later
                    // students. Each signup is saved on its own, so signups that succeeded before
                    // a failure remain saved.
                    ret += ExtendedCareParticipantJoinExtendedCareSession.App.SignupIfNotAlready(participant.ExtendedCareParticipantID, ExtendedCareSessionID, PreferredExtendedCareSessionGroupID, Notes, IsApproved);
                }
            }
            return ret;
        }

        public static ValidationResultCollection SignupIfNotAlready(Guid ExtendedCareParticipantID, Guid ExtendedCareSessionID, Guid? PreferredExtendedCareSessionGroupID, String Notes, bool IsApproved)
        {
            // An existing join for this participant and session returns Success and is left
            // unchanged. Its Notes, IsApproved and preferred group are not updated.
            var already = ExtendedCareParticipantJoinExtendedCareSession.App.Get(ExtendedCareParticipantID, ExtendedCareSessionID);
            if (already != null)
            {
                return ValidationResultCollection.Success;
            }
            var newSignup = ExtendedCareParticipantJoinExtendedCareSession.App.NewWithExtendedCareParticipantID(ExtendedCareParticipantID);
            newSignup.ExtendedCareSessionID                   = ExtendedCareSessionID;
            newSignup.PreferredExtendedCareSessionGroupID = PreferredExtendedCareSessionGroupID;
            newSignup.Notes                                   = Notes;
            newSignup.IsApproved                              = IsApproved;
            // The ValidationResultCollection returned by Update is passed back as is.
            return ExtendedCareParticipantJoinExtendedCareSession.App.Update(newSignup);
        }

        public static ExtendedCareParticipantJoinExtendedCareSession.Full Get(Guid ExtendedCareParticipantID, Guid ExtendedCareSessionID)
        {
            using (DataContext ctx = ExtendedCareParticipantJoinExtendedCareSession.NewDataContext)
            {
                // search_query with a null modifier is narrowed on both keys. FirstOrDefault runs
                // inside the using, so the query executes before the context is disposed. It
                // returns null when no join matches.
                return
                    ExtendedCareParticipantJoinExtendedCareSession.App.search_query(ctx, null).Where(x => x.ExtendedCareParticipantID == ExtendedCareParticipantID).Where(x => x.ExtendedCareSessionID == ExtendedCareSessionID).FirstOrDefault();
            }
        }
		#endregion CustomCode

		/// <summary>
		/// The signups of each participant in the sessions the participant is joined to, between
		/// the two dates, one calendar item per signup (as the participant's session calendar
		/// shows them), each on the participant's calendar (its id in lower case).
		/// </summary>
		public static List<CalendarItem> GetSignupsForParticipantsForCalendar(List<Guid> ExtendedCareParticipantIDs, string BeginDateClientTime, string EndDate)
		{
			// A null list throws at the foreach. A participant ID that appears twice adds its
			// items twice.
			var all_items = new List<CalendarItem>();
			foreach (var participantID in ExtendedCareParticipantIDs)
			{
				// A participant with no joins yields no session IDs and is skipped at the next
				// line. Distinct drops sessions that are repeated.
				var sessionIDs = GetByExtendedCareParticipantID(participantID).PagedData.Select(x => x.ExtendedCareSessionID).Distinct().ToList();
				if (sessionIDs.Count == 0) continue;
				var items = ExtendedCareSignup.App.GetSignupOccurrencesForParticipantSessionsForCalendars(participantID, sessionIDs, BeginDateClientTime, EndDate);
				foreach (var item in items)
					item.CalendarID = participantID.ToString().ToLower();
				all_items.AddRange(items);
			}
			return all_items;
		}

		/// <summary>
		/// The session's active occurrences between the two dates, for one participant, each on
		/// the calendar of its status: "Signed Up" (signed up, checked in or out), "Opted Out",
		/// "Waitlist", or "Available" for an occurrence the participant has no signup for; only
		/// the statuses asked for are returned.
		/// </summary>
		public static List<CalendarItem> GetSignupsForParticipantsAndSessionForCalendar(Guid ExtendedCareParticipantID, Guid ExtendedCareSessionID, string BeginDateClientTime, string EndDate, List<string> Statuses)
		{
			// Both strings are parsed with ToDateTime and converted out of the client time zone.
			// The end date goes through the same conversion even though its parameter name does
			// not say client time.
			DateTime begin = ClientSettingsHelper.NormalizeFromClientTimezone(BeginDateClientTime.ToDateTime());
			DateTime end = ClientSettingsHelper.NormalizeFromClientTimezone(EndDate.ToDateTime());
			var all_items = new List<CalendarItem>();
			using (var ctx = ExtendedCareParticipantJoinExtendedCareSession.NewDataContext)
			{
				// An occurrence is kept if it overlaps the range, edges included. With a range of
				// 09:00 to 10:00, an occurrence from 08:00 to 09:00 is kept because its end equals
				// the begin. Each row carries the first signup of this participant for that
				// occurrence, or null.
				var rows = (from o in ctx.tw_Occurrences
							join s in ctx.tw_ExtendedCareSessions on o.ParentID equals s.ExtendedCareSessionID
							where s.ExtendedCareSessionID == ExtendedCareSessionID &&
								  o.BeginDateTime <= end &&
								  o.EndDateTime >= begin &&
								  o.Active == true
							orderby o.BeginDateTime
							select new
							{
								Occurrence = o,
								SessionTitle = s.Title,
								Signup = ctx.tw_ExtendedCareSignups.Where(g => g.OccurrenceID == o.OccurrenceID && g.ExtendedCareParticipantID == ExtendedCareParticipantID).FirstOrDefault()
							}).ToList();

				foreach (var row in rows)
				{
					string status;
					// Order matters. A missing signup means Available, and opt-out and waitlist
					// are tested before CountTowardsSignedUpOnCalendar. A signup that matches none
					// of these is dropped whatever Statuses holds.
					if (row.Signup == null) status = "Available";
					else if (row.Signup.AttendanceType == ExtendedCareAttendanceTypePicklist.OPT_OUT) status = "Opted Out";
					else if (row.Signup.AttendanceType == ExtendedCareAttendanceTypePicklist.WAITLIST) status = "Waitlist";
					else if (ExtendedCareAttendanceTypePicklist.CountTowardsSignedUpOnCalendar(row.Signup.AttendanceType)) status = "Signed Up";
					else continue;
					// A null Statuses keeps every status. An empty list keeps none.
					if (Statuses != null && !Statuses.Contains(status)) continue;

					// Session and occurrence IDs are always set. The signup ID is added only when
					// a signup exists.
					var param = new ParameterDictionary();
					param["ExtendedCareSessionID"] = ExtendedCareSessionID;
					param["OccurrenceID"] = row.Occurrence.OccurrenceID;
					if (row.Signup != null) param["ExtendedCareSignupID"] = row.Signup.ExtendedCareSignupID;

					// Using the status as CalendarID places each item on that status's calendar.
					// Description shows the status for open occurrences and the display text of
					// the attendance type otherwise.
					all_items.Add(new CalendarItem()
					{
						CalendarID = status,
						StartDate = row.Occurrence.BeginDateTime,
						EndDate = row.Occurrence.EndDateTime,
						Parameters = param,
						Title = row.SessionTitle,
						Description = row.Signup == null ? status : ExtendedCareAttendanceTypePicklist.GetDisplay(row.Signup.AttendanceType)
					});
				}
			}
			return all_items;
		}
	}
	}
}
