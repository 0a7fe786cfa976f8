/*
 * Holds one thank-you row (title, donation and thank-you types, a free-text CompletedOn value and
 * audit stamps) and the donations that refer to it through four different key columns. Each
 * tw_Donation set matches one donation column: InitialThankYouID, PledgeCompleteThankYouID,
 * YearEndThankYouID or RecurringGiftThankYouID. Each set has its own attach and detach pair that
 * sets or clears the matching back reference on the donation. Column setters raise
 * PropertyChanging before and PropertyChanged after a real change so a LINQ to SQL DataContext can
 * track edits.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ThankYou, the row that ThankYou reads and writes; one column for each
    /// DataField property of ThankYou.
    /// </summary>
    [Table(Name = "dbo.tw_ThankYou")]
    public partial class tw_ThankYou : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance; the changing event never names the property being changed.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ThankYouID;
        private string _Title;
        private string _DonationType;
        private string _ThankYouType;
        private string _CompletedOn;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Four separate sets over the same donation table. One donation can sit in several of them
        /// at once when more than one of its thank-you columns names this row.
        /// </summary>
        private EntitySet<tw_Donation> _tw_Donations;
        private EntitySet<tw_Donation> _tw_Donations1;
        private EntitySet<tw_Donation> _tw_Donations2;
        private EntitySet<tw_Donation> _tw_Donations3;

        public tw_ThankYou()
        {
            // Each set gets its own callback pair, so an added donation updates only the back
            // reference that belongs to that set's key column.
            _tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(attach_tw_Donations), new Action<tw_Donation>(detach_tw_Donations));
            _tw_Donations1 = new EntitySet<tw_Donation>(new Action<tw_Donation>(attach_tw_Donations1), new Action<tw_Donation>(detach_tw_Donations1));
            _tw_Donations2 = new EntitySet<tw_Donation>(new Action<tw_Donation>(attach_tw_Donations2), new Action<tw_Donation>(detach_tw_Donations2));
            _tw_Donations3 = new EntitySet<tw_Donation>(new Action<tw_Donation>(attach_tw_Donations3), new Action<tw_Donation>(detach_tw_Donations3));
        }

        /// <summary>
        /// Assigning an equal value raises no events; PropertyChanging fires before the write so
        /// the old state can still be read.
        /// </summary>
        [Column(Storage = "_ThankYouID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ThankYouID
        { get { return _ThankYouID; } set { if (_ThankYouID != value) { SendPropertyChanging(); _ThankYouID = value; SendPropertyChanged("ThankYouID"); } } }

        /// <summary>
        /// The NOT NULL and 100-character limits are not checked in this setter; they are enforced
        /// by the database when the row is saved.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// String inequality compares contents ordinally. Assigning an equal string from another
        /// instance raises nothing, while a change only in letter case counts as a change.
        /// </summary>
        [Column(Storage = "_DonationType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string DonationType
        { get { return _DonationType; } set { if (_DonationType != value) { SendPropertyChanging(); _DonationType = value; SendPropertyChanged("DonationType"); } } }

        [Column(Storage = "_ThankYouType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string ThankYouType
        { get { return _ThankYouType; } set { if (_ThankYouType != value) { SendPropertyChanging(); _ThankYouType = value; SendPropertyChanged("ThankYouType"); } } }

        /// <summary>
        /// Nullable text of any length. Nothing in this class parses or checks it as a date.
        /// </summary>
        [Column(Storage = "_CompletedOn", DbType = "NVarChar(MAX)")]
        public string CompletedOn
        { get { return _CompletedOn; } set { if (_CompletedOn != value) { SendPropertyChanging(); _CompletedOn = value; SendPropertyChanged("CompletedOn"); } } }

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
        /// Donations whose InitialThankYouID equals this ThankYouID. Assign replaces the contents
        /// rather than the set, so the callbacks remain attached.
        /// </summary>
        [Association(Name = "tw_ThankYou_tw_Donation", Storage = "_tw_Donations", ThisKey = "ThankYouID", OtherKey = "InitialThankYouID")]
        public EntitySet<tw_Donation> tw_Donations
        { get { return _tw_Donations; } set { _tw_Donations.Assign(value); } }

        /// <summary>
        /// Donations whose PledgeCompleteThankYouID equals this row's key.
        /// </summary>
        [Association(Name = "tw_ThankYou_tw_Donation1", Storage = "_tw_Donations1", ThisKey = "ThankYouID", OtherKey = "PledgeCompleteThankYouID")]
        public EntitySet<tw_Donation> tw_Donations1
        { get { return _tw_Donations1; } set { _tw_Donations1.Assign(value); } }

        /// <summary>
        /// Donations whose YearEndThankYouID equals this row's key.
        /// </summary>
        [Association(Name = "tw_ThankYou_tw_Donation2", Storage = "_tw_Donations2", ThisKey = "ThankYouID", OtherKey = "YearEndThankYouID")]
        public EntitySet<tw_Donation> tw_Donations2
        { get { return _tw_Donations2; } set { _tw_Donations2.Assign(value); } }

        /// <summary>
        /// Donations whose RecurringGiftThankYouID equals this row's key.
        /// </summary>
        [Association(Name = "tw_ThankYou_tw_Donation3", Storage = "_tw_Donations3", ThisKey = "ThankYouID", OtherKey = "RecurringGiftThankYouID")]
        public EntitySet<tw_Donation> tw_Donations3
        { get { return _tw_Donations3; } set { _tw_Donations3.Assign(value); } }

        /// <summary>
        /// Runs when a donation is added to tw_Donations: raises this row's changing event, then
        /// sets the donation's tw_ThankYou to this row. Detaching sets it to null.
        /// </summary>
        private void attach_tw_Donations(tw_Donation entity) { SendPropertyChanging(); entity.tw_ThankYou = this; }
        private void detach_tw_Donations(tw_Donation entity) { SendPropertyChanging(); entity.tw_ThankYou = null; }

        /// <summary>
        /// The numbered sets pair with the numbered back references on tw_Donation: tw_Donations1
        /// with tw_ThankYou1, and likewise for 2 and 3. Mismatching them would attach a donation
        /// through the wrong column.
        /// </summary>
        private void attach_tw_Donations1(tw_Donation entity) { SendPropertyChanging(); entity.tw_ThankYou1 = this; }
        private void detach_tw_Donations1(tw_Donation entity) { SendPropertyChanging(); entity.tw_ThankYou1 = null; }

        private void attach_tw_Donations2(tw_Donation entity) { SendPropertyChanging(); entity.tw_ThankYou2 = this; }
        private void detach_tw_Donations2(tw_Donation entity) { SendPropertyChanging(); entity.tw_ThankYou2 = null; }

        private void attach_tw_Donations3(tw_Donation entity) { SendPropertyChanging(); entity.tw_ThankYou3 = this; }
        private void detach_tw_Donations3(tw_Donation entity) { SendPropertyChanging(); entity.tw_ThankYou3 = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Builds a new argument per call with the property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
