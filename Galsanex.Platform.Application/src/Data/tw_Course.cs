/*
 * Acts as a LINQ to SQL entity for one course row. It has 31 column properties, four parent
 * references held in EntityRef fields and eight child collections held in EntitySet fields. Every
 * setter stores a value only when it differs from the current one, raising PropertyChanging before
 * the write and PropertyChanged after it so a DataContext can track edits. Both sides of each
 * relation are kept in step: the parent-reference setters move this course between the parents'
 * tw_Courses sets and copy the key, and the collection callbacks set each child's tw_Course. A
 * foreign-key ID can be set directly only until its matching reference has been loaded or
 * assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Course, the row that Course reads and writes; one column for each
    /// DataField property of Course.
    /// </summary>
    [Table(Name = "dbo.tw_Course")]
    public partial class tw_Course : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name is passed on every PropertyChanging
        /// raise, so handlers can only learn that this object is about to change, not which member.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing fields named by each Column or Association Storage value; LINQ to SQL writes
        /// these directly when it materializes a row, so loading a row goes around the setters and
        /// raises no events.
        /// </summary>
        private Guid _CourseID;
        private Guid? _CourseTemplateID;
        private Guid? _TermID;
        private Guid? _ProgramGroupID;
        private string _Title;
        private string _Description;
        private Guid? _DepartmentID;
        private string _CourseNumber;
        private decimal _Credits;
        private bool _AutoRegister;
        private bool _OnTranscript;
        private bool _InGPA;
        private bool _IsHonors;
        private bool _OnReport;
        private bool _IgnoreOnSchedules;
        private bool _HideGradebook;
        private decimal? _HoursOfInstruction;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private bool _InCollegeAdmissionGPA;
        private Guid? _MasterCourseID;
        private string _AssessmentEntryType;
        private bool _IsBlock;
        private string _BlockBeginDate;
        private string _BlockEndDate;
        private Guid? _AssessmentGroupID;
        private bool _IsWeighted;
        private bool _IsCollegePrep;
        private Guid? _CourseProgramOfStudyID;
        /// <summary>
        /// Child collections; each matches this course's CourseID against a key on the child type,
        /// named by the OtherKey of the association on its property.
        /// </summary>
        private EntitySet<tw_CoreRequirementAreaJoinCourse> _tw_CoreRequirementAreaJoinCourses;
        private EntitySet<tw_BlockSchedule> _tw_BlockSchedules;
        private EntitySet<tw_Gradebook> _tw_Gradebooks;
        private EntitySet<tw_CourseJoinAssessmentPeriod> _tw_CourseJoinAssessmentPeriods;
        private EntitySet<tw_Registration> _tw_Registrations;
        private EntitySet<tw_CourseJoinTeacher> _tw_CourseJoinTeachers;
        private EntitySet<tw_ProgramJoinCourse> _tw_ProgramJoinCourses;
        private EntitySet<tw_GradebookStudentProgress> _tw_GradebookStudentProgresses;
        /// <summary>
        /// Parent references; a default EntityRef reports HasLoadedOrAssignedValue as false, which
        /// is what lets the matching ID setters run without throwing.
        /// </summary>
        private EntityRef<tw_MasterCourse> _tw_MasterCourse;
        private EntityRef<tw_CourseTemplate> _tw_CourseTemplate;
        private EntityRef<tw_ProgramGroup> _tw_ProgramGroup;
        private EntityRef<tw_Term> _tw_Term;

        /// <summary>
        /// Each EntitySet gets this object's attach and detach methods, so adding a child to a set
        /// points that child back at this course, and removing one clears the link.
        /// </summary>
        public tw_Course()
        {
            _tw_CoreRequirementAreaJoinCourses = new EntitySet<tw_CoreRequirementAreaJoinCourse>(new Action<tw_CoreRequirementAreaJoinCourse>(attach_tw_CoreRequirementAreaJoinCourses), new Action<tw_CoreRequirementAreaJoinCourse>(detach_tw_CoreRequirementAreaJoinCourses));
            _tw_BlockSchedules = new EntitySet<tw_BlockSchedule>(new Action<tw_BlockSchedule>(attach_tw_BlockSchedules), new Action<tw_BlockSchedule>(detach_tw_BlockSchedules));
            _tw_Gradebooks = new EntitySet<tw_Gradebook>(new Action<tw_Gradebook>(attach_tw_Gradebooks), new Action<tw_Gradebook>(detach_tw_Gradebooks));
            _tw_CourseJoinAssessmentPeriods = new EntitySet<tw_CourseJoinAssessmentPeriod>(new Action<tw_CourseJoinAssessmentPeriod>(attach_tw_CourseJoinAssessmentPeriods), new Action<tw_CourseJoinAssessmentPeriod>(detach_tw_CourseJoinAssessmentPeriods));
            _tw_Registrations = new EntitySet<tw_Registration>(new Action<tw_Registration>(attach_tw_Registrations), new Action<tw_Registration>(detach_tw_Registrations));
            _tw_CourseJoinTeachers = new EntitySet<tw_CourseJoinTeacher>(new Action<tw_CourseJoinTeacher>(attach_tw_CourseJoinTeachers), new Action<tw_CourseJoinTeacher>(detach_tw_CourseJoinTeachers));
            _tw_ProgramJoinCourses = new EntitySet<tw_ProgramJoinCourse>(new Action<tw_ProgramJoinCourse>(attach_tw_ProgramJoinCourses), new Action<tw_ProgramJoinCourse>(detach_tw_ProgramJoinCourses));
            _tw_GradebookStudentProgresses = new EntitySet<tw_GradebookStudentProgress>(new Action<tw_GradebookStudentProgress>(attach_tw_GradebookStudentProgresses), new Action<tw_GradebookStudentProgress>(detach_tw_GradebookStudentProgresses));
            // Explicit defaults leave all four references unloaded and unassigned, so
            // CourseTemplateID, TermID, ProgramGroupID and MasterCourseID can be set freely until
            // a parent object is assigned or loaded.
            _tw_MasterCourse = default(EntityRef<tw_MasterCourse>);
            _tw_CourseTemplate = default(EntityRef<tw_CourseTemplate>);
            _tw_ProgramGroup = default(EntityRef<tw_ProgramGroup>);
            _tw_Term = default(EntityRef<tw_Term>);
        }

        /// <summary>
        /// Primary key; every child association uses it as ThisKey, so children are matched on this
        /// value.
        /// </summary>
        [Column(Storage = "_CourseID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CourseID
        { get { return _CourseID; } set { if (_CourseID != value) { SendPropertyChanging(); _CourseID = value; SendPropertyChanged("CourseID"); } } }

        /// <summary>
        /// If tw_CourseTemplate has already been loaded or assigned, a changed ID throws
        /// ForeignKeyReferenceAlreadyHasValueException, and the relation has to be changed through
        /// tw_CourseTemplate instead. Assigning the value already held passes the inequality test
        /// first and neither throws nor raises events.
        /// </summary>
        [Column(Storage = "_CourseTemplateID", DbType = "UniqueIdentifier")]
        public Guid? CourseTemplateID
        { get { return _CourseTemplateID; } set { if (_CourseTemplateID != value) { if (_tw_CourseTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CourseTemplateID = value; SendPropertyChanged("CourseTemplateID"); } } }

        /// <summary>
        /// Same guard as CourseTemplateID, tied to tw_Term: once that reference is loaded or
        /// assigned, only a change made through tw_Term can alter this key.
        /// </summary>
        [Column(Storage = "_TermID", DbType = "UniqueIdentifier")]
        public Guid? TermID
        { get { return _TermID; } set { if (_TermID != value) { if (_tw_Term.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TermID = value; SendPropertyChanged("TermID"); } } }

        /// <summary>
        /// Same guard, tied to tw_ProgramGroup; a null-to-null assignment is equal under nullable
        /// comparison and does nothing.
        /// </summary>
        [Column(Storage = "_ProgramGroupID", DbType = "UniqueIdentifier")]
        public Guid? ProgramGroupID
        { get { return _ProgramGroupID; } set { if (_ProgramGroupID != value) { if (_tw_ProgramGroup.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ProgramGroupID = value; SendPropertyChanged("ProgramGroupID"); } } }

        /// <summary>
        /// String inequality compares contents, so assigning an equal but separate string instance
        /// raises no events and leaves the field untouched.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// No association in this class uses DepartmentID, so its setter has no reference guard,
        /// unlike the four keyed IDs.
        /// </summary>
        [Column(Storage = "_DepartmentID", DbType = "UniqueIdentifier")]
        public Guid? DepartmentID
        { get { return _DepartmentID; } set { if (_DepartmentID != value) { SendPropertyChanging(); _DepartmentID = value; SendPropertyChanged("DepartmentID"); } } }

        [Column(Storage = "_CourseNumber", DbType = "NVarChar(50)")]
        public string CourseNumber
        { get { return _CourseNumber; } set { if (_CourseNumber != value) { SendPropertyChanging(); _CourseNumber = value; SendPropertyChanged("CourseNumber"); } } }

        /// <summary>
        /// Decimal equality is numeric, so 3.5m and 3.50m count as equal and raise nothing; the
        /// Money column stores four decimal places, so 3.5 is written as 3.5000.
        /// </summary>
        [Column(Storage = "_Credits", DbType = "Money NOT NULL")]
        public decimal Credits
        { get { return _Credits; } set { if (_Credits != value) { SendPropertyChanging(); _Credits = value; SendPropertyChanged("Credits"); } } }

        [Column(Storage = "_AutoRegister", DbType = "Bit NOT NULL")]
        public bool AutoRegister
        { get { return _AutoRegister; } set { if (_AutoRegister != value) { SendPropertyChanging(); _AutoRegister = value; SendPropertyChanged("AutoRegister"); } } }

        [Column(Storage = "_OnTranscript", DbType = "Bit NOT NULL")]
        public bool OnTranscript
        { get { return _OnTranscript; } set { if (_OnTranscript != value) { SendPropertyChanging(); _OnTranscript = value; SendPropertyChanged("OnTranscript"); } } }

        [Column(Storage = "_InGPA", DbType = "Bit NOT NULL")]
        public bool InGPA
        { get { return _InGPA; } set { if (_InGPA != value) { SendPropertyChanging(); _InGPA = value; SendPropertyChanged("InGPA"); } } }

        [Column(Storage = "_IsHonors", DbType = "Bit NOT NULL")]
        public bool IsHonors
        { get { return _IsHonors; } set { if (_IsHonors != value) { SendPropertyChanging(); _IsHonors = value; SendPropertyChanged("IsHonors"); } } }

        [Column(Storage = "_OnReport", DbType = "Bit NOT NULL")]
        public bool OnReport
        { get { return _OnReport; } set { if (_OnReport != value) { SendPropertyChanging(); _OnReport = value; SendPropertyChanged("OnReport"); } } }

        [Column(Storage = "_IgnoreOnSchedules", DbType = "Bit NOT NULL")]
        public bool IgnoreOnSchedules
        { get { return _IgnoreOnSchedules; } set { if (_IgnoreOnSchedules != value) { SendPropertyChanging(); _IgnoreOnSchedules = value; SendPropertyChanged("IgnoreOnSchedules"); } } }

        [Column(Storage = "_HideGradebook", DbType = "Bit NOT NULL")]
        public bool HideGradebook
        { get { return _HideGradebook; } set { if (_HideGradebook != value) { SendPropertyChanging(); _HideGradebook = value; SendPropertyChanged("HideGradebook"); } } }

        /// <summary>
        /// Decimal(9,4) keeps four digits after the point and five before it: 12345.6789 fits,
        /// 123456 does not. Null and 0 are different values here and do raise events.
        /// </summary>
        [Column(Storage = "_HoursOfInstruction", DbType = "Decimal(9,4)")]
        public decimal? HoursOfInstruction
        { get { return _HoursOfInstruction; } set { if (_HoursOfInstruction != value) { SendPropertyChanging(); _HoursOfInstruction = value; SendPropertyChanged("HoursOfInstruction"); } } }

        /// <summary>
        /// This setter does not fill in the time itself. A default DateTime lies outside the range
        /// the SQL Server DateTime type accepts, so a caller must set a value before the row is
        /// written.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        /// <summary>
        /// Like Created, this is a plain column with no automatic stamping; whatever the caller
        /// assigns is what gets stored.
        /// </summary>
        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
        public Guid? ModifiedBy
        { get { return _ModifiedBy; } set { if (_ModifiedBy != value) { SendPropertyChanging(); _ModifiedBy = value; SendPropertyChanged("ModifiedBy"); } } }

        [Column(Storage = "_InCollegeAdmissionGPA", DbType = "Bit NOT NULL")]
        public bool InCollegeAdmissionGPA
        { get { return _InCollegeAdmissionGPA; } set { if (_InCollegeAdmissionGPA != value) { SendPropertyChanging(); _InCollegeAdmissionGPA = value; SendPropertyChanged("InCollegeAdmissionGPA"); } } }

        /// <summary>
        /// Guarded like the other keyed IDs; after tw_MasterCourse is loaded or assigned, changing
        /// this value throws ForeignKeyReferenceAlreadyHasValueException.
        /// </summary>
        [Column(Storage = "_MasterCourseID", DbType = "UniqueIdentifier")]
        public Guid? MasterCourseID
        { get { return _MasterCourseID; } set { if (_MasterCourseID != value) { if (_tw_MasterCourse.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _MasterCourseID = value; SendPropertyChanged("MasterCourseID"); } } }

        /// <summary>
        /// Declared NOT NULL with a 50-character limit; the setter itself does no length or null
        /// check.
        /// </summary>
        [Column(Storage = "_AssessmentEntryType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string AssessmentEntryType
        { get { return _AssessmentEntryType; } set { if (_AssessmentEntryType != value) { SendPropertyChanging(); _AssessmentEntryType = value; SendPropertyChanged("AssessmentEntryType"); } } }

        [Column(Storage = "_IsBlock", DbType = "Bit NOT NULL")]
        public bool IsBlock
        { get { return _IsBlock; } set { if (_IsBlock != value) { SendPropertyChanging(); _IsBlock = value; SendPropertyChanged("IsBlock"); } } }

        /// <summary>
        /// The block dates are stored as up to 20 characters of text rather than as a date type,
        /// and nothing here parses or checks them.
        /// </summary>
        [Column(Storage = "_BlockBeginDate", DbType = "NVarChar(20)")]
        public string BlockBeginDate
        { get { return _BlockBeginDate; } set { if (_BlockBeginDate != value) { SendPropertyChanging(); _BlockBeginDate = value; SendPropertyChanged("BlockBeginDate"); } } }

        [Column(Storage = "_BlockEndDate", DbType = "NVarChar(20)")]
        public string BlockEndDate
        { get { return _BlockEndDate; } set { if (_BlockEndDate != value) { SendPropertyChanging(); _BlockEndDate = value; SendPropertyChanged("BlockEndDate"); } } }

        [Column(Storage = "_AssessmentGroupID", DbType = "UniqueIdentifier")]
        public Guid? AssessmentGroupID
        { get { return _AssessmentGroupID; } set { if (_AssessmentGroupID != value) { SendPropertyChanging(); _AssessmentGroupID = value; SendPropertyChanged("AssessmentGroupID"); } } }

        [Column(Storage = "_IsWeighted", DbType = "Bit NOT NULL")]
        public bool IsWeighted
        { get { return _IsWeighted; } set { if (_IsWeighted != value) { SendPropertyChanging(); _IsWeighted = value; SendPropertyChanged("IsWeighted"); } } }

        [Column(Storage = "_IsCollegePrep", DbType = "Bit NOT NULL")]
        public bool IsCollegePrep
        { get { return _IsCollegePrep; } set { if (_IsCollegePrep != value) { SendPropertyChanging(); _IsCollegePrep = value; SendPropertyChanged("IsCollegePrep"); } } }

        [Column(Storage = "_CourseProgramOfStudyID", DbType = "UniqueIdentifier")]
        public Guid? CourseProgramOfStudyID
        { get { return _CourseProgramOfStudyID; } set { if (_CourseProgramOfStudyID != value) { SendPropertyChanging(); _CourseProgramOfStudyID = value; SendPropertyChanged("CourseProgramOfStudyID"); } } }

        /// <summary>
        /// The setter passes the incoming collection to Assign instead of replacing the field, so
        /// the set created in the constructor, with its attach and detach callbacks, stays in
        /// place.
        /// </summary>
        [Association(Name = "tw_Course_tw_CoreRequirementAreaJoinCourse", Storage = "_tw_CoreRequirementAreaJoinCourses", ThisKey = "CourseID", OtherKey = "CourseID")]
        public EntitySet<tw_CoreRequirementAreaJoinCourse> tw_CoreRequirementAreaJoinCourses
        { get { return _tw_CoreRequirementAreaJoinCourses; } set { _tw_CoreRequirementAreaJoinCourses.Assign(value); } }

        /// <summary>
        /// The only association whose OtherKey differs in name from ThisKey: block schedules point
        /// at this course through their ClassID column.
        /// </summary>
        [Association(Name = "tw_Course_tw_BlockSchedule", Storage = "_tw_BlockSchedules", ThisKey = "CourseID", OtherKey = "ClassID")]
        public EntitySet<tw_BlockSchedule> tw_BlockSchedules
        { get { return _tw_BlockSchedules; } set { _tw_BlockSchedules.Assign(value); } }

        [Association(Name = "tw_Course_tw_Gradebook", Storage = "_tw_Gradebooks", ThisKey = "CourseID", OtherKey = "CourseID")]
        public EntitySet<tw_Gradebook> tw_Gradebooks
        { get { return _tw_Gradebooks; } set { _tw_Gradebooks.Assign(value); } }

        [Association(Name = "tw_Course_tw_CourseJoinAssessmentPeriod", Storage = "_tw_CourseJoinAssessmentPeriods", ThisKey = "CourseID", OtherKey = "CourseID")]
        public EntitySet<tw_CourseJoinAssessmentPeriod> tw_CourseJoinAssessmentPeriods
        { get { return _tw_CourseJoinAssessmentPeriods; } set { _tw_CourseJoinAssessmentPeriods.Assign(value); } }

        [Association(Name = "tw_Course_tw_Registration", Storage = "_tw_Registrations", ThisKey = "CourseID", OtherKey = "CourseID")]
        public EntitySet<tw_Registration> tw_Registrations
        { get { return _tw_Registrations; } set { _tw_Registrations.Assign(value); } }

        [Association(Name = "tw_Course_tw_CourseJoinTeacher", Storage = "_tw_CourseJoinTeachers", ThisKey = "CourseID", OtherKey = "CourseID")]
        public EntitySet<tw_CourseJoinTeacher> tw_CourseJoinTeachers
        { get { return _tw_CourseJoinTeachers; } set { _tw_CourseJoinTeachers.Assign(value); } }

        [Association(Name = "tw_Course_tw_ProgramJoinCourse", Storage = "_tw_ProgramJoinCourses", ThisKey = "CourseID", OtherKey = "CourseID")]
        public EntitySet<tw_ProgramJoinCourse> tw_ProgramJoinCourses
        { get { return _tw_ProgramJoinCourses; } set { _tw_ProgramJoinCourses.Assign(value); } }

        [Association(Name = "tw_Course_tw_GradebookStudentProgress", Storage = "_tw_GradebookStudentProgresses", ThisKey = "CourseID", OtherKey = "CourseID")]
        public EntitySet<tw_GradebookStudentProgress> tw_GradebookStudentProgresses
        { get { return _tw_GradebookStudentProgresses; } set { _tw_GradebookStudentProgresses.Assign(value); } }

        /// <summary>
        /// Many-to-one link to a master course; ThisKey MasterCourseID is kept equal to the
        /// parent's MasterCourseID by the setter below.
        /// </summary>
        [Association(Name = "tw_MasterCourse_tw_Course", Storage = "_tw_MasterCourse", ThisKey = "MasterCourseID", OtherKey = "MasterCourseID", IsForeignKey = true)]
        public tw_MasterCourse tw_MasterCourse
        {
            get { return _tw_MasterCourse.Entity; }
            set
            {
                tw_MasterCourse previousValue = _tw_MasterCourse.Entity;
                // The setter proceeds when the object differs, or when the reference has never
                // been loaded or assigned; the second case lets assigning null to an untouched
                // reference mark it assigned and clear the key.
                if (previousValue != value || _tw_MasterCourse.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before the old parent's Remove runs. If that removal calls
                    // back into this setter with null, the nested call finds null equal to null on
                    // an already-assigned reference and returns without repeating the work.
                    if (previousValue != null) { _tw_MasterCourse.Entity = null; previousValue.tw_Courses.Remove(this); }
                    _tw_MasterCourse.Entity = value;
                    // Entity is set before Add, so a callback from the parent that assigns this
                    // property again finds the same object and does nothing. The key is then
                    // copied into the field, not through MasterCourseID, whose guard would now
                    // throw. Example: assigning a parent whose MasterCourseID is G leaves
                    // _MasterCourseID equal to G and raises only the tw_MasterCourse change, with
                    // none for MasterCourseID.
                    if (value != null) { value.tw_Courses.Add(this); _MasterCourseID = value.MasterCourseID; }
                    else _MasterCourseID = default(Guid?);
                    SendPropertyChanged("tw_MasterCourse");
                }
            }
        }

        /// <summary>
        /// Same pattern as tw_MasterCourse: detach from the old template's tw_Courses, attach to
        /// the new one, and copy or clear CourseTemplateID without going through its guarded
        /// setter.
        /// </summary>
        [Association(Name = "tw_CourseTemplate_tw_Course", Storage = "_tw_CourseTemplate", ThisKey = "CourseTemplateID", OtherKey = "CourseTemplateID", IsForeignKey = true)]
        public tw_CourseTemplate tw_CourseTemplate
        {
            get { return _tw_CourseTemplate.Entity; }
            set
            {
                tw_CourseTemplate previousValue = _tw_CourseTemplate.Entity;
                if (previousValue != value || _tw_CourseTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_CourseTemplate.Entity = null; previousValue.tw_Courses.Remove(this); }
                    _tw_CourseTemplate.Entity = value;
                    if (value != null) { value.tw_Courses.Add(this); _CourseTemplateID = value.CourseTemplateID; }
                    else _CourseTemplateID = default(Guid?);
                    SendPropertyChanged("tw_CourseTemplate");
                }
            }
        }

        /// <summary>
        /// Same pattern for the program group; assigning null removes this course from the old
        /// group's tw_Courses and sets ProgramGroupID to null.
        /// </summary>
        [Association(Name = "tw_ProgramGroup_tw_Course", Storage = "_tw_ProgramGroup", ThisKey = "ProgramGroupID", OtherKey = "ProgramGroupID", IsForeignKey = true)]
        public tw_ProgramGroup tw_ProgramGroup
        {
            get { return _tw_ProgramGroup.Entity; }
            set
            {
                tw_ProgramGroup previousValue = _tw_ProgramGroup.Entity;
                if (previousValue != value || _tw_ProgramGroup.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_ProgramGroup.Entity = null; previousValue.tw_Courses.Remove(this); }
                    _tw_ProgramGroup.Entity = value;
                    if (value != null) { value.tw_Courses.Add(this); _ProgramGroupID = value.ProgramGroupID; }
                    else _ProgramGroupID = default(Guid?);
                    SendPropertyChanged("tw_ProgramGroup");
                }
            }
        }

        /// <summary>
        /// Same pattern for the term; after any assignment, including null, TermID can only be
        /// changed through this property.
        /// </summary>
        [Association(Name = "tw_Term_tw_Course", Storage = "_tw_Term", ThisKey = "TermID", OtherKey = "TermID", IsForeignKey = true)]
        public tw_Term tw_Term
        {
            get { return _tw_Term.Entity; }
            set
            {
                tw_Term previousValue = _tw_Term.Entity;
                if (previousValue != value || _tw_Term.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Term.Entity = null; previousValue.tw_Courses.Remove(this); }
                    _tw_Term.Entity = value;
                    if (value != null) { value.tw_Courses.Add(this); _TermID = value.TermID; }
                    else _TermID = default(Guid?);
                    SendPropertyChanged("tw_Term");
                }
            }
        }

        /// <summary>
        /// Called by the EntitySet when a child is added or removed. SendPropertyChanging first
        /// marks this course as changing, then the child's tw_Course setter records or clears its
        /// side of the link.
        /// </summary>
        private void attach_tw_CoreRequirementAreaJoinCourses(tw_CoreRequirementAreaJoinCourse entity) { SendPropertyChanging(); entity.tw_Course = this; }
        private void detach_tw_CoreRequirementAreaJoinCourses(tw_CoreRequirementAreaJoinCourse entity) { SendPropertyChanging(); entity.tw_Course = null; }

        /// <summary>
        /// Same attach and detach pair for block schedules, whose link uses the child's ClassID.
        /// </summary>
        private void attach_tw_BlockSchedules(tw_BlockSchedule entity) { SendPropertyChanging(); entity.tw_Course = this; }
        private void detach_tw_BlockSchedules(tw_BlockSchedule entity) { SendPropertyChanging(); entity.tw_Course = null; }

        /// <summary>
        /// Same pair for gradebooks; this course raises PropertyChanging before the child's
        /// tw_Course is set.
        /// </summary>
        private void attach_tw_Gradebooks(tw_Gradebook entity) { SendPropertyChanging(); entity.tw_Course = this; }
        private void detach_tw_Gradebooks(tw_Gradebook entity) { SendPropertyChanging(); entity.tw_Course = null; }

        /// <summary>
        /// Same pair for assessment-period joins, keeping the child's tw_Course in step with its
        /// membership in this set.
        /// </summary>
        private void attach_tw_CourseJoinAssessmentPeriods(tw_CourseJoinAssessmentPeriod entity) { SendPropertyChanging(); entity.tw_Course = this; }
        private void detach_tw_CourseJoinAssessmentPeriods(tw_CourseJoinAssessmentPeriod entity) { SendPropertyChanging(); entity.tw_Course = null; }

        /// <summary>
        /// Same pair for registrations; removing one from the set sets its tw_Course to null.
        /// </summary>
        private void attach_tw_Registrations(tw_Registration entity) { SendPropertyChanging(); entity.tw_Course = this; }
        private void detach_tw_Registrations(tw_Registration entity) { SendPropertyChanging(); entity.tw_Course = null; }

        /// <summary>
        /// Same pair for teacher joins.
        /// </summary>
        private void attach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity) { SendPropertyChanging(); entity.tw_Course = this; }
        private void detach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity) { SendPropertyChanging(); entity.tw_Course = null; }

        /// <summary>
        /// Same pair for program joins.
        /// </summary>
        private void attach_tw_ProgramJoinCourses(tw_ProgramJoinCourse entity) { SendPropertyChanging(); entity.tw_Course = this; }
        private void detach_tw_ProgramJoinCourses(tw_ProgramJoinCourse entity) { SendPropertyChanging(); entity.tw_Course = null; }

        /// <summary>
        /// Same pair for gradebook student progress rows, the last of the eight child collections.
        /// </summary>
        private void attach_tw_GradebookStudentProgresses(tw_GradebookStudentProgress entity) { SendPropertyChanging(); entity.tw_Course = this; }
        private void detach_tw_GradebookStudentProgresses(tw_GradebookStudentProgress entity) { SendPropertyChanging(); entity.tw_Course = null; }

        /// <summary>
        /// Raised before any stored value or link changes, always with the shared empty-name
        /// arguments.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raised after a change, carrying the name of the property that changed; reference setters
        /// report the navigation property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before a change, so a listener such as a DataContext can still read the old
        /// values of this object.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // With no subscribers, for example on an object never attached to a DataContext, this
            // does nothing and the setter still stores the value.
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A new PropertyChangedEventArgs is built for each call, because unlike the changing event
        /// it has to carry a property name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
