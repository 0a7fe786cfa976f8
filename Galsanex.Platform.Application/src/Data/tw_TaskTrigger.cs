/*
 * Holds one trigger row that links two task templates: a required one through
 * TriggeredTaskTemplateID and an optional follow-up through FollowupTaskTemplateID. It also
 * carries two flags and audit stamps. Each column setter raises PropertyChanging before and
 * PropertyChanged after a real change, which is how a LINQ to SQL DataContext notices edits. The
 * two association properties keep the key fields, the loaded template objects and each template's
 * matching trigger collection in step. A key is therefore changed either by assigning the template
 * object, or by setting the ID before any template has been loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_TaskTrigger, the row that TaskTrigger reads and writes; one column for each
    /// DataField property of TaskTrigger.
    /// </summary>
    [Table(Name = "dbo.tw_TaskTrigger")]
    public partial class tw_TaskTrigger : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One instance is shared by every object of this class and every property, so the changing
        /// event never names a property. A listener learns only that this object is about to
        /// change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TaskTriggerID;
        private Guid _TriggeredTaskTemplateID;
        /// <summary>
        /// Nullable, so a trigger with no follow-up stores NULL, while the required triggered
        /// template key is a plain Guid.
        /// </summary>
        private Guid? _FollowupTaskTemplateID;
        private bool _TriggerOnCompletion;
        private bool _IsOptional;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Both references point at tw_TaskTemplate. _tw_TaskTemplate follows
        /// TriggeredTaskTemplateID and _tw_TaskTemplate1 follows FollowupTaskTemplateID, and each
        /// places this trigger in a different collection on the template.
        /// </summary>
        private EntityRef<tw_TaskTemplate> _tw_TaskTemplate;
        private EntityRef<tw_TaskTemplate> _tw_TaskTemplate1;

        public tw_TaskTrigger()
        {
            // An empty reference has nothing loaded or assigned. Because of that, the first
            // assignment to either association runs even when it passes null, and the ID setters
            // still work until then.
            _tw_TaskTemplate = default(EntityRef<tw_TaskTemplate>);
            _tw_TaskTemplate1 = default(EntityRef<tw_TaskTemplate>);
        }

        /// <summary>
        /// The equality check makes assigning the current value a no-op. The changing event fires
        /// before the field is written, so a listener can capture the old state.
        /// </summary>
        [Column(Storage = "_TaskTriggerID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TaskTriggerID
        { get { return _TaskTriggerID; } set { if (_TaskTriggerID != value) { SendPropertyChanging(); _TaskTriggerID = value; SendPropertyChanged("TaskTriggerID"); } } }

        /// <summary>
        /// Once the triggered template is loaded or assigned, setting this ID throws
        /// ForeignKeyReferenceAlreadyHasValueException. After that, assign tw_TaskTemplate instead.
        /// </summary>
        [Column(Storage = "_TriggeredTaskTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TriggeredTaskTemplateID
        { get { return _TriggeredTaskTemplateID; } set { if (_TriggeredTaskTemplateID != value) { if (_tw_TaskTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TriggeredTaskTemplateID = value; SendPropertyChanged("TriggeredTaskTemplateID"); } } }

        [Column(Storage = "_FollowupTaskTemplateID", DbType = "UniqueIdentifier")]
        public Guid? FollowupTaskTemplateID
        { get { return _FollowupTaskTemplateID; } set { if (_FollowupTaskTemplateID != value) { if (_tw_TaskTemplate1.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _FollowupTaskTemplateID = value; SendPropertyChanged("FollowupTaskTemplateID"); } } }

        [Column(Storage = "_TriggerOnCompletion", DbType = "Bit NOT NULL")]
        public bool TriggerOnCompletion
        { get { return _TriggerOnCompletion; } set { if (_TriggerOnCompletion != value) { SendPropertyChanging(); _TriggerOnCompletion = value; SendPropertyChanged("TriggerOnCompletion"); } } }

        [Column(Storage = "_IsOptional", DbType = "Bit NOT NULL")]
        public bool IsOptional
        { get { return _IsOptional; } set { if (_IsOptional != value) { SendPropertyChanging(); _IsOptional = value; SendPropertyChanged("IsOptional"); } } }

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

        [Association(Name = "tw_TaskTemplate_tw_TaskTrigger", Storage = "_tw_TaskTemplate", ThisKey = "TriggeredTaskTemplateID", OtherKey = "TaskTemplateID", IsForeignKey = true)]
        public tw_TaskTemplate tw_TaskTemplate
        {
            get { return _tw_TaskTemplate.Entity; }
            set
            {
                tw_TaskTemplate previousValue = _tw_TaskTemplate.Entity;
                // Runs when the template differs, or when the reference has never been loaded or
                // assigned. Reassigning the same already-set template does nothing.
                if (previousValue != value || _tw_TaskTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before this trigger is removed from the old
                    // template's collection. If that removal calls back into this setter with
                    // null, it then finds nothing to change and stops.
                    if (previousValue != null) { _tw_TaskTemplate.Entity = null; previousValue.tw_TaskTriggers.Remove(this); }
                    _tw_TaskTemplate.Entity = value;
                    // The key is written to the field directly, so only tw_TaskTemplate is
                    // reported changed. Example: assigning a template whose TaskTemplateID is G
                    // leaves TriggeredTaskTemplateID equal to G and this trigger in G's
                    // tw_TaskTriggers. Assigning null sets the key to Guid.Empty, because this
                    // column cannot hold NULL.
                    if (value != null) { value.tw_TaskTriggers.Add(this); _TriggeredTaskTemplateID = value.TaskTemplateID; }
                    else _TriggeredTaskTemplateID = default(Guid);
                    SendPropertyChanged("tw_TaskTemplate");
                }
            }
        }

        [Association(Name = "tw_TaskTemplate_tw_TaskTrigger1", Storage = "_tw_TaskTemplate1", ThisKey = "FollowupTaskTemplateID", OtherKey = "TaskTemplateID", IsForeignKey = true)]
        public tw_TaskTemplate tw_TaskTemplate1
        {
            get { return _tw_TaskTemplate1.Entity; }
            set
            {
                tw_TaskTemplate previousValue = _tw_TaskTemplate1.Entity;
                if (previousValue != value || _tw_TaskTemplate1.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_TaskTemplate1.Entity = null; previousValue.tw_TaskTriggers1.Remove(this); }
                    _tw_TaskTemplate1.Entity = value;
                    // Same steps as tw_TaskTemplate but against the template's tw_TaskTriggers1
                    // collection. Assigning null here leaves FollowupTaskTemplateID null, not
                    // Guid.Empty.
                    if (value != null) { value.tw_TaskTriggers1.Add(this); _FollowupTaskTemplateID = value.TaskTemplateID; }
                    else _FollowupTaskTemplateID = default(Guid?);
                    SendPropertyChanged("tw_TaskTemplate1");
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
        /// Builds a new argument on each call carrying the property's name, unlike the shared
        /// changing argument.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
