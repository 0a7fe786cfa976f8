/*
 * Holds one teacher row that ties a tw_Person to a tw_ApplicationRoleType, with an active flag and
 * audit stamps, and exposes the course and course-template join rows that point back at it. Column
 * setters raise PropertyChanging before and PropertyChanged after each real change so a LINQ to
 * SQL DataContext can track edits. The two parent references keep PersonID and
 * ApplicationRoleTypeID in step with the assigned objects and with those objects' tw_Teachers
 * collections. The two child collections use attach and detach callbacks to set or clear each join
 * row's tw_Teacher.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Teacher, the row that Teacher reads and writes; one column for each
    /// DataField property of Teacher.
    /// </summary>
    [Table(Name = "dbo.tw_Teacher")]
    public partial class tw_Teacher : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance and property; the changing event carries no property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TeacherID;
        private Guid _PersonID;
        private Guid _ApplicationRoleTypeID;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Join rows whose TeacherID matches this teacher's key. They stay consistent through the
        /// attach and detach methods passed in the constructor.
        /// </summary>
        private EntitySet<tw_CourseTemplateJoinTeacher> _tw_CourseTemplateJoinTeachers;
        private EntitySet<tw_CourseJoinTeacher> _tw_CourseJoinTeachers;
        private EntityRef<tw_Person> _tw_Person;
        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_Teacher()
        {
            // The callbacks are wired here. Adding a join row to a set makes it point at this
            // teacher, and removing one clears that link.
            _tw_CourseTemplateJoinTeachers = new EntitySet<tw_CourseTemplateJoinTeacher>(new Action<tw_CourseTemplateJoinTeacher>(attach_tw_CourseTemplateJoinTeachers), new Action<tw_CourseTemplateJoinTeacher>(detach_tw_CourseTemplateJoinTeachers));
            _tw_CourseJoinTeachers = new EntitySet<tw_CourseJoinTeacher>(new Action<tw_CourseJoinTeacher>(attach_tw_CourseJoinTeachers), new Action<tw_CourseJoinTeacher>(detach_tw_CourseJoinTeachers));
            // Empty references with nothing loaded or assigned, so PersonID and
            // ApplicationRoleTypeID can still be set directly until a parent object is touched.
            _tw_Person = default(EntityRef<tw_Person>);
            _tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        /// <summary>
        /// Assigning the current value raises no events and marks nothing changed. PropertyChanging
        /// fires before the write so a listener can record the old state.
        /// </summary>
        [Column(Storage = "_TeacherID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TeacherID
        { get { return _TeacherID; } set { if (_TeacherID != value) { SendPropertyChanging(); _TeacherID = value; SendPropertyChanged("TeacherID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Person has been loaded or
        /// assigned. From then on, only assigning tw_Person changes this key.
        /// </summary>
        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        /// <summary>
        /// Same guard as PersonID, tied to the tw_ApplicationRoleType reference.
        /// </summary>
        [Column(Storage = "_ApplicationRoleTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ApplicationRoleTypeID
        { get { return _ApplicationRoleTypeID; } set { if (_ApplicationRoleTypeID != value) { if (_tw_ApplicationRoleType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ApplicationRoleTypeID = value; SendPropertyChanged("ApplicationRoleTypeID"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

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

        [Association(Name = "tw_Teacher_tw_CourseTemplateJoinTeacher", Storage = "_tw_CourseTemplateJoinTeachers", ThisKey = "TeacherID", OtherKey = "TeacherID")]
        public EntitySet<tw_CourseTemplateJoinTeacher> tw_CourseTemplateJoinTeachers
        { get { return _tw_CourseTemplateJoinTeachers; } set { _tw_CourseTemplateJoinTeachers.Assign(value); } }

        [Association(Name = "tw_Teacher_tw_CourseJoinTeacher", Storage = "_tw_CourseJoinTeachers", ThisKey = "TeacherID", OtherKey = "TeacherID")]
        public EntitySet<tw_CourseJoinTeacher> tw_CourseJoinTeachers
        { get { return _tw_CourseJoinTeachers; } set { _tw_CourseJoinTeachers.Assign(value); } }

        [Association(Name = "tw_Person_tw_Teacher", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // Also runs when the same value is assigned to a reference that was never loaded
                // or assigned, which marks it as assigned.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before this teacher is removed from the old
                    // person's collection. If that removal calls back into this setter with null,
                    // it finds nothing left to change.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_Teachers.Remove(this); }
                    _tw_Person.Entity = value;
                    // Example: assigning a person whose PersonID is P stores P and adds this
                    // teacher to that person's tw_Teachers. Assigning null afterwards removes it
                    // there and sets PersonID to Guid.Empty, because the column is NOT NULL. The
                    // key goes straight into the field, so no PersonID change event is raised.
                    if (value != null) { value.tw_Teachers.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        [Association(Name = "tw_ApplicationRoleType_tw_Teacher", Storage = "_tw_ApplicationRoleType", ThisKey = "ApplicationRoleTypeID", OtherKey = "ApplicationRoleTypeID", IsForeignKey = true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get { return _tw_ApplicationRoleType.Entity; }
            set
            {
                tw_ApplicationRoleType previousValue = _tw_ApplicationRoleType.Entity;
                if (previousValue != value || _tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Removing from the old role type before adding to the new one keeps this
                    // teacher in at most one role type's tw_Teachers through this reference.
                    if (previousValue != null) { _tw_ApplicationRoleType.Entity = null; previousValue.tw_Teachers.Remove(this); }
                    _tw_ApplicationRoleType.Entity = value;
                    if (value != null) { value.tw_Teachers.Add(this); _ApplicationRoleTypeID = value.ApplicationRoleTypeID; }
                    else _ApplicationRoleTypeID = default(Guid);
                    SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        /// <summary>
        /// Called by the set when a row is added: raises this teacher's changing event, then points
        /// the row's tw_Teacher at this teacher. The detach counterpart sets it to null.
        /// </summary>
        private void attach_tw_CourseTemplateJoinTeachers(tw_CourseTemplateJoinTeacher entity) { SendPropertyChanging(); entity.tw_Teacher = this; }
        private void detach_tw_CourseTemplateJoinTeachers(tw_CourseTemplateJoinTeacher entity) { SendPropertyChanging(); entity.tw_Teacher = null; }

        /// <summary>
        /// Same pattern for course join rows, reached through tw_CourseJoinTeachers.
        /// </summary>
        private void attach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity) { SendPropertyChanging(); entity.tw_Teacher = this; }
        private void detach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity) { SendPropertyChanging(); entity.tw_Teacher = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates a fresh argument per call carrying the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
