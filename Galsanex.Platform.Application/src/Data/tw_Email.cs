/*
 * Holds one email row as a LINQ to SQL entity: the addresses, subject, body, HTML flag, send and
 * retry times, and the record it belongs to. It has three foreign-key links, to tw_EmailAccount,
 * tw_Template and tw_SystemClass, and each pairs a key column with an EntityRef. The association
 * setters keep the key, the reference and the other side's tw_Emails collection in step. The key
 * setters refuse changes once their reference has been loaded or assigned. ParentID and
 * CommunicationLogID are bare columns with no object link. Setters raise PropertyChanging before
 * and PropertyChanged after a real change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Email, the row that Email reads and writes; one column for each
    /// DataField property of Email.
    /// </summary>
    [Table(Name = "dbo.tw_Email")]
    public partial class tw_Email : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One args object shared by all instances and all PropertyChanging raises, so raising that
        /// event allocates nothing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _EmailID;
        /// <summary>
        /// Together with _ParentSystemClassID it names the owning record; only the class half has
        /// an association, and the ID half is a bare column.
        /// </summary>
        private Guid _ParentID;
        private int _ParentSystemClassID;
        /// <summary>
        /// Nullable key with no EntityRef behind it, so its setter never throws.
        /// </summary>
        private Guid? _CommunicationLogID;
        private Guid? _TemplateID;
        private Guid? _EmailAccountID;
        /// <summary>
        /// SentOn and LastRetryOn are nullable and independent; their setters accept any value,
        /// including null, with no check against each other or Created.
        /// </summary>
        private DateTime? _SentOn;
        private DateTime? _LastRetryOn;
        private string _Subject;
        private string _FromEmailAddress;
        private string _ToEmailAddresses;
        private string _CC;
        private string _BCC;
        private bool _IsHtml;
        private string _Body;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// References to the three parent rows. Each starts empty in the constructor, and its
        /// HasLoadedOrAssignedValue flag gates direct writes to the matching key.
        /// </summary>
        private EntityRef<tw_EmailAccount> _tw_EmailAccount;
        private EntityRef<tw_Template> _tw_Template;
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_Email()
        {
            // A default EntityRef holds no entity and is not marked loaded or assigned, so
            // EmailAccountID, TemplateID and ParentSystemClassID stay writable until their
            // references are touched.
            _tw_EmailAccount = default(EntityRef<tw_EmailAccount>);
            _tw_Template = default(EntityRef<tw_Template>);
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        /// <summary>
        /// Primary key with no guard; assigning the value already held raises no events.
        /// </summary>
        [Column(Storage = "_EmailID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid EmailID
        { get { return _EmailID; } set { if (_EmailID != value) { SendPropertyChanging(); _EmailID = value; SendPropertyChanged("EmailID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// Int key matched to tw_SystemClass.SystemClassID. Once tw_SystemClass is loaded or
        /// assigned, writing it throws ForeignKeyReferenceAlreadyHasValueException, so change the
        /// class through tw_SystemClass instead.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_CommunicationLogID", DbType = "UniqueIdentifier")]
        public Guid? CommunicationLogID
        { get { return _CommunicationLogID; } set { if (_CommunicationLogID != value) { SendPropertyChanging(); _CommunicationLogID = value; SendPropertyChanged("CommunicationLogID"); } } }

        /// <summary>
        /// Guarded against tw_Template in the same way. The != on Guid? treats null to null as no
        /// change, and null to a value as a change.
        /// </summary>
        [Column(Storage = "_TemplateID", DbType = "UniqueIdentifier")]
        public Guid? TemplateID
        { get { return _TemplateID; } set { if (_TemplateID != value) { if (_tw_Template.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TemplateID = value; SendPropertyChanged("TemplateID"); } } }

        /// <summary>
        /// Guarded by tw_EmailAccount; after that reference is loaded or assigned, only the
        /// tw_EmailAccount setter can change this key.
        /// </summary>
        [Column(Storage = "_EmailAccountID", DbType = "UniqueIdentifier")]
        public Guid? EmailAccountID
        { get { return _EmailAccountID; } set { if (_EmailAccountID != value) { if (_tw_EmailAccount.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _EmailAccountID = value; SendPropertyChanged("EmailAccountID"); } } }

        [Column(Storage = "_SentOn", DbType = "DateTime")]
        public DateTime? SentOn
        { get { return _SentOn; } set { if (_SentOn != value) { SendPropertyChanging(); _SentOn = value; SendPropertyChanged("SentOn"); } } }

        [Column(Storage = "_LastRetryOn", DbType = "DateTime")]
        public DateTime? LastRetryOn
        { get { return _LastRetryOn; } set { if (_LastRetryOn != value) { SendPropertyChanging(); _LastRetryOn = value; SendPropertyChanged("LastRetryOn"); } } }

        /// <summary>
        /// Subject allows 100 characters and FromEmailAddress 255, but only in the column types;
        /// the setters check neither length nor format.
        /// </summary>
        [Column(Storage = "_Subject", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Subject
        { get { return _Subject; } set { if (_Subject != value) { SendPropertyChanging(); _Subject = value; SendPropertyChanged("Subject"); } } }

        [Column(Storage = "_FromEmailAddress", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string FromEmailAddress
        { get { return _FromEmailAddress; } set { if (_FromEmailAddress != value) { SendPropertyChanging(); _FromEmailAddress = value; SendPropertyChanged("FromEmailAddress"); } } }

        /// <summary>
        /// All recipients sit in one unbounded string; nothing in this class splits or validates
        /// them. CC and BCC below may be null, but this column may not.
        /// </summary>
        [Column(Storage = "_ToEmailAddresses", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string ToEmailAddresses
        { get { return _ToEmailAddresses; } set { if (_ToEmailAddresses != value) { SendPropertyChanging(); _ToEmailAddresses = value; SendPropertyChanged("ToEmailAddresses"); } } }

        [Column(Storage = "_CC", DbType = "NVarChar(MAX)")]
        public string CC
        { get { return _CC; } set { if (_CC != value) { SendPropertyChanging(); _CC = value; SendPropertyChanged("CC"); } } }

        [Column(Storage = "_BCC", DbType = "NVarChar(MAX)")]
        public string BCC
        { get { return _BCC; } set { if (_BCC != value) { SendPropertyChanging(); _BCC = value; SendPropertyChanged("BCC"); } } }

        [Column(Storage = "_IsHtml", DbType = "Bit NOT NULL")]
        public bool IsHtml
        { get { return _IsHtml; } set { if (_IsHtml != value) { SendPropertyChanging(); _IsHtml = value; SendPropertyChanged("IsHtml"); } } }

        [Column(Storage = "_Body", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Body
        { get { return _Body; } set { if (_Body != value) { SendPropertyChanging(); _Body = value; SendPropertyChanged("Body"); } } }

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
        /// Many-to-one link to the sending account. EmailAccountID is nullable, so clearing this
        /// sets the key to null rather than to a default Guid.
        /// </summary>
        [Association(Name = "tw_EmailAccount_tw_Email", Storage = "_tw_EmailAccount", ThisKey = "EmailAccountID", OtherKey = "EmailAccountID", IsForeignKey = true)]
        public tw_EmailAccount tw_EmailAccount
        {
            // Reading Entity may load the account on demand when the row came from a DataContext
            // with deferred loading.
            get { return _tw_EmailAccount.Entity; }
            set
            {
                tw_EmailAccount previousValue = _tw_EmailAccount.Entity;
                // The second test lets a first assignment of null on a fresh object run too; that
                // marks the reference assigned and from then on blocks the EmailAccountID setter.
                if (previousValue != value || _tw_EmailAccount.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before removing this email from the old account's
                    // tw_Emails means a callback into this setter with null finds nothing to
                    // change and returns.
                    if (previousValue != null) { _tw_EmailAccount.Entity = null; previousValue.tw_Emails.Remove(this); }
                    _tw_EmailAccount.Entity = value;
                    // The key is written to the field directly, not through EmailAccountID, so
                    // that setter's guard does not throw here.
                    if (value != null) { value.tw_Emails.Add(this); _EmailAccountID = value.EmailAccountID; }
                    else _EmailAccountID = default(Guid?);
                    SendPropertyChanged("tw_EmailAccount");
                }
            }
        }

        /// <summary>
        /// Link to the template the email was made from. Clearing it sets TemplateID to null.
        /// </summary>
        [Association(Name = "tw_Template_tw_Email", Storage = "_tw_Template", ThisKey = "TemplateID", OtherKey = "TemplateID", IsForeignKey = true)]
        public tw_Template tw_Template
        {
            get { return _tw_Template.Entity; }
            set
            {
                tw_Template previousValue = _tw_Template.Entity;
                if (previousValue != value || _tw_Template.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Template.Entity = null; previousValue.tw_Emails.Remove(this); }
                    _tw_Template.Entity = value;
                    // Example: switching from template T1 to T2 removes this email from
                    // T1.tw_Emails, adds it to T2.tw_Emails, and copies T2.TemplateID into the key
                    // field.
                    if (value != null) { value.tw_Emails.Add(this); _TemplateID = value.TemplateID; }
                    else _TemplateID = default(Guid?);
                    SendPropertyChanged("tw_Template");
                }
            }
        }

        /// <summary>
        /// Joins the int ParentSystemClassID to SystemClassID on the other side; ParentID takes no
        /// part in this association.
        /// </summary>
        [Association(Name = "tw_SystemClass_tw_Email", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Same ordering as the other links: the reference is nulled first, so the
                    // Remove call cannot loop back through this setter.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_Emails.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // Because the column cannot hold null, clearing the class sets
                    // ParentSystemClassID to default(int), which is 0.
                    if (value != null) { value.tw_Emails.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each field write so a change tracker subscribed here records the old value
        /// first; skipped with no subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Builds new args on each call so that each carries the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
