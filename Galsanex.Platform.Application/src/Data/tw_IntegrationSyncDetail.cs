/*
 * Maps dbo.tw_IntegrationSyncDetail for LINQ to SQL. Each row is tied to a parent through ParentID
 * and ParentSystemClassID. It stores when the event occurred, status text, the username, the
 * channel and IP address, and an IsRolledBack flag. Its columns match those of tw_IntegrationEvent
 * with three differences: Action is absent, the parent pair is added, and the flag is IsRolledBack
 * rather than IsRollback. Setters compare first, then raise PropertyChanging, store the value and
 * raise PropertyChanged, so a DataContext sees only real changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_IntegrationSyncDetail, the row that IntegrationSyncDetail reads and writes; one column for each
    /// DataField property of IntegrationSyncDetail.
    /// </summary>
    [Table(Name = "dbo.tw_IntegrationSyncDetail")]
    public partial class tw_IntegrationSyncDetail : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so one empty-name args instance serves every object of this class.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// The class generates no key of its own; the caller assigns a fresh Guid before the row is
        /// inserted.
        /// </summary>
        private Guid _IntegrationSyncDetailID;
        /// <summary>
        /// ParentID and ParentSystemClassID are required plain values. Unlike the keys of
        /// tw_InvoiceLineItem, no EntityRef guards them or keeps them in step.
        /// </summary>
        private Guid _ParentID;
        private int _ParentSystemClassID;
        /// <summary>
        /// OccurredAt and Created are distinct required times; neither is filled in here.
        /// </summary>
        private DateTime _OccurredAt;
        private string _Status;
        /// <summary>
        /// Status is required and holds up to 50 characters; StatusLog and Notes may be null and
        /// have no length cap.
        /// </summary>
        private string _StatusLog;
        private string _Notes;
        /// <summary>
        /// Username, OccurredVia and IPAddress are required; the namespace and version of
        /// OccurredVia are optional.
        /// </summary>
        private string _Username;
        private string _OccurredVia;
        private string _OccurredViaNamespace;
        private string _OccurredViaVersion;
        private string _IPAddress;
        /// <summary>
        /// The flag is named IsRolledBack here but IsRollback in tw_IntegrationEvent, so code
        /// copying between the two cannot match the flag by name.
        /// </summary>
        private bool _IsRolledBack;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_IntegrationSyncDetail()
        {
        }

        [Column(Storage = "_IntegrationSyncDetailID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid IntegrationSyncDetailID
        { get { return _IntegrationSyncDetailID; } set { if (_IntegrationSyncDetailID != value) { SendPropertyChanging(); _IntegrationSyncDetailID = value; SendPropertyChanged("IntegrationSyncDetailID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_OccurredAt", DbType = "DateTime NOT NULL")]
        public DateTime OccurredAt
        { get { return _OccurredAt; } set { if (_OccurredAt != value) { SendPropertyChanging(); _OccurredAt = value; SendPropertyChanged("OccurredAt"); } } }

        /// <summary>
        /// CanBeNull = false marks the column as non-null for LINQ to SQL, yet the setter itself
        /// accepts null and raises both events; nothing in this class rejects it.
        /// </summary>
        [Column(Storage = "_Status", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Status
        { get { return _Status; } set { if (_Status != value) { SendPropertyChanging(); _Status = value; SendPropertyChanged("Status"); } } }

        [Column(Storage = "_StatusLog", DbType = "NVarChar(MAX)")]
        public string StatusLog
        { get { return _StatusLog; } set { if (_StatusLog != value) { SendPropertyChanging(); _StatusLog = value; SendPropertyChanged("StatusLog"); } } }

        [Column(Storage = "_Notes", DbType = "NVarChar(MAX)")]
        public string Notes
        { get { return _Notes; } set { if (_Notes != value) { SendPropertyChanging(); _Notes = value; SendPropertyChanged("Notes"); } } }

        [Column(Storage = "_Username", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Username
        { get { return _Username; } set { if (_Username != value) { SendPropertyChanging(); _Username = value; SendPropertyChanged("Username"); } } }

        [Column(Storage = "_OccurredVia", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string OccurredVia
        { get { return _OccurredVia; } set { if (_OccurredVia != value) { SendPropertyChanging(); _OccurredVia = value; SendPropertyChanged("OccurredVia"); } } }

        [Column(Storage = "_OccurredViaNamespace", DbType = "NVarChar(255)")]
        public string OccurredViaNamespace
        { get { return _OccurredViaNamespace; } set { if (_OccurredViaNamespace != value) { SendPropertyChanging(); _OccurredViaNamespace = value; SendPropertyChanged("OccurredViaNamespace"); } } }

        [Column(Storage = "_OccurredViaVersion", DbType = "NVarChar(50)")]
        public string OccurredViaVersion
        { get { return _OccurredViaVersion; } set { if (_OccurredViaVersion != value) { SendPropertyChanging(); _OccurredViaVersion = value; SendPropertyChanged("OccurredViaVersion"); } } }

        [Column(Storage = "_IPAddress", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string IPAddress
        { get { return _IPAddress; } set { if (_IPAddress != value) { SendPropertyChanging(); _IPAddress = value; SendPropertyChanged("IPAddress"); } } }

        [Column(Storage = "_IsRolledBack", DbType = "Bit NOT NULL")]
        public bool IsRolledBack
        { get { return _IsRolledBack; } set { if (_IsRolledBack != value) { SendPropertyChanging(); _IsRolledBack = value; SendPropertyChanged("IsRolledBack"); } } }

        /// <summary>
        /// Created and Modified are required times, while CreatedBy and ModifiedBy may stay null.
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised ahead of each real change so a tracker can keep the old values; skipped when
        /// nobody has subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Each call builds new args naming the changed property, so listeners can tell which
        /// column moved.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
