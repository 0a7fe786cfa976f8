/*
 * Maps one row of dbo.tw_MetaDataValue for LINQ to SQL. Each column setter writes its backing
 * field only when the value really changes, raising PropertyChanging before the write and
 * PropertyChanged after it, so a DataContext can track edits. The row points to one tw_SystemClass
 * through ParentSystemClassID. The tw_SystemClass property keeps that key, its EntityRef and the
 * parent's tw_MetaDataValues collection in step. Change the parent through the reference or
 * through the key, not both: once the reference is loaded or assigned, writing a different key
 * throws.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_MetaDataValue, the row that MetaDataValue reads and writes; one column for each
    /// DataField property of MetaDataValue.
    /// </summary>
    [Table(Name = "dbo.tw_MetaDataValue")]
    public partial class tw_MetaDataValue : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance serves every change on every row, because SendPropertyChanging never
        /// names the property that is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _MetaDataValueID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private string _Key;
        private string _Value;
        private int _Type;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the parent class once it is loaded or assigned; ParentSystemClassID is the key it
        /// mirrors.
        /// </summary>
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_MetaDataValue()
        {
            // A default EntityRef has no loaded or assigned value, so ParentSystemClassID stays
            // writable until a parent is set or loaded.
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage = "_MetaDataValueID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid MetaDataValueID
        { get { return _MetaDataValueID; } set { if (_MetaDataValueID != value) { SendPropertyChanging(); _MetaDataValueID = value; SendPropertyChanged("MetaDataValueID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException when the tw_SystemClass reference
        /// already holds a value, so the key and the object cannot disagree. Writing the same
        /// number again skips the check, because the inequality test fails first.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        /// <summary>
        /// The column name is bracketed because Key is a reserved word in SQL. String != compares
        /// ordinally, so changing "Key" to "key" counts as a change and raises both events.
        /// </summary>
        [Column(Storage = "_Key", Name = "[Key]", DbType = "NVarChar(512) NOT NULL", CanBeNull = false)]
        public string Key
        { get { return _Key; } set { if (_Key != value) { SendPropertyChanging(); _Key = value; SendPropertyChanged("Key"); } } }

        [Column(Storage = "_Value", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Value
        { get { return _Value; } set { if (_Value != value) { SendPropertyChanging(); _Value = value; SendPropertyChanged("Value"); } } }

        [Column(Storage = "_Type", DbType = "Int NOT NULL")]
        public int Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        /// <summary>
        /// Not nullable and not defaulted here, so it must be set before insert; a fresh DateTime
        /// defaults to DateTime.MinValue, which lies before the earliest SQL datetime value.
        /// </summary>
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
        /// IsForeignKey marks this side as the one holding the key: ParentSystemClassID here
        /// matches SystemClassID on tw_SystemClass.
        /// </summary>
        [Association(Name = "tw_SystemClass_tw_MetaDataValue", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                // The setter also runs when the same value is assigned to a reference that was
                // never loaded or assigned, so a first assignment of null still marks the
                // reference as assigned and fires both events.
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Unlinks from the old parent on both sides, clearing the reference first and
                    // then removing this row from the old parent's collection.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_MetaDataValues.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // Copies the parent's SystemClassID straight into the field, which bypasses
                    // the ParentSystemClassID setter and its exception. Clearing the parent resets
                    // the key to 0.
                    if (value != null) { value.tw_MetaDataValues.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before every field write. LINQ to SQL listens to this event to snapshot the
        /// entity's original values before the first change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Builds a new argument that names the property after its field has been written.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
