/*
 * Represents one picklist item row as a LINQ to SQL entity. The item names its picklist only
 * through the PicklistID column. No association is mapped, so there is no navigation property, and
 * linking items to their picklist is left to queries. Each setter raises PropertyChanging before
 * the write and PropertyChanged after it, and only when the value really changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PicklistItem, the row that PicklistItem reads and writes; one column for each
    /// DataField property of PicklistItem.
    /// </summary>
    [Table(Name = "dbo.tw_PicklistItem")]
    public partial class tw_PicklistItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared arguments instance with an empty name serves every PropertyChanging call on
        /// every item.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PicklistItemID;
        private Guid _PicklistID;
        private string _Title;
        private string _Value;
        private int _Order;
        private bool _Default;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_PicklistItem()
        {
        }

        [Column(Storage = "_PicklistItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PicklistItemID
        { get { return _PicklistItemID; } set { if (_PicklistItemID != value) { SendPropertyChanging(); _PicklistItemID = value; SendPropertyChanged("PicklistItemID"); } } }

        /// <summary>
        /// Plain key of the owning picklist row; with no EntityRef behind it, setting it never
        /// throws and nothing else in this class is updated.
        /// </summary>
        [Column(Storage = "_PicklistID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PicklistID
        { get { return _PicklistID; } set { if (_PicklistID != value) { SendPropertyChanging(); _PicklistID = value; SendPropertyChanged("PicklistID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Value is nullable and separate from the required Title, so an item can have a Title with
        /// no Value.
        /// </summary>
        [Column(Storage = "_Value", DbType = "NVarChar(100)")]
        public string Value
        { get { return _Value; } set { if (_Value != value) { SendPropertyChanging(); _Value = value; SendPropertyChanged("Value"); } } }

        /// <summary>
        /// The column is bracketed because Order is a reserved word in T-SQL. The column is an int,
        /// so items compare numerically: 2 sorts before 10, which a text column would not do.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        /// <summary>
        /// Like Order, Default needs brackets in SQL; the flag is a NOT NULL bit, so every row
        /// holds true or false.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires before the field is written so the change tracker can snapshot original values;
        /// the guard skips the call when nobody is listening.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
