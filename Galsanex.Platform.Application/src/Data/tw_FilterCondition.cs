/*
 * Maps one filter condition row for LINQ to SQL. The row holds parenthesis counts, an order, a
 * property name, operator, conditional and value strings, runtime-parameter settings and audit
 * columns. It links to tw_Filter twice: ParentFilterID backs tw_Filter, whose collection is
 * tw_FilterConditions, and the nullable FilterID backs tw_Filter1, whose collection is
 * tw_FilterConditions1. Once either reference has been loaded or assigned, its key column can
 * change only through the reference property, which rewrites the key itself. Plain columns raise
 * the changing and changed events around each real change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_FilterCondition, the row that FilterCondition reads and writes; one column for each
    /// DataField property of FilterCondition.
    /// </summary>
    [Table(Name = "dbo.tw_FilterCondition")]
    public partial class tw_FilterCondition : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args object with an empty name serves every Changing notification;
        /// PropertyChanged carries the actual property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _FilterConditionID;
        private Guid _ParentFilterID;
        private Guid? _FilterID;
        private int _OpeningParens;
        private int _ClosingParens;
        private int _Order;
        private string _PropertyName;
        private string _Operator;
        private string _Conditional;
        private string _Value;
        private string _Title;
        private string _SystemFilter;
        private int? _LastCount;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private bool _AllowRuntime;
        private string _RuntimeParameterTitle;
        /// <summary>
        /// _tw_Filter is reached through ParentFilterID and _tw_Filter1 through FilterID, so the
        /// same table is joined through two different keys.
        /// </summary>
        private EntityRef<tw_Filter> _tw_Filter;
        private EntityRef<tw_Filter> _tw_Filter1;

        public tw_FilterCondition()
        {
            // A default EntityRef has a null Entity and reports HasLoadedOrAssignedValue as false,
            // so until a reference is loaded or set, the matching key setter accepts new values.
            _tw_Filter = default(EntityRef<tw_Filter>);
            _tw_Filter1 = default(EntityRef<tw_Filter>);
        }

        [Column(Storage = "_FilterConditionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid FilterConditionID
        { get { return _FilterConditionID; } set { if (_FilterConditionID != value) { SendPropertyChanging(); _FilterConditionID = value; SendPropertyChanged("FilterConditionID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Filter has been loaded or
        /// assigned, because otherwise the key and the object reference could disagree. After that
        /// point, change the parent by setting tw_Filter, which writes this field directly.
        /// </summary>
        [Column(Storage = "_ParentFilterID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentFilterID
        { get { return _ParentFilterID; } set { if (_ParentFilterID != value) { if (_tw_Filter.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentFilterID = value; SendPropertyChanged("ParentFilterID"); } } }

        /// <summary>
        /// Same rule as ParentFilterID, but guarded by _tw_Filter1; null is allowed here because
        /// the column is nullable.
        /// </summary>
        [Column(Storage = "_FilterID", DbType = "UniqueIdentifier")]
        public Guid? FilterID
        { get { return _FilterID; } set { if (_FilterID != value) { if (_tw_Filter1.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _FilterID = value; SendPropertyChanged("FilterID"); } } }

        [Column(Storage = "_OpeningParens", DbType = "Int NOT NULL")]
        public int OpeningParens
        { get { return _OpeningParens; } set { if (_OpeningParens != value) { SendPropertyChanging(); _OpeningParens = value; SendPropertyChanged("OpeningParens"); } } }

        [Column(Storage = "_ClosingParens", DbType = "Int NOT NULL")]
        public int ClosingParens
        { get { return _ClosingParens; } set { if (_ClosingParens != value) { SendPropertyChanging(); _ClosingParens = value; SendPropertyChanged("ClosingParens"); } } }

        /// <summary>
        /// Order is a reserved word in SQL, so the column name is bracketed for the generated
        /// statements.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_PropertyName", DbType = "NVarChar(MAX)")]
        public string PropertyName
        { get { return _PropertyName; } set { if (_PropertyName != value) { SendPropertyChanging(); _PropertyName = value; SendPropertyChanged("PropertyName"); } } }

        /// <summary>
        /// CanBeNull = false marks Operator as required, unlike the NVarChar(MAX) strings around
        /// it, which accept null.
        /// </summary>
        [Column(Storage = "_Operator", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Operator
        { get { return _Operator; } set { if (_Operator != value) { SendPropertyChanging(); _Operator = value; SendPropertyChanged("Operator"); } } }

        [Column(Storage = "_Conditional", DbType = "NVarChar(MAX)")]
        public string Conditional
        { get { return _Conditional; } set { if (_Conditional != value) { SendPropertyChanging(); _Conditional = value; SendPropertyChanged("Conditional"); } } }

        [Column(Storage = "_Value", DbType = "NVarChar(MAX)")]
        public string Value
        { get { return _Value; } set { if (_Value != value) { SendPropertyChanging(); _Value = value; SendPropertyChanged("Value"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(MAX)")]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_SystemFilter", DbType = "NVarChar(MAX)")]
        public string SystemFilter
        { get { return _SystemFilter; } set { if (_SystemFilter != value) { SendPropertyChanging(); _SystemFilter = value; SendPropertyChanged("SystemFilter"); } } }

        [Column(Storage = "_LastCount", DbType = "Int")]
        public int? LastCount
        { get { return _LastCount; } set { if (_LastCount != value) { SendPropertyChanging(); _LastCount = value; SendPropertyChanged("LastCount"); } } }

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

        [Column(Storage = "_AllowRuntime", DbType = "Bit NOT NULL")]
        public bool AllowRuntime
        { get { return _AllowRuntime; } set { if (_AllowRuntime != value) { SendPropertyChanging(); _AllowRuntime = value; SendPropertyChanged("AllowRuntime"); } } }

        [Column(Storage = "_RuntimeParameterTitle", DbType = "NVarChar(1000)")]
        public string RuntimeParameterTitle
        { get { return _RuntimeParameterTitle; } set { if (_RuntimeParameterTitle != value) { SendPropertyChanging(); _RuntimeParameterTitle = value; SendPropertyChanged("RuntimeParameterTitle"); } } }

        /// <summary>
        /// ThisKey ParentFilterID matches OtherKey FilterID on tw_Filter; IsForeignKey marks this
        /// side as the one that holds the key.
        /// </summary>
        [Association(Name = "tw_Filter_tw_FilterCondition", Storage = "_tw_Filter", ThisKey = "ParentFilterID", OtherKey = "FilterID", IsForeignKey = true)]
        public tw_Filter tw_Filter
        {
            get { return _tw_Filter.Entity; }
            set
            {
                tw_Filter previousValue = _tw_Filter.Entity;
                // The second test lets the first assignment run even when the value equals the
                // current null, so the reference becomes assigned. For example, setting null on a
                // fresh condition sets _ParentFilterID to Guid.Empty, and from then on the
                // ParentFilterID setter throws on any change.
                if (previousValue != value || _tw_Filter.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before this condition is removed from the old
                    // filter's collection. If that removal's callback sets tw_Filter back to null,
                    // the re-entrant call finds a null previous value and an assigned reference,
                    // and does nothing.
                    if (previousValue != null) { _tw_Filter.Entity = null; previousValue.tw_FilterConditions.Remove(this); }
                    _tw_Filter.Entity = value;
                    // The key field is written directly because the ParentFilterID setter would
                    // now throw. If the collection's add callback sets this property to value
                    // again, the re-entrant call sees no change and returns. A null value leaves
                    // Guid.Empty, since the column is NOT NULL.
                    if (value != null) { value.tw_FilterConditions.Add(this); _ParentFilterID = value.FilterID; }
                    else _ParentFilterID = default(Guid);
                    SendPropertyChanged("tw_Filter");
                }
            }
        }

        [Association(Name = "tw_Filter_tw_FilterCondition1", Storage = "_tw_Filter1", ThisKey = "FilterID", OtherKey = "FilterID", IsForeignKey = true)]
        public tw_Filter tw_Filter1
        {
            get { return _tw_Filter1.Entity; }
            set
            {
                tw_Filter previousValue = _tw_Filter1.Entity;
                if (previousValue != value || _tw_Filter1.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Filter1.Entity = null; previousValue.tw_FilterConditions1.Remove(this); }
                    _tw_Filter1.Entity = value;
                    // Mirrors tw_Filter for the second link, but a null value clears FilterID to
                    // null rather than to an empty Guid.
                    if (value != null) { value.tw_FilterConditions1.Add(this); _FilterID = value.FilterID; }
                    else _FilterID = default(Guid?);
                    SendPropertyChanged("tw_Filter1");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each field write so listeners observe the old state; it does nothing when
        /// no handler is attached.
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
