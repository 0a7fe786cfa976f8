/*
 * Maps a filter category row for LINQ to SQL. The row holds a primary key, a title and audit
 * columns, plus the set of tw_Filter rows whose FilterCategoryID matches this key. Each column
 * setter raises PropertyChanging before a real change and PropertyChanged after it, so a change
 * tracker listening to the first event can capture the old value. The filter set keeps each
 * child's back-reference in step through its attach and detach callbacks.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_FilterCategory, the row that FilterCategory reads and writes; one column for each
    /// DataField property of FilterCategory.
    /// </summary>
    [Table(Name = "dbo.tw_FilterCategory")]
    public partial class tw_FilterCategory : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance and every setter: the Changing event carries an empty property
        /// name, so one allocation serves all calls, and only PropertyChanged names the property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _FilterCategoryID;
        private string _Title;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_Filter> _tw_Filters;

        public tw_FilterCategory()
        {
            // With these callbacks wired in, adding a filter to tw_Filters sets that filter's
            // tw_FilterCategory to this object, and removing it sets it to null, so both sides of
            // the link stay consistent.
            _tw_Filters = new EntitySet<tw_Filter>(new Action<tw_Filter>(attach_tw_Filters), new Action<tw_Filter>(detach_tw_Filters));
        }

        /// <summary>
        /// Setters compare first, so assigning the same value raises no events and does not mark
        /// the row changed. Changing fires before the field is written, so a listener still sees
        /// the old value.
        /// </summary>
        [Column(Storage = "_FilterCategoryID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid FilterCategoryID
        { get { return _FilterCategoryID; } set { if (_FilterCategoryID != value) { SendPropertyChanging(); _FilterCategoryID = value; SendPropertyChanged("FilterCategoryID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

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
        /// Assign replaces the contents of the existing set rather than the set object, so the
        /// attach and detach callbacks run for the items that leave and join.
        /// </summary>
        [Association(Name = "tw_FilterCategory_tw_Filter", Storage = "_tw_Filters", ThisKey = "FilterCategoryID", OtherKey = "FilterCategoryID")]
        public EntitySet<tw_Filter> tw_Filters
        { get { return _tw_Filters; } set { _tw_Filters.Assign(value); } }

        /// <summary>
        /// Raising Changing on this category before the child's reference moves lets listeners see
        /// this object as changing too.
        /// </summary>
        private void attach_tw_Filters(tw_Filter entity) { SendPropertyChanging(); entity.tw_FilterCategory = this; }
        private void detach_tw_Filters(tw_Filter entity) { SendPropertyChanging(); entity.tw_FilterCategory = null; }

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
