/*
 * Holds one row of dbo.tw_TaskGroupJoinTaskTemplate for LINQ to SQL, pairing a task group key with
 * a tw_TaskTemplate. Only the template side is a reference. Assigning tw_TaskTemplate moves this
 * row between templates' tw_TaskGroupJoinTaskTemplates collections and copies the template's key
 * into TaskTemplateID. After the reference is loaded or assigned, TaskTemplateID rejects direct
 * changes. TaskGroupID is a plain column with no reference or guard.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_TaskGroupJoinTaskTemplate, the row that TaskGroupJoinTaskTemplate reads and writes; one column for each
    /// DataField property of TaskGroupJoinTaskTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_TaskGroupJoinTaskTemplate")]
    public partial class tw_TaskGroupJoinTaskTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TaskGroupJoinTaskTemplateID;
        private Guid _TaskGroupID;
        private Guid _TaskTemplateID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Tracks whether the template has been loaded or assigned; that flag drives the guard on
        /// TaskTemplateID.
        /// </summary>
        private EntityRef<tw_TaskTemplate> _tw_TaskTemplate;

        public tw_TaskGroupJoinTaskTemplate()
        {
            _tw_TaskTemplate = default(EntityRef<tw_TaskTemplate>);
        }

        [Column(Storage = "_TaskGroupJoinTaskTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TaskGroupJoinTaskTemplateID
        { get { return _TaskGroupJoinTaskTemplateID; } set { if (_TaskGroupJoinTaskTemplateID != value) { SendPropertyChanging(); _TaskGroupJoinTaskTemplateID = value; SendPropertyChanged("TaskGroupJoinTaskTemplateID"); } } }

        /// <summary>
        /// Unlike TaskTemplateID, this setter has no guard, so the group key can be changed at any
        /// time.
        /// </summary>
        [Column(Storage = "_TaskGroupID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TaskGroupID
        { get { return _TaskGroupID; } set { if (_TaskGroupID != value) { SendPropertyChanging(); _TaskGroupID = value; SendPropertyChanged("TaskGroupID"); } } }

        /// <summary>
        /// Example: a row read from the database whose tw_TaskTemplate was never touched accepts a
        /// new TaskTemplateID. Once tw_TaskTemplate has been read, the same assignment throws
        /// ForeignKeyReferenceAlreadyHasValueException.
        /// </summary>
        [Column(Storage = "_TaskTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TaskTemplateID
        { get { return _TaskTemplateID; } set { if (_TaskTemplateID != value) { if (_tw_TaskTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TaskTemplateID = value; SendPropertyChanged("TaskTemplateID"); } } }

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

        [Association(Name = "tw_TaskTemplate_tw_TaskGroupJoinTaskTemplate", Storage = "_tw_TaskTemplate", ThisKey = "TaskTemplateID", OtherKey = "TaskTemplateID", IsForeignKey = true)]
        public tw_TaskTemplate tw_TaskTemplate
        {
            get { return _tw_TaskTemplate.Entity; }
            set
            {
                tw_TaskTemplate previousValue = _tw_TaskTemplate.Entity;
                // Skips work only when the same entity is assigned to a reference that already
                // holds a loaded or assigned value; a first assignment always runs.
                if (previousValue != value || _tw_TaskTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The old template loses this row before the new one gains it, and the
                    // reference is null in between.
                    if (previousValue != null) { _tw_TaskTemplate.Entity = null; previousValue.tw_TaskGroupJoinTaskTemplates.Remove(this); }
                    _tw_TaskTemplate.Entity = value;
                    // The key is copied from the template as it is now; a later change to that
                    // template's TaskTemplateID is not copied back here.
                    if (value != null) { value.tw_TaskGroupJoinTaskTemplates.Add(this); _TaskTemplateID = value.TaskTemplateID; }
                    else _TaskTemplateID = default(Guid);
                    // Only the tw_TaskTemplate name is reported, though TaskTemplateID may have
                    // changed too, so listeners watching TaskTemplateID alone miss this update.
                    SendPropertyChanged("tw_TaskTemplate");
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

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
