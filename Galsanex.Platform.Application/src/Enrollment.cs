/*
 * Defines the enrollment record, which links an admission to a program offered in a term, and its
 * table mapping; the attributes on each property drive its picklists, defaults, validation, search
 * and display. The nested App class holds static helpers. The GetBy… methods add one column filter
 * to a QueryModifier and hand it to Search, and the NewWith… methods pre-fill one foreign key
 * through New. The remaining queries each open their own PlatformDataContext through
 * NewDataContext, compose LINQ against its tables and materialize the results before the context
 * is disposed.
 */
using System;
using System.Linq;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using System.Collections.Generic;


namespace Galsanex.Platform.Application
{
    [NotesTrait]
    [TagsTrait]
    [DocumentsTrait(typeof(Enrollment.App), "GetDocumentMetaData")]
    [MultiPartFormRequestsTrait]
    [GenerateOrder(new string[] { "EnrollmentID", "AdmissionID", "TermJoinProgramID", "CreditTypeID", "SchoolDistrictID", "EnrollmentDate", "AutoRegister", "TranscriptNotes", "AttendanceNotes", "GeneratedAttendanceNotes" })]

    [Enrollment.CascadingDelete]
    public partial class Enrollment : GalsanexPlatformObject<Enrollment, tw_Enrollment>, IFilterable, ITitleExpression<tw_Enrollment>
    {
        #region properties

