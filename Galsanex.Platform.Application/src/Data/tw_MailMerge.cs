/*
 * Maps one LINQ to SQL row for a mail merge, with its Guid key, a base identifier, a title, an
 * optional filename template, a document type, the text, a public flag, the owning user and audit
 * columns. Column setters skip equal values and wrap each write in PropertyChanging and
 * PropertyChanged. The owner is held twice, as OwnerUserID and as the tw_User navigation. The
 * navigation setter keeps both of these and the user's tw_MailMerges collection in step, and once
 * it is set or loaded, OwnerUserID can no longer be written directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_MailMerge, the row that MailMerge reads and writes; one column for each
    /// DataField property of MailMerge.
    /// </summary>
    [Table(Name = "dbo.tw_MailMerge")]
    public partial class tw_MailMerge : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared argument for every PropertyChanging raise; its empty name does not identify the
        /// column.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _MailMergeID;
        private string _MailMergeBaseID;
        private string _Title;
        private string _FilenameTemplate;
        private string _DocType;
        private string _Text;
        private bool _IsPublic;
        private Guid _OwnerUserID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_User> _tw_User;

        public tw_MailMerge()
        {
            // The owner reference starts untouched, which is what allows OwnerUserID to be set
            // directly on a new object.
            _tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage = "_MailMergeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid MailMergeID
        { get { return _MailMergeID; } set { if (_MailMergeID != value) { SendPropertyChanging(); _MailMergeID = value; SendPropertyChanged("MailMergeID"); } } }

        /// <summary>
        /// Required in the mapping (CanBeNull = false, NOT NULL) and limited to 1000 characters by
        /// the column type. The setter itself checks neither rule.
        /// </summary>
        [Column(Storage = "_MailMergeBaseID", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string MailMergeBaseID
        { get { return _MailMergeBaseID; } set { if (_MailMergeBaseID != value) { SendPropertyChanging(); _MailMergeBaseID = value; SendPropertyChanged("MailMergeBaseID"); } } }

        /// <summary>
        /// Capped at 100 characters by its column type. Longer strings are not trimmed here.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// The only nullable text column in this mapping, so null is a valid value here and is
        /// stored as NULL.
        /// </summary>
        [Column(Storage = "_FilenameTemplate", DbType = "NVarChar(1000)")]
        public string FilenameTemplate
        { get { return _FilenameTemplate; } set { if (_FilenameTemplate != value) { SendPropertyChanging(); _FilenameTemplate = value; SendPropertyChanged("FilenameTemplate"); } } }

        [Column(Storage = "_DocType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string DocType
        { get { return _DocType; } set { if (_DocType != value) { SendPropertyChanging(); _DocType = value; SendPropertyChanged("DocType"); } } }

        /// <summary>
        /// NVarChar(MAX) holds the full text. String != compares contents, so assigning an equal
        /// copy raises no events.
        /// </summary>
        [Column(Storage = "_Text", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Text
        { get { return _Text; } set { if (_Text != value) { SendPropertyChanging(); _Text = value; SendPropertyChanged("Text"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

        /// <summary>
        /// Owner key, matched to tw_User.UserID rather than to a column of the same name. Once
        /// _tw_User has been loaded or assigned, writing a different Guid throws
        /// ForeignKeyReferenceAlreadyHasValueException.
        /// </summary>
        [Column(Storage = "_OwnerUserID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid OwnerUserID
        { get { return _OwnerUserID; } set { if (_OwnerUserID != value) { if (_tw_User.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _OwnerUserID = value; SendPropertyChanged("OwnerUserID"); } } }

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
        /// ThisKey OwnerUserID pairs with OtherKey UserID, so the two key names differ across the
        /// join.
        /// </summary>
        [Association(Name = "tw_User_tw_MailMerge", Storage = "_tw_User", ThisKey = "OwnerUserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // Skips only when the same user is already held. A first assignment, even of null,
                // always runs.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before removing this row from the old owner's
                    // tw_MailMerges means reads of tw_User during that Remove see null.
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_MailMerges.Remove(this); }
                    _tw_User.Entity = value;
                    // Copies value.UserID into _OwnerUserID directly, so no OwnerUserID event
                    // fires and the foreign-key check is bypassed. Example: moving the merge from
                    // user A to user B leaves it only in B's collection, with OwnerUserID equal to
                    // B's UserID. Assigning null sets the key to Guid.Empty.
                    if (value != null) { value.tw_MailMerges.Add(this); _OwnerUserID = value.UserID; }
                    else _OwnerUserID = default(Guid);
                    SendPropertyChanged("tw_User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires before any column or owner change, and only when a listener is attached.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fires after the write, naming the changed property; the owner change is reported as
        /// tw_User.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
