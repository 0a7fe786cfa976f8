/*
 * Maps a gradebook category row for LINQ to SQL. The row holds a key, a title, an optional weight
 * percentage and audit columns, and is tied to at most one tw_Gradebook through the nullable
 * GradebookID. Column setters raise the changing event before a real change and the changed event
 * after it. The tw_Gradebook property keeps the key, the reference and the gradebook's
 * tw_GradebookCategories collection in step, and once it has been loaded or set, the key can
 * change only through it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_GradebookCategory, the row that GradebookCategory reads and writes; one column for each
    /// DataField property of GradebookCategory.
    /// </summary>
    [Table(Name = "dbo.tw_GradebookCategory")]
    public partial class tw_GradebookCategory : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One instance with an empty name is reused for every Changing notification, from every
        /// setter and every object.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _GradebookCategoryID;
        private Guid? _GradebookID;
        private string _Title;
        private int? _WeightPercentage;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Gradebook> _tw_Gradebook;

        public tw_GradebookCategory()
        {
            // Starts unloaded and unassigned, so GradebookID can be set directly until the
            // reference is loaded or assigned.
            _tw_Gradebook = default(EntityRef<tw_Gradebook>);
        }

        [Column(Storage = "_GradebookCategoryID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid GradebookCategoryID
        { get { return _GradebookCategoryID; } set { if (_GradebookCategoryID != value) { SendPropertyChanging(); _GradebookCategoryID = value; SendPropertyChanged("GradebookCategoryID"); } } }

        /// <summary>
        /// After tw_Gradebook is loaded or set, this throws
        /// ForeignKeyReferenceAlreadyHasValueException so the key and the reference cannot
        /// disagree; to move the category, assign tw_Gradebook instead.
        /// </summary>
        [Column(Storage = "_GradebookID", DbType = "UniqueIdentifier")]
        public Guid? GradebookID
        { get { return _GradebookID; } set { if (_GradebookID != value) { if (_tw_Gradebook.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _GradebookID = value; SendPropertyChanged("GradebookID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// No range check is made here, so any int, including zero, negatives or values above 100,
        /// or null is stored as given.
        /// </summary>
        [Column(Storage = "_WeightPercentage", DbType = "Int")]
        public int? WeightPercentage
        { get { return _WeightPercentage; } set { if (_WeightPercentage != value) { SendPropertyChanging(); _WeightPercentage = value; SendPropertyChanged("WeightPercentage"); } } }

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

        [Association(Name = "tw_Gradebook_tw_GradebookCategory", Storage = "_tw_Gradebook", ThisKey = "GradebookID", OtherKey = "GradebookID", IsForeignKey = true)]
        public tw_Gradebook tw_Gradebook
        {
            get { return _tw_Gradebook.Entity; }
            set
            {
                tw_Gradebook previousValue = _tw_Gradebook.Entity;
                // Runs on the first assignment even when the value matches the current null, so
                // the reference becomes assigned. Setting null on a fresh category leaves
                // GradebookID null, and from then on the GradebookID setter throws on any change.
                if (previousValue != value || _tw_Gradebook.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before this category is removed from the old gradebook's
                    // collection, so a removal callback that sets this property to null finds
                    // nothing left to change.
                    if (previousValue != null) { _tw_Gradebook.Entity = null; previousValue.tw_GradebookCategories.Remove(this); }
                    _tw_Gradebook.Entity = value;
                    // Written to the field, not the property, because the key setter would throw
                    // now that the reference is assigned. For example, moving to a gradebook with
                    // key G sets GradebookID to G, and null clears it to null.
                    if (value != null) { value.tw_GradebookCategories.Add(this); _GradebookID = value.GradebookID; }
                    else _GradebookID = default(Guid?);
                    SendPropertyChanged("tw_Gradebook");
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
