/*
 * Holds one row linking a person to customer identifiers kept as text, with a child set of payment
 * profiles and a parent person. Setters skip equal values and raise PropertyChanging before and
 * PropertyChanged after each write. The payment-profile set calls the attach and detach handlers
 * so each profile's back reference follows its membership. PersonID mirrors the parent reference
 * and is locked once that reference holds a value.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ExternalCustomerProfile. No data object wraps this row; its columns are the
    /// fields its view shows and the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_ExternalCustomerProfile")]
    public partial class tw_ExternalCustomerProfile : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared across all PropertyChanging raises. Its empty name identifies no single member.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ExternalCustomerProfileID;
        /// <summary>
        /// Unlike the Guid keys, these identifiers are NVarChar(MAX) strings that may be null, with
        /// no length limit.
        /// </summary>
        private string _CustomerProfileID;
        private string _JalmeVoCustomerProfileID;
        private Guid _PersonID;
        private string _ExternalSystemCode;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfiles;
        /// <summary>
        /// Parent person. While it holds no loaded or assigned value, PersonID can be written
        /// directly.
        /// </summary>
        private EntityRef<tw_Person> _tw_Person;

        public tw_ExternalCustomerProfile()
        {
            // Registers the handlers that run on each Add or Remove, so the payment profiles'
            // references stay aligned with the set.
            _tw_ExternalPaymentProfiles = new EntitySet<tw_ExternalPaymentProfile>(new Action<tw_ExternalPaymentProfile>(attach_tw_ExternalPaymentProfiles), new Action<tw_ExternalPaymentProfile>(detach_tw_ExternalPaymentProfiles));
            _tw_Person = default(EntityRef<tw_Person>);
        }

        [Column(Storage = "_ExternalCustomerProfileID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ExternalCustomerProfileID
        { get { return _ExternalCustomerProfileID; } set { if (_ExternalCustomerProfileID != value) { SendPropertyChanging(); _ExternalCustomerProfileID = value; SendPropertyChanged("ExternalCustomerProfileID"); } } }

        [Column(Storage = "_CustomerProfileID", DbType = "NVarChar(MAX)")]
        public string CustomerProfileID
        { get { return _CustomerProfileID; } set { if (_CustomerProfileID != value) { SendPropertyChanging(); _CustomerProfileID = value; SendPropertyChanged("CustomerProfileID"); } } }

        [Column(Storage = "_JalmeVoCustomerProfileID", DbType = "NVarChar(MAX)")]
        public string JalmeVoCustomerProfileID
        { get { return _JalmeVoCustomerProfileID; } set { if (_JalmeVoCustomerProfileID != value) { SendPropertyChanging(); _JalmeVoCustomerProfileID = value; SendPropertyChanged("JalmeVoCustomerProfileID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once a person object is loaded or
        /// assigned. Reassign tw_Person to change the owner.
        /// </summary>
        [Column(Storage = "_PersonID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PersonID
        { get { return _PersonID; } set { if (_PersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PersonID = value; SendPropertyChanged("PersonID"); } } }

        [Column(Storage = "_ExternalSystemCode", DbType = "NVarChar(MAX)")]
        public string ExternalSystemCode
        { get { return _ExternalSystemCode; } set { if (_ExternalSystemCode != value) { SendPropertyChanging(); _ExternalSystemCode = value; SendPropertyChanged("ExternalSystemCode"); } } }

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
        /// Payment profiles match on this row's ExternalCustomerProfileID. Assigning a sequence
        /// copies its items into the existing set, so the handlers still run.
        /// </summary>
        [Association(Name = "tw_ExternalCustomerProfile_tw_ExternalPaymentProfile", Storage = "_tw_ExternalPaymentProfiles", ThisKey = "ExternalCustomerProfileID", OtherKey = "ExternalCustomerProfileID")]
        public EntitySet<tw_ExternalPaymentProfile> tw_ExternalPaymentProfiles
        { get { return _tw_ExternalPaymentProfiles; } set { _tw_ExternalPaymentProfiles.Assign(value); } }

        [Association(Name = "tw_Person_tw_ExternalCustomerProfile", Storage = "_tw_Person", ThisKey = "PersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                // A first assignment runs even when the value matches, because nothing has been
                // assigned yet. Later, assigning the same person does nothing.
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing first lets a callback from the old person's collection, arriving
                    // with null, find no change and stop.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_ExternalCustomerProfiles.Remove(this); }
                    _tw_Person.Entity = value;
                    // Writes the key field directly because the PersonID setter would now throw.
                    // Moving from person A to person B removes this profile from A's collection,
                    // adds it to B's, and copies B's PersonID.
                    if (value != null) { value.tw_ExternalCustomerProfiles.Add(this); _PersonID = value.PersonID; }
                    else _PersonID = default(Guid);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        /// <summary>
        /// Runs on Add to the payment-profile set. It points the profile's reference at this
        /// customer profile.
        /// </summary>
        private void attach_tw_ExternalPaymentProfiles(tw_ExternalPaymentProfile entity) { SendPropertyChanging(); entity.tw_ExternalCustomerProfile = this; }
        private void detach_tw_ExternalPaymentProfiles(tw_ExternalPaymentProfile entity) { SendPropertyChanging(); entity.tw_ExternalCustomerProfile = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before any write so a listener can snapshot the old state. It is skipped when no
        /// handler is attached.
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
