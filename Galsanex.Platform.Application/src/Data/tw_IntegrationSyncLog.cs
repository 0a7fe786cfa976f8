/*
 * Holds one row of dbo.tw_IntegrationSyncLog for LINQ to SQL. Each mapped property keeps its value
 * in a private field. When a set actually changes that value, the property raises PropertyChanging
 * before the write and PropertyChanged after it. A DataContext tracking the object learns from the
 * changing notification that it is about to be edited, so an assignment of an equal value goes
 * unnoticed.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_IntegrationSyncLog, the row that IntegrationSyncLog reads and writes; one column for each
    /// DataField property of IntegrationSyncLog.
    /// </summary>
    [Table(Name = "dbo.tw_IntegrationSyncLog")]
    public partial class tw_IntegrationSyncLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Every PropertyChanging raise passes this one shared instance, and its property name is
        /// empty, so handlers cannot tell from it which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _IntegrationSyncLogID;
        private string _IntegrationCode;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_IntegrationSyncLog()
        {
        }

        /// <summary>
        /// Like every setter here, this one returns without raising either event when the new value
        /// equals the old. Assigning the same Guid again therefore notifies no one.
        /// </summary>
        [Column(Storage = "_IntegrationSyncLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid IntegrationSyncLogID
        { get { return _IntegrationSyncLogID; } set { if (_IntegrationSyncLogID != value) { SendPropertyChanging(); _IntegrationSyncLogID = value; SendPropertyChanged("IntegrationSyncLogID"); } } }

        [Column(Storage = "_IntegrationCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string IntegrationCode
        { get { return _IntegrationCode; } set { if (_IntegrationCode != value) { SendPropertyChanging(); _IntegrationCode = value; SendPropertyChanged("IntegrationCode"); } } }

        /// <summary>
        /// Created is not nullable, so a row that never had it set keeps DateTime.MinValue. That
        /// lies before the earliest value SQL Server's datetime type accepts, so it must be
        /// assigned before the row is written.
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
        /// Runs before a field is overwritten so that a listener still sees the old value.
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
