/*
 * Holds one email type row (a title, default and public flags, and audit columns) as a LINQ to SQL
 * entity on the one side of a one-to-many link to tw_EmailAddress. The constructor builds the
 * EntitySet with attach and detach callbacks. Adding an address to tw_EmailAddresses then points
 * that address's tw_EmailType at this row, and removing it sets that reference to null. The scalar
 * setters raise PropertyChanging and PropertyChanged only when the value really changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_EmailType, the row that EmailType reads and writes; one column for each
    /// DataField property of EmailType.
    /// </summary>
    [Table(Name = "dbo.tw_EmailType")]
    public partial class tw_EmailType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every PropertyChanging raise on every instance, so that event never allocates.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _EmailTypeID;
        private string _Title;
        private bool _Default;
        private bool _IsPublic;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Addresses whose EmailTypeID equals this row's key.
        /// </summary>
        private EntitySet<tw_EmailAddress> _tw_EmailAddresses;

        public tw_EmailType()
        {
            // Must run before tw_EmailAddresses is used, because its getter returns this field
            // unchecked and its setter calls Assign on it.
            _tw_EmailAddresses = new EntitySet<tw_EmailAddress>(new Action<tw_EmailAddress>(attach_tw_EmailAddresses), new Action<tw_EmailAddress>(detach_tw_EmailAddresses));
        }

        /// <summary>
        /// Primary key that the tw_EmailAddresses association joins on; no EntityRef in this class
        /// depends on it, so the setter never throws.
        /// </summary>
        [Column(Storage = "_EmailTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid EmailTypeID
        { get { return _EmailTypeID; } set { if (_EmailTypeID != value) { SendPropertyChanging(); _EmailTypeID = value; SendPropertyChanged("EmailTypeID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Default is a T-SQL reserved word, so the column name is bracketed.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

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
        /// The setter passes the items to Assign, which fills the existing set rather than
        /// replacing it, so the callbacks wired in the constructor still fire.
        /// </summary>
        [Association(Name = "tw_EmailType_tw_EmailAddress", Storage = "_tw_EmailAddresses", ThisKey = "EmailTypeID", OtherKey = "EmailTypeID")]
        public EntitySet<tw_EmailAddress> tw_EmailAddresses
        { get { return _tw_EmailAddresses; } set { _tw_EmailAddresses.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on this type before repointing the address, so the change is
        /// recorded on this side as well.
        /// </summary>
        private void attach_tw_EmailAddresses(tw_EmailAddress entity) { SendPropertyChanging(); entity.tw_EmailType = this; }
        /// <summary>
        /// On removal, the address's tw_EmailType reference is set to null.
        /// </summary>
        private void detach_tw_EmailAddresses(tw_EmailAddress entity) { SendPropertyChanging(); entity.tw_EmailType = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs before a field is written so a listener sees the old value; does nothing without
        /// subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates new args on each call so the event names the property that changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
