/*
 * Holds one tw_Guardian row for LINQ to SQL and links it to two tw_Person rows, through PersonID
 * and GuardianOfPersonID, and to one tw_ApplicationRoleType row. Each scalar setter raises
 * PropertyChanging before it writes and PropertyChanged after, and raises neither when the value
 * is equal, so a tracker listening here sees only real edits. Each foreign key is paired with an
 * EntityRef. Once that reference is loaded or assigned, the key can change only through its
 * association property. That property also keeps the other side's tw_Guardians or tw_Guardians1
 * collection in step.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Guardian, the row that Guardian reads and writes; one column for each
    /// DataField property of Guardian.
    /// </summary>
    [Table(Name = "dbo.tw_Guardian")]
    public partial class tw_Guardian : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every SendPropertyChanging call; its property name is empty, so the changing
        /// event never tells a listener which member is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _GuardianID;
        private Guid _PersonID;
        private Guid _GuardianOfPersonID;
        private bool _LegalGuardian;
        private Guid _ApplicationRoleTypeID;
        private bool _Active;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Reference to the tw_Person matched by PersonID; once it holds a loaded or assigned
        /// value, direct writes to PersonID throw.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person;
        /// <summary>
        /// A second tw_Person reference, matched by GuardianOfPersonID instead of PersonID, and
        /// listed on the person's tw_Guardians1 collection rather than tw_Guardians.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person1;
        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_Guardian()
        {
            // A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false,
            // which is what lets the key setters accept plain Guids on a new row.
            _tw_Person = default(EntityRef<tw_Person>);
            _tw_Person1 = default(EntityRef<tw_Person>);
            _tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        /// <summary>
        /// The primary key setter has no reference check and can be written at any time.
        /// </summary>
        [Column(Storage = "_GuardianID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid GuardianID
        { get { return _GuardianID; } set { if (_GuardianID != value) { SendPropertyChanging(); _GuardianID = value; SendPropertyChanged("GuardianID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Person is loaded or assigned;
        /// after that, change the person through tw_Person so the key and the reference cannot
        /// disagree.
        /// </summary>
        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        /// <summary>
        /// Same rule as PersonID, but guarded by tw_Person1.
        /// </summary>
        [Column(Storage = "_GuardianOfPersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid GuardianOfPersonID
        { get { return _GuardianOfPersonID; } set { if (_GuardianOfPersonID != value) { if (_tw_Person1.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _GuardianOfPersonID = value; SendPropertyChanged("GuardianOfPersonID"); } } }

        [Column(Storage = "_LegalGuardian", DbType = "Bit NOT NULL")]
        public bool LegalGuardian
        { get { return _LegalGuardian; } set { if (_LegalGuardian != value) { SendPropertyChanging(); _LegalGuardian = value; SendPropertyChanged("LegalGuardian"); } } }

        /// <summary>
        /// Same rule, guarded by tw_ApplicationRoleType.
        /// </summary>
        [Column(Storage = "_ApplicationRoleTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ApplicationRoleTypeID
        { get { return _ApplicationRoleTypeID; } set { if (_ApplicationRoleTypeID != value) { if (_tw_ApplicationRoleType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ApplicationRoleTypeID = value; SendPropertyChanged("ApplicationRoleTypeID"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// ORDER is a SQL keyword, so the mapped column name is bracketed while the property keeps
        /// the plain name.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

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

        [Association(Name = "tw_Person_tw_Guardian", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // Runs on a real change and also on the first assignment when nothing was loaded,
                // even null to null, so the reference becomes marked assigned and the key setter
                // starts refusing writes.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before removal from the old person's collection; if
                    // that removal calls back into this setter with null, the guard then sees no
                    // change and stops.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_Guardians.Remove(this); }
                    // With a null value the key drops to Guid.Empty rather than null, because the
                    // column is a non-nullable Guid.
                    _tw_Person.Entity = value;
                    // Writes _PersonID directly because the PersonID setter would now throw;
                    // assigning a person whose PersonID is G sets _PersonID to G, and only the
                    // "tw_Person" change is announced.
                    if (value != null) { value.tw_Guardians.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        [Association(Name = "tw_Person_tw_Guardian1", Storage = "_tw_Person1", ThisKey = "GuardianOfPersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person1
        {
            get { return _tw_Person1.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person1.Entity;
                // Same guard as tw_Person, on separate state, so assigning one person reference
                // never touches the other's key.
                if (previousValue != value || _tw_Person1.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Person1.Entity = null; previousValue.tw_Guardians1.Remove(this); }
                    _tw_Person1.Entity = value;
                    // Copies the person's PersonID into GuardianOfPersonID, not PersonID, and
                    // lists this row on tw_Guardians1.
                    if (value != null) { value.tw_Guardians1.Add(this); _GuardianOfPersonID = value.PersonID; }
                    else _GuardianOfPersonID = default(Guid);
                    SendPropertyChanged("tw_Person1");
                }
            }
        }

        [Association(Name = "tw_ApplicationRoleType_tw_Guardian", Storage = "_tw_ApplicationRoleType", ThisKey = "ApplicationRoleTypeID", OtherKey = "ApplicationRoleTypeID", IsForeignKey = true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get { return _tw_ApplicationRoleType.Entity; }
            set
            {
                tw_ApplicationRoleType previousValue = _tw_ApplicationRoleType.Entity;
                if (previousValue != value || _tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_ApplicationRoleType.Entity = null; previousValue.tw_Guardians.Remove(this); }
                    _tw_ApplicationRoleType.Entity = value;
                    // The role type's ID goes straight into the field, since the public
                    // ApplicationRoleTypeID setter would throw at this point.
                    if (value != null) { value.tw_Guardians.Add(this); _ApplicationRoleTypeID = value.ApplicationRoleTypeID; }
                    else _ApplicationRoleTypeID = default(Guid);
                    SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before every field write so a tracker can capture original values; with no
        /// subscribers it does nothing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Builds new args on each call because each carries the changed member's name, for example
        /// "tw_Person" for the association rather than "PersonID".
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
