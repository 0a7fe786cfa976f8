/*
 * Holds one payment schedule item row as a LINQ to SQL entity. Its setters raise PropertyChanging
 * before, and PropertyChanged after, each real change. Each item refers to one
 * tw_LeadContractPaymentSchedule through a required key. The tw_LeadContractPaymentSchedule
 * property keeps three things in step: the EntityRef, the schedule's
 * tw_LeadContractPaymentScheduleItems collection and that key. Once the reference is loaded or
 * assigned, the key can change only through that property.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadContractPaymentScheduleItem, the row that LeadContractPaymentScheduleItem reads and writes; one column for each
    /// DataField property of LeadContractPaymentScheduleItem.
    /// </summary>
    [Table(Name = "dbo.tw_LeadContractPaymentScheduleItem")]
    public partial class tw_LeadContractPaymentScheduleItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-name argument used by every PropertyChanging call, allocated once for all
        /// instances.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadContractPaymentScheduleItemID;
        private Guid _LeadContractPaymentScheduleID;
        private string _DueDate;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private decimal? _Percentage;
        /// <summary>
        /// Starts empty, with HasLoadedOrAssignedValue false, which leaves the key settable until
        /// the association is used.
        /// </summary>
        private EntityRef<tw_LeadContractPaymentSchedule> _tw_LeadContractPaymentSchedule;

        public tw_LeadContractPaymentScheduleItem()
        {
            _tw_LeadContractPaymentSchedule = default(EntityRef<tw_LeadContractPaymentSchedule>);
        }

        [Column(Storage = "_LeadContractPaymentScheduleItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadContractPaymentScheduleItemID
        { get { return _LeadContractPaymentScheduleItemID; } set { if (_LeadContractPaymentScheduleItemID != value) { SendPropertyChanging(); _LeadContractPaymentScheduleItemID = value; SendPropertyChanged("LeadContractPaymentScheduleItemID"); } } }

        /// <summary>
        /// Setting the key directly throws ForeignKeyReferenceAlreadyHasValueException once the
        /// schedule reference is loaded or assigned, so the two cannot disagree.
        /// </summary>
        [Column(Storage = "_LeadContractPaymentScheduleID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadContractPaymentScheduleID
        { get { return _LeadContractPaymentScheduleID; } set { if (_LeadContractPaymentScheduleID != value) { if (_tw_LeadContractPaymentSchedule.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _LeadContractPaymentScheduleID = value; SendPropertyChanged("LeadContractPaymentScheduleID"); } } }

        /// <summary>
        /// The due date is required text of up to 50 characters, not a DateTime, and this entity
        /// does not parse it.
        /// </summary>
        [Column(Storage = "_DueDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string DueDate
        { get { return _DueDate; } set { if (_DueDate != value) { SendPropertyChanging(); _DueDate = value; SendPropertyChanged("DueDate"); } } }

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
        /// Decimal(9,4) allows four places after the point and at most five before it, for example
        /// 33.3333; the setter checks no range.
        /// </summary>
        [Column(Storage = "_Percentage", DbType = "Decimal(9,4)")]
        public decimal? Percentage
        { get { return _Percentage; } set { if (_Percentage != value) { SendPropertyChanging(); _Percentage = value; SendPropertyChanged("Percentage"); } } }

        [Association(Name = "tw_LeadContractPaymentSchedule_tw_LeadContractPaymentScheduleItem", Storage = "_tw_LeadContractPaymentSchedule", ThisKey = "LeadContractPaymentScheduleID", OtherKey = "LeadContractPaymentScheduleID", IsForeignKey = true)]
        public tw_LeadContractPaymentSchedule tw_LeadContractPaymentSchedule
        {
            get { return _tw_LeadContractPaymentSchedule.Entity; }
            set
            {
                tw_LeadContractPaymentSchedule previousValue = _tw_LeadContractPaymentSchedule.Entity;
                // Runs when the schedule changes, and also on the first assignment, so even
                // assigning null marks the reference as assigned.
                if (previousValue != value || _tw_LeadContractPaymentSchedule.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before removal from the old schedule's items, so a removal
                    // handler that sets this property to null finds nothing left to change.
                    if (previousValue != null) { _tw_LeadContractPaymentSchedule.Entity = null; previousValue.tw_LeadContractPaymentScheduleItems.Remove(this); }
                    _tw_LeadContractPaymentSchedule.Entity = value;
                    // Writes the key field directly because the key setter would now throw;
                    // clearing the link resets the key to default(Guid), since the column cannot
                    // hold null.
                    if (value != null) { value.tw_LeadContractPaymentScheduleItems.Add(this); _LeadContractPaymentScheduleID = value.LeadContractPaymentScheduleID; }
                    else _LeadContractPaymentScheduleID = default(Guid);
                    // Reports only the association name; no separate notification is raised for
                    // the key.
                    SendPropertyChanged("tw_LeadContractPaymentSchedule");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// LINQ to SQL uses this event to record original values before the first change; with no
        /// handlers attached, nothing is raised.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates a new argument object on each call, holding the name of the property that
        /// changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
