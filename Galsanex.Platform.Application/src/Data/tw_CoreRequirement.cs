/*
 * Holds one row of dbo.tw_CoreRequirement as a LINQ to SQL entity with change notification, plus
 * the set of tw_CoreRequirementJoin rows that share its CoreRequirementID. Each scalar setter
 * raises PropertyChanging before it writes and PropertyChanged after, and only when the new value
 * differs from the stored one. The change tracker can use those events to see which rows to
 * update. Adding an item to the join collection or removing one from it runs a hook that sets or
 * clears that item's back-reference to this row.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_CoreRequirement, the row that CoreRequirement reads and writes; one column for each
    /// DataField property of CoreRequirement.
    /// </summary>
    [Table(Name = "dbo.tw_CoreRequirement")]
    public partial class tw_CoreRequirement : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name is reused for every PropertyChanging
        /// event, so raising the event allocates nothing; listeners learn that the object is about
        /// to change, not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CoreRequirementID;
        private string _Title;
        private string _DisplayTitle;
        private int _Order;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_CoreRequirementJoin> _tw_CoreRequirementJoins;

        public tw_CoreRequirement()
        {
            // The two hooks are passed in so that every Add or Remove on the collection also
            // updates the child's tw_CoreRequirement reference, keeping both sides of the
            // relationship consistent in memory.
            _tw_CoreRequirementJoins = new EntitySet<tw_CoreRequirementJoin>(new Action<tw_CoreRequirementJoin>(attach_tw_CoreRequirementJoins), new Action<tw_CoreRequirementJoin>(detach_tw_CoreRequirementJoins));
        }

        /// <summary>
        /// Primary key. Like every scalar property here, setting the current value again is a no-op
        /// and raises no events.
        /// </summary>
        [Column(Storage = "_CoreRequirementID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CoreRequirementID
        { get { return _CoreRequirementID; } set { if (_CoreRequirementID != value) { SendPropertyChanging(); _CoreRequirementID = value; SendPropertyChanged("CoreRequirementID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_DisplayTitle", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string DisplayTitle
        { get { return _DisplayTitle; } set { if (_DisplayTitle != value) { SendPropertyChanging(); _DisplayTitle = value; SendPropertyChanged("DisplayTitle"); } } }

        /// <summary>
        /// The column name is bracketed because ORDER is a reserved word in SQL; without the
        /// brackets the generated SQL would not parse.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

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
        /// This is the parent side of the relationship (no IsForeignKey), matching the join rows'
        /// CoreRequirementID to this row's key. The setter replaces the collection's contents
        /// through Assign instead of swapping the instance, so the attach and detach hooks stay
        /// wired up.
        /// </summary>
        [Association(Name = "tw_CoreRequirement_tw_CoreRequirementJoin", Storage = "_tw_CoreRequirementJoins", ThisKey = "CoreRequirementID", OtherKey = "CoreRequirementID")]
        public EntitySet<tw_CoreRequirementJoin> tw_CoreRequirementJoins
        { get { return _tw_CoreRequirementJoins; } set { _tw_CoreRequirementJoins.Assign(value); } }

        /// <summary>
        /// Runs when a join row is added to the collection. It raises PropertyChanging on this
        /// object first, then points the child back at this parent.
        /// </summary>
        private void attach_tw_CoreRequirementJoins(tw_CoreRequirementJoin entity) { SendPropertyChanging(); entity.tw_CoreRequirement = this; }
        /// <summary>
        /// Runs when a join row is removed from the collection; it sets the child's reference to
        /// null.
        /// </summary>
        private void detach_tw_CoreRequirementJoins(tw_CoreRequirementJoin entity) { SendPropertyChanging(); entity.tw_CoreRequirement = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before a field is overwritten so that a subscriber can record the original state;
        /// it is skipped when nobody is subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A new argument object carrying the property's name is built for each call, unlike the
        /// shared changing argument.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
