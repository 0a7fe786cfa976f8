/*
 * Holds one permissionable row in memory: a GUID key, title, name, type, optional category and
 * description, an optional object GUID and audit columns. Each property keeps a private field and
 * raises PropertyChanging then PropertyChanged around a write, but only when the new value differs
 * from the stored one. No reference objects are kept, so every key setter can change freely.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Permissionable, the row that Permissionable reads and writes; one column for each
    /// DataField property of Permissionable.
    /// </summary>
    [Table(Name = "dbo.tw_Permissionable")]
    public partial class tw_Permissionable : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared across all properties; changing-listeners receive an empty property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PermissionableID;
        private string _Title;
        private string _Name;
        private string _Category;
        private string _Type;
        private string _Description;
        /// <summary>
        /// Nullable GUID compared with lifted !=. Going from a value to null counts as a change and
        /// raises events; null to null does not.
        /// </summary>
        private Guid? _ObjectID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_Permissionable()
        {
        }

        [Column(Storage = "_PermissionableID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PermissionableID
        { get { return _PermissionableID; } set { if (_PermissionableID != value) { SendPropertyChanging(); _PermissionableID = value; SendPropertyChanged("PermissionableID"); } } }

        /// <summary>
        /// Title, Name and Type map to NOT NULL columns with CanBeNull false. The setters
        /// themselves accept null and any length.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Name", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Name
        { get { return _Name; } set { if (_Name != value) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }

        /// <summary>
        /// Category and Description are the only optional text columns, both unbounded
        /// NVarChar(MAX).
        /// </summary>
        [Column(Storage = "_Category", DbType = "NVarChar(MAX)")]
        public string Category
        { get { return _Category; } set { if (_Category != value) { SendPropertyChanging(); _Category = value; SendPropertyChanged("Category"); } } }

        [Column(Storage = "_Type", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_ObjectID", DbType = "UniqueIdentifier")]
        public Guid? ObjectID
        { get { return _ObjectID; } set { if (_ObjectID != value) { SendPropertyChanging(); _ObjectID = value; SendPropertyChanged("ObjectID"); } } }

        /// <summary>
        /// Not set anywhere in this class. Without a caller assignment it remains
        /// DateTime.MinValue.
        /// </summary>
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
        /// Called before each write so a listener can read the value about to be replaced. No-op
        /// when no handler is attached.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates args with the property name after the write has happened.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
