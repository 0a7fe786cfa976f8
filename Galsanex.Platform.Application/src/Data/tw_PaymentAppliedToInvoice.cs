/*
 * Records how much of one payment is applied to one invoice, as a LINQ to SQL row with two parent
 * references. Its InvoiceID and PaymentID keys are locked once the matching reference holds a
 * value. From then on, the tw_Invoice and tw_Payment setters write those keys and keep both
 * parents' tw_PaymentAppliedToInvoices sets in step. Every scalar setter skips equal values and
 * raises PropertyChanging before the write and PropertyChanged after.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentAppliedToInvoice, the row that PaymentAppliedToInvoice reads and writes; one column for each
    /// DataField property of PaymentAppliedToInvoice.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentAppliedToInvoice")]
    public partial class tw_PaymentAppliedToInvoice : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentAppliedToInvoiceID;
        private Guid _InvoiceID;
        private Guid _PaymentID;
        private decimal _Amount;
        private string _Note;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Both references start with no loaded or assigned value, so the two id setters work
        /// freely until a parent is set.
        /// </summary>
        private EntityRef<tw_Invoice> _tw_Invoice;
        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentAppliedToInvoice()
        {
            _tw_Invoice = default(EntityRef<tw_Invoice>);
            _tw_Payment = default(EntityRef<tw_Payment>);
        }

        [Column(Storage = "_PaymentAppliedToInvoiceID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentAppliedToInvoiceID
        { get { return _PaymentAppliedToInvoiceID; } set { if (_PaymentAppliedToInvoiceID != value) { SendPropertyChanging(); _PaymentAppliedToInvoiceID = value; SendPropertyChanged("PaymentAppliedToInvoiceID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException if tw_Invoice is already loaded or
        /// assigned; an equal value returns before the check.
        /// </summary>
        [Column(Storage = "_InvoiceID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid InvoiceID
        { get { return _InvoiceID; } set { if (_InvoiceID != value) { if (_tw_Invoice.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _InvoiceID = value; SendPropertyChanged("InvoiceID"); } } }

        /// <summary>
        /// The same rule applies against tw_Payment: once a payment is set, move the row by
        /// assigning tw_Payment, not PaymentID.
        /// </summary>
        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { if (_tw_Payment.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        /// <summary>
        /// The part of the payment applied to this invoice; nothing here checks it against the
        /// payment's own Amount.
        /// </summary>
        [Column(Storage = "_Amount", DbType = "Money NOT NULL")]
        public decimal Amount
        { get { return _Amount; } set { if (_Amount != value) { SendPropertyChanging(); _Amount = value; SendPropertyChanged("Amount"); } } }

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

        [Association(Name = "tw_Invoice_tw_PaymentAppliedToInvoice", Storage = "_tw_Invoice", ThisKey = "InvoiceID", OtherKey = "InvoiceID", IsForeignKey = true)]
        public tw_Invoice tw_Invoice
        {
            get { return _tw_Invoice.Entity; }
            set
            {
                tw_Invoice previousValue = _tw_Invoice.Entity;
                // An equal value skips the body only once the reference holds a value.
                if (previousValue != value || _tw_Invoice.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before removal, so if removal triggers a callback
                    // that sets tw_Invoice to null, that call finds nothing left to change.
                    if (previousValue != null) { _tw_Invoice.Entity = null; previousValue.tw_PaymentAppliedToInvoices.Remove(this); }
                    _tw_Invoice.Entity = value;
                    // The row is added to the invoice's set only after the reference is set. The
                    // key is written to the field so the throwing InvoiceID setter is not hit.
                    if (value != null) { value.tw_PaymentAppliedToInvoices.Add(this); _InvoiceID = value.InvoiceID; }
                    else _InvoiceID = default(Guid);
                    SendPropertyChanged("tw_Invoice");
                }
            }
        }

        [Association(Name = "tw_Payment_tw_PaymentAppliedToInvoice", Storage = "_tw_Payment", ThisKey = "PaymentID", OtherKey = "PaymentID", IsForeignKey = true)]
        public tw_Payment tw_Payment
        {
            get { return _tw_Payment.Entity; }
            set
            {
                tw_Payment previousValue = _tw_Payment.Entity;
                // As with tw_Invoice, assigning the same payment is ignored only after the
                // reference has been loaded or assigned.
                if (previousValue != value || _tw_Payment.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Remove runs tw_Payment's detach callback, which assigns null to this
                    // property. Because the reference was cleared just before, that nested call
                    // sees null replacing null and makes no change.
                    if (previousValue != null) { _tw_Payment.Entity = null; previousValue.tw_PaymentAppliedToInvoices.Remove(this); }
                    _tw_Payment.Entity = value;
                    // Add runs tw_Payment's attach callback, which assigns this same payment back.
                    // The reference already holds it, so the nested call does nothing. The
                    // payment's PaymentID is then copied into this row's key, so after adding the
                    // row both PaymentID values are equal.
                    if (value != null) { value.tw_PaymentAppliedToInvoices.Add(this); _PaymentID = value.PaymentID; }
                    else _PaymentID = default(Guid);
                    SendPropertyChanged("tw_Payment");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised only when a listener is attached, using the shared argument that names no
        /// property.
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
