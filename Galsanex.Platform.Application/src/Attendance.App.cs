using System;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class Attendance : GalsanexPlatformObject<Attendance, Data.tw_Attendance>, IFilterable
	{
		#region Attendance App
		public partial class App : GalsanexCrudApplicationLogic<Attendance, Data.tw_Attendance, Attendance.Full, Guid, Attendance.App>
		{
			#region Get Attendances

			/// <summary>
			/// Returns null when a course has no occurrence that day, or when nothing matches and
			/// no search was given. Throws for a zero class id, for a date with no active terms,
			/// and for program filters on occurrences.
			/// </summary>
			public static PagedResult<Attendance.Full> GetByDay(Guid ParentID, int ParentSystemClassID, Guid? ProgramID, Guid? ProgramGroupID, DateTime Date, QueryModifier modifier,
				bool ReturnExistingRegardlessOfAnythingAndDontReconcile)
			{
				if (ParentSystemClassID == 0) throw new Exception("Please provide a ParentSystemClassID to Attendance.App.GetByDay");

				//clean up the date
				Date = Date.MakeStartDate();
				// An unset date means today.
				if (Date == DateTime.MinValue) Date = DateTime.Now.MakeStartDate();

				//if the parent is a course, we need to switch the parent to the occurrence of that course for the day
				if (ParentSystemClassID == new Course().GetSystemClassId())
				{
					//get the occurrence
					var o = Occurrence.App.GetForParentAndDay(ParentID, Date);

					//then break into Occurrence
					if (o != null)
					{
						//we're done!
						ParentID = o.OccurrenceID;
						// The parent now names the occurrence, so the Occurrence branch below also
						// runs for a course. It clears the program filters and resets the date to
						// the occurrence's start day.
						ParentSystemClassID = o.GetSystemClassId();
					}
					else
					{
						//clearly nothing for this day, no students assigned, save the mojo and just return null
						return null;
					}
				}

				//if the parentsystemclasid is a Occurrence, that connects to a Course
				//make an overriding assumption that because it was link to that course, it should be pulled
				//by the enrollment in the course that was linked.
				if (ParentSystemClassID == new Occurrence().GetSystemClassId())
				{
					//no program in this case
					ProgramID = null;
					// Because both filters are cleared here, the Occurrence exceptions in the
					// filtering block below cannot be reached through this path.
					ProgramGroupID = null;

					//break into Occurrence
					var o = Occurrence.App.Get(ParentID);
					if (o != null)
					{
						//if we can find the occurrence, then look at the course for the term and pull the enrollments from there
						Date = o.BeginDateTime.NormalizeToClientTimezone().MakeStartDate();

						//get the course
						var course = Course.App.Get(o.ParentID);

						//if we have a course then we can ask it about the term
						if (course != null)
						{
							//get the term itself for the code behind
							if (course.TermID.HasValue)
							{
								var t = Term.App.Get(course.TermID.Value);
								//if we got the term, make sure we are attached to one o fthe super terms
								if (t != null)
								{
									//is there a parent
									if (t.SuperTermID.HasValue)
									{
										//make sure a school has a day open in that case
										var sd = SchoolDay.App.Get(t.SuperTermID.Value, new SuperTerm().GetSystemClassId(), Date);
										// An occurrence whose course term has a super term needs a
										// school day for that date. One is created with an empty
										// note when it is missing, and a failed save stops the
										// whole listing.
										if (sd == null)
										{
											//create the school day if none is found
											var day = SchoolDay.App.New();
											day.ParentID = t.SuperTermID.Value;
											day.ParentSystemClassID = new SuperTerm().GetSystemClassId();
											day.Date = Date.ToProperString();
											day.Note = "";

											var v = SchoolDay.App.Update(day);
											if (!v.WasSuccessful)
											{
												throw new Exception(string.Format("Unable to create a School Day for {0:d} because: {1}", Date, v.ExceptionsWarningsAndFatals[0].Message));
											}
										}
									}
								}
							}
						}
					}
				}

				//make a new query
				var mod = modifier ?? new QueryModifier();

				//first we need the parent
				mod.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
				mod.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(int).ToString(), ParentSystemClassID.ToString()));

				//and the date
				mod.AddColumnFilter(new ColumnFilter("AttendedOn", typeof(string).ToString(), Date.ToProperString()));

				// The caller's QueryModifier, when given, is changed in place: it gains these
				// filters and this sort, and its paging is cleared.
				mod.AddSort(new SortBy { PropertyName = "AttendeeTitle", Direction = SortDirection.ASC });

				//get the active terms for the day
				var terms = Term.App.GetByDate(Date);
				// This applies to every parent type, so a date with no active term throws even
				// when the occurrence has attendees.
				if (terms == null || terms.Count == 0)
					throw new Exception("There are no active terms for the date, try another date.");

				var termguids = terms.Select(x => x.TermID).ToList();

				//we need to get the attendances and then trigger reconcile on the results for this
				//date only
				var autogenattendances = ReconcileListFor(ParentID, ParentSystemClassID, Date, false, false, ReturnExistingRegardlessOfAnythingAndDontReconcile);

				//take the paging off the query, the results are trimmed first and paged afterwards
				int? start = mod.HasPaging ? mod.Paging.Start : (int?)null;
				// Paging is taken off so Apply returns every matching row. Trimming to reconciled
				// attendees happens first, and Skip/Take runs after. For example, with start 20
				// and limit 10, if 57 rows survive trimming, TotalRecords is 57 and the page holds
				// rows 20 to 29.
				int? limit = mod.HasPaging ? mod.Paging.Limit : (int?)null;
				mod.Paging = null;

				PagedResult<Attendance.Full> re = null;

				// The query has to run before this block ends, because re is used after the
				// context is disposed.
				using (var ctx = Attendance.NewDataContext)
				{
					//now run the query to get the paged results from the search set of attendance
					var results = search_query(ctx, mod);

					if (ProgramID.HasValue)
					{
						// The program filter applies only to school day lists. For a parent class
						// that is neither a school day nor an occurrence, ProgramID is ignored.
						if (ParentSystemClassID == new SchoolDay().GetSystemClassId())
						{
							//we need to filter the list to display only results where that program id is listed in the enrollments
							//pull all the enrollments that have a term that's in the active terms that day
							//and narrow it of the program id

							results = results.Where(a => ctx.tw_Enrollments.Where(e => ctx.tw_TermJoinPrograms.Where(
								tjp => termguids.Contains(tjp.TermID) && tjp.ProgramID == ProgramID.Value).Select(x => x.TermJoinProgramID).Contains(e.TermJoinProgramID))
								.Join(ctx.tw_Admissions, en => en.AdmissionID, adm => adm.AdmissionID, (en, adm) => adm.StudentID).Contains(a.AttendeeID));
						}
						else if (ParentSystemClassID == new Occurrence().GetSystemClassId())
						{
							//we really should not ever get this far
							throw new Exception("ProgramID filtering is not supported on Occurrence Attendance, sorry!");
						}
					}
					else if (ProgramGroupID.HasValue)
					{
						// ProgramGroupID is used only when ProgramID is absent. A program counts
						// when it is joined to the group and linked to one of the day's active
						// terms.
						if (ParentSystemClassID == new SchoolDay().GetSystemClassId())
						{
							//we need to filter the list to display only results where that program id is listed in the enrollments
							//pull all the enrollments that have a term that's in the active terms that day
							//and narrow it of the program id

							//since we have a parent program group, we only want the attendances that have users
							//that have an enrollment that points to a program in that group
							results = results.Where(a => ctx.tw_Enrollments.Where(e => ctx.tw_TermJoinPrograms.Where(
								tjp => termguids.Contains(tjp.TermID) && ctx.tw_ProgramGroupJoinPrograms.Where(x => x.ProgramGroupID == ProgramGroupID).Select(x => x.ProgramID).Contains(tjp.ProgramID))
								.Select(x => x.TermJoinProgramID).Contains(e.TermJoinProgramID))
								.Join(ctx.tw_Admissions, en => en.AdmissionID, adm => adm.AdmissionID, (en, adm) => adm.StudentID).Contains(a.AttendeeID));
						}
						else if (ParentSystemClassID == new Occurrence().GetSystemClassId())
						{
							//we really should not ever get this far
							throw new Exception("ProgramGroupID filtering is not supported on Occurrence Attendance, sorry!");
						}
					}

					//apply a limit to the results if any filters are added to avoid people seeing information they shouldn't
					//this is overly cautious, because we will always filter usersw by the admissions the status could possibly be viewed within
					re = results.Apply(ctx, mod);
				}

				//if there is a result, amend it to be the ones we really wanted
				if (re != null && (re.TotalRecords > 0 || mod.HasSearches))
				{
					//pull out the attendee ids linked to the result of the autogen
					var reconcile_attendee_ids = autogenattendances.Select(x => x.AttendeeID).Distinct();

					//filter the results to the very people who could have been in any of those attendances
					re.PagedData = re.PagedData.Where(x => reconcile_attendee_ids.Contains(x.AttendeeID)).ToList();

					//trim to an accurate count
					re.TotalRecords = re.PagedData.Count;

					//apply the trimming of the results as a result of only being able to show what can be seen
					//we are simply faking the paging
					//this could potentially break the idea of having any paging if the ability to see the content has
					//been forcefully limited by the ids referenced above, since the total count will not be determined
					//otherwise, so we need to fool it into showing the items original requested in the paging
					//because we already know there are more records to be gotten, we don't need to adjust the count in the
					//side as its already accurate
					if (start.HasValue && limit.HasValue)
						re.PagedData = re.PagedData.Skip(start.Value).Take(limit.Value).ToList();

					//now if we got any attendances then we're going to make sure we show the parent attendance as an attached indicator on the
					//results we show in the list

					//so we'll first get the parent system id
					var occ_pscid = new Occurrence().GetSystemClassId();
					var schoolday_pscid = new SchoolDay().GetSystemClassId();

					//now that we have the attendance for all the people, we'll look at the status settings if there are any

					//unnecessary but just in case, lets cache the attendance status group autosets
					var settings = AttendanceStatusGroupAutoSet.App.Search(null);

					//and ditto the above for the statuses
					var statusgroups = AttendanceStatusGroup.App.SearchWithStatuses(null);
					// Settings, groups and statuses are loaded once for the page rather than per
					// row.
					var allstatuses = AttendanceStatus.App.Search(null);

					//get the daily school attendance
					PagedResult<Attendance.Full> dayattendance = null;
					// Daily statuses are looked up only for occurrence lists. For school day
					// lists, dayattendance stays null and no daily marks or Parent locks are set.
					if (ParentSystemClassID == occ_pscid)
					{
						dayattendance = GetAttendOnFor(Date);
					}

					//pull the defaults from the database
					Guid? o_arrival_default_guid = null, o_departure_default_guid = null;
					AttendanceStatus.App.GetDefaults(out o_arrival_default_guid, out o_departure_default_guid);

					foreach (var item in re)
					{

						//let's see if anyone has a daily status
						//get the persons attendance for the day, we need to see if the arrival and departure would be different 
						//if they were set in the past
						if (dayattendance != null)
						{
							// This is the attendee's school day record from the same date.
							var item_parent = dayattendance.Where(a => a.AttendeeID == item.AttendeeID && a.ParentSystemClassID == schoolday_pscid).FirstOrDefault();
							if (item_parent != null)
							{
								if (item_parent.ArrivalStatusID != null)
								{
									// Finds the group that holds the daily arrival status. The
									// group's display text and the status title form the shown
									// title, with " (daily)" added to the end.
									var st = statusgroups.Where(x => x.AttendanceStatuses.Where(y => y.AttendanceStatusID == item_parent.ArrivalStatusID).Count() > 0).FirstOrDefault();
									if (st != null)
									{
										var st_status = st.AttendanceStatuses.Where(x => x.AttendanceStatusID == item_parent.ArrivalStatusID).FirstOrDefault();
										if (st_status != null)
										{
											item.ArrivalParentStatusTitle = ConstructTitle(st.Display, st_status.Title) + " (daily)";
											item.ArrivalParentStatusColor = st.Color;
										}
									}

									//see if there is a setting for arrivals
									var st_set = settings.Where(x => x.AttendanceStatusID == item_parent.ArrivalStatusID && x.OnType == "Parent").FirstOrDefault();
									// A Parent setting on the daily arrival status with
									// CanChangeArrival false locks arrival on this row.
									if (st_set != null && !st_set.CanChangeArrival)
									{
										item.CannotChangeArrival = true;
									}
								}

								if (item_parent.DepartureStatusID != null)
								{
									var st = statusgroups.Where(x => x.AttendanceStatuses.Where(y => y.AttendanceStatusID == item_parent.DepartureStatusID).Count() > 0).FirstOrDefault();
									if (st != null)
									{
										var st_status = st.AttendanceStatuses.Where(x => x.AttendanceStatusID == item_parent.DepartureStatusID).FirstOrDefault();
										if (st_status != null)
										{
											item.DepartureParentStatusTitle = ConstructTitle(st.Display, st_status.Title) + " (daily)";
											item.DepartureParentStatusColor = st.Color;
										}
									}

									//see if there is a setting for departures
									var st_set = settings.Where(x => x.AttendanceStatusID == item_parent.DepartureStatusID && x.OnType == "Parent").FirstOrDefault();
									// A Parent setting on the daily departure status with
									// CanChangeDeparture false locks departure on this row.
									if (st_set != null && !st_set.CanChangeDeparture)
									{
										item.CannotChangeDeparture = true;
									}
								}
							}
						}

						//if the status ids are empty, then we should be fixing them so they are the default values
						if (item.ArrivalStatusID == null) item.ArrivalStatusID = o_arrival_default_guid;
						// Defaults fill only missing ids and may themselves be null, in which case
						// the row keeps no status.
						if (item.DepartureStatusID == null) item.DepartureStatusID = o_departure_default_guid;

						//now that we know all the default status ids we need to ensure both types of statuses are available to perform an edit
						if (item.ArrivalAttendanceStatusGroupID == null && o_arrival_default_guid != null)
						{
							// The group comes from the default status so the edit control has a
							// group to offer. It is set only when the row has none.
							var arryd = allstatuses.Where(x => x.AttendanceStatusID == o_arrival_default_guid.Value).FirstOrDefault();
							if (arryd != null) item.ArrivalAttendanceStatusGroupID = arryd.AttendanceStatusGroupID;
						}

						if (item.DepartureAttendanceStatusGroupID == null && o_departure_default_guid != null)
						{
							var depard = allstatuses.Where(x => x.AttendanceStatusID == o_departure_default_guid.Value).FirstOrDefault();
							if (depard != null) item.DepartureAttendanceStatusGroupID = depard.AttendanceStatusGroupID;
						}

						//now see if there is a setting for the person that may hate future moves
						if (settings != null)
						{
							var st_set = settings.Where(x => x.AttendanceStatusID == item.ArrivalStatusID && x.OnType == "Self").FirstOrDefault();
							if (st_set != null && !st_set.CanChangeDeparture)
							{
								item.CannotChangeDeparture = true;
							}
						}
					}

					return re;
				}

				//we've got no results to speak of, if there are no searches or no default results, that means they started a new search
				//or that they are performing it the first time, in both cases, we should just return null
				return null;
			}

			#endregion

			/// <summary>
			/// A school day's attendees (SchoolDay's AttendanceTakenForTrait): the students enrolled in the
			/// current term.
			/// </summary>
			public static System.Collections.Generic.List<AttendanceTakenForTrait.Attendee> GetAttendeesForSchoolDay(DateTime Day, Guid? ParentID, bool Force)
			{
				var term = Term.App.GetCurrentTermWithException();
				int studentClassID = new Student().GetSystemClassId();
				using (var ctx = NewDataContext)
				{
					return ctx.tw_Enrollments.Where(e => e.tw_TermJoinProgram.TermID == term.TermID)
						.Select(e => new { e.tw_Admission.StudentID, e.tw_Admission.tw_Student.tw_Person.Firstname, e.tw_Admission.tw_Student.tw_Person.Lastname }).Distinct().ToList()
						.Select(x => new AttendanceTakenForTrait.Attendee { AttendeeID = x.StudentID, AttendeeSystemClassID = studentClassID, AttendeeTitle = x.Lastname + ", " + x.Firstname }).ToList();
				}
			}

			/// <summary>
			/// A class's attendees (Occurrence's and Course's AttendanceTakenForTrait): the students registered
			/// in the course, which ParentID names or is the occurrence of.
			/// </summary>
			public static System.Collections.Generic.List<AttendanceTakenForTrait.Attendee> GetAttendeesForOccurrence(DateTime Day, Guid? ParentID, bool Force)
			{
				int studentClassID = new Student().GetSystemClassId();
				using (var ctx = NewDataContext)
				{
					var courseID = ctx.tw_Occurrences.Where(o => o.OccurrenceID == ParentID).Select(o => (Guid?)o.ParentID).FirstOrDefault() ?? ParentID;
					return ctx.tw_Registrations.Where(r => r.CourseID == courseID)
						.Select(r => new { r.tw_Enrollment.tw_Admission.StudentID, r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Firstname, r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Lastname }).Distinct().ToList()
						.Select(x => new AttendanceTakenForTrait.Attendee { AttendeeID = x.StudentID, AttendeeSystemClassID = studentClassID, AttendeeTitle = x.Lastname + ", " + x.Firstname }).ToList();
				}
			}
		}
		#endregion
	}
}
