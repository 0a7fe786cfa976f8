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
    /// Maps to dbo.tw_ExternalCustomerProfile. No data object wraps this row; its columns are the ones the code
    /// reads.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExternalCustomerProfile")]
    public partial class tw_ExternalCustomerProfile : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ExternalCustomerProfileID;

        private string _CustomerProfileID;

        private string _JalmeVoCustomerProfileID;

        private System.Guid _PersonID;

        private string _ExternalSystemCode;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfiles;

        private EntityRef<tw_Person> _tw_Person;

        public tw_ExternalCustomerProfile()
        {
            this._tw_ExternalPaymentProfiles = new EntitySet<tw_ExternalPaymentProfile>(new Action<tw_ExternalPaymentProfile>(this.attach_tw_ExternalPaymentProfiles), new Action<tw_ExternalPaymentProfile>(this.detach_tw_ExternalPaymentProfiles));
            this._tw_Person = default(EntityRef<tw_Person>);
        }

        [Column(Storage="_ExternalCustomerProfileID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ExternalCustomerProfileID
        {
            get
            {
                return this._ExternalCustomerProfileID;
            }
            set
            {
                if ((this._ExternalCustomerProfileID != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalCustomerProfileID = value;
                    this.SendPropertyChanged("ExternalCustomerProfileID");
                }
            }
        }

        [Column(Storage="_CustomerProfileID", DbType="NVarChar(MAX)")]
        public string CustomerProfileID
        {
            get
            {
                return this._CustomerProfileID;
            }
            set
            {
                if ((this._CustomerProfileID != value))
                {
                    this.SendPropertyChanging();
                    this._CustomerProfileID = value;
                    this.SendPropertyChanged("CustomerProfileID");
                }
            }
        }

        [Column(Storage="_JalmeVoCustomerProfileID", DbType="NVarChar(MAX)")]
        public string JalmeVoCustomerProfileID
        {
            get
            {
                return this._JalmeVoCustomerProfileID;
            }
            set
            {
                if ((this._JalmeVoCustomerProfileID != value))
                {
                    this.SendPropertyChanging();
                    this._JalmeVoCustomerProfileID = value;
                    this.SendPropertyChanged("JalmeVoCustomerProfileID");
                }
            }
        }

        [Column(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid PersonID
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

        [Column(Storage="_ExternalSystemCode", DbType="NVarChar(MAX)")]
        public string ExternalSystemCode
        {
            get
            {
                return this._ExternalSystemCode;
            }
            set
            {
                if ((this._ExternalSystemCode != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalSystemCode = value;
                    this.SendPropertyChanged("ExternalSystemCode");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalCustomerProfile_tw_ExternalPaymentProfile", Storage="_tw_ExternalPaymentProfiles", ThisKey="ExternalCustomerProfileID", OtherKey="ExternalCustomerProfileID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_ExternalCustomerProfile", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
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
                        previousValue.tw_ExternalCustomerProfiles.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ExternalCustomerProfiles.Add(this);
                        this._PersonID = value.PersonID;
                    }
                    else
                    {
                        this._PersonID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Person");
                }
            }
        }

        private void attach_tw_ExternalPaymentProfiles(tw_ExternalPaymentProfile entity)
        {
            this.SendPropertyChanging();
            entity.tw_ExternalCustomerProfile = this;
        }

        private void detach_tw_ExternalPaymentProfiles(tw_ExternalPaymentProfile entity)
        {
            this.SendPropertyChanging();
            entity.tw_ExternalCustomerProfile = null;
        }
    }
}
