/*
 * Holds one declined-payment row for LINQ to SQL change tracking, with no entity references.
 * ParentID, ParentSystemClassID and PaymentID are plain columns, so no setter carries a
 * foreign-key guard and no related row is reached through this class. Each setter compares with
 * the stored value, raises PropertyChanging with a shared empty-name argument, writes the field,
 * then raises PropertyChanged with the property's name.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DeclinedPayment, the row that DeclinedPayment reads and writes; one column for each
    /// DataField property of DeclinedPayment.
    /// </summary>
    [Table(Name = "dbo.tw_DeclinedPayment")]
    public partial class tw_DeclinedPayment : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared across instances because the changing event never names a property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DeclinedPaymentID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private decimal _Amount;
        private string _PaymentDate;
        private string _PaymentType;
        private string _PaymentDescription;
        private string _DeclinedNotes;
        private bool _Resolved;
        private string _TransactionId;
        private Guid? _PaymentID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// With no EntityRef or EntitySet to prepare, the constructor is empty. Fields keep their
        /// defaults until set: Resolved is false, Amount is 0, strings are null and dates are
        /// DateTime.MinValue.
        /// </summary>
        public tw_DeclinedPayment()
        {
        }

        [Column(Storage = "_DeclinedPaymentID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DeclinedPaymentID
        { get { return _DeclinedPaymentID; } set { if (_DeclinedPaymentID != value) { SendPropertyChanging(); _DeclinedPaymentID = value; SendPropertyChanged("DeclinedPaymentID"); } } }

        /// <summary>
        /// ParentID has no Association, so nothing in this class checks it against
        /// ParentSystemClassID or loads a parent row.
        /// </summary>
        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        /// <summary>
        /// Money maps to decimal, and the setter compares by decimal value. For example, changing
        /// 10.0m to 10.00m counts as equal and raises no events.
        /// </summary>
        [Column(Storage = "_Amount", DbType = "Money NOT NULL")]
        public decimal Amount
        { get { return _Amount; } set { if (_Amount != value) { SendPropertyChanging(); _Amount = value; SendPropertyChanged("Amount"); } } }

        /// <summary>
        /// Stored as text of up to 50 characters, not as a date. CanBeNull = false marks the column
        /// as not accepting null. The setter's != compares strings ordinally by value.
        /// </summary>
        [Column(Storage = "_PaymentDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string PaymentDate
        { get { return _PaymentDate; } set { if (_PaymentDate != value) { SendPropertyChanging(); _PaymentDate = value; SendPropertyChanged("PaymentDate"); } } }

        [Column(Storage = "_PaymentType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string PaymentType
        { get { return _PaymentType; } set { if (_PaymentType != value) { SendPropertyChanging(); _PaymentType = value; SendPropertyChanged("PaymentType"); } } }

        [Column(Storage = "_PaymentDescription", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string PaymentDescription
        { get { return _PaymentDescription; } set { if (_PaymentDescription != value) { SendPropertyChanging(); _PaymentDescription = value; SendPropertyChanged("PaymentDescription"); } } }

        /// <summary>
        /// NOT NULL like the other text columns, so an empty note must be stored as text rather
        /// than null.
        /// </summary>
        [Column(Storage = "_DeclinedNotes", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string DeclinedNotes
        { get { return _DeclinedNotes; } set { if (_DeclinedNotes != value) { SendPropertyChanging(); _DeclinedNotes = value; SendPropertyChanged("DeclinedNotes"); } } }

        /// <summary>
        /// Bit NOT NULL maps to a plain bool, so the flag is never unknown, and a new row starts
        /// unresolved.
        /// </summary>
        [Column(Storage = "_Resolved", DbType = "Bit NOT NULL")]
        public bool Resolved
        { get { return _Resolved; } set { if (_Resolved != value) { SendPropertyChanging(); _Resolved = value; SendPropertyChanged("Resolved"); } } }

        /// <summary>
        /// Unlike PaymentID, the transaction identifier is required text of up to 50 characters.
        /// </summary>
        [Column(Storage = "_TransactionId", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string TransactionId
        { get { return _TransactionId; } set { if (_TransactionId != value) { SendPropertyChanging(); _TransactionId = value; SendPropertyChanged("TransactionId"); } } }

        /// <summary>
        /// The only nullable key here, so a row may carry no PaymentID. The setter's != on Guid?
        /// treats null and a Guid as different and two nulls as equal.
        /// </summary>
        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier")]
        public Guid? PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        /// <summary>
        /// Nothing in this class fills Created or Modified. Callers must set them before the row is
        /// written.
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each field write so a listening DataContext can keep the original values.
        /// Listeners cannot tell which property is changing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A new args object is built per call, because unlike the changing event it carries the
        /// property name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
