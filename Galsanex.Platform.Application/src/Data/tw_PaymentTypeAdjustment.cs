/*
 * Holds one adjustment to a payment for LINQ to SQL: an amount, an optional approving person,
 * free-text approver, reason and comments, and audit stamps. The row is linked to a tw_Payment
 * through PaymentID and optionally to a tw_Person through ApprovedByPersonID. Each column setter
 * compares first and, only on a real change, raises PropertyChanging, stores the field and raises
 * PropertyChanged with its name. Each of the two associations owns its key once its reference is
 * loaded or assigned. Each association setter also adds this row to, or removes it from, the
 * matching tw_PaymentTypeAdjustments collection on the other side.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentTypeAdjustment, the row that PaymentTypeAdjustment reads and writes; one column for each
    /// DataField property of PaymentTypeAdjustment.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentTypeAdjustment")]
    public partial class tw_PaymentTypeAdjustment : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// The single shared args object has an empty property name, so PropertyChanging never
        /// tells which of the columns is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentTypeAdjustmentID;
        private Guid _PaymentID;
        private decimal _AdjustmentAmount;
        private Guid? _ApprovedByPersonID;
        private string _ApprovedByOther;
        private string _Reason;
        private string _Comments;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// This reference tracks the approving person, and the one below tracks the payment. Each
        /// starts empty, and each blocks direct writes to its key once loaded or assigned.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person;
        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeAdjustment()
        {
            _tw_Person = default(EntityRef<tw_Person>);
            _tw_Payment = default(EntityRef<tw_Payment>);
        }

        /// <summary>
        /// No database generation is declared for this key, so it must be set before insert.
        /// </summary>
        [Column(Storage = "_PaymentTypeAdjustmentID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentTypeAdjustmentID
        { get { return _PaymentTypeAdjustmentID; } set { if (_PaymentTypeAdjustmentID != value) { SendPropertyChanging(); _PaymentTypeAdjustmentID = value; SendPropertyChanged("PaymentTypeAdjustmentID"); } } }

        /// <summary>
        /// When tw_Payment is already loaded or assigned and the value differs, this throws
        /// ForeignKeyReferenceAlreadyHasValueException. The key then changes only through the
        /// tw_Payment setter.
        /// </summary>
        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { if (_tw_Payment.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        /// <summary>
        /// There is no sign or range check here; any decimal is stored. An equal value with
        /// different scale, such as 5.0 over 5.00, raises no events.
        /// </summary>
        [Column(Storage = "_AdjustmentAmount", DbType = "Money NOT NULL")]
        public decimal AdjustmentAmount
        { get { return _AdjustmentAmount; } set { if (_AdjustmentAmount != value) { SendPropertyChanging(); _AdjustmentAmount = value; SendPropertyChanged("AdjustmentAmount"); } } }

        /// <summary>
        /// This key is nullable, matching the optional person link. Like PaymentID, it throws once
        /// tw_Person is loaded or assigned and a different value arrives.
        /// </summary>
        [Column(Storage = "_ApprovedByPersonID", DbType = "UniqueIdentifier")]
        public Guid? ApprovedByPersonID
        { get { return _ApprovedByPersonID; } set { if (_ApprovedByPersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ApprovedByPersonID = value; SendPropertyChanged("ApprovedByPersonID"); } } }

        /// <summary>
        /// ApprovedByOther, Reason and Comments are unbounded nullable text. These setters do not
        /// relate them to ApprovedByPersonID.
        /// </summary>
        [Column(Storage = "_ApprovedByOther", DbType = "NVarChar(MAX)")]
        public string ApprovedByOther
        { get { return _ApprovedByOther; } set { if (_ApprovedByOther != value) { SendPropertyChanging(); _ApprovedByOther = value; SendPropertyChanged("ApprovedByOther"); } } }

        [Column(Storage = "_Reason", DbType = "NVarChar(MAX)")]
        public string Reason
        { get { return _Reason; } set { if (_Reason != value) { SendPropertyChanging(); _Reason = value; SendPropertyChanged("Reason"); } } }

        [Column(Storage = "_Comments", DbType = "NVarChar(MAX)")]
        public string Comments
        { get { return _Comments; } set { if (_Comments != value) { SendPropertyChanging(); _Comments = value; SendPropertyChanged("Comments"); } } }

        /// <summary>
        /// This class sets no audit field itself. Created and Modified default to DateTime.MinValue
        /// if never assigned.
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

        /// <summary>
        /// This association maps ApprovedByPersonID to PersonID on tw_Person.
        /// </summary>
        [Association(Name = "tw_Person_tw_PaymentTypeAdjustment", Storage = "_tw_Person", ThisKey = "ApprovedByPersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // The guard passes on a real change, or whenever the reference has not yet been
                // loaded or assigned.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before Remove stops a call back into this setter from
                    // acting again, since it would see null replacing null.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_PaymentTypeAdjustments.Remove(this); }
                    _tw_Person.Entity = value;
                    // Assigning null stores null in ApprovedByPersonID, because the default of
                    // Guid? is null. The tw_Payment setter below instead writes an empty Guid into
                    // its non-nullable key.
                    if (value != null) { value.tw_PaymentTypeAdjustments.Add(this); _ApprovedByPersonID = value.PersonID; }
                    else _ApprovedByPersonID = default(Guid?);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        /// <summary>
        /// This association maps PaymentID to the payment's PaymentID, and the same adjustment row
        /// sits in that payment's tw_PaymentTypeAdjustments.
        /// </summary>
        [Association(Name = "tw_Payment_tw_PaymentTypeAdjustment", Storage = "_tw_Payment", ThisKey = "PaymentID", OtherKey = "PaymentID", IsForeignKey = true)]
        public tw_Payment tw_Payment
        {
            get { return _tw_Payment.Entity; }
            set
            {
                tw_Payment previousValue = _tw_Payment.Entity;
                if (previousValue != value || _tw_Payment.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Payment.Entity = null; previousValue.tw_PaymentTypeAdjustments.Remove(this); }
                    _tw_Payment.Entity = value;
                    // The new payment's key is copied after the row joins its collection, so
                    // PaymentID follows the assigned payment.
                    if (value != null) { value.tw_PaymentTypeAdjustments.Add(this); _PaymentID = value.PaymentID; }
                    else _PaymentID = default(Guid);
                    SendPropertyChanged("tw_Payment");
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
