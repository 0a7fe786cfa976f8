/*
 * Holds one row relating two people, PersonID and OtherPersonID, with an optional relative-type
 * GUID, three flags and audit columns. Each side has its own reference to tw_Person: tw_Person
 * follows PersonID and tw_Person1 follows OtherPersonID. Assigning either reference copies that
 * person's PersonID into the matching key and moves this row between the matching collection,
 * tw_PersonJoins or tw_PersonJoins1. Once a side's reference is loaded or assigned, its key setter
 * throws on a different value. Every setter raises change events only when the value differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PersonJoin, the row that PersonJoin reads and writes; one column for each
    /// DataField property of PersonJoin.
    /// </summary>
    [Table(Name = "dbo.tw_PersonJoin")]
    public partial class tw_PersonJoin : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-named args, so listeners cannot tell which column is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PersonJoinID;
        private Guid _PersonID;
        private Guid _OtherPersonID;
        /// <summary>
        /// Optional GUID with no reference object here. Its setter is unguarded, and null to null
        /// is no change.
        /// </summary>
        private Guid? _RelativeTypeID;
        /// <summary>
        /// Three plain flags on non-null bit columns, all false on a new object.
        /// </summary>
        private bool _IsEmergency;
        private bool _IsGuardian;
        private bool _CanPickup;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Reference for the PersonID side. Its loaded-or-assigned flag locks PersonID.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person;
        /// <summary>
        /// Second reference to the same entity type, tied to OtherPersonID rather than PersonID, so
        /// each side is locked independently.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person1;

        public tw_PersonJoin()
        {
            _tw_Person = default(EntityRef<tw_Person>);
            // Both references start unassigned, so both keys are writable until the first
            // assignment to each.
            _tw_Person1 = default(EntityRef<tw_Person>);
        }

        [Column(Storage = "_PersonJoinID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PersonJoinID
        { get { return _PersonJoinID; } set { if (_PersonJoinID != value) { SendPropertyChanging(); _PersonJoinID = value; SendPropertyChanged("PersonJoinID"); } } }

        /// <summary>
        /// Guarded by _tw_Person only. Changing PersonID throws once that reference has a value,
        /// even if _tw_Person1 is empty.
        /// </summary>
        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        /// <summary>
        /// Guarded by _tw_Person1 only. OtherPersonID stays writable while tw_Person1 has never
        /// been loaded or assigned.
        /// </summary>
        [Column(Storage = "_OtherPersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid OtherPersonID
        { get { return _OtherPersonID; } set { if (_OtherPersonID != value) { if (_tw_Person1.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _OtherPersonID = value; SendPropertyChanged("OtherPersonID"); } } }

        [Column(Storage = "_RelativeTypeID", DbType = "UniqueIdentifier")]
        public Guid? RelativeTypeID
        { get { return _RelativeTypeID; } set { if (_RelativeTypeID != value) { SendPropertyChanging(); _RelativeTypeID = value; SendPropertyChanged("RelativeTypeID"); } } }

        [Column(Storage = "_IsEmergency", DbType = "Bit NOT NULL")]
        public bool IsEmergency
        { get { return _IsEmergency; } set { if (_IsEmergency != value) { SendPropertyChanging(); _IsEmergency = value; SendPropertyChanged("IsEmergency"); } } }

        [Column(Storage = "_IsGuardian", DbType = "Bit NOT NULL")]
        public bool IsGuardian
        { get { return _IsGuardian; } set { if (_IsGuardian != value) { SendPropertyChanging(); _IsGuardian = value; SendPropertyChanged("IsGuardian"); } } }

        [Column(Storage = "_CanPickup", DbType = "Bit NOT NULL")]
        public bool CanPickup
        { get { return _CanPickup; } set { if (_CanPickup != value) { SendPropertyChanging(); _CanPickup = value; SendPropertyChanged("CanPickup"); } } }

        /// <summary>
        /// Not filled here. Remains DateTime.MinValue unless a caller sets it.
        /// </summary>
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

        [Association(Name = "tw_Person_tw_PersonJoin", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // Proceeds when the person differs, or on the first assignment even if both are
                // null.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clears the reference before removing from the old person's tw_PersonJoins,
                    // so any callback finds nothing to detach.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_PersonJoins.Remove(this); }
                    _tw_Person.Entity = value;
                    // Writes _PersonID directly because PersonID's guard would now throw. Example:
                    // setting tw_Person to person A adds this row to A.tw_PersonJoins and copies
                    // A.PersonID here.
                    if (value != null) { value.tw_PersonJoins.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        [Association(Name = "tw_Person_tw_PersonJoin1", Storage = "_tw_Person1", ThisKey = "OtherPersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person1
        {
            get { return _tw_Person1.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person1.Entity;
                // Same pattern as tw_Person, but on the OtherPersonID side.
                if (previousValue != value || _tw_Person1.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Removes from tw_PersonJoins1, the collection for rows where the old person
                    // is the other party.
                    if (previousValue != null) { _tw_Person1.Entity = null; previousValue.tw_PersonJoins1.Remove(this); }
                    _tw_Person1.Entity = value;
                    // Example: with tw_Person = A, setting tw_Person1 = B adds this row to
                    // B.tw_PersonJoins1 and copies B.PersonID into OtherPersonID. Clearing it sets
                    // OtherPersonID to Guid.Empty.
                    if (value != null) { value.tw_PersonJoins1.Add(this); _OtherPersonID = value.PersonID; }
                    else _OtherPersonID = default(Guid);
                    SendPropertyChanged("tw_Person1");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies before any write so listeners see the old value. No-op without subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Sends the property name after the field has been updated.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