        // The key is a fresh Guid on new records, and it is hidden and disabled so users never set
        // or see it.
        [PrimaryKey][NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Enrollment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid EnrollmentID { get; set; }
        
        // Required link to the admission; GetByAdmissionID filters on it, and the title expression
        // reaches the student's name through the admission row.
        [PicklistField(PicklistName = typeof(Admission.AdmissionPickList),Mode = PicklistMode.Autocomplete)]
        [ForeignKey(typeof(Admission), null, "AdmissionTitle", "Admission")]
        [IsRequired]
        [NiceName("Admission")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid AdmissionID { get; set; }
                
        // Required link to the term/program pairing; the course and guardian queries below reach
        // the term and program through the tw_TermJoinProgram row behind this key.
        [PicklistField(PicklistName = typeof(TermJoinProgram.TermJoinProgramPickList), DynamicPropertyName = "TermID", Mode = PicklistMode.Autocomplete)]
        [ForeignKey(typeof(TermJoinProgram), "TermJoinProgramID", "TermJoinProgramTitle", "TermJoinProgram")]
        [IsRequired]
        [NiceName("Program to Enroll Student Into")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid TermJoinProgramID { get; set; }

        // Required, and new records get their default from the GetCreditType special value rather
        // than a literal.
        [PicklistField(PicklistName = typeof(CreditType.CreditTypePickList), Mode = PicklistMode.Autocomplete)]
        [ForeignKey(typeof(CreditType), "Title", "CreditTypeTitle", "CreditType")]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.GetCreditType)]
        [NiceName("Credit Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid CreditTypeID { get; set; }
        
        // Nullable, so an enrollment may have no school district; GetBySchoolDistrictID only
        // matches rows where it is set.
        [PicklistField(PicklistName = typeof(SchoolDistrict.SchoolDistrictPickList), Mode = PicklistMode.Autocomplete)]
        [ForeignKey(typeof(SchoolDistrict), "Title", "SchoolDistrictTitle", "SchoolDistrict")]
        [NiceName("School District")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? SchoolDistrictID { get; set; }
        
        // Optional link to the lead; GetByLeadID filters on it.
        [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.Autocomplete)]
        [ForeignKey(typeof(Lead), "DateOfLead", "LeadTitle", "Lead")]
        [NiceName("Lead")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? LeadID { get; set; }
        
        // Held as text rather than DateTime, while being required and shown as a date, time and
        // time zone.
        [IsRequired]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeAndTimezone)]
        [ManagedDate]
        [NiceName("Enrollment Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public string EnrollmentDate { get; set; }
        
        // New enrollments default to auto-register.
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        [NiceName("Auto Register")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public bool AutoRegister { get; set; }
        
        // Capped at 4000 characters and defaulting to an empty string, so new records start
        // non-null and can be matched by text search.
        [StringLength(4000)]
        [NewValue("")]
        [Searchable]
        [NiceName("Transcript Notes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        public string TranscriptNotes { get; set; }
        
        // Same limits and defaults as the transcript notes.
        [StringLength(4000)]
        [NewValue("")]
        [Searchable]
        [NiceName("Attendance Notes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        public string AttendanceNotes { get; set; }
        
        // Same limits and defaults as the other notes fields.
        [StringLength(4000)]
        [NewValue("")]
        [Searchable]
        [NiceName("Generated Attendance Notes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        public string GeneratedAttendanceNotes { get; set; }
        
        // Required, and new records default to allowing the student off campus.
        [IsRequired]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NiceName("Can Leave Campus")]
        public bool CanLeaveCampus { get; set; }
        
        // Stamped with the UTC time on creation and disabled in the editor.
        [IsRequired]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeAndTimezone)]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Created")]
        public DateTime Created { get; set; }
        
        // Nullable and disabled.
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Created By")]
        public Guid? CreatedBy { get; set; }
        
        // Starts at the UTC creation time, like Created, and is disabled in the editor.
        [IsRequired]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeAndTimezone)]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Modified")]
        public DateTime Modified { get; set; }
        
        // Nullable and disabled, like CreatedBy.
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Modified By")]
        public Guid? ModifiedBy { get; set; }
        
        // Nullable, so "no hours recorded" stays distinct from zero.
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NiceName("Community Service Hours")]
        public decimal? CommunityServiceHours { get; set; }
        
        // Unlike the other notes fields it carries no StringLength cap.
        [NewValue("")]
        [Searchable]
        [NiceName("Attendance TableCSV", "For use on End of Semester Student Feedback Report")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        public string AttendanceTableCSV { get; set; }


        #endregion properties
        #region constructors

        public Enrollment(){}
		
		// Wraps an existing table row via the base constructor.
		public Enrollment(tw_Enrollment obj) : base(obj) {}
		
		
		#endregion constructors
        #region other galsanex methods

        public override DataContext GetDataContext()
        {
            // The command timeout is in seconds, so 36000 lets one query run for up to ten hours
            // before LINQ to SQL aborts it.
            return new PlatformDataContext(this.GetConnectionString()){CommandTimeout = 36000};
        }


        // Each read builds a throwaway Enrollment only to get its connection string and returns a
        // new context; the caller owns it and must dispose it, as every use here does with using.
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                var p = new Enrollment();
                var c = p.GetDataContext() as PlatformDataContext;                       
                return c;
            }
        }
        
        // The editor view type the framework opens for this record.
        public override Type GetEditorViewType()
        {
            return typeof(EnrollmentView);
        }
		
		
		#endregion other galsanex methods
        
        #region IFilterable

        // Counts the enrollments matching one filter or filter condition: the modifier carries the
        // ID, search_query builds the base query, Apply narrows it, and Count runs before the
        // context is disposed.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var Modifier = new QueryModifier();
            Modifier.FilterID = FilterIDOrFilterConditionID;
                        
            using (PlatformDataContext ctx = Enrollment.NewDataContext)
            {
                var baseQuery = GalsanexCrudApplicationLogicBase<Enrollment, tw_Enrollment, Enrollment.Full, Enrollment.App>.search_query(ctx, Modifier);

                return baseQuery.Apply(ctx, Modifier).Count();
                                
            }
        }

        #endregion IFilterable

        // The title is "Lastname, Firstname" of the student's person row, e.g. "Smith, Ann";
        // FirstOrDefault yields null when no person row matches, and the subquery stays inside the
        // expression so it can be translated into SQL.
        System.Linq.Expressions.Expression<Func<Galsanex.Platform.Application.Data.tw_Enrollment, String>> ITitleExpression<Data.tw_Enrollment>.GetTitleExpression(DataContext ctx)
        {
            return s => (from p in ctx.GetTable<Galsanex.Platform.Application.Data.tw_Person>() where p.PersonID == s.tw_Admission.tw_Student.PersonID select (p.Lastname + ", " + p.Firstname)).FirstOrDefault();
        }

        public override int GetSystemClassId()
        {
            return 1450;
        }

        // The name security checks use for this record type.
        public override string SecurableName
        {
            get { return "Enrollment"; }
        }

        public partial class App
            : GalsanexCrudApplicationLogic<Enrollment, tw_Enrollment, Enrollment.Full, Guid, Enrollment.App>
        {
            /// <summary>
            /// A passed-in modifier is changed in place, so reusing it for a second GetBy… call
            /// makes both column filters apply together; passing null starts from a fresh modifier.
            /// </summary>
            public static PagedResult<Full> GetByAdmissionID(Guid AdmissionID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AdmissionID", "System.Guid", AdmissionID.ToString()));
                return Search(modifier);
            }

            public static Enrollment NewWithAdmissionID(Guid AdmissionID)
            {
                // Only AdmissionID is pre-filled; the other fields take their NewValue defaults.
                return New(new ParameterDictionary().AddTo("AdmissionID", AdmissionID));
            }


            /// <summary>
            /// Same pattern as GetByAdmissionID, filtering on the credit type.
            /// </summary>
            public static PagedResult<Full> GetByCreditTypeID(Guid CreditTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("CreditTypeID", "System.Guid", CreditTypeID.ToString()));
                return Search(modifier);
            }

            public static Enrollment NewWithCreditTypeID(Guid CreditTypeID)
            {
                return New(new ParameterDictionary().AddTo("CreditTypeID", CreditTypeID));
            }


            /// <summary>
            /// Same pattern, filtering on the school district.
            /// </summary>
            public static PagedResult<Full> GetBySchoolDistrictID(Guid SchoolDistrictID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("SchoolDistrictID", "System.Guid", SchoolDistrictID.ToString()));
                return Search(modifier);
            }

            public static Enrollment NewWithSchoolDistrictID(Guid SchoolDistrictID)
            {
                return New(new ParameterDictionary().AddTo("SchoolDistrictID", SchoolDistrictID));
            }


            /// <summary>
            /// Same pattern, filtering on the term/program pairing.
            /// </summary>
            public static PagedResult<Full> GetByTermJoinProgramID(Guid TermJoinProgramID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("TermJoinProgramID", "System.Guid", TermJoinProgramID.ToString()));
                return Search(modifier);
            }

            public static Enrollment NewWithTermJoinProgramID(Guid TermJoinProgramID)
            {
                return New(new ParameterDictionary().AddTo("TermJoinProgramID", TermJoinProgramID));
            }


            /// <summary>
            /// Same pattern, filtering on the lead.
            /// </summary>
            public static PagedResult<Full> GetByLeadID(Guid LeadID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("LeadID", "System.Guid", LeadID.ToString()));
                return Search(modifier);
            }

