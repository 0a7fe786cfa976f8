/*
 * Holds one row of dbo.tw_ReferenceRequest: an email address, a lead key, optional text, document
 * and name fields, an optional first-access time, a required expiration time and audit columns,
 * plus a required link to a tw_ReferenceRequestTemplate. Every column setter raises
 * PropertyChanging and PropertyChanged only when the value differs. A DataContext uses those
 * events to record edits. The template key and the template reference are kept in step. Assigning
 * the reference rewrites ReferenceRequestTemplateID and adds this request to the template's
 * tw_ReferenceRequests set, and once the reference is set, the key can no longer be written
 * directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ReferenceRequest, the row that ReferenceRequest reads and writes; one column for each
    /// DataField property of ReferenceRequest.
    /// </summary>
    [Table(Name = "dbo.tw_ReferenceRequest")]
    public partial class tw_ReferenceRequest : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args object, with no property name, serves every PropertyChanging event.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ReferenceRequestID;
        private Guid _ReferenceRequestTemplateID;
        private string _EmailAddress;
        private Guid _LeadID;
        private string _TextEntry;
        private Guid? _DocumentID;
        private string _Firstname;
        private string _Lastname;
        private string _Institution;
        private string _Position;
        private DateTime? _FirstAccessedDateTime;
        private DateTime _ExpirationDateTime;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_ReferenceRequestTemplate> _tw_ReferenceRequestTemplate;

        public tw_ReferenceRequest()
        {
            // With no loaded or assigned template, ReferenceRequestTemplateID may still be set
            // directly, for example while a new row is being filled in before it is linked.
            _tw_ReferenceRequestTemplate = default(EntityRef<tw_ReferenceRequestTemplate>);
        }

        [Column(Storage = "_ReferenceRequestID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ReferenceRequestID
        { get { return _ReferenceRequestID; } set { if (_ReferenceRequestID != value) { SendPropertyChanging(); _ReferenceRequestID = value; SendPropertyChanged("ReferenceRequestID"); } } }

        /// <summary>
        /// If the template reference is already loaded or assigned, a different key throws
        /// ForeignKeyReferenceAlreadyHasValueException, while the same key passes the equality test
        /// and does nothing. To move the request to another template, assign
        /// tw_ReferenceRequestTemplate instead.
        /// </summary>
        [Column(Storage = "_ReferenceRequestTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ReferenceRequestTemplateID
        { get { return _ReferenceRequestTemplateID; } set { if (_ReferenceRequestTemplateID != value) { if (_tw_ReferenceRequestTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ReferenceRequestTemplateID = value; SendPropertyChanged("ReferenceRequestTemplateID"); } } }

        /// <summary>
        /// The column holds at most 250 characters and no NULL; the setter enforces neither.
        /// </summary>
        [Column(Storage = "_EmailAddress", DbType = "NVarChar(250) NOT NULL", CanBeNull = false)]
        public string EmailAddress
        { get { return _EmailAddress; } set { if (_EmailAddress != value) { SendPropertyChanging(); _EmailAddress = value; SendPropertyChanged("EmailAddress"); } } }

        /// <summary>
        /// LeadID has no association in this class, so it is an unguarded Guid that can change at
        /// any time.
        /// </summary>
        [Column(Storage = "_LeadID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeadID
        { get { return _LeadID; } set { if (_LeadID != value) { SendPropertyChanging(); _LeadID = value; SendPropertyChanged("LeadID"); } } }

        [Column(Storage = "_TextEntry", DbType = "NVarChar(MAX)")]
        public string TextEntry
        { get { return _TextEntry; } set { if (_TextEntry != value) { SendPropertyChanging(); _TextEntry = value; SendPropertyChanged("TextEntry"); } } }

        /// <summary>
        /// DocumentID is nullable and has no association here, so null and any Guid are stored as
        /// given.
        /// </summary>
        [Column(Storage = "_DocumentID", DbType = "UniqueIdentifier")]
        public Guid? DocumentID
        { get { return _DocumentID; } set { if (_DocumentID != value) { SendPropertyChanging(); _DocumentID = value; SendPropertyChanged("DocumentID"); } } }

        /// <summary>
        /// The four name and position columns are nullable and limited to 100 characters in the
        /// table, with no length check in the setters.
        /// </summary>
        [Column(Storage = "_Firstname", DbType = "NVarChar(100)")]
        public string Firstname
        { get { return _Firstname; } set { if (_Firstname != value) { SendPropertyChanging(); _Firstname = value; SendPropertyChanged("Firstname"); } } }

        [Column(Storage = "_Lastname", DbType = "NVarChar(100)")]
        public string Lastname
        { get { return _Lastname; } set { if (_Lastname != value) { SendPropertyChanging(); _Lastname = value; SendPropertyChanged("Lastname"); } } }

        [Column(Storage = "_Institution", DbType = "NVarChar(100)")]
        public string Institution
        { get { return _Institution; } set { if (_Institution != value) { SendPropertyChanging(); _Institution = value; SendPropertyChanged("Institution"); } } }

        [Column(Storage = "_Position", DbType = "NVarChar(100)")]
        public string Position
        { get { return _Position; } set { if (_Position != value) { SendPropertyChanging(); _Position = value; SendPropertyChanged("Position"); } } }

        /// <summary>
        /// FirstAccessedDateTime may be null while ExpirationDateTime may not; nothing in this
        /// class orders the two times or fills either one.
        /// </summary>
        [Column(Storage = "_FirstAccessedDateTime", DbType = "DateTime")]
        public DateTime? FirstAccessedDateTime
        { get { return _FirstAccessedDateTime; } set { if (_FirstAccessedDateTime != value) { SendPropertyChanging(); _FirstAccessedDateTime = value; SendPropertyChanged("FirstAccessedDateTime"); } } }

        [Column(Storage = "_ExpirationDateTime", DbType = "DateTime NOT NULL")]
        public DateTime ExpirationDateTime
        { get { return _ExpirationDateTime; } set { if (_ExpirationDateTime != value) { SendPropertyChanging(); _ExpirationDateTime = value; SendPropertyChanged("ExpirationDateTime"); } } }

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

        [Association(Name = "tw_ReferenceRequestTemplate_tw_ReferenceRequest", Storage = "_tw_ReferenceRequestTemplate", ThisKey = "ReferenceRequestTemplateID", OtherKey = "ReferenceRequestTemplateID", IsForeignKey = true)]
        public tw_ReferenceRequestTemplate tw_ReferenceRequestTemplate
        {
            get { return _tw_ReferenceRequestTemplate.Entity; }
            set
            {
                tw_ReferenceRequestTemplate previousValue = _tw_ReferenceRequestTemplate.Entity;
                // Proceeds on a real change of template, or on the first assignment while the
                // reference is still unloaded, even if that assignment is null.
                if (previousValue != value || _tw_ReferenceRequestTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before Remove means that, if the removal leads back
                    // into this setter with null, it finds the values equal and the reference
                    // assigned, and stops.
                    if (previousValue != null) { _tw_ReferenceRequestTemplate.Entity = null; previousValue.tw_ReferenceRequests.Remove(this); }
                    _tw_ReferenceRequestTemplate.Entity = value;
                    // The field is written, not the property, because the property's guard would
                    // now throw. The key becomes the new template's ReferenceRequestTemplateID, or
                    // the Guid default when the template is cleared.
                    if (value != null) { value.tw_ReferenceRequests.Add(this); _ReferenceRequestTemplateID = value.ReferenceRequestTemplateID; }
                    else _ReferenceRequestTemplateID = default(Guid);
                    SendPropertyChanged("tw_ReferenceRequestTemplate");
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
