/*
 * Holds one row of dbo.tw_ImportLogLineItemAction for LINQ to SQL: two flags, Exception and
 * Resolved, and the action text recorded against one tw_ImportLogLineItem. The row reaches its
 * parent through the ImportLogLineItemID key and the tw_ImportLogLineItem reference. That
 * reference's setter keeps the reference, the parent's tw_ImportLogLineItemActions collection and
 * the key consistent. Scalar setters raise PropertyChanging before and PropertyChanged after a
 * real change, which LINQ to SQL change tracking relies on to keep original values.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ImportLogLineItemAction, the row that ImportLogLineItemAction reads and writes; one column for each
    /// DataField property of ImportLogLineItemAction.
    /// </summary>
    [Table(Name = "dbo.tw_ImportLogLineItemAction")]
    public partial class tw_ImportLogLineItemAction : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ImportLogLineItemActionID;
        private Guid _ImportLogLineItemID;
        private bool _Exception;
        private bool _Resolved;
        private string _ActionTaken;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Empty until LINQ to SQL loads the parent or code assigns the property. From then on
        /// HasLoadedOrAssignedValue is true, even after assigning null.
        /// </summary>
        private EntityRef<tw_ImportLogLineItem> _tw_ImportLogLineItem;

        public tw_ImportLogLineItemAction()
        {
            _tw_ImportLogLineItem = default(EntityRef<tw_ImportLogLineItem>);
        }

        [Column(Storage = "_ImportLogLineItemActionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ImportLogLineItemActionID
        { get { return _ImportLogLineItemActionID; } set { if (_ImportLogLineItemActionID != value) { SendPropertyChanging(); _ImportLogLineItemActionID = value; SendPropertyChanged("ImportLogLineItemActionID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once the parent reference is loaded
        /// or assigned. After that point, move the action by assigning tw_ImportLogLineItem
        /// instead.
        /// </summary>
        [Column(Storage = "_ImportLogLineItemID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ImportLogLineItemID
        { get { return _ImportLogLineItemID; } set { if (_ImportLogLineItemID != value) { if (_tw_ImportLogLineItem.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ImportLogLineItemID = value; SendPropertyChanged("ImportLogLineItemID"); } } }

        /// <summary>
        /// Both flags are Bit NOT NULL columns, so a new row that never sets them stores false for
        /// each.
        /// </summary>
        [Column(Storage = "_Exception", DbType = "Bit NOT NULL")]
        public bool Exception
        { get { return _Exception; } set { if (_Exception != value) { SendPropertyChanging(); _Exception = value; SendPropertyChanged("Exception"); } } }

        [Column(Storage = "_Resolved", DbType = "Bit NOT NULL")]
        public bool Resolved
        { get { return _Resolved; } set { if (_Resolved != value) { SendPropertyChanging(); _Resolved = value; SendPropertyChanged("Resolved"); } } }

        /// <summary>
        /// NOT NULL text with no length limit; a null here fails the column's constraint on submit.
        /// </summary>
        [Column(Storage = "_ActionTaken", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string ActionTaken
        { get { return _ActionTaken; } set { if (_ActionTaken != value) { SendPropertyChanging(); _ActionTaken = value; SendPropertyChanged("ActionTaken"); } } }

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

        [Association(Name = "tw_ImportLogLineItem_tw_ImportLogLineItemAction", Storage = "_tw_ImportLogLineItem", ThisKey = "ImportLogLineItemID", OtherKey = "ImportLogLineItemID", IsForeignKey = true)]
        public tw_ImportLogLineItem tw_ImportLogLineItem
        {
            get { return _tw_ImportLogLineItem.Entity; }
            set
            {
                tw_ImportLogLineItem previousValue = _tw_ImportLogLineItem.Entity;
                // Example: on a fresh action the reference is unassigned, so assigning null still
                // passes this test, marks the reference assigned and leaves ImportLogLineItemID at
                // Guid.Empty. Assigning the same non-null parent a second time does nothing.
                if (previousValue != value || _tw_ImportLogLineItem.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before Remove means that if the old parent's
                    // collection sets this property to null, that nested call sees no change and
                    // returns at once.
                    if (previousValue != null) { _tw_ImportLogLineItem.Entity = null; previousValue.tw_ImportLogLineItemActions.Remove(this); }
                    _tw_ImportLogLineItem.Entity = value;
                    // The key is written to the field directly, because the ImportLogLineItemID
                    // setter throws once the reference is assigned, which it now is.
                    if (value != null) { value.tw_ImportLogLineItemActions.Add(this); _ImportLogLineItemID = value.ImportLogLineItemID; }
                    else _ImportLogLineItemID = default(Guid);
                    // Only one PropertyChanged is raised, naming the reference. Listeners on
                    // ImportLogLineItemID get no separate event for the key change.
                    SendPropertyChanged("tw_ImportLogLineItem");
                }
            }
        }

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
