/*
 * Defines the course record: each data-field property maps to a column of the tw_Course row and
 * carries attributes for its display label, picklist, foreign-key title, sorting, searching,
 * length limit and the value a new record starts with. The static search_query and Get members
 * forward to the nested App class. App holds the course-specific queries: finding a course by its
 * details, listing courses outside a program, collecting the occurrences students are registered
 * for, picking courses for document templates and daily attendance, and building document-upload
 * rows. Each App query opens its own data context through NewDataContext, runs LINQ to SQL against
 * it and materializes the result before the context is disposed, so no context is shared between
 * calls.
 */
using System;
using System.Linq;

using System.Linq.Expressions;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application {
    [Validates]
    [RegistrationsTrait]
    [EvaluationMatrixTrait]
    [OccurrencesTrait]
    [RecursTrait]
    [TagsTrait]
    [MetaDataTrait]
    [AttendanceTakenForTrait(typeof(Attendance.App), "GetAttendeesForOccurrence")]
    [GenerateOrder(new String[]{"CourseID", "TermID", "Title", "Description", "DepartmentID", "CourseNumber", "Credits", "CourseTemplateID", "ProgramGroupID", "AutoRegister", "OnTranscript", "InGPA", "OnReport"})]
    [CascadingDelete]
    public partial class Course : GalsanexPlatformObject<Course,Data.tw_Course> , IFilterable, ITitleAndDescription {
        // Callers pass a QueryModifier to add filters, paging and sorting; the modifier, which may
        // be null, is handed to App unchanged.
        public static System.Linq.IQueryable<Full> search_query(System.Data.Linq.DataContext ctx, Galsanex.Common.Lib.QueryModifier modifier = null) { return App.search_query(ctx, modifier); }
        // Looks up one course by its key through App.
        public static Course Get(System.Guid CourseID) { return App.Get(CourseID); }
        
        // The key of the record. It is hidden and disabled so it is never edited, and a new record
        // takes its value from the ObjectIDCookieOrSession special value. The self-referencing
        // ForeignKey and picklist let the key be shown as the course title.
        [PicklistField(PicklistName = typeof(CoursePickList), Mode = PicklistMode.ConfigOverride)]
        [ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.ObjectIDCookieOrSession)]
        [IsRequired]
        [NiceName("Course")]
        [Sortable]
        [DataField]
        [DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid CourseID {get; set;}
        
        // Optional link to a course template, shown through its title as CourseTemplateTitle.
        [PicklistField(PicklistName = typeof(CourseTemplate.CourseTemplatePickList), Mode = PicklistMode.ConfigOverride)]
        [ForeignKey(typeof(CourseTemplate), "Title", "CourseTemplateTitle", "CourseTemplate")]
        [NiceName("Course Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? CourseTemplateID {get; set;}
        
        // The term the course runs in. GetCoursesForDailyAttendance,
        // GetCoursesWithoutDocumentTemplate and Find filter on it, and a course with no term never
        // passes those filters.
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.ConfigOverride)]
        [ForeignKey(typeof(Term), "Title", "TermTitle", "Term")]
        [NiceName("Term")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? TermID {get; set;}
        
        // Optional program group, shown by its title.
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.ConfigOverride)]
        [ForeignKey(typeof(ProgramGroup), "Title", "ProgramGroupTitle", "ProgramGroup")]
        [NiceName("Program Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? ProgramGroupID {get; set;}
        
        // Required and limited to 100 characters; a new record starts with an empty string. Find
        // matches it exactly, and the daily-attendance and document-template lists sort by it.
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue((object)"")]
        public String Title {get; set;}
        
        // Free text edited in a text area. Find requires an exact match on it as well as on the
        // title.
        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue((object)"")]
        [IsTextArea]
        public String Description {get; set;}
        
        [PicklistField(PicklistName = typeof(Department.DepartmentPickList), Mode = PicklistMode.ConfigOverride)]
        [ForeignKey(typeof(Department), "Title", "DepartmentTitle", "Department")]
        [NiceName("Department")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? DepartmentID {get; set;}
        
        // Optional number of up to 50 characters; searchable, and empty on a new record.
        [NiceName("Course Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue((object)"")]
        public String CourseNumber {get; set;}
        
        // Starts at 0 on a new record. Find compares it as a decimal, so a stored 3.00 matches a
        // passed 3.
        [NiceName("Credits")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(0)]
        public decimal Credits {get; set;}        

        // AutoRegister, OnTranscript, InGPA and OnReport all start as true on a new record and
        // display as Yes or No.
        [NiceName("Auto Register")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue((object)true)]
        public Boolean AutoRegister { get; set; }

        [NiceName("Show on Transcript")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)true)]
        public Boolean OnTranscript { get; set; }

        [NiceName("Count Toward GPA")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)true)]
        public Boolean InGPA { get; set; }

        // Defaults to false. Find requires it to match exactly, so the same title in the same term
        // can exist once as an honors course and once as a plain course.
        [NiceName("Honors Course", "Courses marked as 'Honors' do not alter the calculation of the weighted GPA (i.e., by default, Honors courses will use the same unweighted value for their grades). The 'Honors' option is merely used to add a special notation to the course on assessment reports to denote that the course is an Honors course. If you would like to assign a weighted grading scheme to the course so that it is incldued in the weighted GPA, you must also check the box next to the 'Is Weighted' option in the Course settings.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)false)]
        public Boolean IsHonors { get; set; }

        [NiceName("Show on Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)true)]
        public Boolean OnReport { get; set; }

        // Required, and true on a new record.
        [IsRequired]
        [NiceName("Ignore On Schedules")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)true)]
        public Boolean IgnoreOnSchedules { get; set; }

        // Required, and true on a new record.
        [IsRequired]
        [NiceName("Hide Gradebook")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)true)]
        public Boolean HideGradebook { get; set; }

        // Nullable with no starting value, so it stays empty until it is entered.
        [NiceName("Hours Of Instruction")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Decimal? HoursOfInstruction {get; set;}
        
        // Set to the current time when the record is created, and disabled so users cannot edit
        // it; it displays as a full date.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.GalsanexDateTimeNow)]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.FullDate)]
        public DateTime Created {get; set;}
        
        // Nullable and disabled. No value is declared for new records.
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy {get; set;}
        
        // Starts at the current time like Created, and is likewise disabled.
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.GalsanexDateTimeNow)]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.FullDate)]
        public DateTime Modified {get; set;}
        
        // Nullable and disabled, in the same way as CreatedBy.
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy {get; set;}

        // Required, and true on a new record.
        [IsRequired]
        [NiceName("Count Toward College Admission GPA", "Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)true)]
        public Boolean InCollegeAdmissionGPA { get; set; }

        // Optional link to a master course, shown by its title.
        [PicklistField(PicklistName = typeof(MasterCourse.MasterCoursePickList), Mode = PicklistMode.ConfigOverride)]
        [ForeignKey(typeof(MasterCourse), "Title", "MasterCourseTitle", "Master Course")]
        [NiceName("Master Course", @"This field is used only if you have a year-long course that is split into two or more distinct semester courses (e.g., math fall semester, math spring semester) but which you prefer to represent as one single year-long course on transcripts (e.g., Math 9th grade), with or without their grades averaged together. Master courses allow your year-long courses to be displayed under one single label on transcripts. By default, when you don't use a master course, courses are listed on transcripts one line at a time for each term they are offered, along with the respective grade earned during that term. Here's an example:<br /><br /><table border='1px' cellpadding='2'><tr><th>Title</th><th>Fall<br />Grade</th><th>Spring<br />Grade</th></tr><tr><td>Math</td><td align='center'>A</td><td align='center'>&nbsp;</td></tr><tr><td>Math</td><td align='center'>&nbsp;</td><td align='center'>B</td></tr></table><br /><br />If, instead, you would like to list courses that span mutliple terms on the same line, then you must create a 'Master Course' list the relevant courses for each term under the same master course. For example, you may create a master course titled 'Math 9th Grade' (or perhaps just 'Math') and then list the Fall math course and the Spring math course under the same master course and this will yield the following on the transcript:<br /><br /><table border='1px' cellpadding='2'><tr><th>Title</th><th>Fall<br />Grade</th><th>Spring<br />Grade</th><th>Average</th></tr><tr><td>Math 9th Grade</td><td align='center'>A</td><td align='center'>B</td><td align='center'>A-</td></tr></table>")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? MasterCourseID {get; set;}
        
        // Required; a new record starts with "LetterGrade". The AssessmentEntryTypePickList
        // attribute supplies the choices, and the stored text is limited to 50 characters.
        [IsRequired]
        [NiceName("Assessment Entry Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue((object)"LetterGrade")]
        [AssessmentEntryTypePickList]
        public String AssessmentEntryType {get; set;}

        // Required, and false on a new record. BlockBeginDate and BlockEndDate below hold the
        // dates of the block.
        [IsRequired]
        [NiceName("Is Block Course?")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)false)]
        public Boolean IsBlock { get; set; }

        // Dates are stored as text of up to 20 characters, marked ManagedDate, and empty on a new
        // record.
        [NiceName("Block Begins On")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(20)]
        [NewValue((object)"")]
        [ManagedDate]
        public String BlockBeginDate { get; set; }

        // Stored in the same way as BlockBeginDate.
        [NiceName("Block Ends On")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(20)]
        [NewValue((object)"")]
        [ManagedDate]
        public String BlockEndDate { get; set; }

        // Optional assessment group, shown by its title.
        [PicklistField(PicklistName = typeof(AssessmentGroup.AssessmentGroupPickList), Mode = PicklistMode.ConfigOverride)]
        [ForeignKey(typeof(AssessmentGroup), "Title", "AssessmentGroupTitle", "Assessment Group")]
        [NiceName("Assessment Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? AssessmentGroupID { get; set; }

        // Required, and false on a new record.
        [IsRequired]
        [NiceName("Is Weighted", "When this option is checked, the course will used the weighted value (usually on a 5.0 scale, but can vary depending on your school's custom settings) for any grades awarded to students taking this course when calculating the student's 'weighted GPA.'")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)false)]
        public Boolean IsWeighted { get; set; }

        // Required, and false on a new record.
        [IsRequired]
        [NiceName("Is College Prep", "This option is currently used exclusively on the XAP transcript for schools in the state of Georgia. It currently serves no other purpose. If your school is not subimtting a XAP transcript to the state of Georgia, you may ignore the 'Is College Prep' checkbox altogether. Leaving it checked or unchecked will have no effect on anything except the XAP transcript.<br /><br />NOTE: DO NOT USE this option to designate a course as an 'academic course' to distinguish it from non-academic courses like PE. Use the 'Count Toward College Admission GPA' option for purpose of designating a course as an academic course instead.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue((object)false)]
        public Boolean IsCollegePrep { get; set; }

        // Nullable key to a program of study; a new record takes the
        // UseStandardDefaultValueForInteger special value.
        [PicklistField(PicklistName = typeof(CourseProgramOfStudy.CourseProgramOfStudyPickList), Mode = PicklistMode.ConfigOverride)]
        [ForeignKey(typeof(CourseProgramOfStudy), "Title", "CourseProgramOfStudyTitle", "Course Program Of Study")]
        [NiceName("Course Program Of Study", "This option is currently used exclusively on the XAP transcript for schools in the state of Georgia. It currently serves no other purpose. If your school is not subimtting a XAP transcript to the state of Georgia, you may ignore this field.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.UseStandardDefaultValueForInteger)]
        public Guid? CourseProgramOfStudyID { get; set; }

        // Creates a course that is not bound to a row. NewDataContext builds one of these only to
        // reach GetDataContext.
        public Course() : base() {
        }
        
        // Builds the course from an existing data row, such as the one Find loads.
        public Course(Data.tw_Course obj) : base(obj) {
        }
        
        // Returns a new context on each call, and the caller must dispose it. The command timeout
        // is 36000 seconds, which is ten hours, so long-running queries are not cut off.
        public override System.Data.Linq.DataContext GetDataContext() {
            return new Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }
        
        // Each read returns a fresh PlatformDataContext. The static App methods use it because
        // they have no instance of their own, and each one wraps it in a using block.
        protected static Data.PlatformDataContext NewDataContext {
            get{
                return new Course().GetDataContext() as Data.PlatformDataContext;
            }
        }
        
        // Tells the admin layer which view edits a course.
        public override Type GetEditorViewType() {
            return typeof(Galsanex.Platform.Application.Views.CourseView);
        }

        #region IFilterable Members

        // Only reachable through the IFilterable interface. The same ID is accepted whether it
        // names a whole filter or a single condition. The modifier carries it into both
        // search_query and Apply, and the count runs on the database.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID) {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (var db = NewDataContext) {
                var query = App.search_query(db, modifier);
                // The count is taken inside the using block so that the query runs before the
                // context is disposed.
                int count = query.Apply(db,modifier).Count();
                return count;
            }
        }

        #endregion

        // Returns a fixed identifier for the class, the same for every instance.
        public override int GetSystemClassId() {
            return 100;
        }

        // The constant name under which courses are secured.
        public override string SecurableName {
            get {
                return "Course";
            }
        }

        public partial class App : GalsanexCrudApplicationLogic<Course,Data.tw_Course,Full,Guid,App>{
            /// <summary>
            /// The course in the term with this title, description, credits and honors flag whose default
            /// teacher has this name (the name is not compared when none is given), or null.
            /// </summary>
            public static Course Find(string Title, string Description, Guid TermID, decimal Credits, bool IsHonors, string Teacher1_Firstname, string Teacher1_Lastname)
            {
                // The teacher test applies when either name is given. For example, ("", "Smith")
                // compares both names, so only a default teacher with an empty first name and the
                // last name Smith matches. When both names are empty, the test is skipped.
                bool byTeacher = !string.IsNullOrEmpty(Teacher1_Firstname) || !string.IsNullOrEmpty(Teacher1_Lastname);
                // Uses a private context that is disposed before the method returns.
                using (var ctx = NewDataContext)
                {
                    // All five column tests must hold. When the teacher test applies, the course
                    // also needs a default teacher join whose teacher's person has both names. No
                    // order is given, so if several courses match, the query does not decide which
                    // one FirstOrDefault returns.
                    var found = ctx.tw_Courses.Where(c => c.TermID == TermID && c.Title == Title && c.Description == Description && c.Credits == Credits && c.IsHonors == IsHonors)
                        .Where(c => !byTeacher || ctx.tw_CourseJoinTeachers.Any(j => j.CourseID == c.CourseID && j.Default
                            && ctx.tw_Teachers.Any(t => t.TeacherID == j.TeacherID && t.tw_Person.Firstname == Teacher1_Firstname && t.tw_Person.Lastname == Teacher1_Lastname)))
                        .FirstOrDefault();
                    // Wraps the row in a new Course, or returns null when nothing matched.
                    return found == null ? null : new Course(found);
                }
            }

            /// <summary>
            /// Returns courses that have no ProgramJoinCourse row for the program. The modifier
            /// shapes both the base query and Apply, which pages the result.
            /// </summary>
            public static PagedResult<Full> GetNotInProgram(Guid ProgramID, QueryModifier modifier = null) {
                using(var db = NewDataContext){
                    var table = ProgramJoinCourse.App.table(db);
                    // The inner Contains becomes a subquery, so the exclusion runs in a single
                    // database statement.
                    var query = from a in search_query(db, modifier) where
                                !(from b in table where
                                    b.ProgramID == ProgramID
                                    select b.CourseID).Contains(a.CourseID)
                                select a;
                    return query.Apply(db, modifier);
                }
            }

            /// <summary>
            /// The occurrences of the courses the given students are registered in that overlap
            /// StartDate..EndDate, one per student and occurrence, each with the course's title and
            /// the StudentID the student calendars key their items on.
            /// </summary>
            public static List<Occurrence.Full> GetForStudents(List<Guid> StudentIDs, DateTime StartDate, DateTime EndDate)
            {
                // The results are built while the context is open and returned as a list.
                using (var ctx = NewDataContext)
                {
                    // Joins admission to enrollment, registration, course and occurrence. Each
                    // matching combination gives a row, so a student reached through two
                    // registrations gets each occurrence twice. Occurrences are not filtered on
                    // Active here. The overlap test is strict: with StartDate at 9:00, an
                    // occurrence from 8:00 to 9:00 is left out, and one from 8:30 to 9:30 is
                    // included.
                    var occurrences = (
                        from a in ctx.tw_Admissions
                        join e in ctx.tw_Enrollments on a.AdmissionID equals e.AdmissionID
                        join r in ctx.tw_Registrations on e.EnrollmentID equals r.EnrollmentID
                        join c in ctx.tw_Courses on r.CourseID equals c.CourseID
                        join o in ctx.tw_Occurrences on c.CourseID equals o.ParentID
                        where StudentIDs.Contains(a.StudentID)
                           && (o.BeginDateTime < EndDate && o.EndDateTime > StartDate)
                        select new Occurrence.Full(o)
                        {
                            // These values replace the ones copied from the occurrence. ParentID
                            // is the course, which equals o.ParentID because of the join.
                            Title = c.Title
                            , Description = c.Description
                            , ParentID = c.CourseID
                            , StudentID = a.StudentID
                        });

                    // ToList runs the query before the context is disposed; a deferred query
                    // returned from here could not run after disposal.
                    return occurrences.ToList();
                }
            }

            /// <summary>
            /// The term's courses (of the program, when one is given) that have the assessment
            /// period and that the document template is not yet attached to, by title.
            /// </summary>
            public static List<Course.Full> GetCoursesWithoutDocumentTemplate(Guid TermID, Guid AssessmentPeriodID, Guid? ProgramID, Guid DocumentTemplateID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // These two subqueries are not run here. They are composed into the course
                    // query and executed as one statement.
                    var withPeriod = ctx.tw_CourseJoinAssessmentPeriods.Where(x => x.AssessmentPeriodID == AssessmentPeriodID).Select(x => x.CourseID);
                    // Only joins whose ParentID is the course itself count as attached. A template
                    // joined only to a course and period pairing does not exclude the course here.
                    var attached = ctx.tw_DocumentTemplateJoins.Where(dtj => dtj.DocumentTemplateID == DocumentTemplateID).Select(dtj => dtj.ParentID);
                    // The modifier's filters apply first, and then the term, period and
                    // not-attached tests are added.
                    var q = search_query(ctx, modifier).Where(c => c.TermID == TermID && withPeriod.Contains(c.CourseID) && !attached.Contains(c.CourseID));
                    // The program test is added only when a ProgramID is given; ProgramID.Value is
                    // read inside the query only in that case.
                    if (ProgramID.HasValue)
                        q = q.Where(c => ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == c.CourseID && pjc.ProgramID == ProgramID.Value));
                    // The sort runs in memory after loading, using the default string comparer, so
                    // it replaces any order the modifier set.
                    return q.ToList().OrderBy(c => c.Title).ToList();
                }
            }

            /// <summary>
            /// The courses of the terms covering the date (today, client time, when null), of the
            /// program and teacher when given, by title, each with its first active meeting
            /// (occurrence) that day: OccurrenceID, and AttendanceTakenToday when it meets that day.
            /// Only the courses meeting that day unless IncludeAllCourses.
            /// </summary>
            public static List<Course.Full> GetCoursesForDailyAttendance(DateTime? Date, Guid? ProgramID, Guid? TeacherID = null, bool IncludeAllCourses = false)
            {
                // When no date is given, the client's current time is used. Date drops the time
                // part, so 14:30 on any day becomes midnight of that day.
                var day = (Date ?? ClientSettingsHelper.ClientNow()).Date;
                // Term begin and end dates are text and are compared with this value as text, so
                // both must use the same format and sort in date order.
                var dayText = day.ToProperString();
                // The client's midnight is converted, and the day then spans from begin up to, but
                // not including, begin plus one day.
                var begin = ClientSettingsHelper.NormalizeFromClientTimezone(day);
                var end = begin.AddDays(1);
                using (var ctx = NewDataContext)
                {
                    // Both ends are inclusive, so a term that ends on the day still counts. The
                    // IDs are cast to Guid? so that Contains matches the nullable TermID.
                    var termIDs = ctx.tw_Terms.Where(t => string.Compare(t.BeginDate, dayText) <= 0 && string.Compare(t.EndDate, dayText) >= 0).Select(t => (Guid?)t.TermID);
                    // Passing a null modifier means no saved filters or paging apply to the list.
                    var q = search_query(ctx, null).Where(c => termIDs.Contains(c.TermID));
                    if (ProgramID.HasValue)
                        q = q.Where(c => ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == c.CourseID && pjc.ProgramID == ProgramID.Value));
                    if (TeacherID.HasValue)
                        q = q.Where(c => ctx.tw_CourseJoinTeachers.Any(cjt => cjt.CourseID == c.CourseID && cjt.TeacherID == TeacherID.Value));
                    // The course list is loaded and sorted by title in memory before the meetings
                    // are matched to it.
                    var courses = q.ToList().OrderBy(c => c.Title).ToList();

                    // The loaded course IDs are sent to the meeting query as a list of values.
                    var courseIDs = courses.Select(c => c.CourseID).ToList();
                    // Keeps active occurrences that begin inside the day window, ordered by start
                    // time, so the first one found for a course is its earliest meeting.
                    var meetings = ctx.tw_Occurrences
                        .Where(o => courseIDs.Contains(o.ParentID) && o.Active == true && o.BeginDateTime >= begin && o.BeginDateTime < end)
                        .OrderBy(o => o.BeginDateTime).ToList();
                    foreach (var c in courses)
                    {
                        // Searches the loaded meetings for each course. If a course has 8:00 and
                        // 13:00 meetings, the 8:00 one is chosen.
                        var meeting = meetings.FirstOrDefault(o => o.ParentID == c.CourseID);
                        c.OccurrenceID = meeting == null ? (Guid?)null : meeting.OccurrenceID;
                        // Set from whether a meeting was found; no attendance records are read
                        // here.
                        c.AttendanceTakenToday = meeting != null;
                    }
                    // Without IncludeAllCourses, only courses that meet that day are returned.
                    // With it, courses without a meeting come back with a null OccurrenceID.
                    return IncludeAllCourses ? courses : courses.Where(c => c.AttendanceTakenToday).ToList();
                }
            }

            /// <summary>
            /// The upload rows of a course's assessment period: for each student registered in the
            /// course (by last and first name), one row per document template attached (and active)
            /// to the course or to this course/period join, in the joins' order, with the student's
            /// registration/period join and the document already uploaded for that template, if
            /// any. IsFirst and IsLast mark each student's first and last row.
            /// </summary>
            public static List<Student.Full> GetStudentsForUploadReportDocuments(Guid CourseJoinAssessmentPeriodID)
            {
                // Created outside the context so that every early exit returns an empty list
                // rather than null.
                var rows = new List<Student.Full>();
                using (var ctx = NewDataContext)
                {
                    // An unknown join ID gives an empty result.
                    var cjap = ctx.tw_CourseJoinAssessmentPeriods.FirstOrDefault(x => x.CourseJoinAssessmentPeriodID == CourseJoinAssessmentPeriodID);
                    if (cjap == null) return rows;

                    // Collects the templates attached either to the course or to this course and
                    // period pairing, where both the join and the template are active, ordered by
                    // the join's Order. Each student repeats this same order.
                    var templates = (from dtj in ctx.tw_DocumentTemplateJoins
                                     join dt in ctx.tw_DocumentTemplates on dtj.DocumentTemplateID equals dt.DocumentTemplateID
                                     join ty in ctx.tw_DocumentTypes on dt.DocumentTypeID equals ty.DocumentTypeID
                                     where (dtj.ParentID == cjap.CourseID || dtj.ParentID == cjap.CourseJoinAssessmentPeriodID) && dtj.Active && dt.Active
                                     orderby dtj.Order
                                     select new { dtj.IsRequired, dt.DocumentTemplateID, dt.DocumentTypeID, DocumentTypeTitle = ty.Title, dt.DefaultTitle, dt.UploadPrompt, dt.TitleIsEditable }).ToList();
                    // With no templates there are no rows, even when students are registered.
                    if (templates.Count == 0) return rows;

                    // A registration counts only if it also has a join row for this period, so
                    // students without one are left out. A student with two such registrations
                    // appears twice.
                    var students = (from r in ctx.tw_Registrations
                                    join e in ctx.tw_Enrollments on r.EnrollmentID equals e.EnrollmentID
                                    join a in ctx.tw_Admissions on e.AdmissionID equals a.AdmissionID
                                    join s in ctx.tw_Students on a.StudentID equals s.StudentID
                                    join p in ctx.tw_Persons on s.PersonID equals p.PersonID
                                    join rjap in ctx.tw_RegistrationJoinAssessmentPeriods on r.RegistrationID equals rjap.RegistrationID
                                    where r.CourseID == cjap.CourseID && rjap.AssessmentPeriodID == cjap.AssessmentPeriodID
                                    orderby p.Lastname, p.Firstname
                                    select new { s, p.Firstname, p.Lastname, r.RegistrationID, rjap.RegistrationJoinAssessmentPeriodID }).ToList();

                    // Uploaded documents are found by their joins to the students' registration
                    // and period rows, and only documents that have a template are kept.
                    var rjapIDs = students.Select(x => x.RegistrationJoinAssessmentPeriodID).ToList();
                    var uploaded = (from dj in ctx.tw_DocumentJoins
                                    join d in ctx.tw_Documents on dj.DocumentID equals d.DocumentID
                                    where rjapIDs.Contains(dj.ParentID) && d.DocumentTemplateID != null
                                    select new { dj.ParentID, d.DocumentID, d.DocumentTemplateID }).ToList();

                    // Produces one row per student and template. For 3 students and 2 templates
                    // that is 6 rows: template 0 gives IsFirst and template 1 gives IsLast for
                    // each student. With a single template, one row has both flags.
                    foreach (var st in students)
                    {
                        for (int i = 0; i < templates.Count; i++)
                        {
                            var t = templates[i];
                            // Matches the document to this registration and period row and this
                            // template. If several match, the first one in the unordered list is
                            // used.
                            var doc = uploaded.FirstOrDefault(x => x.ParentID == st.RegistrationJoinAssessmentPeriodID && x.DocumentTemplateID == t.DocumentTemplateID);
                            // Each row copies the student and adds the fields the upload screen
                            // needs; PersonTitle is the first name, a space and the last name.
                            rows.Add(new Student.Full(st.s)
                            {
                                PersonTitle = st.Firstname + " " + st.Lastname,
                                Firstname = st.Firstname,
                                Lastname = st.Lastname,
                                StudentIdentification = st.s.StudentIdentification,
                                RegistrationID = st.RegistrationID,
                                RegistrationJoinAssessmentPeriodID = st.RegistrationJoinAssessmentPeriodID,
                                CourseJoinAssessmentPeriodID = CourseJoinAssessmentPeriodID,
                                DocumentTemplateID = t.DocumentTemplateID,
                                DocumentTypeID = t.DocumentTypeID,
                                DocumentTypeTitle = t.DocumentTypeTitle,
                                DefaultFileName = t.DefaultTitle,
                                UploadPrompt = t.UploadPrompt,
                                TitleIsEditable = t.TitleIsEditable,
                                IsRequired = t.IsRequired,
                                DocumentID = doc == null ? (Guid?)null : doc.DocumentID,
                                IsFirst = i == 0,
                                IsLast = i == templates.Count - 1,
                            });
                        }
                    }
                }
                // The rows are already in memory, so returning them after the context is disposed
                // is fine.
                return rows;
            }

            /// <summary>
            /// The occurrences of the courses the given persons (students) are registered in that
            /// overlap StartDate..EndDate, one per person and occurrence, each with the course's
            /// title and the student's PersonID. Same overlap test as GetForAttendanceCalendar.
            /// </summary>
            public static List<Occurrence.Full> GetForPersons(List<Guid> PersonIDs, DateTime StartDate, DateTime EndDate)
            {
                // Same joins and strict overlap test as GetForStudents, but the query starts from
                // tw_Students, selects by PersonID and fills PersonID instead of StudentID.
                using (var ctx = NewDataContext)
                {
                    var occurrences = (
                        from s in ctx.tw_Students
                        join a in ctx.tw_Admissions on s.StudentID equals a.StudentID
                        join e in ctx.tw_Enrollments on a.AdmissionID equals e.AdmissionID
                        join r in ctx.tw_Registrations on e.EnrollmentID equals r.EnrollmentID
                        join c in ctx.tw_Courses on r.CourseID equals c.CourseID
                        join o in ctx.tw_Occurrences on c.CourseID equals o.ParentID
                        where PersonIDs.Contains(s.PersonID)
                           && (o.BeginDateTime < EndDate && o.EndDateTime > StartDate)
                        select new Occurrence.Full(o)
                        {
                            Title = c.Title
                            , Description = c.Description
                            , ParentID = c.CourseID
                            , PersonID = s.PersonID
                        });

                    // The list is materialized before the context is disposed.
                    return occurrences.ToList();
                }
            }
        }
    }
}
