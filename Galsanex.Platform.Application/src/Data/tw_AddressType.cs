/*
 * Maps a row of dbo.tw_AddressType: a title, two flags, audit columns, and one EntitySet of the
 * tw_AddressJoin rows sharing its AddressTypeID. Adding a join to that set marks this object as
 * changing and points the join's tw_AddressType here; removing it clears that reference. Column
 * setters run in compare, PropertyChanging, store, PropertyChanged order and do nothing when the
 * value is unchanged.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_AddressType, the row that AddressType reads and writes; one column for each
    /// DataField property of AddressType.
    /// </summary>
    [Table(Name = "dbo.tw_AddressType")]
    public partial class tw_AddressType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _AddressTypeID;
        private string _Title;
        private bool _Default;
        private bool _IsPublic;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Created once in the constructor and never replaced. The tw_AddressJoins setter reassigns
        /// only its contents through Assign, so the callbacks stay attached.
        /// </summary>
        private EntitySet<tw_AddressJoin> _tw_AddressJoins;

        public tw_AddressType()
        {
            // The callbacks have to exist before any join is loaded or added, since the set
            // invokes them on every add and remove.
            _tw_AddressJoins = new EntitySet<tw_AddressJoin>(new Action<tw_AddressJoin>(attach_tw_AddressJoins), new Action<tw_AddressJoin>(detach_tw_AddressJoins));
        }

        [Column(Storage = "_AddressTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid AddressTypeID
        { get { return _AddressTypeID; } set { if (_AddressTypeID != value) { SendPropertyChanging(); _AddressTypeID = value; SendPropertyChanged("AddressTypeID"); } } }

        /// <summary>
        /// Mapped as non-null and at most 100 characters, though the setter enforces neither limit.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// The name is bracketed because Default is a T-SQL reserved word. Each row stores its own
        /// flag, and this class never compares it with other rows, so it does not limit how many
        /// rows carry true.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        /// <summary>
        /// A required bit that starts false on a new instance until assigned.
        /// </summary>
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
        /// Joined on AddressTypeID on both sides, so every join in this set carries the same
        /// AddressTypeID as this row.
        /// </summary>
        [Association(Name = "tw_AddressType_tw_AddressJoin", Storage = "_tw_AddressJoins", ThisKey = "AddressTypeID", OtherKey = "AddressTypeID")]
        public EntitySet<tw_AddressJoin> tw_AddressJoins
        { get { return _tw_AddressJoins; } set { _tw_AddressJoins.Assign(value); } }

        /// <summary>
        /// SendPropertyChanging runs before the back-reference is written, so listeners on this
        /// type are told of the change before the join is relinked.
        /// </summary>
        private void attach_tw_AddressJoins(tw_AddressJoin entity) { SendPropertyChanging(); entity.tw_AddressType = this; }
        /// <summary>
        /// On removal, the join's tw_AddressType is set to null after the same changing notice.
        /// </summary>
        private void detach_tw_AddressJoins(tw_AddressJoin entity) { SendPropertyChanging(); entity.tw_AddressType = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Only column setters call this; the collection callbacks raise PropertyChanging alone.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
