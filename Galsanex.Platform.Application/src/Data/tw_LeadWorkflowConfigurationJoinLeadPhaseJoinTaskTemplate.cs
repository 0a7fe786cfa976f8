/*
 * Holds one row that places a task template in a lead workflow configuration's phase link, with an
 * Order value and audit columns. It is a child on two sides. Each of its two foreign key columns
 * has an EntityRef, a key setter that refuses direct writes once the reference is set, and a
 * reference setter that moves this row between parents' collections and copies the parent's key.
 * The reference to tw_LeadWorkflowConfigurationJoinLeadPhase pairs with that class's TaskTemplates
 * set, whose attach and detach callbacks call back into this setter, so linking from either side
 * leaves both in step.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, the row that LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate reads and writes; one column for each
    /// DataField property of LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate")]
    public partial class tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID;
        private Guid _LeadWorkflowConfigurationJoinLeadPhaseID;
        private Guid _TaskTemplateID;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_TaskTemplate> _tw_TaskTemplate;
        /// <summary>
        /// Both references start empty and unloaded; until one is loaded or assigned, its key
        /// column can still be written directly.
        /// </summary>
        private EntityRef<tw_LeadWorkflowConfigurationJoinLeadPhase> _tw_LeadWorkflowConfigurationJoinLeadPhase;

        public tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate()
        {
            _tw_TaskTemplate = default(EntityRef<tw_TaskTemplate>);
            _tw_LeadWorkflowConfigurationJoinLeadPhase = default(EntityRef<tw_LeadWorkflowConfigurationJoinLeadPhase>);
        }

        [Column(Storage = "_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID
        { get { return _LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID; } set { if (_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID != value) { SendPropertyChanging(); _LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID = value; SendPropertyChanged("LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException when a different Guid is written
        /// after the phase link reference is loaded or assigned; the check follows the equality
        /// test, so rewriting the same key is allowed.
        /// </summary>
        [Column(Storage = "_LeadWorkflowConfigurationJoinLeadPhaseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadWorkflowConfigurationJoinLeadPhaseID
        { get { return _LeadWorkflowConfigurationJoinLeadPhaseID; } set { if (_LeadWorkflowConfigurationJoinLeadPhaseID != value) { if (_tw_LeadWorkflowConfigurationJoinLeadPhase.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _LeadWorkflowConfigurationJoinLeadPhaseID = value; SendPropertyChanged("LeadWorkflowConfigurationJoinLeadPhaseID"); } } }

        /// <summary>
        /// Same guard for the task template key: once tw_TaskTemplate is loaded or assigned, move
        /// the row by assigning the reference instead.
        /// </summary>
        [Column(Storage = "_TaskTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TaskTemplateID
        { get { return _TaskTemplateID; } set { if (_TaskTemplateID != value) { if (_tw_TaskTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TaskTemplateID = value; SendPropertyChanged("TaskTemplateID"); } } }

        /// <summary>
        /// Bracketed because ORDER is a reserved word in SQL; nothing here keeps Order values
        /// unique or contiguous within a phase link.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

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

        [Association(Name = "tw_TaskTemplate_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate", Storage = "_tw_TaskTemplate", ThisKey = "TaskTemplateID", OtherKey = "TaskTemplateID", IsForeignKey = true)]
        public tw_TaskTemplate tw_TaskTemplate
        {
            get { return _tw_TaskTemplate.Entity; }
            set
            {
                tw_TaskTemplate previousValue = _tw_TaskTemplate.Entity;
                // Proceeds on a different template or on the first assignment, even of null to a
                // fresh row, which marks the reference as assigned and locks TaskTemplateID
                // against direct writes.
                if (previousValue != value || _tw_TaskTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clears the reference before removing from the old template's collection so
                    // that, if that removal assigns this property again, the nested call sees
                    // nothing to change.
                    if (previousValue != null) { _tw_TaskTemplate.Entity = null; previousValue.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Remove(this); }
                    _tw_TaskTemplate.Entity = value;
                    // The key is written to the field rather than through TaskTemplateID, because
                    // that setter would throw now that the reference holds a value; null leaves
                    // the key at default(Guid).
                    if (value != null) { value.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Add(this); _TaskTemplateID = value.TaskTemplateID; }
                    else _TaskTemplateID = default(Guid);
                    SendPropertyChanged("tw_TaskTemplate");
                }
            }
        }

        [Association(Name = "tw_LeadWorkflowConfigurationJoinLeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate", Storage = "_tw_LeadWorkflowConfigurationJoinLeadPhase", ThisKey = "LeadWorkflowConfigurationJoinLeadPhaseID", OtherKey = "LeadWorkflowConfigurationJoinLeadPhaseID", IsForeignKey = true)]
        public tw_LeadWorkflowConfigurationJoinLeadPhase tw_LeadWorkflowConfigurationJoinLeadPhase
        {
            get { return _tw_LeadWorkflowConfigurationJoinLeadPhase.Entity; }
            set
            {
                tw_LeadWorkflowConfigurationJoinLeadPhase previousValue = _tw_LeadWorkflowConfigurationJoinLeadPhase.Entity;
                if (previousValue != value || _tw_LeadWorkflowConfigurationJoinLeadPhase.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Removing from the old parent's TaskTemplates set runs its detach callback,
                    // which assigns null to this property; the reference is already cleared and
                    // marked assigned, so that nested call changes nothing.
                    if (previousValue != null) { _tw_LeadWorkflowConfigurationJoinLeadPhase.Entity = null; previousValue.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Remove(this); }
                    _tw_LeadWorkflowConfigurationJoinLeadPhase.Entity = value;
                    // Adding to the new parent's set runs its attach callback, which assigns that
                    // same parent here again; the reference already holds it, so the nested call
                    // does nothing. Example: a parent whose key is K leaves
                    // _LeadWorkflowConfigurationJoinLeadPhaseID equal to K.
                    if (value != null) { value.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Add(this); _LeadWorkflowConfigurationJoinLeadPhaseID = value.LeadWorkflowConfigurationJoinLeadPhaseID; }
                    else _LeadWorkflowConfigurationJoinLeadPhaseID = default(Guid);
                    // Only one changed notice is raised, named for the reference; none names
                    // LeadWorkflowConfigurationJoinLeadPhaseID though its field changed.
                    SendPropertyChanged("tw_LeadWorkflowConfigurationJoinLeadPhase");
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
        /// Allocates new args on each call, unlike the changing notice, so each changed notice
        /// carries the property name its setter passed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
