/*
 * Maps one LINQ to SQL row that links a lead-phase join record to a workflow. The row holds its
 * own Guid key, the two parent keys and audit columns. Each column setter skips equal values,
 * raises PropertyChanging with a shared nameless argument before storing, and raises
 * PropertyChanged with the property name after. Both parent keys can also be reached through
 * navigation properties backed by EntityRef fields. Once a parent is loaded or assigned, its key
 * can only change through the navigation property, which keeps the key field, the reference and
 * the parent's child collection in step.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, the row that LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow reads and writes; one column for each
    /// DataField property of LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.
    /// </summary>
    [Table(Name = "dbo.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow")]
    public partial class tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One instance serves every PropertyChanging raise. Its property name is empty, so
        /// listeners learn only that something on this row is about to change, not which column.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID;
        private Guid _LeadWorkflowConfigurationJoinLeadPhaseID;
        private Guid _WorkflowID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Workflow> _tw_Workflow;
        private EntityRef<tw_LeadWorkflowConfigurationJoinLeadPhase> _tw_LeadWorkflowConfigurationJoinLeadPhase;

        public tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow()
        {
            // Both references start with nothing loaded or assigned. That is what lets the
            // WorkflowID and LeadWorkflowConfigurationJoinLeadPhaseID setters accept new keys
            // until a parent object is attached.
            _tw_Workflow = default(EntityRef<tw_Workflow>);
            _tw_LeadWorkflowConfigurationJoinLeadPhase = default(EntityRef<tw_LeadWorkflowConfigurationJoinLeadPhase>);
        }

        /// <summary>
        /// Primary key, set by the caller. Unlike the two foreign keys below, its setter has no
        /// parent-reference check.
        /// </summary>
        [Column(Storage = "_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID
        { get { return _LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID; } set { if (_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID != value) { SendPropertyChanging(); _LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID = value; SendPropertyChanged("LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID"); } } }

        /// <summary>
        /// Foreign key to tw_LeadWorkflowConfigurationJoinLeadPhase. Once that parent has been
        /// loaded or assigned, writing a different value throws
        /// ForeignKeyReferenceAlreadyHasValueException before any event is raised. Writing the same
        /// value is a silent no-op. To re-point a loaded row, assign the navigation property
        /// instead.
        /// </summary>
        [Column(Storage = "_LeadWorkflowConfigurationJoinLeadPhaseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadWorkflowConfigurationJoinLeadPhaseID
        { get { return _LeadWorkflowConfigurationJoinLeadPhaseID; } set { if (_LeadWorkflowConfigurationJoinLeadPhaseID != value) { if (_tw_LeadWorkflowConfigurationJoinLeadPhase.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _LeadWorkflowConfigurationJoinLeadPhaseID = value; SendPropertyChanged("LeadWorkflowConfigurationJoinLeadPhaseID"); } } }

        /// <summary>
        /// The workflow key follows the same rule: it may only be written directly while
        /// _tw_Workflow is untouched.
        /// </summary>
        [Column(Storage = "_WorkflowID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid WorkflowID
        { get { return _WorkflowID; } set { if (_WorkflowID != value) { if (_tw_Workflow.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _WorkflowID = value; SendPropertyChanged("WorkflowID"); } } }

        /// <summary>
        /// DateTime != compares ticks, so two values that differ only in Kind count as equal and
        /// raise no events.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// Lifted comparison: null to null is equal and silent, while null to any Guid counts as a
        /// change.
        /// </summary>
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
        /// Navigation to the owning workflow, joined on WorkflowID at both ends. Reading Entity may
        /// let LINQ to SQL load the workflow on first access when the row is tracked by a
        /// DataContext with deferred loading.
        /// </summary>
        [Association(Name = "tw_Workflow_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow", Storage = "_tw_Workflow", ThisKey = "WorkflowID", OtherKey = "WorkflowID", IsForeignKey = true)]
        public tw_Workflow tw_Workflow
        {
            get { return _tw_Workflow.Entity; }
            set
            {
                tw_Workflow previousValue = _tw_Workflow.Entity;
                // Runs when the entity differs, or when nothing has been loaded or assigned yet,
                // so even assigning null to a fresh row goes through and marks the reference as
                // assigned. Re-assigning the workflow already held does nothing.
                if (previousValue != value || _tw_Workflow.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The old reference is cleared before the old parent's collection drops this
                    // row, so anything reading tw_Workflow during that Remove call already sees
                    // null.
                    if (previousValue != null) { _tw_Workflow.Entity = null; previousValue.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Remove(this); }
                    _tw_Workflow.Entity = value;
                    // The key is copied straight into _WorkflowID, bypassing the WorkflowID setter
                    // and its foreign-key check, so no event is raised under the name WorkflowID.
                    // Example: assigning a workflow whose WorkflowID is g adds this row to its
                    // collection and leaves WorkflowID equal to g. Assigning null sets the key to
                    // Guid.Empty.
                    if (value != null) { value.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Add(this); _WorkflowID = value.WorkflowID; }
                    else _WorkflowID = default(Guid);
                    SendPropertyChanged("tw_Workflow");
                }
            }
        }

        [Association(Name = "tw_LeadWorkflowConfigurationJoinLeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow", Storage = "_tw_LeadWorkflowConfigurationJoinLeadPhase", ThisKey = "LeadWorkflowConfigurationJoinLeadPhaseID", OtherKey = "LeadWorkflowConfigurationJoinLeadPhaseID", IsForeignKey = true)]
        public tw_LeadWorkflowConfigurationJoinLeadPhase tw_LeadWorkflowConfigurationJoinLeadPhase
        {
            get { return _tw_LeadWorkflowConfigurationJoinLeadPhase.Entity; }
            set
            {
                tw_LeadWorkflowConfigurationJoinLeadPhase previousValue = _tw_LeadWorkflowConfigurationJoinLeadPhase.Entity;
                if (previousValue != value || _tw_LeadWorkflowConfigurationJoinLeadPhase.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Mirrors the workflow setter: the old phase link is cleared and loses this
                    // row, and the new one gains it. LeadWorkflowConfigurationJoinLeadPhaseID
                    // follows the new link, becoming Guid.Empty when null is assigned.
                    if (previousValue != null) { _tw_LeadWorkflowConfigurationJoinLeadPhase.Entity = null; previousValue.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Remove(this); }
                    _tw_LeadWorkflowConfigurationJoinLeadPhase.Entity = value;
                    if (value != null) { value.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Add(this); _LeadWorkflowConfigurationJoinLeadPhaseID = value.LeadWorkflowConfigurationJoinLeadPhaseID; }
                    else _LeadWorkflowConfigurationJoinLeadPhaseID = default(Guid);
                    SendPropertyChanged("tw_LeadWorkflowConfigurationJoinLeadPhase");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each write so that a tracking DataContext can record original values.
        /// Listeners are invoked only when someone has subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after the write with the property name. A new argument object is built on every
        /// call, unlike the shared changing argument.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
