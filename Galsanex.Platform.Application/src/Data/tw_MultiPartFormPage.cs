/*
 * Maps one row of dbo.tw_MultiPartFormPage for LINQ to SQL; the row sits between a parent
 * tw_MultiPartForm and its child tw_MultiPartFormPageItem rows. Column setters write the backing
 * field only on a real change, raising PropertyChanging first and PropertyChanged after. The
 * tw_MultiPartForm setter keeps the MultiPartFormID key, the EntityRef and the parent's page
 * collection in step. The attach and detach callbacks on the item collection set or clear each
 * item's back-reference as items are added or removed. Change the parent through the reference or
 * the key, not both, because the key setter throws once a parent is loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_MultiPartFormPage, the row that MultiPartFormPage reads and writes; one column for each
    /// DataField property of MultiPartFormPage.
    /// </summary>
    [Table(Name = "dbo.tw_MultiPartFormPage")]
    public partial class tw_MultiPartFormPage : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared argument serves every pending change, because SendPropertyChanging never
        /// names the property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _MultiPartFormPageID;
        private Guid _MultiPartFormID;
        private string _Title;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the child items whose MultiPartFormPageID equals this page's key; the
        /// constructor's callbacks keep each child's tw_MultiPartFormPage pointing here.
        /// </summary>
        private EntitySet<tw_MultiPartFormPageItem> _tw_MultiPartFormPageItems;
        private EntityRef<tw_MultiPartForm> _tw_MultiPartForm;

        public tw_MultiPartFormPage()
        {
            // The set receives attach and detach handlers, so Add and Remove on it also set or
            // clear the child's parent reference. That setter in turn updates the child's foreign
            // key.
            _tw_MultiPartFormPageItems = new EntitySet<tw_MultiPartFormPageItem>(new Action<tw_MultiPartFormPageItem>(attach_tw_MultiPartFormPageItems), new Action<tw_MultiPartFormPageItem>(detach_tw_MultiPartFormPageItems));
            // A default reference has no loaded or assigned value, which leaves MultiPartFormID
            // writable until a form is set or loaded.
            _tw_MultiPartForm = default(EntityRef<tw_MultiPartForm>);
        }

        [Column(Storage = "_MultiPartFormPageID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid MultiPartFormPageID
        { get { return _MultiPartFormPageID; } set { if (_MultiPartFormPageID != value) { SendPropertyChanging(); _MultiPartFormPageID = value; SendPropertyChanged("MultiPartFormPageID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException when a parent form is already loaded
        /// or assigned, so the raw key cannot drift from the referenced object.
        /// </summary>
        [Column(Storage = "_MultiPartFormID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid MultiPartFormID
        { get { return _MultiPartFormID; } set { if (_MultiPartFormID != value) { if (_tw_MultiPartForm.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _MultiPartFormID = value; SendPropertyChanged("MultiPartFormID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// The column name is bracketed because Order is a reserved word in SQL. The value is a
        /// plain int with no range or uniqueness check here.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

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
        /// Assign replaces the contents of the existing set rather than the field itself, so the
        /// attach and detach callbacks set up in the constructor stay wired.
        /// </summary>
        [Association(Name = "tw_MultiPartFormPage_tw_MultiPartFormPageItem", Storage = "_tw_MultiPartFormPageItems", ThisKey = "MultiPartFormPageID", OtherKey = "MultiPartFormPageID")]
        public EntitySet<tw_MultiPartFormPageItem> tw_MultiPartFormPageItems
        { get { return _tw_MultiPartFormPageItems; } set { _tw_MultiPartFormPageItems.Assign(value); } }

        /// <summary>
        /// IsForeignKey marks this page as the side holding the key: MultiPartFormID here matches
        /// MultiPartFormID on tw_MultiPartForm.
        /// </summary>
        [Association(Name = "tw_MultiPartForm_tw_MultiPartFormPage", Storage = "_tw_MultiPartForm", ThisKey = "MultiPartFormID", OtherKey = "MultiPartFormID", IsForeignKey = true)]
        public tw_MultiPartForm tw_MultiPartForm
        {
            get { return _tw_MultiPartForm.Entity; }
            set
            {
                tw_MultiPartForm previousValue = _tw_MultiPartForm.Entity;
                // The setter is skipped only when the same form is assigned to a reference that is
                // already loaded or assigned; otherwise, even null on a fresh page, it runs and
                // marks the reference as assigned.
                if (previousValue != value || _tw_MultiPartForm.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clears the reference before removing this page from the old form's page
                    // collection, so both sides drop the link.
                    if (previousValue != null) { _tw_MultiPartForm.Entity = null; previousValue.tw_MultiPartFormPages.Remove(this); }
                    _tw_MultiPartForm.Entity = value;
                    // Writes the field directly, bypassing the throwing key setter. Clearing the
                    // form resets the key to Guid.Empty.
                    if (value != null) { value.tw_MultiPartFormPages.Add(this); _MultiPartFormID = value.MultiPartFormID; }
                    else _MultiPartFormID = default(Guid);
                    SendPropertyChanged("tw_MultiPartForm");
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanging on this page before the item's reference is set, so the page is
        /// marked changed when an item joins it through the collection.
        /// </summary>
        private void attach_tw_MultiPartFormPageItems(tw_MultiPartFormPageItem entity) { SendPropertyChanging(); entity.tw_MultiPartFormPage = this; }
        /// <summary>
        /// Setting the item's reference to null through its setter also resets the item's
        /// MultiPartFormPageID to Guid.Empty.
        /// </summary>
        private void detach_tw_MultiPartFormPageItems(tw_MultiPartFormPageItem entity) { SendPropertyChanging(); entity.tw_MultiPartFormPage = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires before each field write. A DataContext uses it to capture original values before
        /// the first modification.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fires after the field holds its new value, naming the property that changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
