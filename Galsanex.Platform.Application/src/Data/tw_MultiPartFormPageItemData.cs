/*
 * Maps one row of dbo.tw_MultiPartFormPageItemData for LINQ to SQL: a named value attached to one
 * tw_MultiPartFormPageItem, carried as text, as bytes or as neither. Column setters write only
 * when the value differs and raise PropertyChanging before and PropertyChanged after. The
 * tw_MultiPartFormPageItem setter keeps the MultiPartFormPageItemID key, the EntityRef and the
 * item's tw_MultiPartFormPageItemDatas collection consistent. Once the item reference is loaded or
 * assigned, the key can no longer be written directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_MultiPartFormPageItemData, the row that MultiPartFormPageItemData reads and writes; one column for each
    /// DataField property of MultiPartFormPageItemData.
    /// </summary>
    [Table(Name = "dbo.tw_MultiPartFormPageItemData")]
    public partial class tw_MultiPartFormPageItemData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One argument object is reused for every changing notification, because the property is
        /// never named.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _MultiPartFormPageItemDataID;
        private Guid _MultiPartFormPageItemID;
        private string _PropertyName;
        private string _TextValue;
        private Binary _FileValue;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the owning item once it is loaded or assigned; the key field mirrors it.
        /// </summary>
        private EntityRef<tw_MultiPartFormPageItem> _tw_MultiPartFormPageItem;

        public tw_MultiPartFormPageItemData()
        {
            // An unassigned reference keeps the MultiPartFormPageItemID setter usable until an
            // owning item is set or loaded.
            _tw_MultiPartFormPageItem = default(EntityRef<tw_MultiPartFormPageItem>);
        }

        [Column(Storage = "_MultiPartFormPageItemDataID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid MultiPartFormPageItemDataID
        { get { return _MultiPartFormPageItemDataID; } set { if (_MultiPartFormPageItemDataID != value) { SendPropertyChanging(); _MultiPartFormPageItemDataID = value; SendPropertyChanged("MultiPartFormPageItemDataID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException when an owning item is already loaded
        /// or assigned, so the key and the reference always match.
        /// </summary>
        [Column(Storage = "_MultiPartFormPageItemID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid MultiPartFormPageItemID
        { get { return _MultiPartFormPageItemID; } set { if (_MultiPartFormPageItemID != value) { if (_tw_MultiPartFormPageItem.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _MultiPartFormPageItemID = value; SendPropertyChanged("MultiPartFormPageItemID"); } } }

        /// <summary>
        /// Required and limited to 255 characters by the column; the setter itself enforces neither
        /// rule.
        /// </summary>
        [Column(Storage = "_PropertyName", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string PropertyName
        { get { return _PropertyName; } set { if (_PropertyName != value) { SendPropertyChanging(); _PropertyName = value; SendPropertyChanged("PropertyName"); } } }

        /// <summary>
        /// Nullable like FileValue, so a row may hold text, bytes, both or neither; nothing here
        /// requires exactly one.
        /// </summary>
        [Column(Storage = "_TextValue", DbType = "NVarChar(MAX)")]
        public string TextValue
        { get { return _TextValue; } set { if (_TextValue != value) { SendPropertyChanging(); _TextValue = value; SendPropertyChanged("TextValue"); } } }

        /// <summary>
        /// Binary overloads != to compare contents, so assigning a new Binary with the same bytes
        /// raises no events and leaves the row unchanged.
        /// </summary>
        [Column(Storage = "_FileValue", DbType = "VarBinary(MAX)")]
        public Binary FileValue
        { get { return _FileValue; } set { if (_FileValue != value) { SendPropertyChanging(); _FileValue = value; SendPropertyChanged("FileValue"); } } }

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
        /// This row holds the key: MultiPartFormPageItemID here matches MultiPartFormPageItemID on
        /// the owning item.
        /// </summary>
        [Association(Name = "tw_MultiPartFormPageItem_tw_MultiPartFormPageItemData", Storage = "_tw_MultiPartFormPageItem", ThisKey = "MultiPartFormPageItemID", OtherKey = "MultiPartFormPageItemID", IsForeignKey = true)]
        public tw_MultiPartFormPageItem tw_MultiPartFormPageItem
        {
            get { return _tw_MultiPartFormPageItem.Entity; }
            set
            {
                tw_MultiPartFormPageItem previousValue = _tw_MultiPartFormPageItem.Entity;
                // Skips only when the same item is assigned to an already loaded or assigned
                // reference; a first assignment always runs.
                if (previousValue != value || _tw_MultiPartFormPageItem.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clears the reference, then removes this row from the old item's
                    // tw_MultiPartFormPageItemDatas collection.
                    if (previousValue != null) { _tw_MultiPartFormPageItem.Entity = null; previousValue.tw_MultiPartFormPageItemDatas.Remove(this); }
                    _tw_MultiPartFormPageItem.Entity = value;
                    // Copies the item's key into the field directly, bypassing the throwing key
                    // setter; a null item resets the key to Guid.Empty.
                    if (value != null) { value.tw_MultiPartFormPageItemDatas.Add(this); _MultiPartFormPageItemID = value.MultiPartFormPageItemID; }
                    else _MultiPartFormPageItemID = default(Guid);
                    SendPropertyChanged("tw_MultiPartFormPageItem");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires before each write so a DataContext can capture the original values.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fires after the write, naming the property that changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
