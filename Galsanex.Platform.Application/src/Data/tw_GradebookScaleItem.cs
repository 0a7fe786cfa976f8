/*
 * Holds one row of dbo.tw_GradebookScaleItem for LINQ to SQL. Each column property keeps its value
 * in a private field and raises PropertyChanging before a real change and PropertyChanged after
 * it, which lets a DataContext track edits. GradebookID and the tw_Gradebook reference describe
 * the same link. Once the reference is loaded or assigned, the link can only move by setting
 * tw_Gradebook, whose setter keeps the parent's tw_GradebookScaleItems collection and the key in
 * step.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_GradebookScaleItem, the row that GradebookScaleItem reads and writes; one column for each
    /// DataField property of GradebookScaleItem.
    /// </summary>
    [Table(Name = "dbo.tw_GradebookScaleItem")]
    public partial class tw_GradebookScaleItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One args instance serves every PropertyChanging raise in this class, so setters allocate
        /// nothing for it.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _GradebookScaleItemID;
        private Guid _GradebookID;
        private string _Abbreviation;
        private decimal _AtLeast;
        private decimal _WhenEntered;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Gradebook> _tw_Gradebook;

        public tw_GradebookScaleItem()
        {
            // A default EntityRef starts with nothing loaded or assigned, which lets the first
            // tw_Gradebook assignment past its guard even when the value is null.
            _tw_Gradebook = default(EntityRef<tw_Gradebook>);
        }

        [Column(Storage = "_GradebookScaleItemID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid GradebookScaleItemID
        { get { return _GradebookScaleItemID; } set { if (_GradebookScaleItemID != value) { SendPropertyChanging(); _GradebookScaleItemID = value; SendPropertyChanged("GradebookScaleItemID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Gradebook is loaded or
        /// assigned, so the key cannot disagree with the reference; from then on change the link
        /// through tw_Gradebook.
        /// </summary>
        [Column(Storage = "_GradebookID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid GradebookID
        { get { return _GradebookID; } set { if (_GradebookID != value) { if (_tw_Gradebook.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _GradebookID = value; SendPropertyChanged("GradebookID"); } } }

        [Column(Storage = "_Abbreviation", DbType = "NVarChar(10) NOT NULL", CanBeNull = false)]
        public string Abbreviation
        { get { return _Abbreviation; } set { if (_Abbreviation != value) { SendPropertyChanging(); _Abbreviation = value; SendPropertyChanged("Abbreviation"); } } }

        /// <summary>
        /// Decimal(9,4) keeps four places after the point and up to five before it, so 89.5 is
        /// stored as 89.5000. Decimal equality ignores scale, so setting 89.50 over 89.5 raises no
        /// events.
        /// </summary>
        [Column(Storage = "_AtLeast", DbType = "Decimal(9,4) NOT NULL")]
        public decimal AtLeast
        { get { return _AtLeast; } set { if (_AtLeast != value) { SendPropertyChanging(); _AtLeast = value; SendPropertyChanged("AtLeast"); } } }

        [Column(Storage = "_WhenEntered", DbType = "Decimal(9,4) NOT NULL")]
        public decimal WhenEntered
        { get { return _WhenEntered; } set { if (_WhenEntered != value) { SendPropertyChanging(); _WhenEntered = value; SendPropertyChanged("WhenEntered"); } } }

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

        [Association(Name = "tw_Gradebook_tw_GradebookScaleItem", Storage = "_tw_Gradebook", ThisKey = "GradebookID", OtherKey = "GradebookID", IsForeignKey = true)]
        public tw_Gradebook tw_Gradebook
        {
            get { return _tw_Gradebook.Entity; }
            set
            {
                tw_Gradebook previousValue = _tw_Gradebook.Entity;
                // Runs on a different parent, or on any value while the reference is still unset.
                // For example, a new item given null here passes, ends with an assigned null
                // reference, and has GradebookID set to Guid.Empty.
                if (previousValue != value || _tw_Gradebook.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before the old parent's collection drops this item.
                    // If that removal calls back into this setter with null, the guard then sees
                    // no change and stops.
                    if (previousValue != null) { _tw_Gradebook.Entity = null; previousValue.tw_GradebookScaleItems.Remove(this); }
                    _tw_Gradebook.Entity = value;
                    // Writes the key field directly, skipping the GradebookID setter, which would
                    // throw now that the reference is assigned. Only the tw_Gradebook change is
                    // announced.
                    if (value != null) { value.tw_GradebookScaleItems.Add(this); _GradebookID = value.GradebookID; }
                    else _GradebookID = default(Guid);
                    SendPropertyChanged("tw_Gradebook");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each field write, so listeners can read the old value first.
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
