/*
 * Holds the cash details of one payment for LINQ to SQL: who handed the money over and who took
 * it, plus audit stamps, linked to a tw_Payment through PaymentID. Every column setter skips
 * unchanged values and otherwise raises PropertyChanging, writes the field and raises
 * PropertyChanged. The tw_Payment association keeps this row, the payment's tw_PaymentTypeCashes
 * collection and PaymentID consistent. Once the reference is loaded or assigned, PaymentID is
 * written only by the association.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentTypeCash, the row that PaymentTypeCash reads and writes; one column for each
    /// DataField property of PaymentTypeCash.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentTypeCash")]
    public partial class tw_PaymentTypeCash : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// This instance is shared by every instance and every column, so the pre-change event
        /// carries an empty name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentTypeCashID;
        private Guid _PaymentID;
        private string _GivenByName;
        private string _TakenByName;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// The reference starts unloaded and unassigned, which is the only state in which the
        /// PaymentID setter accepts new values.
        /// </summary>
        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeCash()
        {
            _tw_Payment = default(EntityRef<tw_Payment>);
        }

        /// <summary>
        /// The caller supplies this primary key; no generation is declared for it.
        /// </summary>
        [Column(Storage = "_PaymentTypeCashID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentTypeCashID
        { get { return _PaymentTypeCashID; } set { if (_PaymentTypeCashID != value) { SendPropertyChanging(); _PaymentTypeCashID = value; SendPropertyChanged("PaymentTypeCashID"); } } }

        /// <summary>
        /// This throws ForeignKeyReferenceAlreadyHasValueException if tw_Payment already holds a
        /// loaded or assigned value and the key would change. Change the payment through
        /// tw_Payment.
        /// </summary>
        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { if (_tw_Payment.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        /// <summary>
        /// Both name columns are nullable text of up to 100 characters. The limit is not checked
        /// here.
        /// </summary>
        [Column(Storage = "_GivenByName", DbType = "NVarChar(100)")]
        public string GivenByName
        { get { return _GivenByName; } set { if (_GivenByName != value) { SendPropertyChanging(); _GivenByName = value; SendPropertyChanged("GivenByName"); } } }

        [Column(Storage = "_TakenByName", DbType = "NVarChar(100)")]
        public string TakenByName
        { get { return _TakenByName; } set { if (_TakenByName != value) { SendPropertyChanging(); _TakenByName = value; SendPropertyChanged("TakenByName"); } } }

        /// <summary>
        /// These audit fields are not stamped automatically. Created reads DateTime.MinValue until
        /// it is set.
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
        /// This association joins PaymentID to the payment's PaymentID. The payment lists this row
        /// in tw_PaymentTypeCashes.
        /// </summary>
        [Association(Name = "tw_Payment_tw_PaymentTypeCash", Storage = "_tw_Payment", ThisKey = "PaymentID", OtherKey = "PaymentID", IsForeignKey = true)]
        public tw_Payment tw_Payment
        {
            get { return _tw_Payment.Entity; }
            set
            {
                tw_Payment previousValue = _tw_Payment.Entity;
                // An unassigned reference passes this test even when both values are null, so a
                // first null assignment still resets PaymentID to an empty Guid.
                if (previousValue != value || _tw_Payment.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is emptied before leaving the old payment's collection. A
                    // re-entrant set of null during Remove then finds nothing to change.
                    if (previousValue != null) { _tw_Payment.Entity = null; previousValue.tw_PaymentTypeCashes.Remove(this); }
                    _tw_Payment.Entity = value;
                    // Joining the new payment's collection and copying its key keep the stored
                    // PaymentID equal to the assigned payment's key.
                    if (value != null) { value.tw_PaymentTypeCashes.Add(this); _PaymentID = value.PaymentID; }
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
