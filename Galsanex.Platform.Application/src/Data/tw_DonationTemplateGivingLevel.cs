/*
 * Holds one giving level of a donation template as a LINQ to SQL entity. Each private field is the
 * storage for one column, and each public setter raises PropertyChanging before and
 * PropertyChanged after a real change. A level links up to one tw_DonationTemplate through
 * DonationTemplateID and down to many tw_Donation rows through an EntitySet. The
 * tw_DonationTemplate setter and the attach/detach callbacks keep the key, the reference and both
 * collections in step. Until the template reference is loaded or assigned, the key can be changed
 * directly; after that it can only be changed through the object.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DonationTemplateGivingLevel, the row that DonationTemplateGivingLevel reads and writes; one column for each
    /// DataField property of DonationTemplateGivingLevel.
    /// </summary>
    [Table(Name = "dbo.tw_DonationTemplateGivingLevel")]
    public partial class tw_DonationTemplateGivingLevel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Built once and reused for every PropertyChanging raise on every instance, so raising
        /// that event allocates nothing; it is not tied to any one property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing fields named by each Column attribute's Storage setting; LINQ to SQL writes
        /// these directly when it reads a row, so loading runs no setters and raises no change
        /// events.
        /// </summary>
        private Guid _DonationTemplateGivingLevelID;
        private Guid _DonationTemplateID;
        private string _Title;
        private string _Description;
        private string _Reward;
        private int _Order;
        private bool _Default;
        private decimal _Amount;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Donations that point at this level; the constructor wires it with callbacks so adding or
        /// removing a donation also rewrites that donation's back reference.
        /// </summary>
        private EntitySet<tw_Donation> _tw_Donations;
        /// <summary>
        /// Reference to the parent template; its HasLoadedOrAssignedValue flag decides whether
        /// DonationTemplateID may still be written directly.
        /// </summary>
        private EntityRef<tw_DonationTemplate> _tw_DonationTemplate;

        public tw_DonationTemplateGivingLevel()
        {
            // Must be created here, because the tw_Donations getter returns this field without a
            // null check and its setter calls Assign on it.
            _tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(attach_tw_Donations), new Action<tw_Donation>(detach_tw_Donations));
            // Starts with no entity and HasLoadedOrAssignedValue false, so DonationTemplateID
            // stays writable until a template is loaded or assigned.
            _tw_DonationTemplate = default(EntityRef<tw_DonationTemplate>);
        }

        /// <summary>
        /// Primary key that tw_Donations joins on. Assigning the value already held raises no
        /// events, and the same holds for every setter in the class.
        /// </summary>
        [Column(Storage = "_DonationTemplateGivingLevelID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DonationTemplateGivingLevelID
        { get { return _DonationTemplateGivingLevelID; } set { if (_DonationTemplateGivingLevelID != value) { SendPropertyChanging(); _DonationTemplateGivingLevelID = value; SendPropertyChanged("DonationTemplateGivingLevelID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_DonationTemplate has been
        /// loaded or assigned, even if it was assigned null; from then on, change the link through
        /// tw_DonationTemplate, which writes this field itself.
        /// </summary>
        [Column(Storage = "_DonationTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DonationTemplateID
        { get { return _DonationTemplateID; } set { if (_DonationTemplateID != value) { if (_tw_DonationTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _DonationTemplateID = value; SendPropertyChanged("DonationTemplateID"); } } }

        /// <summary>
        /// CanBeNull = false and the 100-character limit live only in the mapping; the setter
        /// stores whatever string it is given.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_Reward", DbType = "NVarChar(100)")]
        public string Reward
        { get { return _Reward; } set { if (_Reward != value) { SendPropertyChanging(); _Reward = value; SendPropertyChanged("Reward"); } } }

        /// <summary>
        /// Order and Default are T-SQL reserved words, hence the bracketed column names.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        /// <summary>
        /// Decimal equality ignores scale, so assigning 25.00m when 25.0m is stored is not a
        /// change: no events fire and 25.0m stays. The Money column keeps four decimal places.
        /// </summary>
        [Column(Storage = "_Amount", DbType = "Money NOT NULL")]
        public decimal Amount
        { get { return _Amount; } set { if (_Amount != value) { SendPropertyChanging(); _Amount = value; SendPropertyChanged("Amount"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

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
        /// One-to-many link to donations whose DonationTemplateGivingLevelID equals this key. The
        /// setter hands the items to Assign, which fills the existing set so its attach and detach
        /// callbacks still run for each item.
        /// </summary>
        [Association(Name = "tw_DonationTemplateGivingLevel_tw_Donation", Storage = "_tw_Donations", ThisKey = "DonationTemplateGivingLevelID", OtherKey = "DonationTemplateGivingLevelID")]
        public EntitySet<tw_Donation> tw_Donations
        { get { return _tw_Donations; } set { _tw_Donations.Assign(value); } }

        [Association(Name = "tw_DonationTemplate_tw_DonationTemplateGivingLevel", Storage = "_tw_DonationTemplate", ThisKey = "DonationTemplateID", OtherKey = "DonationTemplateID", IsForeignKey = true)]
        public tw_DonationTemplate tw_DonationTemplate
        {
            // Reading Entity may load the template on demand when the row came from a DataContext
            // with deferred loading.
            get { return _tw_DonationTemplate.Entity; }
            set
            {
                // Captured before anything changes, so the old template can be unlinked below.
                tw_DonationTemplate previousValue = _tw_DonationTemplate.Entity;
                // Also runs on the first assignment when both values are null: on a fresh object,
                // setting null still marks the reference as assigned and resets
                // DonationTemplateID.
                if (previousValue != value || _tw_DonationTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before this level is removed from the old
                    // template's collection. If that removal calls back into this setter with
                    // null, it sees null on both sides and an assigned reference, so it stops
                    // instead of recursing.
                    if (previousValue != null) { _tw_DonationTemplate.Entity = null; previousValue.tw_DonationTemplateGivingLevels.Remove(this); }
                    _tw_DonationTemplate.Entity = value;
                    // Example: moving from template A to B removes this level from A's
                    // tw_DonationTemplateGivingLevels, adds it to B's, and copies
                    // B.DonationTemplateID into the field directly, bypassing the key setter's
                    // exception. Clearing to null sets the key to default(Guid).
                    if (value != null) { value.tw_DonationTemplateGivingLevels.Add(this); _DonationTemplateID = value.DonationTemplateID; }
                    else _DonationTemplateID = default(Guid);
                    SendPropertyChanged("tw_DonationTemplate");
                }
            }
        }

        /// <summary>
        /// Runs when a donation is added to tw_Donations: it raises PropertyChanging on this level
        /// first, then points the donation's back reference here.
        /// </summary>
        private void attach_tw_Donations(tw_Donation entity) { SendPropertyChanging(); entity.tw_DonationTemplateGivingLevel = this; }
        /// <summary>
        /// Runs when a donation leaves tw_Donations and sets that donation's back reference to
        /// null.
        /// </summary>
        private void detach_tw_Donations(tw_Donation entity) { SendPropertyChanging(); entity.tw_DonationTemplateGivingLevel = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before a field is written, so a listener such as the DataContext change tracker
        /// can read the old value. It is skipped when nothing subscribes.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Unlike the changing event, this builds new args on each call so they can carry the
        /// changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
