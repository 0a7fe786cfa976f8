/*
 * Maps one LINQ to SQL row that links a lead workflow configuration to a lead status, with its own
 * Guid key and audit columns. Setters skip equal values and bracket each write with
 * PropertyChanging and PropertyChanged. Only the status key has a navigation property.
 * LeadWorkflowConfigurationID is a plain column with no object reference, so it can be rewritten
 * at any time.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadWorkflowConfigurationJoinLeadStatus, the row that LeadWorkflowConfigurationJoinLeadStatus reads and writes; one column for each
    /// DataField property of LeadWorkflowConfigurationJoinLeadStatus.
    /// </summary>
    [Table(Name = "dbo.tw_LeadWorkflowConfigurationJoinLeadStatus")]
    public partial class tw_LeadWorkflowConfigurationJoinLeadStatus : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared argument for every PropertyChanging raise, carrying an empty property name
        /// instead of the changed column's name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadWorkflowConfigurationJoinLeadStatusID;
        private Guid _LeadWorkflowConfigurationID;
        private Guid _LeadStatusID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_LeadStatus> _tw_LeadStatus;

        public tw_LeadWorkflowConfigurationJoinLeadStatus()
        {
            // Starts with no status loaded or assigned, so LeadStatusID can be written directly
            // until tw_LeadStatus is set or loaded.
            _tw_LeadStatus = default(EntityRef<tw_LeadStatus>);
        }

        [Column(Storage = "_LeadWorkflowConfigurationJoinLeadStatusID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadWorkflowConfigurationJoinLeadStatusID
        { get { return _LeadWorkflowConfigurationJoinLeadStatusID; } set { if (_LeadWorkflowConfigurationJoinLeadStatusID != value) { SendPropertyChanging(); _LeadWorkflowConfigurationJoinLeadStatusID = value; SendPropertyChanged("LeadWorkflowConfigurationJoinLeadStatusID"); } } }

        /// <summary>
        /// No reference field guards this key, so the setter never throws, and nothing here checks
        /// that the Guid names an existing configuration.
        /// </summary>
        [Column(Storage = "_LeadWorkflowConfigurationID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadWorkflowConfigurationID
        { get { return _LeadWorkflowConfigurationID; } set { if (_LeadWorkflowConfigurationID != value) { SendPropertyChanging(); _LeadWorkflowConfigurationID = value; SendPropertyChanged("LeadWorkflowConfigurationID"); } } }

        /// <summary>
        /// Once _tw_LeadStatus has been loaded or assigned, a new value throws
        /// ForeignKeyReferenceAlreadyHasValueException before any event is raised. After that
        /// point, change the status through tw_LeadStatus.
        /// </summary>
        [Column(Storage = "_LeadStatusID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadStatusID
        { get { return _LeadStatusID; } set { if (_LeadStatusID != value) { if (_tw_LeadStatus.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _LeadStatusID = value; SendPropertyChanged("LeadStatusID"); } } }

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
        /// Joined on LeadStatusID at both ends. The parent's collection here is named
        /// tw_LeadWorkflowConfigurationJoinLeadStatus, without a plural s.
        /// </summary>
        [Association(Name = "tw_LeadStatus_tw_LeadWorkflowConfigurationJoinLeadStatus", Storage = "_tw_LeadStatus", ThisKey = "LeadStatusID", OtherKey = "LeadStatusID", IsForeignKey = true)]
        public tw_LeadStatus tw_LeadStatus
        {
            get { return _tw_LeadStatus.Entity; }
            set
            {
                tw_LeadStatus previousValue = _tw_LeadStatus.Entity;
                // Proceeds when the status differs or the reference is still untouched. Assigning
                // the status already held does nothing.
                if (previousValue != value || _tw_LeadStatus.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The old reference is nulled before the old status's collection drops this
                    // row, so reads of tw_LeadStatus during that Remove see null.
                    if (previousValue != null) { _tw_LeadStatus.Entity = null; previousValue.tw_LeadWorkflowConfigurationJoinLeadStatus.Remove(this); }
                    _tw_LeadStatus.Entity = value;
                    // The new status's key goes straight into _LeadStatusID, skipping the guarded
                    // setter, so only a tw_LeadStatus change is announced. Assigning null leaves
                    // the key as Guid.Empty.
                    if (value != null) { value.tw_LeadWorkflowConfigurationJoinLeadStatus.Add(this); _LeadStatusID = value.LeadStatusID; }
                    else _LeadStatusID = default(Guid);
                    SendPropertyChanged("tw_LeadStatus");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoked before every write, including association changes, so subscribers see the row
        /// before it changes.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Called after each write with the changed property's name, so subscribers can tell which
        /// column moved.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
