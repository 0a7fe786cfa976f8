/*
 * Maps a row of dbo.tw_Address: postal fields, salutation and greeting texts with override
 * counterparts, optional coordinates with two flags, and audit columns. Every string column is
 * NVarChar(MAX) without NOT NULL, so each may hold null and has no length cap in the mapping. Two
 * EntitySet collections link other rows here: tw_DonorProfile rows whose OverrideAddressID equals
 * AddressID, and tw_AddressJoin rows whose AddressID equals it. Their callbacks point each added
 * item's tw_Address at this object and clear it on removal. Column setters raise PropertyChanging
 * and PropertyChanged only on a real change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Address. No data object wraps this row; its columns are the fields its view shows
    /// and the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_Address")]
    public partial class tw_Address : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Primary key; the constructor leaves it unassigned and the mapping does not mark it as
        /// generated, so the caller supplies it before insert.
        /// </summary>
        private Guid _AddressID;
        private string _Company;
        private string _Address1;
        private string _Address2;
        private string _City;
        private string _Region;
        private string _PostalCode;
        private string _CountryCode;
        private string _County;
        /// <summary>
        /// These four hold the salutation and greeting texts, and each has an Override counterpart.
        /// The class stores both sets side by side and applies no precedence between them.
        /// </summary>
        private string _SalutationFirstname;
        private string _SalutationLastname;
        private string _FamilySalutation;
        private string _Greeting;
        /// <summary>
        /// The override columns are independent nullable strings; setting one neither clears nor
        /// alters its base counterpart.
        /// </summary>
        private string _SalutationFirstnameOverride;
        private string _SalutationLastnameOverride;
        private string _FamilySalutationOverride;
        private string _GreetingOverride;
        /// <summary>
        /// Longitude and Latitude are separate nullables, so either can be null while the other
        /// holds a value. Nothing here checks that they are set together or lie in a coordinate
        /// range.
        /// </summary>
        private decimal? _Longitude;
        private decimal? _Latitude;
        /// <summary>
        /// A bit of its own, not derived from the coordinates; its setter never reads Longitude or
        /// Latitude.
        /// </summary>
        private bool _LocationIsNotPrecise;
        /// <summary>
        /// Another independent bit; like every non-null bool column, it is false on a new instance
        /// until set.
        /// </summary>
        private bool _DoNotPublish;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// This set gathers donor profiles through their OverrideAddressID, not through an
        /// AddressID column.
        /// </summary>
        private EntitySet<tw_DonorProfile> _tw_DonorProfiles;
        private EntitySet<tw_AddressJoin> _tw_AddressJoins;

        public tw_Address()
        {
            // Both sets are built once here together with their callbacks. The association setters
            // only reassign contents, so these instances last as long as the object does.
            _tw_DonorProfiles = new EntitySet<tw_DonorProfile>(new Action<tw_DonorProfile>(attach_tw_DonorProfiles), new Action<tw_DonorProfile>(detach_tw_DonorProfiles));
            _tw_AddressJoins = new EntitySet<tw_AddressJoin>(new Action<tw_AddressJoin>(attach_tw_AddressJoins), new Action<tw_AddressJoin>(detach_tw_AddressJoins));
        }

        [Column(Storage = "_AddressID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid AddressID
        { get { return _AddressID; } set { if (_AddressID != value) { SendPropertyChanging(); _AddressID = value; SendPropertyChanged("AddressID"); } } }

        [Column(Storage = "_Company", DbType = "NVarChar(MAX)")]
        public string Company
        { get { return _Company; } set { if (_Company != value) { SendPropertyChanging(); _Company = value; SendPropertyChanged("Company"); } } }

        [Column(Storage = "_Address1", DbType = "NVarChar(MAX)")]
        public string Address1
        { get { return _Address1; } set { if (_Address1 != value) { SendPropertyChanging(); _Address1 = value; SendPropertyChanged("Address1"); } } }

        [Column(Storage = "_Address2", DbType = "NVarChar(MAX)")]
        public string Address2
        { get { return _Address2; } set { if (_Address2 != value) { SendPropertyChanging(); _Address2 = value; SendPropertyChanged("Address2"); } } }

        [Column(Storage = "_City", DbType = "NVarChar(MAX)")]
        public string City
        { get { return _City; } set { if (_City != value) { SendPropertyChanging(); _City = value; SendPropertyChanged("City"); } } }

        [Column(Storage = "_Region", DbType = "NVarChar(MAX)")]
        public string Region
        { get { return _Region; } set { if (_Region != value) { SendPropertyChanging(); _Region = value; SendPropertyChanged("Region"); } } }

        [Column(Storage = "_PostalCode", DbType = "NVarChar(MAX)")]
        public string PostalCode
        { get { return _PostalCode; } set { if (_PostalCode != value) { SendPropertyChanging(); _PostalCode = value; SendPropertyChanged("PostalCode"); } } }

        /// <summary>
        /// CountryCode is free text; the setter accepts any string, including null, with no format
        /// check.
        /// </summary>
        [Column(Storage = "_CountryCode", DbType = "NVarChar(MAX)")]
        public string CountryCode
        { get { return _CountryCode; } set { if (_CountryCode != value) { SendPropertyChanging(); _CountryCode = value; SendPropertyChanged("CountryCode"); } } }

        [Column(Storage = "_County", DbType = "NVarChar(MAX)")]
        public string County
        { get { return _County; } set { if (_County != value) { SendPropertyChanging(); _County = value; SendPropertyChanged("County"); } } }

        [Column(Storage = "_SalutationFirstname", DbType = "NVarChar(MAX)")]
        public string SalutationFirstname
        { get { return _SalutationFirstname; } set { if (_SalutationFirstname != value) { SendPropertyChanging(); _SalutationFirstname = value; SendPropertyChanged("SalutationFirstname"); } } }

        [Column(Storage = "_SalutationLastname", DbType = "NVarChar(MAX)")]
        public string SalutationLastname
        { get { return _SalutationLastname; } set { if (_SalutationLastname != value) { SendPropertyChanging(); _SalutationLastname = value; SendPropertyChanged("SalutationLastname"); } } }

        [Column(Storage = "_FamilySalutation", DbType = "NVarChar(MAX)")]
        public string FamilySalutation
        { get { return _FamilySalutation; } set { if (_FamilySalutation != value) { SendPropertyChanging(); _FamilySalutation = value; SendPropertyChanged("FamilySalutation"); } } }

        [Column(Storage = "_Greeting", DbType = "NVarChar(MAX)")]
        public string Greeting
        { get { return _Greeting; } set { if (_Greeting != value) { SendPropertyChanging(); _Greeting = value; SendPropertyChanged("Greeting"); } } }

        [Column(Storage = "_SalutationFirstnameOverride", DbType = "NVarChar(MAX)")]
        public string SalutationFirstnameOverride
        { get { return _SalutationFirstnameOverride; } set { if (_SalutationFirstnameOverride != value) { SendPropertyChanging(); _SalutationFirstnameOverride = value; SendPropertyChanged("SalutationFirstnameOverride"); } } }

        [Column(Storage = "_SalutationLastnameOverride", DbType = "NVarChar(MAX)")]
        public string SalutationLastnameOverride
        { get { return _SalutationLastnameOverride; } set { if (_SalutationLastnameOverride != value) { SendPropertyChanging(); _SalutationLastnameOverride = value; SendPropertyChanged("SalutationLastnameOverride"); } } }

        [Column(Storage = "_FamilySalutationOverride", DbType = "NVarChar(MAX)")]
        public string FamilySalutationOverride
        { get { return _FamilySalutationOverride; } set { if (_FamilySalutationOverride != value) { SendPropertyChanging(); _FamilySalutationOverride = value; SendPropertyChanged("FamilySalutationOverride"); } } }

        [Column(Storage = "_GreetingOverride", DbType = "NVarChar(MAX)")]
        public string GreetingOverride
        { get { return _GreetingOverride; } set { if (_GreetingOverride != value) { SendPropertyChanging(); _GreetingOverride = value; SendPropertyChanged("GreetingOverride"); } } }

        /// <summary>
        /// Decimal(9,4) allows nine digits in all, four of them after the point, so magnitudes up
        /// to 99999.9999. A longitude such as -122.4194 uses three integer and four fractional
        /// digits.
        /// </summary>
        [Column(Storage = "_Longitude", DbType = "Decimal(9,4)")]
        public decimal? Longitude
        { get { return _Longitude; } set { if (_Longitude != value) { SendPropertyChanging(); _Longitude = value; SendPropertyChanged("Longitude"); } } }

        [Column(Storage = "_Latitude", DbType = "Decimal(9,4)")]
        public decimal? Latitude
        { get { return _Latitude; } set { if (_Latitude != value) { SendPropertyChanging(); _Latitude = value; SendPropertyChanged("Latitude"); } } }

        [Column(Storage = "_LocationIsNotPrecise", DbType = "Bit NOT NULL")]
        public bool LocationIsNotPrecise
        { get { return _LocationIsNotPrecise; } set { if (_LocationIsNotPrecise != value) { SendPropertyChanging(); _LocationIsNotPrecise = value; SendPropertyChanged("LocationIsNotPrecise"); } } }

        [Column(Storage = "_DoNotPublish", DbType = "Bit NOT NULL")]
        public bool DoNotPublish
        { get { return _DoNotPublish; } set { if (_DoNotPublish != value) { SendPropertyChanging(); _DoNotPublish = value; SendPropertyChanged("DoNotPublish"); } } }

        /// <summary>
        /// Created and Modified are required, while CreatedBy and ModifiedBy may be null. This
        /// class fills in none of them.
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
        /// ThisKey AddressID is matched against OtherKey OverrideAddressID on tw_DonorProfile, so
        /// only profiles pointing at this address through that column appear here.
        /// </summary>
        [Association(Name = "tw_Address_tw_DonorProfile", Storage = "_tw_DonorProfiles", ThisKey = "AddressID", OtherKey = "OverrideAddressID")]
        public EntitySet<tw_DonorProfile> tw_DonorProfiles
        { get { return _tw_DonorProfiles; } set { _tw_DonorProfiles.Assign(value); } }

        /// <summary>
        /// A plain AddressID-to-AddressID join; one address can have many tw_AddressJoin rows.
        /// </summary>
        [Association(Name = "tw_Address_tw_AddressJoin", Storage = "_tw_AddressJoins", ThisKey = "AddressID", OtherKey = "AddressID")]
        public EntitySet<tw_AddressJoin> tw_AddressJoins
        { get { return _tw_AddressJoins; } set { _tw_AddressJoins.Assign(value); } }

        /// <summary>
        /// Adding a profile marks this object as changing, then points the profile's tw_Address
        /// here, and removal sets it to null. The property is named tw_Address even though the key
        /// it follows is OverrideAddressID.
        /// </summary>
        private void attach_tw_DonorProfiles(tw_DonorProfile entity) { SendPropertyChanging(); entity.tw_Address = this; }
        private void detach_tw_DonorProfiles(tw_DonorProfile entity) { SendPropertyChanging(); entity.tw_Address = null; }

        /// <summary>
        /// Same attach and detach pattern for tw_AddressJoins, through the join's tw_Address
        /// property.
        /// </summary>
        private void attach_tw_AddressJoins(tw_AddressJoin entity) { SendPropertyChanging(); entity.tw_Address = this; }
        private void detach_tw_AddressJoins(tw_AddressJoin entity) { SendPropertyChanging(); entity.tw_Address = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised by every column setter and by all four collection callbacks, always with the
        /// shared nameless arguments.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Only column setters reach this, so membership changes in either collection produce no
        /// PropertyChanged on this object.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
