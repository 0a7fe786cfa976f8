/*
 * Holds one document type row for LINQ to SQL, together with the documents that point to it. Each
 * setter writes its field only when the value differs, raising PropertyChanging before the write
 * and PropertyChanged with the property's name after it. The tw_Documents set has attach and
 * detach callbacks that set or clear each document's tw_DocumentType reference as it joins or
 * leaves. The three Set flags are nullable and allow null as a value.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DocumentType, the row that DocumentType reads and writes; one column for each
    /// DataField property of DocumentType.
    /// </summary>
    [Table(Name = "dbo.tw_DocumentType")]
    public partial class tw_DocumentType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances. The changing event carries no property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DocumentTypeID;
        private string _Title;
        private string _Code;
        private bool? _SetPublic;
        private bool? _SetPrivate;
        private bool? _SetInternal;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Documents whose DocumentTypeID equals this row's key. The set is created once, in the
        /// constructor, and is filled rather than replaced.
        /// </summary>
        private EntitySet<tw_Document> _tw_Documents;

        public tw_DocumentType()
        {
            // Wires the callbacks that keep each document's tw_DocumentType reference in step with
            // its membership in this set.
            _tw_Documents = new EntitySet<tw_Document>(new Action<tw_Document>(attach_tw_Documents), new Action<tw_Document>(detach_tw_Documents));
        }

        [Column(Storage = "_DocumentTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DocumentTypeID
        { get { return _DocumentTypeID; } set { if (_DocumentTypeID != value) { SendPropertyChanging(); _DocumentTypeID = value; SendPropertyChanged("DocumentTypeID"); } } }

        /// <summary>
        /// The column holds up to 50 characters. The setter stores whatever string it is given.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Nullable, unlike Title. A change from null to any string raises both events.
        /// </summary>
        [Column(Storage = "_Code", DbType = "NVarChar(255)")]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        /// <summary>
        /// Three-state: null, false and true are distinct, so null to false counts as a change and
        /// raises both events.
        /// </summary>
        [Column(Storage = "_SetPublic", DbType = "Bit")]
        public bool? SetPublic
        { get { return _SetPublic; } set { if (_SetPublic != value) { SendPropertyChanging(); _SetPublic = value; SendPropertyChanged("SetPublic"); } } }

        [Column(Storage = "_SetPrivate", DbType = "Bit")]
        public bool? SetPrivate
        { get { return _SetPrivate; } set { if (_SetPrivate != value) { SendPropertyChanging(); _SetPrivate = value; SendPropertyChanged("SetPrivate"); } } }

        [Column(Storage = "_SetInternal", DbType = "Bit")]
        public bool? SetInternal
        { get { return _SetInternal; } set { if (_SetInternal != value) { SendPropertyChanging(); _SetInternal = value; SendPropertyChanged("SetInternal"); } } }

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
        /// Assign copies the given sequence into the existing set, so the constructor's callbacks
        /// still run for each document added or removed.
        /// </summary>
        [Association(Name = "tw_DocumentType_tw_Document", Storage = "_tw_Documents", ThisKey = "DocumentTypeID", OtherKey = "DocumentTypeID")]
        public EntitySet<tw_Document> tw_Documents
        { get { return _tw_Documents; } set { _tw_Documents.Assign(value); } }

        /// <summary>
        /// Raises this row's changing event, then points the added document at this row.
        /// </summary>
        private void attach_tw_Documents(tw_Document entity) { SendPropertyChanging(); entity.tw_DocumentType = this; }
        /// <summary>
        /// Raises this row's changing event, then clears the removed document's type reference.
        /// </summary>
        private void detach_tw_Documents(tw_Document entity) { SendPropertyChanging(); entity.tw_DocumentType = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs before every field write and before each attach or detach, so handlers still see
        /// the prior state.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Allocates new args on each call, carrying the name of the changed property.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
