/*
 * Holds one pledge-log row tied to a donation for LINQ to SQL. Column properties write private
 * fields and raise change events only on a real change. The row links to its tw_Donation through
 * both the DonationID key and an EntityRef. The tw_Donation setter keeps that key, the reference
 * and the donation's tw_DonationPledgeLogs collection consistent, and once the reference is set
 * the key can no longer be written directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DonationPledgeLog, the row that DonationPledgeLog reads and writes; one column for each
    /// DataField property of DonationPledgeLog.
    /// </summary>
    [Table(Name = "dbo.tw_DonationPledgeLog")]
    public partial class tw_DonationPledgeLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One cached empty-name argument serves every PropertyChanging call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DonationPledgeLogID;
        private Guid _DonationID;
        /// <summary>
        /// The log date is text of up to 50 characters in a non-null column; nothing here parses it
        /// or checks its format.
        /// </summary>
        private string _LogDate;
        private string _Message;
        /// <summary>
        /// Both amounts are nullable Money columns. The lifted != treats null and 0 as different
        /// values, so moving between them counts as a change and raises both events.
        /// </summary>
        private decimal? _OldAmount;
        private decimal? _NewAmount;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Donation> _tw_Donation;

        public tw_DonationPledgeLog()
        {
            _tw_Donation = default(EntityRef<tw_Donation>);
        }

        [Column(Storage = "_DonationPledgeLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DonationPledgeLogID
        { get { return _DonationPledgeLogID; } set { if (_DonationPledgeLogID != value) { SendPropertyChanging(); _DonationPledgeLogID = value; SendPropertyChanged("DonationPledgeLogID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Donation is loaded or
        /// assigned. From then on, reassign a log to another donation through that property.
        /// </summary>
        [Column(Storage = "_DonationID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DonationID
        { get { return _DonationID; } set { if (_DonationID != value) { if (_tw_Donation.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _DonationID = value; SendPropertyChanged("DonationID"); } } }

        [Column(Storage = "_LogDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string LogDate
        { get { return _LogDate; } set { if (_LogDate != value) { SendPropertyChanging(); _LogDate = value; SendPropertyChanged("LogDate"); } } }

        [Column(Storage = "_Message", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Message
        { get { return _Message; } set { if (_Message != value) { SendPropertyChanging(); _Message = value; SendPropertyChanged("Message"); } } }

        [Column(Storage = "_OldAmount", DbType = "Money")]
        public decimal? OldAmount
        { get { return _OldAmount; } set { if (_OldAmount != value) { SendPropertyChanging(); _OldAmount = value; SendPropertyChanged("OldAmount"); } } }

        [Column(Storage = "_NewAmount", DbType = "Money")]
        public decimal? NewAmount
        { get { return _NewAmount; } set { if (_NewAmount != value) { SendPropertyChanging(); _NewAmount = value; SendPropertyChanged("NewAmount"); } } }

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
        /// The body proceeds when the donation differs or nothing is loaded yet, so a first null
        /// assignment still marks the reference as assigned. Null writes Guid.Empty into the
        /// non-null key. The field is set directly, so no separate DonationID event fires.
        /// </summary>
        [Association(Name = "tw_Donation_tw_DonationPledgeLog", Storage = "_tw_Donation", ThisKey = "DonationID", OtherKey = "DonationID", IsForeignKey = true)]
        public tw_Donation tw_Donation
        {
            get { return _tw_Donation.Entity; }
            set
            {
                tw_Donation previousValue = _tw_Donation.Entity;
                if (previousValue != value || _tw_Donation.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before Remove, so a callback from the donation's
                    // collection into this setter sees no change and stops.
                    if (previousValue != null) { _tw_Donation.Entity = null; previousValue.tw_DonationPledgeLogs.Remove(this); }
                    _tw_Donation.Entity = value;
                    // For the same reason, Entity already holds the new donation before Add.
                    // Example: moving a log from donation A to B removes it from A's logs, adds it
                    // to B's and copies B's key.
                    if (value != null) { value.tw_DonationPledgeLogs.Add(this); _DonationID = value.DonationID; }
                    else _DonationID = default(Guid);
                    SendPropertyChanged("tw_Donation");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each write so a tracking DataContext can capture the old value; it does
        /// nothing without a subscriber.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fires after the write, naming the changed property.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
