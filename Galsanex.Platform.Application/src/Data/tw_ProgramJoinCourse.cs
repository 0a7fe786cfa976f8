/*
 * Represents one row linking a program to a course as a LINQ to SQL entity. Besides the scalar
 * ProgramID and CourseID keys, it holds EntityRef references to both ends. Each reference setter
 * keeps three things in agreement: the reference, the key column and the other entity's
 * tw_ProgramJoinCourses collection. Once a reference has been loaded or assigned, the matching key
 * setter refuses changes, so keys change only through the references from then on. Setters raise
 * PropertyChanging before and PropertyChanged after each real change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ProgramJoinCourse, the row that ProgramJoinCourse reads and writes; one column for each
    /// DataField property of ProgramJoinCourse.
    /// </summary>
    [Table(Name = "dbo.tw_ProgramJoinCourse")]
    public partial class tw_ProgramJoinCourse : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ProgramJoinCourseID;
        private Guid _ProgramID;
        private Guid _CourseID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// EntityRef holders for the two ends; their HasLoadedOrAssignedValue decides whether the
        /// raw key setters may still be used.
        /// </summary>
        private EntityRef<tw_Program> _tw_Program;
        private EntityRef<tw_Course> _tw_Course;

        public tw_ProgramJoinCourse()
        {
            // A default EntityRef has nothing loaded or assigned, so ProgramID and CourseID can be
            // set directly until a reference is touched.
            _tw_Program = default(EntityRef<tw_Program>);
            _tw_Course = default(EntityRef<tw_Course>);
        }

        [Column(Storage = "_ProgramJoinCourseID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ProgramJoinCourseID
        { get { return _ProgramJoinCourseID; } set { if (_ProgramJoinCourseID != value) { SendPropertyChanging(); _ProgramJoinCourseID = value; SendPropertyChanged("ProgramJoinCourseID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Program has a value, because
        /// writing the key alone would leave it disagreeing with the reference; assign tw_Program
        /// instead.
        /// </summary>
        [Column(Storage = "_ProgramID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ProgramID
        { get { return _ProgramID; } set { if (_ProgramID != value) { if (_tw_Program.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ProgramID = value; SendPropertyChanged("ProgramID"); } } }

        /// <summary>
        /// Same guard for CourseID against tw_Course.
        /// </summary>
        [Column(Storage = "_CourseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CourseID
        { get { return _CourseID; } set { if (_CourseID != value) { if (_tw_Course.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CourseID = value; SendPropertyChanged("CourseID"); } } }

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

        [Association(Name = "tw_Program_tw_ProgramJoinCourse", Storage = "_tw_Program", ThisKey = "ProgramID", OtherKey = "ProgramID", IsForeignKey = true)]
        public tw_Program tw_Program
        {
            get { return _tw_Program.Entity; }
            set
            {
                tw_Program previousValue = _tw_Program.Entity;
                // Runs when the reference really changes, or on the first assignment even of null.
                // For example, setting null on a new row finds previous and new both null, yet
                // still enters because nothing was assigned yet.
                if (previousValue != value || _tw_Program.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before removing this row from the old program's
                    // collection. If that removal calls back into this setter with null,
                    // previousValue is already null and the call does nothing.
                    if (previousValue != null) { _tw_Program.Entity = null; previousValue.tw_ProgramJoinCourses.Remove(this); }
                    // Entity is set before Add for the same reason: a reentrant assignment of this
                    // same program finds previousValue equal and returns.
                    _tw_Program.Entity = value;
                    // The key is copied straight into the field, bypassing the guarded ProgramID
                    // setter, which would throw now that the reference is assigned.
                    if (value != null) { value.tw_ProgramJoinCourses.Add(this); _ProgramID = value.ProgramID; }
                    else _ProgramID = default(Guid);
                    // Only tw_Program is named here; listeners bound to ProgramID get no separate
                    // event for the key change.
                    SendPropertyChanged("tw_Program");
                }
            }
        }

        [Association(Name = "tw_Course_tw_ProgramJoinCourse", Storage = "_tw_Course", ThisKey = "CourseID", OtherKey = "CourseID", IsForeignKey = true)]
        public tw_Course tw_Course
        {
            get { return _tw_Course.Entity; }
            set
            {
                tw_Course previousValue = _tw_Course.Entity;
                // Mirrors the tw_Program setter: unhook from the old course's collection, attach
                // to the new one, then copy CourseID from it or reset it to the Guid default when
                // null.
                if (previousValue != value || _tw_Course.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Course.Entity = null; previousValue.tw_ProgramJoinCourses.Remove(this); }
                    _tw_Course.Entity = value;
                    if (value != null) { value.tw_ProgramJoinCourses.Add(this); _CourseID = value.CourseID; }
                    else _CourseID = default(Guid);
                    SendPropertyChanged("tw_Course");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses the shared empty-named arguments, so both reference setters and every scalar setter
        /// report a pending change the same way.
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
