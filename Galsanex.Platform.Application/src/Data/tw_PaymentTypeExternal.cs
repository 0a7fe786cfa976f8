/*
 * Links one payment to an external payment profile for LINQ to SQL. The row holds two required
 * keys, PaymentID to tw_Payment and ExternalPaymentProfileID to tw_ExternalPaymentProfile, plus
 * audit stamps. Each column setter returns early on an unchanged value; otherwise it raises
 * PropertyChanging, stores the field and raises PropertyChanged. Each association setter moves
 * this row between the other side's tw_PaymentTypeExternals collections and copies that side's key
 * into the matching field. Once either reference is loaded or assigned, its key can change only
 * through that association.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PaymentTypeExternal, the row that PaymentTypeExternal reads and writes; one column for each
    /// DataField property of PaymentTypeExternal.
    /// </summary>
    [Table(Name = "dbo.tw_PaymentTypeExternal")]
    public partial class tw_PaymentTypeExternal : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One args object with an empty name serves every PropertyChanging raise, so the event
        /// does not say which column will change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PaymentTypeExternalID;
        private Guid _PaymentID;
        private Guid _ExternalPaymentProfileID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// These two references start empty. Each guards its own key: ExternalPaymentProfileID here
        /// and PaymentID below.
        /// </summary>
        private EntityRef<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfile;
        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeExternal()
        {
            _tw_ExternalPaymentProfile = default(EntityRef<tw_ExternalPaymentProfile>);
            _tw_Payment = default(EntityRef<tw_Payment>);
        }

        /// <summary>
        /// This primary key has no generation declared, so the caller sets it before insert.
        /// </summary>
        [Column(Storage = "_PaymentTypeExternalID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PaymentTypeExternalID
        { get { return _PaymentTypeExternalID; } set { if (_PaymentTypeExternalID != value) { SendPropertyChanging(); _PaymentTypeExternalID = value; SendPropertyChanged("PaymentTypeExternalID"); } } }

        /// <summary>
        /// This throws ForeignKeyReferenceAlreadyHasValueException if the value differs while
        /// tw_Payment is loaded or assigned.
        /// </summary>
        [Column(Storage = "_PaymentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PaymentID
        { get { return _PaymentID; } set { if (_PaymentID != value) { if (_tw_Payment.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PaymentID = value; SendPropertyChanged("PaymentID"); } } }

        /// <summary>
        /// This follows the same rule as PaymentID, but is checked against the profile reference.
        /// Assign tw_ExternalPaymentProfile to change it once that reference is in use.
        /// </summary>
        [Column(Storage = "_ExternalPaymentProfileID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ExternalPaymentProfileID
        { get { return _ExternalPaymentProfileID; } set { if (_ExternalPaymentProfileID != value) { if (_tw_ExternalPaymentProfile.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ExternalPaymentProfileID = value; SendPropertyChanged("ExternalPaymentProfileID"); } } }

        /// <summary>
        /// Audit stamps are left to the caller. Created stays DateTime.MinValue until assigned.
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
        /// This association maps ExternalPaymentProfileID to the profile's own
        /// ExternalPaymentProfileID. The profile lists this row in its tw_PaymentTypeExternals.
        /// </summary>
        [Association(Name = "tw_ExternalPaymentProfile_tw_PaymentTypeExternal", Storage = "_tw_ExternalPaymentProfile", ThisKey = "ExternalPaymentProfileID", OtherKey = "ExternalPaymentProfileID", IsForeignKey = true)]
        public tw_ExternalPaymentProfile tw_ExternalPaymentProfile
        {
            get { return _tw_ExternalPaymentProfile.Entity; }
            set
            {
                tw_ExternalPaymentProfile previousValue = _tw_ExternalPaymentProfile.Entity;
                // The guard runs the body on a real change, or on the first assignment to a
                // never-loaded reference, null included.
                if (previousValue != value || _tw_ExternalPaymentProfile.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before Remove stops a callback from the old profile's
                    // collection from repeating this work.
                    if (previousValue != null) { _tw_ExternalPaymentProfile.Entity = null; previousValue.tw_PaymentTypeExternals.Remove(this); }
                    _tw_ExternalPaymentProfile.Entity = value;
                    // Assigning null writes an empty Guid into the non-nullable key instead of
                    // null.
                    if (value != null) { value.tw_PaymentTypeExternals.Add(this); _ExternalPaymentProfileID = value.ExternalPaymentProfileID; }
                    else _ExternalPaymentProfileID = default(Guid);
                    SendPropertyChanged("tw_ExternalPaymentProfile");
                }
            }
        }

        /// <summary>
        /// The payment side uses the same pattern. A payment's collection is also named
        /// tw_PaymentTypeExternals, so the row appears in one list on each side.
        /// </summary>
        [Association(Name = "tw_Payment_tw_PaymentTypeExternal", Storage = "_tw_Payment", ThisKey = "PaymentID", OtherKey = "PaymentID", IsForeignKey = true)]
        public tw_Payment tw_Payment
        {
            get { return _tw_Payment.Entity; }
            set
            {
                tw_Payment previousValue = _tw_Payment.Entity;
                if (previousValue != value || _tw_Payment.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The old payment drops this row only after the reference is nulled, so a
                    // re-entrant null assignment finds nothing to change.
                    if (previousValue != null) { _tw_Payment.Entity = null; previousValue.tw_PaymentTypeExternals.Remove(this); }
                    _tw_Payment.Entity = value;
                    // Adding to the new payment and copying its PaymentID keep the key and the
                    // collection in agreement.
                    if (value != null) { value.tw_PaymentTypeExternals.Add(this); _PaymentID = value.PaymentID; }
                    else _PaymentID = default(Guid);
                    SendPropertyChanged("tw_Payment");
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
