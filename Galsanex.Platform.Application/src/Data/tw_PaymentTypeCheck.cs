/*
 * Holds the check details of one payment for LINQ to SQL: an optional check number, a required
 * name on the check and audit stamps, linked to a tw_Payment through PaymentID. Setters compare
 * old and new values and, only on a difference, raise PropertyChanging, store the field and raise
 * PropertyChanged with the property name. The tw_Payment association maintains this row's place in
 * the payment's tw_PaymentTypeChecks collection and copies the payment's key into PaymentID. After
 * that reference is loaded or assigned, a direct PaymentID write that changes the value throws.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentTypeCheck, the row that PaymentTypeCheck reads and writes; one column for each
    /// DataField property of PaymentTypeCheck.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentTypeCheck")]
    public partial class tw_PaymentTypeCheck : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanging always receives this one args object with an empty name, whichever
        /// column changes.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentTypeCheckID;
        private Guid _PaymentID;
        private string _CheckNumber;
        private string _NameOnCheck;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// The default state is neither loaded nor assigned, which leaves PaymentID writable until
        /// the association is touched.
        /// </summary>
        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeCheck()
        {
            _tw_Payment = default(EntityRef<tw_Payment>);
        }

        /// <summary>
        /// There is no IsDbGenerated flag, so this primary key must be given a value by the caller.
        /// </summary>
        [Column(Storage = "_PaymentTypeCheckID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentTypeCheckID
        { get { return _PaymentTypeCheckID; } set { if (_PaymentTypeCheckID != value) { SendPropertyChanging(); _PaymentTypeCheckID = value; SendPropertyChanged("PaymentTypeCheckID"); } } }

        /// <summary>
        /// This throws ForeignKeyReferenceAlreadyHasValueException for a changed value once
        /// tw_Payment is loaded or assigned. Use the association setter in that state.
        /// </summary>
        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { if (_tw_Payment.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        /// <summary>
        /// The check number is text, not a number, so leading zeros survive. It may also be null.
        /// </summary>
        [Column(Storage = "_CheckNumber", DbType = "NVarChar(50)")]
        public string CheckNumber
        { get { return _CheckNumber; } set { if (_CheckNumber != value) { SendPropertyChanging(); _CheckNumber = value; SendPropertyChanged("CheckNumber"); } } }

        /// <summary>
        /// The name is required by the mapping (NOT NULL, CanBeNull = false), while the check
        /// number above is optional. The setter itself still accepts null.
        /// </summary>
        [Column(Storage = "_NameOnCheck", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string NameOnCheck
        { get { return _NameOnCheck; } set { if (_NameOnCheck != value) { SendPropertyChanging(); _NameOnCheck = value; SendPropertyChanged("NameOnCheck"); } } }

        /// <summary>
        /// This class fills no audit value. An unset Created holds DateTime.MinValue.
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
        /// This association pairs this row's PaymentID with the payment's PaymentID.
        /// </summary>
        [Association(Name = "tw_Payment_tw_PaymentTypeCheck", Storage = "_tw_Payment", ThisKey = "PaymentID", OtherKey = "PaymentID", IsForeignKey = true)]
        public tw_Payment tw_Payment
        {
            get { return _tw_Payment.Entity; }
            set
            {
                tw_Payment previousValue = _tw_Payment.Entity;
                // The second test makes the very first assignment run even when it is null, so the
                // reference becomes assigned and the key is reset.
                if (previousValue != value || _tw_Payment.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Setting the reference to null before Remove means a callback into this
                    // setter during Remove sees no difference and exits.
                    if (previousValue != null) { _tw_Payment.Entity = null; previousValue.tw_PaymentTypeChecks.Remove(this); }
                    _tw_Payment.Entity = value;
                    // When value is null, the key becomes an empty Guid rather than null, because
                    // PaymentID is not nullable.
                    if (value != null) { value.tw_PaymentTypeChecks.Add(this); _PaymentID = value.PaymentID; }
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
