/*
 * Holds one status-log row tying a lead to a status, with a begin date, an optional activity date,
 * optional parent fields, and short notes and reason text. Its one object reference,
 * tw_LeadStatus, is an EntityRef kept in step with the LeadStatusID column and with that status's
 * tw_LeadStatusLogs set. LeadID and the parent fields are plain values with no reference mapped
 * here. Each setter does nothing on an unchanged value, and otherwise raises PropertyChanging
 * before writing and PropertyChanged after.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadStatusLog, the row that LeadStatusLog reads and writes; one column for each
    /// DataField property of LeadStatusLog.
    /// </summary>
    [Table(Name = "dbo.tw_LeadStatusLog")]
    public partial class tw_LeadStatusLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadStatusLogID;
        /// <summary>
        /// Stored as a bare key: no association is mapped for it, so setting it loads nothing and
        /// no guard ties it to any object.
        /// </summary>
        private Guid _LeadID;
        private Guid _LeadStatusID;
        private DateTime _BeginDate;
        private DateTime? _ActivityDate;
        /// <summary>
        /// ParentID and ParentSystemClassID are both nullable and set independently; nothing here
        /// requires them to be set together.
        /// </summary>
        private Guid? _ParentID;
        private int? _ParentSystemClassID;
        private string _Notes;
        private string _Reason;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_LeadStatus> _tw_LeadStatus;

        public tw_LeadStatusLog()
        {
            // Starts empty, so LeadStatusID can be set directly until tw_LeadStatus is assigned or
            // loaded.
            _tw_LeadStatus = default(EntityRef<tw_LeadStatus>);
        }

        [Column(Storage = "_LeadStatusLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadStatusLogID
        { get { return _LeadStatusLogID; } set { if (_LeadStatusLogID != value) { SendPropertyChanging(); _LeadStatusLogID = value; SendPropertyChanged("LeadStatusLogID"); } } }

        [Column(Storage = "_LeadID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadID
        { get { return _LeadID; } set { if (_LeadID != value) { SendPropertyChanging(); _LeadID = value; SendPropertyChanged("LeadID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_LeadStatus has been loaded or
        /// assigned. After that, the status changes only through the reference, so key and object
        /// agree.
        /// </summary>
        [Column(Storage = "_LeadStatusID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadStatusID
        { get { return _LeadStatusID; } set { if (_LeadStatusID != value) { if (_tw_LeadStatus.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _LeadStatusID = value; SendPropertyChanged("LeadStatusID"); } } }

        [Column(Storage = "_BeginDate", DbType = "DateTime NOT NULL")]
        public DateTime BeginDate
        { get { return _BeginDate; } set { if (_BeginDate != value) { SendPropertyChanging(); _BeginDate = value; SendPropertyChanged("BeginDate"); } } }

        /// <summary>
        /// Nullable, unlike BeginDate; two nulls compare equal, so setting null over null raises no
        /// events.
        /// </summary>
        [Column(Storage = "_ActivityDate", DbType = "DateTime")]
        public DateTime? ActivityDate
        { get { return _ActivityDate; } set { if (_ActivityDate != value) { SendPropertyChanging(); _ActivityDate = value; SendPropertyChanged("ActivityDate"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier")]
        public Guid? ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int")]
        public int? ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        /// <summary>
        /// Notes and Reason are nullable and limited to 255 characters by the column type, with no
        /// length check in this class.
        /// </summary>
        [Column(Storage = "_Notes", DbType = "NVarChar(255)")]
        public string Notes
        { get { return _Notes; } set { if (_Notes != value) { SendPropertyChanging(); _Notes = value; SendPropertyChanged("Notes"); } } }

        [Column(Storage = "_Reason", DbType = "NVarChar(255)")]
        public string Reason
        { get { return _Reason; } set { if (_Reason != value) { SendPropertyChanging(); _Reason = value; SendPropertyChanged("Reason"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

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
        /// Pairs with tw_LeadStatus.tw_LeadStatusLogs under the same association name; this side
        /// holds the key.
        /// </summary>
        [Association(Name = "tw_LeadStatus_tw_LeadStatusLog", Storage = "_tw_LeadStatus", ThisKey = "LeadStatusID", OtherKey = "LeadStatusID", IsForeignKey = true)]
        public tw_LeadStatus tw_LeadStatus
        {
            get { return _tw_LeadStatus.Entity; }
            set
            {
                tw_LeadStatus previousValue = _tw_LeadStatus.Entity;
                // Also runs on a first assignment of null to a new log, which marks the reference
                // assigned and sets LeadStatusID to the default Guid.
                if (previousValue != value || _tw_LeadStatus.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing before Remove makes the old status's detach callback, which sets
                    // this reference to null, a no-op instead of a second pass.
                    if (previousValue != null) { _tw_LeadStatus.Entity = null; previousValue.tw_LeadStatusLogs.Remove(this); }
                    _tw_LeadStatus.Entity = value;
                    // Add triggers the new status's attach callback, which assigns this same
                    // status again and is skipped because Entity already matches. The key field is
                    // written directly because its setter would now throw.
                    if (value != null) { value.tw_LeadStatusLogs.Add(this); _LeadStatusID = value.LeadStatusID; }
                    else _LeadStatusID = default(Guid);
                    SendPropertyChanged("tw_LeadStatus");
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

        /// <summary>
        /// Raised after the write with the property's name; a reference change raises it for
        /// tw_LeadStatus only, not for LeadStatusID.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
