/*
 * Holds one log entry for an external payment profile, with a status, an error flag, an optional
 * transaction link and audit columns. The only association is the parent profile reference.
 * Setters skip equal values and raise PropertyChanging before and PropertyChanged after each
 * write. Setting the parent reference also adds this entry to that profile's log collection and
 * copies its key. ExternalPaymentProfileID can only be set directly while no profile object is
 * loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ExternalPaymentProfileLog, the row that ExternalPaymentProfileLog reads and writes; one column for each
    /// DataField property of ExternalPaymentProfileLog.
    /// </summary>
    [Table(Name = "dbo.tw_ExternalPaymentProfileLog")]
    public partial class tw_ExternalPaymentProfileLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging raise, so handlers cannot tell from it which column is
        /// changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing fields written directly during materialization, so reading a log row raises no
        /// events.
        /// </summary>
        private Guid _ExternalPaymentProfileLogID;
        private Guid _ExternalPaymentProfileID;
        private string _Status;
        private bool _Error;
        /// <summary>
        /// A plain nullable key with no association object, so nothing in this class checks it
        /// against a loaded row.
        /// </summary>
        private Guid? _TransactionDetailID;
        private DateTime _LogDateTime;
        private bool _DoNotReport;
        private string _Notes;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Parent profile. Until it is loaded or assigned, the key setter accepts new values.
        /// </summary>
        private EntityRef<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfile;

        public tw_ExternalPaymentProfileLog()
        {
            _tw_ExternalPaymentProfile = default(EntityRef<tw_ExternalPaymentProfile>);
        }

        [Column(Storage = "_ExternalPaymentProfileLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ExternalPaymentProfileLogID
        { get { return _ExternalPaymentProfileLogID; } set { if (_ExternalPaymentProfileLogID != value) { SendPropertyChanging(); _ExternalPaymentProfileLogID = value; SendPropertyChanged("ExternalPaymentProfileLogID"); } } }

        /// <summary>
        /// Once the profile reference holds a value, a new key throws
        /// ForeignKeyReferenceAlreadyHasValueException. Assign tw_ExternalPaymentProfile to move
        /// the entry.
        /// </summary>
        [Column(Storage = "_ExternalPaymentProfileID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ExternalPaymentProfileID
        { get { return _ExternalPaymentProfileID; } set { if (_ExternalPaymentProfileID != value) { if (_tw_ExternalPaymentProfile.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ExternalPaymentProfileID = value; SendPropertyChanged("ExternalPaymentProfileID"); } } }

        [Column(Storage = "_Status", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Status
        { get { return _Status; } set { if (_Status != value) { SendPropertyChanging(); _Status = value; SendPropertyChanged("Status"); } } }

        /// <summary>
        /// Bit NOT NULL, so a new entry is written with false unless the flag is set.
        /// </summary>
        [Column(Storage = "_Error", DbType = "Bit NOT NULL")]
        public bool Error
        { get { return _Error; } set { if (_Error != value) { SendPropertyChanging(); _Error = value; SendPropertyChanged("Error"); } } }

        [Column(Storage = "_TransactionDetailID", DbType = "UniqueIdentifier")]
        public Guid? TransactionDetailID
        { get { return _TransactionDetailID; } set { if (_TransactionDetailID != value) { SendPropertyChanging(); _TransactionDetailID = value; SendPropertyChanged("TransactionDetailID"); } } }

        [Column(Storage = "_LogDateTime", DbType = "DateTime NOT NULL")]
        public DateTime LogDateTime
        { get { return _LogDateTime; } set { if (_LogDateTime != value) { SendPropertyChanging(); _LogDateTime = value; SendPropertyChanged("LogDateTime"); } } }

        [Column(Storage = "_DoNotReport", DbType = "Bit NOT NULL")]
        public bool DoNotReport
        { get { return _DoNotReport; } set { if (_DoNotReport != value) { SendPropertyChanging(); _DoNotReport = value; SendPropertyChanged("DoNotReport"); } } }

        /// <summary>
        /// Nullable and limited to 600 characters.
        /// </summary>
        [Column(Storage = "_Notes", DbType = "NVarChar(600)")]
        public string Notes
        { get { return _Notes; } set { if (_Notes != value) { SendPropertyChanging(); _Notes = value; SendPropertyChanged("Notes"); } } }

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

        [Association(Name = "tw_ExternalPaymentProfile_tw_ExternalPaymentProfileLog", Storage = "_tw_ExternalPaymentProfile", ThisKey = "ExternalPaymentProfileID", OtherKey = "ExternalPaymentProfileID", IsForeignKey = true)]
        public tw_ExternalPaymentProfile tw_ExternalPaymentProfile
        {
            get { return _tw_ExternalPaymentProfile.Entity; }
            set
            {
                tw_ExternalPaymentProfile previousValue = _tw_ExternalPaymentProfile.Entity;
                // The second test lets the first assignment run even if it repeats the current
                // value, marking the reference as assigned. Later repeats do nothing.
                if (previousValue != value || _tw_ExternalPaymentProfile.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove, so a callback from the old profile's
                    // log collection, arriving with null, finds no change and returns.
                    if (previousValue != null) { _tw_ExternalPaymentProfile.Entity = null; previousValue.tw_ExternalPaymentProfileLogs.Remove(this); }
                    _tw_ExternalPaymentProfile.Entity = value;
                    // Copies the profile's key straight into the field, because the key setter
                    // would throw now that the reference is assigned. A null profile resets the
                    // key to default(Guid) instead.
                    if (value != null) { value.tw_ExternalPaymentProfileLogs.Add(this); _ExternalPaymentProfileID = value.ExternalPaymentProfileID; }
                    else _ExternalPaymentProfileID = default(Guid);
                    // One change notice names the association after the reference, the collections
                    // and the key are all updated.
                    SendPropertyChanged("tw_ExternalPaymentProfile");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each write so a listener can keep the prior state. It is skipped when no
        /// handler is attached.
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
