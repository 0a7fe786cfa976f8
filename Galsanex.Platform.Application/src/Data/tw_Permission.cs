/*
 * Holds one permission row in memory: a GUID primary key, the GUID of its permissionable, a code,
 * a display name and four audit columns. Each setter writes only when the value differs. It raises
 * PropertyChanging before the write and PropertyChanged with the property name after it, so
 * reassigning an equal value produces no events.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Permission, the row that Permission reads and writes; one column for each
    /// DataField property of Permission.
    /// </summary>
    [Table(Name = "dbo.tw_Permission")]
    public partial class tw_Permission : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all properties, so changing-listeners always receive an empty property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PermissionID;
        /// <summary>
        /// A raw key only. No reference object pairs with it here, so its setter has no foreign-key
        /// guard and can be rewritten at any time.
        /// </summary>
        private Guid _PermissionableID;
        private string _PermissionCode;
        private string _FriendlyName;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_Permission()
        {
        }

        [Column(Storage = "_PermissionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PermissionID
        { get { return _PermissionID; } set { if (_PermissionID != value) { SendPropertyChanging(); _PermissionID = value; SendPropertyChanged("PermissionID"); } } }

        [Column(Storage = "_PermissionableID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PermissionableID
        { get { return _PermissionableID; } set { if (_PermissionableID != value) { SendPropertyChanging(); _PermissionableID = value; SendPropertyChanged("PermissionableID"); } } }

        /// <summary>
        /// Strings compare by value, so assigning an equal string from another instance raises no
        /// events. The setter does not check the length or null; only the mapping declares them.
        /// </summary>
        [Column(Storage = "_PermissionCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string PermissionCode
        { get { return _PermissionCode; } set { if (_PermissionCode != value) { SendPropertyChanging(); _PermissionCode = value; SendPropertyChanged("PermissionCode"); } } }

        [Column(Storage = "_FriendlyName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string FriendlyName
        { get { return _FriendlyName; } set { if (_FriendlyName != value) { SendPropertyChanging(); _FriendlyName = value; SendPropertyChanged("FriendlyName"); } } }

        /// <summary>
        /// Not filled by this class. A new object keeps DateTime.MinValue here until a caller
        /// assigns a time.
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
        /// Fires before the field changes so listeners can capture the old state. Skipped when
        /// nobody subscribes.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Builds new args on each call so the property name reaches listeners.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
