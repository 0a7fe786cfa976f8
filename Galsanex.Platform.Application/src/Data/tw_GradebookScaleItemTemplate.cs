/*
 * Holds one row of dbo.tw_GradebookScaleItemTemplate for LINQ to SQL, with the same
 * change-notifying property pattern as the other row classes. Each setter compares the new value
 * with the stored one and does nothing when they are equal. Otherwise it raises PropertyChanging,
 * stores the value and raises PropertyChanged with the property's name. GradebookScaleTemplateID
 * and the tw_GradebookScaleTemplate reference name the same parent. The reference setter moves
 * this item between parents' tw_GradebookScaleItemTemplates collections and copies the parent's
 * key.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_GradebookScaleItemTemplate, the row that GradebookScaleItemTemplate reads and writes; one column for each
    /// DataField property of GradebookScaleItemTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_GradebookScaleItemTemplate")]
    public partial class tw_GradebookScaleItemTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance and reused for each PropertyChanging raise.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _GradebookScaleItemTemplateID;
        private Guid _GradebookScaleTemplateID;
        private string _Abbreviation;
        private decimal _AtLeast;
        private decimal _WhenEntered;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_GradebookScaleTemplate> _tw_GradebookScaleTemplate;

        public tw_GradebookScaleItemTemplate()
        {
            // Starts unloaded and unassigned, so the key setter accepts values until the reference
            // is first loaded or set.
            _tw_GradebookScaleTemplate = default(EntityRef<tw_GradebookScaleTemplate>);
        }

        [Column(Storage = "_GradebookScaleItemTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid GradebookScaleItemTemplateID
        { get { return _GradebookScaleItemTemplateID; } set { if (_GradebookScaleItemTemplateID != value) { SendPropertyChanging(); _GradebookScaleItemTemplateID = value; SendPropertyChanged("GradebookScaleItemTemplateID"); } } }

        /// <summary>
        /// Freely settable only while tw_GradebookScaleTemplate has no loaded or assigned value;
        /// after that any different key throws ForeignKeyReferenceAlreadyHasValueException.
        /// </summary>
        [Column(Storage = "_GradebookScaleTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid GradebookScaleTemplateID
        { get { return _GradebookScaleTemplateID; } set { if (_GradebookScaleTemplateID != value) { if (_tw_GradebookScaleTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _GradebookScaleTemplateID = value; SendPropertyChanged("GradebookScaleTemplateID"); } } }

        /// <summary>
        /// The setter compares strings by value and does not enforce the column's 10-character
        /// limit or its NOT NULL rule; those apply only when the row is written.
        /// </summary>
        [Column(Storage = "_Abbreviation", DbType = "NVarChar(10) NOT NULL", CanBeNull = false)]
        public string Abbreviation
        { get { return _Abbreviation; } set { if (_Abbreviation != value) { SendPropertyChanging(); _Abbreviation = value; SendPropertyChanged("Abbreviation"); } } }

        [Column(Storage = "_AtLeast", DbType = "Decimal(9,4) NOT NULL")]
        public decimal AtLeast
        { get { return _AtLeast; } set { if (_AtLeast != value) { SendPropertyChanging(); _AtLeast = value; SendPropertyChanged("AtLeast"); } } }

        [Column(Storage = "_WhenEntered", DbType = "Decimal(9,4) NOT NULL")]
        public decimal WhenEntered
        { get { return _WhenEntered; } set { if (_WhenEntered != value) { SendPropertyChanging(); _WhenEntered = value; SendPropertyChanged("WhenEntered"); } } }

        /// <summary>
        /// Stored as a Bit column; assigning the current value again raises no events.
        /// </summary>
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

        [Association(Name = "tw_GradebookScaleTemplate_tw_GradebookScaleItemTemplate", Storage = "_tw_GradebookScaleTemplate", ThisKey = "GradebookScaleTemplateID", OtherKey = "GradebookScaleTemplateID", IsForeignKey = true)]
        public tw_GradebookScaleTemplate tw_GradebookScaleTemplate
        {
            get { return _tw_GradebookScaleTemplate.Entity; }
            set
            {
                tw_GradebookScaleTemplate previousValue = _tw_GradebookScaleTemplate.Entity;
                // Passes when the parent changes or while the reference has never been loaded or
                // assigned, so a first assignment of null still runs and records the key as
                // Guid.Empty.
                if (previousValue != value || _tw_GradebookScaleTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Nulling the reference before removing from the old parent's collection means
                    // any callback from that collection into this setter finds previousValue equal
                    // to value and does nothing.
                    if (previousValue != null) { _tw_GradebookScaleTemplate.Entity = null; previousValue.tw_GradebookScaleItemTemplates.Remove(this); }
                    _tw_GradebookScaleTemplate.Entity = value;
                    // Adding to the new parent before copying its key keeps both sides set when
                    // PropertyChanged fires. Example: moving from template A to B removes the item
                    // from A's collection, adds it to B's, and sets GradebookScaleTemplateID to
                    // B's key.
                    if (value != null) { value.tw_GradebookScaleItemTemplates.Add(this); _GradebookScaleTemplateID = value.GradebookScaleTemplateID; }
                    else _GradebookScaleTemplateID = default(Guid);
                    SendPropertyChanged("tw_GradebookScaleTemplate");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses the shared args instance, so listeners learn that something will change but not
        /// which property.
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
