/*
 * Holds one row of dbo.tw_ImportColumnMap for LINQ to SQL and ties it to its owning tw_ImportLog
 * row through ImportLogID. Scalar setters raise PropertyChanging and then PropertyChanged, and
 * only on a real change. The tw_ImportLog property keeps three things in step: the parent object,
 * the parent's tw_ImportColumnMaps collection and the ImportLogID key. Once that reference has
 * been loaded or assigned, the key can only change by assigning a different parent.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ImportColumnMap, the row that ImportColumnMap reads and writes; one column for each
    /// DataField property of ImportColumnMap.
    /// </summary>
    [Table(Name = "dbo.tw_ImportColumnMap")]
    public partial class tw_ImportColumnMap : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ImportColumnMapID;
        private string _Title;
        private Guid _ImportTypeID;
        private Guid _ImportLogID;
        private string _Notes;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Starts unassigned. HasLoadedOrAssignedValue turns true when LINQ to SQL loads the parent
        /// or when code assigns the property, even if it assigns null.
        /// </summary>
        private EntityRef<tw_ImportLog> _tw_ImportLog;

        public tw_ImportColumnMap()
        {
            _tw_ImportLog = default(EntityRef<tw_ImportLog>);
        }

        [Column(Storage = "_ImportColumnMapID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ImportColumnMapID
        { get { return _ImportColumnMapID; } set { if (_ImportColumnMapID != value) { SendPropertyChanging(); _ImportColumnMapID = value; SendPropertyChanged("ImportColumnMapID"); } } }

        /// <summary>
        /// Declared NOT NULL with at most 100 characters, so the database rejects a null or longer
        /// title on submit.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_ImportTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ImportTypeID
        { get { return _ImportTypeID; } set { if (_ImportTypeID != value) { SendPropertyChanging(); _ImportTypeID = value; SendPropertyChanged("ImportTypeID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once the parent reference is loaded
        /// or assigned, so set the key directly only on a row whose parent was never touched.
        /// Assigning the current value does not throw, because the equality test comes first.
        /// </summary>
        [Column(Storage = "_ImportLogID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ImportLogID
        { get { return _ImportLogID; } set { if (_ImportLogID != value) { if (_tw_ImportLog.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ImportLogID = value; SendPropertyChanged("ImportLogID"); } } }

        [Column(Storage = "_Notes", DbType = "NVarChar(MAX)")]
        public string Notes
        { get { return _Notes; } set { if (_Notes != value) { SendPropertyChanging(); _Notes = value; SendPropertyChanged("Notes"); } } }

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

        [Association(Name = "tw_ImportLog_tw_ImportColumnMap", Storage = "_tw_ImportLog", ThisKey = "ImportLogID", OtherKey = "ImportLogID", IsForeignKey = true)]
        public tw_ImportLog tw_ImportLog
        {
            get { return _tw_ImportLog.Entity; }
            set
            {
                tw_ImportLog previousValue = _tw_ImportLog.Entity;
                // The second test lets a first assignment run even when the value equals the
                // current null. Example: assigning null on a fresh row still marks the reference
                // assigned and sets ImportLogID to Guid.Empty.
                if (previousValue != value || _tw_ImportLog.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before the old parent is told to drop this row. If
                    // that removal sets this property back to null, the nested call finds
                    // previousValue null, value null and the reference assigned, and so does
                    // nothing.
                    if (previousValue != null) { _tw_ImportLog.Entity = null; previousValue.tw_ImportColumnMaps.Remove(this); }
                    _tw_ImportLog.Entity = value;
                    // The parent's key goes straight into the field, skipping the ImportLogID
                    // setter, which would throw now that the reference is assigned. Example:
                    // moving from log A to log B removes this row from A's collection, adds it to
                    // B's, and sets ImportLogID to B's ImportLogID.
                    if (value != null) { value.tw_ImportColumnMaps.Add(this); _ImportLogID = value.ImportLogID; }
                    else _ImportLogID = default(Guid);
                    SendPropertyChanged("tw_ImportLog");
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
