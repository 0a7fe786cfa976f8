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
    /// Maps to dbo.tw_InvoiceContactInformation, the row that InvoiceContactInformation reads and writes; one column for each
    /// DataField property of InvoiceContactInformation.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_InvoiceContactInformation")]
    public partial class tw_InvoiceContactInformation : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _InvoiceContactInformationID;

        private System.Nullable<System.Guid> _FamilyID;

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

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Invoice> _tw_Invoices;

        private EntitySet<tw_Invoice> _tw_Invoices1;

        private EntitySet<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfiles;

        public tw_InvoiceContactInformation()
        {
            this._tw_Invoices = new EntitySet<tw_Invoice>(new Action<tw_Invoice>(this.attach_tw_Invoices), new Action<tw_Invoice>(this.detach_tw_Invoices));
            this._tw_Invoices1 = new EntitySet<tw_Invoice>(new Action<tw_Invoice>(this.attach_tw_Invoices1), new Action<tw_Invoice>(this.detach_tw_Invoices1));
            this._tw_ExternalPaymentProfiles = new EntitySet<tw_ExternalPaymentProfile>(new Action<tw_ExternalPaymentProfile>(this.attach_tw_ExternalPaymentProfiles), new Action<tw_ExternalPaymentProfile>(this.detach_tw_ExternalPaymentProfiles));
        }

        [Column(Storage="_InvoiceContactInformationID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid InvoiceContactInformationID
        {
            get
            {
                return this._InvoiceContactInformationID;
            }
            set
            {
                if ((this._InvoiceContactInformationID != value))
                {
                    this.SendPropertyChanging();
                    this._InvoiceContactInformationID = value;
                    this.SendPropertyChanged("InvoiceContactInformationID");
                }
            }
        }

        [Column(Storage="_FamilyID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> FamilyID
        {
            get
            {
                return this._FamilyID;
            }
            set
            {
                if ((this._FamilyID != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyID = value;
                    this.SendPropertyChanged("FamilyID");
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

        [Column(Storage="_PhoneNumber", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string PhoneNumber
        {
            get
            {
                return this._PhoneNumber;
            }
            set
            {
                if ((this._PhoneNumber != value))
                {
                    this.SendPropertyChanging();
                    this._PhoneNumber = value;
                    this.SendPropertyChanged("PhoneNumber");
                }
            }
        }

        [Column(Storage="_Email", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                if ((this._Email != value))
                {
                    this.SendPropertyChanging();
                    this._Email = value;
                    this.SendPropertyChanged("Email");
                }
            }
        }

        [Column(Storage="_Company", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Address1", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Address2", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_City", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Region", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_PostalCode", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Country", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Country
        {
            get
            {
                return this._Country;
            }
            set
            {
                if ((this._Country != value))
                {
                    this.SendPropertyChanging();
                    this._Country = value;
                    this.SendPropertyChanged("Country");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_InvoiceContactInformation_tw_Invoice", Storage="_tw_Invoices", ThisKey="InvoiceContactInformationID", OtherKey="BillingInvoiceContactInformationID")]
        public EntitySet<tw_Invoice> tw_Invoices
        {
            get
            {
                return this._tw_Invoices;
            }
            set
            {
                this._tw_Invoices.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_InvoiceContactInformation_tw_Invoice1", Storage="_tw_Invoices1", ThisKey="InvoiceContactInformationID", OtherKey="ShippingInvoiceContactInformationID")]
        public EntitySet<tw_Invoice> tw_Invoices1
        {
            get
            {
                return this._tw_Invoices1;
            }
            set
            {
                this._tw_Invoices1.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_InvoiceContactInformation_tw_ExternalPaymentProfile", Storage="_tw_ExternalPaymentProfiles", ThisKey="InvoiceContactInformationID", OtherKey="InvoiceContactInformationID")]
        public EntitySet<tw_ExternalPaymentProfile> tw_ExternalPaymentProfiles
        {
            get
            {
                return this._tw_ExternalPaymentProfiles;
            }
            set
            {
                this._tw_ExternalPaymentProfiles.Assign(value);
            }
        }

        private void attach_tw_Invoices(tw_Invoice entity)
        {
            this.SendPropertyChanging();
            entity.tw_InvoiceContactInformation = this;
        }

        private void detach_tw_Invoices(tw_Invoice entity)
        {
            this.SendPropertyChanging();
            entity.tw_InvoiceContactInformation = null;
        }

        private void attach_tw_Invoices1(tw_Invoice entity)
        {
            this.SendPropertyChanging();
            entity.tw_InvoiceContactInformation1 = this;
        }

        private void detach_tw_Invoices1(tw_Invoice entity)
        {
            this.SendPropertyChanging();
            entity.tw_InvoiceContactInformation1 = null;
        }

        private void attach_tw_ExternalPaymentProfiles(tw_ExternalPaymentProfile entity)
        {
            this.SendPropertyChanging();
            entity.tw_InvoiceContactInformation = this;
        }

        private void detach_tw_ExternalPaymentProfiles(tw_ExternalPaymentProfile entity)
        {
            this.SendPropertyChanging();
            entity.tw_InvoiceContactInformation = null;
        }
    }
}
