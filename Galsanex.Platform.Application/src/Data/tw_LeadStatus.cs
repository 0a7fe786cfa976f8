/*
 * Holds one lead status row: its columns, foreign keys to a phase and a status type, and the log
 * and workflow-join rows that point back to it. The two parent references are EntityRef fields
 * kept in step with both the key columns and the parents' sets. Setting a reference updates the
 * key and moves this row between the parents' tw_LeadStatus sets. Once a reference is loaded or
 * assigned, its key can no longer be set directly. The child sets work as in tw_LeadPhase, with
 * callbacks that set each child's tw_LeadStatus.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadStatus, the row that LeadStatus reads and writes; one column for each
    /// DataField property of LeadStatus.
    /// </summary>
    [Table(Name = "dbo.tw_LeadStatus")]
    public partial class tw_LeadStatus : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadStatusID;
        private Guid _LeadPhaseID;
        private Guid _LeadStatusTypeID;
        private string _Code;
        private string _Title;
        private int _DaysTillStalled;
        private int _DaysTillFailed;
        private int _Order;
        private bool _IsMilestone;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_LeadStatusLog> _tw_LeadStatusLogs;
        private EntitySet<tw_LeadWorkflowConfigurationJoinLeadStatus> _tw_LeadWorkflowConfigurationJoinLeadStatus;
        /// <summary>
        /// Holds the parent phase; until it is loaded or assigned, LeadPhaseID alone identifies the
        /// parent.
        /// </summary>
        private EntityRef<tw_LeadPhase> _tw_LeadPhase;
        private EntityRef<tw_LeadStatusType> _tw_LeadStatusType;

        public tw_LeadStatus()
        {
            _tw_LeadStatusLogs = new EntitySet<tw_LeadStatusLog>(new Action<tw_LeadStatusLog>(attach_tw_LeadStatusLogs), new Action<tw_LeadStatusLog>(detach_tw_LeadStatusLogs));
            _tw_LeadWorkflowConfigurationJoinLeadStatus = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadStatus>(new Action<tw_LeadWorkflowConfigurationJoinLeadStatus>(attach_tw_LeadWorkflowConfigurationJoinLeadStatus), new Action<tw_LeadWorkflowConfigurationJoinLeadStatus>(detach_tw_LeadWorkflowConfigurationJoinLeadStatus));
            // An empty EntityRef has HasLoadedOrAssignedValue false, so a new row accepts
            // LeadPhaseID and LeadStatusTypeID directly until a reference is set.
            _tw_LeadPhase = default(EntityRef<tw_LeadPhase>);
            _tw_LeadStatusType = default(EntityRef<tw_LeadStatusType>);
        }

        [Column(Storage = "_LeadStatusID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadStatusID
        { get { return _LeadStatusID; } set { if (_LeadStatusID != value) { SendPropertyChanging(); _LeadStatusID = value; SendPropertyChanged("LeadStatusID"); } } }

        /// <summary>
        /// The key may be set directly only while tw_LeadPhase is neither loaded nor assigned.
        /// After that it throws, because key and referenced phase must then change together through
        /// the reference.
        /// </summary>
        [Column(Storage = "_LeadPhaseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadPhaseID
        { get { return _LeadPhaseID; } set { if (_LeadPhaseID != value) { if (_tw_LeadPhase.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _LeadPhaseID = value; SendPropertyChanged("LeadPhaseID"); } } }

        /// <summary>
        /// Same guard as LeadPhaseID, tied to the tw_LeadStatusType reference.
        /// </summary>
        [Column(Storage = "_LeadStatusTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadStatusTypeID
        { get { return _LeadStatusTypeID; } set { if (_LeadStatusTypeID != value) { if (_tw_LeadStatusType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _LeadStatusTypeID = value; SendPropertyChanged("LeadStatusTypeID"); } } }

        /// <summary>
        /// Code and Title are limited to 100 characters by the column type; nothing in this class
        /// checks the length before a submit.
        /// </summary>
        [Column(Storage = "_Code", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Neither day count is checked for sign or for order against the other; any int is stored
        /// as given.
        /// </summary>
        [Column(Storage = "_DaysTillStalled", DbType = "Int NOT NULL")]
        public int DaysTillStalled
        { get { return _DaysTillStalled; } set { if (_DaysTillStalled != value) { SendPropertyChanging(); _DaysTillStalled = value; SendPropertyChanged("DaysTillStalled"); } } }

        [Column(Storage = "_DaysTillFailed", DbType = "Int NOT NULL")]
        public int DaysTillFailed
        { get { return _DaysTillFailed; } set { if (_DaysTillFailed != value) { SendPropertyChanging(); _DaysTillFailed = value; SendPropertyChanged("DaysTillFailed"); } } }

        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_IsMilestone", DbType = "Bit NOT NULL")]
        public bool IsMilestone
        { get { return _IsMilestone; } set { if (_IsMilestone != value) { SendPropertyChanging(); _IsMilestone = value; SendPropertyChanged("IsMilestone"); } } }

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
        /// Log rows whose LeadStatusID equals this row's key; adding one here sets the log's
        /// tw_LeadStatus back to this row.
        /// </summary>
        [Association(Name = "tw_LeadStatus_tw_LeadStatusLog", Storage = "_tw_LeadStatusLogs", ThisKey = "LeadStatusID", OtherKey = "LeadStatusID")]
        public EntitySet<tw_LeadStatusLog> tw_LeadStatusLogs
        { get { return _tw_LeadStatusLogs; } set { _tw_LeadStatusLogs.Assign(value); } }

        [Association(Name = "tw_LeadStatus_tw_LeadWorkflowConfigurationJoinLeadStatus", Storage = "_tw_LeadWorkflowConfigurationJoinLeadStatus", ThisKey = "LeadStatusID", OtherKey = "LeadStatusID")]
        public EntitySet<tw_LeadWorkflowConfigurationJoinLeadStatus> tw_LeadWorkflowConfigurationJoinLeadStatus
        { get { return _tw_LeadWorkflowConfigurationJoinLeadStatus; } set { _tw_LeadWorkflowConfigurationJoinLeadStatus.Assign(value); } }

        /// <summary>
        /// Shares its association name with the tw_LeadStatus set on tw_LeadPhase, which pairs the
        /// two sides; IsForeignKey marks this side as holding the key.
        /// </summary>
        [Association(Name = "tw_LeadPhase_tw_LeadStatus", Storage = "_tw_LeadPhase", ThisKey = "LeadPhaseID", OtherKey = "LeadPhaseID", IsForeignKey = true)]
        public tw_LeadPhase tw_LeadPhase
        {
            get { return _tw_LeadPhase.Entity; }
            set
            {
                tw_LeadPhase previousValue = _tw_LeadPhase.Entity;
                // Runs on a changed reference, or on the first assignment even of null. On a new
                // row, setting tw_LeadPhase to null passes, marks the reference assigned and sets
                // LeadPhaseID to the default Guid; the LeadPhaseID setter then throws.
                if (previousValue != value || _tw_LeadPhase.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove. The old set's detach callback then
                    // sets tw_LeadPhase to null, finds null over null on an assigned reference and
                    // does nothing instead of re-entering this block.
                    if (previousValue != null) { _tw_LeadPhase.Entity = null; previousValue.tw_LeadStatus.Remove(this); }
                    // Stored before Add for the same reason: the new set's attach callback assigns
                    // this same phase, which now matches and is skipped.
                    _tw_LeadPhase.Entity = value;
                    // The backing field is written directly because the LeadPhaseID setter would
                    // throw now, so only the tw_LeadPhase change is announced. Example: moving a
                    // status from phase A to phase B removes it from A's set, adds it to B's and
                    // copies B's LeadPhaseID.
                    if (value != null) { value.tw_LeadStatus.Add(this); _LeadPhaseID = value.LeadPhaseID; }
                    else _LeadPhaseID = default(Guid);
                    SendPropertyChanged("tw_LeadPhase");
                }
            }
        }

        [Association(Name = "tw_LeadStatusType_tw_LeadStatus", Storage = "_tw_LeadStatusType", ThisKey = "LeadStatusTypeID", OtherKey = "LeadStatusTypeID", IsForeignKey = true)]
        public tw_LeadStatusType tw_LeadStatusType
        {
            get { return _tw_LeadStatusType.Entity; }
            set
            {
                tw_LeadStatusType previousValue = _tw_LeadStatusType.Entity;
                // Same steps as tw_LeadPhase, against the status type's tw_LeadStatus set and
                // LeadStatusTypeID.
                if (previousValue != value || _tw_LeadStatusType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_LeadStatusType.Entity = null; previousValue.tw_LeadStatus.Remove(this); }
                    _tw_LeadStatusType.Entity = value;
                    if (value != null) { value.tw_LeadStatus.Add(this); _LeadStatusTypeID = value.LeadStatusTypeID; }
                    else _LeadStatusTypeID = default(Guid);
                    SendPropertyChanged("tw_LeadStatusType");
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanging on this status, then points the log at it; the log's setter
        /// copies LeadStatusID into the log.
        /// </summary>
        private void attach_tw_LeadStatusLogs(tw_LeadStatusLog entity) { SendPropertyChanging(); entity.tw_LeadStatus = this; }
        /// <summary>
        /// Clearing the log's reference also resets its LeadStatusID to the default Guid.
        /// </summary>
        private void detach_tw_LeadStatusLogs(tw_LeadStatusLog entity) { SendPropertyChanging(); entity.tw_LeadStatus = null; }

        private void attach_tw_LeadWorkflowConfigurationJoinLeadStatus(tw_LeadWorkflowConfigurationJoinLeadStatus entity) { SendPropertyChanging(); entity.tw_LeadStatus = this; }
        private void detach_tw_LeadWorkflowConfigurationJoinLeadStatus(tw_LeadWorkflowConfigurationJoinLeadStatus entity) { SendPropertyChanging(); entity.tw_LeadStatus = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// As in tw_LeadPhase, this fires before each write so change tracking can capture the old
        /// values.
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
