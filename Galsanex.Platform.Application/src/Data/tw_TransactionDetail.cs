/*
 * Holds one payment transaction record: authorized and settled amounts, identifiers and codes
 * reported by an external system, the submit time, raw response text, resolution and debris flags,
 * and audit stamps. Its only modelled links are the log rows in tw_TransactionDetailLogs, kept
 * attached through callbacks, and an optional tw_ExternalPaymentProfile. The profile setter keeps
 * ExternalPaymentProfileID and that profile's tw_TransactionDetails collection in step. Other ID
 * columns such as PaymentID and ExternalPaymentBatchID are plain values with no object behind them
 * here. Every column setter raises PropertyChanging before and PropertyChanged after a real change
 * so a LINQ to SQL DataContext can track edits.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_TransactionDetail, the row that TransactionDetail reads and writes; one column for each
    /// DataField property of TransactionDetail.
    /// </summary>
    [Table(Name = "dbo.tw_TransactionDetail")]
    public partial class tw_TransactionDetail : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance and every property, so the changing event carries no property
        /// name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TransactionDetailID;
        /// <summary>
        /// decimal backs both money columns. Inequality is numeric, so assigning 25.00m over 25.0m
        /// raises no events.
        /// </summary>
        private decimal _AuthorizedAmount;
        private decimal _SettledAmount;
        /// <summary>
        /// Nullable keys with no association in this class. Setting them checks nothing and keeps
        /// no related object in step.
        /// </summary>
        private Guid? _PaymentID;
        private string _ExternalTransactionID;
        private string _ExternalReferenceTransactionID;
        private Guid? _ExternalReferenceTransactionDetailID;
        private string _ExternalTransactionType;
        private string _ExternalAccountName;
        private string _TransactionType;
        /// <summary>
        /// The SQL Server datetime type starts in 1753. A DateTime left at default(DateTime), year
        /// 1, cannot be stored when the row is saved; this applies to Created and Modified too.
        /// </summary>
        private DateTime _SubmitDateTime;
        private string _ResponseCode;
        private string _AuthCode;
        private string _AVSResponse;
        private string _CardCodeResponse;
        private string _CAVVResponse;
        private string _InvoiceNumber;
        /// <summary>
        /// Unbounded text; nothing in this class reads or parses it.
        /// </summary>
        private string _RawDetails;
        private Guid? _ExternalPaymentBatchID;
        private string _ExternalSystemCode;
        private bool _Resolved;
        private Guid? _ExternalPaymentProfileID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Required bit columns, so false is stored rather than NULL when never set.
        /// </summary>
        private bool _Debris;
        /// <summary>
        /// Log rows whose TransactionDetailID matches this key; kept linked through the attach and
        /// detach methods.
        /// </summary>
        private EntitySet<tw_TransactionDetailLog> _tw_TransactionDetailLogs;
        private EntityRef<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfile;

        public tw_TransactionDetail()
        {
            // Wires the callbacks so adding a log row points it at this record and removing one
            // clears that link.
            _tw_TransactionDetailLogs = new EntitySet<tw_TransactionDetailLog>(new Action<tw_TransactionDetailLog>(attach_tw_TransactionDetailLogs), new Action<tw_TransactionDetailLog>(detach_tw_TransactionDetailLogs));
            // Empty until loaded or assigned. Until then ExternalPaymentProfileID may be set
            // directly, and the first assignment of the profile always runs.
            _tw_ExternalPaymentProfile = default(EntityRef<tw_ExternalPaymentProfile>);
        }

        /// <summary>
        /// Assigning the current value is a no-op. PropertyChanging fires before the write so the
        /// old state can be captured.
        /// </summary>
        [Column(Storage = "_TransactionDetailID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TransactionDetailID
        { get { return _TransactionDetailID; } set { if (_TransactionDetailID != value) { SendPropertyChanging(); _TransactionDetailID = value; SendPropertyChanged("TransactionDetailID"); } } }

        /// <summary>
        /// The money column keeps four decimal places, so digits beyond the fourth do not survive a
        /// save.
        /// </summary>
        [Column(Storage = "_AuthorizedAmount", DbType = "Money NOT NULL")]
        public decimal AuthorizedAmount
        { get { return _AuthorizedAmount; } set { if (_AuthorizedAmount != value) { SendPropertyChanging(); _AuthorizedAmount = value; SendPropertyChanged("AuthorizedAmount"); } } }

        /// <summary>
        /// A separate column; nothing here relates it to AuthorizedAmount or checks either for sign
        /// or size.
        /// </summary>
        [Column(Storage = "_SettledAmount", DbType = "Money NOT NULL")]
        public decimal SettledAmount
        { get { return _SettledAmount; } set { if (_SettledAmount != value) { SendPropertyChanging(); _SettledAmount = value; SendPropertyChanged("SettledAmount"); } } }

        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier")]
        public Guid? PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        /// <summary>
        /// Required text. Null and lengths over 100 are not checked in this setter, only by the
        /// database on save.
        /// </summary>
        [Column(Storage = "_ExternalTransactionID", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string ExternalTransactionID
        { get { return _ExternalTransactionID; } set { if (_ExternalTransactionID != value) { SendPropertyChanging(); _ExternalTransactionID = value; SendPropertyChanged("ExternalTransactionID"); } } }

        [Column(Storage = "_ExternalReferenceTransactionID", DbType = "NVarChar(100)")]
        public string ExternalReferenceTransactionID
        { get { return _ExternalReferenceTransactionID; } set { if (_ExternalReferenceTransactionID != value) { SendPropertyChanging(); _ExternalReferenceTransactionID = value; SendPropertyChanged("ExternalReferenceTransactionID"); } } }

        /// <summary>
        /// A plain nullable Guid with no association here, so nothing checks that it names an
        /// existing row.
        /// </summary>
        [Column(Storage = "_ExternalReferenceTransactionDetailID", DbType = "UniqueIdentifier")]
        public Guid? ExternalReferenceTransactionDetailID
        { get { return _ExternalReferenceTransactionDetailID; } set { if (_ExternalReferenceTransactionDetailID != value) { SendPropertyChanging(); _ExternalReferenceTransactionDetailID = value; SendPropertyChanged("ExternalReferenceTransactionDetailID"); } } }

        [Column(Storage = "_ExternalTransactionType", DbType = "NVarChar(100)")]
        public string ExternalTransactionType
        { get { return _ExternalTransactionType; } set { if (_ExternalTransactionType != value) { SendPropertyChanging(); _ExternalTransactionType = value; SendPropertyChanged("ExternalTransactionType"); } } }

        [Column(Storage = "_ExternalAccountName", DbType = "NVarChar(100)")]
        public string ExternalAccountName
        { get { return _ExternalAccountName; } set { if (_ExternalAccountName != value) { SendPropertyChanging(); _ExternalAccountName = value; SendPropertyChanged("ExternalAccountName"); } } }

        /// <summary>
        /// Required text limited to 100 characters by the column; this setter checks neither.
        /// </summary>
        [Column(Storage = "_TransactionType", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string TransactionType
        { get { return _TransactionType; } set { if (_TransactionType != value) { SendPropertyChanging(); _TransactionType = value; SendPropertyChanged("TransactionType"); } } }

        [Column(Storage = "_SubmitDateTime", DbType = "DateTime NOT NULL")]
        public DateTime SubmitDateTime
        { get { return _SubmitDateTime; } set { if (_SubmitDateTime != value) { SendPropertyChanging(); _SubmitDateTime = value; SendPropertyChanged("SubmitDateTime"); } } }

        [Column(Storage = "_ResponseCode", DbType = "NVarChar(50)")]
        public string ResponseCode
        { get { return _ResponseCode; } set { if (_ResponseCode != value) { SendPropertyChanging(); _ResponseCode = value; SendPropertyChanged("ResponseCode"); } } }

        [Column(Storage = "_AuthCode", DbType = "NVarChar(50)")]
        public string AuthCode
        { get { return _AuthCode; } set { if (_AuthCode != value) { SendPropertyChanging(); _AuthCode = value; SendPropertyChanged("AuthCode"); } } }

        /// <summary>
        /// The column allows 10 characters; like the other short code columns, the setter stores
        /// any length and the database limits it on save.
        /// </summary>
        [Column(Storage = "_AVSResponse", DbType = "NVarChar(10)")]
        public string AVSResponse
        { get { return _AVSResponse; } set { if (_AVSResponse != value) { SendPropertyChanging(); _AVSResponse = value; SendPropertyChanged("AVSResponse"); } } }

        [Column(Storage = "_CardCodeResponse", DbType = "NVarChar(10)")]
        public string CardCodeResponse
        { get { return _CardCodeResponse; } set { if (_CardCodeResponse != value) { SendPropertyChanging(); _CardCodeResponse = value; SendPropertyChanged("CardCodeResponse"); } } }

        [Column(Storage = "_CAVVResponse", DbType = "NVarChar(10)")]
        public string CAVVResponse
        { get { return _CAVVResponse; } set { if (_CAVVResponse != value) { SendPropertyChanging(); _CAVVResponse = value; SendPropertyChanged("CAVVResponse"); } } }

        [Column(Storage = "_InvoiceNumber", DbType = "NVarChar(50)")]
        public string InvoiceNumber
        { get { return _InvoiceNumber; } set { if (_InvoiceNumber != value) { SendPropertyChanging(); _InvoiceNumber = value; SendPropertyChanged("InvoiceNumber"); } } }

        [Column(Storage = "_RawDetails", DbType = "NVarChar(MAX)")]
        public string RawDetails
        { get { return _RawDetails; } set { if (_RawDetails != value) { SendPropertyChanging(); _RawDetails = value; SendPropertyChanged("RawDetails"); } } }

        [Column(Storage = "_ExternalPaymentBatchID", DbType = "UniqueIdentifier")]
        public Guid? ExternalPaymentBatchID
        { get { return _ExternalPaymentBatchID; } set { if (_ExternalPaymentBatchID != value) { SendPropertyChanging(); _ExternalPaymentBatchID = value; SendPropertyChanged("ExternalPaymentBatchID"); } } }

        /// <summary>
        /// Required like TransactionType. String inequality is ordinal, so a change only in letter
        /// case counts as a change.
        /// </summary>
        [Column(Storage = "_ExternalSystemCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string ExternalSystemCode
        { get { return _ExternalSystemCode; } set { if (_ExternalSystemCode != value) { SendPropertyChanging(); _ExternalSystemCode = value; SendPropertyChanged("ExternalSystemCode"); } } }

        [Column(Storage = "_Resolved", DbType = "Bit NOT NULL")]
        public bool Resolved
        { get { return _Resolved; } set { if (_Resolved != value) { SendPropertyChanging(); _Resolved = value; SendPropertyChanged("Resolved"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_ExternalPaymentProfile has
        /// been loaded or assigned. After that, assign the profile object instead.
        /// </summary>
        [Column(Storage = "_ExternalPaymentProfileID", DbType = "UniqueIdentifier")]
        public Guid? ExternalPaymentProfileID
        { get { return _ExternalPaymentProfileID; } set { if (_ExternalPaymentProfileID != value) { if (_tw_ExternalPaymentProfile.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ExternalPaymentProfileID = value; SendPropertyChanged("ExternalPaymentProfileID"); } } }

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

        [Column(Storage = "_Debris", DbType = "Bit NOT NULL")]
        public bool Debris
        { get { return _Debris; } set { if (_Debris != value) { SendPropertyChanging(); _Debris = value; SendPropertyChanged("Debris"); } } }

        [Association(Name = "tw_TransactionDetail_tw_TransactionDetailLog", Storage = "_tw_TransactionDetailLogs", ThisKey = "TransactionDetailID", OtherKey = "TransactionDetailID")]
        public EntitySet<tw_TransactionDetailLog> tw_TransactionDetailLogs
        { get { return _tw_TransactionDetailLogs; } set { _tw_TransactionDetailLogs.Assign(value); } }

        [Association(Name = "tw_ExternalPaymentProfile_tw_TransactionDetail", Storage = "_tw_ExternalPaymentProfile", ThisKey = "ExternalPaymentProfileID", OtherKey = "ExternalPaymentProfileID", IsForeignKey = true)]
        public tw_ExternalPaymentProfile tw_ExternalPaymentProfile
        {
            get { return _tw_ExternalPaymentProfile.Entity; }
            set
            {
                tw_ExternalPaymentProfile previousValue = _tw_ExternalPaymentProfile.Entity;
                // Runs when the profile differs, or when the reference has never been loaded or
                // assigned. Reassigning the same already-set profile does nothing.
                if (previousValue != value || _tw_ExternalPaymentProfile.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before removing this record from the old profile's
                    // collection means a call back into this setter with null finds nothing left
                    // to change.
                    if (previousValue != null) { _tw_ExternalPaymentProfile.Entity = null; previousValue.tw_TransactionDetails.Remove(this); }
                    _tw_ExternalPaymentProfile.Entity = value;
                    // Example: assigning a profile whose ExternalPaymentProfileID is E sets the
                    // key to E and adds this record to that profile's tw_TransactionDetails.
                    // Assigning null removes it and sets the key to null, which the nullable
                    // column allows. The key is written to the field, so no
                    // ExternalPaymentProfileID event is raised.
                    if (value != null) { value.tw_TransactionDetails.Add(this); _ExternalPaymentProfileID = value.ExternalPaymentProfileID; }
                    else _ExternalPaymentProfileID = default(Guid?);
                    SendPropertyChanged("tw_ExternalPaymentProfile");
                }
            }
        }

        /// <summary>
        /// Called when a log row is added: raises this record's changing event, then sets the row's
        /// tw_TransactionDetail to this record. Detaching sets it to null.
        /// </summary>
        private void attach_tw_TransactionDetailLogs(tw_TransactionDetailLog entity) { SendPropertyChanging(); entity.tw_TransactionDetail = this; }
        private void detach_tw_TransactionDetailLogs(tw_TransactionDetailLog entity) { SendPropertyChanging(); entity.tw_TransactionDetail = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise passes the shared argument.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates a fresh argument per call carrying the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
