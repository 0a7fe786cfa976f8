/*
 * Holds one payment-batch row, with settlement details, an amount and audit columns, as a plain
 * LINQ to SQL entity with no associations. Each setter ignores equal values and brackets its write
 * between PropertyChanging and PropertyChanged. This lets a tracking context mark the batch dirty
 * only when a column really changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ExternalPaymentBatch, the row that ExternalPaymentBatch reads and writes; one column for each
    /// DataField property of ExternalPaymentBatch.
    /// </summary>
    [Table(Name = "dbo.tw_ExternalPaymentBatch")]
    public partial class tw_ExternalPaymentBatch : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One args object serves every PropertyChanging raise. Its empty name means listeners
        /// learn only that the row is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Storage fields that LINQ to SQL fills directly when reading rows, so loading a batch
        /// raises no change events.
        /// </summary>
        private Guid _ExternalPaymentBatchID;
        private string _BatchIdentification;
        private DateTime _SettlementDateTime;
        private string _SettlementStatus;
        private string _PaymentMethod;
        private decimal _Amount;
        private string _AmountType;
        private string _Notes;
        private string _ExternalSystemCode;
        private string _AmountAndCounts;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_ExternalPaymentBatch()
        {
        }

        [Column(Storage = "_ExternalPaymentBatchID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ExternalPaymentBatchID
        { get { return _ExternalPaymentBatchID; } set { if (_ExternalPaymentBatchID != value) { SendPropertyChanging(); _ExternalPaymentBatchID = value; SendPropertyChanged("ExternalPaymentBatchID"); } } }

        /// <summary>
        /// Required and limited to 50 characters. The string != check compares text, so
        /// re-assigning equal text raises nothing.
        /// </summary>
        [Column(Storage = "_BatchIdentification", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string BatchIdentification
        { get { return _BatchIdentification; } set { if (_BatchIdentification != value) { SendPropertyChanging(); _BatchIdentification = value; SendPropertyChanged("BatchIdentification"); } } }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so the same instant with a different
        /// Kind counts as no change.
        /// </summary>
        [Column(Storage = "_SettlementDateTime", DbType = "DateTime NOT NULL")]
        public DateTime SettlementDateTime
        { get { return _SettlementDateTime; } set { if (_SettlementDateTime != value) { SendPropertyChanging(); _SettlementDateTime = value; SendPropertyChanged("SettlementDateTime"); } } }

        [Column(Storage = "_SettlementStatus", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string SettlementStatus
        { get { return _SettlementStatus; } set { if (_SettlementStatus != value) { SendPropertyChanging(); _SettlementStatus = value; SendPropertyChanged("SettlementStatus"); } } }

        /// <summary>
        /// Nullable, unlike the other short strings in this row, which are marked CanBeNull =
        /// false.
        /// </summary>
        [Column(Storage = "_PaymentMethod", DbType = "NVarChar(50)")]
        public string PaymentMethod
        { get { return _PaymentMethod; } set { if (_PaymentMethod != value) { SendPropertyChanging(); _PaymentMethod = value; SendPropertyChanged("PaymentMethod"); } } }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so setting 10.00m over 10.0m counts as equal
        /// and raises no events.
        /// </summary>
        [Column(Storage = "_Amount", DbType = "Money NOT NULL")]
        public decimal Amount
        { get { return _Amount; } set { if (_Amount != value) { SendPropertyChanging(); _Amount = value; SendPropertyChanged("Amount"); } } }

        [Column(Storage = "_AmountType", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string AmountType
        { get { return _AmountType; } set { if (_AmountType != value) { SendPropertyChanging(); _AmountType = value; SendPropertyChanged("AmountType"); } } }

        [Column(Storage = "_Notes", DbType = "NVarChar(255)")]
        public string Notes
        { get { return _Notes; } set { if (_Notes != value) { SendPropertyChanging(); _Notes = value; SendPropertyChanged("Notes"); } } }

        [Column(Storage = "_ExternalSystemCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string ExternalSystemCode
        { get { return _ExternalSystemCode; } set { if (_ExternalSystemCode != value) { SendPropertyChanging(); _ExternalSystemCode = value; SendPropertyChanged("ExternalSystemCode"); } } }

        /// <summary>
        /// An unbounded, nullable text column. This class places no structure on its content.
        /// </summary>
        [Column(Storage = "_AmountAndCounts", DbType = "NVarChar(MAX)")]
        public string AmountAndCounts
        { get { return _AmountAndCounts; } set { if (_AmountAndCounts != value) { SendPropertyChanging(); _AmountAndCounts = value; SendPropertyChanged("AmountAndCounts"); } } }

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
        /// Called ahead of every write so a change tracker can record the original values. It does
        /// nothing without a subscriber.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Called after the write with the property's name, building new args each time.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
