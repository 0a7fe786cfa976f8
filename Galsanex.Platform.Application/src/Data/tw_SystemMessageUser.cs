/*
 * Holds one row of dbo.tw_SystemMessageUser in memory for LINQ to SQL and links it to its tw_User.
 * Every column setter compares the new value with the stored one and, only when they differ,
 * raises PropertyChanging, stores the value and raises PropertyChanged with the property name. The
 * tw_User reference and the UserID key share state. Assigning tw_User moves this row between the
 * users' tw_SystemMessageUsers collections and copies the user's key into UserID. Once the
 * reference is loaded or assigned, UserID can no longer be set directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_SystemMessageUser, the row that SystemMessageUser reads and writes; one column for each
    /// DataField property of SystemMessageUser.
    /// </summary>
    [Table(Name = "dbo.tw_SystemMessageUser")]
    public partial class tw_SystemMessageUser : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging event of
        /// every instance, because the changing event in this class never names the property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _SystemMessageUserID;
        private Guid _SystemMessageID;
        private Guid _UserID;
        private DateTime _AcknowledgedDate;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the lazily loaded or assigned tw_User; its HasLoadedOrAssignedValue flag is what
        /// makes the UserID setter refuse changes.
        /// </summary>
        private EntityRef<tw_User> _tw_User;

        public tw_SystemMessageUser()
        {
            _tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage = "_SystemMessageUserID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid SystemMessageUserID
        { get { return _SystemMessageUserID; } set { if (_SystemMessageUserID != value) { SendPropertyChanging(); _SystemMessageUserID = value; SendPropertyChanged("SystemMessageUserID"); } } }

        [Column(Storage = "_SystemMessageID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid SystemMessageID
        { get { return _SystemMessageID; } set { if (_SystemMessageID != value) { SendPropertyChanging(); _SystemMessageID = value; SendPropertyChanged("SystemMessageID"); } } }

        /// <summary>
        /// Changing UserID throws ForeignKeyReferenceAlreadyHasValueException once tw_User has been
        /// loaded or assigned, so changing the user on such a row must go through the tw_User
        /// property. Assigning the same Guid still passes, because equality is checked before the
        /// guard.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid UserID
        { get { return _UserID; } set { if (_UserID != value) { if (_tw_User.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }

        [Column(Storage = "_AcknowledgedDate", DbType = "DateTime NOT NULL")]
        public DateTime AcknowledgedDate
        { get { return _AcknowledgedDate; } set { if (_AcknowledgedDate != value) { SendPropertyChanging(); _AcknowledgedDate = value; SendPropertyChanged("AcknowledgedDate"); } } }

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

        [Association(Name = "tw_User_tw_SystemMessageUser", Storage = "_tw_User", ThisKey = "UserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // The second test lets the first assignment through even when the value matches,
                // for example null on a never-loaded reference, so the key is still written and
                // the reference is marked as assigned.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Detaches from the old user first: the reference is cleared, then this row is
                    // removed from that user's tw_SystemMessageUsers, so moving from user A to
                    // user B leaves A's collection without this row.
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_SystemMessageUsers.Remove(this); }
                    _tw_User.Entity = value;
                    // The key is written to the field, not through UserID, which skips the guard
                    // above and raises no UserID notifications; listeners only see the tw_User
                    // name.
                    if (value != null) { value.tw_SystemMessageUsers.Add(this); _UserID = value.UserID; }
                    else _UserID = default(Guid);
                    SendPropertyChanged("tw_User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before any field changes, so a listener such as a change tracker still sees the
        /// old values in place.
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
