/*
 * Holds one dbo.tw_CalendarFeedJoinCalendar row for LINQ to SQL, pairing a calendar feed with a
 * calendar by their keys. The class declares no associations. CalendarFeedID and CalendarID are
 * plain Guid columns that can be set at any time, with no foreign-key check and no related entity
 * loaded. Each setter skips unchanged values, and otherwise raises PropertyChanging, stores the
 * value, then raises PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_CalendarFeedJoinCalendar, the row that CalendarFeedJoinCalendar reads and writes; one column for each
    /// DataField property of CalendarFeedJoinCalendar.
    /// </summary>
    [Table(Name = "dbo.tw_CalendarFeedJoinCalendar")]
    public partial class tw_CalendarFeedJoinCalendar : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared args for PropertyChanging. The name is empty, so one instance serves every
        /// property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CalendarFeedJoinCalendarID;
        private Guid _CalendarFeedID;
        private Guid _CalendarID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// Nothing to initialise, since the class holds no EntitySet or EntityRef.
        /// </summary>
        public tw_CalendarFeedJoinCalendar()
        {
        }

        /// <summary>
        /// Primary key of the join row itself, separate from the two IDs it pairs.
        /// </summary>
        [Column(Storage = "_CalendarFeedJoinCalendarID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CalendarFeedJoinCalendarID
        { get { return _CalendarFeedJoinCalendarID; } set { if (_CalendarFeedJoinCalendarID != value) { SendPropertyChanging(); _CalendarFeedJoinCalendarID = value; SendPropertyChanged("CalendarFeedJoinCalendarID"); } } }

        /// <summary>
        /// This class does not check that either ID names an existing row, or that the same pair is
        /// not already stored.
        /// </summary>
        [Column(Storage = "_CalendarFeedID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CalendarFeedID
        { get { return _CalendarFeedID; } set { if (_CalendarFeedID != value) { SendPropertyChanging(); _CalendarFeedID = value; SendPropertyChanged("CalendarFeedID"); } } }

        /// <summary>
        /// Non-nullable like CalendarFeedID, so every join row names both a feed and a calendar.
        /// </summary>
        [Column(Storage = "_CalendarID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CalendarID
        { get { return _CalendarID; } set { if (_CalendarID != value) { SendPropertyChanging(); _CalendarID = value; SendPropertyChanged("CalendarID"); } } }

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
        /// Skips raising when nobody subscribed. Virtual so a partial or derived class can extend
        /// it.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates args per call so each notification carries the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
