/*
 * Holds one row that ties a parent, identified by text of up to 255 characters, to a permission
 * GUID, with Deny and Active flags and audit columns. Neither key is backed by a reference object
 * in this class, so both can be rewritten freely. Every setter raises change events only when the
 * value actually differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PermissionJoin, the row that PermissionJoin reads and writes; one column for each
    /// DataField property of PermissionJoin.
    /// </summary>
    [Table(Name = "dbo.tw_PermissionJoin")]
    public partial class tw_PermissionJoin : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One empty-named instance reused for every PropertyChanging notification.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PermissionJoinID;
        /// <summary>
        /// Text key, not a GUID. The setter compares with string !=, which is ordinal and
        /// case-sensitive, so changing only the letter case still counts as a change and raises
        /// both events.
        /// </summary>
        private string _ParentID;
        private Guid _PermissionID;
        /// <summary>
        /// Plain bools mapped to non-null bit columns. A new object starts with both false until
        /// set.
        /// </summary>
        private bool _Deny;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_PermissionJoin()
        {
        }

        [Column(Storage = "_PermissionJoinID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PermissionJoinID
        { get { return _PermissionJoinID; } set { if (_PermissionJoinID != value) { SendPropertyChanging(); _PermissionJoinID = value; SendPropertyChanged("PermissionJoinID"); } } }

        [Column(Storage = "_ParentID", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// No reference object guards this key, unlike keys paired with an EntityRef, so it never
        /// throws on change.
        /// </summary>
        [Column(Storage = "_PermissionID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PermissionID
        { get { return _PermissionID; } set { if (_PermissionID != value) { SendPropertyChanging(); _PermissionID = value; SendPropertyChanged("PermissionID"); } } }

        [Column(Storage = "_Deny", DbType = "Bit NOT NULL")]
        public bool Deny
        { get { return _Deny; } set { if (_Deny != value) { SendPropertyChanging(); _Deny = value; SendPropertyChanged("Deny"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// Left at DateTime.MinValue by the constructor. Callers must assign audit values
        /// themselves.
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
        /// Notifies before the write so the old value is still readable; skipped without
        /// subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Sends the changed property's name after the field holds its new value.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
