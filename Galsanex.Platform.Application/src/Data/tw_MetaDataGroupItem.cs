/*
 * Maps one LINQ to SQL row of an item within a metadata group. The row holds a Guid key, the group
 * key, a title, an optional key, a type name, an optional pick-list type, required, order, active,
 * public and flex values, optional extra text and audit columns. Column setters skip equal values
 * and bracket each write with PropertyChanging and PropertyChanged. The group key is mirrored by
 * the tw_MetaDataGroup navigation. Once that parent is loaded or assigned, MetaDataGroupID can
 * only change through the navigation, whose setter also moves the item between the groups'
 * tw_MetaDataGroupItems collections.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_MetaDataGroupItem, the row that MetaDataGroupItem reads and writes; one column for each
    /// DataField property of MetaDataGroupItem.
    /// </summary>
    [Table(Name = "dbo.tw_MetaDataGroupItem")]
    public partial class tw_MetaDataGroupItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared across all rows and every PropertyChanging raise, with an empty property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _MetaDataGroupItemID;
        private Guid _MetaDataGroupID;
        private string _Title;
        private string _Key;
        private string _Type;
        private string _PickListType;
        private bool _IsRequired;
        private int _Order;
        private bool _Active;
        private bool _Public;
        private int _Flex;
        private string _AdditionalText;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;

        public tw_MetaDataGroupItem()
        {
            // No group is loaded or assigned at construction, so MetaDataGroupID may be written
            // directly on a new item.
            _tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
        }

        [Column(Storage = "_MetaDataGroupItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid MetaDataGroupItemID
        { get { return _MetaDataGroupItemID; } set { if (_MetaDataGroupItemID != value) { SendPropertyChanging(); _MetaDataGroupItemID = value; SendPropertyChanged("MetaDataGroupItemID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException for a different Guid once
        /// _tw_MetaDataGroup has been loaded or assigned. The check runs before PropertyChanging,
        /// so a rejected write raises no event and leaves the field unchanged.
        /// </summary>
        [Column(Storage = "_MetaDataGroupID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid MetaDataGroupID
        { get { return _MetaDataGroupID; } set { if (_MetaDataGroupID != value) { if (_tw_MetaDataGroup.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _MetaDataGroupID = value; SendPropertyChanged("MetaDataGroupID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Key, Order and Public use bracketed column names because KEY, ORDER and PUBLIC are
        /// reserved words in T-SQL. Key may be null.
        /// </summary>
        [Column(Storage = "_Key", Name = "[Key]", DbType = "NVarChar(500)")]
        public string Key
        { get { return _Key; } set { if (_Key != value) { SendPropertyChanging(); _Key = value; SendPropertyChanged("Key"); } } }

        /// <summary>
        /// Required string of up to 50 characters, unlike PickListType below, which may be null and
        /// has no length cap.
        /// </summary>
        [Column(Storage = "_Type", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        [Column(Storage = "_PickListType", DbType = "NVarChar(MAX)")]
        public string PickListType
        { get { return _PickListType; } set { if (_PickListType != value) { SendPropertyChanging(); _PickListType = value; SendPropertyChanged("PickListType"); } } }

        [Column(Storage = "_IsRequired", DbType = "Bit NOT NULL")]
        public bool IsRequired
        { get { return _IsRequired; } set { if (_IsRequired != value) { SendPropertyChanging(); _IsRequired = value; SendPropertyChanged("IsRequired"); } } }

        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        [Column(Storage = "_Public", Name = "[Public]", DbType = "Bit NOT NULL")]
        public bool Public
        { get { return _Public; } set { if (_Public != value) { SendPropertyChanging(); _Public = value; SendPropertyChanged("Public"); } } }

        /// <summary>
        /// Int column with no range enforced in the setter; zero and negative values are stored as
        /// given.
        /// </summary>
        [Column(Storage = "_Flex", DbType = "Int NOT NULL")]
        public int Flex
        { get { return _Flex; } set { if (_Flex != value) { SendPropertyChanging(); _Flex = value; SendPropertyChanged("Flex"); } } }

        /// <summary>
        /// Nullable, so null and any non-null string differ under != and switching either way
        /// raises events.
        /// </summary>
        [Column(Storage = "_AdditionalText", DbType = "NVarChar(MAX)")]
        public string AdditionalText
        { get { return _AdditionalText; } set { if (_AdditionalText != value) { SendPropertyChanging(); _AdditionalText = value; SendPropertyChanged("AdditionalText"); } } }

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
        /// Joined on MetaDataGroupID at both ends. Reading it may let LINQ to SQL load the group on
        /// first access for a tracked row.
        /// </summary>
        [Association(Name = "tw_MetaDataGroup_tw_MetaDataGroupItem", Storage = "_tw_MetaDataGroup", ThisKey = "MetaDataGroupID", OtherKey = "MetaDataGroupID", IsForeignKey = true)]
        public tw_MetaDataGroup tw_MetaDataGroup
        {
            get { return _tw_MetaDataGroup.Entity; }
            set
            {
                tw_MetaDataGroup previousValue = _tw_MetaDataGroup.Entity;
                // Proceeds when the group differs or the reference has never been loaded or
                // assigned. Re-assigning the group already held is a no-op.
                if (previousValue != value || _tw_MetaDataGroup.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before the old group's tw_MetaDataGroupItems drops
                    // this item, so reads during that Remove see null.
                    if (previousValue != null) { _tw_MetaDataGroup.Entity = null; previousValue.tw_MetaDataGroupItems.Remove(this); }
                    _tw_MetaDataGroup.Entity = value;
                    // The new group gains the item, and its key is written to _MetaDataGroupID
                    // directly with no MetaDataGroupID event. Assigning null leaves the key as
                    // Guid.Empty. Example: moving an item from group A to group B leaves it only
                    // in B's collection, with MetaDataGroupID equal to B's key.
                    if (value != null) { value.tw_MetaDataGroupItems.Add(this); _MetaDataGroupID = value.MetaDataGroupID; }
                    else _MetaDataGroupID = default(Guid);
                    SendPropertyChanged("tw_MetaDataGroup");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each write, including group moves, so a tracking DataContext sees the item
        /// before it changes.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Reports the changed property by name after the write; a group move is reported as
        /// tw_MetaDataGroup only.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
