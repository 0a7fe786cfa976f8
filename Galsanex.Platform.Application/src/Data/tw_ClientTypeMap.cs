/*
 * Keeps one client type map row in memory for LINQ to SQL, pairing a Title, a UniqueCode and a
 * ClassName string with an optional ValueID. No association is declared, so ValueID is a plain
 * nullable Guid that nothing here keeps in step with another object. Query results are written
 * straight into the private fields. The setters raise PropertyChanging and PropertyChanged only
 * when the new value differs from the stored one, so reassigning an equal string produces no
 * notice and no tracked change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ClientTypeMap, the row that ClientTypeMap reads and writes; one column for each
    /// DataField property of ClientTypeMap.
    /// </summary>
    [Table(Name = "dbo.tw_ClientTypeMap")]
    public partial class tw_ClientTypeMap : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-named args for every PropertyChanging raise, so listeners cannot tell which
        /// property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ClientTypeMapID;
        private string _Title;
        private string _UniqueCode;
        private string _ClassName;
        private Guid? _ValueID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_ClientTypeMap()
        {
        }

        [Column(Storage = "_ClientTypeMapID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ClientTypeMapID
        { get { return _ClientTypeMapID; } set { if (_ClientTypeMapID != value) { SendPropertyChanging(); _ClientTypeMapID = value; SendPropertyChanged("ClientTypeMapID"); } } }

        /// <summary>
        /// Title is required and capped at 100 characters only by the database; the setter stores
        /// whatever it is given.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// UniqueCode and ClassName are required strings of up to 100 characters. The class neither
        /// checks that UniqueCode is unique nor does anything with ClassName beyond storing it.
        /// </summary>
        [Column(Storage = "_UniqueCode", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string UniqueCode
        { get { return _UniqueCode; } set { if (_UniqueCode != value) { SendPropertyChanging(); _UniqueCode = value; SendPropertyChanged("UniqueCode"); } } }

        [Column(Storage = "_ClassName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string ClassName
        { get { return _ClassName; } set { if (_ClassName != value) { SendPropertyChanging(); _ClassName = value; SendPropertyChanged("ClassName"); } } }

        /// <summary>
        /// The comparison is on Guid?, so going from null to null counts as no change and raises
        /// nothing, while a null value saves as SQL NULL.
        /// </summary>
        [Column(Storage = "_ValueID", DbType = "UniqueIdentifier")]
        public Guid? ValueID
        { get { return _ValueID; } set { if (_ValueID != value) { SendPropertyChanging(); _ValueID = value; SendPropertyChanged("ValueID"); } } }

        /// <summary>
        /// Set Created and Modified before inserting. Their default, year 1, is below the lowest
        /// value SQL Server's datetime type accepts.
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
        /// Does nothing without subscribers. Overridable so a partial or derived class can add a
        /// step before each change.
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
