/*
 * Holds one document-version row for LINQ to SQL change tracking. Each column property stores its
 * value in a private field and, only when the new value differs, raises PropertyChanging before
 * the write and PropertyChanged after it. The row points to its parent tw_Document through both
 * the DocumentID key and an EntityRef. The tw_Document setter keeps that key, the reference and
 * the parent's tw_DocumentVersions collection in step.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DocumentVersion, the row that DocumentVersion reads and writes; one column for each
    /// DataField property of DocumentVersion.
    /// </summary>
    [Table(Name = "dbo.tw_DocumentVersion")]
    public partial class tw_DocumentVersion : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Every PropertyChanging call shares this one argument, so raising the event allocates
        /// nothing. Its empty name tells listeners that something will change but not which
        /// property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DocumentVersionID;
        private Guid _DocumentID;
        private int _Version;
        private Binary _DocumentData;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Document> _tw_Document;

        public tw_DocumentVersion()
        {
            _tw_Document = default(EntityRef<tw_Document>);
        }

        [Column(Storage = "_DocumentVersionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DocumentVersionID
        { get { return _DocumentVersionID; } set { if (_DocumentVersionID != value) { SendPropertyChanging(); _DocumentVersionID = value; SendPropertyChanged("DocumentVersionID"); } } }

        /// <summary>
        /// Once the tw_Document reference is loaded or assigned, changing this key throws
        /// ForeignKeyReferenceAlreadyHasValueException. From then on, move a version to another
        /// document through the tw_Document property.
        /// </summary>
        [Column(Storage = "_DocumentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DocumentID
        { get { return _DocumentID; } set { if (_DocumentID != value) { if (_tw_Document.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _DocumentID = value; SendPropertyChanged("DocumentID"); } } }

        [Column(Storage = "_Version", DbType = "Int NOT NULL")]
        public int Version
        { get { return _Version; } set { if (_Version != value) { SendPropertyChanging(); _Version = value; SendPropertyChanged("Version"); } } }

        [Column(Storage = "_DocumentData", DbType = "VarBinary(MAX)")]
        public Binary DocumentData
        { get { return _DocumentData; } set { if (_DocumentData != value) { SendPropertyChanging(); _DocumentData = value; SendPropertyChanged("DocumentData"); } } }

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
        /// The body runs when the value differs or when nothing has been loaded or assigned yet, so
        /// even a first null assignment marks the reference as assigned. Setting null writes
        /// Guid.Empty into the non-null key. The key field is written directly, so no separate
        /// DocumentID change is raised.
        /// </summary>
        [Association(Name = "tw_Document_tw_DocumentVersion", Storage = "_tw_Document", ThisKey = "DocumentID", OtherKey = "DocumentID", IsForeignKey = true)]
        public tw_Document tw_Document
        {
            get { return _tw_Document.Entity; }
            set
            {
                tw_Document previousValue = _tw_Document.Entity;
                if (previousValue != value || _tw_Document.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before Remove. If the parent's collection calls back into
                    // this setter, the setter then finds null already assigned and returns instead
                    // of recursing.
                    if (previousValue != null) { _tw_Document.Entity = null; previousValue.tw_DocumentVersions.Remove(this); }
                    _tw_Document.Entity = value;
                    // Example: moving a version from document A to B drops it from A's set, adds
                    // it to B's set and copies B's key into DocumentID.
                    if (value != null) { value.tw_DocumentVersions.Add(this); _DocumentID = value.DocumentID; }
                    else _DocumentID = default(Guid);
                    SendPropertyChanged("tw_Document");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is called before each write, so a DataContext tracking through
        /// INotifyPropertyChanging can record the original value. With no subscriber it does
        /// nothing.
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
