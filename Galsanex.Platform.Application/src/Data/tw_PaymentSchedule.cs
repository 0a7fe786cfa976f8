/*
 * Holds one scheduled amount due on an invoice as a LINQ to SQL row with a single parent reference
 * to tw_Invoice. Until that reference is loaded or assigned, InvoiceID can be set directly. After
 * that, the tw_Invoice setter owns the key and keeps the invoice's tw_PaymentSchedules set in
 * step. The due date and last-reminded date are kept as text. Every setter raises PropertyChanging
 * before the write and PropertyChanged after, and skips equal values.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentSchedule, the row that PaymentSchedule reads and writes; one column for each
    /// DataField property of PaymentSchedule.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentSchedule")]
    public partial class tw_PaymentSchedule : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentScheduleID;
        private Guid _InvoiceID;
        private string _PaymentDueDate;
        private int _NotifyDaysBefore;
        private decimal _AmountDue;
        private string _Note;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private string _LastRemindedDate;
        /// <summary>
        /// Starts with no loaded or assigned value; the InvoiceID setter relies on this to accept a
        /// direct id.
        /// </summary>
        private EntityRef<tw_Invoice> _tw_Invoice;

        public tw_PaymentSchedule()
        {
            _tw_Invoice = default(EntityRef<tw_Invoice>);
        }

        [Column(Storage = "_PaymentScheduleID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentScheduleID
        { get { return _PaymentScheduleID; } set { if (_PaymentScheduleID != value) { SendPropertyChanging(); _PaymentScheduleID = value; SendPropertyChanged("PaymentScheduleID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Invoice is loaded or
        /// assigned. An equal value returns before the check, so setting the same id again is
        /// harmless.
        /// </summary>
        [Column(Storage = "_InvoiceID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid InvoiceID
        { get { return _InvoiceID; } set { if (_InvoiceID != value) { if (_tw_Invoice.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _InvoiceID = value; SendPropertyChanged("InvoiceID"); } } }

        /// <summary>
        /// The due date is text as given; nothing here parses or validates it.
        /// </summary>
        [Column(Storage = "_PaymentDueDate", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string PaymentDueDate
        { get { return _PaymentDueDate; } set { if (_PaymentDueDate != value) { SendPropertyChanging(); _PaymentDueDate = value; SendPropertyChanged("PaymentDueDate"); } } }

        /// <summary>
        /// A plain int with no range check here, so zero or negative values pass through unchanged.
        /// </summary>
        [Column(Storage = "_NotifyDaysBefore", DbType = "Int NOT NULL")]
        public int NotifyDaysBefore
        { get { return _NotifyDaysBefore; } set { if (_NotifyDaysBefore != value) { SendPropertyChanging(); _NotifyDaysBefore = value; SendPropertyChanged("NotifyDaysBefore"); } } }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so 25.5 and 25.50 count as the same amount and
        /// raise no events.
        /// </summary>
        [Column(Storage = "_AmountDue", DbType = "Money NOT NULL")]
        public decimal AmountDue
        { get { return _AmountDue; } set { if (_AmountDue != value) { SendPropertyChanging(); _AmountDue = value; SendPropertyChanged("AmountDue"); } } }

        [Column(Storage = "_Note", DbType = "NVarChar(200)")]
        public string Note
        { get { return _Note; } set { if (_Note != value) { SendPropertyChanging(); _Note = value; SendPropertyChanged("Note"); } } }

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
        /// Nullable text of up to 50 characters, kept as given with no date parsing.
        /// </summary>
        [Column(Storage = "_LastRemindedDate", DbType = "NVarChar(50)")]
        public string LastRemindedDate
        { get { return _LastRemindedDate; } set { if (_LastRemindedDate != value) { SendPropertyChanging(); _LastRemindedDate = value; SendPropertyChanged("LastRemindedDate"); } } }

        [Association(Name = "tw_Invoice_tw_PaymentSchedule", Storage = "_tw_Invoice", ThisKey = "InvoiceID", OtherKey = "InvoiceID", IsForeignKey = true)]
        public tw_Invoice tw_Invoice
        {
            get { return _tw_Invoice.Entity; }
            set
            {
                tw_Invoice previousValue = _tw_Invoice.Entity;
                // Assigning the same invoice is ignored only once the reference holds a value. On
                // a fresh row, even assigning null runs the body.
                if (previousValue != value || _tw_Invoice.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before the old invoice's set is updated, so any
                    // callback that Remove triggers sees no invoice here.
                    if (previousValue != null) { _tw_Invoice.Entity = null; previousValue.tw_PaymentSchedules.Remove(this); }
                    _tw_Invoice.Entity = value;
                    // The row is added to the new invoice's set only after the reference is set,
                    // and the key is written to the field so the throwing InvoiceID setter is
                    // bypassed. For example, assigning an invoice puts this row in its
                    // tw_PaymentSchedules and copies its InvoiceID here. Assigning null afterwards
                    // removes the row from that set and resets the key to its default.
                    if (value != null) { value.tw_PaymentSchedules.Add(this); _InvoiceID = value.InvoiceID; }
                    else _InvoiceID = default(Guid);
                    SendPropertyChanged("tw_Invoice");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each write, and only when a listener is attached, using the shared
        /// argument that names no property.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after each write with the property's name, so a listener can tell which value
        /// changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
