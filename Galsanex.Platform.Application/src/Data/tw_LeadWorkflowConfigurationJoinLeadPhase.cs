/*
 * Holds one row linking a lead workflow configuration to a lead phase, with a Required flag and
 * audit columns, and acts as both child and parent. As a child it carries an EntityRef to
 * tw_LeadPhase. LeadPhaseID can be written directly only while that reference is neither loaded
 * nor assigned, and setting tw_LeadPhase moves this row between phases' collections and copies the
 * phase's key into LeadPhaseID. As a parent it owns two sets, join workflows and join task
 * templates, whose attach and detach callbacks point each child's reference at this row or clear
 * it. LeadWorkflowConfigurationID is a bare column with no reference declared here.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadWorkflowConfigurationJoinLeadPhase, the row that LeadWorkflowConfigurationJoinLeadPhase reads and writes; one column for each
    /// DataField property of LeadWorkflowConfigurationJoinLeadPhase.
    /// </summary>
    [Table(Name = "dbo.tw_LeadWorkflowConfigurationJoinLeadPhase")]
    public partial class tw_LeadWorkflowConfigurationJoinLeadPhase : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadWorkflowConfigurationJoinLeadPhaseID;
        private Guid _LeadWorkflowConfigurationID;
        private Guid _LeadPhaseID;
        private bool _Required;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow> _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows;
        private EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates;
        /// <summary>
        /// A default EntityRef holds no entity and reports no loaded or assigned value until LINQ
        /// to SQL loads it or the tw_LeadPhase setter assigns it.
        /// </summary>
        private EntityRef<tw_LeadPhase> _tw_LeadPhase;

        public tw_LeadWorkflowConfigurationJoinLeadPhase()
        {
            _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>(new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>(attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows), new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>(detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows));
            _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>(new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>(attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates), new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>(detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates));
            _tw_LeadPhase = default(EntityRef<tw_LeadPhase>);
        }

        /// <summary>
        /// Primary key, not database generated; both child sets match their
        /// LeadWorkflowConfigurationJoinLeadPhaseID against this value.
        /// </summary>
        [Column(Storage = "_LeadWorkflowConfigurationJoinLeadPhaseID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadWorkflowConfigurationJoinLeadPhaseID
        { get { return _LeadWorkflowConfigurationJoinLeadPhaseID; } set { if (_LeadWorkflowConfigurationJoinLeadPhaseID != value) { SendPropertyChanging(); _LeadWorkflowConfigurationJoinLeadPhaseID = value; SendPropertyChanged("LeadWorkflowConfigurationJoinLeadPhaseID"); } } }

        [Column(Storage = "_LeadWorkflowConfigurationID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadWorkflowConfigurationID
        { get { return _LeadWorkflowConfigurationID; } set { if (_LeadWorkflowConfigurationID != value) { SendPropertyChanging(); _LeadWorkflowConfigurationID = value; SendPropertyChanged("LeadWorkflowConfigurationID"); } } }

        /// <summary>
        /// Once the phase reference has been loaded or assigned, writing a different Guid here
        /// throws ForeignKeyReferenceAlreadyHasValueException, since key and reference would then
        /// disagree; move the row through tw_LeadPhase instead. Writing the same Guid does nothing
        /// and does not throw, because the equality test comes first.
        /// </summary>
        [Column(Storage = "_LeadPhaseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadPhaseID
        { get { return _LeadPhaseID; } set { if (_LeadPhaseID != value) { if (_tw_LeadPhase.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _LeadPhaseID = value; SendPropertyChanged("LeadPhaseID"); } } }

        /// <summary>
        /// A not nullable bit mapped to bool, so a new row submits false unless Required is set.
        /// </summary>
        [Column(Storage = "_Required", DbType = "Bit NOT NULL")]
        public bool Required
        { get { return _Required; } set { if (_Required != value) { SendPropertyChanging(); _Required = value; SendPropertyChanged("Required"); } } }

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

        [Association(Name = "tw_LeadWorkflowConfigurationJoinLeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow", Storage = "_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows", ThisKey = "LeadWorkflowConfigurationJoinLeadPhaseID", OtherKey = "LeadWorkflowConfigurationJoinLeadPhaseID")]
        public EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow> tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows
        { get { return _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows; } set { _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Assign(value); } }

        [Association(Name = "tw_LeadWorkflowConfigurationJoinLeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate", Storage = "_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates", ThisKey = "LeadWorkflowConfigurationJoinLeadPhaseID", OtherKey = "LeadWorkflowConfigurationJoinLeadPhaseID")]
        public EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates
        { get { return _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates; } set { _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Assign(value); } }

        /// <summary>
        /// IsForeignKey marks this side as the one holding the key: LeadPhaseID here refers to
        /// LeadPhaseID on tw_LeadPhase.
        /// </summary>
        [Association(Name = "tw_LeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhase", Storage = "_tw_LeadPhase", ThisKey = "LeadPhaseID", OtherKey = "LeadPhaseID", IsForeignKey = true)]
        public tw_LeadPhase tw_LeadPhase
        {
            // Reading Entity may load the phase from the database on first access when deferred
            // loading is in effect.
            get { return _tw_LeadPhase.Entity; }
            set
            {
                tw_LeadPhase previousValue = _tw_LeadPhase.Entity;
                // The second test lets the first assignment run even when it matches the empty
                // current value, for example null on a fresh row, so the reference becomes marked
                // as assigned and LeadPhaseID is locked against direct writes.
                if (previousValue != value || _tw_LeadPhase.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before leaving the old phase's collection, and set
                    // to the new phase before joining the new one, so that if either collection
                    // change assigns this property again, the nested call finds no change and
                    // returns.
                    if (previousValue != null) { _tw_LeadPhase.Entity = null; previousValue.tw_LeadWorkflowConfigurationJoinLeadPhases.Remove(this); }
                    _tw_LeadPhase.Entity = value;
                    // Example: assigning phase P whose LeadPhaseID is K adds this row to P's
                    // collection and stores K straight into the field, bypassing the LeadPhaseID
                    // setter and its throw.
                    if (value != null) { value.tw_LeadWorkflowConfigurationJoinLeadPhases.Add(this); _LeadPhaseID = value.LeadPhaseID; }
                    else _LeadPhaseID = default(Guid);
                    // The changed notice names tw_LeadPhase only; no separate notice is raised for
                    // LeadPhaseID even though its field changed.
                    SendPropertyChanged("tw_LeadPhase");
                }
            }
        }

        private void attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow entity) { SendPropertyChanging(); entity.tw_LeadWorkflowConfigurationJoinLeadPhase = this; }
        private void detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow entity) { SendPropertyChanging(); entity.tw_LeadWorkflowConfigurationJoinLeadPhase = null; }

        /// <summary>
        /// Adding a task template row to this set runs that row's reference setter, which copies
        /// this row's LeadWorkflowConfigurationJoinLeadPhaseID into the child's key; the parent's
        /// changing notice is raised first.
        /// </summary>
        private void attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate entity) { SendPropertyChanging(); entity.tw_LeadWorkflowConfigurationJoinLeadPhase = this; }
        /// <summary>
        /// Assigning null through the child's setter clears its key field as well as its reference.
        /// </summary>
        private void detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate entity) { SendPropertyChanging(); entity.tw_LeadWorkflowConfigurationJoinLeadPhase = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this before writing, with the shared empty-name args, so subscribers
        /// cannot tell which member is about to change.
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
