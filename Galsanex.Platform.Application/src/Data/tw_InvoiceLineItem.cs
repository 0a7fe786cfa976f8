/*
 * Maps dbo.tw_InvoiceLineItem rows for LINQ to SQL. Unlike the other entities here, it links to
 * other entities: each line belongs to one tw_Invoice and one tw_AccountingItem, optionally to a
 * tw_AccountingClass, and owns a set of tw_InvoiceLineItemJoin rows. Each foreign-key Guid is
 * mirrored by an EntityRef. The association setters keep both sides in step: they remove the line
 * from the old parent's collection, add it to the new one and copy the parent's key into the Guid
 * field. Once an EntityRef is loaded or assigned, the raw key can no longer be changed directly,
 * so changes must go through the object property.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_InvoiceLineItem, the row that InvoiceLineItem reads and writes; one column for each
    /// DataField property of InvoiceLineItem.
    /// </summary>
    [Table(Name = "dbo.tw_InvoiceLineItem")]
    public partial class tw_InvoiceLineItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _InvoiceLineItemID;
        private Guid _InvoiceID;
        private decimal _Quantity;
        private Guid _AccountingItemID;
        private string _Description;
        private Guid? _AccountingClassID;
        private decimal _Rate;
        /// <summary>
        /// Quantity, Rate, Adjustment and TotalAmount are stored independently; nothing in this
        /// class computes TotalAmount from the others, so whatever value is set is what gets
        /// stored.
        /// </summary>
        private decimal _TotalAmount;
        private decimal _Adjustment;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Child rows of tw_InvoiceLineItemJoin whose InvoiceLineItemID matches this line's key.
        /// </summary>
        private EntitySet<tw_InvoiceLineItemJoin> _tw_InvoiceLineItemJoins;
        /// <summary>
        /// Parent references. A default EntityRef holds no entity and reports
        /// HasLoadedOrAssignedValue as false until it is loaded or assigned, and the key setters
        /// below depend on that flag.
        /// </summary>
        private EntityRef<tw_Invoice> _tw_Invoice;
        private EntityRef<tw_AccountingItem> _tw_AccountingItem;
        private EntityRef<tw_AccountingClass> _tw_AccountingClass;

        public tw_InvoiceLineItem()
        {
            // The two callbacks run when a join row is added to or removed from the set, pointing
            // that row's back-reference at this line or clearing it. Adding through
            // tw_InvoiceLineItemJoins therefore also links the join to this line.
            _tw_InvoiceLineItemJoins = new EntitySet<tw_InvoiceLineItemJoin>(new Action<tw_InvoiceLineItemJoin>(attach_tw_InvoiceLineItemJoins), new Action<tw_InvoiceLineItemJoin>(detach_tw_InvoiceLineItemJoins));
            // Starts each parent reference empty and unloaded, the same state a field's own
            // default gives.
            _tw_Invoice = default(EntityRef<tw_Invoice>);
            _tw_AccountingItem = default(EntityRef<tw_AccountingItem>);
            _tw_AccountingClass = default(EntityRef<tw_AccountingClass>);
        }

        [Column(Storage = "_InvoiceLineItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid InvoiceLineItemID
        { get { return _InvoiceLineItemID; } set { if (_InvoiceLineItemID != value) { SendPropertyChanging(); _InvoiceLineItemID = value; SendPropertyChanged("InvoiceLineItemID"); } } }

        /// <summary>
        /// Once _tw_Invoice is loaded or assigned, setting a different InvoiceID throws
        /// ForeignKeyReferenceAlreadyHasValueException, so the key and the referenced invoice
        /// cannot disagree; reassign through tw_Invoice instead. Setting the same value passes,
        /// because the equality check comes first.
        /// </summary>
        [Column(Storage = "_InvoiceID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid InvoiceID
        { get { return _InvoiceID; } set { if (_InvoiceID != value) { if (_tw_Invoice.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _InvoiceID = value; SendPropertyChanged("InvoiceID"); } } }

        /// <summary>
        /// Decimal(9,4) allows 9 digits with 4 after the point, so the range is up to 99999.9999.
        /// For example, 2.5 is stored as 2.5000, but 123456 does not fit.
        /// </summary>
        [Column(Storage = "_Quantity", DbType = "Decimal(9,4) NOT NULL")]
        public decimal Quantity
        { get { return _Quantity; } set { if (_Quantity != value) { SendPropertyChanging(); _Quantity = value; SendPropertyChanged("Quantity"); } } }

        [Column(Storage = "_AccountingItemID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid AccountingItemID
        { get { return _AccountingItemID; } set { if (_AccountingItemID != value) { if (_tw_AccountingItem.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _AccountingItemID = value; SendPropertyChanged("AccountingItemID"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(200) NOT NULL", CanBeNull = false)]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// Nullable key with the same guard as InvoiceID: once the class reference is loaded or
        /// assigned, only tw_AccountingClass may change it.
        /// </summary>
        [Column(Storage = "_AccountingClassID", DbType = "UniqueIdentifier")]
        public Guid? AccountingClassID
        { get { return _AccountingClassID; } set { if (_AccountingClassID != value) { if (_tw_AccountingClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _AccountingClassID = value; SendPropertyChanged("AccountingClassID"); } } }

        [Column(Storage = "_Rate", DbType = "Decimal(9,4) NOT NULL")]
        public decimal Rate
        { get { return _Rate; } set { if (_Rate != value) { SendPropertyChanging(); _Rate = value; SendPropertyChanged("Rate"); } } }

        /// <summary>
        /// SQL Server money keeps four decimal places, matching the scale of the Decimal(9,4)
        /// columns.
        /// </summary>
        [Column(Storage = "_TotalAmount", DbType = "Money NOT NULL")]
        public decimal TotalAmount
        { get { return _TotalAmount; } set { if (_TotalAmount != value) { SendPropertyChanging(); _TotalAmount = value; SendPropertyChanged("TotalAmount"); } } }

        [Column(Storage = "_Adjustment", DbType = "Decimal(9,4) NOT NULL")]
        public decimal Adjustment
        { get { return _Adjustment; } set { if (_Adjustment != value) { SendPropertyChanging(); _Adjustment = value; SendPropertyChanged("Adjustment"); } } }

        /// <summary>
        /// ORDER is reserved in T-SQL, hence the bracketed column name.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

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
        /// Assign keeps the same EntitySet instance, whose attach and detach callbacks were set in
        /// the constructor, and only replaces its contents.
        /// </summary>
        [Association(Name = "tw_InvoiceLineItem_tw_InvoiceLineItemJoin", Storage = "_tw_InvoiceLineItemJoins", ThisKey = "InvoiceLineItemID", OtherKey = "InvoiceLineItemID")]
        public EntitySet<tw_InvoiceLineItemJoin> tw_InvoiceLineItemJoins
        { get { return _tw_InvoiceLineItemJoins; } set { _tw_InvoiceLineItemJoins.Assign(value); } }

        [Association(Name = "tw_Invoice_tw_InvoiceLineItem", Storage = "_tw_Invoice", ThisKey = "InvoiceID", OtherKey = "InvoiceID", IsForeignKey = true)]
        public tw_Invoice tw_Invoice
        {
            get { return _tw_Invoice.Entity; }
            set
            {
                // Reading Entity can first load the current invoice from the database when the
                // reference is deferred and not yet loaded.
                tw_Invoice previousValue = _tw_Invoice.Entity;
                // The second test lets the first assignment run even when old and new are both
                // null. The reference then counts as assigned, and InvoiceID is locked afterwards.
                if (previousValue != value || _tw_Invoice.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove. If removing from the old invoice's
                    // collection sets this property back to null, the nested call finds nothing to
                    // change and returns.
                    if (previousValue != null) { _tw_Invoice.Entity = null; previousValue.tw_InvoiceLineItems.Remove(this); }
                    _tw_Invoice.Entity = value;
                    // The new entity is stored before Add, so a nested set to the same invoice is
                    // a no-op. The key is then copied from the invoice straight into the field,
                    // bypassing the InvoiceID setter and its guard.
                    if (value != null) { value.tw_InvoiceLineItems.Add(this); _InvoiceID = value.InvoiceID; }
                    else _InvoiceID = default(Guid);
                    SendPropertyChanged("tw_Invoice");
                }
            }
        }

        [Association(Name = "tw_AccountingItem_tw_InvoiceLineItem", Storage = "_tw_AccountingItem", ThisKey = "AccountingItemID", OtherKey = "AccountingItemID", IsForeignKey = true)]
        public tw_AccountingItem tw_AccountingItem
        {
            get { return _tw_AccountingItem.Entity; }
            set
            {
                tw_AccountingItem previousValue = _tw_AccountingItem.Entity;
                // Same steps as tw_Invoice. For example, moving a line from item A to item B
                // removes it from A's tw_InvoiceLineItems, adds it to B's and sets
                // AccountingItemID to B's AccountingItemID.
                if (previousValue != value || _tw_AccountingItem.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_AccountingItem.Entity = null; previousValue.tw_InvoiceLineItems.Remove(this); }
                    _tw_AccountingItem.Entity = value;
                    if (value != null) { value.tw_InvoiceLineItems.Add(this); _AccountingItemID = value.AccountingItemID; }
                    else _AccountingItemID = default(Guid);
                    SendPropertyChanged("tw_AccountingItem");
                }
            }
        }

        [Association(Name = "tw_AccountingClass_tw_InvoiceLineItem", Storage = "_tw_AccountingClass", ThisKey = "AccountingClassID", OtherKey = "AccountingClassID", IsForeignKey = true)]
        public tw_AccountingClass tw_AccountingClass
        {
            get { return _tw_AccountingClass.Entity; }
            set
            {
                tw_AccountingClass previousValue = _tw_AccountingClass.Entity;
                if (previousValue != value || _tw_AccountingClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_AccountingClass.Entity = null; previousValue.tw_InvoiceLineItems.Remove(this); }
                    _tw_AccountingClass.Entity = value;
                    // The class link is optional: clearing it sets AccountingClassID to null,
                    // which the nullable column stores as NULL.
                    if (value != null) { value.tw_InvoiceLineItems.Add(this); _AccountingClassID = value.AccountingClassID; }
                    else _AccountingClassID = default(Guid?);
                    SendPropertyChanged("tw_AccountingClass");
                }
            }
        }

        /// <summary>
        /// Run by the EntitySet on add. PropertyChanging is raised first so the tracker records
        /// this line as changing, then the join's back-reference is pointed here; detach mirrors
        /// this with null.
        /// </summary>
        private void attach_tw_InvoiceLineItemJoins(tw_InvoiceLineItemJoin entity) { SendPropertyChanging(); entity.tw_InvoiceLineItem = this; }
        private void detach_tw_InvoiceLineItemJoins(tw_InvoiceLineItemJoin entity) { SendPropertyChanging(); entity.tw_InvoiceLineItem = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after each real change with the property or association name, such as tw_Invoice
        /// after a parent swap.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
