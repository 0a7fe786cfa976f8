/*
 * Holds one document template row, with change notification on every column and no associations.
 * Each setter writes its field only when the value differs, raising PropertyChanging before the
 * write and PropertyChanged with the property's name after it. DocumentTypeID is a plain column
 * here, with no EntityRef and no foreign-key check, so it can be reassigned at any time.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DocumentTemplate, the row that DocumentTemplate reads and writes; one column for each
    /// DataField property of DocumentTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_DocumentTemplate")]
    public partial class tw_DocumentTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances. The changing event carries an empty property name, so listeners
        /// cannot tell which column is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DocumentTemplateID;
        /// <summary>
        /// Set freely: no reference object in this class is kept in step with this value.
        /// </summary>
        private Guid _DocumentTypeID;
        private string _UploadPrompt;
        private string _DefaultTitle;
        private bool _TitleIsEditable;
        private string _FilenameOverride;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// Fields keep their defaults, so Active and TitleIsEditable are false and DefaultTitle is
        /// null until they are set.
        /// </summary>
        public tw_DocumentTemplate()
        {
        }

        [Column(Storage = "_DocumentTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DocumentTemplateID
        { get { return _DocumentTemplateID; } set { if (_DocumentTemplateID != value) { SendPropertyChanging(); _DocumentTemplateID = value; SendPropertyChanged("DocumentTemplateID"); } } }

        [Column(Storage = "_DocumentTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DocumentTypeID
        { get { return _DocumentTypeID; } set { if (_DocumentTypeID != value) { SendPropertyChanging(); _DocumentTypeID = value; SendPropertyChanged("DocumentTypeID"); } } }

        /// <summary>
        /// The column allows null, so null is a stored value. Setting null when the field is
        /// already null raises no events.
        /// </summary>
        [Column(Storage = "_UploadPrompt", DbType = "NVarChar(500)")]
        public string UploadPrompt
        { get { return _UploadPrompt; } set { if (_UploadPrompt != value) { SendPropertyChanging(); _UploadPrompt = value; SendPropertyChanged("UploadPrompt"); } } }

        /// <summary>
        /// Unlike UploadPrompt and FilenameOverride, this column is NOT NULL, and the mapping marks
        /// it CanBeNull = false.
        /// </summary>
        [Column(Storage = "_DefaultTitle", DbType = "NVarChar(1024) NOT NULL", CanBeNull = false)]
        public string DefaultTitle
        { get { return _DefaultTitle; } set { if (_DefaultTitle != value) { SendPropertyChanging(); _DefaultTitle = value; SendPropertyChanged("DefaultTitle"); } } }

        /// <summary>
        /// Bool setters raise events only on a real flip, for example false to true. Assigning true
        /// again is ignored.
        /// </summary>
        [Column(Storage = "_TitleIsEditable", DbType = "Bit NOT NULL")]
        public bool TitleIsEditable
        { get { return _TitleIsEditable; } set { if (_TitleIsEditable != value) { SendPropertyChanging(); _TitleIsEditable = value; SendPropertyChanged("TitleIsEditable"); } } }

        /// <summary>
        /// Nullable like UploadPrompt. Moving between null and an empty string counts as a change,
        /// because != treats them as different.
        /// </summary>
        [Column(Storage = "_FilenameOverride", DbType = "NVarChar(100)")]
        public string FilenameOverride
        { get { return _FilenameOverride; } set { if (_FilenameOverride != value) { SendPropertyChanging(); _FilenameOverride = value; SendPropertyChanged("FilenameOverride"); } } }

        /// <summary>
        /// A plain bit column. This class does not use it to filter anything.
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before the field is overwritten, so the old value is still readable inside
        /// handlers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A new args object is allocated on each call, carrying the property name passed in by the
        /// setter.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
