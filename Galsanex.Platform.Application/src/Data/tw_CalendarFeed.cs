/*
 * Holds one dbo.tw_CalendarFeed row for LINQ to SQL and its optional many-to-one link to a
 * tw_Person through PersonID. PersonID and the tw_Person reference are kept in agreement. Once the
 * reference has been loaded or assigned, setting PersonID directly throws
 * ForeignKeyReferenceAlreadyHasValueException. Changes then go through tw_Person, whose setter
 * moves this feed between persons' tw_CalendarFeeds sets and copies the key. The other column
 * setters only raise the changing and changed events around storing a new value.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_CalendarFeed, the row that CalendarFeed reads and writes; one column for each
    /// DataField property of CalendarFeed.
    /// </summary>
    [Table(Name = "dbo.tw_CalendarFeed")]
    public partial class tw_CalendarFeed : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared args for PropertyChanging. The empty name means listeners cannot tell which
        /// property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CalendarFeedID;
        private string _Title;
        private string _Description;
        private bool _IsPublic;
        private Guid? _PersonID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Starts as the default struct, so HasLoadedOrAssignedValue is false until LINQ to SQL
        /// loads the person or the tw_Person setter runs.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person;

        public tw_CalendarFeed()
        {
            _tw_Person = default(EntityRef<tw_Person>);
        }

        [Column(Storage = "_CalendarFeedID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CalendarFeedID
        { get { return _CalendarFeedID; } set { if (_CalendarFeedID != value) { SendPropertyChanging(); _CalendarFeedID = value; SendPropertyChanged("CalendarFeedID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

        /// <summary>
        /// Example: on a new feed, setting PersonID works. After tw_Person has been set even once,
        /// including to null, the same assignment throws instead of letting the key and the
        /// reference diverge.
        /// </summary>
        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier")]
        public Guid? PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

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
        /// IsForeignKey marks this side as holding the key. PersonID is nullable, so a feed need
        /// not belong to anyone.
        /// </summary>
        [Association(Name = "tw_Person_tw_CalendarFeed", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // The second test lets the first assignment through even when the value equals the
                // current entity, such as null on a fresh object. Running that branch marks the
                // reference as assigned.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove. If the removal calls back into this
                    // setter, it finds no previous person and does not attempt a second removal.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_CalendarFeeds.Remove(this); }
                    _tw_Person.Entity = value;
                    // _PersonID is written directly. This bypasses the PersonID setter's
                    // foreign-key check and its own notification. A null person resets the key to
                    // null.
                    if (value != null) { value.tw_CalendarFeeds.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid?);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before every field or reference change so a tracking DataContext can record
        /// original values.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after the change with the property name, or "tw_Person" for the reference.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
