/*
 * Holds one row of dbo.tw_RecurrenceRule and links it two ways: upward to a tw_SystemClass through
 * the ParentSystemClassID key, and downward to the tw_ActivityTimeSlot rows that carry its
 * RecurrenceRuleID. Column setters raise PropertyChanging before a real change and PropertyChanged
 * after it, which lets a DataContext track edits. The key and the tw_SystemClass reference are
 * kept in step. Assigning the reference rewrites the key and registers this rule in the class's
 * tw_RecurrenceRules set. Writing the key directly is refused once the reference has been loaded
 * or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_RecurrenceRule, the row that RecurrenceRule reads and writes; one column for each
    /// DataField property of RecurrenceRule.
    /// </summary>
    [Table(Name = "dbo.tw_RecurrenceRule")]
    public partial class tw_RecurrenceRule : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every PropertyChanging event of every instance; it carries no property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _RecurrenceRuleID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private DateTime _BeginDate;
        private int _BeginTime;
        private int _EndTime;
        private DateTime? _UntilDateTime;
        private int? _Duration;
        private string _Frequency;
        private int? _Count;
        private int? _Interval;
        private string _ByDay;
        private string _ByMonth;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_ActivityTimeSlot> _tw_ActivityTimeSlots;
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_RecurrenceRule()
        {
            // The callbacks make tw_ActivityTimeSlots.Add and Remove set or clear each slot's
            // tw_RecurrenceRule reference.
            _tw_ActivityTimeSlots = new EntitySet<tw_ActivityTimeSlot>(new Action<tw_ActivityTimeSlot>(attach_tw_ActivityTimeSlots), new Action<tw_ActivityTimeSlot>(detach_tw_ActivityTimeSlots));
            // The reference starts with no loaded or assigned value. That state lets
            // ParentSystemClassID be written freely, and it makes the first tw_SystemClass
            // assignment run even when null is assigned.
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage = "_RecurrenceRuleID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid RecurrenceRuleID
        { get { return _RecurrenceRuleID; } set { if (_RecurrenceRuleID != value) { SendPropertyChanging(); _RecurrenceRuleID = value; SendPropertyChanged("RecurrenceRuleID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// Once tw_SystemClass has been loaded or assigned, changing this key throws
        /// ForeignKeyReferenceAlreadyHasValueException; assign tw_SystemClass instead, which
        /// updates the key itself. Writing the value already held does not throw, because the
        /// equality test comes first.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_BeginDate", DbType = "DateTime NOT NULL")]
        public DateTime BeginDate
        { get { return _BeginDate; } set { if (_BeginDate != value) { SendPropertyChanging(); _BeginDate = value; SendPropertyChanged("BeginDate"); } } }

        /// <summary>
        /// BeginTime and EndTime are plain ints with no check between them, so nothing here keeps
        /// one after the other.
        /// </summary>
        [Column(Storage = "_BeginTime", DbType = "Int NOT NULL")]
        public int BeginTime
        { get { return _BeginTime; } set { if (_BeginTime != value) { SendPropertyChanging(); _BeginTime = value; SendPropertyChanged("BeginTime"); } } }

        [Column(Storage = "_EndTime", DbType = "Int NOT NULL")]
        public int EndTime
        { get { return _EndTime; } set { if (_EndTime != value) { SendPropertyChanging(); _EndTime = value; SendPropertyChanged("EndTime"); } } }

        /// <summary>
        /// UntilDateTime, Duration, Count and Interval are nullable columns. Setting null when the
        /// field is already null compares equal and raises no events.
        /// </summary>
        [Column(Storage = "_UntilDateTime", DbType = "DateTime")]
        public DateTime? UntilDateTime
        { get { return _UntilDateTime; } set { if (_UntilDateTime != value) { SendPropertyChanging(); _UntilDateTime = value; SendPropertyChanged("UntilDateTime"); } } }

        [Column(Storage = "_Duration", DbType = "Int")]
        public int? Duration
        { get { return _Duration; } set { if (_Duration != value) { SendPropertyChanging(); _Duration = value; SendPropertyChanged("Duration"); } } }

        /// <summary>
        /// The table limits Frequency to 50 characters and forbids NULL, but the setter checks
        /// neither.
        /// </summary>
        [Column(Storage = "_Frequency", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Frequency
        { get { return _Frequency; } set { if (_Frequency != value) { SendPropertyChanging(); _Frequency = value; SendPropertyChanged("Frequency"); } } }

        [Column(Storage = "_Count", DbType = "Int")]
        public int? Count
        { get { return _Count; } set { if (_Count != value) { SendPropertyChanging(); _Count = value; SendPropertyChanged("Count"); } } }

        [Column(Storage = "_Interval", DbType = "Int")]
        public int? Interval
        { get { return _Interval; } set { if (_Interval != value) { SendPropertyChanging(); _Interval = value; SendPropertyChanged("Interval"); } } }

        [Column(Storage = "_ByDay", DbType = "NVarChar(MAX)")]
        public string ByDay
        { get { return _ByDay; } set { if (_ByDay != value) { SendPropertyChanging(); _ByDay = value; SendPropertyChanged("ByDay"); } } }

        [Column(Storage = "_ByMonth", DbType = "NVarChar(MAX)")]
        public string ByMonth
        { get { return _ByMonth; } set { if (_ByMonth != value) { SendPropertyChanging(); _ByMonth = value; SendPropertyChanged("ByMonth"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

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

        /// <summary>
        /// Assign copies the items into the existing set instead of swapping the field, so the
        /// attach and detach callbacks stay wired.
        /// </summary>
        [Association(Name = "tw_RecurrenceRule_tw_ActivityTimeSlot", Storage = "_tw_ActivityTimeSlots", ThisKey = "RecurrenceRuleID", OtherKey = "RecurrenceRuleID")]
        public EntitySet<tw_ActivityTimeSlot> tw_ActivityTimeSlots
        { get { return _tw_ActivityTimeSlots; } set { _tw_ActivityTimeSlots.Assign(value); } }

        [Association(Name = "tw_SystemClass_tw_RecurrenceRule", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                // The old class is captured before anything changes so that this rule can be taken
                // out of that class's set below.
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                // Runs when the class really changes, or when the reference has never been loaded
                // or assigned. In the second case even assigning null goes through: it marks the
                // reference as assigned and resets ParentSystemClassID to 0.
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove, so if removing from the old set
                    // leads back into this setter with null, the check above finds nothing to
                    // change. Moving from class A to class B therefore empties the reference,
                    // drops this rule from A.tw_RecurrenceRules, and then adds it to B's.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_RecurrenceRules.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // The backing field is written instead of the ParentSystemClassID property,
                    // whose guard would throw now that the reference holds a value; the key copies
                    // value.SystemClassID.
                    if (value != null) { value.tw_RecurrenceRules.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        /// <summary>
        /// Raises only PropertyChanging here before pointing the slot at this rule; detach clears
        /// the slot's reference the same way.
        /// </summary>
        private void attach_tw_ActivityTimeSlots(tw_ActivityTimeSlot entity) { SendPropertyChanging(); entity.tw_RecurrenceRule = this; }
        private void detach_tw_ActivityTimeSlots(tw_ActivityTimeSlot entity) { SendPropertyChanging(); entity.tw_RecurrenceRule = null; }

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
