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
    /// Maps to dbo.tw_PaymentTypeAch, the row that PaymentTypeAch reads and writes; one column for each
    /// DataField property of PaymentTypeAch.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentTypeAch")]
    public partial class tw_PaymentTypeAch : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PaymentTypeAchID;

        private System.Guid _PaymentID;

        private string _BankName;

        private string _AccountType;

        private string _NameOnAccount;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeAch()
        {
            this._tw_Payment = default(EntityRef<tw_Payment>);
        }

        [Column(Storage="_PaymentTypeAchID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PaymentTypeAchID
        {
            get
            {
                return this._PaymentTypeAchID;
            }
            set
            {
                if ((this._PaymentTypeAchID != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentTypeAchID = value;
                    this.SendPropertyChanged("PaymentTypeAchID");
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

        [Column(Storage="_BankName", DbType="NVarChar(255)")]
        public string BankName
        {
            get
            {
                return this._BankName;
            }
            set
            {
                if ((this._BankName != value))
                {
                    this.SendPropertyChanging();
                    this._BankName = value;
                    this.SendPropertyChanged("BankName");
                }
            }
        }

        [Column(Storage="_AccountType", DbType="NVarChar(50)")]
        public string AccountType
        {
            get
            {
                return this._AccountType;
            }
            set
            {
                if ((this._AccountType != value))
                {
                    this.SendPropertyChanging();
                    this._AccountType = value;
                    this.SendPropertyChanged("AccountType");
                }
            }
        }

        [Column(Storage="_NameOnAccount", DbType="NVarChar(100)")]
        public string NameOnAccount
        {
            get
            {
                return this._NameOnAccount;
            }
            set
            {
                if ((this._NameOnAccount != value))
                {
                    this.SendPropertyChanging();
                    this._NameOnAccount = value;
                    this.SendPropertyChanged("NameOnAccount");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeAch", Storage="_tw_Payment", ThisKey="PaymentID", OtherKey="PaymentID", IsForeignKey=true)]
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
                        previousValue.tw_PaymentTypeAches.Remove(this);
                    }
                    this._tw_Payment.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentTypeAches.Add(this);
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
