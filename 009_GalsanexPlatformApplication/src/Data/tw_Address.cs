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
    /// Maps to dbo.tw_Address. No data object wraps this row; its columns are the ones the code
    /// reads.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Address")]
    public partial class tw_Address : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _AddressID;

        private string _Company;

        private string _Address1;

        private string _Address2;

        private string _City;

        private string _Region;

        private string _PostalCode;

        private string _CountryCode;

        private string _County;

        private string _SalutationFirstname;

        private string _SalutationLastname;

        private string _FamilySalutation;

        private string _Greeting;

        private string _SalutationFirstnameOverride;

        private string _SalutationLastnameOverride;

        private string _FamilySalutationOverride;

        private string _GreetingOverride;

        private System.Nullable<decimal> _Longitude;

        private System.Nullable<decimal> _Latitude;

        private bool _LocationIsNotPrecise;

        private bool _DoNotPublish;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_DonorProfile> _tw_DonorProfiles;

        private EntitySet<tw_AddressJoin> _tw_AddressJoins;

        public tw_Address()
        {
            this._tw_DonorProfiles = new EntitySet<tw_DonorProfile>(new Action<tw_DonorProfile>(this.attach_tw_DonorProfiles), new Action<tw_DonorProfile>(this.detach_tw_DonorProfiles));
            this._tw_AddressJoins = new EntitySet<tw_AddressJoin>(new Action<tw_AddressJoin>(this.attach_tw_AddressJoins), new Action<tw_AddressJoin>(this.detach_tw_AddressJoins));
        }

        [Column(Storage="_AddressID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid AddressID
        {
            get
            {
                return this._AddressID;
            }
            set
            {
                if ((this._AddressID != value))
                {
                    this.SendPropertyChanging();
                    this._AddressID = value;
                    this.SendPropertyChanged("AddressID");
                }
            }
        }

        [Column(Storage="_Company", DbType="NVarChar(MAX)")]
        public string Company
        {
            get
            {
                return this._Company;
            }
            set
            {
                if ((this._Company != value))
                {
                    this.SendPropertyChanging();
                    this._Company = value;
                    this.SendPropertyChanged("Company");
                }
            }
        }

        [Column(Storage="_Address1", DbType="NVarChar(MAX)")]
        public string Address1
        {
            get
            {
                return this._Address1;
            }
            set
            {
                if ((this._Address1 != value))
                {
                    this.SendPropertyChanging();
                    this._Address1 = value;
                    this.SendPropertyChanged("Address1");
                }
            }
        }

        [Column(Storage="_Address2", DbType="NVarChar(MAX)")]
        public string Address2
        {
            get
            {
                return this._Address2;
            }
            set
            {
                if ((this._Address2 != value))
                {
                    this.SendPropertyChanging();
                    this._Address2 = value;
                    this.SendPropertyChanged("Address2");
                }
            }
        }

        [Column(Storage="_City", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_Region", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_PostalCode", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_CountryCode", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_County", DbType="NVarChar(MAX)")]
        public string County
        {
            get
            {
                return this._County;
            }
            set
            {
                if ((this._County != value))
                {
                    this.SendPropertyChanging();
                    this._County = value;
                    this.SendPropertyChanged("County");
                }
            }
        }

        [Column(Storage="_SalutationFirstname", DbType="NVarChar(MAX)")]
        public string SalutationFirstname
        {
            get
            {
                return this._SalutationFirstname;
            }
            set
            {
                if ((this._SalutationFirstname != value))
                {
                    this.SendPropertyChanging();
                    this._SalutationFirstname = value;
                    this.SendPropertyChanged("SalutationFirstname");
                }
            }
        }

        [Column(Storage="_SalutationLastname", DbType="NVarChar(MAX)")]
        public string SalutationLastname
        {
            get
            {
                return this._SalutationLastname;
            }
            set
            {
                if ((this._SalutationLastname != value))
                {
                    this.SendPropertyChanging();
                    this._SalutationLastname = value;
                    this.SendPropertyChanged("SalutationLastname");
                }
            }
        }

        [Column(Storage="_FamilySalutation", DbType="NVarChar(MAX)")]
        public string FamilySalutation
        {
            get
            {
                return this._FamilySalutation;
            }
            set
            {
                if ((this._FamilySalutation != value))
                {
                    this.SendPropertyChanging();
                    this._FamilySalutation = value;
                    this.SendPropertyChanged("FamilySalutation");
                }
            }
        }

        [Column(Storage="_Greeting", DbType="NVarChar(MAX)")]
        public string Greeting
        {
            get
            {
                return this._Greeting;
            }
            set
            {
                if ((this._Greeting != value))
                {
                    this.SendPropertyChanging();
                    this._Greeting = value;
                    this.SendPropertyChanged("Greeting");
                }
            }
        }

        [Column(Storage="_SalutationFirstnameOverride", DbType="NVarChar(MAX)")]
        public string SalutationFirstnameOverride
        {
            get
            {
                return this._SalutationFirstnameOverride;
            }
            set
            {
                if ((this._SalutationFirstnameOverride != value))
                {
                    this.SendPropertyChanging();
                    this._SalutationFirstnameOverride = value;
                    this.SendPropertyChanged("SalutationFirstnameOverride");
                }
            }
        }

        [Column(Storage="_SalutationLastnameOverride", DbType="NVarChar(MAX)")]
        public string SalutationLastnameOverride
        {
            get
            {
                return this._SalutationLastnameOverride;
            }
            set
            {
                if ((this._SalutationLastnameOverride != value))
                {
                    this.SendPropertyChanging();
                    this._SalutationLastnameOverride = value;
                    this.SendPropertyChanged("SalutationLastnameOverride");
                }
            }
        }

        [Column(Storage="_FamilySalutationOverride", DbType="NVarChar(MAX)")]
        public string FamilySalutationOverride
        {
            get
            {
                return this._FamilySalutationOverride;
            }
            set
            {
                if ((this._FamilySalutationOverride != value))
                {
                    this.SendPropertyChanging();
                    this._FamilySalutationOverride = value;
                    this.SendPropertyChanged("FamilySalutationOverride");
                }
            }
        }

        [Column(Storage="_GreetingOverride", DbType="NVarChar(MAX)")]
        public string GreetingOverride
        {
            get
            {
                return this._GreetingOverride;
            }
            set
            {
                if ((this._GreetingOverride != value))
                {
                    this.SendPropertyChanging();
                    this._GreetingOverride = value;
                    this.SendPropertyChanged("GreetingOverride");
                }
            }
        }

        [Column(Storage="_Longitude", DbType="Decimal(9,4)")]
        public System.Nullable<decimal> Longitude
        {
            get
            {
                return this._Longitude;
            }
            set
            {
                if ((this._Longitude != value))
                {
                    this.SendPropertyChanging();
                    this._Longitude = value;
                    this.SendPropertyChanged("Longitude");
                }
            }
        }

        [Column(Storage="_Latitude", DbType="Decimal(9,4)")]
        public System.Nullable<decimal> Latitude
        {
            get
            {
                return this._Latitude;
            }
            set
            {
                if ((this._Latitude != value))
                {
                    this.SendPropertyChanging();
                    this._Latitude = value;
                    this.SendPropertyChanged("Latitude");
                }
            }
        }

        [Column(Storage="_LocationIsNotPrecise", DbType="Bit NOT NULL")]
        public bool LocationIsNotPrecise
        {
            get
            {
                return this._LocationIsNotPrecise;
            }
            set
            {
                if ((this._LocationIsNotPrecise != value))
                {
                    this.SendPropertyChanging();
                    this._LocationIsNotPrecise = value;
                    this.SendPropertyChanged("LocationIsNotPrecise");
                }
            }
        }

        [Column(Storage="_DoNotPublish", DbType="Bit NOT NULL")]
        public bool DoNotPublish
        {
            get
            {
                return this._DoNotPublish;
            }
            set
            {
                if ((this._DoNotPublish != value))
                {
                    this.SendPropertyChanging();
                    this._DoNotPublish = value;
                    this.SendPropertyChanged("DoNotPublish");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Address_tw_DonorProfile", Storage="_tw_DonorProfiles", ThisKey="AddressID", OtherKey="OverrideAddressID")]
        public EntitySet<tw_DonorProfile> tw_DonorProfiles
        {
            get
            {
                return this._tw_DonorProfiles;
            }
            set
            {
                this._tw_DonorProfiles.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Address_tw_AddressJoin", Storage="_tw_AddressJoins", ThisKey="AddressID", OtherKey="AddressID")]
        public EntitySet<tw_AddressJoin> tw_AddressJoins
        {
            get
            {
                return this._tw_AddressJoins;
            }
            set
            {
                this._tw_AddressJoins.Assign(value);
            }
        }

        private void attach_tw_DonorProfiles(tw_DonorProfile entity)
        {
            this.SendPropertyChanging();
            entity.tw_Address = this;
        }

        private void detach_tw_DonorProfiles(tw_DonorProfile entity)
        {
            this.SendPropertyChanging();
            entity.tw_Address = null;
        }

        private void attach_tw_AddressJoins(tw_AddressJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_Address = this;
        }

        private void detach_tw_AddressJoins(tw_AddressJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_Address = null;
        }
    }
}
