/*
 * Maps one event row for LINQ to SQL and keeps both ends of its relationships in step in memory.
 * Two EntitySet collections hold the resource and calendar join rows that share this EventID;
 * their attach and detach callbacks, wired in the constructor, point each added join row at this
 * event and clear that link on removal. The tw_Template reference is the side of a foreign key
 * that holds the key. Assigning it moves this event between templates' tw_Events collections and
 * copies the template's key into TemplateID, while setting TemplateID directly is refused once a
 * template has been loaded or assigned. Scalar setters skip unchanged values and raise
 * PropertyChanging before each write and PropertyChanged after it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Event, the row that Event reads and writes; one column for each
    /// DataField property of Event.
    /// </summary>
    [Table(Name = "dbo.tw_Event")]
    public partial class tw_Event : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single empty-named argument object is reused for every PropertyChanging raise,
        /// including those from the association setter and the join callbacks.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _EventID;
        private Guid? _ParentID;
        private int? _ParentSystemClassID;
        private string _Title;
        private string _Description;
        private bool _IsClosing;
        private Guid? _TemplateID;
        private Guid? _ContentID;
        private string _Link;
        private bool _ObserveClosings;
        private bool _Active;
        private Guid? _ModifiedBy;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        /// <summary>
        /// Child collections matched on EventID; the callbacks given in the constructor run on each
        /// add and remove.
        /// </summary>
        private EntitySet<tw_ResourceJoinEvent> _tw_ResourceJoinEvents;
        private EntitySet<tw_CalendarJoinEvent> _tw_CalendarJoinEvents;
        /// <summary>
        /// Holds the template entity, if any, behind TemplateID, and tracks separately whether it
        /// has been loaded or assigned, which governs both the TemplateID guard and the tw_Template
        /// setter.
        /// </summary>
        private EntityRef<tw_Template> _tw_Template;

        public tw_Event()
        {
            // The callbacks are bound here so that every Add or Remove on the collection updates
            // the join row's tw_Event back-reference.
            _tw_ResourceJoinEvents = new EntitySet<tw_ResourceJoinEvent>(new Action<tw_ResourceJoinEvent>(attach_tw_ResourceJoinEvents), new Action<tw_ResourceJoinEvent>(detach_tw_ResourceJoinEvents));
            _tw_CalendarJoinEvents = new EntitySet<tw_CalendarJoinEvent>(new Action<tw_CalendarJoinEvent>(attach_tw_CalendarJoinEvents), new Action<tw_CalendarJoinEvent>(detach_tw_CalendarJoinEvents));
            // The default reference is empty and not yet loaded, so the first tw_Template
            // assignment always gets past the setter's test, even when it assigns null.
            _tw_Template = default(EntityRef<tw_Template>);
        }

        [Column(Storage = "_EventID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid EventID
        { get { return _EventID; } set { if (_EventID != value) { SendPropertyChanging(); _EventID = value; SendPropertyChanged("EventID"); } } }

        /// <summary>
        /// ParentID and ParentSystemClassID are separate nullable columns; nothing here ties them
        /// together or requires one when the other is set.
        /// </summary>
        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier")]
        public Guid? ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int")]
        public int? ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_IsClosing", DbType = "Bit NOT NULL")]
        public bool IsClosing
        { get { return _IsClosing; } set { if (_IsClosing != value) { SendPropertyChanging(); _IsClosing = value; SendPropertyChanged("IsClosing"); } } }

        /// <summary>
        /// Once tw_Template has been loaded or assigned, changing this key throws
        /// ForeignKeyReferenceAlreadyHasValueException, because the key and the entity could then
        /// disagree; change tw_Template instead, which rewrites this field itself. Setting the same
        /// value again is a no-op and does not throw.
        /// </summary>
        [Column(Storage = "_TemplateID", DbType = "UniqueIdentifier")]
        public Guid? TemplateID
        { get { return _TemplateID; } set { if (_TemplateID != value) { if (_tw_Template.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TemplateID = value; SendPropertyChanged("TemplateID"); } } }

        [Column(Storage = "_ContentID", DbType = "UniqueIdentifier")]
        public Guid? ContentID
        { get { return _ContentID; } set { if (_ContentID != value) { SendPropertyChanging(); _ContentID = value; SendPropertyChanged("ContentID"); } } }

        [Column(Storage = "_Link", DbType = "NVarChar(MAX)")]
        public string Link
        { get { return _Link; } set { if (_Link != value) { SendPropertyChanging(); _Link = value; SendPropertyChanged("Link"); } } }

        [Column(Storage = "_ObserveClosings", DbType = "Bit NOT NULL")]
        public bool ObserveClosings
        { get { return _ObserveClosings; } set { if (_ObserveClosings != value) { SendPropertyChanging(); _ObserveClosings = value; SendPropertyChanged("ObserveClosings"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
        public Guid? ModifiedBy
        { get { return _ModifiedBy; } set { if (_ModifiedBy != value) { SendPropertyChanging(); _ModifiedBy = value; SendPropertyChanged("ModifiedBy"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

        /// <summary>
        /// Assign replaces the collection's contents rather than the EntitySet object, so the
        /// attach and detach callbacks from the constructor stay wired.
        /// </summary>
        [Association(Name = "tw_Event_tw_ResourceJoinEvent", Storage = "_tw_ResourceJoinEvents", ThisKey = "EventID", OtherKey = "EventID")]
        public EntitySet<tw_ResourceJoinEvent> tw_ResourceJoinEvents
        { get { return _tw_ResourceJoinEvents; } set { _tw_ResourceJoinEvents.Assign(value); } }

        [Association(Name = "tw_Event_tw_CalendarJoinEvent", Storage = "_tw_CalendarJoinEvents", ThisKey = "EventID", OtherKey = "EventID")]
        public EntitySet<tw_CalendarJoinEvent> tw_CalendarJoinEvents
        { get { return _tw_CalendarJoinEvents; } set { _tw_CalendarJoinEvents.Assign(value); } }

        /// <summary>
        /// IsForeignKey marks this side as holding the key: TemplateID here matches the template's
        /// TemplateID.
        /// </summary>
        [Association(Name = "tw_Template_tw_Event", Storage = "_tw_Template", ThisKey = "TemplateID", OtherKey = "TemplateID", IsForeignKey = true)]
        public tw_Template tw_Template
        {
            get { return _tw_Template.Entity; }
            set
            {
                tw_Template previousValue = _tw_Template.Entity;
                // The second test lets a first assignment through even when it equals the current
                // null entity, so assigning null to a never-loaded reference still marks it
                // assigned and clears TemplateID.
                if (previousValue != value || _tw_Template.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before the removal from the old template's collection, so
                    // if that removal calls back into this setter with null, previousValue is
                    // already null, the reference counts as assigned, and the call does nothing.
                    if (previousValue != null) { _tw_Template.Entity = null; previousValue.tw_Events.Remove(this); }
                    _tw_Template.Entity = value;
                    // The key is written to the field rather than through TemplateID, whose guard
                    // would throw now that the reference is assigned, and PropertyChanged is
                    // raised only for tw_Template. Example: assigning a template whose TemplateID
                    // is G sets _TemplateID to G, and assigning null sets it to null.
                    if (value != null) { value.tw_Events.Add(this); _TemplateID = value.TemplateID; }
                    else _TemplateID = default(Guid?);
                    SendPropertyChanged("tw_Template");
                }
            }
        }

        /// <summary>
        /// Runs when a row is added to tw_ResourceJoinEvents: the change notice signals that this
        /// event is being modified, then the row's tw_Event reference is pointed here so both sides
        /// agree.
        /// </summary>
        private void attach_tw_ResourceJoinEvents(tw_ResourceJoinEvent entity) { SendPropertyChanging(); entity.tw_Event = this; }
        /// <summary>
        /// Runs on removal from the collection and clears the row's tw_Event reference, leaving the
        /// row without an event in memory.
        /// </summary>
        private void detach_tw_ResourceJoinEvents(tw_ResourceJoinEvent entity) { SendPropertyChanging(); entity.tw_Event = null; }

        /// <summary>
        /// The same pairing for calendar join rows in tw_CalendarJoinEvents.
        /// </summary>
        private void attach_tw_CalendarJoinEvents(tw_CalendarJoinEvent entity) { SendPropertyChanging(); entity.tw_Event = this; }
        private void detach_tw_CalendarJoinEvents(tw_CalendarJoinEvent entity) { SendPropertyChanging(); entity.tw_Event = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised with no property name; the null check skips it when nobody listens.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Scalar setters pass their own names here; the association setter passes "tw_Template".
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
