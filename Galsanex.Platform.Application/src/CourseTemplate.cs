/*
 * Defines the course template record: its stored columns with display, validation and
 * default-value attributes, plus a nested App class of static queries and writes, credit
 * validation, pre-delete cascading, a wider Full read shape and a picklist. Reads open a fresh
 * PlatformDataContext per call through NewDataContext. Most searches start from search_query or
 * BuildSearch, narrow the rows with a Where, and then page them through Apply using the same
 * QueryModifier. Writes go through App.New, CopyProperties and App.Update, and their results are
 * summed into one ValidationResultCollection with +=. Copy and UpdateNewQuickShape also create
 * join rows that point at the new template's ID. Before a delete, CascadingDelete either lists the
 * join rows that would be removed or, once confirmed, removes them, and it refuses while any
 * Course still uses the template.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The Validates and CascadingDelete attributes name the nested classes of the same names
    /// further down, which hooks the credit range check and the pre-delete logic to this type.
    /// GenerateOrder lists property names as plain strings, so renaming a property means editing
    /// this list as well.
    /// </summary>
    [CourseTemplate.Validates]
    [TagsTrait]
    [EvaluationMatrixTrait]
    [GenerateOrder("Title", "CourseTemplateID", "ProgramGroupID", "Description", "DepartmentID", "DefaultCourseNumber", "Credits", "AutoRegister", "OnTranscript", "InGPA", "OnReport")]
    [CourseTemplate.CascadingDelete]
    public class CourseTemplate : GalsanexPlatformObject<CourseTemplate, Galsanex.Platform.Application.Data.tw_CourseTemplate>, IFilterable
    {
        /// <summary>
        /// Primary key. A new record gets a fresh Guid from the NewValue attribute. The Hidden and
        /// Disabled attributes keep the key off the editable form. Copy and UpdateNewQuickShape
        /// rely on this key being set before Update so that they can attach join rows to it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Course Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid CourseTemplateID { get; set; }

        /// <summary>
        /// ForeignKey names the related type, the column shown from it ("Title"), the property that
        /// receives that title on Full (ProgramGroupTitle) and a label. The other foreign keys
        /// below follow the same pattern.
        /// </summary>
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.LookUp)]
        [ForeignKey(typeof(ProgramGroup), "Title", "ProgramGroupTitle", "ProgramGroup")]
        [NiceName("Program Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid? ProgramGroupID { get; set; }

        /// <summary>
        /// Required and limited to 100 characters. Copy appends " (Copy)" to this value, which adds
        /// seven characters.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public string Description { get; set; }

        /// <summary>
        /// Optional link to a Department. App.GetByDepartmentID filters on this column, and
        /// App.NewWithDepartmentID pre-fills it.
        /// </summary>
        [PicklistField(PicklistName = typeof(Department.DepartmentPickList), Mode = PicklistMode.LookUp)]
        [ForeignKey(typeof(Department), "Title", "DepartmentTitle", "Department")]
        [NiceName("Department")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid? DepartmentID { get; set; }

        [NiceName("Default Course Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public string DefaultCourseNumber { get; set; }

        /// <summary>
        /// Required decimal. Validates limits it to the range 0 through 100 inclusive, for example
        /// 3.5 passes and -0.5 fails.
        /// </summary>
        [IsRequired]
        [NiceName("Credits")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal Credits { get; set; }

        /// <summary>
        /// AutoRegister, OnTranscript, InGPA and OnReport all default to true on a new record. The
        /// three BoolDisplay strings give the shown text for true, false and the unknown case.
        /// </summary>
        [NiceName("Auto Register")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool AutoRegister { get; set; }

        [NiceName("Show on Transcript")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool OnTranscript { get; set; }

        [NiceName("Count Toward GPA")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool InGPA { get; set; }

        /// <summary>
        /// Defaults to false. Per its help text, this flag only adds a notation on reports.
        /// Weighted GPA is controlled by IsWeighted instead.
        /// </summary>
        [NiceName("Honors Course", "Courses marked as 'Honors' do not alter the calculation of the weighted GPA (i.e., by default, Honors courses will use the same unweighted value for their grades). The 'Honors' option is merely used to add a special notation to the course on assessment reports to denote that the course is an Honors course. If you would like to assign a weighted grading scheme to the course so that it is incldued in the weighted GPA, you must also check the box next to the 'Is Weighted' option in the Course settings.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsHonors { get; set; }

        [NiceName("Show on Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool OnReport { get; set; }

        /// <summary>
        /// Nullable and without a NewValue, so a new template starts with no hours set.
        /// </summary>
        [NiceName("Hours Of Instruction")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal? HoursOfInstruction { get; set; }

        /// <summary>
        /// Required and defaults to true, so new templates start with the gradebook hidden.
        /// </summary>
        [IsRequired]
        [NiceName("Hide Gradebook")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool HideGradebook { get; set; }

        /// <summary>
        /// Defaults to true. The display strings carry span markup with the tw-active and
        /// tw-inactive classes. CourseTemplatePickList offers only records where this is true.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Created and Modified are both stamped with the current time by NewValue and are Disabled
        /// for editing. The shown code never touches them again after New.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FullWithTime)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable, and with no NewValue, so nothing shown here fills it.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FullWithTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }
        
        /// <summary>
        /// Defaults to true, so new templates count toward the college admission GPA unless someone
        /// clears the flag.
        /// </summary>
        [IsRequired]
        [NiceName("Count Toward College Admission GPA", "Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool InCollegeAdmissionGPA { get; set; }
       
        /// <summary>
        /// Optional link to a MasterCourse. GetWithoutMasterCourse selects the rows where this is
        /// null, and GetByMasterCourseID filters on it.
        /// </summary>
        [PicklistField(PicklistName = typeof(MasterCourse.MasterCoursePickList), Mode = PicklistMode.LookUp)]
        [ForeignKey(typeof(MasterCourse), "Title", "MasterCourseTitle", "Master Course")]
        [NiceName("Master Course","This field is used only if you have a year-long course that is split into two or more distinct semester courses (e.g., math fall semester, math spring semester) but which you prefer to represent as one single year-long course on transcripts (e.g., Math 9th grade), with or without their grades averaged together. Master courses allow your year-long courses to be displayed under one single label on transcripts. By default, when you don't use a master course, courses are listed on transcripts one line at a time for each term they are offered, along with the respective grade earned during that term. Here's an example:<br /><br /><table border='1px' cellpadding='2'><tr><th>Title</th><th>Fall<br />Grade</th><th>Spring<br />Grade</th></tr><tr><td>Math</td><td align='center'>A</td><td align='center'>&nbsp;</td></tr><tr><td>Math</td><td align='center'>&nbsp;</td><td align='center'>B</td></tr></table><br /><br />If, instead, you would like to list courses that span mutliple terms on the same line, then you must create a 'Master Course' list the relevant courses for each term under the same master course. For example, you may create a master course titled 'Math 9th Grade' (or perhaps just 'Math') and then list the Fall math course and the Spring math course under the same master course and this will yield the following on the transcript:<br /><br /><table border='1px' cellpadding='2'><tr><th>Title</th><th>Fall<br />Grade</th><th>Spring<br />Grade</th><th>Average</th></tr><tr><td>Math 9th Grade</td><td align='center'>A</td><td align='center'>B</td><td align='center'>A-</td></tr></table>")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid? MasterCourseID { get; set; }
      
        /// <summary>
        /// Required string of at most 50 characters, defaulting to "LetterGrade".
        /// AssessmentEntryTypePickList supplies the allowed choices.
        /// </summary>
        [IsRequired]
        [NiceName("Assessment Entry Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("LetterGrade")]
        [AssessmentEntryTypePickList]
        public string AssessmentEntryType { get; set; }
        
        [PicklistField(PicklistName = typeof(AssessmentGroup.AssessmentGroupPickList), Mode = PicklistMode.LookUp)]
        [ForeignKey(typeof(AssessmentGroup), "Title", "AssessmentGroupTitle", "Assessment Group")]
        [NiceName("Assessment Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid? AssessmentGroupID { get; set; }
      
        /// <summary>
        /// Defaults to false. Per its help text, this is the flag that puts the course's grades
        /// into the weighted GPA.
        /// </summary>
        [IsRequired]
        [NiceName("Is Weighted", "When this option is checked, the course will used the weighted value (usually on a 5.0 scale, but can vary depending on your school's custom settings) for any grades awarded to students taking this course when calculating the student's 'weighted GPA.'")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsWeighted { get; set; }
        
        [IsRequired]
        [NiceName("Is College Prep", "This option is currently used exclusively on the XAP transcript for schools in the state of Georgia. It currently serves no other purpose. If your school is not subimtting a XAP transcript to the state of Georgia, you may ignore the 'Is College Prep' checkbox altogether. Leaving it checked or unchecked will have no effect on anything except the XAP transcript.<br /><br />NOTE: DO NOT USE this option to designate a course as an 'academic course' to distinguish it from non-academic courses like PE. Use the 'Count Toward College Admission GPA' option for purpose of designating a course as an academic course instead.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsCollegePrep { get; set; }
        
        /// <summary>
        /// NewValue.SpecialValue.Null makes a new record start with no program of study.
        /// </summary>
        [PicklistField(PicklistName = typeof(CourseProgramOfStudy.CourseProgramOfStudyPickList), Mode = PicklistMode.LookUp)]
        [ForeignKey(typeof(CourseProgramOfStudy), "Title", "CourseProgramOfStudyTitle", "Course Program Of Study")]
        [NiceName("Course Program Of Study","This option is currently used exclusively on the XAP transcript for schools in the state of Georgia. It currently serves no other purpose. If your school is not subimtting a XAP transcript to the state of Georgia, you may ignore this field.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Null)]
        public System.Guid? CourseProgramOfStudyID { get; set; }

        /// <summary>
        /// The parameterless constructor builds an empty instance. App.New and NewDataContext use
        /// it.
        /// </summary>
        public CourseTemplate() : base() { }
        /// <summary>
        /// Wraps a tw_CourseTemplate row loaded from the database. App.Find uses this constructor
        /// to turn query rows into CourseTemplate objects.
        /// </summary>
        public CourseTemplate(Galsanex.Platform.Application.Data.tw_CourseTemplate obj) : base(obj)
        {
            
        }

        /// <summary>
        /// Each call returns a new PlatformDataContext on this object's connection string. The
        /// caller owns the context and must dispose it.
        /// </summary>
        public override DataContext GetDataContext()
        {
            // In LINQ to SQL, CommandTimeout is in seconds, so 36000 lets a single command run for
            // up to 10 hours before it times out.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Static shortcut to GetDataContext, which is an instance method. The getter builds a
        /// throwaway CourseTemplate just to reach that method. Every call yields a new context,
        /// which the callers below wrap in using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // The as cast yields null if GetDataContext is ever overridden to return another
                // DataContext type.
                return (new CourseTemplate()).GetDataContext() as PlatformDataContext;
            }
        }

        public override Type GetEditorViewType()
        {
            return typeof(CourseTemplateView);
        }

        /// <summary>
        /// Counts the records matching a saved filter or filter condition. The Guid travels as the
        /// QueryModifier's FilterID, and search_query and Apply turn it into query conditions.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier qm = new QueryModifier();
            qm.FilterID = FilterIDOrFilterConditionID;

            using (PlatformDataContext ctx = NewDataContext)
            {
                var query = App.search_query(ctx, qm);

                // The total is taken from whatever Apply returns, read inside the using block
                // while ctx is still open.
                int count = query.Apply(ctx, qm).Count();

                return count;
            }
        }

        /* *
        * BE CAREFUL WHEN OVERRIDING THIS METHOD
        * Make sure the value given back is currently not in use in the Platform Application.  System Class ID
        * values of 1-1999 are reserved for Galsanex use.  You can use this value to override the Galsanex security
        * which uses the database name and table name of your object to determine what entry in the securityClass
        * table in bs_System should have their access rights checked. if you override this method the row in the table
        * bs_System represented by the value you return overrides the Database Name + Galsanex Object name combo.
        * */
        public override int GetSystemClassId()
        {
            return 106;
        }

        /* *
        * BE CAREFUL WHEN OVERRIDING THIS METHOD
        * Returns the name that will be used when registering this object with the security server.
        * This name has to be unique across all the objects in both Platform and Admin.
        * */
        public override string SecurableName
        {
            get
            {
                return "CourseTemplate";
            }
        }

        /// <summary>
        /// Static data access for CourseTemplate. The generic arguments tie this class to the
        /// entity, its table row type, the Full read shape and a Guid key. Search, Get, New, Update
        /// and search_query come from the base class.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<CourseTemplate, tw_CourseTemplate, Full, Guid, CourseTemplate.App>
        {
            /// <summary>
            /// Returns the templates that have no CurriculaJoinCourseTemplate row for the given
            /// curriculum, for example the candidates to add to it. The result is paged and
            /// filtered by the optional modifier.
            /// </summary>
            public static PagedResult<Full> GetNotInCurricula(Guid CurriculaID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var join_table = CurriculaJoinCourseTemplate.App.table(ctx);

                    // The inner query selects join rows for this curriculum whose CourseTemplateID
                    // equals the outer row's ID, and the outer row is kept only when that set does
                    // not contain its ID. Example: if template A is linked to curriculum C and
                    // template B is not, GetNotInCurricula(C) returns B only.
                    var entities = App.search_query(ctx, modifier).Where(a => (from b in join_table where b.CurriculaID == CurriculaID && b.CourseTemplateID == a.CourseTemplateID select b.CourseTemplateID).Contains(a.CourseTemplateID) == false).Apply(ctx, modifier);

                    return entities;
                }
            }

            /// <summary>
            /// Same exclusion as GetNotInCurricula, but against CourseTemplateJoinTeacher rows for
            /// one teacher. It yields the templates that are not yet linked to that teacher.
            /// </summary>
            public static PagedResult<Full> GetNotInTeacher(Guid TeacherID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var join_table = CourseTemplateJoinTeacher.App.table(ctx);

                    var entities = App.search_query(ctx, modifier).Where(a => (from b in join_table where b.TeacherID == TeacherID && b.CourseTemplateID == a.CourseTemplateID select b.CourseTemplateID).Contains(a.CourseTemplateID) == false).Apply(ctx, modifier);

                    return entities;
                }
            }

            /// <summary>
            /// Same exclusion pattern against CoreRequirementAreaJoinCourseTemplate rows.
            /// SearchNotInCoreRequirementArea gives the same exclusion but builds on BuildSearch.
            /// </summary>
            public static PagedResult<Full> GetNotInCoreRequirementArea(Guid CoreRequirementAreaID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var join_table = CoreRequirementAreaJoinCourseTemplate.App.table(ctx);

                    var entities = App.search_query(ctx, modifier).Where(a => (from b in join_table where b.CoreRequirementAreaID == CoreRequirementAreaID && b.CourseTemplateID == a.CourseTemplateID select b.CourseTemplateID).Contains(a.CourseTemplateID) == false).Apply(ctx, modifier);

                    return entities;
                }
            }

            #region Basic Retrieval
            /* GetByXXX methods retrieve any rows with the criteria specified.  They will return multiple rows if they are found. */ 
            public static PagedResult<Full> GetByDepartmentID(Guid DepartmentID, QueryModifier modifier = null)
            {
                // A null modifier is replaced with a new one. A modifier passed in by the caller
                // is changed in place, so if it is reused afterwards it still carries the
                // DepartmentID filter.
                modifier = modifier ?? new QueryModifier();
                // The filter carries the column name, the CLR type name and the value as text. The
                // Guid is sent in its default string form.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("DepartmentID", "System.Guid", DepartmentID.ToString()));
                return Search(modifier);
            }

            /* NewWithXXX methods will instantiate a new instance of the CourseTemplate object and populate the given property
                * with the specified value. */
            public static CourseTemplate NewWithDepartmentID(Guid DepartmentID)
            {
                // Builds a new template through New, with DepartmentID pre-set from the
                // ParameterDictionary. The record is not saved here; it still needs App.Update.
                CourseTemplate newCourseTemplate = New(new ParameterDictionary().AddTo("DepartmentID", DepartmentID));
                return newCourseTemplate;
            }

            /* GetByXXX methods retrieve any rows with the criteria specified.  They will return multiple rows if they are found. */ 
            public static PagedResult<Full> GetByMasterCourseID(Guid MasterCourseID, QueryModifier modifier = null)
            {
                // Same in-place filter pattern as GetByDepartmentID, applied to MasterCourseID.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("MasterCourseID", "System.Guid", MasterCourseID.ToString()));
                return Search(modifier);
            }

            /* NewWithXXX methods will instantiate a new instance of the CourseTemplate object and populate the given property
                * with the specified value. */
            public static CourseTemplate NewWithMasterCourseID(Guid MasterCourseID)
            {
                CourseTemplate newCourseTemplate = New(new ParameterDictionary().AddTo("MasterCourseID", MasterCourseID));
                return newCourseTemplate;
            }

            /* GetByXXX methods retrieve any rows with the criteria specified.  They will return multiple rows if they are found. */ 
            public static PagedResult<Full> GetByCourseProgramOfStudyID(Guid CourseProgramOfStudyID, QueryModifier modifier = null)
            {
                // Same in-place filter pattern, applied to CourseProgramOfStudyID.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("CourseProgramOfStudyID", "System.Guid", CourseProgramOfStudyID.ToString()));
                return Search(modifier);
            }

            /* NewWithXXX methods will instantiate a new instance of the CourseTemplate object and populate the given property
                * with the specified value. */
            public static CourseTemplate NewWithCourseProgramOfStudyID(Guid CourseProgramOfStudyID)
            {
	            CourseTemplate newCourseTemplate = New(new ParameterDictionary().AddTo("CourseProgramOfStudyID", CourseProgramOfStudyID));
                return newCourseTemplate;
            }
            
            /* GetByXXX methods retrieve any rows with the criteria specified.  They will return multiple rows if they are found. */ 
            public static PagedResult<Full> GetByAssessmentGroupID(Guid AssessmentGroupID, QueryModifier modifier = null)
            {
                // Same in-place filter pattern, applied to AssessmentGroupID.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("AssessmentGroupID", "System.Guid", AssessmentGroupID.ToString()));
                return Search(modifier);
            }

            /* NewWithXXX methods will instantiate a new instance of the CourseTemplate object and populate the given property
                * with the specified value. */
            public static CourseTemplate NewWithAssessmentGroupID(Guid AssessmentGroupID)
            {
                CourseTemplate newCourseTemplate = New(new ParameterDictionary().AddTo("AssessmentGroupID", AssessmentGroupID));
                return newCourseTemplate;
            }              

            /* GetByXXX methods retrieve any rows with the criteria specified.  They will return multiple rows if they are found. */ 
            public static PagedResult<Full> GetByProgramGroupID(Guid ProgramGroupID, QueryModifier modifier = null)
            {
                // Same in-place filter pattern, applied to ProgramGroupID.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ProgramGroupID", "System.Guid", ProgramGroupID.ToString()));
                return Search(modifier);
            }

            /* NewWithXXX methods will instantiate a new instance of the CourseTemplate object and populate the given property
                * with the specified value. */
            public static CourseTemplate NewWithProgramGroupID(Guid ProgramGroupID)
            {
                CourseTemplate newCourseTemplate = New(new ParameterDictionary().AddTo("ProgramGroupID", ProgramGroupID));
                return newCourseTemplate;
            }              
            #endregion
                
            // Adds more columns to the search results 
            public override Dictionary<string, Expression<Func<tw_CourseTemplate, object>>> AdditionalSelections(DataContext Context)
            {
                // Extra computed columns for search results. Each key matches a property name on
                // Full: TeacherTitle and TeacherID. BuildSearch reads those properties, and the
                // picklist displays TeacherTitle.
                Dictionary<string, Expression<Func<tw_CourseTemplate, object>>> additional = new Dictionary<string, Expression<Func<tw_CourseTemplate, object>>>();
                                
                // Joins the template's teacher links to Teacher and then Person, keeping only
                // links flagged Default, and builds "First Last" from the first such row. No
                // ordering is applied, so if several links are flagged Default, which one comes
                // first is up to the database.
                additional.Add("TeacherTitle", x => (from a in x.tw_CourseTemplateJoinTeachers join b in Context.GetTable<tw_Teacher>() on a.TeacherID equals b.TeacherID join c in Context.GetTable<tw_Person>() on b.PersonID equals c.PersonID where a.Default == true select c.Firstname + " " + c.Lastname).FirstOrDefault());
                // Picks the TeacherID from the first Default-flagged join row. This is a separate
                // subquery from TeacherTitle's, with the same lack of ordering.
                additional.Add("TeacherID", x => (from a in x.tw_CourseTemplateJoinTeachers where a.Default == true select a).FirstOrDefault().TeacherID);
           
                return additional;
            }

            /// <summary>
            /// The templates under no master course, for a master course's Mass Add.
            /// </summary>
            public static PagedResult<Full> GetWithoutMasterCourse(QueryModifier modifier = null)
            {
                // Starts from BuildSearch, keeps only templates with a null MasterCourseID, and
                // then applies the modifier's paging and filters.
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return BuildSearch(ctx, modifier).Where(x => x.MasterCourseID == null).Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// The parameter order differs from GetNotInCoreRequirementArea, with the modifier
            /// first. The method excludes templates already linked to the area, starting from
            /// BuildSearch instead of search_query.
            /// </summary>
            public static PagedResult<Full> SearchNotInCoreRequirementArea(QueryModifier modifier, Guid CoreRequirementAreaID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var query = BuildSearch(ctx, modifier);

                    // The subquery collects every CourseTemplateID linked to the given area, and
                    // rows whose ID is in that set are dropped.
                    query = query.Where(x => (ctx.tw_CoreRequirementAreaJoinCourseTemplates.Where(j => j.CoreRequirementAreaID == CoreRequirementAreaID).Select(j => j.CourseTemplateID)).Contains(x.CourseTemplateID) == false);
                    var entities = query.Apply(ctx, modifier);

                    return entities;
                }
            }

            /// <summary>
            /// Returns an unexecuted query bound to ctx, so the caller must run it, for example
            /// through Apply, before ctx is disposed. The query is built on search_query, so the
            /// modifier's search conditions are already in it.
            /// </summary>
            public static IQueryable<Full> BuildSearch(PlatformDataContext ctx, QueryModifier modifier = null)
            {
                var query = search_query(ctx, modifier);

                // Projects each search row into a Full. The initializer copies the listed columns,
                // including the foreign-key titles and the teacher columns from
                // AdditionalSelections. HoursOfInstruction, HideGradebook and Include are not set
                // in the initializer.
                var core_requirement = query.Select(ct => new Full(ct)
                {
                    CourseTemplateID = ct.CourseTemplateID,
                    Title = ct.Title,
                    AutoRegister = ct.AutoRegister,
                    Created = ct.Created,
                    CreatedBy = ct.CreatedBy,
                    Modified = ct.Modified,
                    ModifiedBy = ct.ModifiedBy,
                    Credits = ct.Credits,
                    DepartmentID = ct.DepartmentID,
                    Description  = ct.Description,
                    DepartmentTitle = ct.DepartmentTitle,
                    InGPA = ct.InGPA,
                    OnReport = ct.OnReport,
                    OnTranscript = ct.OnTranscript,
                    ProgramGroupID = ct.ProgramGroupID,
                    ProgramGroupTitle = ct.ProgramGroupTitle,
                    IsHonors = ct.IsHonors,
                    TeacherID = ct.TeacherID,
	                TeacherTitle = ct.TeacherTitle,
                    MasterCourseID = ct.MasterCourseID,
                    MasterCourseTitle = ct.MasterCourseTitle,
                    InCollegeAdmissionGPA = ct.InCollegeAdmissionGPA,
	                AssessmentEntryType = ct.AssessmentEntryType,
	                CourseProgramOfStudyID = ct.CourseProgramOfStudyID,
	                CourseProgramOfStudyTitle = ct.CourseProgramOfStudyTitle,
	                IsCollegePrep = ct.IsCollegePrep,
	                IsWeighted = ct.IsWeighted,
	                AssessmentGroupID = ct.AssessmentGroupID,
	                AssessmentGroupTitle = ct.AssessmentGroupTitle,
                    Active = ct.Active,
                    DefaultCourseNumber = ct.DefaultCourseNumber
                });

                List<ColumnFilter> column_filters = modifier.ColumnFilters;

                return core_requirement;
            }

            /// <summary>
            /// Duplicates a template and its evaluation matrix, tag, teacher and curricula links.
            /// It returns the combined validation results of every Update it makes.
            /// </summary>
            public static ValidationResultCollection Copy(Guid CourseTemplateID)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                CourseTemplate origin_course_template = CourseTemplate.App.Get(CourseTemplateID);

                // A missing source template raises an exception instead of returning a failed
                // result.
                if (origin_course_template == default(CourseTemplate)) throw new Exception("The course template provided to Copy does not exist!");

                // New is called only to get a fresh key. CopyProperties then overwrites the whole
                // object from the source, so the key is saved beforehand and put back right after.
                CourseTemplate copy = CourseTemplate.App.New();
                Guid new_ID = copy.CourseTemplateID;

                copy.CopyProperties(origin_course_template);
                copy.CourseTemplateID = new_ID;
                // Marks the duplicate in its title, for example "Algebra I" becomes "Algebra I
                // (Copy)".
                copy.Title += " (Copy)";

                vrc += CourseTemplate.App.Update(copy);

                // Links are copied only if the template itself saved. Each link Update adds its
                // result to vrc, and one failed link does not stop the later ones.
                if (vrc.WasSuccessful)
                {
                    // Copy Evaluation Matrix
                    var eval_matrix_joins = EvaluationMatrixJoin.App.GetByParentID(CourseTemplateID, null);

                    foreach (var eval_matrix_join in eval_matrix_joins)
                    {
                        EvaluationMatrixJoin eval_matrix_join_copy = EvaluationMatrixJoin.App.New();

                        eval_matrix_join_copy.CopyProperties(eval_matrix_join);

                        // Each copied join row gets a new Guid key and is re-pointed at the new
                        // template. The other columns, including the linked matrix, are taken from
                        // the source row.
                        eval_matrix_join_copy.EvaluationMatrixJoinID = Guid.NewGuid();
                        eval_matrix_join_copy.ParentID = new_ID;

                        vrc += EvaluationMatrixJoin.App.Update(eval_matrix_join_copy);
                    }                    

                    // Copy Tags
                    var tag_joins = TagJoin.App.GetByParentID(CourseTemplateID, null);

                    foreach (var tag_join in tag_joins)
                    {
                        TagJoin tag_join_copy = TagJoin.App.New();

                        tag_join_copy.CopyProperties(tag_join);

                        // Same pattern for tag links: a new key, and ParentID set to the copy's
                        // ID.
                        tag_join_copy.TagJoinID = Guid.NewGuid();
                        tag_join_copy.ParentID = new_ID;

                        vrc += TagJoin.App.Update(tag_join_copy);
                    }

                    // Copy Teachers
                    var teacher_joins = CourseTemplateJoinTeacher.App.GetByCourseTemplateID(CourseTemplateID, null);

                    foreach (var teacher_join in teacher_joins)
                    {
                        CourseTemplateJoinTeacher teacher_join_copy = CourseTemplateJoinTeacher.App.New();

                        teacher_join_copy.CopyProperties(teacher_join);

                        // Teacher links keep their TeacherID and the other copied columns, such as
                        // the Default flag, so the copy ends up with the same default teacher.
                        teacher_join_copy.CourseTemplateJoinTeacherID = Guid.NewGuid();
                        teacher_join_copy.CourseTemplateID = new_ID;

                        vrc += CourseTemplateJoinTeacher.App.Update(teacher_join_copy);
                    }

                    // Curricula links are copied the same way, so the duplicate joins every
                    // curriculum the source belonged to.
                    var curricula_join_course_template = CurriculaJoinCourseTemplate.App.GetByCourseTemplateID(CourseTemplateID, null);

                    foreach (var curriculum in curricula_join_course_template)
                    {
                        CurriculaJoinCourseTemplate curricula_join_course_template_copy = CurriculaJoinCourseTemplate.App.New();

                        curricula_join_course_template_copy.CopyProperties(curriculum);

                        curricula_join_course_template_copy.CurriculaJoinCourseTemplateID = Guid.NewGuid();
                        curricula_join_course_template_copy.CourseTemplateID = new_ID;

                        vrc += CurriculaJoinCourseTemplate.App.Update(curricula_join_course_template_copy);
                    }
                }

                return vrc;
            }

            /// <summary>
            /// Looks up templates whose Title and DefaultCourseNumber both match exactly. It can
            /// return several records, or an empty list when nothing matches.
            /// </summary>
            public static List<CourseTemplate> Find(string Title, string DefaultCourseNumber)
            {
                // A null or empty Title raises an exception. DefaultCourseNumber has no such check
                // and is compared as given.
                if (string.IsNullOrEmpty(Title)) throw new Exception("Please provide a Title to search for Course Templates!");

                using (PlatformDataContext ctx = NewDataContext)
                {
                    // ToList runs the query before the context is disposed, so the returned
                    // objects do not depend on ctx.
                    var ct_results = (from c in ctx.tw_CourseTemplates where c.Title == Title && c.DefaultCourseNumber == DefaultCourseNumber select new CourseTemplate(c)).ToList();
                    
                    return ct_results;
                }
            }

            /// <summary>
            /// Returns a QuickShape filled from a freshly created, unsaved template. Its
            /// CourseTemplateID and defaults come from New through CopyProperties, ready for a
            /// caller to fill in and pass to UpdateNewQuickShape.
            /// </summary>
            public static QuickShape GetNewQuickShape()
            {
                CourseTemplate ct = CourseTemplate.App.New();

                QuickShape shape = new QuickShape();

                shape.CopyProperties(ct);

                return shape;
            }

            /// <summary>
            /// Saves a new template from a QuickShape together with up to two teacher links and two
            /// curricula links, all inside one read-committed transaction.
            /// </summary>
            public static ValidationResultCollection UpdateNewQuickShape(QuickShape Shape)
            {
                if (Shape == null) throw new Exception("A null Shape was provided to UpdateNewquickShape!");

                ValidationResultCollection vrs = ValidationResultCollection.Success;

                // The transaction is completed only when every Update succeeded. Otherwise the
                // scope is disposed without Complete.
                using (var tran = TransactionHelper.NewReadCommitted())
                {
                    CourseTemplate ct = CourseTemplate.App.New();

                    // Join rows below use Shape.CourseTemplateID, so the shape must carry the ID
                    // the template is saved under, such as the one supplied by GetNewQuickShape.
                    ct.CopyProperties(Shape);

                    vrs = CourseTemplate.App.Update(ct);

                    // Links are added only after the template itself saved. Example: a shape with
                    // DefaultTeacherID and Curricula1ID set, and the other two IDs null, yields
                    // one teacher link and one curricula link.
                    if (vrs.WasSuccessful)
                    {
                        if (Shape.DefaultTeacherID.HasValue)
                        {
                            // Only TeacherID and CourseTemplateID are set here. The link's Default
                            // flag is left as NewWithAppRole creates it.
                            CourseTemplateJoinTeacher cjt = CourseTemplateJoinTeacher.App.NewWithAppRole(null);
                            cjt.CourseTemplateID = Shape.CourseTemplateID;
                            cjt.TeacherID = Shape.DefaultTeacherID.Value;
                            vrs += CourseTemplateJoinTeacher.App.Update(cjt);
                        }

                        if (Shape.SecondaryTeacherID.HasValue)
                        {
                            CourseTemplateJoinTeacher cjt2 = CourseTemplateJoinTeacher.App.NewWithAppRole(null);
                            cjt2.CourseTemplateID = Shape.CourseTemplateID;
                            cjt2.TeacherID = Shape.SecondaryTeacherID.Value;

                            vrs += CourseTemplateJoinTeacher.App.Update(cjt2);
                        }

                        if (Shape.Curricula1ID.HasValue)
                        {
                            CurriculaJoinCourseTemplate ccc = CurriculaJoinCourseTemplate.App.New();
                            ccc.CurriculaID = Shape.Curricula1ID.Value;
                            ccc.CourseTemplateID = Shape.CourseTemplateID;

                            vrs += CurriculaJoinCourseTemplate.App.Update(ccc);
                        }

                        if (Shape.Curricula2ID.HasValue)
                        {
                            CurriculaJoinCourseTemplate ccc2 = CurriculaJoinCourseTemplate.App.New();
                            ccc2.CurriculaID = Shape.Curricula2ID.Value;
                            ccc2.CourseTemplateID = Shape.CourseTemplateID;

                            vrs += CurriculaJoinCourseTemplate.App.Update(ccc2);
                        }
                    }

                    if (vrs.WasSuccessful) tran.Complete();
                }

 
                return vrs;
            }

            /// <summary>
            /// Flat input for a quick create: the core template columns plus two optional teacher
            /// IDs and two optional curriculum IDs. UpdateNewQuickShape turns those IDs into join
            /// rows.
            /// </summary>
            public class QuickShape
            {
                public Guid CourseTemplateID { get; set; }
                public string Title { get; set; }
                public string Description { get; set; }
                public decimal Credits { get; set; }
                public Guid? DepartmentID { get; set; }
                public Guid? ProgramGroupID { get; set; }
                public Guid? MasterCourseID { get; set; }
                public string DefaultCourseNumber { get; set; }
                public string AssessmentEntryType { get; set; }
                public Guid? DefaultTeacherID { get; set; }
                public Guid? SecondaryTeacherID { get; set; }
                public Guid? Curricula1ID { get; set; }
                public Guid? Curricula2ID { get; set; }
            }

            /// <summary>
            /// Describes a course template in text form. Department, master course, program group,
            /// teachers and curricula are given by name or title instead of ID, alongside
            /// ExternalDbID and ExternalDbName. It has room for two teachers and four curricula.
            /// </summary>
            public class Finder
            {
                public string ExternalDbID { get; set; }
                public string ExternalDbName { get; set; }
                public string Title { get; set; }
                public string Description { get; set; }
                public decimal? Credits { get; set; }
                public string AssessmentEntryType { get; set; }
                public string Department { get; set; }
                public string DefaultCourseNumber { get; set; }
                public string MasterCourse { get; set; }
                public string ProgramGroup { get; set; }
                public string Teacher1_FirstName { get; set; }
                public string Teacher1_LastName { get; set; }
                public string Teacher2_FirstName { get; set; }
                public string Teacher2_LastName { get; set; }
                public string Curriculum1 { get; set; }
                public string Curriculum2 { get; set; }
                public string Curriculum3 { get; set; }
                public string Curriculum4 { get; set; }
            }
        }

        /// <summary>
        /// Holds only a parameterless constructor. No filters are defined in it.
        /// </summary>
        public class SystemFilters
        {
            #region CourseTemplate
            public SystemFilters() { }
            #endregion
        }

        #region Validation
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// Checks the credit range on the object being validated. It returns a success
            /// collection when Credits is between 0 and 100 inclusive.
            /// </summary>
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection errors = ValidationResultCollection.Success;
                // The base class exposes the record under test as This, and the cast assumes it is
                // a CourseTemplate.
                CourseTemplate This = base.This as CourseTemplate;

                // The two checks are exclusive, so at most one credit error is added. Example: -1
                // gets "Cannot be a negative number", 100.5 gets the second message, and 0 or 100
                // pass.
                if (This.Credits < 0.0M)
                {
                    errors.AddResult(ValidationResult.InvalidField("Credits", "Cannot be a negative number"));
                }
                else if (This.Credits > 100.0M)
                {
                    errors.AddResult(ValidationResult.InvalidField("Credits", "Please enter a number less than 100"));
                }

                return errors;
            }
        }
        #endregion 

        #region Cascading Delete
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs in two passes. Without Confirmed, it only counts the dependent join rows and
            /// returns a warning that asks for confirmation. With Confirmed, it deletes those rows.
            /// In both passes, any Course using the template turns the result into an error.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection errors = ValidationResultCollection.Success;
                var ct = to_delete as CourseTemplate;
                // A null or non-CourseTemplate object leaves nothing to check, so the method
                // returns success.
                if (ct == default(CourseTemplate)) return errors;

                // The join-row deletes run inside this read-committed scope, which is completed
                // only when no error was collected.
                using (var tran = TransactionHelper.NewReadCommitted())
                {
                    string warning_message = "";

                    // CurriculaJoinCourseTemplate
                    int numofrecords = 0;
                    var cjct = CurriculaJoinCourseTemplate.App.GetByCourseTemplateID(ct.CourseTemplateID, null);
                    // The null check covers a missing result. TotalRecords is nullable, so the
                    // comparison is false when it has no value.
                    if (cjct != null && cjct.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var record in cjct)
                                errors += CurriculaJoinCourseTemplate.App.Delete(record.CurriculaJoinCourseTemplateID, deleteChildren: false);
                        }
                        else
                        {
                            // numofrecords is reused for each kind of link and overwritten before
                            // each use.
                            numofrecords = cjct.TotalRecords.GetValueOrDefault();
                            if (numofrecords > 0) warning_message += string.Format("<b>{0}</b> Curricula Join Course Templates will also be deleted.<br/>", numofrecords);
                        }
                    }

                    // CourseTemplateJoinTeacher
                    var ctjt = CourseTemplateJoinTeacher.App.GetByCourseTemplateID(ct.CourseTemplateID, null); 
                    if (ctjt != null && ctjt.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var record in ctjt)
                                errors += CourseTemplateJoinTeacher.App.Delete(record.CourseTemplateJoinTeacherID, deleteChildren: false);
                        }
                        else
                        {
                            numofrecords = ctjt.TotalRecords.GetValueOrDefault();
                            if (numofrecords > 0) warning_message += string.Format("<b>{0}</b> Course Template Join Teachers will also be deleted.<br/>", numofrecords);
                        }
                    }

                    // Course

                    var c = Course.App.GetByCourseTemplateID(ct.CourseTemplateID, null);

                    // Checked in both passes. Even with Confirmed set, existing Courses make
                    // errors fail, so the transaction is not completed.
                    if (c != null && c.TotalRecords > 0) errors += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Courses are using this Course Templates for Course Template", c.TotalRecords));


                    // The confirmation warning is added only when there are links to report and no
                    // blocking error. Example: 3 curricula links and 1 teacher link with Confirmed
                    // false give one warning that lists both counts.
                    if (!string.IsNullOrEmpty(warning_message) && errors.WasSuccessful)
                        errors.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + warning_message });

                    if (errors.WasSuccessful) tran.Complete();

                    return errors;
                }
            }
        }
        #endregion 

        #region "Full" Class Definition

        /// <summary>
        /// Fixes the XML type name and namespace used when a Full is serialized.
        /// </summary>
        [System.Xml.Serialization.XmlType("CourseTemplateFull", Namespace = "https://schemas.example/schemas/CourseTemplateFull")]
        public class Full : CourseTemplate, IExtend<CourseTemplate, CourseTemplate.Full>
        {
            public Full() { }
            /// <summary>
            /// Both constructors hand their argument to ApplicationCommon.Apply to fill this
            /// instance. BuildSearch uses the object form.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// The five title properties are named by the third argument of the matching ForeignKey
            /// attributes on CourseTemplate.
            /// </summary>
            [DataField]
            [NiceName("Department")]
            public string DepartmentTitle { get; set; }

            [DataField]
            [NiceName("Master Course")]
            public string MasterCourseTitle { get; set; }

            [DataField]
            [NiceName("Course Program Of Study")]
            public string CourseProgramOfStudyTitle { get; set; }

            [DataField]
            [NiceName("Assessment Group")]
            public string AssessmentGroupTitle { get; set; }

            [DataField]
            [NiceName("Program Group")]
            public string ProgramGroupTitle { get; set; }

            /// <summary>
            /// TeacherID and TeacherTitle match the keys added in AdditionalSelections, and
            /// BuildSearch copies them into each Full.
            /// </summary>
            public Guid? TeacherID { get; set; }
            public string TeacherTitle { get; set; }
            public bool Include { get; set; }
        }
        #endregion

        /// <summary>
        /// Picklist of active templates sorted by Title. Each item shows the title followed by the
        /// default teacher's name when there is one.
        /// </summary>
        public class CourseTemplatePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                // EnsureDefaultSorting is called with a null modifier, so the result carries the
                // Title sort. App.Search then runs with no other filter.
                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<Full> search_results = null;
                search_results = App.Search(qm);

                // With no rows, or no result at all, the list holds a single "None to display"
                // item with a null value. If rows exist but all are inactive, the list comes back
                // empty instead.
                if (search_results == null || search_results.TotalRecords == 0)
                {
                    List<PickListItem> no_items_found = new List<PickListItem>();
                    no_items_found.Add(new PickListItem("None to display", null));
                    return no_items_found;
                }

                foreach (Full record in search_results)
                {
                    if (record.Active == true)
                    {
                        string DisplayText = record.Title;

                        // Example: a template titled "Biology" whose default teacher is "Pat Lee"
                        // is shown as "Biology (Pat Lee)". Without a default teacher, only
                        // "Biology" is shown.
                        if (string.IsNullOrEmpty(record.TeacherTitle) == false)
                        {
                            DisplayText = DisplayText + " (" + record.TeacherTitle + ")";
                        }


                        // The item value is the template's Guid as text.
                        items.Add(new PickListItem(DisplayText, record.CourseTemplateID.ToString()));
                    }
                }
                return items;
            }

            /// <summary>
            /// The getter always returns CourseTemplate, and the setter discards any value assigned
            /// to it.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(CourseTemplate);
                }
                set
                {

                }
            }

            /// <summary>
            /// Points the picklist's finder at CourseTemplateView, the same view returned by
            /// GetEditorViewType.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(CourseTemplateView);
                }
            }
        }
    }
}
