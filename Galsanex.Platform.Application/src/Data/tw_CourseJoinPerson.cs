/*
 * Holds one row of dbo.tw_CourseJoinPerson, which links a course, a person and an application role
 * type and carries per-link flags for viewing and editing reports and for e-mailing students or
 * parents. The person and the role type are foreign-key references, each kept as an EntityRef next
 * to its raw Guid key. The reference setters keep three things in step: the key, the referenced
 * entity, and that entity's tw_CourseJoinPersons collection. CourseID is a plain column here with
 * no reference object. As in the other entities, setters raise PropertyChanging and
 * PropertyChanged only when a value actually changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_CourseJoinPerson, the row that CourseJoinPerson reads and writes; one column for each
    /// DataField property of CourseJoinPerson.
    /// </summary>
    [Table(Name = "dbo.tw_CourseJoinPerson")]
    public partial class tw_CourseJoinPerson : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared, empty-named argument reused by every PropertyChanging raise on this type.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CourseJoinPersonID;
        private Guid _CourseID;
        private Guid _PersonID;
        private Guid _ApplicationRoleTypeID;
        private bool _Active;
        private bool _ViewReports;
        private bool _EditReports;
        private bool _CanEmailStudents;
        private bool _CanEmailParents;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Each EntityRef holds the referenced entity once it has been loaded or assigned. Until
        /// then, HasLoadedOrAssignedValue is false and only the matching key field is meaningful.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person;
        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_CourseJoinPerson()
        {
            // EntityRef is a struct, so default gives an empty reference with nothing loaded or
            // assigned yet.
            _tw_Person = default(EntityRef<tw_Person>);
            _tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        [Column(Storage = "_CourseJoinPersonID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CourseJoinPersonID
        { get { return _CourseJoinPersonID; } set { if (_CourseJoinPersonID != value) { SendPropertyChanging(); _CourseJoinPersonID = value; SendPropertyChanged("CourseJoinPersonID"); } } }

        [Column(Storage = "_CourseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CourseID
        { get { return _CourseID; } set { if (_CourseID != value) { SendPropertyChanging(); _CourseID = value; SendPropertyChanged("CourseID"); } } }

        /// <summary>
        /// Once tw_Person has been loaded or assigned, the key can no longer be set directly; the
        /// setter throws ForeignKeyReferenceAlreadyHasValueException. It must change through the
        /// tw_Person property so that the key and the object cannot disagree. Before that point,
        /// for example on a new row, the key can be set freely.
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

        [Column(Storage = "_ViewReports", DbType = "Bit NOT NULL")]
        public bool ViewReports
        { get { return _ViewReports; } set { if (_ViewReports != value) { SendPropertyChanging(); _ViewReports = value; SendPropertyChanged("ViewReports"); } } }

        [Column(Storage = "_EditReports", DbType = "Bit NOT NULL")]
        public bool EditReports
        { get { return _EditReports; } set { if (_EditReports != value) { SendPropertyChanging(); _EditReports = value; SendPropertyChanged("EditReports"); } } }

        [Column(Storage = "_CanEmailStudents", DbType = "Bit NOT NULL")]
        public bool CanEmailStudents
        { get { return _CanEmailStudents; } set { if (_CanEmailStudents != value) { SendPropertyChanging(); _CanEmailStudents = value; SendPropertyChanged("CanEmailStudents"); } } }

        [Column(Storage = "_CanEmailParents", DbType = "Bit NOT NULL")]
        public bool CanEmailParents
        { get { return _CanEmailParents; } set { if (_CanEmailParents != value) { SendPropertyChanging(); _CanEmailParents = value; SendPropertyChanged("CanEmailParents"); } } }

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
        /// IsForeignKey marks this row as the child side: its PersonID column points at
        /// tw_Person.PersonID.
        /// </summary>
        [Association(Name = "tw_Person_tw_CourseJoinPerson", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // The second condition lets the first assignment through even when the value
                // equals the current one. Assigning null to a fresh row therefore still runs the
                // body, setting PersonID to Guid.Empty and marking the reference as assigned.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before the row is removed from the old person's
                    // collection. If that removal calls back into this setter with null,
                    // previousValue is already null, the check at the top fails and the call
                    // returns without looping.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_CourseJoinPersons.Remove(this); }
                    _tw_Person.Entity = value;
                    // The key is written to the field directly, skipping the PersonID setter and
                    // its guard, which would otherwise throw now that the reference is assigned.
                    // Example: on a new row, assigning a person whose PersonID is X leaves Entity
                    // set to that person, this row in their tw_CourseJoinPersons, and PersonID
                    // equal to X. A later direct PersonID = Y then throws.
                    if (value != null) { value.tw_CourseJoinPersons.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    // Only the reference property name is reported changed, even though PersonID
                    // was updated too.
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        [Association(Name = "tw_ApplicationRoleType_tw_CourseJoinPerson", Storage = "_tw_ApplicationRoleType", ThisKey = "ApplicationRoleTypeID", OtherKey = "ApplicationRoleTypeID", IsForeignKey = true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get { return _tw_ApplicationRoleType.Entity; }
            set
            {
                tw_ApplicationRoleType previousValue = _tw_ApplicationRoleType.Entity;
                // Same steps as tw_Person: unhook from the old role type's collection, hook into
                // the new one, and copy or clear ApplicationRoleTypeID.
                if (previousValue != value || _tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_ApplicationRoleType.Entity = null; previousValue.tw_CourseJoinPersons.Remove(this); }
                    _tw_ApplicationRoleType.Entity = value;
                    if (value != null) { value.tw_CourseJoinPersons.Add(this); _ApplicationRoleTypeID = value.ApplicationRoleTypeID; }
                    else _ApplicationRoleTypeID = default(Guid);
                    SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before any field is overwritten; skipped when nobody is subscribed.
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
