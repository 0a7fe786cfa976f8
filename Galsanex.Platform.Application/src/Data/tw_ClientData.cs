/*
 * Keeps one client data row in memory for LINQ to SQL: a Name and a LicenseKey, plus two default
 * alarm group keys, stored against a ClientID. No association properties are declared, so ClientID
 * and both alarm group IDs are plain Guid columns. They can be changed at any time without a
 * foreign-key check, and no related object is kept in step. Query results fill the private fields
 * directly through each Column's Storage; edits through the setters raise PropertyChanging and
 * then PropertyChanged only when the value differs from the stored one.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ClientData, the row that ClientData reads and writes; one column for each
    /// DataField property of ClientData.
    /// </summary>
    [Table(Name = "dbo.tw_ClientData")]
    public partial class tw_ClientData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single shared args object with an empty name, used for every PropertyChanging raise,
        /// so listeners are told that the row is changing but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ClientDataID;
        private Guid _ClientID;
        private string _Name;
        /// <summary>
        /// Both default alarm group keys are required Guids. Nothing here checks that either refers
        /// to an existing row; that is left to the database, if it enforces it.
        /// </summary>
        private Guid _DefaultEventAlarmGroupID;
        private Guid _DefaultTaskAlarmGroupID;
        private string _LicenseKey;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_ClientData()
        {
        }

        [Column(Storage = "_ClientDataID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ClientDataID
        { get { return _ClientDataID; } set { if (_ClientDataID != value) { SendPropertyChanging(); _ClientDataID = value; SendPropertyChanged("ClientDataID"); } } }

        /// <summary>
        /// ClientID has no matching reference property, so unlike keys backed by an Association, it
        /// can be reassigned freely.
        /// </summary>
        [Column(Storage = "_ClientID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ClientID
        { get { return _ClientID; } set { if (_ClientID != value) { SendPropertyChanging(); _ClientID = value; SendPropertyChanged("ClientID"); } } }

        /// <summary>
        /// Name is required and limited to 150 characters, but only the database enforces that; the
        /// setter stores null or any length.
        /// </summary>
        [Column(Storage = "_Name", DbType = "NVarChar(150) NOT NULL", CanBeNull = false)]
        public string Name
        { get { return _Name; } set { if (_Name != value) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }

        [Column(Storage = "_DefaultEventAlarmGroupID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DefaultEventAlarmGroupID
        { get { return _DefaultEventAlarmGroupID; } set { if (_DefaultEventAlarmGroupID != value) { SendPropertyChanging(); _DefaultEventAlarmGroupID = value; SendPropertyChanged("DefaultEventAlarmGroupID"); } } }

        [Column(Storage = "_DefaultTaskAlarmGroupID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DefaultTaskAlarmGroupID
        { get { return _DefaultTaskAlarmGroupID; } set { if (_DefaultTaskAlarmGroupID != value) { SendPropertyChanging(); _DefaultTaskAlarmGroupID = value; SendPropertyChanged("DefaultTaskAlarmGroupID"); } } }

        /// <summary>
        /// LicenseKey is required and limited to 200 characters. The setter only compares and
        /// stores the string, so a null or over-long key is refused only when the row is saved.
        /// </summary>
        [Column(Storage = "_LicenseKey", DbType = "NVarChar(200) NOT NULL", CanBeNull = false)]
        public string LicenseKey
        { get { return _LicenseKey; } set { if (_LicenseKey != value) { SendPropertyChanging(); _LicenseKey = value; SendPropertyChanged("LicenseKey"); } } }

        /// <summary>
        /// A fresh instance holds default(DateTime), year 1, which SQL Server's datetime type
        /// cannot store. Set Created and Modified before inserting.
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
        /// Raises nothing when no handler is attached. It is virtual so that a partial or derived
        /// class can add behaviour ahead of each change.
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
