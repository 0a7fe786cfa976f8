/*
 * Maps one log row for LINQ to SQL: a message, who made the change, a date kept as text and
 * optional extra data. The row is tied to a parent row by ParentID and to a system class by
 * ParentSystemClassID. The class link is a foreign key held twice, as the int column and as the
 * tw_SystemClass reference. The reference setter keeps both in step and adds or removes this log
 * in the class's tw_SimpleLogs set. Once the reference is loaded or assigned, the int may only
 * change through the reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_SimpleLog, the row that SimpleLog reads and writes; one column for each
    /// DataField property of SimpleLog.
    /// </summary>
    [Table(Name = "dbo.tw_SimpleLog")]
    public partial class tw_SimpleLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _SimpleLogID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private string _Message;
        private string _LoggedOnDate;
        private string _ChangedByName;
        private string _AdditionalData;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the system class reference; while nothing is loaded or assigned into it,
        /// ParentSystemClassID can still be set directly.
        /// </summary>
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_SimpleLog()
        {
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage = "_SimpleLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid SimpleLogID
        { get { return _SimpleLogID; } set { if (_SimpleLogID != value) { SendPropertyChanging(); _SimpleLogID = value; SendPropertyChanged("SimpleLogID"); } } }

        /// <summary>
        /// Plain Guid column with no association here, so nothing in this class checks what it
        /// refers to.
        /// </summary>
        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// After tw_SystemClass has been loaded or assigned, any different value throws
        /// ForeignKeyReferenceAlreadyHasValueException; assigning the current value returns before
        /// the check.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_Message", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Message
        { get { return _Message; } set { if (_Message != value) { SendPropertyChanging(); _Message = value; SendPropertyChanged("Message"); } } }

        /// <summary>
        /// Text of up to 50 characters, not a DateTime, so the string is stored as given.
        /// </summary>
        [Column(Storage = "_LoggedOnDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string LoggedOnDate
        { get { return _LoggedOnDate; } set { if (_LoggedOnDate != value) { SendPropertyChanging(); _LoggedOnDate = value; SendPropertyChanged("LoggedOnDate"); } } }

        [Column(Storage = "_ChangedByName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string ChangedByName
        { get { return _ChangedByName; } set { if (_ChangedByName != value) { SendPropertyChanging(); _ChangedByName = value; SendPropertyChanged("ChangedByName"); } } }

        [Column(Storage = "_AdditionalData", DbType = "NVarChar(MAX)")]
        public string AdditionalData
        { get { return _AdditionalData; } set { if (_AdditionalData != value) { SendPropertyChanging(); _AdditionalData = value; SendPropertyChanged("AdditionalData"); } } }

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

        [Association(Name = "tw_SystemClass_tw_SimpleLog", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                // Runs when the class differs, and also when the reference has never been loaded
                // or assigned, so a first assignment of null still goes through and marks the
                // reference assigned.
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before this log is removed from the old class's
                    // tw_SimpleLogs, so it already reads null while that set changes.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_SimpleLogs.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // Writes the field directly, skipping the ParentSystemClassID setter and its
                    // exception: a class whose SystemClassID is 7 leaves the key at 7, and null
                    // resets it to 0.
                    if (value != null) { value.tw_SimpleLogs.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    // One changed event named tw_SystemClass covers both the reference and the
                    // key; no ParentSystemClassID event is raised here.
                    SendPropertyChanged("tw_SystemClass");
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
            // Each call allocates a new argument holding the name, e.g. "Message" after Message
            // changes.
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
