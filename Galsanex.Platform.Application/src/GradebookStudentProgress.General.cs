/*
 * Models a gradebook progress snapshot for a course. Its attributes drive storage, display and
 * validation, and the nested App class adds queries and a save routine. UpdateNewFull saves the
 * snapshot and copies the course's gradebook categories under it. It then saves each progress item
 * and copies that registration's gradebook entries beneath it, all inside one read-committed
 * transaction that is completed only when every save succeeded. GetAssessments turns a snapshot's
 * items into per-registration assessments. The guardian and student queries keep only released
 * snapshots and reduce them to the latest one per registration. CascadingDelete either deletes
 * child items and categories or returns an OK/Cancel warning that counts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Names the nested CascadingDelete class below as the handler run before a record of this type
	/// is deleted.
	/// </summary>
	[GradebookStudentProgress.CascadingDelete]
	public class GradebookStudentProgress : GalsanexPlatformObject<GradebookStudentProgress, tw_GradebookStudentProgress>
	{
		/// <summary>
		/// Primary key, filled with a new Guid when an object is created; hidden and disabled, so
		/// users cannot edit it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Gradebook Student Progress")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid GradebookStudentProgressID { get; set; }

		/// <summary>
		/// Required link to a course; the ForeignKey attribute pairs the course's Title with the
		/// CourseTitle field that Full carries.
		/// </summary>
		[PicklistField(PicklistName=typeof(Course.CoursePickList), Mode = PicklistMode.Unfiltered)]
		[ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
		[IsRequired]
		[NiceName("Course")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid CourseID { get; set; }

		/// <summary>
		/// Optional; null means the snapshot is not tied to an assessment period. UpdateNewFull
		/// passes this value on when it collects each registration's gradebook entries.
		/// </summary>
		[PicklistField(PicklistName=typeof(CourseJoinAssessmentPeriod.CourseJoinAssessmentPeriodPickList), Mode = PicklistMode.Unfiltered)]
		[ForeignKey(typeof(CourseJoinAssessmentPeriod), null, "CourseJoinAssessmentPeriodTitle", "Assessment Period")]
		[NiceName("Assessment Period")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? CourseJoinAssessmentPeriodID { get; set; }

		/// <summary>
		/// Starts empty; NewFullForCourse sets it to the current client date in short date format.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public String Title { get; set; }

		/// <summary>
		/// Defaults to true on new objects; every guardian, student and registration query in App
		/// returns only snapshots where this flag is set.
		/// </summary>
		[IsRequired]
		[NiceName("Release To Parents/Students")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public Boolean ReleaseToParents { get; set; }

		/// <summary>
		/// Kept as text, not a date, and UpdateNewFull overwrites it on every save, so the
		/// latest-snapshot ordering used below compares strings.
		/// </summary>
		[IsRequired]
		[NiceName("As Of Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public String AsOfDate { get; set; }

		/// <summary>
		/// Created and Modified default to the current time when a new object is made.
		/// </summary>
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
		
		
		/// <summary>
		/// Parameterless constructor, used by NewDataContext to reach GetDataContext without
		/// loading a record.
		/// </summary>
		public GradebookStudentProgress()
		{
		}
		
		/// <summary>
		/// Wraps an existing data row; the base constructor takes its values from the row.
		/// </summary>
		public GradebookStudentProgress(tw_GradebookStudentProgress obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Each call returns a new context with a 36000-second command timeout; callers own it and
		/// must dispose it.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()){ CommandTimeout = 36000 };
		}
		
		/// <summary>
		/// Builds a throwaway instance only to obtain a typed context; every caller in App wraps
		/// the result in a using block.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get { return (new GradebookStudentProgress()).GetDataContext() as PlatformDataContext; }
		}
		
		/// <summary>
		/// Calling this always throws, so any code that asks this type for a system class id fails
		/// with an exception.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type GradebookStudentProgress does not have its SystemClassId set!");
		}

		public override String SecurableName
		{
			get { return "GradebookStudentProgress"; }
		}
		
		/// <summary>
		/// CRUD logic for this type: entity, data row, the Full view returned by searches, the Guid
		/// key, and App itself.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<GradebookStudentProgress, tw_GradebookStudentProgress, Full, Guid, App>
		{
			public static PagedResult<Full> GetByCourseID(Guid CourseID, QueryModifier modifier = null)
			{
				// A null modifier is replaced with a new one. A caller-supplied modifier gets the
				// CourseID filter added to it, so reusing it later keeps that filter.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("CourseID", "System.Guid", CourseID.ToString()));
				return Search(modifier);
			}

			public static GradebookStudentProgress NewWithCourseID(Guid CourseID)
			{
				// Creates a new default object with CourseID preset through the parameter
				// dictionary; nothing is saved.
				GradebookStudentProgress NewObject = New(new ParameterDictionary().AddTo("CourseID", CourseID));
				return NewObject;
			}

			public static PagedResult<Full> GetByCourseJoinAssessmentPeriodID(Guid CourseJoinAssessmentPeriodID, QueryModifier modifier = null)
			{
				// Same pattern as GetByCourseID, filtering on the assessment period link instead.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("CourseJoinAssessmentPeriodID", "System.Guid", CourseJoinAssessmentPeriodID.ToString()));
				return Search(modifier);
			}

			public static GradebookStudentProgress NewWithCourseJoinAssessmentPeriodID(Guid CourseJoinAssessmentPeriodID)
			{
				// Creates a new default object with the assessment period preset; nothing is
				// saved.
				GradebookStudentProgress NewObject = New(new ParameterDictionary().AddTo("CourseJoinAssessmentPeriodID", CourseJoinAssessmentPeriodID));
				return NewObject;
			}

			/// <summary>
			/// Adds a computed AssessmentEntryType column read from the related course row,
			/// matching the Full property of the same name.
			/// </summary>
			public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_GradebookStudentProgress, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
			{
				var dict = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_GradebookStudentProgress, object>>>();

				dict.Add("AssessmentEntryType", x => x.tw_Course.AssessmentEntryType);

				return dict;
			}
	
			public static Galsanex.Platform.Application.GradebookStudentProgress.Full NewFullForCourse(Guid CourseID)
			{
				// Returns null when the course does not exist; otherwise builds an unsaved Full
				// with the course id, the course title and a date-based title.
				var course = Course.App.Get(CourseID);
				if (course == null)
					return null;

				var snap = new GradebookStudentProgress.Full(GradebookStudentProgress.App.New());
				snap.CourseID = CourseID;
				snap.CourseTitle = course.Title;
				snap.Title = string.Format("{0:d}", ClientSettings.ClientSettingsHelper.ClientNow());
				return snap;
			}

			/// <summary>
			///  Creates a new Snapshot using the defaults and without a start date and end date.
			/// </summary>
			public static ValidationResultCollection SaveQuickSnapshot(Guid CourseID)
			{
				// Course id in, validation results out. Start and end dates are passed as null to
				// UpdateNewFull.
				var snapshot = NewFullForCourse(CourseID);
				// New progress items for the course, built with every optional filter left null.
				var items = Galsanex.Platform.Application.GradebookStudentProgressItem.App.GetNewForEntry(CourseID, null,null,null, null);
				var itemsDowncast = items.Select(x => ((GradebookStudentProgressItem)x)).ToList(); // This conversion has to happen otherwise we'll break polymorhpism when saving the API object.  See: https://stackoverflow.com/questions/1569647/how-does-c-sharp-deal-with-subclasses-when-handling-generic-method-parameters
				return UpdateNewFull(snapshot, itemsDowncast, null, null);
			}

			/// <summary>
			/// Saves a snapshot and its items. Each item gets this snapshot's id, and its
			/// registration's gradebook entries are copied in as progress entries. Start and end
			/// dates narrow the entries fetched. Processing stops at the first failure.
			/// </summary>
			public static ValidationResultCollection UpdateNewFull(GradebookStudentProgress Snapshot, List<GradebookStudentProgressItem> Items, string StartDate, string EndDate)
			{
				// AsOfDate is stamped with the current time in the client timezone, replacing
				// whatever the caller set.
				Snapshot.AsOfDate = ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();

				// The id must exist before saving, because items, categories and entries created
				// below all point at it.
				if (Snapshot.GradebookStudentProgressID == Guid.Empty)
					Snapshot.GradebookStudentProgressID = Guid.NewGuid();

			// All saves below run in one read-committed transaction; Complete is called only when
			// the combined results are successful.
			using (var t = TransactionHelper.NewReadCommitted())
			{
				// The snapshot is saved first; categories and items are handled only if this save
				// succeeded.
				var results = Update(Snapshot);

				if (results.WasSuccessful)
				{
					// Scale item templates supply points for entries that have a scale item but no
					// points of their own.
					var scaleItemTemplates = GradebookScaleItemTemplate.App.GetForGradebookStudentProgress(Snapshot.GradebookStudentProgressID);

					var categories = GradebookCategory.App.GetAllByCourseID(Snapshot.CourseID);
					// Copies the course's categories under this snapshot; the returned list maps
					// each original GradebookCategoryID to the snapshot's own category id.
					var prog_categories = GradebookStudentProgressCategory.App.PushForSnapshot(Snapshot.GradebookStudentProgressID, categories);

					foreach (var item in Items)
					{
						item.GradebookStudentProgressID = Snapshot.GradebookStudentProgressID;

						// If the item fails to save, its entries are skipped, and the failure is
						// added to results further down before the loop stops.
						var bill_results = GradebookStudentProgressItem.App.Update(item);

						if (bill_results.WasSuccessful)
						{
							var entry_results = ValidationResultCollection.Success;

							// Entries for the item's registration, filtered by the snapshot's
							// assessment period and the start and end dates.
							var entries = RegistrationJoinGradebookEntry.App.GetForNewSnapshot(
								item.RegistrationID,
								null,
								Snapshot.CourseJoinAssessmentPeriodID,
								StartDate,
								EndDate
								);

							foreach (var entry in entries)
							{
								var prog_entry = GradebookStudentProgressItemEntry.App.NewWithGradebookEntryID(entry.GradebookEntryID);
								prog_entry.GradebookScaleItemID = entry.GradebookScaleItemID;

								//Is a grade scale entered and no points assigned to this entry?
								if (prog_entry.GradebookScaleItemID.HasValue && !entry.Points.HasValue)
								{
									// Example: an entry with scale item X and no points gets
									// template X's WhenEntered. If no template has that id, Points
									// gets the default value of WhenEntered's type.
									var pts = scaleItemTemplates
										.Where(x => x.GradebookScaleItemTemplateID == prog_entry.GradebookScaleItemID)
										.Select(x => x.WhenEntered)
										.FirstOrDefault();
									prog_entry.Points = pts;
								}
								else
								{
									prog_entry.Points = entry.Points;
								}

								prog_entry.GradebookStudentProgressItemID = item.GradebookStudentProgressItemID;
								// Set to the raw category id here; when the entry has a category,
								// the lines below replace it with the matching snapshot category's
								// id.
								prog_entry.GradebookStudentProgressCategoryID = entry.GradebookCategoryID;
								prog_entry.IsExtraCredit = entry.IsExtraCredit;
								prog_entry.TotalPoints = entry.TotalPoints;
								prog_entry.DueDate = entry.DueDate;
								prog_entry.Percentage = entry.Percentage;
								prog_entry.OutOfPoints = entry.OutOfPoints;
								prog_entry.OutOfTotalPoints = entry.OutOfTotalPoints;

								if (entry.GradebookCategoryID != null)
								{
									// Finds the snapshot category copied from the entry's original
									// category by PushForSnapshot.
									var prog_category = prog_categories.Where(x => x.GradebookCategoryID == entry.GradebookCategoryID.Value).FirstOrDefault();
									prog_entry.GradebookStudentProgressCategoryID = prog_category.GradebookStudentProgressCategoryID;
								}

								// Entry failures are collected without stopping the inner loop;
								// they are checked only after all of the item's entries are done.
								entry_results += GradebookStudentProgressItemEntry.App.Update(prog_entry);
							}

							results += entry_results;

							// Once any failure is recorded, no further items are processed.
							if (!results.WasSuccessful)
								break;
						}

						results += bill_results;

						if (!results.WasSuccessful)
							break;
					}
				}

				if (results.WasSuccessful) t.Complete();
				return results;
			}
	
			}

			public static List<RegistrationJoinAssessmentPeriod.Full> GetAssessments(Guid GradebookStudentProgressID, Guid AssessmentPeriodID)
			{
				// Percentages are treated as fractions and multiplied by this value to put them on
				// a 0–100 scale.
				int PointsToPercentMultiplier = 100;
				// Returns null when the snapshot is missing, when the course has no assessment
				// periods for the given id, or when the first period has no quick assessments.
				// Only the first period is used.
				var snapshot = Get(GradebookStudentProgressID);
				if (snapshot == null)
					return null;

				var items = GradebookStudentProgressItem.App.GetByGradebookStudentProgressID(GradebookStudentProgressID, null);

				//Get all Course Period Assessments
				var courseJoinAssessmentPeriods = Course.App.GetQuickAssessmentsFor(snapshot.CourseID, AssessmentPeriodID);
				if (courseJoinAssessmentPeriods == null || courseJoinAssessmentPeriods.Count == 0)
					return null;
				var assessments = courseJoinAssessmentPeriods[0].QuickAssessments;
				if (assessments == null)
					return null;

				var course = Course.App.Get(snapshot.CourseID);

				// All active assessments are loaded once and used to look up both titles and
				// letter grades.
				var fakeAssessments = Assessment.App.Search(null).Where(x => x.Active == true).Select(x => (Assessment)x).ToList();

				foreach (var assessment in assessments)
				{
					// The title becomes the matching assessment's abbreviation, or "None" when
					// that is empty.
					var found = fakeAssessments.Where(x => assessment.AssessmentID == x.AssessmentID).FirstOrDefault();
					if (found != null)
						assessment.AssessmentTitle = found.Abbreviation;

					if (string.IsNullOrEmpty(assessment.AssessmentTitle))
						assessment.AssessmentTitle = "None";

					var regid = assessment.RegistrationID;
					var reg_item = items.Where(x => x.RegistrationID == regid).FirstOrDefault();
					// The entry type is set before the skip, so registrations without a snapshot
					// item still carry it.
					assessment.AssessmentEntryType = course.AssessmentEntryType;
					if (reg_item == null)
						continue;


					// Override values win over calculated ones, for the grade and for the points.
					var grade = reg_item.OverrideGrade ?? reg_item.CalculatedGrade;
					assessment.Grade = grade;
					assessment.TotalPoints = reg_item.OverridePoints ?? reg_item.CalculatedPoints;
					assessment.TotalPossiblePoints = reg_item.TotalPossiblePoints;

					//Letter grades.
					if (course.AssessmentEntryType == "LetterGrade")
					{
						//Assign the grade
						var result = fakeAssessments.Where(x => x.Abbreviation == grade).FirstOrDefault();
						if (result != null)
						{
							assessment.AssessmentID = result.AssessmentID;
						}
						else //Try to determine the grade based upon percentage.
						{
							if (reg_item.TotalPossiblePoints > 0m)
							{
								// Falls back to override percentage, then calculated percentage,
								// then points over possible points. Example: 45 of 50 gives 0.9,
								// which becomes 90 and is passed to FindMatching.
								decimal? percentage = reg_item.OverridePercentage ?? reg_item.CalculatedPercentage ?? (reg_item.OverridePoints ?? reg_item.CalculatedPoints) / reg_item.TotalPossiblePoints;

								if (percentage != null)
								{
									// Normalize it to a percentage.
									int maxAssessmentValue = PointsToPercentMultiplier;

									percentage = percentage * (decimal)maxAssessmentValue;

									var matchingAssessment = Assessment.App.FindMatching(fakeAssessments, percentage.Value);
									if (matchingAssessment != null)
									{
										assessment.AssessmentID = matchingAssessment.AssessmentID;
									}
								}

							}
						}
					}
					else //Points.
					{
						// Found with the same RegistrationID test as reg_item, so this is the same
						// first matching item.
						var snapshotItem = items.Where(x => x.RegistrationID == reg_item.RegistrationID).FirstOrDefault();
						// The division runs only when possible points is nonzero; when it is zero
						// but a percentage is stored, the ?? chain stops before dividing.
						if (snapshotItem != null && (snapshotItem.TotalPossiblePoints != 0m || (snapshotItem.OverridePercentage ?? snapshotItem.CalculatedPercentage) != null))
						{
							assessment.PercentageEntered = snapshotItem.OverridePercentage ?? snapshotItem.CalculatedPercentage ?? (snapshotItem.OverridePoints ?? snapshotItem.CalculatedPoints) / snapshotItem.TotalPossiblePoints;
							if (assessment.PercentageEntered != null)
							{
								// Example: a fraction of 0.8734 is formatted with four decimal
								// places using the P format, then stored as 87.34.
								assessment.PercentageEnteredFormatted = string.Format("{0:P4}", assessment.PercentageEntered);
								assessment.PercentageEntered = assessment.PercentageEntered * 100;
							}
						}
						else
						{
							// Reached when possible points is zero and no percentage is stored.
							// CalculatedPercentage is then null, so the inner else branch sets the
							// value to 0.
							if (assessment.PercentageEntered == null)
							{
								if (reg_item.TotalPossiblePoints > 0m)
								{
									assessment.PercentageEntered = reg_item.OverridePercentage ?? reg_item.CalculatedPercentage ?? (reg_item.OverridePoints ?? reg_item.CalculatedPoints) / reg_item.TotalPossiblePoints;
									if (assessment.PercentageEntered != null)
										assessment.PercentageEntered = assessment.PercentageEntered * 100;
								}
								else
								{
									// Rounds to two decimals with banker's rounding; for example,
									// 0.12345 becomes 12.345 and then 12.34.
									assessment.PercentageEntered = Math.Round(reg_item.CalculatedPercentage.GetValueOrDefault() * 100, 2, MidpointRounding.ToEven);
								}
							}
						}
					}
				}

				// The quick assessment objects were changed in place and are returned as the
				// result.
				return assessments;
			}

			/// <summary>
			/// The signed-in guardian's active wards' courses that have snapshots released to
			/// parents, one row per registration with its latest snapshot; narrowed to one ward
			/// (by person) and one academic year when given.
			/// </summary>
			public static PagedResult<GuardianStudentProgress> GetCurrentForGuardian(Guid? StudentPersonID, Guid? SuperTermID, QueryModifier modifier = null)
			{
				// Returns null when no person is signed in.
				var person = Person.App.GetLoggedInPerson();
				if (person == null) return null;
				using (var ctx = NewDataContext)
				{
					// Kept as a query, so the ward filter and the Contains test below are sent to
					// the database along with the item query.
					var wards = ctx.tw_Guardians.Where(g => g.PersonID == person.PersonID && g.Active).Select(g => g.GuardianOfPersonID);
					if (StudentPersonID.HasValue) wards = wards.Where(w => w == StudentPersonID.Value);
					var items = ctx.tw_GradebookStudentProgressItems.Where(i => i.tw_GradebookStudentProgress.ReleaseToParents && wards.Contains(i.tw_Registration.tw_Enrollment.tw_Admission.tw_Student.PersonID));
					// The academic year filter matches the super term of the course's term.
					if (SuperTermID.HasValue) items = items.Where(i => i.tw_GradebookStudentProgress.tw_Course.tw_Term.SuperTermID == SuperTermID.Value);
					// Called inside the using block, so the context is still open while the query
					// runs.
					return ByRegistration(ctx, items, modifier);
				}
			}

			/// <summary>
			/// The signed-in student's courses that have released snapshots, one row per
			/// registration with its latest snapshot; narrowed to one term when given.
			/// </summary>
			public static PagedResult<GuardianStudentProgress> GetCurrentForStudent(Guid? TermID, QueryModifier modifier = null)
			{
				var person = Person.App.GetLoggedInPerson();
				if (person == null) return null;
				using (var ctx = NewDataContext)
				{
					// Matches items whose registration belongs to the signed-in person's student
					// record; the term filter uses the course's TermID.
					var items = ctx.tw_GradebookStudentProgressItems.Where(i => i.tw_GradebookStudentProgress.ReleaseToParents && i.tw_Registration.tw_Enrollment.tw_Admission.tw_Student.PersonID == person.PersonID);
					if (TermID.HasValue) items = items.Where(i => i.tw_GradebookStudentProgress.tw_Course.TermID == TermID.Value);
					return ByRegistration(ctx, items, modifier);
				}
			}

			static PagedResult<GuardianStudentProgress> ByRegistration(PlatformDataContext ctx, IQueryable<tw_GradebookStudentProgressItem> items, QueryModifier modifier)
			{
				// ToList runs the projection in the database; grouping and picking the latest
				// snapshot happen in memory.
				var rows = items.Select(i => new
				{
					i.RegistrationID,
					StudentID = i.tw_Registration.tw_Enrollment.tw_Admission.StudentID,
					i.tw_GradebookStudentProgress.CourseID,
					StudentTitle = i.tw_Registration.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Lastname + ", " + i.tw_Registration.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Firstname,
					CourseTitle = i.tw_GradebookStudentProgress.tw_Course.Title,
					TermID = i.tw_GradebookStudentProgress.tw_Course.TermID,
					TermTitle = i.tw_GradebookStudentProgress.tw_Course.tw_Term.Title,
					i.tw_GradebookStudentProgress.AsOfDate,
					i.tw_GradebookStudentProgress.Created,
					SnapshotTitle = i.tw_GradebookStudentProgress.Title,
					Grade = i.OverrideGrade ?? i.CalculatedGrade
				}).ToList();
				// Makes one row per registration. The latest snapshot is picked by AsOfDate text,
				// then by Created. Example: three released snapshots give one row with
				// NumberOfSnapshots 3.
				var list = rows.GroupBy(r => r.RegistrationID).Select(g =>
				{
					var latest = g.OrderByDescending(r => r.AsOfDate).ThenByDescending(r => r.Created).First();
					return new GuardianStudentProgress
					{
						StudentID = latest.StudentID, RegistrationID = latest.RegistrationID, CourseID = latest.CourseID,
						StudentTitle = latest.StudentTitle, CourseTitle = latest.CourseTitle, TermID = latest.TermID, TermTitle = latest.TermTitle,
						LatestGrade = latest.Grade, LatestSnapshotTitle = latest.SnapshotTitle, NumberOfSnapshots = g.Count()
					};
				}).ToList();
				// Sorting and paging from the modifier are applied to the grouped in-memory list.
				return list.AsQueryable().Apply(ctx, modifier);
			}

			/// <summary>
			/// The released snapshots of one registration in a course, newest first, each with the
			/// registration's item and its grade.
			/// </summary>
			public static PagedResult<Full> GetByCourseAndRegistration(Guid CourseID, Guid RegistrationID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					// Each row pairs a released snapshot with this registration's item in it; it
					// is loaded first and then ordered newest first in memory.
					var rows = (from i in ctx.tw_GradebookStudentProgressItems
								where i.RegistrationID == RegistrationID && i.tw_GradebookStudentProgress.CourseID == CourseID && i.tw_GradebookStudentProgress.ReleaseToParents
								select new
								{
									Snapshot = i.tw_GradebookStudentProgress,
									i.GradebookStudentProgressItemID,
									Grade = i.OverrideGrade ?? i.CalculatedGrade,
									StudentTitle = i.tw_Registration.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Lastname + ", " + i.tw_Registration.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Firstname,
									CourseTitle = i.tw_GradebookStudentProgress.tw_Course.Title
								}).ToList();
					// Each Full copies the snapshot's values and then adds the item id, grade,
					// student name and course title from the row.
					var query = rows.OrderByDescending(r => r.Snapshot.AsOfDate).ThenByDescending(r => r.Snapshot.Created).Select(r => new Full(r.Snapshot)
					{
						GradebookStudentProgressItemID = r.GradebookStudentProgressItemID,
						Grade = r.Grade,
						StudentTitle = r.StudentTitle,
						CourseTitle = r.CourseTitle
					}).AsQueryable();
					// Modifier sorting, if any, is applied after the newest-first ordering.
					return query.Apply(ctx, modifier);
				}
			}

			/// <summary>
			/// Summary row returned by the guardian and student queries: the latest snapshot's
			/// grade and title, plus the count of released snapshots for the registration.
			/// </summary>
			public class GuardianStudentProgress
			{
				public Guid StudentID { get; set; }
				public Guid RegistrationID { get; set; }
				public Guid CourseID { get; set; }
				public String StudentTitle { get; set; }
				public String CourseTitle { get; set; }
				public String LatestGrade { get; set; }
				public String LatestSnapshotTitle { get; set; }
				public int NumberOfSnapshots { get; set; }
				public Guid? TermID { get; set; }
				public String TermTitle { get; set; }
				public GuardianStudentProgress()
				{

				}
			}

		}

		// Use this to system defined filters for use inside the application that
		// should not be visible to the user.
		public class SystemFilters
		{
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				// Objects of any other type pass through with a success result and no changes.
				var results = ValidationResultCollection.Success;

				GradebookStudentProgress obj = to_delete as GradebookStudentProgress;
				if (obj == null)
					return results;

				using (var t = TransactionHelper.NewReadCommitted())
				{
					string msg = string.Empty;
					int count = 0;

					//Associated GradebookStudentProgressItem objects from GradebookStudentProgress.GradebookStudentProgressID -> GradebookStudentProgressItem.GradebookStudentProgressID
					var GradebookStudentProgressItems_type1 = GradebookStudentProgressItem.App.GetByGradebookStudentProgressID(obj.GradebookStudentProgressID, null);
					// The type test also fails on a null result, so a missing lookup counts as
					// having no items.
					if (GradebookStudentProgressItems_type1 is PagedResult<GradebookStudentProgressItem.Full> && GradebookStudentProgressItems_type1.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var record in GradebookStudentProgressItems_type1){
								// Each child item is deleted with confirmation already given, and
								// its results are added to this delete's results.
								results += GradebookStudentProgressItem.App.Delete(record.GradebookStudentProgressItemID, true);
							}
						}
						else
						{
							// When not confirmed, nothing is deleted; only a count is added to the
							// warning message.
							count = GradebookStudentProgressItems_type1.TotalRecords ?? 0;
							if (count > 0) msg += string.Format("<b>{0}</b> Gradebook Student Progress Items will also be deleted.<br/>", count);
						}
					}
					int GradebookStudentProgressCategory_count = 0;
					var GradebookStudentProgressCategorys_type1 = GradebookStudentProgressCategory.App.GetByGradebookStudentProgressID(obj.GradebookStudentProgressID, null);
					if (GradebookStudentProgressCategorys_type1 is PagedResult<GradebookStudentProgressCategory.Full> && GradebookStudentProgressCategorys_type1.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var record in GradebookStudentProgressCategorys_type1){
								results += GradebookStudentProgressCategory.App.Delete(record.GradebookStudentProgressCategoryID, true);
							}
						}
						else
						{
							GradebookStudentProgressCategory_count = GradebookStudentProgressCategorys_type1.TotalRecords ?? 0;
							if (GradebookStudentProgressCategory_count > 0) msg += string.Format("<b>{0}</b> Gradebook Student Progress Categories will also be deleted.<br/>", GradebookStudentProgressCategory_count);
						}
					}

					// The OK/Cancel warning is added only when not confirmed, when children exist,
					// and when nothing has failed.
					if (!string.IsNullOrEmpty(msg) && results.WasSuccessful)
						results.AddResult(new ValidationResult 
									{ 
									ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.OKCancel,
									Message = "Are you sure you want to delete this record?<br/><br/>" + msg
									});

					// Completed only on success; when not confirmed, no deletes were made inside
					// the transaction.
					if (results.WasSuccessful) t.Complete();
					return results;
				}
			}
		}
		
		/// <summary>
		/// Search view of a snapshot, adding display fields that are filled from related rows or by
		/// the App queries.
		/// </summary>
		[System.Xml.Serialization.XmlType("GradebookStudentProgressFull", Namespace="https://www.studentrecords.example/schemas/GradebookStudentProgressFull")]
		public class Full : GradebookStudentProgress, IExtend<GradebookStudentProgress, Full>
		{
			public Full()
			{
			}
			
			public Full(object obj)
			{
				// Copies matching values from the given object onto this instance.
				ApplicationCommon.Apply(this, obj);
			}
			
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			/// <summary>
			/// Course title, filled by NewFullForCourse and by GetByCourseAndRegistration.
			/// </summary>
			[DataField]
			[NiceName("Course")]
			public String CourseTitle { get; set; }
			[DataField]
			[NiceName("Course Join Assessment Period")]
			public String CourseJoinAssessmentPeriodTitle { get; set; }
			/// <summary>
			/// Same name as the key added in AdditionalSelections.
			/// </summary>
			public String AssessmentEntryType { get; set; }
			/// <summary>
			/// Grade, StudentTitle and GradebookStudentProgressItemID are set per registration by
			/// GetByCourseAndRegistration.
			/// </summary>
			public String Grade { get; set; }
			public String StudentTitle { get; set; }
			public decimal? Points { get; set; }
			public decimal? TotalPossiblePoints { get; set; }
			public object[] Plot { get; set; }
			public Guid? GradebookStudentProgressItemID { get; set; }
		}

		public class GradebookStudentProgressPickList : PickList
		{
			public override List<PickListItem> GetItems(Object key)
			{
				var options = new List<PickListItem>();
				// Sorted by Title unless the search sets another order.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<GradebookStudentProgress.Full> records = null;
				var getRecords = true;

				// A key that is not a ParameterDictionary is ignored and an empty dictionary is
				// used instead.
				ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();

				if (dict != null)
				{
					//GradebookStudentProgressID
					if (dict.ContainsKey("GradebookStudentProgressID"))
					{
						var GradebookStudentProgressID = dict["GradebookStudentProgressID"];
						if (GradebookStudentProgressID != null)
							modifier.AddSearch("GradebookStudentProgressID", GradebookStudentProgressID.ToString());
					}
				}

				if (getRecords)
					records = App.Search(modifier);

				if (records == null || records.TotalRecords == 0)
				{
					// When no records are found, a single "None to display" entry with a null
					// value is returned.
					return new List<PickListItem>() {
						new PickListItem("None to display", null)
					};
				}

				foreach (var record in records)
					options.Add(new PickListItem(Convert.ToString(record.Title), Convert.ToString(record.GradebookStudentProgressID)));

				return options;
			}

		
			/// <summary>
			/// Assignments to this property are ignored; it always reports this type.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(GradebookStudentProgress); } set {} }
			public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.GradebookStudentProgressView); } }
		}
	}
}
