using System;

namespace Galsanex.Platform.Application.Data
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

    /// <summary>
    /// Maps to dbo.tw_Contact, the row that Contact reads and writes; one column for each
    /// DataField property of Contact.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Contact")]
    public partial class tw_Contact : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region PropertyChanged and PropertyChanging events

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void SendPropertyChanging()
        {
            PropertyChangingEventHandler h = PropertyChanging;
            if ((h != null))
                h(this, emptyChangingEventArgs);
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler h = PropertyChanged;

            if ((h != null))
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private System.Guid _ContactID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private System.Nullable<System.Guid> _PersonID;

        private string _FirstName;

        private string _LastName;

        private string _RelationType;

        private string _HomePhoneNumber;

        private string _CellPhoneNumber;

        private string _WorkPhoneNumber;

        private System.Nullable<bool> _LinkPrimaryPhoneNumber;

        private string _EmailAddress;

        private string _SecondaryEmailAddress;

        private System.Nullable<bool> _LinkPrimaryEmailAddress;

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

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Person> _tw_Person;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_Contact()
        {
            this._tw_Person = default(EntityRef<tw_Person>);
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_ContactID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ContactID
        {
            get
            {
                return this._ContactID;
            }
            set
            {
                if ((this._ContactID != value))
                {
                    this.SendPropertyChanging();
                    this._ContactID = value;
                    this.SendPropertyChanged("ContactID");
                }
            }
        }

        [Column(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ParentID
        {
            get
            {
                return this._ParentID;
            }
            set
            {
                if ((this._ParentID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentID = value;
                    this.SendPropertyChanged("ParentID");
                }
            }
        }

        [Column(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
        public int ParentSystemClassID
        {
            get
            {
                return this._ParentSystemClassID;
            }
            set
            {
                if ((this._ParentSystemClassID != value))
                {
                    if (this._tw_SystemClass.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
                }
            }
        }

        [Column(Storage="_PersonID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> PersonID
        {
            get
            {
                return this._PersonID;
            }
            set
            {
                if ((this._PersonID != value))
                {
                    if (this._tw_Person.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PersonID = value;
                    this.SendPropertyChanged("PersonID");
                }
            }
        }

        [Column(Storage="_FirstName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string FirstName
        {
            get
            {
                return this._FirstName;
            }
            set
            {
                if ((this._FirstName != value))
                {
                    this.SendPropertyChanging();
                    this._FirstName = value;
                    this.SendPropertyChanged("FirstName");
                }
            }
        }

        [Column(Storage="_LastName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string LastName
        {
            get
            {
                return this._LastName;
            }
            set
            {
                if ((this._LastName != value))
                {
                    this.SendPropertyChanging();
                    this._LastName = value;
                    this.SendPropertyChanged("LastName");
                }
            }
        }

        [Column(Storage="_RelationType", DbType="NVarChar(100)")]
        public string RelationType
        {
            get
            {
                return this._RelationType;
            }
            set
            {
                if ((this._RelationType != value))
                {
                    this.SendPropertyChanging();
                    this._RelationType = value;
                    this.SendPropertyChanged("RelationType");
                }
            }
        }

        [Column(Storage="_HomePhoneNumber", DbType="NVarChar(50)")]
        public string HomePhoneNumber
        {
            get
            {
                return this._HomePhoneNumber;
            }
            set
            {
                if ((this._HomePhoneNumber != value))
                {
                    this.SendPropertyChanging();
                    this._HomePhoneNumber = value;
                    this.SendPropertyChanged("HomePhoneNumber");
                }
            }
        }

        [Column(Storage="_CellPhoneNumber", DbType="NVarChar(50)")]
        public string CellPhoneNumber
        {
            get
            {
                return this._CellPhoneNumber;
            }
            set
            {
                if ((this._CellPhoneNumber != value))
                {
                    this.SendPropertyChanging();
                    this._CellPhoneNumber = value;
                    this.SendPropertyChanged("CellPhoneNumber");
                }
            }
        }

        [Column(Storage="_WorkPhoneNumber", DbType="NVarChar(50)")]
        public string WorkPhoneNumber
        {
            get
            {
                return this._WorkPhoneNumber;
            }
            set
            {
                if ((this._WorkPhoneNumber != value))
                {
                    this.SendPropertyChanging();
                    this._WorkPhoneNumber = value;
                    this.SendPropertyChanged("WorkPhoneNumber");
                }
            }
        }

        [Column(Storage="_LinkPrimaryPhoneNumber", DbType="Bit")]
        public System.Nullable<bool> LinkPrimaryPhoneNumber
        {
            get
            {
                return this._LinkPrimaryPhoneNumber;
            }
            set
            {
                if ((this._LinkPrimaryPhoneNumber != value))
                {
                    this.SendPropertyChanging();
                    this._LinkPrimaryPhoneNumber = value;
                    this.SendPropertyChanged("LinkPrimaryPhoneNumber");
                }
            }
        }

        [Column(Storage="_EmailAddress", DbType="NVarChar(255)")]
        public string EmailAddress
        {
            get
            {
                return this._EmailAddress;
            }
            set
            {
                if ((this._EmailAddress != value))
                {
                    this.SendPropertyChanging();
                    this._EmailAddress = value;
                    this.SendPropertyChanged("EmailAddress");
                }
            }
        }

        [Column(Storage="_SecondaryEmailAddress", DbType="NVarChar(255)")]
        public string SecondaryEmailAddress
        {
            get
            {
                return this._SecondaryEmailAddress;
            }
            set
            {
                if ((this._SecondaryEmailAddress != value))
                {
                    this.SendPropertyChanging();
                    this._SecondaryEmailAddress = value;
                    this.SendPropertyChanged("SecondaryEmailAddress");
                }
            }
        }

        [Column(Storage="_LinkPrimaryEmailAddress", DbType="Bit")]
        public System.Nullable<bool> LinkPrimaryEmailAddress
        {
            get
            {
                return this._LinkPrimaryEmailAddress;
            }
            set
            {
                if ((this._LinkPrimaryEmailAddress != value))
                {
                    this.SendPropertyChanging();
                    this._LinkPrimaryEmailAddress = value;
                    this.SendPropertyChanged("LinkPrimaryEmailAddress");
                }
            }
        }

        [Column(Storage="_AddressLine1", DbType="NVarChar(100)")]
        public string AddressLine1
        {
            get
            {
                return this._AddressLine1;
            }
            set
            {
                if ((this._AddressLine1 != value))
                {
                    this.SendPropertyChanging();
                    this._AddressLine1 = value;
                    this.SendPropertyChanged("AddressLine1");
                }
            }
        }

        [Column(Storage="_AddressLine2", DbType="NVarChar(50)")]
        public string AddressLine2
        {
            get
            {
                return this._AddressLine2;
            }
            set
            {
                if ((this._AddressLine2 != value))
                {
                    this.SendPropertyChanging();
                    this._AddressLine2 = value;
                    this.SendPropertyChanged("AddressLine2");
                }
            }
        }

        [Column(Storage="_City", DbType="NVarChar(50)")]
        public string City
        {
            get
            {
                return this._City;
            }
            set
            {
                if ((this._City != value))
                {
                    this.SendPropertyChanging();
                    this._City = value;
                    this.SendPropertyChanged("City");
                }
            }
        }

        [Column(Storage="_Region", DbType="NVarChar(50)")]
        public string Region
        {
            get
            {
                return this._Region;
            }
            set
            {
                if ((this._Region != value))
                {
                    this.SendPropertyChanging();
                    this._Region = value;
                    this.SendPropertyChanged("Region");
                }
            }
        }

        [Column(Storage="_PostalCode", DbType="NVarChar(50)")]
        public string PostalCode
        {
            get
            {
                return this._PostalCode;
            }
            set
            {
                if ((this._PostalCode != value))
                {
                    this.SendPropertyChanging();
                    this._PostalCode = value;
                    this.SendPropertyChanged("PostalCode");
                }
            }
        }

        [Column(Storage="_CountryCode", DbType="NVarChar(50)")]
        public string CountryCode
        {
            get
            {
                return this._CountryCode;
            }
            set
            {
                if ((this._CountryCode != value))
                {
                    this.SendPropertyChanging();
                    this._CountryCode = value;
                    this.SendPropertyChanged("CountryCode");
                }
            }
        }

        [Column(Storage="_Note", DbType="NVarChar(MAX)")]
        public string Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                if ((this._Note != value))
                {
                    this.SendPropertyChanging();
                    this._Note = value;
                    this.SendPropertyChanged("Note");
                }
            }
        }

        [Column(Storage="_IsEmergency", DbType="Bit NOT NULL")]
        public bool IsEmergency
        {
            get
            {
                return this._IsEmergency;
            }
            set
            {
                if ((this._IsEmergency != value))
                {
                    this.SendPropertyChanging();
                    this._IsEmergency = value;
                    this.SendPropertyChanged("IsEmergency");
                }
            }
        }

        [Column(Storage="_CanPickup", DbType="Bit NOT NULL")]
        public bool CanPickup
        {
            get
            {
                return this._CanPickup;
            }
            set
            {
                if ((this._CanPickup != value))
                {
                    this.SendPropertyChanging();
                    this._CanPickup = value;
                    this.SendPropertyChanged("CanPickup");
                }
            }
        }

        [Column(Storage="_Order", Name="[Order]", DbType="Int NOT NULL")]
        public int Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                if ((this._Order != value))
                {
                    this.SendPropertyChanging();
                    this._Order = value;
                    this.SendPropertyChanged("Order");
                }
            }
        }

        [Column(Storage="_Created", DbType="DateTime NOT NULL")]
        public System.DateTime Created
        {
            get
            {
                return this._Created;
            }
            set
            {
                if ((this._Created != value))
                {
                    this.SendPropertyChanging();
                    this._Created = value;
                    this.SendPropertyChanged("Created");
                }
            }
        }

        [Column(Storage="_CreatedBy", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> CreatedBy
        {
            get
            {
                return this._CreatedBy;
            }
            set
            {
                if ((this._CreatedBy != value))
                {
                    this.SendPropertyChanging();
                    this._CreatedBy = value;
                    this.SendPropertyChanged("CreatedBy");
                }
            }
        }

        [Column(Storage="_Modified", DbType="DateTime NOT NULL")]
        public System.DateTime Modified
        {
            get
            {
                return this._Modified;
            }
            set
            {
                if ((this._Modified != value))
                {
                    this.SendPropertyChanging();
                    this._Modified = value;
                    this.SendPropertyChanged("Modified");
                }
            }
        }

        [Column(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ModifiedBy
        {
            get
            {
                return this._ModifiedBy;
            }
            set
            {
                if ((this._ModifiedBy != value))
                {
                    this.SendPropertyChanging();
                    this._ModifiedBy = value;
                    this.SendPropertyChanged("ModifiedBy");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Contact", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
        public tw_Person tw_Person
        {
            get
            {
                return this._tw_Person.Entity;
            }
            set
            {
                tw_Person previousValue = this._tw_Person.Entity;
                if (((previousValue != value)
                            || (this._tw_Person.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Person.Entity = null;
                        previousValue.tw_Contacts.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Contacts.Add(this);
                        this._PersonID = value.PersonID;
                    }
                    else
                    {
                        this._PersonID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Person");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Contact", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
        public tw_SystemClass tw_SystemClass
        {
            get
            {
                return this._tw_SystemClass.Entity;
            }
            set
            {
                tw_SystemClass previousValue = this._tw_SystemClass.Entity;
                if (((previousValue != value)
                            || (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_SystemClass.Entity = null;
                        previousValue.tw_Contacts.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Contacts.Add(this);
                        this._ParentSystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        this._ParentSystemClassID = default(int);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }
    }
}
