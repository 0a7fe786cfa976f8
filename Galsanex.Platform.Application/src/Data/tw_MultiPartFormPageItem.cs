/*
 * Maps one row of dbo.tw_MultiPartFormPageItem for LINQ to SQL. An item belongs to one
 * tw_MultiPartFormPage and owns two child collections, tw_MultiPartFormInstanceData and
 * tw_MultiPartFormPageItemData rows. Column setters write only on a real change and raise
 * PropertyChanging before and PropertyChanged after the write. The tw_MultiPartFormPage setter
 * keeps MultiPartFormPageID, the EntityRef and the page's item collection consistent. The attach
 * and detach callbacks set or clear each child's back-reference when it is added to or removed
 * from either collection. Once the page reference is loaded or assigned, the key can only change
 * through that reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_MultiPartFormPageItem, the row that MultiPartFormPageItem reads and writes; one column for each
    /// DataField property of MultiPartFormPageItem.
    /// </summary>
    [Table(Name = "dbo.tw_MultiPartFormPageItem")]
    public partial class tw_MultiPartFormPageItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance, since the changing event never carries a property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _MultiPartFormPageItemID;
        private Guid _MultiPartFormPageID;
        /// <summary>
        /// A plain column with no association in this class, so its setter has no foreign-key
        /// check.
        /// </summary>
        private Guid _MPFBaseID;
        private string _Title;
        private bool _IsRequired;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the instance-data children keyed by MultiPartFormPageItemID; the handlers passed
        /// in the constructor keep their back-references pointing here.
        /// </summary>
        private EntitySet<tw_MultiPartFormInstanceData> _tw_MultiPartFormInstanceDatas;
        /// <summary>
        /// Holds the item-data children keyed by MultiPartFormPageItemID; the handlers passed in
        /// the constructor maintain each child's tw_MultiPartFormPageItem reference.
        /// </summary>
        private EntitySet<tw_MultiPartFormPageItemData> _tw_MultiPartFormPageItemDatas;
        private EntityRef<tw_MultiPartFormPage> _tw_MultiPartFormPage;

        public tw_MultiPartFormPageItem()
        {
            // Wiring the attach and detach handlers here means Add and Remove on
            // tw_MultiPartFormInstanceDatas also update each child's parent reference and foreign
            // key.
            _tw_MultiPartFormInstanceDatas = new EntitySet<tw_MultiPartFormInstanceData>(new Action<tw_MultiPartFormInstanceData>(attach_tw_MultiPartFormInstanceDatas), new Action<tw_MultiPartFormInstanceData>(detach_tw_MultiPartFormInstanceDatas));
            // The same wiring for the item-data set: Add points the child at this item and copies
            // this item's key, and Remove clears both.
            _tw_MultiPartFormPageItemDatas = new EntitySet<tw_MultiPartFormPageItemData>(new Action<tw_MultiPartFormPageItemData>(attach_tw_MultiPartFormPageItemDatas), new Action<tw_MultiPartFormPageItemData>(detach_tw_MultiPartFormPageItemDatas));
            // Starts with no loaded or assigned page, so MultiPartFormPageID can be set directly
            // until a page is attached or loaded.
            _tw_MultiPartFormPage = default(EntityRef<tw_MultiPartFormPage>);
        }

        [Column(Storage = "_MultiPartFormPageItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid MultiPartFormPageItemID
        { get { return _MultiPartFormPageItemID; } set { if (_MultiPartFormPageItemID != value) { SendPropertyChanging(); _MultiPartFormPageItemID = value; SendPropertyChanged("MultiPartFormPageItemID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException if the page reference already holds a
        /// value; writing an identical Guid passes, because the inequality test fails first.
        /// </summary>
        [Column(Storage = "_MultiPartFormPageID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid MultiPartFormPageID
        { get { return _MultiPartFormPageID; } set { if (_MultiPartFormPageID != value) { if (_tw_MultiPartFormPage.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _MultiPartFormPageID = value; SendPropertyChanged("MultiPartFormPageID"); } } }

        [Column(Storage = "_MPFBaseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid MPFBaseID
        { get { return _MPFBaseID; } set { if (_MPFBaseID != value) { SendPropertyChanging(); _MPFBaseID = value; SendPropertyChanged("MPFBaseID"); } } }

        /// <summary>
        /// Required at 100 characters; nothing here trims or checks the length, so a longer string
        /// fails only when the row is written to the database.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_IsRequired", DbType = "Bit NOT NULL")]
        public bool IsRequired
        { get { return _IsRequired; } set { if (_IsRequired != value) { SendPropertyChanging(); _IsRequired = value; SendPropertyChanged("IsRequired"); } } }

        /// <summary>
        /// The column name is bracketed because Order is a reserved word in SQL.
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
        /// Assign swaps the contents of the existing EntitySet, so the callbacks registered in the
        /// constructor remain attached.
        /// </summary>
        [Association(Name = "tw_MultiPartFormPageItem_tw_MultiPartFormInstanceData", Storage = "_tw_MultiPartFormInstanceDatas", ThisKey = "MultiPartFormPageItemID", OtherKey = "MultiPartFormPageItemID")]
        public EntitySet<tw_MultiPartFormInstanceData> tw_MultiPartFormInstanceDatas
        { get { return _tw_MultiPartFormInstanceDatas; } set { _tw_MultiPartFormInstanceDatas.Assign(value); } }

        /// <summary>
        /// Like the set above, this one is replaced in place through Assign rather than by
        /// replacing the field.
        /// </summary>
        [Association(Name = "tw_MultiPartFormPageItem_tw_MultiPartFormPageItemData", Storage = "_tw_MultiPartFormPageItemDatas", ThisKey = "MultiPartFormPageItemID", OtherKey = "MultiPartFormPageItemID")]
        public EntitySet<tw_MultiPartFormPageItemData> tw_MultiPartFormPageItemDatas
        { get { return _tw_MultiPartFormPageItemDatas; } set { _tw_MultiPartFormPageItemDatas.Assign(value); } }

        /// <summary>
        /// This item holds the key: MultiPartFormPageID here matches MultiPartFormPageID on the
        /// page.
        /// </summary>
        [Association(Name = "tw_MultiPartFormPage_tw_MultiPartFormPageItem", Storage = "_tw_MultiPartFormPage", ThisKey = "MultiPartFormPageID", OtherKey = "MultiPartFormPageID", IsForeignKey = true)]
        public tw_MultiPartFormPage tw_MultiPartFormPage
        {
            get { return _tw_MultiPartFormPage.Entity; }
            set
            {
                tw_MultiPartFormPage previousValue = _tw_MultiPartFormPage.Entity;
                // Assigning the page that is already loaded does nothing. Assigning null to a
                // never-assigned reference still runs, marks the reference assigned and leaves the
                // key at Guid.Empty.
                if (previousValue != value || _tw_MultiPartFormPage.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Detaches from the previous page on both sides, clearing the reference and
                    // then removing this item from that page's item collection.
                    if (previousValue != null) { _tw_MultiPartFormPage.Entity = null; previousValue.tw_MultiPartFormPageItems.Remove(this); }
                    _tw_MultiPartFormPage.Entity = value;
                    // Writes the key field directly rather than through MultiPartFormPageID, whose
                    // setter would throw now that the reference is assigned.
                    if (value != null) { value.tw_MultiPartFormPageItems.Add(this); _MultiPartFormPageID = value.MultiPartFormPageID; }
                    else _MultiPartFormPageID = default(Guid);
                    SendPropertyChanged("tw_MultiPartFormPage");
                }
            }
        }

        /// <summary>
        /// Marks this item as changing before the instance-data row is pointed at it.
        /// </summary>
        private void attach_tw_MultiPartFormInstanceDatas(tw_MultiPartFormInstanceData entity) { SendPropertyChanging(); entity.tw_MultiPartFormPageItem = this; }
        /// <summary>
        /// Clearing the child's reference through its setter also resets the child's foreign key.
        /// </summary>
        private void detach_tw_MultiPartFormInstanceDatas(tw_MultiPartFormInstanceData entity) { SendPropertyChanging(); entity.tw_MultiPartFormPageItem = null; }

        /// <summary>
        /// Raises PropertyChanging on the item, then lets the item-data setter copy this item's
        /// MultiPartFormPageItemID into the child.
        /// </summary>
        private void attach_tw_MultiPartFormPageItemDatas(tw_MultiPartFormPageItemData entity) { SendPropertyChanging(); entity.tw_MultiPartFormPageItem = this; }
        /// <summary>
        /// The item-data setter then resets the child's MultiPartFormPageItemID to Guid.Empty.
        /// </summary>
        private void detach_tw_MultiPartFormPageItemDatas(tw_MultiPartFormPageItemData entity) { SendPropertyChanging(); entity.tw_MultiPartFormPageItem = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires before each write. LINQ to SQL uses this notification to copy the original values
        /// on first modification.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fires after each write with the name of the changed property.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
