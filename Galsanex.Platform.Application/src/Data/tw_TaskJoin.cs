/*
 * Holds one row of dbo.tw_TaskJoin for LINQ to SQL, joining a tw_Task to a parent given by
 * ParentID and a tw_SystemClass. Two reference and key pairs share state: tw_Task with TaskID, and
 * tw_SystemClass with ParentSystemClassID. Assigning either reference moves this row between the
 * old and new parent's tw_TaskJoins collections and copies the parent's key. Once a reference is
 * loaded or assigned, its key setter throws rather than let the key diverge from it. Other columns
 * use the plain compare, notify, store, notify setter.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_TaskJoin, the row that TaskJoin reads and writes; one column for each
    /// DataField property of TaskJoin.
    /// </summary>
    [Table(Name = "dbo.tw_TaskJoin")]
    public partial class tw_TaskJoin : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TaskJoinID;
        private Guid _TaskID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Task> _tw_Task;
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_TaskJoin()
        {
            // Both references start empty and unassigned, so on a new instance TaskID and
            // ParentSystemClassID can be set directly until a reference is assigned.
            _tw_Task = default(EntityRef<tw_Task>);
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage = "_TaskJoinID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TaskJoinID
        { get { return _TaskJoinID; } set { if (_TaskJoinID != value) { SendPropertyChanging(); _TaskJoinID = value; SendPropertyChanged("TaskJoinID"); } } }

        /// <summary>
        /// Setting TaskID to its current value never throws, because the equality test comes before
        /// the guard.
        /// </summary>
        [Column(Storage = "_TaskID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TaskID
        { get { return _TaskID; } set { if (_TaskID != value) { if (_tw_Task.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TaskID = value; SendPropertyChanged("TaskID"); } } }

        /// <summary>
        /// ParentID is stored as given; nothing in this class compares it with the task or class
        /// references.
        /// </summary>
        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// Example: with tw_SystemClass loaded and ParentSystemClassID at 3, assigning 3 again does
        /// nothing, while assigning 4 throws. To change the class, assign tw_SystemClass instead.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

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

        [Association(Name = "tw_Task_tw_TaskJoin", Storage = "_tw_Task", ThisKey = "TaskID", OtherKey = "TaskID", IsForeignKey = true)]
        public tw_Task tw_Task
        {
            get { return _tw_Task.Entity; }
            set
            {
                tw_Task previousValue = _tw_Task.Entity;
                // On a never-loaded reference with no entity, the first test is false but the
                // second is true. So tw_Task = null on a fresh row still runs, marks the reference
                // assigned and writes TaskID's default.
                if (previousValue != value || _tw_Task.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Example: moving from task A to task B clears the reference, removes this row
                    // from A.tw_TaskJoins, sets B, adds the row to B.tw_TaskJoins and copies
                    // B.TaskID.
                    if (previousValue != null) { _tw_Task.Entity = null; previousValue.tw_TaskJoins.Remove(this); }
                    _tw_Task.Entity = value;
                    // Writes the key field directly, so TaskID's setter, its guard and its
                    // notifications are all bypassed.
                    if (value != null) { value.tw_TaskJoins.Add(this); _TaskID = value.TaskID; }
                    else _TaskID = default(Guid);
                    SendPropertyChanged("tw_Task");
                }
            }
        }

        [Association(Name = "tw_SystemClass_tw_TaskJoin", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Follows the same sequence as tw_Task, but the collection is
                    // tw_SystemClass.tw_TaskJoins and the copied key is the int SystemClassID.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_TaskJoins.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // Setting null resets ParentSystemClassID to 0, while ParentID is left as it
                    // was.
                    if (value != null) { value.tw_TaskJoins.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each actual change raises this once, before any field, reference or collection is
        /// touched.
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
