/*
 * Carries one dbo.tw_Occurrence row and its relations. These are three child sets keyed by
 * OccurrenceID (resource joins, extended care signups and volunteer signups) and two parent
 * references: a tw_Template through TemplateID and a tw_SystemClass through ParentSystemClassID. A
 * column setter stores a value only when it differs, between PropertyChanging and PropertyChanged.
 * Each foreign key column and its reference are kept in step from both ends: setting the reference
 * writes the key field directly, and once a reference has been loaded or assigned, setting the key
 * column to a new value throws. The child sets run attach and detach callbacks that point each
 * child's tw_Occurrence at this row or clear it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Occurrence, the row that Occurrence reads and writes; one column for each
    /// DataField property of Occurrence.
    /// </summary>
    [Table(Name = "dbo.tw_Occurrence")]
    public partial class tw_Occurrence : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _OccurrenceID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private Guid? _RecurrenceRuleID;
        private bool _RecurrenceException;
        private string _Title;
        private string _Description;
        private DateTime _BeginDateTime;
        private DateTime _EndDateTime;
        private string _Status;
        private bool _Cancelled;
        private Guid? _TemplateID;
        private Guid? _ContentID;
        private bool _Active;
        private bool _AllDay;
        private int? _Capacity;
        private string _RemoteID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_ResourceJoinOccurrence> _tw_ResourceJoinOccurrences;
        private EntitySet<tw_ExtendedCareSignup> _tw_ExtendedCareSignups;
        private EntitySet<tw_VolunteerSignup> _tw_VolunteerSignups;
        private EntityRef<tw_Template> _tw_Template;
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_Occurrence()
        {
            // Each set gets its own pair of callbacks; these are the only code in this class that
            // updates a child's tw_Occurrence when the child enters or leaves a set.
            _tw_ResourceJoinOccurrences = new EntitySet<tw_ResourceJoinOccurrence>(new Action<tw_ResourceJoinOccurrence>(attach_tw_ResourceJoinOccurrences), new Action<tw_ResourceJoinOccurrence>(detach_tw_ResourceJoinOccurrences));
            _tw_ExtendedCareSignups = new EntitySet<tw_ExtendedCareSignup>(new Action<tw_ExtendedCareSignup>(attach_tw_ExtendedCareSignups), new Action<tw_ExtendedCareSignup>(detach_tw_ExtendedCareSignups));
            _tw_VolunteerSignups = new EntitySet<tw_VolunteerSignup>(new Action<tw_VolunteerSignup>(attach_tw_VolunteerSignups), new Action<tw_VolunteerSignup>(detach_tw_VolunteerSignups));
            // A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false,
            // which is what lets TemplateID and ParentSystemClassID be set directly on a new row.
            _tw_Template = default(EntityRef<tw_Template>);
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage = "_OccurrenceID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid OccurrenceID
        { get { return _OccurrenceID; } set { if (_OccurrenceID != value) { SendPropertyChanging(); _OccurrenceID = value; SendPropertyChanged("OccurrenceID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// The guard runs only after the inequality test, so setting the current value never
        /// throws. Any other value throws ForeignKeyReferenceAlreadyHasValueException once
        /// tw_SystemClass has been loaded or assigned (even if it was assigned null), and the
        /// change must then go through the tw_SystemClass property.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_RecurrenceRuleID", DbType = "UniqueIdentifier")]
        public Guid? RecurrenceRuleID
        { get { return _RecurrenceRuleID; } set { if (_RecurrenceRuleID != value) { SendPropertyChanging(); _RecurrenceRuleID = value; SendPropertyChanged("RecurrenceRuleID"); } } }

        /// <summary>
        /// Mapped as a plain Bit column; nothing here links it to RecurrenceRuleID or checks the
        /// two together.
        /// </summary>
        [Column(Storage = "_RecurrenceException", DbType = "Bit NOT NULL")]
        public bool RecurrenceException
        { get { return _RecurrenceException; } set { if (_RecurrenceException != value) { SendPropertyChanging(); _RecurrenceException = value; SendPropertyChanged("RecurrenceException"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(MAX)")]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// BeginDateTime and EndDateTime are set independently, and nothing here checks that the
        /// end falls after the beginning; AllDay is a separate column as well.
        /// </summary>
        [Column(Storage = "_BeginDateTime", DbType = "DateTime NOT NULL")]
        public DateTime BeginDateTime
        { get { return _BeginDateTime; } set { if (_BeginDateTime != value) { SendPropertyChanging(); _BeginDateTime = value; SendPropertyChanged("BeginDateTime"); } } }

        [Column(Storage = "_EndDateTime", DbType = "DateTime NOT NULL")]
        public DateTime EndDateTime
        { get { return _EndDateTime; } set { if (_EndDateTime != value) { SendPropertyChanging(); _EndDateTime = value; SendPropertyChanged("EndDateTime"); } } }

        /// <summary>
        /// The ten-character limit comes from the column type only: the setter stores longer
        /// strings without complaint and leaves the length to the database.
        /// </summary>
        [Column(Storage = "_Status", DbType = "NVarChar(10)")]
        public string Status
        { get { return _Status; } set { if (_Status != value) { SendPropertyChanging(); _Status = value; SendPropertyChanged("Status"); } } }

        [Column(Storage = "_Cancelled", DbType = "Bit NOT NULL")]
        public bool Cancelled
        { get { return _Cancelled; } set { if (_Cancelled != value) { SendPropertyChanging(); _Cancelled = value; SendPropertyChanged("Cancelled"); } } }

        /// <summary>
        /// Same guard as ParentSystemClassID: once tw_Template is loaded or assigned, moving
        /// TemplateID to a new value (including from a value to null) throws, while setting it to
        /// its current value does nothing.
        /// </summary>
        [Column(Storage = "_TemplateID", DbType = "UniqueIdentifier")]
        public Guid? TemplateID
        { get { return _TemplateID; } set { if (_TemplateID != value) { if (_tw_Template.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TemplateID = value; SendPropertyChanged("TemplateID"); } } }

        [Column(Storage = "_ContentID", DbType = "UniqueIdentifier")]
        public Guid? ContentID
        { get { return _ContentID; } set { if (_ContentID != value) { SendPropertyChanging(); _ContentID = value; SendPropertyChanged("ContentID"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        [Column(Storage = "_AllDay", DbType = "Bit NOT NULL")]
        public bool AllDay
        { get { return _AllDay; } set { if (_AllDay != value) { SendPropertyChanging(); _AllDay = value; SendPropertyChanged("AllDay"); } } }

        /// <summary>
        /// A null and a zero are different values here, so changing null to 0 raises both events
        /// and stores 0.
        /// </summary>
        [Column(Storage = "_Capacity", DbType = "Int")]
        public int? Capacity
        { get { return _Capacity; } set { if (_Capacity != value) { SendPropertyChanging(); _Capacity = value; SendPropertyChanged("Capacity"); } } }

        [Column(Storage = "_RemoteID", DbType = "NVarChar(MAX)")]
        public string RemoteID
        { get { return _RemoteID; } set { if (_RemoteID != value) { SendPropertyChanging(); _RemoteID = value; SendPropertyChanged("RemoteID"); } } }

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

        [Association(Name = "tw_Occurrence_tw_ResourceJoinOccurrence", Storage = "_tw_ResourceJoinOccurrences", ThisKey = "OccurrenceID", OtherKey = "OccurrenceID")]
        public EntitySet<tw_ResourceJoinOccurrence> tw_ResourceJoinOccurrences
        { get { return _tw_ResourceJoinOccurrences; } set { _tw_ResourceJoinOccurrences.Assign(value); } }

        [Association(Name = "tw_Occurrence_tw_ExtendedCareSignup", Storage = "_tw_ExtendedCareSignups", ThisKey = "OccurrenceID", OtherKey = "OccurrenceID")]
        public EntitySet<tw_ExtendedCareSignup> tw_ExtendedCareSignups
        { get { return _tw_ExtendedCareSignups; } set { _tw_ExtendedCareSignups.Assign(value); } }

        [Association(Name = "tw_Occurrence_tw_VolunteerSignup", Storage = "_tw_VolunteerSignups", ThisKey = "OccurrenceID", OtherKey = "OccurrenceID")]
        public EntitySet<tw_VolunteerSignup> tw_VolunteerSignups
        { get { return _tw_VolunteerSignups; } set { _tw_VolunteerSignups.Assign(value); } }

        [Association(Name = "tw_Template_tw_Occurrence", Storage = "_tw_Template", ThisKey = "TemplateID", OtherKey = "TemplateID", IsForeignKey = true)]
        public tw_Template tw_Template
        {
            get { return _tw_Template.Entity; }
            set
            {
                tw_Template previousValue = _tw_Template.Entity;
                // The second test makes even a null assigned to a fresh row run the body. For a
                // new occurrence with no template, setting tw_Template to null marks the reference
                // as assigned and sets _TemplateID to null, after which TemplateID can no longer
                // be changed directly.
                if (previousValue != value || _tw_Template.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before the old template drops this row. If a detach
                    // callback on that template then sets tw_Template to null, it finds both the
                    // previous and the new value null with the reference already assigned, and
                    // does nothing.
                    if (previousValue != null) { _tw_Template.Entity = null; previousValue.tw_Occurrences.Remove(this); }
                    _tw_Template.Entity = value;
                    // The key is written to the private field, not through TemplateID, because
                    // that setter would throw now that the reference holds a value, and no
                    // separate TemplateID change event is raised. Example: moving from template A
                    // to B removes this row from A's tw_Occurrences, adds it to B's, and copies
                    // B.TemplateID into _TemplateID.
                    if (value != null) { value.tw_Occurrences.Add(this); _TemplateID = value.TemplateID; }
                    else _TemplateID = default(Guid?);
                    // Only the association name is reported as changed, and only after both
                    // collections and the key field have been updated.
                    SendPropertyChanged("tw_Template");
                }
            }
        }

        [Association(Name = "tw_SystemClass_tw_Occurrence", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_Occurrences.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // Follows the same sequence as tw_Template, but with an int key: assigning
                    // null resets _ParentSystemClassID to 0, and otherwise the field takes
                    // value.SystemClassID, because ThisKey ParentSystemClassID maps to OtherKey
                    // SystemClassID.
                    if (value != null) { value.tw_Occurrences.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        /// <summary>
        /// Raised on this row before the child's reference moves; there is no matching
        /// PropertyChanged on this side.
        /// </summary>
        private void attach_tw_ResourceJoinOccurrences(tw_ResourceJoinOccurrence entity) { SendPropertyChanging(); entity.tw_Occurrence = this; }
        private void detach_tw_ResourceJoinOccurrences(tw_ResourceJoinOccurrence entity) { SendPropertyChanging(); entity.tw_Occurrence = null; }

        private void attach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity) { SendPropertyChanging(); entity.tw_Occurrence = this; }
        private void detach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity) { SendPropertyChanging(); entity.tw_Occurrence = null; }

        private void attach_tw_VolunteerSignups(tw_VolunteerSignup entity) { SendPropertyChanging(); entity.tw_Occurrence = this; }
        private void detach_tw_VolunteerSignups(tw_VolunteerSignup entity) { SendPropertyChanging(); entity.tw_Occurrence = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Builds fresh arguments that carry the name on each call, unlike the shared, unnamed
        /// PropertyChanging arguments.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
