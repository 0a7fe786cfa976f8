/*
 * LINQ to SQL entity for one activity log row, holding optional links to a user, a history log and
 * a system alert, when and where the activity occurred, a JSON payload, a reviewed flag and audit
 * stamps. Each column setter skips equal values; otherwise it raises PropertyChanging, stores the
 * field and raises PropertyChanged. The user link is held twice, as the UserID key and as the
 * tw_User reference. The reference setter keeps the two in step and updates the user's
 * tw_ActivityLogs collection, so both sides of the association agree.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ActivityLog, the row that ActivityLog reads and writes; one column for each
    /// DataField property of ActivityLog.
    /// </summary>
    [Table(Name = "dbo.tw_ActivityLog")]
    public partial class tw_ActivityLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused by every setter, since the changing event names no property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ActivityLogID;
        private Guid? _UserID;
        private Guid? _HistoryLogID;
        private Guid? _SystemAlertID;
        private DateTime _OccurredOn;
        private string _Origin;
        private string _ActivityType;
        private string _InformationJSON;
        private string _IPAddress;
        private bool _Reviewed;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// HasLoadedOrAssignedValue on this reference stays false until the user is loaded or
        /// assigned, and the UserID setter checks that flag.
        /// </summary>
        private EntityRef<tw_User> _tw_User;

        public tw_ActivityLog()
        {
            // Starts unloaded and unassigned, so UserID can be set freely until the reference is
            // used.
            _tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage = "_ActivityLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ActivityLogID
        { get { return _ActivityLogID; } set { if (_ActivityLogID != value) { SendPropertyChanging(); _ActivityLogID = value; SendPropertyChanged("ActivityLogID"); } } }

        /// <summary>
        /// Once the tw_User reference is loaded or assigned, changing the key throws
        /// ForeignKeyReferenceAlreadyHasValueException, because the key and the reference would
        /// then disagree. In that state, change tw_User instead. Null means no user.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "UniqueIdentifier")]
        public Guid? UserID
        { get { return _UserID; } set { if (_UserID != value) { if (_tw_User.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }

        [Column(Storage = "_HistoryLogID", DbType = "UniqueIdentifier")]
        public Guid? HistoryLogID
        { get { return _HistoryLogID; } set { if (_HistoryLogID != value) { SendPropertyChanging(); _HistoryLogID = value; SendPropertyChanged("HistoryLogID"); } } }

        [Column(Storage = "_SystemAlertID", DbType = "UniqueIdentifier")]
        public Guid? SystemAlertID
        { get { return _SystemAlertID; } set { if (_SystemAlertID != value) { SendPropertyChanging(); _SystemAlertID = value; SendPropertyChanged("SystemAlertID"); } } }

        [Column(Storage = "_OccurredOn", DbType = "DateTime NOT NULL")]
        public DateTime OccurredOn
        { get { return _OccurredOn; } set { if (_OccurredOn != value) { SendPropertyChanging(); _OccurredOn = value; SendPropertyChanged("OccurredOn"); } } }

        [Column(Storage = "_Origin", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Origin
        { get { return _Origin; } set { if (_Origin != value) { SendPropertyChanging(); _Origin = value; SendPropertyChanged("Origin"); } } }

        [Column(Storage = "_ActivityType", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string ActivityType
        { get { return _ActivityType; } set { if (_ActivityType != value) { SendPropertyChanging(); _ActivityType = value; SendPropertyChanged("ActivityType"); } } }

        /// <summary>
        /// Nullable, unlike Origin and ActivityType, so a row may carry no JSON payload.
        /// </summary>
        [Column(Storage = "_InformationJSON", DbType = "NVarChar(MAX)")]
        public string InformationJSON
        { get { return _InformationJSON; } set { if (_InformationJSON != value) { SendPropertyChanging(); _InformationJSON = value; SendPropertyChanged("InformationJSON"); } } }

        [Column(Storage = "_IPAddress", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string IPAddress
        { get { return _IPAddress; } set { if (_IPAddress != value) { SendPropertyChanging(); _IPAddress = value; SendPropertyChanged("IPAddress"); } } }

        [Column(Storage = "_Reviewed", DbType = "Bit NOT NULL")]
        public bool Reviewed
        { get { return _Reviewed; } set { if (_Reviewed != value) { SendPropertyChanging(); _Reviewed = value; SendPropertyChanged("Reviewed"); } } }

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
        /// Joins this row's UserID to tw_User.UserID, and IsForeignKey marks this side as the one
        /// holding the key.
        /// </summary>
        [Association(Name = "tw_User_tw_ActivityLog", Storage = "_tw_User", ThisKey = "UserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // If nothing has been loaded or assigned yet, the branch runs even when the same
                // user is given again, so a first assignment always records itself and joins the
                // user's collection.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before the row is removed from the old user's
                    // collection, so any nested call back into this setter finds no previous user
                    // to detach.
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_ActivityLogs.Remove(this); }
                    _tw_User.Entity = value;
                    // Adds the row to the new user's collection and writes the key into _UserID
                    // directly. The UserID setter would throw here, because the reference is now
                    // assigned. Example: moving a log from user A to user B removes it from A's
                    // tw_ActivityLogs, adds it to B's, and sets UserID to B's UserID.
                    if (value != null) { value.tw_ActivityLogs.Add(this); _UserID = value.UserID; }
                    else _UserID = default(Guid?);
                    SendPropertyChanged("tw_User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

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
