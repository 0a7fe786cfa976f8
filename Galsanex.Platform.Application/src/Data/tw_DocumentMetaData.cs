/*
 * Stores one key/value pair of metadata for a document, with change notification on every column.
 * DocumentID and the tw_Document reference hold the same foreign key. Once the reference is loaded
 * or assigned, setting DocumentID throws, and the key follows whatever document is assigned
 * through tw_Document. That setter moves this row between the old and new document's
 * tw_DocumentMetaDatas, so both sides of the link change together.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DocumentMetaData, the row that DocumentMetaData reads and writes; one column for each
    /// DataField property of DocumentMetaData.
    /// </summary>
    [Table(Name = "dbo.tw_DocumentMetaData")]
    public partial class tw_DocumentMetaData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances. The changing event names no property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DocumentMetaDataID;
        private string _Key;
        private string _Value;
        private Guid _DocumentID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Default value means nothing is loaded or assigned, so DocumentID can be written directly
        /// until a document is attached.
        /// </summary>
        private EntityRef<tw_Document> _tw_Document;

        public tw_DocumentMetaData()
        {
            _tw_Document = default(EntityRef<tw_Document>);
        }

        [Column(Storage = "_DocumentMetaDataID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DocumentMetaDataID
        { get { return _DocumentMetaDataID; } set { if (_DocumentMetaDataID != value) { SendPropertyChanging(); _DocumentMetaDataID = value; SendPropertyChanged("DocumentMetaDataID"); } } }

        /// <summary>
        /// Key is a SQL reserved word, so the column name is bracketed. Values up to 255 characters
        /// fit the column type.
        /// </summary>
        [Column(Storage = "_Key", Name = "[Key]", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string Key
        { get { return _Key; } set { if (_Key != value) { SendPropertyChanging(); _Key = value; SendPropertyChanged("Key"); } } }

        /// <summary>
        /// NVarChar(MAX) puts no fixed length on the column. The setter compares ordinally, so a
        /// case-only change still counts as a change.
        /// </summary>
        [Column(Storage = "_Value", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Value
        { get { return _Value; } set { if (_Value != value) { SendPropertyChanging(); _Value = value; SendPropertyChanged("Value"); } } }

        /// <summary>
        /// Once tw_Document holds an entity, only an actual change of value reaches the throw.
        /// Assigning the current DocumentID again does nothing.
        /// </summary>
        [Column(Storage = "_DocumentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DocumentID
        { get { return _DocumentID; } set { if (_DocumentID != value) { if (_tw_Document.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _DocumentID = value; SendPropertyChanged("DocumentID"); } } }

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

        [Association(Name = "tw_Document_tw_DocumentMetaData", Storage = "_tw_Document", ThisKey = "DocumentID", OtherKey = "DocumentID", IsForeignKey = true)]
        public tw_Document tw_Document
        {
            get { return _tw_Document.Entity; }
            set
            {
                tw_Document previousValue = _tw_Document.Entity;
                // The HasLoadedOrAssignedValue test lets the first assignment proceed even when
                // the value equals the current entity, such as null on a new row.
                if (previousValue != value || _tw_Document.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Detaches from the previous document first: the reference is cleared, then
                    // this row is removed from that document's collection.
                    if (previousValue != null) { _tw_Document.Entity = null; previousValue.tw_DocumentMetaDatas.Remove(this); }
                    _tw_Document.Entity = value;
                    // Example: assigning document D adds this row to D's tw_DocumentMetaDatas and
                    // copies D's DocumentID. Assigning null instead resets the key field to
                    // default(Guid), without raising a DocumentID event.
                    if (value != null) { value.tw_DocumentMetaDatas.Add(this); _DocumentID = value.DocumentID; }
                    else _DocumentID = default(Guid);
                    // Only the tw_Document name is announced, even though the key field changed
                    // too.
                    SendPropertyChanged("tw_Document");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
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
