/*
 * Maps a row of dbo.tw_ActivityType and keeps two one-to-many links, to tw_Activity and to
 * tw_VolunteerWorkLogMisc rows, both joined on ActivityTypeID. The constructor builds both
 * EntitySet collections with attach and detach callbacks. When an item enters a set, its callback
 * marks this object as changing and points the item's tw_ActivityType at this object; when the
 * item leaves, the reference is set to null. Column setters raise PropertyChanging and
 * PropertyChanged only when the value really differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ActivityType, the row that ActivityType reads and writes; one column for each
    /// DataField property of ActivityType.
    /// </summary>
    [Table(Name = "dbo.tw_ActivityType")]
    public partial class tw_ActivityType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ActivityTypeID;
        private string _Title;
        private string _Description;
        private bool _Default;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// These two collections are created once in the constructor and never reassigned, since
        /// the association setters only replace their contents.
        /// </summary>
        private EntitySet<tw_Activity> _tw_Activities;
        private EntitySet<tw_VolunteerWorkLogMisc> _tw_VolunteerWorkLogMiscs;

        public tw_ActivityType()
        {
            // The callbacks must be wired here, before any item is added or loaded, because the
            // EntitySet calls them on each add and remove.
            _tw_Activities = new EntitySet<tw_Activity>(new Action<tw_Activity>(attach_tw_Activities), new Action<tw_Activity>(detach_tw_Activities));
            _tw_VolunteerWorkLogMiscs = new EntitySet<tw_VolunteerWorkLogMisc>(new Action<tw_VolunteerWorkLogMisc>(attach_tw_VolunteerWorkLogMiscs), new Action<tw_VolunteerWorkLogMisc>(detach_tw_VolunteerWorkLogMiscs));
        }

        [Column(Storage = "_ActivityTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ActivityTypeID
        { get { return _ActivityTypeID; } set { if (_ActivityTypeID != value) { SendPropertyChanging(); _ActivityTypeID = value; SendPropertyChanged("ActivityTypeID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(1000)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// Default and Order are reserved words in T-SQL, so Name supplies the bracketed column
        /// name used in generated SQL while the property keeps the plain name.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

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
        /// The setter keeps the existing EntitySet and hands the new items to Assign, so the
        /// callbacks wired in the constructor stay attached to the collection.
        /// </summary>
        [Association(Name = "tw_ActivityType_tw_Activity", Storage = "_tw_Activities", ThisKey = "ActivityTypeID", OtherKey = "ActivityTypeID")]
        public EntitySet<tw_Activity> tw_Activities
        { get { return _tw_Activities; } set { _tw_Activities.Assign(value); } }

        [Association(Name = "tw_ActivityType_tw_VolunteerWorkLogMisc", Storage = "_tw_VolunteerWorkLogMiscs", ThisKey = "ActivityTypeID", OtherKey = "ActivityTypeID")]
        public EntitySet<tw_VolunteerWorkLogMisc> tw_VolunteerWorkLogMiscs
        { get { return _tw_VolunteerWorkLogMiscs; } set { _tw_VolunteerWorkLogMiscs.Assign(value); } }

        /// <summary>
        /// SendPropertyChanging marks this parent as changing first; then the child's
        /// tw_ActivityType is set to this object so both ends of the link agree.
        /// </summary>
        private void attach_tw_Activities(tw_Activity entity) { SendPropertyChanging(); entity.tw_ActivityType = this; }
        /// <summary>
        /// Mirror of the attach callback: on removal, the child's tw_ActivityType is set to null.
        /// </summary>
        private void detach_tw_Activities(tw_Activity entity) { SendPropertyChanging(); entity.tw_ActivityType = null; }

        /// <summary>
        /// Same pattern for tw_VolunteerWorkLogMiscs, through that child's own tw_ActivityType
        /// property.
        /// </summary>
        private void attach_tw_VolunteerWorkLogMiscs(tw_VolunteerWorkLogMisc entity) { SendPropertyChanging(); entity.tw_ActivityType = this; }
        private void detach_tw_VolunteerWorkLogMiscs(tw_VolunteerWorkLogMisc entity) { SendPropertyChanging(); entity.tw_ActivityType = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called with no property name from every column setter and from all four collection
        /// callbacks, so listeners learn only that something on this object is about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Only column setters call this; adding or removing a collection item raises
        /// PropertyChanging on this object and nothing more.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
