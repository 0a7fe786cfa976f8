/*
 * Maps one row of dbo.tw_HealthCareProvider to an object that LINQ to SQL can load, track and
 * save. Each column is stored in a private field. Each property setter raises PropertyChanging
 * before a real change and PropertyChanged after it, so a DataContext can record edits. The
 * HealthInfoID key and the tw_HealthInfo reference are kept in step: assigning the reference
 * copies the parent's key and moves this object between the parents' tw_HealthCareProviders
 * collections. Setting the key directly is refused once the reference has been loaded or assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    [Table(Name = "dbo.tw_HealthCareProvider")]
    public class tw_HealthCareProvider : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance is passed on every PropertyChanging raise, so that event never
        /// carries a property name; listeners only learn that some property of this object is about
        /// to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _HealthCareProviderID;
        private Guid _HealthInfoID;
        private string _Type;
        private string _Name;
        private string _Company;
        private string _WorkPhoneNumber;
        private string _CellPhoneNumber;
        private string _HomePhoneNumber;
        private string _AddressLine1;
        private string _AddressLine2;
        private string _City;
        private string _Region;
        private string _PostalCode;
        private string _CountryCode;
        private string _EmailAddress;
        private bool _ContactInEmergency;
        private string _Notes;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// Holds the parent entity once it has been loaded or assigned; its
        /// HasLoadedOrAssignedValue flag decides whether HealthInfoID may still be set directly.
        /// </summary>
        private EntityRef<tw_HealthInfo> _tw_HealthInfo;

        public tw_HealthCareProvider()
        {
            // A default EntityRef has no loaded or assigned value, so HealthInfoID stays freely
            // settable until the reference is read or assigned.
            _tw_HealthInfo = default(EntityRef<tw_HealthInfo>);
        }

        /// <summary>
        /// Each setter here compares the value first and does nothing on an equal value, so
        /// assigning the same Guid raises no events and marks nothing changed.
        /// </summary>
        [Column(Storage = "_HealthCareProviderID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid HealthCareProviderID
        { get { return _HealthCareProviderID; } set { if (_HealthCareProviderID != value) { SendPropertyChanging(); _HealthCareProviderID = value; SendPropertyChanged("HealthCareProviderID"); } } }

        [Column(Storage = "_HealthInfoID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid HealthInfoID
        {
            get { return _HealthInfoID; }
            set
            {
                if (_HealthInfoID != value)
                {
                    // Once the parent is loaded or assigned, changing only the key would leave key
                    // and reference disagreeing, so LINQ to SQL's exception is thrown instead. For
                    // example, after reading p.tw_HealthInfo, setting p.HealthInfoID to a
                    // different Guid throws, while setting it to the same Guid passes silently
                    // because the equality check runs first. Change the parent through
                    // tw_HealthInfo in that case.
                    if (_tw_HealthInfo.HasLoadedOrAssignedValue)
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    SendPropertyChanging();
                    _HealthInfoID = value;
                    SendPropertyChanged("HealthInfoID");
                }
            }
        }

        /// <summary>
        /// CanBeNull = false tells LINQ to SQL the column is non-nullable; the setter itself does
        /// not check for null.
        /// </summary>
        [Column(Storage = "_Type", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        /// <summary>
        /// String != is an ordinal value comparison, so changing "Smith" to "smith" counts as a
        /// change and raises both events.
        /// </summary>
        [Column(Storage = "_Name", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Name
        { get { return _Name; } set { if (_Name != value) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }

        [Column(Storage = "_Company", DbType = "NVarChar(255)")]
        public string Company
        { get { return _Company; } set { if (_Company != value) { SendPropertyChanging(); _Company = value; SendPropertyChanged("Company"); } } }

        [Column(Storage = "_WorkPhoneNumber", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string WorkPhoneNumber
        { get { return _WorkPhoneNumber; } set { if (_WorkPhoneNumber != value) { SendPropertyChanging(); _WorkPhoneNumber = value; SendPropertyChanged("WorkPhoneNumber"); } } }

        [Column(Storage = "_CellPhoneNumber", DbType = "NVarChar(50)")]
        public string CellPhoneNumber
        { get { return _CellPhoneNumber; } set { if (_CellPhoneNumber != value) { SendPropertyChanging(); _CellPhoneNumber = value; SendPropertyChanged("CellPhoneNumber"); } } }

        [Column(Storage = "_HomePhoneNumber", DbType = "NVarChar(50)")]
        public string HomePhoneNumber
        { get { return _HomePhoneNumber; } set { if (_HomePhoneNumber != value) { SendPropertyChanging(); _HomePhoneNumber = value; SendPropertyChanged("HomePhoneNumber"); } } }

        [Column(Storage = "_AddressLine1", DbType = "NVarChar(50)")]
        public string AddressLine1
        { get { return _AddressLine1; } set { if (_AddressLine1 != value) { SendPropertyChanging(); _AddressLine1 = value; SendPropertyChanged("AddressLine1"); } } }

        [Column(Storage = "_AddressLine2", DbType = "NVarChar(50)")]
        public string AddressLine2
        { get { return _AddressLine2; } set { if (_AddressLine2 != value) { SendPropertyChanging(); _AddressLine2 = value; SendPropertyChanged("AddressLine2"); } } }

        [Column(Storage = "_City", DbType = "NVarChar(100)")]
        public string City
        { get { return _City; } set { if (_City != value) { SendPropertyChanging(); _City = value; SendPropertyChanged("City"); } } }

        [Column(Storage = "_Region", DbType = "NVarChar(50)")]
        public string Region
        { get { return _Region; } set { if (_Region != value) { SendPropertyChanging(); _Region = value; SendPropertyChanged("Region"); } } }

        [Column(Storage = "_PostalCode", DbType = "NVarChar(50)")]
        public string PostalCode
        { get { return _PostalCode; } set { if (_PostalCode != value) { SendPropertyChanging(); _PostalCode = value; SendPropertyChanged("PostalCode"); } } }

        [Column(Storage = "_CountryCode", DbType = "NVarChar(10)")]
        public string CountryCode
        { get { return _CountryCode; } set { if (_CountryCode != value) { SendPropertyChanging(); _CountryCode = value; SendPropertyChanged("CountryCode"); } } }

        [Column(Storage = "_EmailAddress", DbType = "NVarChar(255)")]
        public string EmailAddress
        { get { return _EmailAddress; } set { if (_EmailAddress != value) { SendPropertyChanging(); _EmailAddress = value; SendPropertyChanged("EmailAddress"); } } }

        /// <summary>
        /// A Bit NOT NULL column maps to a plain bool, which starts as false on a new instance.
        /// </summary>
        [Column(Storage = "_ContactInEmergency", DbType = "Bit NOT NULL")]
        public bool ContactInEmergency
        { get { return _ContactInEmergency; } set { if (_ContactInEmergency != value) { SendPropertyChanging(); _ContactInEmergency = value; SendPropertyChanged("ContactInEmergency"); } } }

        [Column(Storage = "_Notes", DbType = "NVarChar(1000)")]
        public string Notes
        { get { return _Notes; } set { if (_Notes != value) { SendPropertyChanging(); _Notes = value; SendPropertyChanged("Notes"); } } }

        /// <summary>
        /// The column name is bracketed because ORDER is a reserved word in SQL.
        /// </summary>
        [Column(Name = "[Order]", Storage = "_Order", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }
        
        /// <summary>
        /// Created and Modified are ordinary settable columns; nothing in this class fills them in.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// Lifted != on Guid? treats null and a value as different and two nulls as equal, so
        /// clearing an already-null CreatedBy raises no events.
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
        
        /// <summary>
        /// IsForeignKey marks this side as the child: the HealthInfoID column here refers to
        /// HealthInfoID on tw_HealthInfo.
        /// </summary>
        [Association(Name = "tw_HealthInfo_tw_HealthCareProvider", Storage = "_tw_HealthInfo", ThisKey = "HealthInfoID", OtherKey = "HealthInfoID", IsForeignKey = true)]
        public tw_HealthInfo tw_HealthInfo
        {
            get
            {
                return _tw_HealthInfo.Entity;
            }
            set
            {
                tw_HealthInfo previousValue = _tw_HealthInfo.Entity;
                // The setter runs even for the same parent if the reference was never loaded or
                // assigned. This ensures the first assignment always registers with the parent's
                // collection and copies the key.
                if (((previousValue != value) 
                            || (_tw_HealthInfo.HasLoadedOrAssignedValue == false)))
                {
                    SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before the old parent's collection is updated,
                        // so during Remove this object already reports no parent.
                        _tw_HealthInfo.Entity = null;
                        previousValue.tw_HealthCareProviders.Remove(this);
                    }
                    // The new parent is stored before Add, so during Add this object already
                    // reports the new parent.
                    _tw_HealthInfo.Entity = value;
                    if ((value != null))
                    {
                        value.tw_HealthCareProviders.Add(this);
                        // The key field is written directly. Going through the HealthInfoID setter
                        // would throw here, because the reference now has an assigned value.
                        _HealthInfoID = value.HealthInfoID;
                    }
                    else
                    {
                        // With no parent, the key falls back to default(Guid); only a
                        // tw_HealthInfo change is reported, with no separate HealthInfoID event.
                        _HealthInfoID = default(Guid);
                    }
                    SendPropertyChanged("tw_HealthInfo");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before the field is written; the null check skips the call when no handler is
        /// attached.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// A new args object is built per call so that it can carry the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
