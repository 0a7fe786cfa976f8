/*
 * Maps one export map column row for LINQ to SQL. It stores a required SourceName, an optional
 * TargetName and an Order value under the map named by ExportMapID. The map is referenced only by
 * that key column: with no association property, setting ExportMapID never throws and does not add
 * the row to any collection. Every setter leaves unchanged values alone and otherwise raises
 * PropertyChanging, writes the field, then raises PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ExportMapColumn, the row that ExportMapColumn reads and writes; one column for each
    /// DataField property of ExportMapColumn.
    /// </summary>
    [Table(Name = "dbo.tw_ExportMapColumn")]
    public partial class tw_ExportMapColumn : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared empty-named argument is reused for all PropertyChanging raises of this type.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ExportMapColumnID;
        private Guid _ExportMapID;
        private string _SourceName;
        private string _TargetName;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_ExportMapColumn()
        {
        }

        /// <summary>
        /// Primary key used by LINQ to SQL to identify the row.
        /// </summary>
        [Column(Storage = "_ExportMapColumnID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ExportMapColumnID
        { get { return _ExportMapColumnID; } set { if (_ExportMapColumnID != value) { SendPropertyChanging(); _ExportMapColumnID = value; SendPropertyChanged("ExportMapColumnID"); } } }

        /// <summary>
        /// Plain Guid column; nothing here checks that a map with this ID exists.
        /// </summary>
        [Column(Storage = "_ExportMapID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ExportMapID
        { get { return _ExportMapID; } set { if (_ExportMapID != value) { SendPropertyChanging(); _ExportMapID = value; SendPropertyChanged("ExportMapID"); } } }

        /// <summary>
        /// The column allows up to 1000 characters and no null; nothing in this class enforces
        /// either.
        /// </summary>
        [Column(Storage = "_SourceName", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string SourceName
        { get { return _SourceName; } set { if (_SourceName != value) { SendPropertyChanging(); _SourceName = value; SendPropertyChanged("SourceName"); } } }

        /// <summary>
        /// TargetName may be null and has the same 1000-character column limit as SourceName.
        /// </summary>
        [Column(Storage = "_TargetName", DbType = "NVarChar(1000)")]
        public string TargetName
        { get { return _TargetName; } set { if (_TargetName != value) { SendPropertyChanging(); _TargetName = value; SendPropertyChanged("TargetName"); } } }

        /// <summary>
        /// Bracketed because Order is a SQL reserved word; values are stored as given, with no
        /// check for duplicates or gaps among columns of the same map.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        /// <summary>
        /// Created and Modified are NOT NULL datetime columns; left unset they hold
        /// DateTime.MinValue, which SQL datetime cannot store.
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
        /// Skipped when no listener is attached; otherwise it signals the coming change with no
        /// property name.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Listeners receive the exact property name passed by the setter.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
