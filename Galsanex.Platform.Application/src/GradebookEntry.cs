/*
 * Defines the gradebook entry (assignment) record: its stored fields, with attributes that drive
 * display, validation and pick lists, and a nested App class that queries, creates and copies
 * entries through a PlatformDataContext. Custom queries start from the base search_query and end
 * with Apply, passing the same QueryModifier to both. The GetBy* helpers add a column filter and
 * call Search instead. Copying a single entry, or every entry of one gradebook into another, runs
 * in a read-committed transaction and also copies each entry's attached documents. Validates
 * enforces the category and Out Of rules, and CascadingDelete blocks deletion while snapshot
 * entries or graded registrations reference the entry.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Linq;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Transactions;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
	[DocumentsTrait]
	[GradebookEntry.Validates]
	[GradebookEntry.CascadingDelete]
	public partial class GradebookEntry : GalsanexPlatformObject<GradebookEntry, tw_GradebookEntry>
	{

		#region Database Fields

		
		/// <summary>
		/// Primary key, which NewValue fills with a fresh Guid. Copy overwrites it with
		/// Guid.NewGuid after copying properties, so the duplicate gets its own key.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Gradebook Entry")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid GradebookEntryID { get; set; }

		/// <summary>
		/// Optional here, but Validates requires it when the entry's gradebook has
		/// UseGradebookCategories set. CopyFrom remaps it to the target gradebook's category with
		/// the same title.
		/// </summary>
		[PicklistField(PicklistName = typeof(GradebookCategoriesForGradebookPickList), Mode = PicklistMode.Read, OperatingOnType = typeof(GradebookCategory))]
		[ForeignKey(typeof(GradebookCategory), "Title", "GradebookCategoryTitle", "Gradebook Category")]
		[NiceName("Gradebook Category")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? GradebookCategoryID { get; set; }

		[PicklistField(PicklistName = typeof(Gradebook.GradebookPickList), Mode = PicklistMode.Read)]
		[ForeignKey(typeof(Gradebook), "Title", "GradebookTitle", "Gradebook")]
		[IsRequired]
		[NiceName("Gradebook")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid GradebookID { get; set; }

		/// <summary>
		/// NewForCourse and CopyFrom fill this from the course's default assessment period when the
		/// gradebook uses grading periods. GetForCourse can filter on it.
		/// </summary>
		[NiceName("Snapshot Period")]
		[PicklistField(PicklistName = typeof(CourseJoinAssessmentPeriodsInCoursePickList), Mode = PicklistMode.Read, OperatingOnType = typeof(Gradebook))]
		[ForeignKey(typeof(CourseJoinAssessmentPeriod), null, "CourseJoinAssessmentPeriodTitle", "Snapshot Period")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? CourseJoinAssessmentPeriodID { get; set; }

		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[NewValue("")]
		[Searchable]
		public string Title { get; set; }

		[NiceName("Description")]
		[DataField]
		[DoNotEncode]
		[NewValue("")]
		[Searchable]
		[IsTextArea]
		public string Description { get; set; }

		/// <summary>
		/// Defaults to "Points". The exact value "Out Of" makes Validates require a non-zero
		/// OutOfTotalPoints.
		/// </summary>
		[IsRequired]
		[NiceName("Grading Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[NewValue("Points")]
		[Searchable]
		[GradingTypePickList]
		public string GradingType { get; set; }

		[NiceName("Instructions")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsHtmlEditor]
		public string Instructions { get; set; }

		[IsRequired]
		[NiceName("Is Extra Credit")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool IsExtraCredit { get; set; }

		/// <summary>
		/// Whole points, defaulting to 100. CopyFrom copies it unchanged.
		/// </summary>
		[IsRequired]
		[NiceName("Weight (in points)", "Enter the weight (in points) that you want the assignment to contribute to the category or final grade. If an assignment is within a category, then the points you enter here will be compared to the points of all other assignments in the same category. E.g., if a category has two assignments and you enter 100 points as the weight of assignment #1 and 50 points as the weight of assignment #2, then assignment #1 will be worth twice as much as assignment #2. If you do not use categories, then an assignment's weight will be compared to all other assignments.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(100)]
		public int TotalPoints { get; set; }

		/// <summary>
		/// Queries order by this and then by Title. The calendar queries filter on it with
		/// inclusive bounds, and CopyFrom shifts it from the source term to the target term.
		/// </summary>
		[ManagedDateTime]
		[NiceName("Due Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.OnlyDate)]
		public DateTime? DueDate { get; set; }

		/// <summary>
		/// Nullable. Validates only demands a non-null, non-zero value when GradingType is "Out
		/// Of".
		/// </summary>
		[NiceName("Out Of (Maximum Points)", "Enter the maximum number of points a student can earn on an assignment. E.g., A student can earn x 'out of' a max of 10 points. A quiz with 10 questions might have a maximum point value of 10 points if each question is worth a single point; a writing assignment with 3 questions might have a maximum point value of 20 points if two of the questions are worth 5 points each and the last question is worth 10 points.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int? OutOfTotalPoints { get; set; }

		#endregion

		#region Galsanex Control Fields

		/// <summary>
		/// Defaults to the current time for new records, as Modified does.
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

		#endregion

		#region Derived Fields for Data Views

		#endregion

		#region Data Access

		public GradebookEntry() { }

		public GradebookEntry(tw_GradebookEntry obj) : base(obj) { }

		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 lets each command run for up to ten hours.
			// Each call builds a new context that the caller owns and must dispose.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			// Creates a throwaway entry only to reach GetDataContext, so every read returns a
			// fresh context. The using blocks in App dispose it.
			get { return new GradebookEntry().GetDataContext() as PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			// CopyDocumentsFor stores this value as ParentSystemClassID on copied document joins.
			return 5000;
		}

		public override string SecurableName
		{
			get { return "GradebookEntry"; }
		}

		#endregion

		#region App

		public partial class App : GalsanexCrudApplicationLogic<GradebookEntry, tw_GradebookEntry, GradebookEntry.Full, System.Guid, GradebookEntry.App>
		{
			public static PagedResult<GradebookEntry.Full> GetNotInRegistration(Guid RegistrationID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					// Keeps only entries whose ID is absent from this registration's join rows,
					// that is, assignments not yet linked to the registration. The modifier goes
					// to both search_query and Apply.
					var table = RegistrationJoinGradebookEntry.App.table(ctx);
					return search_query(ctx, modifier).Where(a => !table.Where(b => b.RegistrationID == RegistrationID).Select(b => b.GradebookEntryID).Contains(a.GradebookEntryID)).Apply(ctx, modifier);
				}
			}

			public static PagedResult<GradebookEntry.Full> GetByGradebookID(Guid GradebookID, QueryModifier modifier = null)
			{
				// A null modifier is replaced. A caller-supplied one is mutated, so the
				// GradebookID filter stays on that object if the caller reuses it.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("GradebookID", "System.Guid", GradebookID.ToString()));
				return GradebookEntry.App.Search(modifier);
			}

			public static GradebookEntry NewWithGradebookID(Guid GradebookID)
			{
				// Presets GradebookID through the parameter dictionary handed to New, so the entry
				// New returns already points at that gradebook.
				var pd = new ParameterDictionary().AddTo("GradebookID", GradebookID);

				var ret = GradebookEntry.App.New(pd);
				return ret;
			}

			public static PagedResult<GradebookEntry.Full> GetByGradebookCategoryID(Guid GradebookCategoryID, QueryModifier modifier = null)
			{
				// Same pattern as GetByGradebookID, including mutation of a caller-supplied
				// modifier, filtering on GradebookCategoryID.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("GradebookCategoryID", "System.Guid", GradebookCategoryID.ToString()));
				return GradebookEntry.App.Search(modifier);
			}

			public static GradebookEntry NewWithGradebookCategoryID(Guid GradebookCategoryID)
			{
				var pd = new ParameterDictionary().AddTo("GradebookCategoryID", GradebookCategoryID);

				var ret = GradebookEntry.App.New(pd);
				return ret;
			}

			public static PagedResult<GradebookEntry.Full> GetByCourseJoinAssessmentPeriodID(Guid CourseJoinAssessmentPeriodID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("CourseJoinAssessmentPeriodID", "System.Guid", CourseJoinAssessmentPeriodID.ToString()));
				return GradebookEntry.App.Search(modifier);
			}

			public static GradebookEntry NewWithCourseJoinAssessmentPeriodID(Guid CourseJoinAssessmentPeriodID)
			{
				var pd = new ParameterDictionary().AddTo("CourseJoinAssessmentPeriodID", CourseJoinAssessmentPeriodID);

				var ret = GradebookEntry.App.New(pd);
				return ret;
			}

			public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_GradebookEntry, object>>> AdditionalSelections(DataContext Context)
			{
				// Extra computed columns keyed by name. The keys match the Full properties
				// GradesCount, ShowGradingPeriod and UseGradebookCategories.
				var selections = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_GradebookEntry, object>>>();
				// Counts the entry's registration joins that hold any grade value: a scale item,
				// points, out-of points or a percentage. For example, three joins of which one has
				// all four null give 2.
				selections.Add("GradesCount", p => p.tw_RegistrationJoinGradebookEntries.Where(x => x.GradebookScaleItemID != null || x.Points != null || x.OutOfPoints != null || x.Percentage != null).Count());
				selections.Add("ShowGradingPeriod", p => p.tw_Gradebook.UseGradingPeriod);
				selections.Add("UseGradebookCategories", e => e.tw_Gradebook.UseGradebookCategories);
				return selections;
			}

			public static PagedResult<Full> GetForCourse(Guid CourseID, QueryModifier modifier, Guid? CourseJoinAssessmentPeriodID, Guid? GradebookCategoryID)
			{
				using (var ctx = NewDataContext)
				{
					// The searched entries are inner-joined to gradebooks and kept only where the
					// gradebook belongs to CourseID. The order by due date, then title, is fixed
					// here.
					var gradebooks = ctx.tw_Gradebooks;
					var result = GradebookEntry.App.search_query(ctx, modifier);
					var query = (from gb in gradebooks
											join ge in result on gb.GradebookID equals ge.GradebookID
								 where gb.CourseID == CourseID
								 orderby ge.DueDate, ge.Title
								 select new GradebookEntry.Full(ge)
								  {
									  // The initializer reassigns these fields after the Full(ge)
									  // constructor has run. GradebookID and GradebookTitle come
									  // from the joined gradebook row.
									  Title = ge.Title,
									  Description = ge.Description,
									  DueDate = ge.DueDate,
									  Instructions = ge.Instructions,
									  GradingType = ge.GradingType,
									  TotalPoints = ge.TotalPoints,
									  IsExtraCredit = ge.IsExtraCredit,
									  GradebookID = gb.GradebookID,
									  GradebookTitle = gb.Title,
									  GradebookCategoryID = ge.GradebookCategoryID,
									  GradebookCategoryTitle = ge.GradebookCategoryTitle,
									  ShowGradingPeriod = ge.ShowGradingPeriod,
									  CourseJoinAssessmentPeriodID = ge.CourseJoinAssessmentPeriodID,
									  CourseJoinAssessmentPeriodTitle = ge.CourseJoinAssessmentPeriodTitle
								  }
								  );

				// The optional filters are added after projection, so they compare Full
				// properties. A null argument leaves that dimension unfiltered.
				if (CourseJoinAssessmentPeriodID.HasValue)
					query = query.Where(x => x.CourseJoinAssessmentPeriodID == CourseJoinAssessmentPeriodID);

				if (GradebookCategoryID.HasValue)
					query = query.Where(x => x.GradebookCategoryID == GradebookCategoryID);

					// Apply runs while the context is still open, returning the paged result
					// before disposal.
					return query.Apply(ctx, modifier);
				}
			}

			public static GradebookEntry.Full NewForCourse(Guid CourseID, Guid? GradebookID, Guid? CourseJoinAssessmentPeriodID, Guid? GradebookCategoryID)
			{
				// Starts from App.New() wrapped in Full and fills form fields on it. Nothing in
				// this method calls Update.
				GradebookEntry.Full genf = new GradebookEntry.Full(App.New());
				if (GradebookCategoryID.HasValue)
					genf.GradebookCategoryID = GradebookCategoryID.Value;

				// With no gradebook given, it falls back to the course's gradebook via
				// GetByCourse. An empty CourseID skips that lookup and leaves GradebookID unset.
				if (!GradebookID.HasValue && CourseID != Guid.Empty)
				{
					Gradebook.Full gbo = Gradebook.App.GetByCourse(CourseID);
					if (gbo != null)
						GradebookID = gbo.GradebookID;
				}

				if (GradebookID.HasValue)
				{
					// Sets GradebookByCourseID, not GradebookID; the entry's own GradebookID stays
					// as New produced it.
					genf.GradebookByCourseID = GradebookID.Value;
					Gradebook gb = Gradebook.App.Get(GradebookID.Value);
					if (gb != null)
					{
						genf.UseGradebookCategories = gb.UseGradebookCategories;
						genf.ShowGradingPeriod = gb.UseGradingPeriod;

						// When the gradebook uses grading periods, the course's default period for
						// the current UTC time is preselected. If there is no such period, the
						// method throws and returns no form.
						if (gb.UseGradingPeriod)
						{
							CourseJoinAssessmentPeriod capd = CourseJoinAssessmentPeriod.App.GetDefaultForUtcDate(CourseID, DateTime.UtcNow);
							if (capd != null)
							{
								genf.CourseJoinAssessmentPeriodID = capd.CourseJoinAssessmentPeriodID;
								genf.CourseJoinAssessmentPeriodByCourseID = capd.CourseJoinAssessmentPeriodID;
							}
							else
							{
								throw new Exception("Sorry, a new assignment cannot be added to this Course does not have Assessment Periods setup yet.");
							}
						}
					}
				}

				// An explicit period argument overrides only CourseJoinAssessmentPeriodByCourseID.
				// CourseJoinAssessmentPeriodID keeps the default chosen above.
				if (CourseJoinAssessmentPeriodID.HasValue)
					genf.CourseJoinAssessmentPeriodByCourseID = CourseJoinAssessmentPeriodID.Value;

				// Course title and ID are set only when the course is found; otherwise both keep
				// their defaults.
				if (CourseID != Guid.Empty)
				{
					Course c = Course.App.Get(CourseID);
					if (c != null)
					{
						genf.CourseTitle = c.Title;
						genf.CourseID = CourseID;
					}
				}

				return genf;
			}

			public static ValidationResultCollection CopyFrom(Guid FromGradebookID, Guid ToGradebookID)
			{
				// The existence checks for both gradebooks and for the target course's assessment
				// periods throw before anything is written. A failure there leaves both gradebooks
				// untouched.
				var vrc = ValidationResultCollection.Success;
				Gradebook FromGradebook = Gradebook.App.Get(FromGradebookID);
				if (FromGradebook == null)
					throw new Exception("The FromGradebookID gradebook does not exist!");

				Gradebook ToGradebook = Gradebook.App.Get(ToGradebookID);
				if (ToGradebook == null)
					throw new Exception("The ToGradebookID gradebook does not exist!");

				// The target course must return at least one assessment period, even when the
				// target gradebook does not use grading periods.
				List<CourseJoinAssessmentPeriod.Full> capd = CourseJoinAssessmentPeriod.App.GetByCourseID(ToGradebook.CourseID, null).PagedData;
				if (capd.Count == 0)
					throw new Exception("The course does not have any Assessmment Periods. These must be setup in the Admin.");

				Course fromCourse = Course.App.Get(FromGradebook.CourseID);
				// Term begin dates drive the due-date shift below. If either course has no term,
				// or a term has no begin date, due dates are copied unchanged.
				Term fromTerm = fromCourse.TermID.HasValue ? Term.App.Get(fromCourse.TermID.Value) : null;
				var fromTerm_BeginDate = fromTerm != null ? fromTerm.BeginDate.ToDateTimeNullable() : null;

				Course toCourse = Course.App.Get(ToGradebook.CourseID);
				Term toTerm = toCourse.TermID.HasValue ? Term.App.Get(toCourse.TermID.Value) : null;
				var toTerm_BeginDate = toTerm != null ? toTerm.BeginDate.ToDateTimeNullable() : null;

				// Both gradebooks' category lists are loaded once, before the loop, and matched by
				// title inside it.
				PagedResult<GradebookCategory.Full> FromGradebookCategories = GradebookCategory.App.GetByGradebookID(FromGradebookID, null);
				PagedResult<GradebookCategory.Full> ToGradebookCategories = GradebookCategory.App.GetByGradebookID(ToGradebookID, null);

				List<GradebookEntry.Full> assignments = GradebookEntry.App.GetByGradebookID(FromGradebookID, null).PagedData;
				// An empty source gradebook returns Success without opening a transaction.
				if (assignments == null || assignments.Count == 0)
					return vrc;

				// All new entries and their documents are written in one read-committed
				// transaction. It is completed only if every result succeeded, so one failure
				// discards every copy made so far.
				using (var ts = TransactionHelper.NewReadCommitted())
				{

					foreach (GradebookEntry.Full assignment in assignments)
					{
						GradebookEntry ge = GradebookEntry.App.New();
						// The source category maps to the first target category with the same
						// Title. If none matches, GradebookCategoryID stays as New set it.
						GradebookCategory.Full old_category = FromGradebookCategories.Where(x => x.GradebookCategoryID == assignment.GradebookCategoryID).FirstOrDefault();
						if (old_category != null && ToGradebookCategories != null)
						{
							var _NewCat = ToGradebookCategories.Where(x => x.Title == old_category.Title).FirstOrDefault();
							if (_NewCat != null)
								ge.GradebookCategoryID = _NewCat.GradebookCategoryID;
						}
						ge.GradebookID = ToGradebookID;
						ge.TotalPoints = assignment.TotalPoints;
						ge.Title = assignment.Title;
						ge.Description = assignment.Description;
						ge.Instructions = assignment.Instructions;
						ge.IsExtraCredit = assignment.IsExtraCredit;
						ge.DueDate = assignment.DueDate;
						ge.GradingType = assignment.GradingType;
						ge.OutOfTotalPoints = assignment.OutOfTotalPoints;

						if (assignment.DueDate.HasValue)
						{
							var newdate = assignment.DueDate as DateTime?;

							if (fromTerm_BeginDate.HasValue && toTerm_BeginDate.HasValue)
							{
								// TotalDays is fractional and Convert.ToInt16 rounds it. A due
								// date 14 days and 14:30 hours after a midnight term begin gives
								// 14.6, a shift of 15 days. The new date is the target term's
								// begin day at the original hour and minute, seconds dropped, plus
								// that count. A gap beyond the Int16 range makes Convert.ToInt16
								// throw.
								Int16 days_diff = Convert.ToInt16((assignment.DueDate.Value - fromTerm_BeginDate.Value).TotalDays);
								newdate = new DateTime(toTerm_BeginDate.Value.Year, toTerm_BeginDate.Value.Month, toTerm_BeginDate.Value.Day, assignment.DueDate.Value.Hour, assignment.DueDate.Value.Minute, 0).AddDays(days_diff);
							}
							ge.DueDate = newdate;

						}

						// With grading periods on, the period is the course's default for the
						// shifted due date, or for now when the entry has none. No match throws,
						// and the transaction scope is disposed without completing.
						if (ToGradebook.UseGradingPeriod)
						{
							CourseJoinAssessmentPeriod defCAPD = CourseJoinAssessmentPeriod.App.GetDefaultForUtcDate(ToGradebook.CourseID, ge.DueDate ?? DateTime.UtcNow);
							if (defCAPD == null)
								throw new Exception("This gradebook is setup to use Grading Periods (Course Assessment Periods), but a CourseJoinAssessmentPeriod could not be derived for the course.  Perhaps Assessment Periods aren't setup yet for the Course?");

							ge.CourseJoinAssessmentPeriodID = defCAPD.CourseJoinAssessmentPeriodID;
						}

						// vrc accumulates results, so once an update fails WasSuccessful stays
						// false and the loop breaks. Documents are copied only after an entry's
						// own update succeeded.
						vrc += GradebookEntry.App.Update(ge);
						if (vrc.WasSuccessful)
						{
							vrc += CopyDocumentsFor(assignment.GradebookEntryID, ge.GradebookEntryID);
						}
						else
							break;

					}//end foreach....
					if (vrc.WasSuccessful)
						ts.Complete();
				}
				return vrc;
			}
			
			public static ValidationResultCollection Copy(Guid GradebookEntryID)
			{
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					var vrc = ValidationResultCollection.Success;
					// A missing ID leaves vrc as Success, so the call reports success with nothing
					// copied.
					var ge = App.Get(GradebookEntryID);
					if (ge != null)
					{
						GradebookEntry newGE = new GradebookEntry();
						// CopyProperties fills the new object from the source. The key is then
						// replaced so the copy carries its own ID before Update.
						Extension.CopyProperties(newGE, ge);
						newGE.GradebookEntryID = Guid.NewGuid();
						newGE.Title = "Copy of " + newGE.Title;
						vrc += App.Update(newGE);
						if (vrc.WasSuccessful)
						{
							vrc += CopyDocumentsFor(GradebookEntryID, newGE.GradebookEntryID);

						}
					}
					if (vrc.WasSuccessful)
						ts.Complete();

					return vrc;
				}
			}

			public static ValidationResultCollection CopyDocumentsFor(Guid FromGradebookEntryID, Guid ToGradebookEntryID)
			{
				var vrc = ValidationResultCollection.Success;
				// Each document join of the source entry yields a fresh copy of its document and a
				// new join to the target entry. The source joins and documents are not modified.
				PagedResult<DocumentJoin.Full> docs = DocumentJoin.App.GetByParentID(FromGradebookEntryID, null);
				if (docs != null && docs.Count > 0)
				{
					foreach (DocumentJoin.Full doc in docs)
					{
						Document newdoc = Document.App.Copy(doc.DocumentID);
						DocumentJoin djnewdoc = DocumentJoin.App.NewWithDocumentID(newdoc.DocumentID);
						djnewdoc.ParentID = ToGradebookEntryID;
						// Uses GetSystemClassId() so the new join names gradebook entries as its
						// parent type.
						djnewdoc.ParentSystemClassID = new GradebookEntry().GetSystemClassId();
						vrc += DocumentJoin.App.Update(djnewdoc);
						// Stops at the first failed join. No transaction is opened here, so
						// undoing earlier copies depends on the caller's scope, as in Copy and
						// CopyFrom.
						if (!vrc.WasSuccessful)
							return vrc;
					}
				}
				return vrc;
			}

			/// <summary>
			/// The entry as the assignment calendar's detail shows it: with its course, the
			/// course's teachers and its documents; null when no entry has the ID.
			/// </summary>
			public static Full GetDetailsForCalendar(Guid GradebookEntryID)
			{
				using (var ctx = NewDataContext)
				{
					// Inner joins mean an entry whose gradebook or course row is missing also
					// yields null.
					var found = (from ge in ctx.tw_GradebookEntries
								 where ge.GradebookEntryID == GradebookEntryID
								 join gb in ctx.tw_Gradebooks on ge.GradebookID equals gb.GradebookID
								 join c in ctx.tw_Courses on gb.CourseID equals c.CourseID
								 select new { ge, c.CourseID, CourseTitle = c.Title, GradebookTitle = gb.Title }).FirstOrDefault();
					if (found == null)
						return null;
					// Builds "Firstname Lastname" for each teacher linked to the course and joins
					// them with ", " into TeacherTitle. A course with no teachers gives an empty
					// string.
					var teachers = ctx.tw_CourseJoinTeachers.Where(t => t.CourseID == found.CourseID)
						.Select(t => t.tw_Teacher.tw_Person.Firstname + " " + t.tw_Teacher.tw_Person.Lastname).ToList();
					// Documents come from a separate DocumentJoin call rather than from ctx.
					return new Full(found.ge)
					{
						CourseID = found.CourseID,
						CourseTitle = found.CourseTitle,
						GradebookTitle = found.GradebookTitle,
						TeacherTitle = string.Join(", ", teachers),
						Documents = DocumentJoin.App.GetByParentID(GradebookEntryID, null).PagedData
					};
				}
			}

			/// <summary>
			/// The entries due between Start and End in the courses the persons (students) are
			/// registered in, one per person and entry, with PersonID, course and registration set.
			/// </summary>
			public static List<Full> GetForPersons(List<Guid> PersonIDs, DateTime Start, DateTime End)
			{
				using (var ctx = NewDataContext)
				{
					// The query starts from registrations, so each result row carries the
					// RegistrationID it came through. A person reaches an entry once per
					// registration in that entry's course.
					var query = from r in ctx.tw_Registrations
								let personID = r.tw_Enrollment.tw_Admission.tw_Student.PersonID
								where PersonIDs.Contains(personID)
								join gb in ctx.tw_Gradebooks on r.CourseID equals gb.CourseID
								join ge in ctx.tw_GradebookEntries on gb.GradebookID equals ge.GradebookID
								where ge.DueDate >= Start && ge.DueDate <= End
								orderby ge.DueDate, ge.Title
								select new { ge, personID, r.RegistrationID, r.CourseID, CourseTitle = r.tw_Course.Title, GradebookTitle = gb.Title };
					// The anonymous rows are materialized by ToList first, then wrapped in Full
					// with their extra properties set in memory.
					return query.ToList().Select(x => new Full(x.ge)
					{
						PersonID = x.personID,
						RegistrationID = x.RegistrationID,
						CourseID = x.CourseID,
						CourseTitle = x.CourseTitle,
						GradebookTitle = x.GradebookTitle
					}).ToList();
				}
			}

			/// <summary>
			/// The entries due between Start and End in those of the courses (of the term) the
			/// logged-in person is registered in as a student; none when no one is logged in.
			/// </summary>
			public static List<Full> GetForLoggedInStudent(Guid TermID, List<Guid> CourseIDs, DateTime Start, DateTime End)
			{
				// With no logged-in person, the method returns an empty list rather than an error.
				Person person = Person.App.GetLoggedInPerson();
				if (person == null) return new List<Full>();
				using (var ctx = NewDataContext)
				{
					// Registrations must belong to the person, be in one of CourseIDs and be in
					// the given term. An empty CourseIDs list returns nothing.
					var query = from r in ctx.tw_Registrations
								where r.tw_Enrollment.tw_Admission.tw_Student.PersonID == person.PersonID
									  && CourseIDs.Contains(r.CourseID) && r.tw_Course.TermID == TermID
								join gb in ctx.tw_Gradebooks on r.CourseID equals gb.CourseID
								join ge in ctx.tw_GradebookEntries on gb.GradebookID equals ge.GradebookID
								where ge.DueDate >= Start && ge.DueDate <= End
								orderby ge.DueDate, ge.Title
								select new { ge, r.RegistrationID, r.CourseID, CourseTitle = r.tw_Course.Title, GradebookTitle = gb.Title };
					return query.ToList().Select(x => new Full(x.ge)
					{
						PersonID = person.PersonID,
						RegistrationID = x.RegistrationID,
						CourseID = x.CourseID,
						CourseTitle = x.CourseTitle,
						GradebookTitle = x.GradebookTitle
					}).ToList();
				}
			}
		}



		#endregion

		#region System Filters

		public class SystemFilters
		{
		}

		#endregion

		#region Validation

		public class Validates : Galsanex.Common.Lib.Application.Validates
		{
			public override ValidationResultCollection Validate()
			{
				var vrc = ValidationResultCollection.Success;
				// Reloads the entry's gradebook by ID. If it is not found, the category rule is
				// skipped.
				GradebookEntry ge = this.This as GradebookEntry;
				Gradebook gb = Gradebook.App.Get(ge.GradebookID);
				if (gb != null && gb.UseGradebookCategories)
				{
					if (ge.GradebookCategoryID == null)
						vrc.AddResult(ValidationResult.InvalidField("GradebookCategoryID", "The gradebook requires Categories; please provide a Category for the Assignment."));

				}

				// Only the exact string "Out Of" triggers this check, and it rejects a null or 0
				// OutOfTotalPoints.
				if (ge.GradingType == "Out Of" && (ge.OutOfTotalPoints == null || ge.OutOfTotalPoints == 0))
				{
					vrc.AddResult("OutOfTotalPoints", "Please enter a Out Of points value greater than 0.");
				}

				return vrc;
			}
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var vrc = ValidationResultCollection.Success;

				// Anything that is not a GradebookEntry passes with Success and nothing deleted.
				GradebookEntry gcat = to_delete as GradebookEntry;
				if (gcat == null)
					return vrc;

				string confirmedMessage = "";

				// The checks and any cascading deletes share one read-committed transaction, which
				// is completed only when no error was added.
				using (var ts = TransactionHelper.NewReadCommitted())
				{

					// Any snapshot progress entry referencing this entry blocks deletion, and the
					// message reports their count.
					PagedResult<GradebookStudentProgressItemEntry.Full> hgpe = GradebookStudentProgressItemEntry.App.GetByGradebookEntryID(gcat.GradebookEntryID, null);
					if (hgpe != null && hgpe.TotalRecords > 0)
					{
						vrc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Gradebook Snapeshot Entries are using this Gradebook Entry.", hgpe.TotalRecords));
					}

					// Any join GetCompleteByGradebookEntryID returns blocks deletion. Only when
					// there are none and the delete is confirmed are all of the entry's
					// registration joins deleted. Those deletions are rolled back if the snapshot
					// check already failed. Without confirmation nothing is deleted and Success is
					// returned.
					List<RegistrationJoinGradebookEntry> rjcCounts = RegistrationJoinGradebookEntry.App.GetCompleteByGradebookEntryID(gcat.GradebookEntryID);
					if (rjcCounts != null && rjcCounts.Count > 0)
					{
						vrc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Registrations have grades are tied to Assignment.", rjcCounts.Count));
					}
					else
					{
						if (Confirmed)
						{
							PagedResult<RegistrationJoinGradebookEntry.Full> regJoinTeachRender = RegistrationJoinGradebookEntry.App.GetByGradebookEntryID(gcat.GradebookEntryID, null);
							foreach (RegistrationJoinGradebookEntry.Full regJoinEntry in regJoinTeachRender)
								vrc += RegistrationJoinGradebookEntry.App.Delete(regJoinEntry.RegistrationJoinGradebookEntryID, true);
						}
					}

					if (!string.IsNullOrEmpty(confirmedMessage) && vrc.WasSuccessful)
						vrc.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() { ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.FormConfirmMessage, Message = "Are you sure you want to delete this record?<br/><br/>" + confirmedMessage });

					if (vrc.WasSuccessful)
						ts.Complete();

					return vrc;
				}
			}
		}
		#endregion

		#region Full

		[XmlType("GradebookEntryFull", Namespace = "https://www.vendor.example/schemas/GradebookEntryFull")]
		public class Full : GradebookEntry, IExtend<GradebookEntry, GradebookEntry.Full>
		{
			public Full() { }
			/// <summary>
			/// Both argument-taking constructors hand their input to ApplicationCommon.Apply to
			/// fill this object. The queries above pass a tw_GradebookEntry row.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, new object[] { obj });
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
			public string GradebookTitle { get; set; }

			[DataField]
			[NiceName("Gradebook Category")]
			public string GradebookCategoryTitle { get; set; }

			[DataField]
			[NiceName("Course Join Assessment Period")]
			public string CourseJoinAssessmentPeriodTitle { get; set; }

			/// <summary>
			/// Matches the GradesCount key in AdditionalSelections.
			/// </summary>
			public int? GradesCount { get; set; }

			public Boolean UseGradebookCategories { get; set; }

			public RegistrationJoinGradebookEntry.Full Entry { get; set; }
			public bool HasGradebook { get; set; }
			public string TeacherTitle { get; set; }

			/// <summary>
			/// Set by the calendar queries to the registration through which the row was found.
			/// </summary>
			public Guid? RegistrationID { get; set; }
			public string GradeOrPoints { get; set; }
			public decimal? Points { get; set; }
			public string GradebookScaleItemTitle { get; set; }
			public string TabIndex { get; set; }
			public Guid? CourseID { get; set; }
			public string CourseTitle { get; set; }
			/// <summary>
			/// Set by GetForPersons and GetForLoggedInStudent to the student the row belongs to.
			/// </summary>
			public Guid? PersonID { get; set; }
			public bool ShowGradingPeriod { get; set; }
			/// <summary>
			/// Set by NewForCourse, together with the next property: the gradebook and the
			/// preselected or given assessment period for the new entry's form.
			/// </summary>
			public Guid? GradebookByCourseID { get; set; }
			public Guid? CourseJoinAssessmentPeriodByCourseID { get; set; }
			/// <summary>
			/// Set by GetDetailsForCalendar to the entry's document joins.
			/// </summary>
			public List<DocumentJoin.Full> Documents { get; set; }
			public decimal Percentage { get; set; }
			public string PercentageDisplay { get; set; }
			public string CategoryPercentageDisplay { get; set; }
			public string PointsDisplay { get; set; }
			public string EnrollmentTitle { get; set; }
			public bool IsBreak { get; set; }
			public bool IsRowBreak { get; set; }
			public bool HideGrades { get; set; }
			public bool IsSpecial { get; set; }
			public List<PickListItem> Scales { get; set; }
			public List<PickListItem> Specials { get; set; }

			public bool Ignore { get; set; }
			public string SpecialType { get; set; }
		}

		#endregion

		#region PickList
		public class GradebookEntryPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> Items = new List<PickListItem>();
				// Items are sorted by Title by default.
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<GradebookEntry.Full> _GradebooksEntries = null;
				bool ShouldExecute = true;

				// The key is used only when it is a ParameterDictionary. A non-null
				// GradebookEntryID in it narrows the search to that value.
				ParameterDictionary ParmDictionary = (key as ParameterDictionary) ?? new ParameterDictionary();

				if (ParmDictionary != null && ParmDictionary.ContainsKey("GradebookEntryID"))
				{
					Object o = ParmDictionary["GradebookEntryID"];
					if (o != null)
						modifier.AddSearch("GradebookEntryID", o.ToString());
				}

				if (ShouldExecute)
					_GradebooksEntries = GradebookEntry.App.Search(modifier);

				// No match returns a single "None to display" item with a null value instead of an
				// empty list.
				if (_GradebooksEntries == null || _GradebooksEntries.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}

				foreach (GradebookEntry.Full ge in _GradebooksEntries)
					Items.Add(new PickListItem(Convert.ToString(ge.Title), Convert.ToString(ge.GradebookEntryID)));

				return Items;
			}

			public override System.Type OperatingOnType
			{
				get { return typeof(GradebookEntry); }
				// The setter discards its value, so the type is always GradebookEntry.
				set { }
			}

			public override System.Type FinderType
			{ get { return typeof(Galsanex.Platform.Application.Views.GradebookEntryView); } }


		}

		#endregion
	}
}
