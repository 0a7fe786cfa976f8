/*
 * Holds one import type row in memory for LINQ to SQL, with a child collection of import log rows
 * matched on ImportTypeID. Each column setter acts only when the new value differs; it raises
 * PropertyChanging before it writes and PropertyChanged after, so a DataContext tracking this
 * object can record the old state first. Adding a log to tw_ImportLogs, or removing one, runs the
 * attach or detach callback, which points that log's tw_ImportType at this row or clears it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ImportType, the row that ImportType reads and writes; one column for each
    /// DataField property of ImportType.
    /// </summary>
    [Table(Name = "dbo.tw_ImportType")]
    public partial class tw_ImportType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging raise, so
        /// no object is allocated per change, but listeners learn only that something is about to
        /// change, not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ImportTypeID;
        private string _Title;
        private string _Code;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_ImportLog> _tw_ImportLogs;

        public tw_ImportType()
        {
            // EntitySet calls the first callback when a log is added and the second when one is
            // removed, so both must be supplied here, before any log can be added.
            _tw_ImportLogs = new EntitySet<tw_ImportLog>(new Action<tw_ImportLog>(attach_tw_ImportLogs), new Action<tw_ImportLog>(detach_tw_ImportLogs));
        }

        [Column(Storage = "_ImportTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ImportTypeID
        { get { return _ImportTypeID; } set { if (_ImportTypeID != value) { SendPropertyChanging(); _ImportTypeID = value; SendPropertyChanged("ImportTypeID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Code", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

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
        /// The setter keeps the same EntitySet object; Assign replaces its contents, which still
        /// runs detach for each log that leaves and attach for each that arrives.
        /// </summary>
        [Association(Name = "tw_ImportType_tw_ImportLog", Storage = "_tw_ImportLogs", ThisKey = "ImportTypeID", OtherKey = "ImportTypeID")]
        public EntitySet<tw_ImportLog> tw_ImportLogs
        { get { return _tw_ImportLogs; } set { _tw_ImportLogs.Assign(value); } }

        /// <summary>
        /// Each callback raises this row's PropertyChanging first, then sets the log's
        /// tw_ImportType to this row on attach or to null on detach, so the log's side matches the
        /// collection.
        /// </summary>
        private void attach_tw_ImportLogs(tw_ImportLog entity) { SendPropertyChanging(); entity.tw_ImportType = this; }
        private void detach_tw_ImportLogs(tw_ImportLog entity) { SendPropertyChanging(); entity.tw_ImportType = null; }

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
