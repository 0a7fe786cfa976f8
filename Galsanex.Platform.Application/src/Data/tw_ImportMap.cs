/*
 * Holds one row of dbo.tw_ImportMap for LINQ to SQL. It pairs an integer ID in the table named by
 * OldTable with a Guid ID in the table named by NewTable, and records when the pairing was made.
 * The row has no creator or modification columns and no associations. Setters raise change events
 * only on a real change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ImportMap, the row that ImportMap reads and writes; one column for each
    /// DataField property of ImportMap.
    /// </summary>
    [Table(Name = "dbo.tw_ImportMap")]
    public partial class tw_ImportMap : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ImportMapID;
        private string _OldTable;
        private string _NewTable;
        /// <summary>
        /// OldID is an int and NewID a Guid, so lookups by the old key compare integers while the
        /// new side is matched by Guid. Both are NOT NULL, so 0 and Guid.Empty are stored as
        /// ordinary values, not as absence.
        /// </summary>
        private int _OldID;
        private Guid _NewID;
        private DateTime _Imported;

        public tw_ImportMap()
        {
        }

        /// <summary>
        /// Not database-generated, so callers assign the key before insert.
        /// </summary>
        [Column(Storage = "_ImportMapID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ImportMapID
        { get { return _ImportMapID; } set { if (_ImportMapID != value) { SendPropertyChanging(); _ImportMapID = value; SendPropertyChanged("ImportMapID"); } } }

        /// <summary>
        /// Both table names are NOT NULL text of up to 200 characters.
        /// </summary>
        [Column(Storage = "_OldTable", DbType = "NVarChar(200) NOT NULL", CanBeNull = false)]
        public string OldTable
        { get { return _OldTable; } set { if (_OldTable != value) { SendPropertyChanging(); _OldTable = value; SendPropertyChanged("OldTable"); } } }

        [Column(Storage = "_NewTable", DbType = "NVarChar(200) NOT NULL", CanBeNull = false)]
        public string NewTable
        { get { return _NewTable; } set { if (_NewTable != value) { SendPropertyChanging(); _NewTable = value; SendPropertyChanged("NewTable"); } } }

        [Column(Storage = "_OldID", DbType = "Int NOT NULL")]
        public int OldID
        { get { return _OldID; } set { if (_OldID != value) { SendPropertyChanging(); _OldID = value; SendPropertyChanged("OldID"); } } }

        [Column(Storage = "_NewID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid NewID
        { get { return _NewID; } set { if (_NewID != value) { SendPropertyChanging(); _NewID = value; SendPropertyChanged("NewID"); } } }

        /// <summary>
        /// This is the row's only timestamp. It must be set before insert, because
        /// default(DateTime) is below SQL Server's datetime range.
        /// </summary>
        [Column(Storage = "_Imported", DbType = "DateTime NOT NULL")]
        public DateTime Imported
        { get { return _Imported; } set { if (_Imported != value) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }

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
