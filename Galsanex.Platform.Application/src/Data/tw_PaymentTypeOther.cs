/*
 * Holds one alternative payment-type row in memory and keeps it linked to its parent tw_Payment.
 * Each column setter writes only when the new value differs, raising PropertyChanging before the
 * write and PropertyChanged after it, so a listening data context sees every edit. The PaymentID
 * key and the tw_Payment reference are kept in step: assigning the reference copies the payment's
 * key and moves this row between payments' tw_PaymentTypeOthers collections. Once the reference is
 * loaded or assigned, PaymentID can no longer be changed directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentTypeOther, the row that PaymentTypeOther reads and writes; one column for each
    /// DataField property of PaymentTypeOther.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentTypeOther")]
    public partial class tw_PaymentTypeOther : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance is reused for every property, so PropertyChanging listeners get an
        /// empty property name and cannot tell which column is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentTypeOtherID;
        private Guid _PaymentID;
        private string _OtherPaymentType;
        private string _Name;
        private string _AccountNumber;
        private string _Note;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the parent payment; its HasLoadedOrAssignedValue flag decides whether PaymentID
        /// may still be set directly.
        /// </summary>
        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeOther()
        {
            // Starts the reference as neither loaded nor assigned, so the first tw_Payment
            // assignment always runs and PaymentID stays writable until then.
            _tw_Payment = default(EntityRef<tw_Payment>);
        }

        [Column(Storage = "_PaymentTypeOtherID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentTypeOtherID
        { get { return _PaymentTypeOtherID; } set { if (_PaymentTypeOtherID != value) { SendPropertyChanging(); _PaymentTypeOtherID = value; SendPropertyChanged("PaymentTypeOtherID"); } } }

        /// <summary>
        /// The guard sits inside the inequality check. Writing the same Guid after a payment is
        /// attached raises nothing and does not throw. A different Guid throws
        /// ForeignKeyReferenceAlreadyHasValueException, and the key must then change through
        /// tw_Payment.
        /// </summary>
        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { if (_tw_Payment.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        [Column(Storage = "_OtherPaymentType", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string OtherPaymentType
        { get { return _OtherPaymentType; } set { if (_OtherPaymentType != value) { SendPropertyChanging(); _OtherPaymentType = value; SendPropertyChanged("OtherPaymentType"); } } }

        [Column(Storage = "_Name", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Name
        { get { return _Name; } set { if (_Name != value) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }

        [Column(Storage = "_AccountNumber", DbType = "NVarChar(MAX)")]
        public string AccountNumber
        { get { return _AccountNumber; } set { if (_AccountNumber != value) { SendPropertyChanging(); _AccountNumber = value; SendPropertyChanged("AccountNumber"); } } }

        [Column(Storage = "_Note", DbType = "NVarChar(MAX)")]
        public string Note
        { get { return _Note; } set { if (_Note != value) { SendPropertyChanging(); _Note = value; SendPropertyChanged("Note"); } } }

        /// <summary>
        /// Nothing in this class fills the audit columns. Until a caller sets them, Created and
        /// Modified hold DateTime.MinValue and the By fields hold null.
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

        [Association(Name = "tw_Payment_tw_PaymentTypeOther", Storage = "_tw_Payment", ThisKey = "PaymentID", OtherKey = "PaymentID", IsForeignKey = true)]
        public tw_Payment tw_Payment
        {
            get { return _tw_Payment.Entity; }
            set
            {
                tw_Payment previousValue = _tw_Payment.Entity;
                // The second condition lets the first assignment through even when both sides are
                // null. For example, setting null on a new row still runs the body, marks the
                // reference assigned and sets PaymentID to Guid.Empty.
                if (previousValue != value || _tw_Payment.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clears the reference before removing this row from the old payment's
                    // collection, so any call back into this setter from that collection finds
                    // nothing left to detach.
                    if (previousValue != null) { _tw_Payment.Entity = null; previousValue.tw_PaymentTypeOthers.Remove(this); }
                    _tw_Payment.Entity = value;
                    // Writes the key field directly and skips PaymentID's setter, whose guard
                    // would throw now that the reference holds a value. Only a tw_Payment change
                    // event is raised, none for PaymentID.
                    if (value != null) { value.tw_PaymentTypeOthers.Add(this); _PaymentID = value.PaymentID; }
                    else _PaymentID = default(Guid);
                    SendPropertyChanged("tw_Payment");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before a field is written so a listener can still read the old value. Does
        /// nothing when no handler is subscribed.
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
