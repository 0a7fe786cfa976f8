/*
 * Holds one subscription row for LINQ to SQL: a recurring amount with interval units, length,
 * total occurrences, start and cancel dates kept as text, a completion flag and audit stamps. The
 * row points to its owner through ParentID and to a tw_SystemClass through ParentSystemClassID.
 * Every column setter runs in the same order: return if the value is unchanged, raise
 * PropertyChanging, store the field, then raise PropertyChanged with the property name. This order
 * lets a change tracker see the row before and after each edit. Once the tw_SystemClass reference
 * has been loaded or assigned, that association controls ParentSystemClassID, and the key can no
 * longer be written directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentSubscription, the row that PaymentSubscription reads and writes; one column for each
    /// DataField property of PaymentSubscription.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentSubscription")]
    public partial class tw_PaymentSubscription : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// This one shared instance carries an empty property name and is passed on every
        /// PropertyChanging raise. Listeners therefore learn that some column is about to change
        /// but not which one; PropertyChanged carries the name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentSubscriptionID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private string _SubscriptionId;
        private string _CustomerProfileId;
        private string _StartDate;
        private decimal _Amount;
        private string _IntervalUnits;
        private int _Length;
        private int _TotalOccurrences;
        private string _CanceledDate;
        private bool _Complete;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Starts with nothing loaded or assigned. HasLoadedOrAssignedValue becomes true on load or
        /// assignment, and from then on the ParentSystemClassID setter refuses new values.
        /// </summary>
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_PaymentSubscription()
        {
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        /// <summary>
        /// The primary key has no IsDbGenerated flag, so the caller must supply a value before the
        /// row is inserted.
        /// </summary>
        [Column(Storage = "_PaymentSubscriptionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentSubscriptionID
        { get { return _PaymentSubscriptionID; } set { if (_PaymentSubscriptionID != value) { SendPropertyChanging(); _PaymentSubscriptionID = value; SendPropertyChanged("PaymentSubscriptionID"); } } }

        /// <summary>
        /// This class maps no association on ParentID, so this raw key is the only link to the
        /// owner it names.
        /// </summary>
        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// If the value differs and tw_SystemClass is already loaded or assigned, this throws
        /// ForeignKeyReferenceAlreadyHasValueException before any event fires. In that state,
        /// assign tw_SystemClass instead; its setter copies SystemClassID into this field.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        /// <summary>
        /// CanBeNull = false matches the NOT NULL column. This setter still stores null without
        /// complaint, because it only compares and assigns.
        /// </summary>
        [Column(Storage = "_SubscriptionId", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string SubscriptionId
        { get { return _SubscriptionId; } set { if (_SubscriptionId != value) { SendPropertyChanging(); _SubscriptionId = value; SendPropertyChanged("SubscriptionId"); } } }

        [Column(Storage = "_CustomerProfileId", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string CustomerProfileId
        { get { return _CustomerProfileId; } set { if (_CustomerProfileId != value) { SendPropertyChanging(); _CustomerProfileId = value; SendPropertyChanged("CustomerProfileId"); } } }

        /// <summary>
        /// The start date is plain text of up to 50 characters. Nothing here parses or checks its
        /// format, so every reader must convert it.
        /// </summary>
        [Column(Storage = "_StartDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string StartDate
        { get { return _StartDate; } set { if (_StartDate != value) { SendPropertyChanging(); _StartDate = value; SendPropertyChanged("StartDate"); } } }

        /// <summary>
        /// Decimal != ignores scale, so writing 10.00 over 10.0 counts as no change and raises no
        /// events.
        /// </summary>
        [Column(Storage = "_Amount", DbType = "Money NOT NULL")]
        public decimal Amount
        { get { return _Amount; } set { if (_Amount != value) { SendPropertyChanging(); _Amount = value; SendPropertyChanged("Amount"); } } }

        [Column(Storage = "_IntervalUnits", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string IntervalUnits
        { get { return _IntervalUnits; } set { if (_IntervalUnits != value) { SendPropertyChanging(); _IntervalUnits = value; SendPropertyChanged("IntervalUnits"); } } }

        /// <summary>
        /// No range check: zero or negative values are stored as given, and the same holds for
        /// TotalOccurrences.
        /// </summary>
        [Column(Storage = "_Length", DbType = "Int NOT NULL")]
        public int Length
        { get { return _Length; } set { if (_Length != value) { SendPropertyChanging(); _Length = value; SendPropertyChanged("Length"); } } }

        [Column(Storage = "_TotalOccurrences", DbType = "Int NOT NULL")]
        public int TotalOccurrences
        { get { return _TotalOccurrences; } set { if (_TotalOccurrences != value) { SendPropertyChanging(); _TotalOccurrences = value; SendPropertyChanged("TotalOccurrences"); } } }

        /// <summary>
        /// Unlike StartDate, this text column allows null, and assigning null to a null field
        /// raises nothing.
        /// </summary>
        [Column(Storage = "_CanceledDate", DbType = "NVarChar(50)")]
        public string CanceledDate
        { get { return _CanceledDate; } set { if (_CanceledDate != value) { SendPropertyChanging(); _CanceledDate = value; SendPropertyChanged("CanceledDate"); } } }

        [Column(Storage = "_Complete", DbType = "Bit NOT NULL")]
        public bool Complete
        { get { return _Complete; } set { if (_Complete != value) { SendPropertyChanging(); _Complete = value; SendPropertyChanged("Complete"); } } }

        /// <summary>
        /// Nothing in this class stamps Created or Modified. If the caller never sets Created, the
        /// field keeps DateTime.MinValue.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// != on Guid? is lifted. Null to null is no change, while null to any Guid or back counts
        /// as a change and raises both events.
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
        /// The association is keyed from ParentSystemClassID to SystemClassID. Its setter keeps
        /// three things in step: this reference, the other side's tw_PaymentSubscriptions
        /// collection, and the key field.
        /// </summary>
        [Association(Name = "tw_SystemClass_tw_PaymentSubscription", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                // The HasLoadedOrAssignedValue test means that assigning null to a never-touched
                // reference still runs, marks it assigned and sets the key to 0.
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove. If Remove calls back into this
                    // setter with null, it finds previous and new both null on an assigned
                    // reference, so it stops instead of looping.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_PaymentSubscriptions.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // The key is copied from the new class, so ParentSystemClassID always follows
                    // the entity assigned here.
                    if (value != null) { value.tw_PaymentSubscriptions.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is called before a field changes. With no subscribers, it does nothing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// This allocates new event args on each call, carrying the property name that has just
        /// changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
