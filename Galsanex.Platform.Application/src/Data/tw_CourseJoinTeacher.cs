/*
 * Holds one row of dbo.tw_CourseJoinTeacher, linking a course, a teacher and an application role
 * type, with a flag marking the default link. All three links are foreign keys, each stored both
 * as a Guid column and as an EntityRef. A reference setter moves this row out of the old parent's
 * tw_CourseJoinTeachers collection and into the new one's, then copies the new parent's key into
 * the column. Once a reference is loaded or assigned, its key column can only change through that
 * reference. Scalar setters raise PropertyChanging and PropertyChanged only on a real change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_CourseJoinTeacher, the row that CourseJoinTeacher reads and writes; one column for each
    /// DataField property of CourseJoinTeacher.
    /// </summary>
    [Table(Name = "dbo.tw_CourseJoinTeacher")]
    public partial class tw_CourseJoinTeacher : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One empty-named changing argument is shared by all instances, avoiding an allocation on
        /// each change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CourseJoinTeacherID;
        private Guid _CourseID;
        private Guid _TeacherID;
        private Guid _ApplicationRoleTypeID;
        private bool _Default;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Empty until loaded or assigned; while empty, the matching key column is the only record
        /// of the link.
        /// </summary>
        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;
        private EntityRef<tw_Teacher> _tw_Teacher;
        private EntityRef<tw_Course> _tw_Course;

        public tw_CourseJoinTeacher()
        {
            // EntityRef is a struct; default values start all three references as not loaded and
            // not assigned.
            _tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
            _tw_Teacher = default(EntityRef<tw_Teacher>);
            _tw_Course = default(EntityRef<tw_Course>);
        }

        [Column(Storage = "_CourseJoinTeacherID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CourseJoinTeacherID
        { get { return _CourseJoinTeacherID; } set { if (_CourseJoinTeacherID != value) { SendPropertyChanging(); _CourseJoinTeacherID = value; SendPropertyChanged("CourseJoinTeacherID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Course holds a value, so that
        /// CourseID cannot drift from the attached course; in that case, set tw_Course instead.
        /// </summary>
        [Column(Storage = "_CourseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CourseID
        { get { return _CourseID; } set { if (_CourseID != value) { if (_tw_Course.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CourseID = value; SendPropertyChanged("CourseID"); } } }

        /// <summary>
        /// Same guard, tied to tw_Teacher.
        /// </summary>
        [Column(Storage = "_TeacherID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TeacherID
        { get { return _TeacherID; } set { if (_TeacherID != value) { if (_tw_Teacher.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TeacherID = value; SendPropertyChanged("TeacherID"); } } }

        [Column(Storage = "_ApplicationRoleTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ApplicationRoleTypeID
        { get { return _ApplicationRoleTypeID; } set { if (_ApplicationRoleTypeID != value) { if (_tw_ApplicationRoleType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ApplicationRoleTypeID = value; SendPropertyChanged("ApplicationRoleTypeID"); } } }

        /// <summary>
        /// Bracketed because DEFAULT is a reserved word in SQL.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
        public Guid? ModifiedBy
        { get { return _ModifiedBy; } set { if (_ModifiedBy != value) { SendPropertyChanging(); _ModifiedBy = value; SendPropertyChanged("ModifiedBy"); } } }

        /// <summary>
        /// Child side of the role-type relationship; ApplicationRoleTypeID here matches the key of
        /// the same name on tw_ApplicationRoleType.
        /// </summary>
        [Association(Name = "tw_ApplicationRoleType_tw_CourseJoinTeacher", Storage = "_tw_ApplicationRoleType", ThisKey = "ApplicationRoleTypeID", OtherKey = "ApplicationRoleTypeID", IsForeignKey = true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get { return _tw_ApplicationRoleType.Entity; }
            set
            {
                tw_ApplicationRoleType previousValue = _tw_ApplicationRoleType.Entity;
                // The HasLoadedOrAssignedValue test makes the first assignment always run, even
                // for an equal value such as null on a new row. That first null assignment zeroes
                // the key.
                if (previousValue != value || _tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing Entity first means that if Remove calls back into this setter with
                    // null, the early check stops it, because previousValue is then already null.
                    if (previousValue != null) { _tw_ApplicationRoleType.Entity = null; previousValue.tw_CourseJoinTeachers.Remove(this); }
                    _tw_ApplicationRoleType.Entity = value;
                    // Written straight to the field so that the ApplicationRoleTypeID setter's
                    // guard does not throw now that the reference is assigned.
                    if (value != null) { value.tw_CourseJoinTeachers.Add(this); _ApplicationRoleTypeID = value.ApplicationRoleTypeID; }
                    else _ApplicationRoleTypeID = default(Guid);
                    SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        [Association(Name = "tw_Teacher_tw_CourseJoinTeacher", Storage = "_tw_Teacher", ThisKey = "TeacherID", OtherKey = "TeacherID", IsForeignKey = true)]
        public tw_Teacher tw_Teacher
        {
            get { return _tw_Teacher.Entity; }
            set
            {
                tw_Teacher previousValue = _tw_Teacher.Entity;
                // Same rule for teachers: a repeat assignment of the same teacher is skipped only
                // after something has been loaded or assigned.
                if (previousValue != value || _tw_Teacher.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Teacher.Entity = null; previousValue.tw_CourseJoinTeachers.Remove(this); }
                    _tw_Teacher.Entity = value;
                    // Assigning a teacher whose TeacherID is T adds this row to that teacher's
                    // tw_CourseJoinTeachers and sets TeacherID to T; assigning null sets it to
                    // Guid.Empty instead.
                    if (value != null) { value.tw_CourseJoinTeachers.Add(this); _TeacherID = value.TeacherID; }
                    else _TeacherID = default(Guid);
                    SendPropertyChanged("tw_Teacher");
                }
            }
        }

        /// <summary>
        /// Child side of the course relationship, matched on CourseID.
        /// </summary>
        [Association(Name = "tw_Course_tw_CourseJoinTeacher", Storage = "_tw_Course", ThisKey = "CourseID", OtherKey = "CourseID", IsForeignKey = true)]
        public tw_Course tw_Course
        {
            get { return _tw_Course.Entity; }
            set
            {
                tw_Course previousValue = _tw_Course.Entity;
                if (previousValue != value || _tw_Course.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Course.Entity = null; previousValue.tw_CourseJoinTeachers.Remove(this); }
                    _tw_Course.Entity = value;
                    // After this step, the course's collection and the CourseID column both
                    // reflect the new course; PropertyChanged is raised for tw_Course only.
                    if (value != null) { value.tw_CourseJoinTeachers.Add(this); _CourseID = value.CourseID; }
                    else _CourseID = default(Guid);
                    SendPropertyChanged("tw_Course");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Subscribers see the object before it changes; nothing is raised when there are none.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
