/*
 * Holds one row that links a session group to an occurrence by their two keys, plus audit columns,
 * and reports each column change to listeners. It has no association objects, so
 * ExtendedCareSessionGroupID and OccurrenceID are plain columns. They can be rewritten at any time
 * without the foreign-key guard the group row uses.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ExtendedCareSessionGroupJoinOccurrence, the row that ExtendedCareSessionGroupJoinOccurrence reads and writes; one column for each
    /// DataField property of ExtendedCareSessionGroupJoinOccurrence.
    /// </summary>
    [Table(Name = "dbo.tw_ExtendedCareSessionGroupJoinOccurrence")]
    public partial class tw_ExtendedCareSessionGroupJoinOccurrence : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging raise. The empty name says only that some column is
        /// about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Materialized rows are written into these fields directly, skipping the setters and their
        /// events.
        /// </summary>
        private Guid _ExtendedCareSessionGroupJoinOccurrenceID;
        private Guid _ExtendedCareSessionGroupID;
        private Guid _OccurrenceID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// Every field keeps its default, so both Guid keys start as default(Guid) until they are
        /// assigned.
        /// </summary>
        public tw_ExtendedCareSessionGroupJoinOccurrence()
        {
        }

        [Column(Storage = "_ExtendedCareSessionGroupJoinOccurrenceID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ExtendedCareSessionGroupJoinOccurrenceID
        { get { return _ExtendedCareSessionGroupJoinOccurrenceID; } set { if (_ExtendedCareSessionGroupJoinOccurrenceID != value) { SendPropertyChanging(); _ExtendedCareSessionGroupJoinOccurrenceID = value; SendPropertyChanged("ExtendedCareSessionGroupJoinOccurrenceID"); } } }

        /// <summary>
        /// No loaded group stands behind this key, so nothing in this class checks the value
        /// against one.
        /// </summary>
        [Column(Storage = "_ExtendedCareSessionGroupID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ExtendedCareSessionGroupID
        { get { return _ExtendedCareSessionGroupID; } set { if (_ExtendedCareSessionGroupID != value) { SendPropertyChanging(); _ExtendedCareSessionGroupID = value; SendPropertyChanged("ExtendedCareSessionGroupID"); } } }

        [Column(Storage = "_OccurrenceID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid OccurrenceID
        { get { return _OccurrenceID; } set { if (_OccurrenceID != value) { SendPropertyChanging(); _OccurrenceID = value; SendPropertyChanged("OccurrenceID"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// Guid? equality treats two nulls as equal, so clearing an already empty CreatedBy raises
        /// no events.
        /// </summary>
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
        /// Raised before the write so a listener can record the old state. It is skipped when
        /// nobody subscribes.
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
