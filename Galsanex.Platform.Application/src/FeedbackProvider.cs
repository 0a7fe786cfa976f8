/*
 * Stores students' answers to feedback prompts (receivers) and builds the views shown to students
 * and staff. Static App methods open their own PlatformDataContext through NewDataContext and
 * dispose it before returning. The shape-building queries run once in SQL, then map the results in
 * memory and decide Done or Not Done from whether a provider row exists and whether it holds text.
 * Update redirects a change onto the row that already holds a given receiver and student pair.
 * Search-based lookups add column filters to a QueryModifier and pass it to the inherited Search.
 */
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
	[FeedbackProvider.CascadingDelete]
	public partial class FeedbackProvider : GalsanexPlatformObject<FeedbackProvider, tw_FeedbackProvider>
	{	
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuidForDatabase)]
		[IsRequired]
		[NiceName("Feedback Provider")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid FeedbackProviderID { get; set; }
		
		/// <summary>
		/// The receiver is the prompt being answered; together with StudentID it forms the pair
		/// that Update treats as unique.
		/// </summary>
		[PicklistField(PicklistName = typeof(FeedbackReceiver.FeedbackReceiverPickList), Mode = PicklistMode.Combobox)]
		[IsRequired]
		[NiceName("Feedback Receiver")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid FeedbackReceiverID { get; set; }
		
		[PicklistField(PicklistName = typeof(Student.StudentPickList), Mode = PicklistMode.Combobox)]
		[ForeignKey(typeof(Student), null, "StudentTitle", "Student")]
		[IsRequired]
		[NiceName("Student")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid StudentID { get; set; }
		
		[NiceName("Feedback")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public string Feedback { get; set; }
		
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public bool Active { get; set; }
		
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
		public Nullable<Guid> CreatedBy { get; set; }
		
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
		public Nullable<Guid> ModifiedBy { get; set; }
		
		// Constructors:
		public FeedbackProvider()
		{}

		public FeedbackProvider(tw_FeedbackProvider obj) : base(obj)
		{ }
		
		public override DataContext GetDataContext()
		{
			PlatformDataContext ctx = new PlatformDataContext(this.GetConnectionString());
			// CommandTimeout is in seconds, so commands on this context may run for up to ten
			// hours before timing out.
			ctx.CommandTimeout = 36000;
			return ctx;
		}

		/// <summary>
		/// Builds a throwaway instance only to reach the instance GetDataContext and its connection
		/// string. Each access returns a new context that the caller must dispose, which the App
		/// methods do with using.
		/// </summary>
		protected static PlatformDataContext NewDataContext
        {
			get
            {
				return new FeedbackProvider().GetDataContext() as PlatformDataContext;
			}
		}

		public override int GetSystemClassId()
		{
			// Every call throws, so no code path can get a system class id from this type.
			throw new Exception("The type FeedbackProvider does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				return "FeedbackProvider"; }
		}

		public partial class App : GalsanexCrudApplicationLogic<FeedbackProvider, tw_FeedbackProvider, FeedbackProvider.Full, Guid, App>
		{
            /// <summary>
            /// The students registered in the course, who may be asked for feedback on it.
            /// </summary>
            public static List<PossibleProviderShape> GetPossibleFeedbackProvidersForCourse(Guid? CourseID, QueryModifier modifier)
            {
                // A null course returns an empty list without opening a database context.
                if (!CourseID.HasValue) return new List<PossibleProviderShape>();
                using (var ctx = NewDataContext)
                {
                    // Distinct runs in SQL on the projected fields, so a student with several
                    // registrations in the course appears once. Ordering by last name and then
                    // first name happens in memory after the first ToList, and every row starts
                    // with Include set to true.
                    return (from reg in ctx.tw_Registrations
                            where reg.CourseID == CourseID.Value
                            let student = reg.tw_Enrollment.tw_Admission.tw_Student
                            select new PossibleProviderShape
                            {
                                StudentID = student.StudentID,
                                PersonID = student.PersonID,
                                FirstName = student.tw_Person.Firstname,
                                LastName = student.tw_Person.Lastname,
                                Include = true
                            }).Distinct().ToList().OrderBy(x => x.LastName).ThenBy(x => x.FirstName).ToList();
                }
            }

            public static PagedResult<FeedbackProvider.Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
            {
                // A null modifier is replaced. Otherwise the StudentID filter is added to the
                // caller's own modifier object, so reusing that object keeps the filter.
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("StudentID", "System.Guid", StudentID.ToString()));
				return Search(modifier);
            }

            public static FeedbackProvider NewWithStudentID(Guid StudentID)
            {
                // Creates an unsaved instance through the inherited New with StudentID preset.
                return New(new ParameterDictionary().AddTo("StudentID", StudentID));
			}
			public static PagedResult<FeedbackProvider.Full> GetByFeedbackReceiverID(Guid FeedbackReceiverID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("FeedbackReceiverID", "System.Guid", FeedbackReceiverID.ToString()));
				return Search(modifier);
            }

            public static FeedbackProvider NewWithFeedbackReceiverID(Guid FeedbackReceiverID)
            {
                return New(new ParameterDictionary().AddTo("FeedbackReceiverID", FeedbackReceiverID));
			}

            #region basic operations

            /// <summary>
            /// This needs to take into account the unique constraint on this table:
			/// 
			/// FeedbackReceiverID, StudentID
            /// 
            /// If there's a unique key constraint that this FK belongs to, it's possible to update this object to a
            /// state that a deletion would otherwise have to take place. The code below intercepts this possibility.
            /// </summary>
            /// <param name="PrimaryKeyID"></param>
            /// <param name="Changes"></param>
            /// <returns></returns>
			public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				// Both IDs are read from Changes only. If either one is absent, the duplicate
				// check is skipped and the update goes straight to the base logic.
				Guid? FeedbackReceiverID = Changes.GetValueOr<Guid?>("FeedbackReceiverID", null);
				Guid? StudentID = Changes.GetValueOr<Guid?>("StudentID", null);
				if (FeedbackReceiverID.HasValue && StudentID.HasValue) {
					var existing = GetExistingReceiverIDStudentID(FeedbackReceiverID.Value, StudentID.Value);
					// Example: row A is updated to the pair (R, S) while row B already holds (R,
					// S). The changes are applied to B instead and A is left as it was. The
					// recursive call then finds B as its own key and falls through to the base
					// update, so it goes only one level deep.
					if (existing != null && existing.FeedbackProviderID != PrimaryKeyID)
						return Update(existing.FeedbackProviderID, Changes);
				}
				// The base class is named explicitly because the unqualified Update here resolves
				// to this method and would recurse.
				return GalsanexCrudApplicationLogic<FeedbackProvider, tw_FeedbackProvider, FeedbackProvider.Full, Guid, App>.Update(PrimaryKeyID, Changes);
			}
			
			#endregion
			
            /// <summary>
            /// Filters by student and then by receiver, and returns the first match or null when
            /// the pair has no row.
            /// </summary>
            public static Full GetExistingReceiverIDStudentID(Guid FeedbackReceiverID, Guid StudentID)
            {
                var modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("StudentID", "System.Guid", StudentID.ToString()));
                return GetByFeedbackReceiverID(FeedbackReceiverID, modifier).FirstOrDefault();
            }

			const string DONE = "Done";
			const string NOT_DONE = "Not Done";

			/// <summary>
			/// The active course prompts (receivers) of the courses the student is registered in,
			/// each with the student's provider when there is one: Done once it holds an answer, else Not Done.
			/// </summary>
			public static List<FeedbackProviderShape> GetProviderShapeForPortalCourse(Guid StudentID, QueryModifier modifier = null)
			{
				// Receivers are linked to courses through ParentSystemClassID and ParentID, so
				// only prompts whose parent is a course are kept.
				int courseClassID = new Course().GetSystemClassId();
				using (var ctx = NewDataContext)
				{
					// This query is not run here; it is folded into the main SQL as a subquery on
					// the student's registered course IDs.
					var courseIDs = ctx.tw_Registrations.Where(r => r.tw_Enrollment.tw_Admission.StudentID == StudentID).Select(r => r.CourseID);
					var query = from fr in ctx.tw_FeedbackReceivers
								where fr.Active && fr.ParentSystemClassID == courseClassID && courseIDs.Contains(fr.ParentID)
								join c in ctx.tw_Courses on fr.ParentID equals c.CourseID
								join ap in ctx.tw_AssessmentPeriods on fr.AssessmentPeriodID equals ap.AssessmentPeriodID
								let fp = fr.tw_FeedbackProviders.Where(x => x.StudentID == StudentID).Select(x => new { x.FeedbackProviderID, x.Feedback }).FirstOrDefault()
								orderby ap.AssessmentDueDate, c.Title
								select new { fr, c.CourseID, CourseTitle = c.Title, AssessmentPeriodTitle = ap.PublicMessage, TermTitle = ap.tw_Term.Title, fp };
					// ToList runs the SQL, and the mapping runs in memory. Status is Done only
					// when a provider exists and its Feedback is not empty, so a saved empty
					// answer still shows as Not Done.
					return query.ToList().Select(x => new FeedbackProviderShape
					{
						CourseID = x.CourseID,
						AssessmentPeriodID = x.fr.AssessmentPeriodID,
						FeedbackProviderID = x.fp == null ? (Guid?)null : x.fp.FeedbackProviderID,
						FeedbackReceiverID = x.fr.FeedbackReceiverID,
						CourseTitle = x.CourseTitle,
						AssessmentPeriodTitle = x.AssessmentPeriodTitle,
						Status = x.fp != null && !string.IsNullOrEmpty(x.fp.Feedback) ? DONE : NOT_DONE,
						StatusBool = x.fp != null && !string.IsNullOrEmpty(x.fp.Feedback),
						Inquiry = x.fr.Inquiry,
						StudentID = StudentID,
						TermTitle = x.TermTitle
					}).ToList();
				}
			}

			/// <summary>
			/// The active program prompts for the programs (and their terms' assessment periods) the
			/// student is enrolled in, each with the student's answer when there is one.
			/// </summary>
			public static List<FeedbackProviderPortalProgramShape> GetForPortalProgram(Guid StudentID, QueryModifier modifier = null)
			{
				// Same pattern as the course view, but the parents are programs.
				int programClassID = new Program().GetSystemClassId();
				using (var ctx = NewDataContext)
				{
					// The term and program pairs from the student's enrollments. A prompt
					// qualifies only if the student is enrolled in its program for the same term
					// as its assessment period.
					var enrolled = ctx.tw_Enrollments.Where(e => e.tw_Admission.StudentID == StudentID).Select(e => e.tw_TermJoinProgram);
					var query = from fr in ctx.tw_FeedbackReceivers
								where fr.Active && fr.ParentSystemClassID == programClassID
								join ap in ctx.tw_AssessmentPeriods on fr.AssessmentPeriodID equals ap.AssessmentPeriodID
								where enrolled.Any(t => t.ProgramID == fr.ParentID && t.TermID == ap.TermID)
								join pr in ctx.tw_Programs on fr.ParentID equals pr.ProgramID
								let fp = fr.tw_FeedbackProviders.Where(x => x.StudentID == StudentID).Select(x => new { x.FeedbackProviderID, x.Feedback }).FirstOrDefault()
								orderby ap.AssessmentDueDate, pr.Title
								select new { fr, pr.ProgramID, ProgramTitle = pr.Title, AssessmentPeriodTitle = ap.PublicMessage, TermTitle = ap.tw_Term.Title, fp };
					// Here a provider row counts as Done even when its Feedback is empty, and the
					// answer text is returned in Feedback.
					return query.ToList().Select(x => new FeedbackProviderPortalProgramShape
					{
						Feedback = x.fp == null ? null : x.fp.Feedback,
						FeedbackProviderID = x.fp == null ? (Guid?)null : x.fp.FeedbackProviderID,
						FeedbackReceiverID = x.fr.FeedbackReceiverID,
						ProgramTitle = x.ProgramTitle,
						AssessmentPeriodTitle = x.AssessmentPeriodTitle,
						Status = x.fp != null ? DONE : NOT_DONE,
						StatusBool = x.fp != null,
						ProgramID = x.ProgramID,
						AssessmentPeriodID = x.fr.AssessmentPeriodID,
						Inquiry = x.fr.Inquiry,
						TermTitle = x.TermTitle
					}).ToList();
				}
			}

			/// <summary>
			/// Every student registered in the course (ParentID), each once, with their provider of
			/// the prompt when there is one (a ticked student's is made with the prompt): Done once
			/// it holds an answer, else Not Done.
			/// </summary>
			public static List<FeedbackProviderShape> GetDoneAndNotDoneProviders(Guid FeedbackReceiverID, Guid ParentID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					// Read once up front. If the receiver is not found, every row gets Guid.Empty
					// as AssessmentPeriodID and null as Inquiry.
					var receiver = ctx.tw_FeedbackReceivers.Where(fr => fr.FeedbackReceiverID == FeedbackReceiverID).Select(fr => new { fr.Inquiry, fr.AssessmentPeriodID }).FirstOrDefault();
					// Distinct on students, so a student registered more than once in the course
					// appears once.
					var students = ctx.tw_Registrations.Where(r => r.CourseID == ParentID).Select(r => r.tw_Enrollment.tw_Admission.tw_Student).Distinct();
					// Each registered student is looked up for a provider of this receiver, and fp
					// is null when none exists. Rows are ordered by last name and then first name.
					var query = from s in students
								let fp = ctx.tw_FeedbackProviders.Where(x => x.FeedbackReceiverID == FeedbackReceiverID && x.StudentID == s.StudentID).Select(x => new { x.FeedbackProviderID, x.Feedback }).FirstOrDefault()
								orderby s.tw_Person.Lastname, s.tw_Person.Firstname
								select new { s.StudentID, s.StudentIdentification, s.tw_Person.Firstname, s.tw_Person.MiddleName, s.tw_Person.Lastname, fp };
					return query.ToList().Select(x => new FeedbackProviderShape
					{
						CourseID = ParentID,
						AssessmentPeriodID = receiver == null ? Guid.Empty : receiver.AssessmentPeriodID,
						FeedbackProviderID = x.fp == null ? (Guid?)null : x.fp.FeedbackProviderID,
						FeedbackReceiverID = FeedbackReceiverID,
						Inquiry = receiver == null ? null : receiver.Inquiry,
						Status = x.fp != null && !string.IsNullOrEmpty(x.fp.Feedback) ? DONE : NOT_DONE,
						StatusBool = x.fp != null && !string.IsNullOrEmpty(x.fp.Feedback),
						FirstName = x.Firstname,
						MiddleName = x.MiddleName,
						LastName = x.Lastname,
						StudentIdentification = x.StudentIdentification,
						FullName = string.Format("{0} {1}", x.Firstname, x.Lastname).Trim(),
						StudentID = x.StudentID
					}).ToList();
				}
			}

			/// <summary>
			/// The answers given to one prompt, each with the student's name as FullName.
			/// </summary>
			public static PagedResult<Full> GetProvidersSubView(Guid FeedbackReceiverID, QueryModifier modifier = null)
			{
				// The receiver filter goes through GetByFeedbackReceiverID, so any caller filters
				// and paging in modifier are kept.
				var result = GetByFeedbackReceiverID(FeedbackReceiverID, modifier);
				// FullName is not a data field, so it is filled here from the expanded
				// StudentTitle on each result.
				foreach (var provider in result)
					provider.FullName = provider.StudentTitle;
				return result;
			}
		}
		
		public class SystemFilters
		{
	
		}
		
		/// <summary>
		/// Attached to FeedbackProvider through the attribute on the class, and runs before a row
		/// is deleted.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {

            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
				var result = ValidationResultCollection.Success;
				var tf = to_delete as FeedbackProvider;
				// Anything that is not a FeedbackProvider passes with the success result
				// unchanged.
				if(tf == null)
					return result;
				using(var ts = TransactionHelper.NewReadCommitted())
				{
					var msg = "";
					// A confirmation warning is added only when msg holds text, and the dialog
					// shows msg below a fixed question.
					if(!string.IsNullOrEmpty(msg) && result.WasSuccessful)
						result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + msg });
					// The read-committed transaction is completed only while the result is still
					// successful. Otherwise it is disposed without completing.
					if(result.WasSuccessful)
						ts.Complete();
					return result;
				}
			}
		}
		
		/// <summary>
		/// This is a "flat" extension of FeedbackProvider.
		/// 
		/// It expands all foreign keys that have the
		/// "DataField" attribute.
		/// </summary>
        [System.Xml.Serialization.XmlType("FeedbackProviderFull", Namespace = "https://www.schemas.example/schemas/FeedbackProviderFull")]
		public class Full : FeedbackProvider, IExtend<FeedbackProvider, FeedbackProvider.Full>
		{
			public Full()
            {
			}

            /// <summary>
            /// Fills this instance from obj through ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

            public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
			
			/// <summary>
			/// StudentTitle and FeedbackReceiverTitle are marked DataField and are filled from the
			/// expanded foreign keys. The plain properties below are set by code such as
			/// GetProvidersSubView.
			/// </summary>
			[DataField]
			[NiceName("Student")]
			public string StudentTitle {get; set;}
			
			[DataField]
			[NiceName("Feedback Receiver")]
			public string FeedbackReceiverTitle {get; set;}

			public string FirstName { get; set; }

			public string LastName { get; set; }

			public string Inquiry { get; set; }

			public string StudentIdentification { get; set; }

			public string MiddleName { get; set; }

			public string CourseTitle { get; set; }

			public string FullName { get; set; }

			public string Status { get; set; }

			public bool StatusBool { get; set; }

			public string ProgramTitle { get; set; }

			public string AssessmentPeriodTitle { get; set; }

			public Guid ProgramID { get; set; }

			public Guid AssessmentPeriodID { get; set; }
		}
		
        public class FeedbackProviderPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {

                var param = key as ParameterDictionary;

                return null;

            }

            public override Type OperatingOnType
			{
				get { return typeof(FeedbackProvider); }
				set { }
			}

            public override Type FinderType
			{
				// The view type that the picklist uses as its finder.
				get { return typeof(Galsanex.Platform.Application.Views.FeedbackProviderView); }
			}
        }
    }
}
