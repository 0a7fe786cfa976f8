/*
 * Links one workflow to one task template as a join row that also carries an Order value, in the
 * shape LINQ to SQL tracks. Each of its two foreign keys, WorkflowID and TaskTemplateID, is locked
 * by its own association reference: after tw_Workflow or tw_TaskTemplate is loaded or assigned,
 * that key changes only through the association setter. Those setters move this row between the
 * parents' tw_WorkflowJoinTaskTemplates collections and copy the new parent's key in. Every write
 * passes an equality check and then a PropertyChanging and PropertyChanged pair.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_WorkflowJoinTaskTemplate, the row that WorkflowJoinTaskTemplate reads and writes; one column for each
    /// DataField property of WorkflowJoinTaskTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_WorkflowJoinTaskTemplate")]
    public partial class tw_WorkflowJoinTaskTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _WorkflowJoinTaskTemplateID;
        private Guid _WorkflowID;
        private Guid _TaskTemplateID;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_TaskTemplate> _tw_TaskTemplate;
        private EntityRef<tw_Workflow> _tw_Workflow;

        public tw_WorkflowJoinTaskTemplate()
        {
            // Both references start empty, so both keys can be set directly until an association
            // is loaded or assigned; each key is checked only against its own reference.
            _tw_TaskTemplate = default(EntityRef<tw_TaskTemplate>);
            _tw_Workflow = default(EntityRef<tw_Workflow>);
        }

        /// <summary>
        /// Storage names the backing field, so rows read from the database fill fields directly
        /// without running the setters, their checks or their events.
        /// </summary>
        [Column(Storage = "_WorkflowJoinTaskTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid WorkflowJoinTaskTemplateID
        { get { return _WorkflowJoinTaskTemplateID; } set { if (_WorkflowJoinTaskTemplateID != value) { SendPropertyChanging(); _WorkflowJoinTaskTemplateID = value; SendPropertyChanged("WorkflowJoinTaskTemplateID"); } } }

        [Column(Storage = "_WorkflowID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid WorkflowID
        { get { return _WorkflowID; } set { if (_WorkflowID != value) { if (_tw_Workflow.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _WorkflowID = value; SendPropertyChanged("WorkflowID"); } } }

        /// <summary>
        /// A new TaskTemplateID throws once tw_TaskTemplate has a loaded or assigned value, even if
        /// tw_Workflow has none, and WorkflowID follows the same rule with tw_Workflow.
        /// </summary>
        [Column(Storage = "_TaskTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TaskTemplateID
        { get { return _TaskTemplateID; } set { if (_TaskTemplateID != value) { if (_tw_TaskTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TaskTemplateID = value; SendPropertyChanged("TaskTemplateID"); } } }

        /// <summary>
        /// The bracketed column name quotes Order, a reserved word in SQL. Nothing here keeps the
        /// values unique or consecutive, so two rows of one workflow may both hold 1.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        /// <summary>
        /// Unset, this is DateTime.MinValue, below the range of the SQL DateTime type, so Created
        /// and Modified each need a value before an insert.
        /// </summary>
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

        [Association(Name = "tw_TaskTemplate_tw_WorkflowJoinTaskTemplate", Storage = "_tw_TaskTemplate", ThisKey = "TaskTemplateID", OtherKey = "TaskTemplateID", IsForeignKey = true)]
        public tw_TaskTemplate tw_TaskTemplate
        {
            get { return _tw_TaskTemplate.Entity; }
            set
            {
                tw_TaskTemplate previousValue = _tw_TaskTemplate.Entity;
                // A first assignment runs even when the value equals the current null, because the
                // reference has not yet been marked loaded or assigned.
                if (previousValue != value || _tw_TaskTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is emptied before the Remove, so code reached through that
                    // collection already sees this row detached from the old template.
                    if (previousValue != null) { _tw_TaskTemplate.Entity = null; previousValue.tw_WorkflowJoinTaskTemplates.Remove(this); }
                    _tw_TaskTemplate.Entity = value;
                    // The key is copied into the field without its setter, so no exception or
                    // TaskTemplateID event fires; assigning null sets TaskTemplateID to
                    // Guid.Empty.
                    if (value != null) { value.tw_WorkflowJoinTaskTemplates.Add(this); _TaskTemplateID = value.TaskTemplateID; }
                    else _TaskTemplateID = default(Guid);
                    SendPropertyChanged("tw_TaskTemplate");
                }
            }
        }

        [Association(Name = "tw_Workflow_tw_WorkflowJoinTaskTemplate", Storage = "_tw_Workflow", ThisKey = "WorkflowID", OtherKey = "WorkflowID", IsForeignKey = true)]
        public tw_Workflow tw_Workflow
        {
            get { return _tw_Workflow.Entity; }
            set
            {
                tw_Workflow previousValue = _tw_Workflow.Entity;
                if (previousValue != value || _tw_Workflow.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Workflow.Entity = null; previousValue.tw_WorkflowJoinTaskTemplates.Remove(this); }
                    _tw_Workflow.Entity = value;
                    // Same steps as tw_TaskTemplate: with workflow W, this row joins W's
                    // tw_WorkflowJoinTaskTemplates and WorkflowID becomes W's WorkflowID.
                    if (value != null) { value.tw_WorkflowJoinTaskTemplates.Add(this); _WorkflowID = value.WorkflowID; }
                    else _WorkflowID = default(Guid);
                    SendPropertyChanged("tw_Workflow");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // Only the shared empty-name args object is passed, so listeners learn that something
            // will change but not which property.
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
