/*
 * Represents one row of the scale-item table for LINQ to SQL: a DataContext fills the private
 * fields from the mapped columns and writes changed ones back, and the property setters are the
 * only path that raises change notifications. Each setter returns early when the value is
 * unchanged; otherwise it fires PropertyChanging, stores the value, then fires PropertyChanged
 * with the property's name. The row points at its scale only through the EvaluationMatrixScaleID
 * column. No association property loads the scale entity, so that key is set like any other value.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_EvaluationMatrixScaleItem, the row that EvaluationMatrixScaleItem reads and writes; one column for each
    /// DataField property of EvaluationMatrixScaleItem.
    /// </summary>
    [Table(Name = "dbo.tw_EvaluationMatrixScaleItem")]
    public partial class tw_EvaluationMatrixScaleItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance: PropertyChanging is always raised with this empty-named
        /// argument, so subscribers cannot tell from it which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _EvaluationMatrixScaleItemID;
        /// <summary>
        /// Plain key column with no EntityRef behind it, so nothing in this class checks that the
        /// referenced scale exists.
        /// </summary>
        private Guid _EvaluationMatrixScaleID;
        private string _Title;
        private string _DisplayTitle;
        private string _Abbreviation;
        private string _Description;
        private int _Order;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_EvaluationMatrixScaleItem()
        {
        }

        /// <summary>
        /// Primary key used by LINQ to SQL to identify the row; unlike association-backed keys, its
        /// setter has no guard.
        /// </summary>
        [Column(Storage = "_EvaluationMatrixScaleItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid EvaluationMatrixScaleItemID
        { get { return _EvaluationMatrixScaleItemID; } set { if (_EvaluationMatrixScaleItemID != value) { SendPropertyChanging(); _EvaluationMatrixScaleItemID = value; SendPropertyChanged("EvaluationMatrixScaleItemID"); } } }

        /// <summary>
        /// Because no scale reference is tracked here, this setter never throws
        /// ForeignKeyReferenceAlreadyHasValueException and can move the item to another scale at
        /// any time.
        /// </summary>
        [Column(Storage = "_EvaluationMatrixScaleID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid EvaluationMatrixScaleID
        { get { return _EvaluationMatrixScaleID; } set { if (_EvaluationMatrixScaleID != value) { SendPropertyChanging(); _EvaluationMatrixScaleID = value; SendPropertyChanged("EvaluationMatrixScaleID"); } } }

        /// <summary>
        /// The column type allows 100 characters and no null; nothing in this class enforces either
        /// limit.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// DisplayTitle, Abbreviation and Description are NVarChar(MAX) columns without CanBeNull =
        /// false, so null is a valid value for each.
        /// </summary>
        [Column(Storage = "_DisplayTitle", DbType = "NVarChar(MAX)")]
        public string DisplayTitle
        { get { return _DisplayTitle; } set { if (_DisplayTitle != value) { SendPropertyChanging(); _DisplayTitle = value; SendPropertyChanged("DisplayTitle"); } } }

        [Column(Storage = "_Abbreviation", DbType = "NVarChar(MAX)")]
        public string Abbreviation
        { get { return _Abbreviation; } set { if (_Abbreviation != value) { SendPropertyChanging(); _Abbreviation = value; SendPropertyChanged("Abbreviation"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// Order is a reserved word in SQL, so the mapped column name is bracketed.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// Created and Modified map to NOT NULL datetime columns; an entity that never has them
        /// assigned keeps DateTime.MinValue, which the SQL datetime type cannot hold, so they need
        /// setting before insert.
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
        /// Raised before any field write; the null check skips the call when nobody has subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// The name passed by each setter is its own property name, so listeners can tell which
        /// column changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
