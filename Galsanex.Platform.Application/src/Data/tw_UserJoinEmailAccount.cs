/*
 * Represents one row linking a user to an email account, with three flags for that pairing, as a
 * change-tracked object. Scalar setters skip equal values and otherwise raise PropertyChanging,
 * store, then raise PropertyChanged. Each of the two foreign keys, UserID and EmailAccountID, is
 * paired with an object reference. Each reference setter copies the parent's key into the field
 * and moves this row between the parents' tw_UserJoinEmailAccounts collections, and each key
 * setter refuses changes once its own reference is loaded or assigned. The two links are
 * independent: setting the user does not lock EmailAccountID.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_UserJoinEmailAccount, the row that UserJoinEmailAccount reads and writes; one column for each
    /// DataField property of UserJoinEmailAccount.
    /// </summary>
    [Table(Name = "dbo.tw_UserJoinEmailAccount")]
    public partial class tw_UserJoinEmailAccount : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _UserJoinEmailAccountID;
        private Guid _UserID;
        private Guid _EmailAccountID;
        private bool _ReadOnly;
        private bool _Default;
        private bool _CanChangePassword;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Each reference begins with nothing loaded or assigned, so the matching key can be set
        /// directly until the reference is first used.
        /// </summary>
        private EntityRef<tw_EmailAccount> _tw_EmailAccount;
        private EntityRef<tw_User> _tw_User;

        public tw_UserJoinEmailAccount()
        {
            _tw_EmailAccount = default(EntityRef<tw_EmailAccount>);
            _tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage = "_UserJoinEmailAccountID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid UserJoinEmailAccountID
        { get { return _UserJoinEmailAccountID; } set { if (_UserJoinEmailAccountID != value) { SendPropertyChanging(); _UserJoinEmailAccountID = value; SendPropertyChanged("UserJoinEmailAccountID"); } } }

        /// <summary>
        /// Checks only _tw_User: once that reference holds a value, a change throws
        /// ForeignKeyReferenceAlreadyHasValueException before any event, whatever the state of the
        /// email account link.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid UserID
        { get { return _UserID; } set { if (_UserID != value) { if (_tw_User.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }

        [Column(Storage = "_EmailAccountID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid EmailAccountID
        { get { return _EmailAccountID; } set { if (_EmailAccountID != value) { if (_tw_EmailAccount.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _EmailAccountID = value; SendPropertyChanged("EmailAccountID"); } } }

        [Column(Storage = "_ReadOnly", DbType = "Bit NOT NULL")]
        public bool ReadOnly
        { get { return _ReadOnly; } set { if (_ReadOnly != value) { SendPropertyChanging(); _ReadOnly = value; SendPropertyChanged("ReadOnly"); } } }

        /// <summary>
        /// Default is a reserved word in SQL, so the column name is bracketed; the property keeps
        /// the plain name.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        [Column(Storage = "_CanChangePassword", DbType = "Bit NOT NULL")]
        public bool CanChangePassword
        { get { return _CanChangePassword; } set { if (_CanChangePassword != value) { SendPropertyChanging(); _CanChangePassword = value; SendPropertyChanged("CanChangePassword"); } } }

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

        [Association(Name = "tw_EmailAccount_tw_UserJoinEmailAccount", Storage = "_tw_EmailAccount", ThisKey = "EmailAccountID", OtherKey = "EmailAccountID", IsForeignKey = true)]
        public tw_EmailAccount tw_EmailAccount
        {
            get { return _tw_EmailAccount.Entity; }
            set
            {
                tw_EmailAccount previousValue = _tw_EmailAccount.Entity;
                // The second test lets a first assignment of the same value still run, including
                // null on a new instance. That marks the reference assigned and sets
                // EmailAccountID to default(Guid), after which the EmailAccountID setter throws on
                // a change.
                if (previousValue != value || _tw_EmailAccount.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is emptied before Remove, so a nested reset of this property
                    // from the old account's collection sees previousValue null on an assigned
                    // reference and does nothing.
                    if (previousValue != null) { _tw_EmailAccount.Entity = null; previousValue.tw_UserJoinEmailAccounts.Remove(this); }
                    _tw_EmailAccount.Entity = value;
                    // Writing the key field directly avoids the EmailAccountID setter, which would
                    // throw now that the reference is set; the key change is reported only under
                    // the name tw_EmailAccount.
                    if (value != null) { value.tw_UserJoinEmailAccounts.Add(this); _EmailAccountID = value.EmailAccountID; }
                    else _EmailAccountID = default(Guid);
                    SendPropertyChanged("tw_EmailAccount");
                }
            }
        }

        [Association(Name = "tw_User_tw_UserJoinEmailAccount", Storage = "_tw_User", ThisKey = "UserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // The same rule applies as for the email account: equal values pass only while the
                // user reference was never loaded or assigned. Example: assigning the user already
                // held does nothing. Assigning another user removes this row from the first user's
                // collection, adds it to the second's and copies that user's UserID.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_UserJoinEmailAccounts.Remove(this); }
                    _tw_User.Entity = value;
                    if (value != null) { value.tw_UserJoinEmailAccounts.Add(this); _UserID = value.UserID; }
                    else _UserID = default(Guid);
                    SendPropertyChanged("tw_User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised with the shared empty-name arguments before a field is overwritten, so a listener
        /// still sees the old value; skipped when no handler is attached.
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
