/*
 * Holds one payment row for LINQ to SQL and keeps it linked to eight child collections and to one
 * parent system class. Each scalar setter skips equal values, raises PropertyChanging before
 * writing the field and PropertyChanged after, so a listener sees the old state first. The child
 * collections are EntitySets whose attach and detach callbacks point each added or removed child
 * back at this payment. The tw_SystemClass setter keeps the parent's tw_Payments set and the
 * ParentSystemClassID key in step. Once that reference is loaded or assigned, the key must be
 * changed through the reference and not through the id.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Payment, the row that Payment reads and writes; one column for each
    /// DataField property of Payment.
    /// </summary>
    [Table(Name = "dbo.tw_Payment")]
    public partial class tw_Payment : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared argument object with no property name is reused for every PropertyChanging
        /// event, so raising it allocates nothing. Listeners learn only that something on this row
        /// is about to change, not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private string _PaymentType;
        private string _PaymentDate;
        private decimal _Amount;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private string _TransactionId;
        /// <summary>
        /// Each of these sets holds child rows whose PaymentID matches this row's PaymentID, as the
        /// Association attributes below declare.
        /// </summary>
        private EntitySet<tw_PaymentTypeCreditCard> _tw_PaymentTypeCreditCards;
        private EntitySet<tw_PaymentAppliedToInvoice> _tw_PaymentAppliedToInvoices;
        private EntitySet<tw_PaymentTypeOther> _tw_PaymentTypeOthers;
        private EntitySet<tw_PaymentTypeExternal> _tw_PaymentTypeExternals;
        private EntitySet<tw_PaymentTypeCheck> _tw_PaymentTypeChecks;
        private EntitySet<tw_PaymentTypeCash> _tw_PaymentTypeCashes;
        private EntitySet<tw_PaymentTypeAdjustment> _tw_PaymentTypeAdjustments;
        private EntitySet<tw_PaymentTypeAch> _tw_PaymentTypeAches;
        /// <summary>
        /// Starts with no value and is filled when the parent is loaded or assigned through
        /// tw_SystemClass. While it holds a value, the ParentSystemClassID setter refuses changes.
        /// </summary>
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        /// <summary>
        /// Each set is built with this row's attach and detach methods, so EntitySet calls them
        /// whenever a child is added or removed. Without them, a child added here would not point
        /// back at this payment.
        /// </summary>
        public tw_Payment()
        {
            _tw_PaymentTypeCreditCards = new EntitySet<tw_PaymentTypeCreditCard>(new Action<tw_PaymentTypeCreditCard>(attach_tw_PaymentTypeCreditCards), new Action<tw_PaymentTypeCreditCard>(detach_tw_PaymentTypeCreditCards));
            _tw_PaymentAppliedToInvoices = new EntitySet<tw_PaymentAppliedToInvoice>(new Action<tw_PaymentAppliedToInvoice>(attach_tw_PaymentAppliedToInvoices), new Action<tw_PaymentAppliedToInvoice>(detach_tw_PaymentAppliedToInvoices));
            _tw_PaymentTypeOthers = new EntitySet<tw_PaymentTypeOther>(new Action<tw_PaymentTypeOther>(attach_tw_PaymentTypeOthers), new Action<tw_PaymentTypeOther>(detach_tw_PaymentTypeOthers));
            _tw_PaymentTypeExternals = new EntitySet<tw_PaymentTypeExternal>(new Action<tw_PaymentTypeExternal>(attach_tw_PaymentTypeExternals), new Action<tw_PaymentTypeExternal>(detach_tw_PaymentTypeExternals));
            _tw_PaymentTypeChecks = new EntitySet<tw_PaymentTypeCheck>(new Action<tw_PaymentTypeCheck>(attach_tw_PaymentTypeChecks), new Action<tw_PaymentTypeCheck>(detach_tw_PaymentTypeChecks));
            _tw_PaymentTypeCashes = new EntitySet<tw_PaymentTypeCash>(new Action<tw_PaymentTypeCash>(attach_tw_PaymentTypeCashes), new Action<tw_PaymentTypeCash>(detach_tw_PaymentTypeCashes));
            _tw_PaymentTypeAdjustments = new EntitySet<tw_PaymentTypeAdjustment>(new Action<tw_PaymentTypeAdjustment>(attach_tw_PaymentTypeAdjustments), new Action<tw_PaymentTypeAdjustment>(detach_tw_PaymentTypeAdjustments));
            _tw_PaymentTypeAches = new EntitySet<tw_PaymentTypeAch>(new Action<tw_PaymentTypeAch>(attach_tw_PaymentTypeAches), new Action<tw_PaymentTypeAch>(detach_tw_PaymentTypeAches));
            // The reference starts with no loaded or assigned value, which is what lets
            // ParentSystemClassID be set freely on a new object.
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        /// <summary>
        /// Primary key, and the ThisKey of all eight child associations below.
        /// </summary>
        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// Changing the id throws ForeignKeyReferenceAlreadyHasValueException once tw_SystemClass
        /// has been loaded or assigned, since the id and the reference would then disagree. On such
        /// a row, assign tw_SystemClass instead, which writes this field directly. An equal value
        /// returns before the check, so setting the same id again never throws.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        /// <summary>
        /// CanBeNull = false marks the column as not nullable to the mapper; the setter itself does
        /// not reject null.
        /// </summary>
        [Column(Storage = "_PaymentType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string PaymentType
        { get { return _PaymentType; } set { if (_PaymentType != value) { SendPropertyChanging(); _PaymentType = value; SendPropertyChanged("PaymentType"); } } }

        /// <summary>
        /// The date is kept as text exactly as given; nothing in this class parses or checks it.
        /// </summary>
        [Column(Storage = "_PaymentDate", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string PaymentDate
        { get { return _PaymentDate; } set { if (_PaymentDate != value) { SendPropertyChanging(); _PaymentDate = value; SendPropertyChanged("PaymentDate"); } } }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so changing 10.0 to 10.00 counts as equal and
        /// raises no events.
        /// </summary>
        [Column(Storage = "_Amount", DbType = "Money NOT NULL")]
        public decimal Amount
        { get { return _Amount; } set { if (_Amount != value) { SendPropertyChanging(); _Amount = value; SendPropertyChanged("Amount"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// Comparing Guid? values with != treats null and a value as different, so clearing an
        /// audit id raises both events.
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

        [Column(Storage = "_TransactionId", DbType = "NVarChar(100)")]
        public string TransactionId
        { get { return _TransactionId; } set { if (_TransactionId != value) { SendPropertyChanging(); _TransactionId = value; SendPropertyChanged("TransactionId"); } } }

        /// <summary>
        /// Assigning a collection goes through Assign rather than replacing the field, so the set
        /// keeps its attach and detach callbacks for every child moved in or out.
        /// </summary>
        [Association(Name = "tw_Payment_tw_PaymentTypeCreditCard", Storage = "_tw_PaymentTypeCreditCards", ThisKey = "PaymentID", OtherKey = "PaymentID")]
        public EntitySet<tw_PaymentTypeCreditCard> tw_PaymentTypeCreditCards
        { get { return _tw_PaymentTypeCreditCards; } set { _tw_PaymentTypeCreditCards.Assign(value); } }

        /// <summary>
        /// The children here are tw_PaymentAppliedToInvoice rows. Their tw_Payment setter adds them
        /// to this set and copies this PaymentID into their own key.
        /// </summary>
        [Association(Name = "tw_Payment_tw_PaymentAppliedToInvoice", Storage = "_tw_PaymentAppliedToInvoices", ThisKey = "PaymentID", OtherKey = "PaymentID")]
        public EntitySet<tw_PaymentAppliedToInvoice> tw_PaymentAppliedToInvoices
        { get { return _tw_PaymentAppliedToInvoices; } set { _tw_PaymentAppliedToInvoices.Assign(value); } }

        [Association(Name = "tw_Payment_tw_PaymentTypeOther", Storage = "_tw_PaymentTypeOthers", ThisKey = "PaymentID", OtherKey = "PaymentID")]
        public EntitySet<tw_PaymentTypeOther> tw_PaymentTypeOthers
        { get { return _tw_PaymentTypeOthers; } set { _tw_PaymentTypeOthers.Assign(value); } }

        [Association(Name = "tw_Payment_tw_PaymentTypeExternal", Storage = "_tw_PaymentTypeExternals", ThisKey = "PaymentID", OtherKey = "PaymentID")]
        public EntitySet<tw_PaymentTypeExternal> tw_PaymentTypeExternals
        { get { return _tw_PaymentTypeExternals; } set { _tw_PaymentTypeExternals.Assign(value); } }

        [Association(Name = "tw_Payment_tw_PaymentTypeCheck", Storage = "_tw_PaymentTypeChecks", ThisKey = "PaymentID", OtherKey = "PaymentID")]
        public EntitySet<tw_PaymentTypeCheck> tw_PaymentTypeChecks
        { get { return _tw_PaymentTypeChecks; } set { _tw_PaymentTypeChecks.Assign(value); } }

        [Association(Name = "tw_Payment_tw_PaymentTypeCash", Storage = "_tw_PaymentTypeCashes", ThisKey = "PaymentID", OtherKey = "PaymentID")]
        public EntitySet<tw_PaymentTypeCash> tw_PaymentTypeCashes
        { get { return _tw_PaymentTypeCashes; } set { _tw_PaymentTypeCashes.Assign(value); } }

        [Association(Name = "tw_Payment_tw_PaymentTypeAdjustment", Storage = "_tw_PaymentTypeAdjustments", ThisKey = "PaymentID", OtherKey = "PaymentID")]
        public EntitySet<tw_PaymentTypeAdjustment> tw_PaymentTypeAdjustments
        { get { return _tw_PaymentTypeAdjustments; } set { _tw_PaymentTypeAdjustments.Assign(value); } }

        [Association(Name = "tw_Payment_tw_PaymentTypeAch", Storage = "_tw_PaymentTypeAches", ThisKey = "PaymentID", OtherKey = "PaymentID")]
        public EntitySet<tw_PaymentTypeAch> tw_PaymentTypeAches
        { get { return _tw_PaymentTypeAches; } set { _tw_PaymentTypeAches.Assign(value); } }

        /// <summary>
        /// IsForeignKey marks this row as the dependent side: ParentSystemClassID holds the
        /// parent's SystemClassID.
        /// </summary>
        [Association(Name = "tw_SystemClass_tw_Payment", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                // The old parent is read first so it can be unlinked after the reference is
                // cleared.
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                // Assigning the same parent again does nothing once the reference holds a value.
                // On a reference never loaded or assigned, even assigning null runs the body and
                // sets ParentSystemClassID to 0.
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before the old parent's set is updated, so any
                    // callback that Remove triggers sees no parent here.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_Payments.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // The row is added to the new parent's set only after the reference points at
                    // that parent. The id is copied straight into the field to bypass the
                    // ParentSystemClassID setter, which would throw now that a value is assigned.
                    // For example, a parent with SystemClassID 7 leaves ParentSystemClassID at 7,
                    // and assigning null afterwards leaves it at 0.
                    if (value != null) { value.tw_Payments.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        /// <summary>
        /// Runs when a child is added to tw_PaymentTypeCreditCards. It raises PropertyChanging
        /// first, because this row's children are changing, then points the child's tw_Payment at
        /// this row.
        /// </summary>
        private void attach_tw_PaymentTypeCreditCards(tw_PaymentTypeCreditCard entity) { SendPropertyChanging(); entity.tw_Payment = this; }
        /// <summary>
        /// Runs on removal; setting the child's tw_Payment to null unlinks it from this payment.
        /// </summary>
        private void detach_tw_PaymentTypeCreditCards(tw_PaymentTypeCreditCard entity) { SendPropertyChanging(); entity.tw_Payment = null; }

        /// <summary>
        /// For invoice applications, the child's tw_Payment setter shown in its own class stores
        /// this row and copies PaymentID into the child's key. On detach, the same setter resets
        /// that key to its default.
        /// </summary>
        private void attach_tw_PaymentAppliedToInvoices(tw_PaymentAppliedToInvoice entity) { SendPropertyChanging(); entity.tw_Payment = this; }
        private void detach_tw_PaymentAppliedToInvoices(tw_PaymentAppliedToInvoice entity) { SendPropertyChanging(); entity.tw_Payment = null; }

        /// <summary>
        /// The remaining pairs repeat the same attach and detach pattern for the other payment-type
        /// sets.
        /// </summary>
        private void attach_tw_PaymentTypeOthers(tw_PaymentTypeOther entity) { SendPropertyChanging(); entity.tw_Payment = this; }
        private void detach_tw_PaymentTypeOthers(tw_PaymentTypeOther entity) { SendPropertyChanging(); entity.tw_Payment = null; }

        private void attach_tw_PaymentTypeExternals(tw_PaymentTypeExternal entity) { SendPropertyChanging(); entity.tw_Payment = this; }
        private void detach_tw_PaymentTypeExternals(tw_PaymentTypeExternal entity) { SendPropertyChanging(); entity.tw_Payment = null; }

        private void attach_tw_PaymentTypeChecks(tw_PaymentTypeCheck entity) { SendPropertyChanging(); entity.tw_Payment = this; }
        private void detach_tw_PaymentTypeChecks(tw_PaymentTypeCheck entity) { SendPropertyChanging(); entity.tw_Payment = null; }

        private void attach_tw_PaymentTypeCashes(tw_PaymentTypeCash entity) { SendPropertyChanging(); entity.tw_Payment = this; }
        private void detach_tw_PaymentTypeCashes(tw_PaymentTypeCash entity) { SendPropertyChanging(); entity.tw_Payment = null; }

        private void attach_tw_PaymentTypeAdjustments(tw_PaymentTypeAdjustment entity) { SendPropertyChanging(); entity.tw_Payment = this; }
        private void detach_tw_PaymentTypeAdjustments(tw_PaymentTypeAdjustment entity) { SendPropertyChanging(); entity.tw_Payment = null; }

        private void attach_tw_PaymentTypeAches(tw_PaymentTypeAch entity) { SendPropertyChanging(); entity.tw_Payment = this; }
        private void detach_tw_PaymentTypeAches(tw_PaymentTypeAch entity) { SendPropertyChanging(); entity.tw_Payment = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before every field write or child change, so a listener can record the row's
        /// state before it changes. It is raised only when someone has subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after the write with the property's name. A new argument object is made each time
        /// because the name differs from call to call.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
