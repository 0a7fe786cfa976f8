/*
 * Maps dbo.tw_IntegrationMappingLog rows for LINQ to SQL. Each row pairs an IntegrationMappingID
 * with an IntegrationEventID and adds an Action, a Status and an optional Note. The two IDs are
 * plain Guid columns with no Association attribute, so setting them does not load or update any
 * other object. As in the other entities, setters ignore equal values and raise PropertyChanging
 * before and PropertyChanged after a real change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_IntegrationMappingLog, the row that IntegrationMappingLog reads and writes; one column for each
    /// DataField property of IntegrationMappingLog.
    /// </summary>
    [Table(Name = "dbo.tw_IntegrationMappingLog")]
    public partial class tw_IntegrationMappingLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _IntegrationMappingLogID;
        /// <summary>
        /// Both link IDs are required Guids; no code here derives them, so the caller assigns them
        /// before insert.
        /// </summary>
        private Guid _IntegrationMappingID;
        private Guid _IntegrationEventID;
        /// <summary>
        /// At most 50 characters, narrower than the NVarChar(MAX) Action of tw_IntegrationEvent, so
        /// a longer action text must be shortened to fit here.
        /// </summary>
        private string _Action;
        private string _Status;
        /// <summary>
        /// The singular _Note is the only optional text column in this table.
        /// </summary>
        private string _Note;
        private DateTime _Created;
        /// <summary>
        /// CreatedBy and ModifiedBy are nullable, so audit times can be stored without a user ID.
        /// </summary>
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_IntegrationMappingLog()
        {
        }

        /// <summary>
        /// Primary key the caller supplies; two unsaved objects with the same key cannot both be
        /// added to one DataContext.
        /// </summary>
        [Column(Storage = "_IntegrationMappingLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid IntegrationMappingLogID
        { get { return _IntegrationMappingLogID; } set { if (_IntegrationMappingLogID != value) { SendPropertyChanging(); _IntegrationMappingLogID = value; SendPropertyChanged("IntegrationMappingLogID"); } } }

        [Column(Storage = "_IntegrationMappingID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid IntegrationMappingID
        { get { return _IntegrationMappingID; } set { if (_IntegrationMappingID != value) { SendPropertyChanging(); _IntegrationMappingID = value; SendPropertyChanged("IntegrationMappingID"); } } }

        [Column(Storage = "_IntegrationEventID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid IntegrationEventID
        { get { return _IntegrationEventID; } set { if (_IntegrationEventID != value) { SendPropertyChanging(); _IntegrationEventID = value; SendPropertyChanged("IntegrationEventID"); } } }

        [Column(Storage = "_Action", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Action
        { get { return _Action; } set { if (_Action != value) { SendPropertyChanging(); _Action = value; SendPropertyChanged("Action"); } } }

        [Column(Storage = "_Status", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Status
        { get { return _Status; } set { if (_Status != value) { SendPropertyChanging(); _Status = value; SendPropertyChanged("Status"); } } }

        [Column(Storage = "_Note", DbType = "NVarChar(MAX)")]
        public string Note
        { get { return _Note; } set { if (_Note != value) { SendPropertyChanging(); _Note = value; SendPropertyChanged("Note"); } } }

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
        /// PropertyChanging carries no property name, so a listener that needs the changed column
        /// must use PropertyChanged.
        /// </summary>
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
