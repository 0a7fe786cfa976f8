/*
 * Holds one row with a required OtherPaymentType text, optional Name, AccountNumber and Note
 * texts, and audit columns, for LINQ to SQL. The row has no references to other rows, so there is
 * no key locking. Each setter only skips equal values, raises PropertyChanging, writes the field
 * and then raises PropertyChanged with the property's name.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentAutoInformationOther, the row that PaymentAutoInformationOther reads and writes; one column for each
    /// DataField property of PaymentAutoInformationOther.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentAutoInformationOther")]
    public partial class tw_PaymentAutoInformationOther : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single name-less argument object is shared by all PropertyChanging events of this
        /// type.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentAutoInformationOtherID;
        private string _OtherPaymentType;
        private string _Name;
        private string _AccountNumber;
        private string _Note;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// There is nothing to set up, since the row has no EntitySet or EntityRef fields; the
        /// string fields start null.
        /// </summary>
        public tw_PaymentAutoInformationOther()
        {
        }

        /// <summary>
        /// Primary key; the setter does not check uniqueness and only compares against the current
        /// value.
        /// </summary>
        [Column(Storage = "_PaymentAutoInformationOtherID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentAutoInformationOtherID
        { get { return _PaymentAutoInformationOtherID; } set { if (_PaymentAutoInformationOtherID != value) { SendPropertyChanging(); _PaymentAutoInformationOtherID = value; SendPropertyChanged("PaymentAutoInformationOtherID"); } } }

        /// <summary>
        /// String != compares ordinally and is case-sensitive, so changing only the letter case
        /// still raises both events.
        /// </summary>
        [Column(Storage = "_OtherPaymentType", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string OtherPaymentType
        { get { return _OtherPaymentType; } set { if (_OtherPaymentType != value) { SendPropertyChanging(); _OtherPaymentType = value; SendPropertyChanged("OtherPaymentType"); } } }

        [Column(Storage = "_Name", DbType = "NVarChar(100)")]
        public string Name
        { get { return _Name; } set { if (_Name != value) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }

        /// <summary>
        /// Unbounded text; no length or format is checked here.
        /// </summary>
        [Column(Storage = "_AccountNumber", DbType = "NVarChar(MAX)")]
        public string AccountNumber
        { get { return _AccountNumber; } set { if (_AccountNumber != value) { SendPropertyChanging(); _AccountNumber = value; SendPropertyChanged("AccountNumber"); } } }

        [Column(Storage = "_Note", DbType = "NVarChar(MAX)")]
        public string Note
        { get { return _Note; } set { if (_Note != value) { SendPropertyChanging(); _Note = value; SendPropertyChanged("Note"); } } }

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind, so the same ticks with a
        /// different Kind count as equal and raise no events.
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
        /// Called before every field write, so a listener can capture the old values; it is skipped
        /// when nobody has subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after the write, with a new argument object carrying the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
