/*
 * Handles attendance records by date: it finds them by attendee, parent and date, and checks for
 * duplicates before an update. It also builds display titles, deletes every record under a school
 * day after confirmation, and pre-creates attendance lists for a date. The client setting
 * AttendanceTakenFor decides whether lists are made for the school day, for courses, or both.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
	public partial class Attendance : GalsanexPlatformObject<Attendance, tw_Attendance>, IFilterable
	{
		public partial class App : GalsanexCrudApplicationLogic<Attendance, tw_Attendance, Attendance.Full, Guid, Attendance.App>
		{
			/// <summary>
			/// The duplicate check runs only when Changes holds AttendeeID, ParentID and a
			/// non-empty AttendedOn. If any of these is missing, the change goes straight to the
			/// base Update.
			/// </summary>
			public static Common.Lib.Validation.ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				// check for a unique Attendance record
				Guid? attendeeID = Changes.GetValueOr<Guid?>("AttendeeID", null);
				Guid? parentID = Changes.GetValueOr<Guid?>("ParentID", null);
				string attendedOn = Changes.GetValueOr<string>("AttendedOn", null);

				if(attendeeID.HasValue && parentID.HasValue && !String.IsNullOrEmpty(attendedOn))
				{
					var attendance = Get(attendeeID.Value, parentID.Value, attendedOn);
					// A match with the same ID is the record being updated, so only a different
					// record counts as a duplicate.
					if (attendance != null && attendance.AttendanceID != PrimaryKeyID)
					{
						var results = Common.Lib.Validation.ValidationResultCollection.Success;
						results.AddResult("Attendance Record", "The student already has an attendance record for this parent and date.");
						return results;
					}
				}

				// pass to base for regular processing
				return GalsanexCrudApplicationLogic<Attendance, tw_Attendance, Attendance.Full, Guid, Attendance.App>.Update(PrimaryKeyID, Changes);
			}

			public static Attendance.Full Get(Guid AttendeeID, Guid ParentID, string AttendedOn)
			{
				using(var dc = Attendance.NewDataContext)
				{
					// AttendedOn is matched as an exact string, so dates written differently will
					// not match.
					var results = search_query(dc, null).Where(a => a.AttendeeID == AttendeeID && a.ParentID == ParentID && a.AttendedOn == AttendedOn);
					return results.FirstOrDefault();
				}
			}

			/// <summary>
			/// Case is ignored when comparing the two titles. ("Math", "math") gives "Math",
			/// ("Math", "Absent") gives "Math - Absent", and (null, "Absent") gives "Absent".
			/// </summary>
			public static string ConstructTitle(string GroupTitle, string StatusTitle)
			{
				GroupTitle = GroupTitle ?? "";
				StatusTitle = StatusTitle ?? "";
				if (string.IsNullOrEmpty(GroupTitle))
					return StatusTitle;
				else if (GroupTitle.ToLower() == StatusTitle.ToLower() || string.IsNullOrEmpty(StatusTitle))
					return GroupTitle;
				else
					return string.Format("{0} - {1}", GroupTitle, StatusTitle);
			}

			/// <summary>
			/// Confirmed works in three states: false returns success and deletes nothing, null
			/// returns a confirmation prompt, and true deletes the records.
			/// </summary>
			public static ValidationResultCollection ClearAllForSchoolDay(Guid SchoolDayID, bool? Confirmed)
			{
				var results = ValidationResultCollection.Success;
				if (Confirmed == false)
					return results;
				if (Confirmed == true)
				{
					using (var ts = TransactionHelper.NewReadCommitted())
					{
						var attendanceRecords = GetByParentID(SchoolDayID, null).PagedData;
						if (attendanceRecords != null && attendanceRecords.Count > 0)
						{
							foreach (var rec in attendanceRecords)
							{
								// Results are added up as it goes, and the loop stops at the first
								// failed delete.
								results += Delete(rec.AttendanceID, true);
								if (!results.WasSuccessful)
									break;
							}
						}
						// The transaction completes only if every delete succeeded, so a failure
						// part-way rolls back the earlier deletes.
						if (results.WasSuccessful)
							ts.Complete();
					}
				}
				else
				{
					results.AddResult(new ValidationResult{ ReturnAnyConfirmationResult = false, ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.SimpleConfirmation, Message = "Are you sure you want to DELETE ALL Attendance Records for this School Day?  This action CANNOT BE UNDONE!"} );
				}
				return results;
			}

			/// <summary>
			/// Return the Attendance records for a given attendee and date
			/// </summary>
			public static PagedResult<Attendance.Full> Get(Guid AttendeeID, DateTime Date)
			{
				// The date is cut to the start of the day, then filtered as a short date string.
				Date = Date.MakeStartDate();
				QueryModifier mod = new QueryModifier();
				mod.AddColumnFilter(new ColumnFilter("AttendeeID", "System.Guid", AttendeeID.ToString()));
				mod.AddColumnFilter(new ColumnFilter("AttendedOn", "System.DateTime", Date.ToShortDateString()));
				var results = Search(mod);
				
				return results;
			}

			public static ValidationResultCollection PregenerateAttendanceFor(DateTime Date)
			{
				string attendanceFor = ClientSettings.AttendanceTakenFor.GetValue();
				var ret = ValidationResultCollection.Success;
				if (attendanceFor == "SCHOOLDAYANDCOURSE" || attendanceFor == "SCHOOLDAYONLY")
				{
					var schoolDay = SchoolDay.App.TodayForTerm(Date);
					if (schoolDay != null)
					{
						try
						{
							// The returned list is not used. Any exception here is added to the
							// result rather than thrown.
							var attRecs = ReconcileListFor(schoolDay.SchoolDayID, schoolDay.GetSystemClassId(), Date, false, true, false);
						}
						catch(Exception e)
						{
							ret.Add(e);
						}
					}
				}
				if (attendanceFor == "SCHOOLDAYANDCOURSE" || attendanceFor == "COURSEONLY")
				{
					// Unlike the school-day branch, exceptions from course reconciliation are not
					// caught here.
					var coursesToday = Course.App.GetCoursesForDailyAttendance(Date, null, null, true);
					foreach (var course in coursesToday)
					{
						// Only courses flagged as taking attendance today get a list.
						if (course.AttendanceTakenToday)
						{
							var attRecs = ReconcileListFor(course.CourseID, course.GetSystemClassId(), Date, false, true, false);
						}
					}
				}
				return ret;
			}

		}
	}	
}
