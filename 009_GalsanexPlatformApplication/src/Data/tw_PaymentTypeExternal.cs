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
    /// Maps to dbo.tw_PaymentTypeExternal, the row that PaymentTypeExternal reads and writes; one column for each
    /// DataField property of PaymentTypeExternal.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentTypeExternal")]
    public partial class tw_PaymentTypeExternal : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PaymentTypeExternalID;

        private System.Guid _PaymentID;

        private System.Guid _ExternalPaymentProfileID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfile;

        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeExternal()
        {
            this._tw_ExternalPaymentProfile = default(EntityRef<tw_ExternalPaymentProfile>);
            this._tw_Payment = default(EntityRef<tw_Payment>);
        }

        [Column(Storage="_PaymentTypeExternalID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PaymentTypeExternalID
        {
            get
            {
                return this._PaymentTypeExternalID;
            }
            set
            {
                if ((this._PaymentTypeExternalID != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentTypeExternalID = value;
                    this.SendPropertyChanged("PaymentTypeExternalID");
                }
            }
        }

        [Column(Storage="_PaymentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid PaymentID
        {
            get
            {
                return this._PaymentID;
            }
            set
            {
                if ((this._PaymentID != value))
                {
                    if (this._tw_Payment.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PaymentID = value;
                    this.SendPropertyChanged("PaymentID");
                }
            }
        }

        [Column(Storage="_ExternalPaymentProfileID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ExternalPaymentProfileID
        {
            get
            {
                return this._ExternalPaymentProfileID;
            }
            set
            {
                if ((this._ExternalPaymentProfileID != value))
                {
                    if (this._tw_ExternalPaymentProfile.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ExternalPaymentProfileID = value;
                    this.SendPropertyChanged("ExternalPaymentProfileID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalPaymentProfile_tw_PaymentTypeExternal", Storage="_tw_ExternalPaymentProfile", ThisKey="ExternalPaymentProfileID", OtherKey="ExternalPaymentProfileID", IsForeignKey=true)]
        public tw_ExternalPaymentProfile tw_ExternalPaymentProfile
        {
            get
            {
                return this._tw_ExternalPaymentProfile.Entity;
            }
            set
            {
                tw_ExternalPaymentProfile previousValue = this._tw_ExternalPaymentProfile.Entity;
                if (((previousValue != value)
                            || (this._tw_ExternalPaymentProfile.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ExternalPaymentProfile.Entity = null;
                        previousValue.tw_PaymentTypeExternals.Remove(this);
                    }
                    this._tw_ExternalPaymentProfile.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentTypeExternals.Add(this);
                        this._ExternalPaymentProfileID = value.ExternalPaymentProfileID;
                    }
                    else
                    {
                        this._ExternalPaymentProfileID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ExternalPaymentProfile");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeExternal", Storage="_tw_Payment", ThisKey="PaymentID", OtherKey="PaymentID", IsForeignKey=true)]
        public tw_Payment tw_Payment
        {
            get
            {
                return this._tw_Payment.Entity;
            }
            set
            {
                tw_Payment previousValue = this._tw_Payment.Entity;
                if (((previousValue != value)
                            || (this._tw_Payment.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Payment.Entity = null;
                        previousValue.tw_PaymentTypeExternals.Remove(this);
                    }
                    this._tw_Payment.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentTypeExternals.Add(this);
                        this._PaymentID = value.PaymentID;
                    }
                    else
                    {
                        this._PaymentID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Payment");
                }
            }
        }
    }
}
