/*
 * Holds one contract line item row as a LINQ to SQL entity, with the same setter pattern as
 * tw_Lead: a setter acts only on a real change and raises PropertyChanging before and
 * PropertyChanged after. Its one association links ParentSystemClassID to a tw_SystemClass row and
 * keeps that row's tw_LeadContractLineItems collection in step. Once that reference is loaded or
 * assigned, ParentSystemClassID can change only through it. ParentID, AccountingItemID and
 * AccountingClassID are plain columns, with no related row loaded or checked here.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadContractLineItem, the row that LeadContractLineItem reads and writes; one column for each
    /// DataField property of LeadContractLineItem.
    /// </summary>
    [Table(Name = "dbo.tw_LeadContractLineItem")]
    public partial class tw_LeadContractLineItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// The same shared, empty-named arguments as in tw_Lead, reused by every
        /// SendPropertyChanging call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing fields that LINQ to SQL writes directly through the Storage settings. Only
        /// _tw_SystemClass wraps a related row.
        /// </summary>
        private Guid _LeadContractLineItemID;
        /// <summary>
        /// No association or guard exists for ParentID, so nothing in this class ties it to a row
        /// or checks it.
        /// </summary>
        private Guid _ParentID;
        /// <summary>
        /// An int key, so clearing tw_SystemClass leaves default(int) here instead of null.
        /// </summary>
        private int _ParentSystemClassID;
        private string _Title;
        private string _BehaviorType;
        private bool _Optional;
        private bool _AllowDiscount;
        private decimal? _DollarAmount;
        private decimal? _Percentage;
        private string _LineItemType;
        private Guid _AccountingItemID;
        private Guid? _AccountingClassID;
        private bool _OptedIn;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private bool _ExcludeFromTuitionSubtotal;
        private string _BeginDate;
        private string _EndDate;
        private bool _PerFamily;
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        /// <summary>
        /// The EntityRef starts unloaded, so the first assignment to tw_SystemClass always runs,
        /// and after that ParentSystemClassID can no longer be set directly.
        /// </summary>
        public tw_LeadContractLineItem()
        {
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage = "_LeadContractLineItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadContractLineItemID
        { get { return _LeadContractLineItemID; } set { if (_LeadContractLineItemID != value) { SendPropertyChanging(); _LeadContractLineItemID = value; SendPropertyChanged("LeadContractLineItemID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_SystemClass is loaded or
        /// assigned. Change the link by assigning tw_SystemClass instead.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        /// <summary>
        /// Title, BehaviorType and LineItemType are NOT NULL text columns marked CanBeNull = false,
        /// yet their setters do not reject null themselves.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_BehaviorType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string BehaviorType
        { get { return _BehaviorType; } set { if (_BehaviorType != value) { SendPropertyChanging(); _BehaviorType = value; SendPropertyChanged("BehaviorType"); } } }

        [Column(Storage = "_Optional", DbType = "Bit NOT NULL")]
        public bool Optional
        { get { return _Optional; } set { if (_Optional != value) { SendPropertyChanging(); _Optional = value; SendPropertyChanged("Optional"); } } }

        [Column(Storage = "_AllowDiscount", DbType = "Bit NOT NULL")]
        public bool AllowDiscount
        { get { return _AllowDiscount; } set { if (_AllowDiscount != value) { SendPropertyChanging(); _AllowDiscount = value; SendPropertyChanged("AllowDiscount"); } } }

        /// <summary>
        /// A nullable decimal on a Money column, so null and 0 are distinct. Going from null to 0
        /// counts as a change and raises both events.
        /// </summary>
        [Column(Storage = "_DollarAmount", DbType = "Money")]
        public decimal? DollarAmount
        { get { return _DollarAmount; } set { if (_DollarAmount != value) { SendPropertyChanging(); _DollarAmount = value; SendPropertyChanged("DollarAmount"); } } }

        /// <summary>
        /// Decimal(9,4) keeps four digits after the point and at most five before it. For example,
        /// 12.5 reads back as 12.5000, and 100000 or more does not fit the column.
        /// </summary>
        [Column(Storage = "_Percentage", DbType = "Decimal(9,4)")]
        public decimal? Percentage
        { get { return _Percentage; } set { if (_Percentage != value) { SendPropertyChanging(); _Percentage = value; SendPropertyChanged("Percentage"); } } }

        [Column(Storage = "_LineItemType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string LineItemType
        { get { return _LineItemType; } set { if (_LineItemType != value) { SendPropertyChanging(); _LineItemType = value; SendPropertyChanged("LineItemType"); } } }

        /// <summary>
        /// Not nullable, unlike AccountingClassID below, so a new object holds default(Guid) here
        /// until it is set.
        /// </summary>
        [Column(Storage = "_AccountingItemID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid AccountingItemID
        { get { return _AccountingItemID; } set { if (_AccountingItemID != value) { SendPropertyChanging(); _AccountingItemID = value; SendPropertyChanged("AccountingItemID"); } } }

        [Column(Storage = "_AccountingClassID", DbType = "UniqueIdentifier")]
        public Guid? AccountingClassID
        { get { return _AccountingClassID; } set { if (_AccountingClassID != value) { SendPropertyChanging(); _AccountingClassID = value; SendPropertyChanged("AccountingClassID"); } } }

        [Column(Storage = "_OptedIn", DbType = "Bit NOT NULL")]
        public bool OptedIn
        { get { return _OptedIn; } set { if (_OptedIn != value) { SendPropertyChanging(); _OptedIn = value; SendPropertyChanged("OptedIn"); } } }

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

        [Column(Storage = "_ExcludeFromTuitionSubtotal", DbType = "Bit NOT NULL")]
        public bool ExcludeFromTuitionSubtotal
        { get { return _ExcludeFromTuitionSubtotal; } set { if (_ExcludeFromTuitionSubtotal != value) { SendPropertyChanging(); _ExcludeFromTuitionSubtotal = value; SendPropertyChanged("ExcludeFromTuitionSubtotal"); } } }

        /// <summary>
        /// Stored as text of up to 50 characters. Nothing here parses BeginDate or EndDate or
        /// checks their order.
        /// </summary>
        [Column(Storage = "_BeginDate", DbType = "NVarChar(50)")]
        public string BeginDate
        { get { return _BeginDate; } set { if (_BeginDate != value) { SendPropertyChanging(); _BeginDate = value; SendPropertyChanged("BeginDate"); } } }

        [Column(Storage = "_EndDate", DbType = "NVarChar(50)")]
        public string EndDate
        { get { return _EndDate; } set { if (_EndDate != value) { SendPropertyChanging(); _EndDate = value; SendPropertyChanged("EndDate"); } } }

        [Column(Storage = "_PerFamily", DbType = "Bit NOT NULL")]
        public bool PerFamily
        { get { return _PerFamily; } set { if (_PerFamily != value) { SendPropertyChanging(); _PerFamily = value; SendPropertyChanged("PerFamily"); } } }

        /// <summary>
        /// Joins ParentSystemClassID on this row to SystemClassID on the system class, with this
        /// row holding the key.
        /// </summary>
        [Association(Name = "tw_SystemClass_tw_LeadContractLineItem", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                // For example, on a new item, assigning a class whose SystemClassID is 7 finds
                // previousValue null, which differs from the new value. Changing is raised, there
                // is nothing to detach, the item joins that class's tw_LeadContractLineItems, and
                // _ParentSystemClassID becomes 7.
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove, so a re-entrant set back to null
                    // finds nothing to change.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_LeadContractLineItems.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // Writes the key field directly, because the ParentSystemClassID setter would
                    // throw now that the reference holds a value. As a result PropertyChanged
                    // names only tw_SystemClass, not the key.
                    if (value != null) { value.tw_LeadContractLineItems.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        /// <summary>
        /// Same pair of events as in tw_Lead, which a tracking DataContext subscribes to.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks for subscribers before invoking and sends the shared empty-named arguments.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates new arguments on each call carrying the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
