/*
 * Holds one user-code row for a person, with an optional link to a user, a code string, an
 * optional redemption time, an expiration and audit columns. Two references are kept in step with
 * their keys: tw_Person with PersonID and tw_User with UserID. Assigning a reference copies that
 * entity's key and moves this row between the matching tw_PersonUserCodes collections. After a
 * reference is loaded or assigned, its key setter throws on a different value. Column setters
 * raise change events only on real changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PersonUserCode, the row that PersonUserCode reads and writes; one column for each
    /// DataField property of PersonUserCode.
    /// </summary>
    [Table(Name = "dbo.tw_PersonUserCode")]
    public partial class tw_PersonUserCode : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused empty-named args for all PropertyChanging notifications.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PersonUserCodeID;
        private Guid _PersonID;
        /// <summary>
        /// Nullable key, so the row can exist without a user. Compared as Guid?, so null to null is
        /// no change.
        /// </summary>
        private Guid? _UserID;
        private string _UserCode;
        /// <summary>
        /// Nullable, unlike Expiration, which must always hold a value. Nothing in this class sets
        /// or compares either date.
        /// </summary>
        private DateTime? _RedeemedOn;
        private DateTime _Expiration;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Its loaded-or-assigned flag locks UserID.
        /// </summary>
        private EntityRef<tw_User> _tw_User;
        /// <summary>
        /// Its loaded-or-assigned flag locks PersonID.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person;

        public tw_PersonUserCode()
        {
            _tw_User = default(EntityRef<tw_User>);
            // Both references start unassigned, leaving both keys writable until each reference is
            // first set.
            _tw_Person = default(EntityRef<tw_Person>);
        }

        [Column(Storage = "_PersonUserCodeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PersonUserCodeID
        { get { return _PersonUserCodeID; } set { if (_PersonUserCodeID != value) { SendPropertyChanging(); _PersonUserCodeID = value; SendPropertyChanged("PersonUserCodeID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException on a different value once tw_Person
        /// has been loaded or assigned.
        /// </summary>
        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        /// <summary>
        /// Same guard, tied to the user reference. Setting a different UserID, including null,
        /// throws once tw_User holds a value.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "UniqueIdentifier")]
        public Guid? UserID
        { get { return _UserID; } set { if (_UserID != value) { if (_tw_User.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }

        /// <summary>
        /// Required code of up to 50 characters. The setter checks neither length nor null.
        /// </summary>
        [Column(Storage = "_UserCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string UserCode
        { get { return _UserCode; } set { if (_UserCode != value) { SendPropertyChanging(); _UserCode = value; SendPropertyChanged("UserCode"); } } }

        [Column(Storage = "_RedeemedOn", DbType = "DateTime")]
        public DateTime? RedeemedOn
        { get { return _RedeemedOn; } set { if (_RedeemedOn != value) { SendPropertyChanging(); _RedeemedOn = value; SendPropertyChanged("RedeemedOn"); } } }

        [Column(Storage = "_Expiration", DbType = "DateTime NOT NULL")]
        public DateTime Expiration
        { get { return _Expiration; } set { if (_Expiration != value) { SendPropertyChanging(); _Expiration = value; SendPropertyChanged("Expiration"); } } }

        /// <summary>
        /// Left at DateTime.MinValue unless a caller assigns it.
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

        [Association(Name = "tw_User_tw_PersonUserCode", Storage = "_tw_User", ThisKey = "UserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // Runs when the user differs or the reference was never set. Assigning null to a
                // fresh row leaves UserID null and marks the reference assigned.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Detaches from the old user's tw_PersonUserCodes after clearing the
                    // reference, so a callback into this setter has nothing to undo.
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_PersonUserCodes.Remove(this); }
                    _tw_User.Entity = value;
                    // Writes the field directly because UserID's guard would now throw. Clearing
                    // sets UserID to null, not Guid.Empty, since the column is nullable.
                    if (value != null) { value.tw_PersonUserCodes.Add(this); _UserID = value.UserID; }
                    else _UserID = default(Guid?);
                    SendPropertyChanged("tw_User");
                }
            }
        }

        [Association(Name = "tw_Person_tw_PersonUserCode", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // Same first-assignment rule as tw_User, applied to the person side.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Removes from the old person's tw_PersonUserCodes, the same collection name
                    // as on the user side.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_PersonUserCodes.Remove(this); }
                    _tw_Person.Entity = value;
                    // Copies the person's key past the guarded setter. Clearing sets PersonID to
                    // Guid.Empty because this column cannot be null.
                    if (value != null) { value.tw_PersonUserCodes.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires before the write with shared empty-named args; skipped when nobody listens.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Reports the changed property's name after the new value is stored.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
