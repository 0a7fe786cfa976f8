/*
 * Keeps one contact row in memory for LINQ to SQL: a named person related to some parent record,
 * with phone, email and address details, emergency and pickup flags, and a display Order. The
 * parent is identified by the pair ParentID and ParentSystemClassID; only the class part has an
 * Association (tw_SystemClass), while ParentID is a bare Guid. A contact may also point to a
 * person record through the optional PersonID and tw_Person. Query results fill the private fields
 * directly. Setters raise PropertyChanging and then PropertyChanged only on a real change, and the
 * two reference setters keep their key fields and the other side's tw_Contacts collections in
 * step.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Contact, the row that Contact reads and writes; one column for each
    /// DataField property of Contact.
    /// </summary>
    [Table(Name = "dbo.tw_Contact")]
    public partial class tw_Contact : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused, empty-named args for every PropertyChanging raise, telling listeners only that
        /// this contact is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ContactID;
        /// <summary>
        /// ParentID has no Association, so it can change at any time. Nothing here checks that it
        /// names a record of the class given by ParentSystemClassID.
        /// </summary>
        private Guid _ParentID;
        /// <summary>
        /// Matched against SystemClassID on tw_SystemClass; the two keys have different names, as
        /// the Association's ThisKey and OtherKey show.
        /// </summary>
        private int _ParentSystemClassID;
        /// <summary>
        /// Nullable, so a contact may exist with no linked person; null saves as SQL NULL.
        /// </summary>
        private Guid? _PersonID;
        private string _FirstName;
        private string _LastName;
        private string _RelationType;
        private string _HomePhoneNumber;
        private string _CellPhoneNumber;
        private string _WorkPhoneNumber;
        /// <summary>
        /// Three states are possible: true, false and null. The class attaches no behaviour to any
        /// of them; it only stores the value.
        /// </summary>
        private bool? _LinkPrimaryPhoneNumber;
        private string _EmailAddress;
        private string _SecondaryEmailAddress;
        private bool? _LinkPrimaryEmailAddress;
        private string _AddressLine1;
        private string _AddressLine2;
        private string _City;
        private string _Region;
        private string _PostalCode;
        private string _CountryCode;
        private string _Note;
        private bool _IsEmergency;
        private bool _CanPickup;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Each reference tracks its own loaded or assigned state, so loading the person does not
        /// lock ParentSystemClassID, and loading the class does not lock PersonID.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person;
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_Contact()
        {
            // Both references start unassigned, leaving both foreign keys open to direct
            // assignment on a new contact.
            _tw_Person = default(EntityRef<tw_Person>);
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage = "_ContactID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ContactID
        { get { return _ContactID; } set { if (_ContactID != value) { SendPropertyChanging(); _ContactID = value; SendPropertyChanged("ContactID"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// Once tw_SystemClass has been loaded or assigned, a different value here throws
        /// ForeignKeyReferenceAlreadyHasValueException. Change the class through tw_SystemClass
        /// instead.
        /// </summary>
        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        /// <summary>
        /// The lock depends on the reference having been assigned, not on it holding a person.
        /// Example: after tw_Person = null, the reference counts as assigned, so a later PersonID =
        /// someGuid throws.
        /// </summary>
        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier")]
        public Guid? PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        /// <summary>
        /// FirstName and LastName are required and capped at 100 characters. The setters accept
        /// null and any length, so only a save can fail on them.
        /// </summary>
        [Column(Storage = "_FirstName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string FirstName
        { get { return _FirstName; } set { if (_FirstName != value) { SendPropertyChanging(); _FirstName = value; SendPropertyChanged("FirstName"); } } }

        [Column(Storage = "_LastName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string LastName
        { get { return _LastName; } set { if (_LastName != value) { SendPropertyChanging(); _LastName = value; SendPropertyChanged("LastName"); } } }

        [Column(Storage = "_RelationType", DbType = "NVarChar(100)")]
        public string RelationType
        { get { return _RelationType; } set { if (_RelationType != value) { SendPropertyChanging(); _RelationType = value; SendPropertyChanged("RelationType"); } } }

        /// <summary>
        /// The phone fields are free text of up to 50 characters, with no format check; null saves
        /// as SQL NULL.
        /// </summary>
        [Column(Storage = "_HomePhoneNumber", DbType = "NVarChar(50)")]
        public string HomePhoneNumber
        { get { return _HomePhoneNumber; } set { if (_HomePhoneNumber != value) { SendPropertyChanging(); _HomePhoneNumber = value; SendPropertyChanged("HomePhoneNumber"); } } }

        [Column(Storage = "_CellPhoneNumber", DbType = "NVarChar(50)")]
        public string CellPhoneNumber
        { get { return _CellPhoneNumber; } set { if (_CellPhoneNumber != value) { SendPropertyChanging(); _CellPhoneNumber = value; SendPropertyChanged("CellPhoneNumber"); } } }

        [Column(Storage = "_WorkPhoneNumber", DbType = "NVarChar(50)")]
        public string WorkPhoneNumber
        { get { return _WorkPhoneNumber; } set { if (_WorkPhoneNumber != value) { SendPropertyChanging(); _WorkPhoneNumber = value; SendPropertyChanged("WorkPhoneNumber"); } } }

        [Column(Storage = "_LinkPrimaryPhoneNumber", DbType = "Bit")]
        public bool? LinkPrimaryPhoneNumber
        { get { return _LinkPrimaryPhoneNumber; } set { if (_LinkPrimaryPhoneNumber != value) { SendPropertyChanging(); _LinkPrimaryPhoneNumber = value; SendPropertyChanged("LinkPrimaryPhoneNumber"); } } }

        /// <summary>
        /// Both email fields hold up to 255 characters and are stored without any address
        /// validation.
        /// </summary>
        [Column(Storage = "_EmailAddress", DbType = "NVarChar(255)")]
        public string EmailAddress
        { get { return _EmailAddress; } set { if (_EmailAddress != value) { SendPropertyChanging(); _EmailAddress = value; SendPropertyChanged("EmailAddress"); } } }

        [Column(Storage = "_SecondaryEmailAddress", DbType = "NVarChar(255)")]
        public string SecondaryEmailAddress
        { get { return _SecondaryEmailAddress; } set { if (_SecondaryEmailAddress != value) { SendPropertyChanging(); _SecondaryEmailAddress = value; SendPropertyChanged("SecondaryEmailAddress"); } } }

        [Column(Storage = "_LinkPrimaryEmailAddress", DbType = "Bit")]
        public bool? LinkPrimaryEmailAddress
        { get { return _LinkPrimaryEmailAddress; } set { if (_LinkPrimaryEmailAddress != value) { SendPropertyChanging(); _LinkPrimaryEmailAddress = value; SendPropertyChanged("LinkPrimaryEmailAddress"); } } }

        /// <summary>
        /// The address parts are optional and unvalidated. Their lengths, 100 for AddressLine1 and
        /// 50 for the rest, are enforced only by the database.
        /// </summary>
        [Column(Storage = "_AddressLine1", DbType = "NVarChar(100)")]
        public string AddressLine1
        { get { return _AddressLine1; } set { if (_AddressLine1 != value) { SendPropertyChanging(); _AddressLine1 = value; SendPropertyChanged("AddressLine1"); } } }

        [Column(Storage = "_AddressLine2", DbType = "NVarChar(50)")]
        public string AddressLine2
        { get { return _AddressLine2; } set { if (_AddressLine2 != value) { SendPropertyChanging(); _AddressLine2 = value; SendPropertyChanged("AddressLine2"); } } }

        [Column(Storage = "_City", DbType = "NVarChar(50)")]
        public string City
        { get { return _City; } set { if (_City != value) { SendPropertyChanging(); _City = value; SendPropertyChanged("City"); } } }

        [Column(Storage = "_Region", DbType = "NVarChar(50)")]
        public string Region
        { get { return _Region; } set { if (_Region != value) { SendPropertyChanging(); _Region = value; SendPropertyChanged("Region"); } } }

        [Column(Storage = "_PostalCode", DbType = "NVarChar(50)")]
        public string PostalCode
        { get { return _PostalCode; } set { if (_PostalCode != value) { SendPropertyChanging(); _PostalCode = value; SendPropertyChanged("PostalCode"); } } }

        [Column(Storage = "_CountryCode", DbType = "NVarChar(50)")]
        public string CountryCode
        { get { return _CountryCode; } set { if (_CountryCode != value) { SendPropertyChanging(); _CountryCode = value; SendPropertyChanged("CountryCode"); } } }

        /// <summary>
        /// NVarChar(MAX) gives Note no practical length limit, unlike the other text columns here.
        /// </summary>
        [Column(Storage = "_Note", DbType = "NVarChar(MAX)")]
        public string Note
        { get { return _Note; } set { if (_Note != value) { SendPropertyChanging(); _Note = value; SendPropertyChanged("Note"); } } }

        /// <summary>
        /// IsEmergency and CanPickup are required bits. A new contact starts with both false, and
        /// neither can be saved as NULL.
        /// </summary>
        [Column(Storage = "_IsEmergency", DbType = "Bit NOT NULL")]
        public bool IsEmergency
        { get { return _IsEmergency; } set { if (_IsEmergency != value) { SendPropertyChanging(); _IsEmergency = value; SendPropertyChanged("IsEmergency"); } } }

        [Column(Storage = "_CanPickup", DbType = "Bit NOT NULL")]
        public bool CanPickup
        { get { return _CanPickup; } set { if (_CanPickup != value) { SendPropertyChanging(); _CanPickup = value; SendPropertyChanged("CanPickup"); } } }

        /// <summary>
        /// Bracketed because ORDER is a SQL reserved word. The class does not keep Order values
        /// unique or contiguous.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        /// <summary>
        /// Set Created and Modified before insert; default(DateTime), year 1, is below SQL Server's
        /// datetime range.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// CreatedBy and ModifiedBy are optional, so a contact can carry change times without a
        /// user.
        /// </summary>
        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
        public Guid? ModifiedBy
        { get { return _ModifiedBy; } set { if (_ModifiedBy != value) { SendPropertyChanging(); _ModifiedBy = value; SendPropertyChanged("ModifiedBy"); } } }

        [Association(Name = "tw_Person_tw_Contact", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // Proceeds on a real change, or on the first assignment to an unloaded reference,
                // even when that assignment is null.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The link is cleared on this side first, so anything set off by removing the
                    // contact from the old person's tw_Contacts sees it already detached.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_Contacts.Remove(this); }
                    _tw_Person.Entity = value;
                    // Writes the key field directly, skipping the PersonID guard. Clearing the
                    // person sets the key to null, so the contact is saved with no person.
                    if (value != null) { value.tw_Contacts.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid?);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        [Association(Name = "tw_SystemClass_tw_Contact", Storage = "_tw_SystemClass", ThisKey = "ParentSystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                // Same rule as tw_Person: a real change, or the first assignment to a reference
                // that was never loaded.
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Detaches here before removing from the old class's tw_Contacts, so that side
                    // never sees the contact still pointing at it.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_Contacts.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // Copies SystemClassID into the differently named key field, bypassing the
                    // ParentSystemClassID guard. Clearing the class resets the key to
                    // default(int), 0, which the NOT NULL column will store as-is.
                    if (value != null) { value.tw_Contacts.Add(this); _ParentSystemClassID = value.SystemClassID; }
                    else _ParentSystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises only when subscribed. It is virtual so a partial or derived class can add
        /// behaviour before each change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Allocates new args carrying the property name on each call, so listeners see exactly
        /// which member changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
