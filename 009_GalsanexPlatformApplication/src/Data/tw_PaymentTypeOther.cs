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
    /// Maps to dbo.tw_PaymentTypeOther, the row that PaymentTypeOther reads and writes; one column for each
    /// DataField property of PaymentTypeOther.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentTypeOther")]
    public partial class tw_PaymentTypeOther : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PaymentTypeOtherID;

        private System.Guid _PaymentID;

        private string _OtherPaymentType;

        private string _Name;

        private string _AccountNumber;

        private string _Note;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeOther()
        {
            this._tw_Payment = default(EntityRef<tw_Payment>);
        }

        [Column(Storage="_PaymentTypeOtherID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PaymentTypeOtherID
        {
            get
            {
                return this._PaymentTypeOtherID;
            }
            set
            {
                if ((this._PaymentTypeOtherID != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentTypeOtherID = value;
                    this.SendPropertyChanged("PaymentTypeOtherID");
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

        [Column(Storage="_OtherPaymentType", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string OtherPaymentType
        {
            get
            {
                return this._OtherPaymentType;
            }
            set
            {
                if ((this._OtherPaymentType != value))
                {
                    this.SendPropertyChanging();
                    this._OtherPaymentType = value;
                    this.SendPropertyChanged("OtherPaymentType");
                }
            }
        }

        [Column(Storage="_Name", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if ((this._Name != value))
                {
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                }
            }
        }

        [Column(Storage="_AccountNumber", DbType="NVarChar(MAX)")]
        public string AccountNumber
        {
            get
            {
                return this._AccountNumber;
            }
            set
            {
                if ((this._AccountNumber != value))
                {
                    this.SendPropertyChanging();
                    this._AccountNumber = value;
                    this.SendPropertyChanged("AccountNumber");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeOther", Storage="_tw_Payment", ThisKey="PaymentID", OtherKey="PaymentID", IsForeignKey=true)]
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
                        previousValue.tw_PaymentTypeOthers.Remove(this);
                    }
                    this._tw_Payment.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentTypeOthers.Add(this);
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
