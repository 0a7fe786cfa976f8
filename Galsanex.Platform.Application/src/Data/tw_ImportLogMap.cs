/*
 * Holds one row of dbo.tw_ImportLogMap for LINQ to SQL. It pairs a text identifier and a name from
 * an outside system with a Guid and a table name on this side. No associations are declared, so
 * OurID is stored only as a value, and OurTable is the only record of which table it belongs to.
 * Setters raise PropertyChanging and then PropertyChanged, and only when the new value differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ImportLogMap, the row that ImportLogMap reads and writes; one column for each
    /// DataField property of ImportLogMap.
    /// </summary>
    [Table(Name = "dbo.tw_ImportLogMap")]
    public partial class tw_ImportLogMap : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// The primary key is ImportLogMapID alone. Nothing in this class stops two rows from
        /// carrying the same OutsideSystemID and OutsideSystemName.
        /// </summary>
        private Guid _ImportLogMapID;
        private string _OutsideSystemID;
        private string _OutsideSystemName;
        private Guid _OurID;
        private string _OurTable;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_ImportLogMap()
        {
        }

        [Column(Storage = "_ImportLogMapID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ImportLogMapID
        { get { return _ImportLogMapID; } set { if (_ImportLogMapID != value) { SendPropertyChanging(); _ImportLogMapID = value; SendPropertyChanged("ImportLogMapID"); } } }

        /// <summary>
        /// The outside identifier is text of up to 100 characters, so numeric or Guid identifiers
        /// from another system are stored as strings. Both outside columns are NOT NULL.
        /// </summary>
        [Column(Storage = "_OutsideSystemID", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string OutsideSystemID
        { get { return _OutsideSystemID; } set { if (_OutsideSystemID != value) { SendPropertyChanging(); _OutsideSystemID = value; SendPropertyChanged("OutsideSystemID"); } } }

        [Column(Storage = "_OutsideSystemName", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string OutsideSystemName
        { get { return _OutsideSystemName; } set { if (_OutsideSystemName != value) { SendPropertyChanging(); _OutsideSystemName = value; SendPropertyChanged("OutsideSystemName"); } } }

        [Column(Storage = "_OurID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid OurID
        { get { return _OurID; } set { if (_OurID != value) { SendPropertyChanging(); _OurID = value; SendPropertyChanged("OurID"); } } }

        /// <summary>
        /// The table name is text of at most 50 characters. It is not checked against any mapping
        /// here.
        /// </summary>
        [Column(Storage = "_OurTable", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string OurTable
        { get { return _OurTable; } set { if (_OurTable != value) { SendPropertyChanging(); _OurTable = value; SendPropertyChanged("OurTable"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        /// <summary>
        /// Like Created, it must hold a real time on insert, because default(DateTime) is below SQL
        /// Server's datetime range.
        /// </summary>
        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

        /// <summary>
        /// Nullable, unlike Modified, so a row can record a change time without a user.
        /// </summary>
        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
        public Guid? ModifiedBy
        { get { return _ModifiedBy; } set { if (_ModifiedBy != value) { SendPropertyChanging(); _ModifiedBy = value; SendPropertyChanged("ModifiedBy"); } } }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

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
