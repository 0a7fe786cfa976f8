/*
 * Holds one employee row as a LINQ to SQL entity: directory and employment details, an active flag
 * and audit columns. The row is tied to a person, an optional email address and an application
 * role type. Each of the three links pairs a key column with an EntityRef. The association setters
 * keep the key, the reference and the parent's tw_Employees collection in step, and the key
 * setters throw once their reference has been loaded or assigned. PersonID and
 * ApplicationRoleTypeID are non-nullable and EmailAddressID is nullable, which decides what a
 * cleared link leaves in its key.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Employee, the row that Employee reads and writes; one column for each
    /// DataField property of Employee.
    /// </summary>
    [Table(Name = "dbo.tw_Employee")]
    public partial class tw_Employee : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One args instance reused for every PropertyChanging raise, so that event never
        /// allocates.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _EmployeeID;
        private Guid _PersonID;
        /// <summary>
        /// The only nullable link key, so an employee row can exist without an email address.
        /// </summary>
        private Guid? _EmailAddressID;
        private string _Title;
        private string _Position;
        /// <summary>
        /// Non-nullable key to the role type; it has no null state, only default(Guid).
        /// </summary>
        private Guid _ApplicationRoleTypeID;
        private string _EmployeeIdentification;
        private bool _ShowInDirectory;
        /// <summary>
        /// StartDate, LeftDate and LeftReason are optional and stored independently; no setter
        /// relates one to another.
        /// </summary>
        private DateTime? _StartDate;
        private DateTime? _LeftDate;
        private string _LeftReason;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// References to the three parent rows; each one's HasLoadedOrAssignedValue decides whether
        /// its key column may still be written directly.
        /// </summary>
        private EntityRef<tw_EmailAddress> _tw_EmailAddress;
        private EntityRef<tw_Person> _tw_Person;
        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_Employee()
        {
            // Default EntityRefs start empty and unassigned, so PersonID, EmailAddressID and
            // ApplicationRoleTypeID stay writable until their references are touched.
            _tw_EmailAddress = default(EntityRef<tw_EmailAddress>);
            _tw_Person = default(EntityRef<tw_Person>);
            _tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        [Column(Storage = "_EmployeeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid EmployeeID
        { get { return _EmployeeID; } set { if (_EmployeeID != value) { SendPropertyChanging(); _EmployeeID = value; SendPropertyChanged("EmployeeID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Person has been loaded or
        /// assigned; after that, change the person through tw_Person.
        /// </summary>
        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        /// <summary>
        /// Same guard against tw_EmailAddress. The != on Guid? counts null to null as no change.
        /// </summary>
        [Column(Storage = "_EmailAddressID", DbType = "UniqueIdentifier")]
        public Guid? EmailAddressID
        { get { return _EmailAddressID; } set { if (_EmailAddressID != value) { if (_tw_EmailAddress.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _EmailAddressID = value; SendPropertyChanged("EmailAddressID"); } } }

        /// <summary>
        /// Title and Position are limited to 50 characters, and LeftReason to 1000, only by the
        /// column types; the setters do no length checks.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(50)")]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Position", DbType = "NVarChar(50)")]
        public string Position
        { get { return _Position; } set { if (_Position != value) { SendPropertyChanging(); _Position = value; SendPropertyChanged("Position"); } } }

        /// <summary>
        /// Guarded by tw_ApplicationRoleType in the same way as PersonID.
        /// </summary>
        [Column(Storage = "_ApplicationRoleTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ApplicationRoleTypeID
        { get { return _ApplicationRoleTypeID; } set { if (_ApplicationRoleTypeID != value) { if (_tw_ApplicationRoleType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ApplicationRoleTypeID = value; SendPropertyChanged("ApplicationRoleTypeID"); } } }

        [Column(Storage = "_EmployeeIdentification", DbType = "NVarChar(50)")]
        public string EmployeeIdentification
        { get { return _EmployeeIdentification; } set { if (_EmployeeIdentification != value) { SendPropertyChanging(); _EmployeeIdentification = value; SendPropertyChanged("EmployeeIdentification"); } } }

        [Column(Storage = "_ShowInDirectory", DbType = "Bit NOT NULL")]
        public bool ShowInDirectory
        { get { return _ShowInDirectory; } set { if (_ShowInDirectory != value) { SendPropertyChanging(); _ShowInDirectory = value; SendPropertyChanged("ShowInDirectory"); } } }

        [Column(Storage = "_StartDate", DbType = "DateTime")]
        public DateTime? StartDate
        { get { return _StartDate; } set { if (_StartDate != value) { SendPropertyChanging(); _StartDate = value; SendPropertyChanged("StartDate"); } } }

        [Column(Storage = "_LeftDate", DbType = "DateTime")]
        public DateTime? LeftDate
        { get { return _LeftDate; } set { if (_LeftDate != value) { SendPropertyChanging(); _LeftDate = value; SendPropertyChanged("LeftDate"); } } }

        [Column(Storage = "_LeftReason", DbType = "NVarChar(1000)")]
        public string LeftReason
        { get { return _LeftReason; } set { if (_LeftReason != value) { SendPropertyChanging(); _LeftReason = value; SendPropertyChanged("LeftReason"); } } }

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

        /// <summary>
        /// Optional many-to-one link to an email address; clearing it sets EmailAddressID to null.
        /// </summary>
        [Association(Name = "tw_EmailAddress_tw_Employee", Storage = "_tw_EmailAddress", ThisKey = "EmailAddressID", OtherKey = "EmailAddressID", IsForeignKey = true)]
        public tw_EmailAddress tw_EmailAddress
        {
            // Reading Entity may load the address on demand when the row came from a DataContext
            // with deferred loading.
            get { return _tw_EmailAddress.Entity; }
            set
            {
                tw_EmailAddress previousValue = _tw_EmailAddress.Entity;
                // Also runs on a first assignment of null to a fresh object, which marks the
                // reference assigned and locks the EmailAddressID setter.
                if (previousValue != value || _tw_EmailAddress.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Nulls the reference before removing this employee from the old address's
                    // tw_Employees, so any callback into this setter with null sees no change and
                    // returns.
                    if (previousValue != null) { _tw_EmailAddress.Entity = null; previousValue.tw_Employees.Remove(this); }
                    _tw_EmailAddress.Entity = value;
                    // Example: assigning address E sets EmailAddressID to E.EmailAddressID and
                    // adds this employee to E.tw_Employees. Assigning null later removes the
                    // employee from E's list and sets the key back to null.
                    if (value != null) { value.tw_Employees.Add(this); _EmailAddressID = value.EmailAddressID; }
                    else _EmailAddressID = default(Guid?);
                    SendPropertyChanged("tw_EmailAddress");
                }
            }
        }

        /// <summary>
        /// Required link to the person. Because PersonID is non-nullable, clearing it writes
        /// default(Guid) to the key rather than null.
        /// </summary>
        [Association(Name = "tw_Person_tw_Employee", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_Employees.Remove(this); }
                    _tw_Person.Entity = value;
                    // Writes the key field directly, bypassing the PersonID setter and its guard,
                    // so moving to another person never throws.
                    if (value != null) { value.tw_Employees.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        /// <summary>
        /// Required link to the role type, following the same unlink-then-link order as tw_Person.
        /// </summary>
        [Association(Name = "tw_ApplicationRoleType_tw_Employee", Storage = "_tw_ApplicationRoleType", ThisKey = "ApplicationRoleTypeID", OtherKey = "ApplicationRoleTypeID", IsForeignKey = true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get { return _tw_ApplicationRoleType.Entity; }
            set
            {
                tw_ApplicationRoleType previousValue = _tw_ApplicationRoleType.Entity;
                if (previousValue != value || _tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_ApplicationRoleType.Entity = null; previousValue.tw_Employees.Remove(this); }
                    _tw_ApplicationRoleType.Entity = value;
                    // Example: switching from role type R1 to R2 removes this employee from
                    // R1.tw_Employees, adds it to R2.tw_Employees and copies
                    // R2.ApplicationRoleTypeID into the key.
                    if (value != null) { value.tw_Employees.Add(this); _ApplicationRoleTypeID = value.ApplicationRoleTypeID; }
                    else _ApplicationRoleTypeID = default(Guid);
                    SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each field write so a subscribed change tracker can record the old value;
        /// skipped when nothing listens.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates new args on each call so the event names the property that just changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
