/*
 * Holds the nested types of the Course entity: credit and block-date validation, a cascading
 * delete for dependent records, the Full row type that carries view and query fields, and a pick
 * list of courses. OnBeforeDelete runs in one of two modes. Unconfirmed, it only counts each kind
 * of dependent record and returns a Question result listing the counts. Confirmed, it deletes
 * those records inside a read-committed transaction that it completes only if every step
 * succeeded. The pick list chooses one of three course queries based on the parameters it
 * receives.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
	public partial class Course : GalsanexPlatformObject<Course, Application.Data.tw_Course>, IFilterable, ITitleAndDescription
	{

		public partial class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Course, Application.Data.tw_Course, Full, Guid, App>
		{
		}

		public class SystemFilters
		{
		}


		/// <summary>
		/// Checks one Course, reached through This, and reports every failed field together rather
		/// than stopping at the first.
		/// </summary>
		public class Validates : Galsanex.Common.Lib.Application.Validates
		{
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate()
			{
				// Starts from Success, and each failed check adds an InvalidField result to it.
				var this_validation = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				// This is an explicit cast, so an object that is not a Course throws
				// InvalidCastException instead of producing a validation result.
				Course this_course = (Course)this.This;

				// Credits from 0 through 100 inclusive pass: -1 gets the negative-number message
				// and 101 gets the upper-limit message. Because of the else-if, Credits gets at
				// most one message.
				if (this_course.Credits < 0)
				{
					this_validation.AddResult(Galsanex.Common.Lib.Validation.ValidationResult.InvalidField("Credits", "Cannot be a negative number"));
				}
				else if (this_course.Credits > 100)
				{
					this_validation.AddResult(Galsanex.Common.Lib.Validation.ValidationResult.InvalidField("Credits", "Please enter a number less than 100"));
				}

				// Block dates are checked only for block courses; for other courses they may be
				// empty.
				if (this_course.IsBlock)
				{
					if (string.IsNullOrEmpty(this_course.BlockBeginDate))
						this_validation.AddResult(Galsanex.Common.Lib.Validation.ValidationResult.InvalidField("BlockBeginDate", "Please enter the date the block begins on."));

					if (string.IsNullOrEmpty(this_course.BlockEndDate))
						this_validation.AddResult(Galsanex.Common.Lib.Validation.ValidationResult.InvalidField("BlockEndDate", "Please enter the date the block ends on."));

					// The order check runs only when both dates are present, so a missing date
					// produces just its own missing-field message.
					if (!string.IsNullOrEmpty(this_course.BlockBeginDate) && !string.IsNullOrEmpty(this_course.BlockEndDate))
					{
						// The dates are compared as text with culture-sensitive string.Compare,
						// which matches date order only for formats that sort as text, such as
						// zero-padded year-month-day. Equal strings also fail, because the begin
						// value must sort strictly first.
						if (!(string.Compare(this_course.BlockBeginDate, this_course.BlockEndDate) < 0))
						{
							this_validation.AddResult(Galsanex.Common.Lib.Validation.ValidationResult.InvalidField("BlockEndDate", "The Block End Date must be after the Block Begin Date."));
						}
					}
				}

				return this_validation;
			}
		}

		/// <summary>
		/// Removes or counts the records that refer to a course, and runs before the course itself
		/// is deleted.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			#region Methods

			/// When a course is deleted, we must first delete all other things that require it such as
			/// scheduled meeting times, course or program join teachers, etc
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				// Collects every child delete's result through +=, so failures from several groups
				// accumulate in one collection.
				var w = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				Course item = to_delete as Course;

				// A non-Course argument returns Success without touching anything.
				if (item == null)
					return w;

				// All child deletes share this transaction. Complete is called only at the end and
				// only on success, so the early return in the gradebook loop leaves it
				// uncompleted.
				using (var transaction = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
				{
					// Collects one HTML line per dependent group; it stays empty in confirmed
					// mode.
					string msg = "";

					int num = 0;

					// Every dependent group follows the same pattern: fetch by the course's ID,
					// skip it if there are none, delete each record with its children when
					// confirmed, or otherwise append a count line.
					var ProgramJoinCourses = Galsanex.Platform.Application.ProgramJoinCourse.App.GetByCourseID(item.CourseID);

					int num2;

					if (ProgramJoinCourses != null && ProgramJoinCourses.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var ProgramJoinCourse in ProgramJoinCourses)
								w += Galsanex.Platform.Application.ProgramJoinCourse.App.Delete(ProgramJoinCourse.ProgramJoinCourseID, deleteChildren: true);
						}
						else
						{
							// TotalRecords is nullable, but the check above already excludes null
							// and zero. For example, 3 records append "<b>3</b> Program Join
							// Courses will also be deleted.<br/>".
							num = ProgramJoinCourses.TotalRecords.GetValueOrDefault();

							if (num > 0)
								msg += $"<b>{num}</b> Program Join Courses will also be deleted.<br/>";
						}
					}

					num2 = 0;

					var CourseJoinTeachers = Galsanex.Platform.Application.CourseJoinTeacher.App.GetByCourseID(item.CourseID);

					int num3;

					if (CourseJoinTeachers != null && CourseJoinTeachers.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var CourseJoinTeacher in CourseJoinTeachers)
								w += Galsanex.Platform.Application.CourseJoinTeacher.App.Delete(CourseJoinTeacher.CourseJoinTeacherID, deleteChildren: true);
						}
						else
						{
							num2 = CourseJoinTeachers.TotalRecords.GetValueOrDefault();

							if (num2 > 0)
								msg += $"<b>{num2}</b> Course Join Teachers will also be deleted.<br/>";
						}
					}

					num3 = 0;

					// Block schedules are looked up with GetByClassID, which is passed the
					// course's ID.
					var BlockSchedules = Galsanex.Platform.Application.BlockSchedule.App.GetByClassID(item.CourseID);

					int num4;

					if (BlockSchedules != null && BlockSchedules.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var BlockSchedule in BlockSchedules)
								w += Galsanex.Platform.Application.BlockSchedule.App.Delete(BlockSchedule.BlockScheduleID, deleteChildren: true);
						}
						else
						{
							num3 = BlockSchedules.TotalRecords.GetValueOrDefault();

							if (num3 > 0)
								msg += $"<b>{num3}</b> Block Schedules will also be deleted.<br/>";
						}
					}

					num4 = 0;

					// Gradebooks are deleted before the student progress records, which are
					// fetched separately by course ID below.
					var Gradebooks = Galsanex.Platform.Application.Gradebook.App.GetByCourseID(item.CourseID);

					int num5;

					if (Gradebooks != null && Gradebooks.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var Gradebook in Gradebooks)
							{
								w += Galsanex.Platform.Application.Gradebook.App.Delete(Gradebook.GradebookID, deleteChildren: true);
								// Only this loop stops at the first failure. The other groups keep
								// deleting after a failed delete and return all failures at the
								// end.
								if (!w.WasSuccessful) return w;
							}
						}
						else
						{
							num4 = Gradebooks.TotalRecords.GetValueOrDefault();

							if (num4 > 0)
								msg += $"<b>{num4}</b> Gradebooks will also be deleted.<br/>";
						}
					}

					num5 = 0;

					var GradebookStudentProgresses = Galsanex.Platform.Application.GradebookStudentProgress.App.GetByCourseID(item.CourseID);

					int num6;

					if (GradebookStudentProgresses != null && GradebookStudentProgresses.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var GradebookStudentProgress in GradebookStudentProgresses)
								w += Galsanex.Platform.Application.GradebookStudentProgress.App.Delete(GradebookStudentProgress.GradebookStudentProgressID, deleteChildren: true);
						}
						else
						{
							num5 = GradebookStudentProgresses.TotalRecords.GetValueOrDefault();

							if (num5 > 0)
								msg += $"<b>{num5}</b> Gradebook Student Progresses will also be deleted.<br/>";
						}
					}

					num6 = 0;

					var CourseJoinAssessmentPeriods = Galsanex.Platform.Application.CourseJoinAssessmentPeriod.App.GetByCourseID(item.CourseID);

					int num7;

					if (CourseJoinAssessmentPeriods != null && CourseJoinAssessmentPeriods.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var CourseJoinAssessmentPeriod in CourseJoinAssessmentPeriods)
								w += Galsanex.Platform.Application.CourseJoinAssessmentPeriod.App.Delete(CourseJoinAssessmentPeriod.CourseJoinAssessmentPeriodID, deleteChildren: true);
						}
						else
						{
							num6 = CourseJoinAssessmentPeriods.TotalRecords.GetValueOrDefault();

							if (num6 > 0)
								msg += $"<b>{num6}</b> Course Join Assessment Periods will also be deleted.<br/>";
						}
					}

					num7 = 0;

					// Registrations are the last group handled; their line is the last one added
					// to the question.
					var Registrations = Galsanex.Platform.Application.Registration.App.GetByCourseID(item.CourseID);

					if (Registrations != null && Registrations.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var Registration in Registrations)
								w += Galsanex.Platform.Application.Registration.App.Delete(Registration.RegistrationID, deleteChildren: true);
						}
						else
						{
							num7 = Registrations.TotalRecords.GetValueOrDefault();

							if (num7 > 0) msg += $"<b>{num7}</b> Registrations will also be deleted.<br/>";
						}
					}

					// The question is added only when some group had records and nothing failed. A
					// confirmed run, or an unconfirmed run with no dependents, returns the
					// collection without it.
					if (!String.IsNullOrEmpty(msg) && w.WasSuccessful)
						w.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult()
						{ ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + msg });

					if (w.WasSuccessful)
						transaction.Complete();

					return w;
				}
			}
			#endregion
		}

		/// <summary>
		/// Represents a row in the database.
		/// </summary>
		[System.Xml.Serialization.XmlType("CourseFull", Namespace = "https://www.jalmevo.com/schemas/CourseFull")]
		public class Full : Course, Galsanex.Common.Lib.Application.IExtend<Course, Full>
		{
			/// <summary>
			/// The names of the fields, as the views name them (Full.Props.Title is "Title").
			/// </summary>
			public static class Props
			{
				public const string TermID = "TermID", TeacherTitle = "TeacherTitle", IsBlock = "IsBlock", Title = "Title", ProgramTitle = "ProgramTitle", DepartmentTitle = "DepartmentTitle",
					TermTitle = "TermTitle", ProgramGroupID = "ProgramGroupID", OnTranscript = "OnTranscript", OnReport = "OnReport", MasterCourseTitle = "MasterCourseTitle", IsWeighted = "IsWeighted",
					IsHonors = "IsHonors", InGPA = "InGPA", InCollegeAdmissionGPA = "InCollegeAdmissionGPA", HoursOfInstruction = "HoursOfInstruction", Description = "Description", DepartmentID = "DepartmentID",
					Credits = "Credits", CourseNumber = "CourseNumber", BlockEndDate = "BlockEndDate", BlockBeginDate = "BlockBeginDate", AutoRegister = "AutoRegister", AssessmentPeriodsInfo = "AssessmentPeriodsInfo",
					AssessmentPeriodsForBlocks = "AssessmentPeriodsForBlocks", AssessmentGroupID = "AssessmentGroupID", AssessmentEntryType = "AssessmentEntryType";
			}
			/// <summary>
			/// Creates a new instance of Full with default values.
			/// </summary>
			public Full()
			{
			}

			/// <summary>
			/// Creates a new instance of Full filled with the specified object.
			/// </summary>
			public Full(object obj)
			{
				// Wraps the single object in a one-element array so it follows the same
				// ApplicationCommon.Apply path as the array constructor.
				Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new object[] { obj });
			}

			/// <summary>
			/// Creates a new instance of Full filled with the specified object array.
			/// </summary>
			public Full(object[] args)
			{
				Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);
			}

			#region Extended Field Properties

			/// <summary>
			/// The properties in this region carry DataField with a NiceName label, unlike the
			/// plain properties that follow them.
			/// </summary>
			[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Assessment Group")]
			public string AssessmentGroupTitle { get; set; }

			[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Course Program Of Study")]
			public string CourseProgramOfStudyTitle { get; set; }

			[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Course Template")]
			public string CourseTemplateTitle { get; set; }

			[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Department")]
			public string DepartmentTitle { get; set; }

			[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Master Course")]
			public string MasterCourseTitle { get; set; }

			[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Term")]
			public string TermTitle { get; set; }

			[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Program Group")]
			public string ProgramGroupTitle { get; set; }

			#endregion

			/// <summary>
			/// The properties from here on have no view attributes.
			/// </summary>
			public bool Include { get; set; }

			public string Color { get; set; }

			public string ProgramTitles { get; set; }

			public string ProgramTitle { get; set; }

			public string Permission { get; set; }
			public bool CanEdit { get; set; }


			#region Extended Query Properties

			public int LackingAssessmentCount { get; set; }
			public int HasAssessmentCount { get; set; }

			public Guid? CalendarID { get; set; }
			public DateTime? TermBeginDate { get; set; }

			public string TeacherTitle { get; set; }
			public Guid? TeacherID { get; set; }

			public bool AttendanceTakenToday { get; set; }
			public Guid? OccurrenceID { get; set; }
			public Guid? TodayOccurrenceID { get; set; }

            public bool Exists { get; set; }

			/// <summary>
			/// Both lists hold AssessmentPeriod.Full items; neither is marked as a DataField.
			/// </summary>
			public List<Galsanex.Platform.Application.AssessmentPeriod.Full> AssessmentPeriods { get; set; }
			public List<Galsanex.Platform.Application.AssessmentPeriod.Full> AssessmentPeriodsForBlocks { get; set; }


			/// <summary>
			/// All available assessment periods for this course
			/// </summary>
			[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Assessment Periods")]
			public List<AssessmentPeriod.Full> PossibleAssessmentPeriods { get; set; }

			/// <summary>
			/// The only property in this type that carries DoNotEncode in addition to DataField.
			/// </summary>
			[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
			public string AssessmentPeriodsSelections { get; set; }


			/// <summary>
			/// Registration and enrollment IDs are nullable, so an unset value stays null rather
			/// than an empty Guid.
			/// </summary>
			public int RegistrationCount { get; set; }
			public Guid? RegistrationID { get; set; }
			public Guid? EnrollmentID { get; set; }
			public string BlockBegin { get; set; }

			public string Status { get; set; }

			public Guid? DocTempProgramID
			{
				get;set;
			}

			public int ProgramOrder { get; set; }

			#endregion

			public string TermCode { get; set; }
		}

		/// <summary>
		/// Builds the course choices for a picker, excluding courses already tied to a given
		/// teacher or program when one is supplied.
		/// </summary>
		public class CoursePickList : Galsanex.Common.Admin.Views.PickList
		{
			/// <summary>
			/// The filters apply in priority order: TeacherID, then ProgramID, then all courses. A
			/// key holding both IDs uses only the teacher query. A null key, or a key that is not a
			/// ParameterDictionary, falls through to Search.
			/// </summary>
			public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
			{
				var rtn = new List<Galsanex.Common.Admin.Views.PickListItem>();

				// The modifier starts from null and gets Title as its default sort, and all three
				// queries share it.
				var modifier = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, nameof(Full.Title));

				Galsanex.Common.Lib.PagedResult<Full> results = null;
				// first stays true until a query has run; later branches test it so that only one
				// query executes.
				bool first = true;

				var parameters = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

				if (first)
				{
					// A missing TeacherID comes back as the empty Guid, and the empty Guid is
					// treated the same as absent.
					var TeacherIDAsGuid = parameters.GetValueOr<Guid>(nameof(Galsanex.Platform.Application.Course_Service.FilteredCourses.Selector.filters.TeacherID), default(Guid));

					if (TeacherIDAsGuid != default(Guid))
					{
						results = Course.App.GetNotInTeacher(TeacherIDAsGuid, modifier);
						first = false;
					}
				}

				if (first)
				{
					var ProgramIDAsGuid = parameters.GetValueOr<Guid>(nameof(Galsanex.Platform.Application.Course_Service.FilteredCourses.Selector.filters.ProgramID), default(Guid));

					if (ProgramIDAsGuid != default(Guid))
					{
						results = Course.App.GetNotInProgram(ProgramIDAsGuid, modifier);
						first = false;
					}
				}

				if (first)
					results = Course.App.Search(modifier);

				// A null or empty result returns one "None to display" item built without a value,
				// instead of an empty list.
				if (results == null || results.TotalRecords == 0)
				{
					return new List<Galsanex.Common.Admin.Views.PickListItem>()
					{
						new Galsanex.Common.Admin.Views.PickListItem("None to display")
					};
				}

				foreach (Full item in results)
				{
					// The label joins title and term and the value is the course ID as a string.
					// For example, Title "Algebra" with TermTitle "Fall" shows "Algebra - Fall".
					rtn.Add(new Galsanex.Common.Admin.Views.PickListItem($"{ item.Title } - { item.TermTitle }", item.CourseID.ToString()));
				}

				return rtn;
			}

			/// <summary>
			/// The setter discards assigned values, so this property always reports Course.
			/// </summary>
			public override Type OperatingOnType { get => typeof(Course); set { } }
			public override Type FinderType => typeof(Views.CourseView);
		}
	}
}