            public static Enrollment NewWithLeadID(Guid LeadID)
            {
                return New(new ParameterDictionary().AddTo("LeadID", LeadID));
            }

            /// <summary>
            /// The admission's enrollments in terms that begin after the given date: the ones a
            /// graduation or attrition on that date leaves in the future (the change-status form
            /// lists them). Term dates are stored as yyyy-MM-dd text, so they compare as text.
            /// </summary>
            public static List<Full> GetFutureEnrollmentsFor(Guid AdmissionID, string Date)
            {
                // Convert.ToDateTime throws FormatException on unparseable text and returns
                // DateTime.MinValue for null, which would make every term count as future.
                var date = Convert.ToDateTime(Date).ToProperString();
                List<Guid> futureTermIDs;
                // The term IDs are read into a list before the context is disposed, so the later
                // filter runs in memory.
                using (var ctx = Enrollment.NewDataContext)
                    futureTermIDs = ctx.tw_Terms.Where(t => string.Compare(t.BeginDate, date) > 0).Select(t => t.TermID).ToList();
                // Enrollments without a TermID are dropped; the rest are kept when their term is
                // in the list.
                return GetByAdmissionID(AdmissionID).PagedData.Where(e => e.TermID.HasValue && futureTermIDs.Contains(e.TermID.Value)).ToList();
            }

