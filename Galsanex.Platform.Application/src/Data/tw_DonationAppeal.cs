/*
 * Holds one donation-appeal row for LINQ to SQL. Scalar column properties write private fields and
 * raise change events only on a real change. Three EntitySets hold the child recurring templates,
 * templates and donations, joined on DonationAppealID. Each set is built with attach and detach
 * callbacks, so adding a child points its tw_DonationAppeal back at this appeal and removing it
 * clears that link, keeping both sides of each association consistent.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DonationAppeal, the row that DonationAppeal reads and writes; one column for each
    /// DataField property of DonationAppeal.
    /// </summary>
    [Table(Name = "dbo.tw_DonationAppeal")]
    public partial class tw_DonationAppeal : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One cached argument with an empty property name serves all PropertyChanging calls, so no
        /// allocation happens per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DonationAppealID;
        private string _Title;
        private string _Code;
        private decimal _GoalAmount;
        private bool _Active;
        private bool _IsPublic;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// This is a plain nullable column with no association in this class. Its setter changes it
        /// without any ForeignKeyReferenceAlreadyHasValueException check.
        /// </summary>
        private Guid? _DonationCampaignID;
        private EntitySet<tw_DonationRecurTemplate> _tw_DonationRecurTemplates;
        private EntitySet<tw_DonationTemplate> _tw_DonationTemplates;
        private EntitySet<tw_Donation> _tw_Donations;

        /// <summary>
        /// The sets get their callbacks here, before any mapping or caller touches them. Without
        /// the callbacks, adding a child would leave that child's tw_DonationAppeal unchanged.
        /// </summary>
        public tw_DonationAppeal()
        {
            _tw_DonationRecurTemplates = new EntitySet<tw_DonationRecurTemplate>(new Action<tw_DonationRecurTemplate>(attach_tw_DonationRecurTemplates), new Action<tw_DonationRecurTemplate>(detach_tw_DonationRecurTemplates));
            _tw_DonationTemplates = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(attach_tw_DonationTemplates), new Action<tw_DonationTemplate>(detach_tw_DonationTemplates));
            _tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(attach_tw_Donations), new Action<tw_Donation>(detach_tw_Donations));
        }

        [Column(Storage = "_DonationAppealID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DonationAppealID
        { get { return _DonationAppealID; } set { if (_DonationAppealID != value) { SendPropertyChanging(); _DonationAppealID = value; SendPropertyChanged("DonationAppealID"); } } }

        /// <summary>
        /// The column is required and limited to 100 characters, but the setter itself checks
        /// neither null nor length.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Code", DbType = "NVarChar(50)")]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        /// <summary>
        /// Money maps to decimal here. The setter accepts any decimal, including negatives, with no
        /// range check.
        /// </summary>
        [Column(Storage = "_GoalAmount", DbType = "Money NOT NULL")]
        public decimal GoalAmount
        { get { return _GoalAmount; } set { if (_GoalAmount != value) { SendPropertyChanging(); _GoalAmount = value; SendPropertyChanged("GoalAmount"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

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

        [Column(Storage = "_DonationCampaignID", DbType = "UniqueIdentifier")]
        public Guid? DonationCampaignID
        { get { return _DonationCampaignID; } set { if (_DonationCampaignID != value) { SendPropertyChanging(); _DonationCampaignID = value; SendPropertyChanged("DonationCampaignID"); } } }

        /// <summary>
        /// Setting this property does not replace the set object: Assign swaps its contents. The
        /// callbacks built in the constructor therefore stay attached to the collection.
        /// </summary>
        [Association(Name = "tw_DonationAppeal_tw_DonationRecurTemplate", Storage = "_tw_DonationRecurTemplates", ThisKey = "DonationAppealID", OtherKey = "DonationAppealID")]
        public EntitySet<tw_DonationRecurTemplate> tw_DonationRecurTemplates
        { get { return _tw_DonationRecurTemplates; } set { _tw_DonationRecurTemplates.Assign(value); } }

        [Association(Name = "tw_DonationAppeal_tw_DonationTemplate", Storage = "_tw_DonationTemplates", ThisKey = "DonationAppealID", OtherKey = "DonationAppealID")]
        public EntitySet<tw_DonationTemplate> tw_DonationTemplates
        { get { return _tw_DonationTemplates; } set { _tw_DonationTemplates.Assign(value); } }

        [Association(Name = "tw_DonationAppeal_tw_Donation", Storage = "_tw_Donations", ThisKey = "DonationAppealID", OtherKey = "DonationAppealID")]
        public EntitySet<tw_Donation> tw_Donations
        { get { return _tw_Donations; } set { _tw_Donations.Assign(value); } }

        /// <summary>
        /// The set runs this callback on Add. It raises PropertyChanging on this appeal, since its
        /// set is about to change, and then points the child's tw_DonationAppeal here. Example:
        /// adding a recurring template makes that template's tw_DonationAppeal this appeal.
        /// </summary>
        private void attach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity) { SendPropertyChanging(); entity.tw_DonationAppeal = this; }
        /// <summary>
        /// The set runs this callback on Remove. It sets the child's tw_DonationAppeal to null, so
        /// the child no longer refers to this appeal.
        /// </summary>
        private void detach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity) { SendPropertyChanging(); entity.tw_DonationAppeal = null; }

        private void attach_tw_DonationTemplates(tw_DonationTemplate entity) { SendPropertyChanging(); entity.tw_DonationAppeal = this; }
        private void detach_tw_DonationTemplates(tw_DonationTemplate entity) { SendPropertyChanging(); entity.tw_DonationAppeal = null; }

        /// <summary>
        /// Donations use the same pairing: attach points the donation here and detach clears it,
        /// each after notifying.
        /// </summary>
        private void attach_tw_Donations(tw_Donation entity) { SendPropertyChanging(); entity.tw_DonationAppeal = this; }
        private void detach_tw_Donations(tw_Donation entity) { SendPropertyChanging(); entity.tw_DonationAppeal = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This must fire before a field is written, so a tracking DataContext can copy the
        /// original value. With no subscriber, no call is made.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fires after the write, with the property's name in a new argument each time.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
