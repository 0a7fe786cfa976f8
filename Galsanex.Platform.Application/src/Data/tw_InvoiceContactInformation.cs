/*
 * Holds one row of dbo.tw_InvoiceContactInformation for LINQ to SQL, with change-notifying scalar
 * properties plus three child collections. Invoices link to a contact through two separate foreign
 * keys, billing and shipping, so one contact can sit in either invoice collection or in both.
 * External payment profiles link through a third key. Adding or removing a child in any collection
 * runs a callback that first raises PropertyChanging on this contact, then sets or clears the
 * matching reference on the child.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_InvoiceContactInformation, the row that InvoiceContactInformation reads and writes; one column for each
    /// DataField property of InvoiceContactInformation.
    /// </summary>
    [Table(Name = "dbo.tw_InvoiceContactInformation")]
    public partial class tw_InvoiceContactInformation : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One instance is shared by every PropertyChanging raise, and its empty name does not
        /// identify the property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _InvoiceContactInformationID;
        private Guid? _FamilyID;
        private string _FirstName;
        private string _LastName;
        private string _PhoneNumber;
        private string _Email;
        private string _Company;
        private string _Address1;
        private string _Address2;
        private string _City;
        private string _Region;
        private string _PostalCode;
        private string _Country;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the invoices whose BillingInvoiceContactInformationID points at this row.
        /// _tw_Invoices1 holds those whose ShippingInvoiceContactInformationID does, and each set
        /// has its own attach and detach callbacks.
        /// </summary>
        private EntitySet<tw_Invoice> _tw_Invoices;
        private EntitySet<tw_Invoice> _tw_Invoices1;
        private EntitySet<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfiles;

        public tw_InvoiceContactInformation()
        {
            // The association setters only ever Assign into these instances, so the sets must
            // exist from construction on. A null field would make those setters throw.
            _tw_Invoices = new EntitySet<tw_Invoice>(new Action<tw_Invoice>(attach_tw_Invoices), new Action<tw_Invoice>(detach_tw_Invoices));
            _tw_Invoices1 = new EntitySet<tw_Invoice>(new Action<tw_Invoice>(attach_tw_Invoices1), new Action<tw_Invoice>(detach_tw_Invoices1));
            _tw_ExternalPaymentProfiles = new EntitySet<tw_ExternalPaymentProfile>(new Action<tw_ExternalPaymentProfile>(attach_tw_ExternalPaymentProfiles), new Action<tw_ExternalPaymentProfile>(detach_tw_ExternalPaymentProfiles));
        }

        /// <summary>
        /// All three associations below join on this primary key. A new row keeps Guid.Empty until
        /// a key is assigned.
        /// </summary>
        [Column(Storage = "_InvoiceContactInformationID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid InvoiceContactInformationID
        { get { return _InvoiceContactInformationID; } set { if (_InvoiceContactInformationID != value) { SendPropertyChanging(); _InvoiceContactInformationID = value; SendPropertyChanged("InvoiceContactInformationID"); } } }

        [Column(Storage = "_FamilyID", DbType = "UniqueIdentifier")]
        public Guid? FamilyID
        { get { return _FamilyID; } set { if (_FamilyID != value) { SendPropertyChanging(); _FamilyID = value; SendPropertyChanged("FamilyID"); } } }

        /// <summary>
        /// Each text column from here to Country is NOT NULL with CanBeNull false, so null is not a
        /// valid value even for Address2 or Company. An empty string is the value to store when
        /// there is nothing.
        /// </summary>
        [Column(Storage = "_FirstName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string FirstName
        { get { return _FirstName; } set { if (_FirstName != value) { SendPropertyChanging(); _FirstName = value; SendPropertyChanged("FirstName"); } } }

        [Column(Storage = "_LastName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string LastName
        { get { return _LastName; } set { if (_LastName != value) { SendPropertyChanging(); _LastName = value; SendPropertyChanged("LastName"); } } }

        [Column(Storage = "_PhoneNumber", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string PhoneNumber
        { get { return _PhoneNumber; } set { if (_PhoneNumber != value) { SendPropertyChanging(); _PhoneNumber = value; SendPropertyChanged("PhoneNumber"); } } }

        [Column(Storage = "_Email", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string Email
        { get { return _Email; } set { if (_Email != value) { SendPropertyChanging(); _Email = value; SendPropertyChanged("Email"); } } }

        /// <summary>
        /// Company is the only NVarChar(MAX) column. The setters check none of the other columns'
        /// length limits, so an over-long value is only caught when the row reaches the database.
        /// </summary>
        [Column(Storage = "_Company", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Company
        { get { return _Company; } set { if (_Company != value) { SendPropertyChanging(); _Company = value; SendPropertyChanged("Company"); } } }

        [Column(Storage = "_Address1", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Address1
        { get { return _Address1; } set { if (_Address1 != value) { SendPropertyChanging(); _Address1 = value; SendPropertyChanged("Address1"); } } }

        [Column(Storage = "_Address2", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Address2
        { get { return _Address2; } set { if (_Address2 != value) { SendPropertyChanging(); _Address2 = value; SendPropertyChanged("Address2"); } } }

        [Column(Storage = "_City", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string City
        { get { return _City; } set { if (_City != value) { SendPropertyChanging(); _City = value; SendPropertyChanged("City"); } } }

        [Column(Storage = "_Region", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Region
        { get { return _Region; } set { if (_Region != value) { SendPropertyChanging(); _Region = value; SendPropertyChanged("Region"); } } }

        /// <summary>
        /// Only ten characters fit here. A twelve-character postal code, for example, passes this
        /// setter but exceeds the column when the row is written.
        /// </summary>
        [Column(Storage = "_PostalCode", DbType = "NVarChar(10) NOT NULL", CanBeNull = false)]
        public string PostalCode
        { get { return _PostalCode; } set { if (_PostalCode != value) { SendPropertyChanging(); _PostalCode = value; SendPropertyChanged("PostalCode"); } } }

        [Column(Storage = "_Country", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Country
        { get { return _Country; } set { if (_Country != value) { SendPropertyChanging(); _Country = value; SendPropertyChanged("Country"); } } }

        /// <summary>
        /// Created, like Modified, is a non-nullable DateTime that defaults to DateTime.MinValue,
        /// outside SQL Server's datetime range. It must be set before the row is inserted.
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
        /// Assigning a collection replaces the contents of the existing EntitySet instead of
        /// swapping the instance. The callbacks given in the constructor therefore stay in place
        /// for later adds and removes.
        /// </summary>
        [Association(Name = "tw_InvoiceContactInformation_tw_Invoice", Storage = "_tw_Invoices", ThisKey = "InvoiceContactInformationID", OtherKey = "BillingInvoiceContactInformationID")]
        public EntitySet<tw_Invoice> tw_Invoices
        { get { return _tw_Invoices; } set { _tw_Invoices.Assign(value); } }

        /// <summary>
        /// Uses the same child table as tw_Invoices but joins on the shipping column instead of the
        /// billing one.
        /// </summary>
        [Association(Name = "tw_InvoiceContactInformation_tw_Invoice1", Storage = "_tw_Invoices1", ThisKey = "InvoiceContactInformationID", OtherKey = "ShippingInvoiceContactInformationID")]
        public EntitySet<tw_Invoice> tw_Invoices1
        { get { return _tw_Invoices1; } set { _tw_Invoices1.Assign(value); } }

        /// <summary>
        /// Both sides use the column name InvoiceContactInformationID, so a linked profile's key
        /// value equals this row's primary key.
        /// </summary>
        [Association(Name = "tw_InvoiceContactInformation_tw_ExternalPaymentProfile", Storage = "_tw_ExternalPaymentProfiles", ThisKey = "InvoiceContactInformationID", OtherKey = "InvoiceContactInformationID")]
        public EntitySet<tw_ExternalPaymentProfile> tw_ExternalPaymentProfiles
        { get { return _tw_ExternalPaymentProfiles; } set { _tw_ExternalPaymentProfiles.Assign(value); } }

        /// <summary>
        /// Runs when an invoice is added to tw_Invoices. It raises PropertyChanging on this contact
        /// first, then points the invoice's tw_InvoiceContactInformation reference here.
        /// </summary>
        private void attach_tw_Invoices(tw_Invoice entity) { SendPropertyChanging(); entity.tw_InvoiceContactInformation = this; }
        /// <summary>
        /// Runs on removal from tw_Invoices and sets that reference to null rather than to another
        /// contact.
        /// </summary>
        private void detach_tw_Invoices(tw_Invoice entity) { SendPropertyChanging(); entity.tw_InvoiceContactInformation = null; }

        /// <summary>
        /// Works like the tw_Invoices pair but writes tw_InvoiceContactInformation1. The billing
        /// and shipping links on one invoice are therefore set independently.
        /// </summary>
        private void attach_tw_Invoices1(tw_Invoice entity) { SendPropertyChanging(); entity.tw_InvoiceContactInformation1 = this; }
        private void detach_tw_Invoices1(tw_Invoice entity) { SendPropertyChanging(); entity.tw_InvoiceContactInformation1 = null; }

        /// <summary>
        /// Follows the same pattern for payment profiles, setting or clearing each profile's
        /// tw_InvoiceContactInformation.
        /// </summary>
        private void attach_tw_ExternalPaymentProfiles(tw_ExternalPaymentProfile entity) { SendPropertyChanging(); entity.tw_InvoiceContactInformation = this; }
        private void detach_tw_ExternalPaymentProfiles(tw_ExternalPaymentProfile entity) { SendPropertyChanging(); entity.tw_InvoiceContactInformation = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks for subscribers before raising. With no handler attached, the setters and
        /// collection callbacks run without notifying anything.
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
