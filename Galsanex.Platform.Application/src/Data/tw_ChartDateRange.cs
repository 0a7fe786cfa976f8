/*
 * Keeps one chart date range row in memory for LINQ to SQL. The row holds how the range is
 * selected (SelectionType, SelectionMode), its Title, Order and Color, an optional SuperTermID,
 * four text date fields and three optional day, month and year counts. Query results fill the
 * private fields directly through each Column's Storage, so loading raises no events. Edits
 * through the setters raise PropertyChanging and then PropertyChanged only on a real change, which
 * lets a tracking DataContext keep the original row. The tw_Chart reference keeps ChartID and the
 * chart's tw_ChartDateRanges collection in step with it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ChartDateRange, the row that ChartDateRange reads and writes; one column for each
    /// DataField property of ChartDateRange.
    /// </summary>
    [Table(Name = "dbo.tw_ChartDateRange")]
    public partial class tw_ChartDateRange : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging raise. Its empty name tells listeners only that this
        /// row is about to change, and avoids an allocation per edit.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ChartDateRangeID;
        private Guid _ChartID;
        private string _Title;
        private int _Order;
        private string _SelectionType;
        private string _SelectionMode;
        private string _Color;
        private Guid? _SuperTermID;
        /// <summary>
        /// BeginDate, EndDate, AsOfDate and SinceDate are stored as text of up to 50 characters.
        /// This class never parses or validates them, so whatever string is assigned is what gets
        /// saved.
        /// </summary>
        private string _BeginDate;
        private string _EndDate;
        private string _AsOfDate;
        private string _SinceDate;
        /// <summary>
        /// DiffDays, DiffMonths and DiffYears are nullable, so null is saved as SQL NULL. The
        /// setters accept any int, negatives included, with no range check.
        /// </summary>
        private int? _DiffDays;
        private int? _DiffMonths;
        private int? _DiffYears;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Records whether a chart has been loaded or assigned, which decides whether ChartID can
        /// still be changed directly.
        /// </summary>
        private EntityRef<tw_Chart> _tw_Chart;

        public tw_ChartDateRange()
        {
            // Starts unassigned, leaving ChartID open to direct assignment.
            _tw_Chart = default(EntityRef<tw_Chart>);
        }

        [Column(Storage = "_ChartDateRangeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ChartDateRangeID
        { get { return _ChartDateRangeID; } set { if (_ChartDateRangeID != value) { SendPropertyChanging(); _ChartDateRangeID = value; SendPropertyChanged("ChartDateRangeID"); } } }

        /// <summary>
        /// Example: after tw_Chart is set to some chart, assigning ChartID a different Guid throws
        /// ForeignKeyReferenceAlreadyHasValueException, while assigning its current value does
        /// nothing. To move the range to another chart, assign tw_Chart instead.
        /// </summary>
        [Column(Storage = "_ChartID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ChartID
        { get { return _ChartID; } set { if (_ChartID != value) { if (_tw_Chart.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ChartID = value; SendPropertyChanged("ChartID"); } } }

        /// <summary>
        /// The setter accepts null and any length, but the column is NOT NULL and limited to 100
        /// characters. A null or over-long Title is therefore rejected only by the database when
        /// the row is saved.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        /// <summary>
        /// SelectionType and SelectionMode are free strings of up to 50 characters, and both are
        /// required. The class does not restrict which values they hold.
        /// </summary>
        [Column(Storage = "_SelectionType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string SelectionType
        { get { return _SelectionType; } set { if (_SelectionType != value) { SendPropertyChanging(); _SelectionType = value; SendPropertyChanged("SelectionType"); } } }

        [Column(Storage = "_SelectionMode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string SelectionMode
        { get { return _SelectionMode; } set { if (_SelectionMode != value) { SendPropertyChanging(); _SelectionMode = value; SendPropertyChanged("SelectionMode"); } } }

        /// <summary>
        /// Color is optional text. A null Color saves as SQL NULL, and the class gives it no
        /// format.
        /// </summary>
        [Column(Storage = "_Color", DbType = "NVarChar(50)")]
        public string Color
        { get { return _Color; } set { if (_Color != value) { SendPropertyChanging(); _Color = value; SendPropertyChanged("Color"); } } }

        /// <summary>
        /// SuperTermID is a bare nullable key with no Association here. No reference object is kept
        /// in step with it, and changing it is never blocked.
        /// </summary>
        [Column(Storage = "_SuperTermID", DbType = "UniqueIdentifier")]
        public Guid? SuperTermID
        { get { return _SuperTermID; } set { if (_SuperTermID != value) { SendPropertyChanging(); _SuperTermID = value; SendPropertyChanged("SuperTermID"); } } }

        [Column(Storage = "_BeginDate", DbType = "NVarChar(50)")]
        public string BeginDate
        { get { return _BeginDate; } set { if (_BeginDate != value) { SendPropertyChanging(); _BeginDate = value; SendPropertyChanged("BeginDate"); } } }

        [Column(Storage = "_EndDate", DbType = "NVarChar(50)")]
        public string EndDate
        { get { return _EndDate; } set { if (_EndDate != value) { SendPropertyChanging(); _EndDate = value; SendPropertyChanged("EndDate"); } } }

        [Column(Storage = "_AsOfDate", DbType = "NVarChar(50)")]
        public string AsOfDate
        { get { return _AsOfDate; } set { if (_AsOfDate != value) { SendPropertyChanging(); _AsOfDate = value; SendPropertyChanged("AsOfDate"); } } }

        [Column(Storage = "_SinceDate", DbType = "NVarChar(50)")]
        public string SinceDate
        { get { return _SinceDate; } set { if (_SinceDate != value) { SendPropertyChanging(); _SinceDate = value; SendPropertyChanged("SinceDate"); } } }

        [Column(Storage = "_DiffDays", DbType = "Int")]
        public int? DiffDays
        { get { return _DiffDays; } set { if (_DiffDays != value) { SendPropertyChanging(); _DiffDays = value; SendPropertyChanged("DiffDays"); } } }

        [Column(Storage = "_DiffMonths", DbType = "Int")]
        public int? DiffMonths
        { get { return _DiffMonths; } set { if (_DiffMonths != value) { SendPropertyChanging(); _DiffMonths = value; SendPropertyChanged("DiffMonths"); } } }

        [Column(Storage = "_DiffYears", DbType = "Int")]
        public int? DiffYears
        { get { return _DiffYears; } set { if (_DiffYears != value) { SendPropertyChanging(); _DiffYears = value; SendPropertyChanged("DiffYears"); } } }

        /// <summary>
        /// Must be given a real value before insert, because default(DateTime) is year 1 and falls
        /// outside SQL Server's datetime range; the same holds for Modified.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// CreatedBy and ModifiedBy may be null, so a row can carry times with no recorded user.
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

        [Association(Name = "tw_Chart_tw_ChartDateRange", Storage = "_tw_Chart", ThisKey = "ChartID", OtherKey = "ChartID", IsForeignKey = true)]
        public tw_Chart tw_Chart
        {
            get { return _tw_Chart.Entity; }
            set
            {
                tw_Chart previousValue = _tw_Chart.Entity;
                // Passes when the chart actually differs, or when nothing has been loaded or
                // assigned yet, so a first assignment of the same value still marks the reference
                // as assigned.
                if (previousValue != value || _tw_Chart.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The old link is dropped on this side before the row leaves the old chart's
                    // tw_ChartDateRanges, so that collection never sees the row still pointing at
                    // it.
                    if (previousValue != null) { _tw_Chart.Entity = null; previousValue.tw_ChartDateRanges.Remove(this); }
                    _tw_Chart.Entity = value;
                    // ChartID is copied into the field directly, which skips the guard in its
                    // setter. When the chart is cleared, the key falls back to default(Guid).
                    if (value != null) { value.tw_ChartDateRanges.Add(this); _ChartID = value.ChartID; }
                    else _ChartID = default(Guid);
                    SendPropertyChanged("tw_Chart");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers this does nothing; being protected virtual, it can be overridden to
        /// add behaviour before each change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates a new args object per change carrying the property name, so unlike the changing
        /// notice, a listener can tell which member changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
