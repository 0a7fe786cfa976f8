/*
 * Holds one row of dbo.tw_ImportColumnMapItem for LINQ to SQL: an incoming column name, the column
 * it maps to, an optional transformation text and an order number. ImportColumnMapID keeps the
 * owning map's key as a plain Guid. No Association is declared, so no parent object or collection
 * is kept in step, and the key can be changed at any time. Setters raise PropertyChanging and
 * PropertyChanged only when the value differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ImportColumnMapItem, the row that ImportColumnMapItem reads and writes; one column for each
    /// DataField property of ImportColumnMapItem.
    /// </summary>
    [Table(Name = "dbo.tw_ImportColumnMapItem")]
    public partial class tw_ImportColumnMapItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging raise on every row. The empty name tells listeners
        /// that the row is changing, not which column.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ImportColumnMapItemID;
        private Guid _ImportColumnMapID;
        private string _IncomingColumnName;
        private string _MapToColumnName;
        private string _Transformation;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_ImportColumnMapItem()
        {
        }

        /// <summary>
        /// Not database-generated, so a Guid must be assigned before insert.
        /// </summary>
        [Column(Storage = "_ImportColumnMapItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ImportColumnMapItemID
        { get { return _ImportColumnMapItemID; } set { if (_ImportColumnMapItemID != value) { SendPropertyChanging(); _ImportColumnMapItemID = value; SendPropertyChanged("ImportColumnMapItemID"); } } }

        [Column(Storage = "_ImportColumnMapID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ImportColumnMapID
        { get { return _ImportColumnMapID; } set { if (_ImportColumnMapID != value) { SendPropertyChanging(); _ImportColumnMapID = value; SendPropertyChanged("ImportColumnMapID"); } } }

        /// <summary>
        /// Only the incoming name is NOT NULL. MapToColumnName and Transformation may be null. All
        /// three have fixed maximum lengths, which the database enforces on submit.
        /// </summary>
        [Column(Storage = "_IncomingColumnName", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string IncomingColumnName
        { get { return _IncomingColumnName; } set { if (_IncomingColumnName != value) { SendPropertyChanging(); _IncomingColumnName = value; SendPropertyChanged("IncomingColumnName"); } } }

        [Column(Storage = "_MapToColumnName", DbType = "NVarChar(1000)")]
        public string MapToColumnName
        { get { return _MapToColumnName; } set { if (_MapToColumnName != value) { SendPropertyChanging(); _MapToColumnName = value; SendPropertyChanged("MapToColumnName"); } } }

        [Column(Storage = "_Transformation", DbType = "NVarChar(100)")]
        public string Transformation
        { get { return _Transformation; } set { if (_Transformation != value) { SendPropertyChanging(); _Transformation = value; SendPropertyChanged("Transformation"); } } }

        /// <summary>
        /// Order is a reserved word in SQL, so the column name is bracketed for the generated
        /// statements while the property keeps the plain name. The value is only stored; nothing in
        /// this class sorts by it or checks it for duplicates.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        /// <summary>
        /// Modified is NOT NULL like Created, so both need real times before insert, because
        /// default(DateTime) is below SQL Server's datetime range.
        /// </summary>
        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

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

        /// <summary>
        /// A new argument object per call carries the property name, unlike the shared empty-name
        /// PropertyChanging argument.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
