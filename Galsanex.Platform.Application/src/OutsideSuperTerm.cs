/*
 * Defines a record of a student's studies at an outside school, with GPA figures and links to a
 * student, super term and program, plus the logic to query, create and delete such records. The
 * nested App class filters searches by a foreign key, builds a whole outside transcript, and loads
 * records with their terms, courses and assessments through a data context from NewDataContext.
 * SaveNewOutsideTranscript writes in a fixed order: the super term first, then its terms, then
 * courses with their per-term assessments, all in one read-committed transaction. The nested
 * CascadingDelete either asks for confirmation listing dependent terms and courses or deletes
 * them, and the picklist offers records by school name.
 */
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The attribute names the nested CascadingDelete class, so its OnBeforeDelete hook is tied to
    /// deletes of this type.
    /// </summary>
    [OutsideSuperTerm.CascadingDelete]
    public class OutsideSuperTerm : GalsanexPlatformObject<OutsideSuperTerm, Data.tw_OutsideSuperTerm>
    {
        /// <summary>
        /// Primary key, filled with a new Guid when a record is created and kept hidden and
        /// read-only in forms.
        /// </summary>
        [PrimaryKey(), NewValue(NewValue.SpecialValue.NewGuid), IsRequired()]
        [NiceName("Outside Super Term")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid OutsideSuperTermID { get; set; }

        /// <summary>
        /// Required link to a student; the foreign key attribute also names the StudentTitle
        /// display field that Full carries.
        /// </summary>
        [PicklistField(PicklistName = typeof(Student.StudentPickList), Mode = PicklistMode.ManyToOne), ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student"), IsRequired()]
        [NiceName("Student")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid StudentID { get; set; }

        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.ManyToOne), ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Super Term"), IsRequired()]
        [NiceName("Super Term")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid SuperTermID { get; set; }

        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.ManyToOne), ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program"), IsRequired()]
        [NiceName("Program")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid ProgramID { get; set; }

        /// <summary>
        /// Required and limited to 100 characters; SaveNewOutsideTranscript also checks it and
        /// returns before writing anything when it is null or empty.
        /// </summary>
        [IsRequired()]
        [NiceName("School Name")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [StringLength(100), NewValue("")]
        public string SchoolName { get; set; }

        [NiceName("Abbreviation")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [StringLength(50), NewValue("")]
        public string Abbreviation { get; set; }

        /// <summary>
        /// Defaults to true for new records and shows as Yes or No.
        /// </summary>
        [IsRequired()]
        [NiceName("Include InGPA Calculations")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public bool IncludeInGPACalculations { get; set; }

        [IsRequired()]
        [NiceName("GPA")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public decimal GPA { get; set; }

        [NiceName("College AdmissionGPA")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public decimal? CollegeAdmissionGPA { get; set; }

        /// <summary>
        /// Starts as today's date and is read-only in forms, like Modified below.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Today)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? CreatedBy { get; set; }

        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Today)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? ModifiedBy { get; set; }

        [NiceName("WeightedGPA")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public decimal? WeightedGPA { get; set; }

        [NiceName("College Admission WeightedGPA")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public decimal? CollegeAdmissionWeightedGPA { get; set; }
        

        public OutsideSuperTerm()
        {
        }

        public OutsideSuperTerm(Data.tw_OutsideSuperTerm obj)
            : base(obj)
        {

        }

        /// <summary>
        /// Every context made here gets a command timeout of 36000 seconds, which is ten hours, so
        /// long-running queries from this type are not cut off early.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext and its connection string; each
        /// read creates a new context that the caller must dispose, as the query methods below do
        /// with using.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new OutsideSuperTerm().GetDataContext() as Data.PlatformDataContext;
            }
        }

        /// <summary>
        /// Always throws, so any caller that asks this type for a system class id fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type OutsideSuperTerm does not have its SystemClassId set!");
        }

        /// <summary>
        /// Gets the System Name for OutsideSuperTerm
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "OutsideSuperTerm";
            }
        }

        /// <summary>
        /// Data-access logic for the record, built on the generic CRUD base with Full as the search
        /// result type and Guid as the key.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<OutsideSuperTerm, Data.tw_OutsideSuperTerm, Full, Guid, App>
        {
            /// <summary>
            /// A null modifier is replaced with a new one; otherwise the filter is added to the
            /// caller's own object, so reusing a modifier across calls keeps adding filters. The
            /// Guid goes into the filter as a string.
            /// </summary>
            public static PagedResult<Full> GetByProgramID(Guid ProgramID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ProgramID", "System.Guid", ProgramID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates an unsaved record with ProgramID preset through the parameter dictionary;
            /// the caller still has to save it with Update.
            /// </summary>
            public static OutsideSuperTerm NewWithProgramID(Guid ProgramID)
            {
                var result = New(new ParameterDictionary().AddTo("ProgramID", ProgramID));
                return result;
            }

            /// <summary>
            /// Same pattern as GetByProgramID, filtering on StudentID.
            /// </summary>
            public static PagedResult<Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("StudentID", "System.Guid", StudentID.ToString()));
                return Search(modifier);
            }

            public static OutsideSuperTerm NewWithStudentID(Guid StudentID)
            {
                var result = New(new ParameterDictionary().AddTo("StudentID", StudentID));
                return result;
            }

            /// <summary>
            /// Same pattern again, filtering on SuperTermID.
            /// </summary>
            public static PagedResult<Full> GetBySuperTermID(Guid SuperTermID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("SuperTermID", "System.Guid", SuperTermID.ToString()));
                return Search(modifier);
            }

            public static OutsideSuperTerm NewWithSuperTermID(Guid SuperTermID)
            {
                var result = New(new ParameterDictionary().AddTo("SuperTermID", SuperTermID));
                return result;
            }

            /// <summary>
            /// Gives a form a starting shape for a new transcript with two terms by default.
            /// </summary>
            public static NewOutsideTranscriptShape GetNewOutsideTranscriptShape(Guid StudentID)
            {
                NewOutsideTranscriptShape shape = new NewOutsideTranscriptShape()
                {
                    StudentID = StudentID,
                    NumberOfTerms = 2
                };

                return shape;
            }

            /// <summary>
            /// Validates the shape, then saves the super term, its terms, its courses and their
            /// assessments, stopping at the first failure. An early return leaves the scope without
            /// Complete, so disposing it rolls back every row written so far. Courses are only
            /// handled when at least one term was supplied.
            /// </summary>
            public static ValidationResultCollection SaveNewOutsideTranscript(NewOutsideTranscriptShape shape)
            {
                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
                {

                    ValidationResultCollection vrc = ValidationResultCollection.Success;
                    
                    // A missing school name is the only check done before saving; other rules are
                    // left to Update.
                    if (string.IsNullOrEmpty(shape.SchoolName))
                        vrc.AddResult("SchoolName", "Please indicate the school name.");

                    if (!vrc.WasSuccessful)
                        return vrc;

                    var super = New();
                    super.StudentID = shape.StudentID;
                    super.SchoolName = shape.SchoolName;
                    super.Abbreviation = shape.SchoolYearAbbreviation;
                    super.IncludeInGPACalculations = shape.IncludeInGPACalculations;
                    super.GPA = shape.GPA;
                    super.CollegeAdmissionGPA = shape.CollegeAdmissionsGPA;
                    super.WeightedGPA = shape.WeightedGPA;
                    super.CollegeAdmissionWeightedGPA = shape.CollegeAdmissionsWeightedGPA;

                    // ProgramID and SuperTermID are copied only when given, so otherwise they keep
                    // whatever value New assigned.
                    if (shape.ProgramID.HasValue)
                        super.ProgramID = shape.ProgramID.Value;

                    if (shape.SuperTermID.HasValue)
                        super.SuperTermID = shape.SuperTermID.Value;

                    // The super term has to be saved before any child, because terms and courses
                    // are created with its OutsideSuperTermID.
                    vrc += Update(super);
                    if (!vrc.WasSuccessful)
                        return vrc;

                    if (shape.Terms!= null && shape.Terms.Count > 0)
                    {
                        // Counts from one for ordering and messages: three terms get Order 10, 20
                        // and 30, and a failure on the second is reported as Term #2.
                        int terms = 1;
                        // Saved term IDs in input order; assessments later pick from this list by
                        // position.
                        List<Guid> TermIDs = new List<Guid>();

                        foreach (var nt in shape.Terms)
                        {
                            var term = OutsideTerm.App.NewWithOutsideSuperTermID(super.OutsideSuperTermID);
                            term.Abbreviation = nt.Abbreviation;
                            term.Order = terms * 10;
                            term.BeginDate = nt.BeginDate;
                            term.EndDate = nt.EndDate;

                            vrc += OutsideTerm.App.Update(term);
                            if (!vrc.WasSuccessful)
                            {
                                // Prefixes only the first exception, warning or fatal entry with
                                // the term number, so the user can see which term failed.
                                vrc.ExceptionsWarningsAndFatals[0].Message = "Error saving Term #" + terms.ToString() + ":" + vrc.ExceptionsWarningsAndFatals[0].Message;
                                return vrc;
                            }
                                
                            TermIDs.Add(term.OutsideTermID);

                            terms++;
                        }


                        if (shape.Courses != null && shape.Courses.Count > 0)
                        {
                            int courses = 1;

                            foreach (var nc in shape.Courses)
                            {
                                // Courses without a title are skipped before the counter moves on,
                                // so Order values and Course # numbers count only titled courses:
                                // with titles A, empty, B, B gets Order 20 and is Course #2.
                                if (string.IsNullOrEmpty(nc.Title))
                                    continue;

                                var course = OutsideCourse.App.NewWithOutsideSuperTermID(super.OutsideSuperTermID);
                                course.Title = nc.Title;
                                course.ProgramAbbreviation = nc.ProgramAbbreviation;
                                course.Order = courses * 10;
                                course.TotalCredits = nc.TotalCredits;
                                course.CourseNumber = nc.CourseNumber;
                                course.DepartmentID = nc.DepartmentID;

                                vrc += OutsideCourse.App.Update(course);
                                if (!vrc.WasSuccessful)
                                {
                                    vrc.ExceptionsWarningsAndFatals[0].Message = "Error saving Course #" + courses.ToString() + ":" + vrc.ExceptionsWarningsAndFatals[0].Message;
                                    return vrc;
                                }
                                    

                                // Holds the ID of the assessment made in the current pass, or null
                                // when none was made; it is reset to null at the start of each
                                // pass.
                                Guid? AssessmentID = null;
                                if (nc.Assessments != null && nc.Assessments.Count > 0)
                                {
                                    // Index shared by TermIDs and shape.Terms: the first
                                    // assessment of a course goes with the first term, the second
                                    // with the second, and so on.
                                    int assessments = 0;

                                    foreach (var na in nc.Assessments)
                                    {
                                        AssessmentID = null;

                                        //only create the assessment if it is filled in..
                                        if (!string.IsNullOrEmpty(na.AssessmentDisplay))
                                        {
                                            // The OutsideAssessmentID is read below before Update
                                            // is called, so the join row uses the ID the record
                                            // holds when it is created.
                                            var ass = OutsideAssessment.App.NewWithOutsideCourseID(course.OutsideCourseID);
                                            ass.OutsideTermID = TermIDs[assessments];
                                            // An assessment that was skipped for being empty
                                            // produces no row, and no core requirement link, for
                                            // its term.
                                            ass.AssessmentDisplay = na.AssessmentDisplay ?? "";

                                            AssessmentID = ass.OutsideAssessmentID;

                                            vrc += OutsideAssessment.App.Update(ass);
                                            if (!vrc.WasSuccessful)
                                            {
                                                vrc.ExceptionsWarningsAndFatals[0].Message = "Error saving Assessment for Course #" + courses.ToString() + ":" + vrc.ExceptionsWarningsAndFatals[0].Message;
                                                return vrc;
                                            }
                                        
                                        }

                                        // A core requirement link is made only when the course
                                        // names an area and an assessment was actually saved in
                                        // this pass.
                                        if(nc.CoreRequirementAreaID.HasValue && AssessmentID.HasValue )
                                        {
                                            var credits = nc.TotalCredits;
                                            var term = shape.Terms[assessments];

                                            // Splits the course credits evenly over all terms in
                                            // the shape: 6 credits with 2 terms gives 3 per
                                            // assessment. If TotalCredits is null the result is
                                            // null and CreditsWorth is stored as 0.
                                            credits = nc.TotalCredits / shape.Terms.Count;

                                            var CourseMatch = CoreRequirementAreaJoinOutsideCourse.App.NewWithCoreRequirementAreaID((Guid)nc.CoreRequirementAreaID);
                                            CourseMatch.OutsideAssessmentID = AssessmentID.Value;
                                            CourseMatch.CreditsWorth = credits ?? 0;
                                            CourseMatch.TermAbbreviation = term.Abbreviation;
                                            // Term abbreviation and row number come from the input
                                            // shape's term at the same index, not from the saved
                                            // term.
                                            CourseMatch.TermNumber = term.RowNumber;

                                            vrc += CoreRequirementAreaJoinOutsideCourse.App.Update(CourseMatch);
                                            if (!vrc.WasSuccessful)
                                                return vrc;
                                        }


                                        // Moves on even when the assessment was empty, so later
                                        // assessments still line up with their terms.
                                        assessments++;
                                    }

                                }


                                // Counts only titled courses, because empty titles hit continue
                                // above.
                                courses++;
                            }
                        }
                    }

                    //all done..

                    if (vrc.WasSuccessful)
                        trans.Complete();

                    return vrc;
                }
            }

            /// <summary>
            /// Finds the student of the given admission through a subquery, then returns every
            /// outside super term of that student as Full, each filled with its super term's begin
            /// date, its terms, and its courses with assessments and department title.
            /// </summary>
            public static List<Full> GetFullForStudentByAdmission(Guid AdmissionID)
            {

                Data.PlatformDataContext dt;

                using (dt = NewDataContext)
                {
                    var results = (from st in dt.tw_OutsideSuperTerms
                                   where
                                           st.StudentID == (from ad in dt.tw_Admissions where ad.AdmissionID == AdmissionID select ad.StudentID).FirstOrDefault()
                                   select new Full(st) {
                                                        
                                                        // Read through the super term association, so each
                                                        // record needs its linked super term row.
                                                        BeginDate = st.tw_SuperTerm.BeginDate,
                                                        
                                                        Terms = (from i in dt.tw_OutsideTerms
                                                                  where i.OutsideSuperTermID == st.OutsideSuperTermID
                                                                  select new OutsideTerm(i)
                                                        ).ToList(),
                                                        
                                       Courses = (from i in dt.tw_OutsideCourses
                                                         where i.OutsideSuperTermID == st.OutsideSuperTermID
                                                         select new OutsideCourse.Full(i) {
                                                             // Each course gets all its assessments and the first
                                                             // matching department title, or null when no
                                                             // department matches.
                                                             Assessments = (from a in dt.tw_OutsideAssessments where a.OutsideCourseID == i.OutsideCourseID select new OutsideAssessment.Full(a)).ToList(),
                                                             DepartmentTitle = (from a in dt.tw_Departments where a.DepartmentID == i.DepartmentID select a.Title).FirstOrDefault()
                                                         }

                                       ).ToList()

                                   }).ToList();

                    // The lists are materialised with ToList inside the using block, so results
                    // stay usable after the context is disposed.
                    return results;
                }
            }

            /// <summary>
            /// Returns the first record matching all three IDs, or null when none match.
            /// </summary>
            public static OutsideSuperTerm FindForStudent(Guid StudentID, Guid SuperTermID, Guid ProgramID)
            {
                using (Data.PlatformDataContext dt = NewDataContext)
                {
                    var results = (from o in dt.tw_OutsideSuperTerms
                                   where o.StudentID == StudentID
                                   && o.SuperTermID == SuperTermID
                                   && o.ProgramID == ProgramID
                                   select new OutsideSuperTerm(o));

                   return results.FirstOrDefault();
                }
            }
        }

        public class SystemFilters
        {

        }

        /// <summary>
        /// Delete hook run before an OutsideSuperTerm is removed. Without confirmation it counts
        /// dependent terms and courses and, if there are any, adds a Question result with a warning
        /// message. With confirmation it deletes each dependent term and course first, stopping on
        /// the first failure.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                OutsideSuperTerm st = to_delete as OutsideSuperTerm;

                // Objects of any other type pass through with a successful result and nothing is
                // done.
                if (st == null)
                    return vrc;

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    string warning = "";
                    int count = 0;

                    // Passing null leaves paging and filtering to the default modifier;
                    // TotalRecords is used both for the check and for the count in the message.
                    var ots = OutsideTerm.App.GetByOutsideSuperTermID(st.OutsideSuperTermID, null);
                    if (ots != null && ots.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var i in ots)
                            {
                                // Each term is deleted with the confirmed flag set, so its own
                                // cascade runs without asking again.
                                vrc += OutsideTerm.App.Delete(i.OutsideTermID, true);
                                if (!vrc.WasSuccessful)
                                    return vrc;
                            }
                        }
                        else
                        {
                            // Only the unconfirmed path records a count, so the warning text stays
                            // empty whenever Confirmed is true.
                            count = (int)ots.TotalRecords;
                            if (count > 0)
                                warning += string.Format("<b>{0}</b> Outside Terms will also be deleted.<br/>", count);
                        }
                    }

                    int course_count = 0;
                    var ocs = OutsideCourse.App.GetByOutsideSuperTermID(st.OutsideSuperTermID, null);

                    if (ocs != null && ocs.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var i in ocs)
                            {
                                vrc += OutsideCourse.App.Delete(i.OutsideCourseID, true);
                                if (!vrc.WasSuccessful)
                                    return vrc;
                            }
                        }
                        else
                        {
                            // Same counting as for terms; with 3 courses the message reads that 3
                            // Transfer Courses will also be deleted.
                            course_count = (int)ocs.TotalRecords;

                            if (course_count > 0)
                                warning += string.Format("<b>{0}</b> Transfer Courses will also be deleted.<br/>", course_count);
                        }
                    }

                    // The Question-level result holds the HTML prompt listing what will go with
                    // the record.
                    if (!string.IsNullOrEmpty(warning) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + warning });

                    // Confirmed child deletes are committed only when all of them succeeded; an
                    // early return above rolls them back.
                    if (vrc.WasSuccessful)
                        scope.Complete();

                    return vrc;
                }
            }
        }

        /// <summary>
        /// Extended view of the record that adds display titles for its foreign keys and, when
        /// loaded by GetFullForStudentByAdmission, the super term's begin date and the child terms
        /// and courses.
        /// </summary>
        [XmlType("OutsideSuperTermFull", Namespace = "https://www.jalmevo.com/schemas/OutsideSuperTermFull")]
        public class Full : OutsideSuperTerm, IExtend<OutsideSuperTerm, Full>
        {
            public Full() : base() { }

            /// <summary>
            /// Wraps the single object in a one-element array and hands it to the same Apply call
            /// used by the array constructor.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField()]
            [NiceName("Program")]
            public string ProgramTitle { get; set; }

            [DataField()]
            [NiceName("Student")]
            public string StudentTitle { get; set; }

            [DataField()]
            [NiceName("Super Term")]
            public string SuperTermTitle { get; set; }
            
            /// <summary>
            /// These three members have no DataField attribute; they are filled only by queries
            /// that set them, such as GetFullForStudentByAdmission.
            /// </summary>
            public string BeginDate { get; set; }
            public List<OutsideTerm> Terms { get; set; }
            public List<OutsideCourse.Full> Courses { get; set;}
        }

        public class OutsideSuperTermPickList : PickList
        {

            /// <summary>
            /// Lists records sorted by SchoolName, showing the school name and using the ID as the
            /// value. The key, when it is a ParameterDictionary holding a non-null
            /// OutsideSuperTermID, narrows the search to that ID.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> foo = new List<PickListItem>();

                //default sorting
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "SchoolName");

                //Query
                PagedResult<Full> results = null;

                bool OK = true;

                ParameterDictionary criteria = key as ParameterDictionary;

                if (criteria != null && criteria.ContainsKey("OutsideSuperTermID"))
                {
                    object arg_ = criteria["OutsideSuperTermID"];
                    if (arg_ != null) modifier.AddSearch("OutsideSuperTermID", arg_.ToString());
                }

                if (OK)
                    results = App.Search(modifier);

                // A null or empty result gives one placeholder item reading "None to display"
                // instead of an empty list.
                if (results == null || results.TotalRecords == 0)
                {
                    return new List<PickListItem>() {
                    new PickListItem("None to display")
                };
                }
                else
                {
                    foreach (Full r in results)
                        foo.Add(new PickListItem(Convert.ToString(r.SchoolName), Convert.ToString(r.OutsideSuperTermID)));

                    return foo;
                }
            }

            /// <summary>
            /// The getter always returns OutsideSuperTerm, and assigning a value has no effect.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(OutsideSuperTerm);
                }
                set
                {
                }
            }

            /// <summary>
            /// Names the view type used to look up records from this picklist.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(OutsideSuperTermView);
                }
            }
        }
       
    }
}
