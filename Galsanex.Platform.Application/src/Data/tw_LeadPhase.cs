/*
 * Holds one phase row and two sets of rows that point back to it by LeadPhaseID: lead statuses and
 * workflow-configuration join rows. Each setter and each attach or detach callback raises
 * PropertyChanging before it writes and PropertyChanged after. A LINQ to SQL DataContext relies on
 * that order to snapshot original values and track changes. tw_LeadStatus keeps its own reference
 * and the tw_LeadStatus set here in step, so either side can be edited.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadPhase. No data object wraps this row; its columns are the fields its view
    /// shows and the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_LeadPhase")]
    public partial class tw_LeadPhase : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging event.
        /// Listeners learn only that some value on this row is about to change, not which one, and
        /// no new args object is made per write.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadPhaseID;
        private string _Title;
        private string _Code;
        private int _Order;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhase> _tw_LeadWorkflowConfigurationJoinLeadPhases;
        private EntitySet<tw_LeadStatus> _tw_LeadStatus;

        public tw_LeadPhase()
        {
            // Each set gets its attach and detach callbacks here. Adding a row to a set points
            // that row back at this phase, and removing it clears the reference.
            _tw_LeadWorkflowConfigurationJoinLeadPhases = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhase>(new Action<tw_LeadWorkflowConfigurationJoinLeadPhase>(attach_tw_LeadWorkflowConfigurationJoinLeadPhases), new Action<tw_LeadWorkflowConfigurationJoinLeadPhase>(detach_tw_LeadWorkflowConfigurationJoinLeadPhases));
            _tw_LeadStatus = new EntitySet<tw_LeadStatus>(new Action<tw_LeadStatus>(attach_tw_LeadStatus), new Action<tw_LeadStatus>(detach_tw_LeadStatus));
        }

        /// <summary>
        /// Changing this key does not update the LeadPhaseID already stored on child rows, since
        /// the associations only match the two values.
        /// </summary>
        [Column(Storage = "_LeadPhaseID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadPhaseID
        { get { return _LeadPhaseID; } set { if (_LeadPhaseID != value) { SendPropertyChanging(); _LeadPhaseID = value; SendPropertyChanged("LeadPhaseID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// As in every column setter here, an equal value does nothing: reassigning the same Code
        /// raises no events and is not tracked as a change.
        /// </summary>
        [Column(Storage = "_Code", DbType = "NVarChar(MAX)")]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        /// <summary>
        /// ORDER is a reserved SQL word, so the column name is bracketed in the SQL that LINQ to
        /// SQL builds.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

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
        /// Assign replaces the set's contents with the given rows, but the EntitySet object itself
        /// stays, so the callbacks wired in the constructor remain in force.
        /// </summary>
        [Association(Name = "tw_LeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhase", Storage = "_tw_LeadWorkflowConfigurationJoinLeadPhases", ThisKey = "LeadPhaseID", OtherKey = "LeadPhaseID")]
        public EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhase> tw_LeadWorkflowConfigurationJoinLeadPhases
        { get { return _tw_LeadWorkflowConfigurationJoinLeadPhases; } set { _tw_LeadWorkflowConfigurationJoinLeadPhases.Assign(value); } }

        [Association(Name = "tw_LeadPhase_tw_LeadStatus", Storage = "_tw_LeadStatus", ThisKey = "LeadPhaseID", OtherKey = "LeadPhaseID")]
        public EntitySet<tw_LeadStatus> tw_LeadStatus
        { get { return _tw_LeadStatus; } set { _tw_LeadStatus.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on the phase first, then sets the child's reference; for
        /// tw_LeadStatus that setter also copies this LeadPhaseID into the child.
        /// </summary>
        private void attach_tw_LeadWorkflowConfigurationJoinLeadPhases(tw_LeadWorkflowConfigurationJoinLeadPhase entity) { SendPropertyChanging(); entity.tw_LeadPhase = this; }
        /// <summary>
        /// For tw_LeadStatus, clearing the reference also resets the child's LeadPhaseID to the
        /// default Guid.
        /// </summary>
        private void detach_tw_LeadWorkflowConfigurationJoinLeadPhases(tw_LeadWorkflowConfigurationJoinLeadPhase entity) { SendPropertyChanging(); entity.tw_LeadPhase = null; }

        private void attach_tw_LeadStatus(tw_LeadStatus entity) { SendPropertyChanging(); entity.tw_LeadPhase = this; }
        private void detach_tw_LeadStatus(tw_LeadStatus entity) { SendPropertyChanging(); entity.tw_LeadPhase = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before every field write; moving it after the write would let change tracking
        /// record the new value as the original.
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
