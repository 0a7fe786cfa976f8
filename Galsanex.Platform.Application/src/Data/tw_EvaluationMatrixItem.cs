/*
 * Holds one dbo.tw_EvaluationMatrixItem row as a LINQ to SQL entity, with no navigation properties
 * or collections. Every property pairs a column with a field and raises PropertyChanging before a
 * write and PropertyChanged after it. It skips both when the value is unchanged. Links to the
 * owning matrix and to a parent item exist only as ID columns, so nothing here keeps them
 * consistent with other rows.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_EvaluationMatrixItem, the row that EvaluationMatrixItem reads and writes; one column for each
    /// DataField property of EvaluationMatrixItem.
    /// </summary>
    [Table(Name = "dbo.tw_EvaluationMatrixItem")]
    public partial class tw_EvaluationMatrixItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every PropertyChanging raised here; the empty name tells listeners only that
        /// something on this row will change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _EvaluationMatrixItemID;
        private Guid _EvaluationMatrixID;
        /// <summary>
        /// Nullable, unlike EvaluationMatrixID, and a plain column, so setting it changes only the
        /// stored ID; no parent row is loaded or checked.
        /// </summary>
        private Guid? _ParentEvaluationMatrixItemID;
        private string _Title;
        private string _Description;
        private bool _UseScale;
        private bool _UseDescription;
        private int _Order;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private bool _UseNarrative;

        public tw_EvaluationMatrixItem()
        {
        }

        [Column(Storage = "_EvaluationMatrixItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid EvaluationMatrixItemID
        { get { return _EvaluationMatrixItemID; } set { if (_EvaluationMatrixItemID != value) { SendPropertyChanging(); _EvaluationMatrixItemID = value; SendPropertyChanged("EvaluationMatrixItemID"); } } }

        /// <summary>
        /// No EntityRef backs this key, so unlike the guarded foreign keys of related rows it can
        /// be changed at any time without throwing.
        /// </summary>
        [Column(Storage = "_EvaluationMatrixID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid EvaluationMatrixID
        { get { return _EvaluationMatrixID; } set { if (_EvaluationMatrixID != value) { SendPropertyChanging(); _EvaluationMatrixID = value; SendPropertyChanged("EvaluationMatrixID"); } } }

        [Column(Storage = "_ParentEvaluationMatrixItemID", DbType = "UniqueIdentifier")]
        public Guid? ParentEvaluationMatrixItemID
        { get { return _ParentEvaluationMatrixItemID; } set { if (_ParentEvaluationMatrixItemID != value) { SendPropertyChanging(); _ParentEvaluationMatrixItemID = value; SendPropertyChanged("ParentEvaluationMatrixItemID"); } } }

        /// <summary>
        /// Title allows up to 500 characters and no null; the setter checks neither.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(500) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_UseScale", DbType = "Bit NOT NULL")]
        public bool UseScale
        { get { return _UseScale; } set { if (_UseScale != value) { SendPropertyChanging(); _UseScale = value; SendPropertyChanged("UseScale"); } } }

        [Column(Storage = "_UseDescription", DbType = "Bit NOT NULL")]
        public bool UseDescription
        { get { return _UseDescription; } set { if (_UseDescription != value) { SendPropertyChanging(); _UseDescription = value; SendPropertyChanged("UseDescription"); } } }

        /// <summary>
        /// The column name is bracketed because ORDER is a reserved word in SQL; the property keeps
        /// the plain name Order.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// default(DateTime) lies below the lowest value the SQL Server datetime type accepts, so
        /// Created and Modified need a real value before the row is inserted.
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

        [Column(Storage = "_UseNarrative", DbType = "Bit NOT NULL")]
        public bool UseNarrative
        { get { return _UseNarrative; } set { if (_UseNarrative != value) { SendPropertyChanging(); _UseNarrative = value; SendPropertyChanged("UseNarrative"); } } }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before any field is written, so a DataContext tracking this row can keep the
        /// original values it needs to build the update.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A new argument object is built on each call, carrying the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
