/*
 * Holds one row linking a person to a department under an application role type, with Default and
 * Active flags, tracked by LINQ to SQL through property change events. PersonID and
 * ApplicationRoleTypeID each pair with an EntityRef. The reference setter moves this row between
 * the old and new parent's tw_DepartmentJoinPersons sets and copies the parent's key. DepartmentID
 * is a plain column with no reference. A direct key write is allowed only while the matching
 * reference is still unloaded and unassigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DepartmentJoinPerson, the row that DepartmentJoinPerson reads and writes; one column for each
    /// DataField property of DepartmentJoinPerson.
    /// </summary>
    [Table(Name = "dbo.tw_DepartmentJoinPerson")]
    public partial class tw_DepartmentJoinPerson : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances, because PropertyChanging is always raised with an empty name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DepartmentJoinPersonID;
        private Guid _DepartmentID;
        private Guid _PersonID;
        private Guid _ApplicationRoleTypeID;
        private bool _Default;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Person> _tw_Person;
        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_DepartmentJoinPerson()
        {
            // Both references start unloaded and unassigned, so their key columns can still be set
            // directly.
            _tw_Person = default(EntityRef<tw_Person>);
            _tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        [Column(Storage = "_DepartmentJoinPersonID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DepartmentJoinPersonID
        { get { return _DepartmentJoinPersonID; } set { if (_DepartmentJoinPersonID != value) { SendPropertyChanging(); _DepartmentJoinPersonID = value; SendPropertyChanged("DepartmentJoinPersonID"); } } }

        /// <summary>
        /// No Association covers DepartmentID, so it has no foreign-key guard, can change at any
        /// time, and no department entity is reachable from this row.
        /// </summary>
        [Column(Storage = "_DepartmentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DepartmentID
        { get { return _DepartmentID; } set { if (_DepartmentID != value) { SendPropertyChanging(); _DepartmentID = value; SendPropertyChanged("DepartmentID"); } } }

        /// <summary>
        /// Once tw_Person is loaded or assigned, a changed value throws
        /// ForeignKeyReferenceAlreadyHasValueException. Assign tw_Person instead, which rewrites
        /// _PersonID.
        /// </summary>
        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        /// <summary>
        /// Same guard against tw_ApplicationRoleType. Writing the current value passes because the
        /// equality check comes first.
        /// </summary>
        [Column(Storage = "_ApplicationRoleTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ApplicationRoleTypeID
        { get { return _ApplicationRoleTypeID; } set { if (_ApplicationRoleTypeID != value) { if (_tw_ApplicationRoleType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ApplicationRoleTypeID = value; SendPropertyChanged("ApplicationRoleTypeID"); } } }

        /// <summary>
        /// Default is an SQL reserved word, hence the bracketed column name.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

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

        [Association(Name = "tw_Person_tw_DepartmentJoinPerson", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // Passes on a real change or on the first assignment, even of null, so the
                // reference becomes assigned. Re-assigning the current person is a no-op.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove, so a call that re-enters this setter
                    // during removal finds Entity already null and stops.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_DepartmentJoinPersons.Remove(this); }
                    _tw_Person.Entity = value;
                    // Assigning a person whose PersonID is P adds this row to that person's set
                    // and sets PersonID to P without raising a PersonID event. Assigning null
                    // leaves PersonID at the default Guid.
                    if (value != null) { value.tw_DepartmentJoinPersons.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        [Association(Name = "tw_ApplicationRoleType_tw_DepartmentJoinPerson", Storage = "_tw_ApplicationRoleType", ThisKey = "ApplicationRoleTypeID", OtherKey = "ApplicationRoleTypeID", IsForeignKey = true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get { return _tw_ApplicationRoleType.Entity; }
            set
            {
                tw_ApplicationRoleType previousValue = _tw_ApplicationRoleType.Entity;
                // Same steps as tw_Person: leave the old role type's set, join the new one's and
                // copy ApplicationRoleTypeID.
                if (previousValue != value || _tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_ApplicationRoleType.Entity = null; previousValue.tw_DepartmentJoinPersons.Remove(this); }
                    _tw_ApplicationRoleType.Entity = value;
                    // The key is copied from the new role type, so ApplicationRoleTypeID always
                    // matches the assigned entity after this runs.
                    if (value != null) { value.tw_DepartmentJoinPersons.Add(this); _ApplicationRoleTypeID = value.ApplicationRoleTypeID; }
                    else _ApplicationRoleTypeID = default(Guid);
                    SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each field write so a listening DataContext can record original values.
        /// With no subscriber it does nothing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Builds a new args object per call because each one names the changed property.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
