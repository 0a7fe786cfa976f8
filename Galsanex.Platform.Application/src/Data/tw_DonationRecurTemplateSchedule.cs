/*
 * Holds one schedule row, with its date kept as text, linked for LINQ to SQL to a required
 * tw_DonationRecurTemplate and an optional tw_Donation. Column properties write private fields and
 * raise change events only on a real change. Each link is kept as a key column plus an EntityRef.
 * Each navigation setter keeps its key, its reference and the other side's
 * tw_DonationRecurTemplateSchedules collection in step, and after a reference is set its key
 * cannot be written directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DonationRecurTemplateSchedule, the row that DonationRecurTemplateSchedule reads and writes; one column for each
    /// DataField property of DonationRecurTemplateSchedule.
    /// </summary>
    [Table(Name = "dbo.tw_DonationRecurTemplateSchedule")]
    public partial class tw_DonationRecurTemplateSchedule : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One cached empty-name argument serves every PropertyChanging call, so raising it
        /// allocates nothing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DonationRecurTemplateScheduleID;
        private Guid _DonationRecurTemplateID;
        private string _ScheduleDate;
        private Guid? _DonationID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// The two references are independent. Each starts neither loaded nor assigned, so its key
        /// column can be set freely until then.
        /// </summary>
        private EntityRef<tw_DonationRecurTemplate> _tw_DonationRecurTemplate;
        private EntityRef<tw_Donation> _tw_Donation;

        public tw_DonationRecurTemplateSchedule()
        {
            _tw_DonationRecurTemplate = default(EntityRef<tw_DonationRecurTemplate>);
            _tw_Donation = default(EntityRef<tw_Donation>);
        }

        [Column(Storage = "_DonationRecurTemplateScheduleID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DonationRecurTemplateScheduleID
        { get { return _DonationRecurTemplateScheduleID; } set { if (_DonationRecurTemplateScheduleID != value) { SendPropertyChanging(); _DonationRecurTemplateScheduleID = value; SendPropertyChanged("DonationRecurTemplateScheduleID"); } } }

        /// <summary>
        /// Required key. It throws ForeignKeyReferenceAlreadyHasValueException once
        /// tw_DonationRecurTemplate is loaded or assigned.
        /// </summary>
        [Column(Storage = "_DonationRecurTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DonationRecurTemplateID
        { get { return _DonationRecurTemplateID; } set { if (_DonationRecurTemplateID != value) { if (_tw_DonationRecurTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _DonationRecurTemplateID = value; SendPropertyChanged("DonationRecurTemplateID"); } } }

        /// <summary>
        /// The schedule date is text of up to 50 characters; the setter does no parsing or format
        /// check.
        /// </summary>
        [Column(Storage = "_ScheduleDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string ScheduleDate
        { get { return _ScheduleDate; } set { if (_ScheduleDate != value) { SendPropertyChanging(); _ScheduleDate = value; SendPropertyChanged("ScheduleDate"); } } }

        /// <summary>
        /// Optional key, where null means no donation is linked. Like the template key, it throws
        /// once tw_Donation is loaded or assigned, so set it through that property from then on.
        /// </summary>
        [Column(Storage = "_DonationID", DbType = "UniqueIdentifier")]
        public Guid? DonationID
        { get { return _DonationID; } set { if (_DonationID != value) { if (_tw_Donation.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _DonationID = value; SendPropertyChanged("DonationID"); } } }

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
        /// The body runs on a different value or before any load, so a first null still marks the
        /// reference as assigned. Clearing it writes Guid.Empty into the key, because that field is
        /// a non-nullable Guid. Keys are written straight to the field, so no separate key event
        /// fires.
        /// </summary>
        [Association(Name = "tw_DonationRecurTemplate_tw_DonationRecurTemplateSchedule", Storage = "_tw_DonationRecurTemplate", ThisKey = "DonationRecurTemplateID", OtherKey = "DonationRecurTemplateID", IsForeignKey = true)]
        public tw_DonationRecurTemplate tw_DonationRecurTemplate
        {
            get { return _tw_DonationRecurTemplate.Entity; }
            set
            {
                tw_DonationRecurTemplate previousValue = _tw_DonationRecurTemplate.Entity;
                if (previousValue != value || _tw_DonationRecurTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before Remove and set before Add. Any callback from a
                    // collection into this setter therefore finds no change and returns.
                    if (previousValue != null) { _tw_DonationRecurTemplate.Entity = null; previousValue.tw_DonationRecurTemplateSchedules.Remove(this); }
                    _tw_DonationRecurTemplate.Entity = value;
                    if (value != null) { value.tw_DonationRecurTemplateSchedules.Add(this); _DonationRecurTemplateID = value.DonationRecurTemplateID; }
                    else _DonationRecurTemplateID = default(Guid);
                    SendPropertyChanged("tw_DonationRecurTemplate");
                }
            }
        }

        /// <summary>
        /// This follows the same pattern as the template link, except that clearing it writes null
        /// into the nullable DonationID rather than Guid.Empty.
        /// </summary>
        [Association(Name = "tw_Donation_tw_DonationRecurTemplateSchedule", Storage = "_tw_Donation", ThisKey = "DonationID", OtherKey = "DonationID", IsForeignKey = true)]
        public tw_Donation tw_Donation
        {
            get { return _tw_Donation.Entity; }
            set
            {
                tw_Donation previousValue = _tw_Donation.Entity;
                if (previousValue != value || _tw_Donation.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Donation.Entity = null; previousValue.tw_DonationRecurTemplateSchedules.Remove(this); }
                    _tw_Donation.Entity = value;
                    // Example: linking a schedule to donation D adds it to D's
                    // tw_DonationRecurTemplateSchedules and sets DonationID to D's key. Setting
                    // null later leaves DonationID null.
                    if (value != null) { value.tw_DonationRecurTemplateSchedules.Add(this); _DonationID = value.DonationID; }
                    else _DonationID = default(Guid?);
                    SendPropertyChanged("tw_Donation");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Must fire before a field is written so a tracking DataContext can record the original
        /// value; it does nothing with no subscriber.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fires after the write, with the property name in a new argument.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
