/*
 * Holds the bank-transfer details of one payment for LINQ to SQL: bank name, account type and name
 * on account, plus audit stamps, linked to a tw_Payment through PaymentID. Column setters raise
 * PropertyChanging, store the field and raise PropertyChanged, and they skip all three when the
 * new value equals the old. The tw_Payment association keeps this row, the payment's
 * tw_PaymentTypeAches collection and PaymentID in step. Once that reference is loaded or assigned,
 * PaymentID may only change through it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentTypeAch, the row that PaymentTypeAch reads and writes; one column for each
    /// DataField property of PaymentTypeAch.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentTypeAch")]
    public partial class tw_PaymentTypeAch : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Every PropertyChanging raise reuses this instance with an empty name, so the pre-change
        /// event never identifies the column.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentTypeAchID;
        private Guid _PaymentID;
        private string _BankName;
        private string _AccountType;
        private string _NameOnAccount;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// The default value means nothing is loaded or assigned yet, and until that changes
        /// PaymentID can be set freely.
        /// </summary>
        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeAch()
        {
            _tw_Payment = default(EntityRef<tw_Payment>);
        }

        /// <summary>
        /// The primary key is not marked as generated by the database, so the caller provides it.
        /// </summary>
        [Column(Storage = "_PaymentTypeAchID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentTypeAchID
        { get { return _PaymentTypeAchID; } set { if (_PaymentTypeAchID != value) { SendPropertyChanging(); _PaymentTypeAchID = value; SendPropertyChanged("PaymentTypeAchID"); } } }

        /// <summary>
        /// This throws ForeignKeyReferenceAlreadyHasValueException when the value differs and
        /// tw_Payment is already loaded or assigned. Set tw_Payment instead, which copies the
        /// payment's PaymentID here.
        /// </summary>
        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { if (_tw_Payment.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        /// <summary>
        /// BankName, AccountType and NameOnAccount all allow null, and their lengths of 255, 50 and
        /// 100 are enforced only by the column types, not by these setters.
        /// </summary>
        [Column(Storage = "_BankName", DbType = "NVarChar(255)")]
        public string BankName
        { get { return _BankName; } set { if (_BankName != value) { SendPropertyChanging(); _BankName = value; SendPropertyChanged("BankName"); } } }

        [Column(Storage = "_AccountType", DbType = "NVarChar(50)")]
        public string AccountType
        { get { return _AccountType; } set { if (_AccountType != value) { SendPropertyChanging(); _AccountType = value; SendPropertyChanged("AccountType"); } } }

        [Column(Storage = "_NameOnAccount", DbType = "NVarChar(100)")]
        public string NameOnAccount
        { get { return _NameOnAccount; } set { if (_NameOnAccount != value) { SendPropertyChanging(); _NameOnAccount = value; SendPropertyChanged("NameOnAccount"); } } }

        /// <summary>
        /// Audit values are not filled in by this class. An unset Created stays DateTime.MinValue.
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
        /// Both sides of the association use the column name PaymentID: this row's foreign key and
        /// the payment's own key.
        /// </summary>
        [Association(Name = "tw_Payment_tw_PaymentTypeAch", Storage = "_tw_Payment", ThisKey = "PaymentID", OtherKey = "PaymentID", IsForeignKey = true)]
        public tw_Payment tw_Payment
        {
            get { return _tw_Payment.Entity; }
            set
            {
                tw_Payment previousValue = _tw_Payment.Entity;
                // The guard also passes when the reference was never loaded or assigned, so even
                // assigning null marks it assigned and sets PaymentID to an empty Guid.
                if (previousValue != value || _tw_Payment.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Nulling the reference first means that any call back into this setter from
                    // Remove sees no change and returns.
                    if (previousValue != null) { _tw_Payment.Entity = null; previousValue.tw_PaymentTypeAches.Remove(this); }
                    _tw_Payment.Entity = value;
                    // Adding to the new payment's collection and copying its key happen together,
                    // so the key and the collection agree after the set.
                    if (value != null) { value.tw_PaymentTypeAches.Add(this); _PaymentID = value.PaymentID; }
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