            /// <summary>
            /// All the student's enrollments, each with its academic year's and term's codes.
            /// </summary>
            public static List<Full> GetListForStudent(Guid StudentID)
            {
                // A null PagedData becomes an empty list, so the method never returns null.
                var enrollments = GetByStudentID(StudentID).PagedData ?? new List<Full>();
                using (var ctx = NewDataContext)
                {
                    // One query fetches both codes for all of the student's enrollments, keyed by
                    // EnrollmentID; as the primary key it is unique, so ToDictionary does not
                    // throw on duplicates.
                    var codes = ctx.tw_Enrollments.Where(e => e.tw_Admission.StudentID == StudentID)
                        .Select(e => new { e.EnrollmentID, SuperTermCode = e.tw_TermJoinProgram.tw_Term.tw_SuperTerm.Code, TermCode = e.tw_TermJoinProgram.tw_Term.Code })
                        .ToDictionary(x => x.EnrollmentID);
                    // Enrollments with no matching entry keep whatever codes they already had.
                    foreach (var e in enrollments.Where(e => codes.ContainsKey(e.EnrollmentID)))
                    {
                        e.SuperTermCode = codes[e.EnrollmentID].SuperTermCode;
                        e.TermCode = codes[e.EnrollmentID].TermCode;
                    }
                }
                return enrollments;
            }

            /// <summary>
            /// The enrollments that can register in the course and have not yet: in the course's
            /// term, with a program linked to the course (as DeriveForRegistration finds them).
            /// </summary>
            public static List<Full> GetCanRegisterForCourse(Guid CourseID)
            {
                using (var ctx = NewDataContext)
                {
                    // This stays an unexecuted query: each enrollment pairs with the course only
                    // when the course is in the enrollment's term, the program is linked to the
                    // course, and no registration for that course and enrollment exists yet.
                    var ids = from e in ctx.tw_Enrollments
                              from c in ctx.tw_Courses
                              where c.CourseID == CourseID && c.TermID == e.tw_TermJoinProgram.TermID
                                  && ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == CourseID && pjc.ProgramID == e.tw_TermJoinProgram.ProgramID)
                                  && !ctx.tw_Registrations.Any(r => r.CourseID == CourseID && r.EnrollmentID == e.EnrollmentID)
                              select e.EnrollmentID;
                    // The ID query is nested into search_query's projection as a subquery, and
                    // ToList runs it while the context is still open.
                    return search_query(ctx).Where(x => ids.Contains(x.EnrollmentID)).ToList();
                }
            }

            /// <summary>
            /// The programs of the current enrollments (terms running today) of the students the
            /// person is an active guardian of; the wards' form of GetCurrentEnrollmentsForPersonsStudent.
            /// </summary>
            public static List<Program> GetCurrentEnrollmentsForWardsOfPerson(Guid PersonID)
            {
                using (PlatformDataContext ctx = Enrollment.NewDataContext)
                {
                    // Its result is only tested with Contains on enrollment IDs, restricting the
                    // query to enrollments of terms running today.
                    var enrollments = CreateEnrollmentLogicForToday(ctx);
                    // Only active guardian links count, and this query is composed into the one
                    // below rather than run on its own.
                    var wards = ctx.tw_Guardians.Where(g => g.PersonID == PersonID && g.Active).Select(g => g.GuardianOfPersonID);
                    // Distinct runs on the program rows in SQL, so a program shared by several
                    // wards appears once, before each row is wrapped as a Program.
                    return (from e in ctx.tw_Enrollments
                            where enrollments.Contains(e.EnrollmentID) && wards.Contains(e.tw_Admission.tw_Student.PersonID)
                            select e.tw_TermJoinProgram.tw_Program).Distinct().ToList().Select(p => new Program(p)).ToList();
                }
            }
        }
    }
}
