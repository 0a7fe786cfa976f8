/*
 * Holds one dbo.tw_IntegrationData row as a LINQ to SQL entity. The Column attributes bind each
 * private field to a column and its SQL type. Each property setter raises PropertyChanging before
 * the write and PropertyChanged after it, so a DataContext tracking the object learns of every
 * edit. A setter given a value equal to the current one does nothing: no events fire and the row
 * is not marked changed. No value is checked here; length and NOT NULL rules come from the
 * columns.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_IntegrationData, the row that IntegrationData reads and writes; one column for each
    /// DataField property of IntegrationData.
    /// </summary>
    [Table(Name = "dbo.tw_IntegrationData")]
    public partial class tw_IntegrationData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance and every setter. PropertyChanging carries an empty property
        /// name, so listeners learn only that some column of this object is about to change, not
        /// which one.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _IntegrationDataID;
        private Guid _IntegrationSyncLogID;
        /// <summary>
        /// The parent pair is stored as plain values. With no Association attribute on them,
        /// changing either one loads, moves or updates no other entity.
        /// </summary>
        private Guid _ParentID;
        private int _ParentSystemClassID;
        /// <summary>
        /// Namespace, Key and Value are NOT NULL with CanBeNull = false, so each needs a non-null
        /// string before insert or the submit fails.
        /// </summary>
        private string _Namespace;
        private string _Key;
        private string _Value;
        /// <summary>
        /// An int that is never assigned stays 0, so an inserted row without an explicit Type
        /// stores 0.
        /// </summary>
        private int _Type;
        private string _ExternalTimestamp;
        private int? _ExternalTimestampType;
        /// <summary>
        /// Created and Modified start at DateTime's default, year 1. That is before 1753-01-01, the
        /// earliest date a SQL Server DATETIME column accepts, so both must be set before insert.
        /// </summary>
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_IntegrationData()
        {
        }

        /// <summary>
        /// Primary key: LINQ to SQL uses it to find the row in its identity cache and in the WHERE
        /// clause of updates and deletes. Like every setter here it compares first. Setting X to X
        /// raises nothing; setting X to Y raises PropertyChanging, stores Y, then raises
        /// PropertyChanged with this name.
        /// </summary>
        [Column(Storage = "_IntegrationDataID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid IntegrationDataID
        { get { return _IntegrationDataID; } set { if (_IntegrationDataID != value) { SendPropertyChanging(); _IntegrationDataID = value; SendPropertyChanged("IntegrationDataID"); } } }

        [Column(Storage = "_IntegrationSyncLogID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid IntegrationSyncLogID
        { get { return _IntegrationSyncLogID; } set { if (_IntegrationSyncLogID != value) { SendPropertyChanging(); _IntegrationSyncLogID = value; SendPropertyChanged("IntegrationSyncLogID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_Namespace", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string Namespace
        { get { return _Namespace; } set { if (_Namespace != value) { SendPropertyChanging(); _Namespace = value; SendPropertyChanged("Namespace"); } } }

        /// <summary>
        /// KEY is a reserved word in T-SQL, so the column name is bracketed for the generated SQL.
        /// </summary>
        [Column(Storage = "_Key", Name = "[Key]", DbType = "NVarChar(512) NOT NULL", CanBeNull = false)]
        public string Key
        { get { return _Key; } set { if (_Key != value) { SendPropertyChanging(); _Key = value; SendPropertyChanged("Key"); } } }

        [Column(Storage = "_Value", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Value
        { get { return _Value; } set { if (_Value != value) { SendPropertyChanging(); _Value = value; SendPropertyChanged("Value"); } } }

        [Column(Storage = "_Type", DbType = "Int NOT NULL")]
        public int Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        /// <summary>
        /// Both timestamp columns are optional: the text holds up to 150 characters and its type is
        /// a nullable int.
        /// </summary>
        [Column(Storage = "_ExternalTimestamp", DbType = "NVarChar(150)")]
        public string ExternalTimestamp
        { get { return _ExternalTimestamp; } set { if (_ExternalTimestamp != value) { SendPropertyChanging(); _ExternalTimestamp = value; SendPropertyChanged("ExternalTimestamp"); } } }

        [Column(Storage = "_ExternalTimestampType", DbType = "Int")]
        public int? ExternalTimestampType
        { get { return _ExternalTimestampType; } set { if (_ExternalTimestampType != value) { SendPropertyChanging(); _ExternalTimestampType = value; SendPropertyChanged("ExternalTimestampType"); } } }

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
        /// Raised before the field is overwritten, which lets a tracking DataContext copy the
        /// original values first; with no subscriber the call does nothing.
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
