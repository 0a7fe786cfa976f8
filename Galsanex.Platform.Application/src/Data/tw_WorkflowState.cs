/*
 * Records one run of a workflow against a parent record: the workflow, a parent given by a row ID
 * plus a system class number, a title, and who started and completed it and when. Two
 * associations, tw_Workflow and tw_SystemClass, each guard their own key field, WorkflowID and
 * ParentSystemClassID. Each keeps this row in the matching parent's tw_WorkflowStates collection.
 * ParentID has no association, so it is a free value here. Start and completion times are text
 * columns, while Created and Modified are DateTime columns.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_WorkflowState, the row that WorkflowState reads and writes; one column for each
    /// DataField property of WorkflowState.
    /// </summary>
    [Table(Name = "dbo.tw_WorkflowState")]
    public partial class tw_WorkflowState : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _WorkflowStateID;
        private Guid _WorkflowID;
        /// <summary>
        /// No association uses this key, so its setter never throws and nothing in this class
        /// checks that it names an existing row.
        /// </summary>
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private string _Title;
        private string _StartedDateTime;
        private Guid _StartedBy;
        private string _CompletedDateTime;
        private Guid? _CompletedBy;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Workflow> _tw_Workflow;
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_WorkflowState()
        {
            _tw_Workflow = default(EntityRef<tw_Workflow>);
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage = "_WorkflowStateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid WorkflowStateID
        { get { return _WorkflowStateID; } set { if (_WorkflowStateID != value) { SendPropertyChanging(); _WorkflowStateID = value; SendPropertyChanged("WorkflowStateID"); } } }

        [Column(Storage = "_WorkflowID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid WorkflowID
        { get { return _WorkflowID; } set { if (_WorkflowID != value) { if (_tw_Workflow.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _WorkflowID = value; SendPropertyChanged("WorkflowID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// This int is the key that tw_SystemClass matches to SystemClassID; once that reference is
        /// loaded or assigned, a new value here throws, and clearing the association sets it to 0.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100)")]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Held as text rather than DateTime, so the stored form is whatever string the caller
        /// supplies and sorting compares characters; the column is declared non-null, but the
        /// setter itself does not reject null.
        /// </summary>
        [Column(Storage = "_StartedDateTime", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string StartedDateTime
        { get { return _StartedDateTime; } set { if (_StartedDateTime != value) { SendPropertyChanging(); _StartedDateTime = value; SendPropertyChanged("StartedDateTime"); } } }

        /// <summary>
        /// A non-nullable Guid, so an unset StartedBy is Guid.Empty, while CompletedBy below can be
        /// null.
        /// </summary>
        [Column(Storage = "_StartedBy", DbType = "UniqueIdentifier NOT NULL")]
        public Guid StartedBy
        { get { return _StartedBy; } set { if (_StartedBy != value) { SendPropertyChanging(); _StartedBy = value; SendPropertyChanged("StartedBy"); } } }

        /// <summary>
        /// Nullable text with no format rule, and nothing here ties it to CompletedBy, so either
        /// can be set without the other.
        /// </summary>
        [Column(Storage = "_CompletedDateTime", DbType = "NVarChar(MAX)")]
        public string CompletedDateTime
        { get { return _CompletedDateTime; } set { if (_CompletedDateTime != value) { SendPropertyChanging(); _CompletedDateTime = value; SendPropertyChanged("CompletedDateTime"); } } }

        [Column(Storage = "_CompletedBy", DbType = "UniqueIdentifier")]
        public Guid? CompletedBy
        { get { return _CompletedBy; } set { if (_CompletedBy != value) { SendPropertyChanging(); _CompletedBy = value; SendPropertyChanged("CompletedBy"); } } }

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

        [Association(Name = "tw_Workflow_tw_WorkflowState", Storage = "_tw_Workflow", ThisKey = "WorkflowID", OtherKey = "WorkflowID", IsForeignKey = true)]
        public tw_Workflow tw_Workflow
        {
            get { return _tw_Workflow.Entity; }
            set
            {
                tw_Workflow previousValue = _tw_Workflow.Entity;
                // Proceeds when the entity changes or the reference was never loaded or assigned,
                // so even a first assignment of null marks it assigned, and later WorkflowID
                // changes then throw.
                if (previousValue != value || _tw_Workflow.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before this row leaves the old workflow's
                    // collection, so anything reached through that Remove sees it detached.
                    if (previousValue != null) { _tw_Workflow.Entity = null; previousValue.tw_WorkflowStates.Remove(this); }
                    _tw_Workflow.Entity = value;
                    // The key is written to the field directly, without its setter's check or
                    // events; assigning null leaves WorkflowID at Guid.Empty.
                    if (value != null) { value.tw_WorkflowStates.Add(this); _WorkflowID = value.WorkflowID; }
                    else _WorkflowID = default(Guid);
                    SendPropertyChanged("tw_Workflow");
                }
            }
        }

        [Association(Name = "tw_SystemClass_tw_WorkflowState", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_WorkflowStates.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // For a system class with SystemClassID 7, this row joins that class's
                    // tw_WorkflowStates and ParentSystemClassID becomes 7; only the tw_SystemClass
                    // change is reported, not the key.
                    if (value != null) { value.tw_WorkflowStates.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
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

        /// <summary>
        /// Each call allocates args with the name passed in, which for the association setters is
        /// the association's name, not the key they rewrote.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
