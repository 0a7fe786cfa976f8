/*
 * Holds one row of dbo.tw_ImportResultType for LINQ to SQL: a title, a code and two flags,
 * WasSuccessful and RequiresAction. It also holds the set of tw_ImportLogLineItem rows that point
 * at it through ImportResultTypeID. The EntitySet keeps the parent side of that one-to-many link.
 * Adding or removing a line item runs attach or detach, which set the child's tw_ImportResultType
 * reference to this row or to null. Scalar setters raise change events only when the value
 * differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ImportResultType, the row that ImportResultType reads and writes; one column for each
    /// DataField property of ImportResultType.
    /// </summary>
    [Table(Name = "dbo.tw_ImportResultType")]
    public partial class tw_ImportResultType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ImportResultTypeID;
        private string _Title;
        private string _Code;
        private bool _WasSuccessful;
        private bool _RequiresAction;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Created in the constructor and never replaced. The property setter copies items in with
        /// Assign instead of swapping the instance, so the attach and detach callbacks stay wired.
        /// </summary>
        private EntitySet<tw_ImportLogLineItem> _tw_ImportLogLineItems;

        public tw_ImportResultType()
        {
            // The callbacks are wired before anything can be added, so every later Add or Remove
            // on the set goes through them.
            _tw_ImportLogLineItems = new EntitySet<tw_ImportLogLineItem>(new Action<tw_ImportLogLineItem>(attach_tw_ImportLogLineItems), new Action<tw_ImportLogLineItem>(detach_tw_ImportLogLineItems));
        }

        [Column(Storage = "_ImportResultTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ImportResultTypeID
        { get { return _ImportResultTypeID; } set { if (_ImportResultTypeID != value) { SendPropertyChanging(); _ImportResultTypeID = value; SendPropertyChanged("ImportResultTypeID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// NOT NULL, at most 50 characters. Nothing in this class makes it unique.
        /// </summary>
        [Column(Storage = "_Code", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        [Column(Storage = "_WasSuccessful", DbType = "Bit NOT NULL")]
        public bool WasSuccessful
        { get { return _WasSuccessful; } set { if (_WasSuccessful != value) { SendPropertyChanging(); _WasSuccessful = value; SendPropertyChanged("WasSuccessful"); } } }

        /// <summary>
        /// The two flags are independent: no rule here ties RequiresAction to WasSuccessful, so all
        /// four combinations can be stored.
        /// </summary>
        [Column(Storage = "_RequiresAction", DbType = "Bit NOT NULL")]
        public bool RequiresAction
        { get { return _RequiresAction; } set { if (_RequiresAction != value) { SendPropertyChanging(); _RequiresAction = value; SendPropertyChanged("RequiresAction"); } } }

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

        /// <summary>
        /// ThisKey and OtherKey both name ImportResultTypeID, so a line item belongs here when its
        /// ImportResultTypeID equals this row's key. There is no IsForeignKey because the key lives
        /// on the line item. The setter's Assign replaces the set's contents with the given items;
        /// removed items pass through detach and added items through attach.
        /// </summary>
        [Association(Name = "tw_ImportResultType_tw_ImportLogLineItem", Storage = "_tw_ImportLogLineItems", ThisKey = "ImportResultTypeID", OtherKey = "ImportResultTypeID")]
        public EntitySet<tw_ImportLogLineItem> tw_ImportLogLineItems
        { get { return _tw_ImportLogLineItems; } set { _tw_ImportLogLineItems.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on this row, then points the child's tw_ImportResultType at this
        /// row, so both sides of the link agree.
        /// </summary>
        private void attach_tw_ImportLogLineItems(tw_ImportLogLineItem entity) { SendPropertyChanging(); entity.tw_ImportResultType = this; }
        /// <summary>
        /// Detach clears the child's reference to null. It removes only the link and deletes
        /// nothing.
        /// </summary>
        private void detach_tw_ImportLogLineItems(tw_ImportLogLineItem entity) { SendPropertyChanging(); entity.tw_ImportResultType = null; }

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
