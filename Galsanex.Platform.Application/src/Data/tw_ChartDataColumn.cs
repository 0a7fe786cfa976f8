/*
 * Keeps one chart data column row in memory for LINQ to SQL. Query results are written straight
 * into the private fields named by each Column's Storage, so loading raises no events and trips no
 * checks. Later assignments go through the property setters, which raise PropertyChanging and then
 * PropertyChanged only when the value really differs; this lets a DataContext that tracks the
 * object record the original values before the edit lands. The tw_Chart reference and the ChartID
 * key both describe the owning chart, and their setters keep them in agreement with each other and
 * with the chart's tw_ChartDataColumns collection.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ChartDataColumn, the row that ChartDataColumn reads and writes; one column for each
    /// DataField property of ChartDataColumn.
    /// </summary>
    [Table(Name = "dbo.tw_ChartDataColumn")]
    public partial class tw_ChartDataColumn : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name is passed on every PropertyChanging
        /// raise. Listeners therefore learn only that some property of this row is about to change,
        /// not which one, and no object is allocated per edit.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ChartDataColumnID;
        private Guid _ChartID;
        private string _DataColumnID;
        private string _OverrideTitle;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the loaded or assigned chart. Its HasLoadedOrAssignedValue flag decides whether
        /// ChartID may still be changed directly.
        /// </summary>
        private EntityRef<tw_Chart> _tw_Chart;

        public tw_ChartDataColumn()
        {
            // Starts with nothing loaded or assigned, so ChartID stays freely settable until
            // tw_Chart is read from a load or assigned.
            _tw_Chart = default(EntityRef<tw_Chart>);
        }

        [Column(Storage = "_ChartDataColumnID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ChartDataColumnID
        { get { return _ChartDataColumnID; } set { if (_ChartDataColumnID != value) { SendPropertyChanging(); _ChartDataColumnID = value; SendPropertyChanged("ChartDataColumnID"); } } }

        /// <summary>
        /// Once a chart is loaded or assigned, giving ChartID a different value throws
        /// ForeignKeyReferenceAlreadyHasValueException; to move the row to another chart, assign
        /// tw_Chart, which rewrites this key itself. Assigning the current value is a no-op and
        /// never throws.
        /// </summary>
        [Column(Storage = "_ChartID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ChartID
        { get { return _ChartID; } set { if (_ChartID != value) { if (_tw_Chart.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ChartID = value; SendPropertyChanged("ChartID"); } } }

        [Column(Storage = "_DataColumnID", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string DataColumnID
        { get { return _DataColumnID; } set { if (_DataColumnID != value) { SendPropertyChanging(); _DataColumnID = value; SendPropertyChanged("DataColumnID"); } } }

        [Column(Storage = "_OverrideTitle", DbType = "NVarChar(100)")]
        public string OverrideTitle
        { get { return _OverrideTitle; } set { if (_OverrideTitle != value) { SendPropertyChanging(); _OverrideTitle = value; SendPropertyChanged("OverrideTitle"); } } }

        /// <summary>
        /// The column name is bracketed because ORDER is a reserved word in SQL; only the database
        /// name carries the brackets, and the property stays Order.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        /// <summary>
        /// A new row needs a real Created value before submit. default(DateTime) is year 1, which
        /// is earlier than SQL Server's datetime type accepts; Modified follows the same rule.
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

        [Association(Name = "tw_Chart_tw_ChartDataColumn", Storage = "_tw_Chart", ThisKey = "ChartID", OtherKey = "ChartID", IsForeignKey = true)]
        public tw_Chart tw_Chart
        {
            get { return _tw_Chart.Entity; }
            set
            {
                tw_Chart previousValue = _tw_Chart.Entity;
                // The second test lets the first assignment through even when it equals the
                // current value, for example null onto a reference that was never loaded, so the
                // reference then counts as assigned.
                if (previousValue != value || _tw_Chart.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // This side is cleared before the row is removed from the old chart's
                    // collection, so anything Remove sets off already sees this row as detached.
                    if (previousValue != null) { _tw_Chart.Entity = null; previousValue.tw_ChartDataColumns.Remove(this); }
                    _tw_Chart.Entity = value;
                    // The key is written to the field rather than through ChartID, which skips
                    // that setter's foreign-key guard and announces no separate ChartID change.
                    // Clearing the chart resets the key to default(Guid).
                    if (value != null) { value.tw_ChartDataColumns.Add(this); _ChartID = value.ChartID; }
                    else _ChartID = default(Guid);
                    SendPropertyChanged("tw_Chart");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected virtual so a partial or derived class can hook the notice. With no subscribers
        /// nothing is raised.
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
