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
    /// Maps to dbo.tw_PaymentTypeAdjustment, the row that PaymentTypeAdjustment reads and writes; one column for each
    /// DataField property of PaymentTypeAdjustment.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentTypeAdjustment")]
    public partial class tw_PaymentTypeAdjustment : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PaymentTypeAdjustmentID;

        private System.Guid _PaymentID;

        private decimal _AdjustmentAmount;

        private System.Nullable<System.Guid> _ApprovedByPersonID;

        private string _ApprovedByOther;

        private string _Reason;

        private string _Comments;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Person> _tw_Person;

        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentTypeAdjustment()
        {
            this._tw_Person = default(EntityRef<tw_Person>);
            this._tw_Payment = default(EntityRef<tw_Payment>);
        }

        [Column(Storage="_PaymentTypeAdjustmentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PaymentTypeAdjustmentID
        {
            get
            {
                return this._PaymentTypeAdjustmentID;
            }
            set
            {
                if ((this._PaymentTypeAdjustmentID != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentTypeAdjustmentID = value;
                    this.SendPropertyChanged("PaymentTypeAdjustmentID");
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

        [Column(Storage="_AdjustmentAmount", DbType="Money NOT NULL")]
        public decimal AdjustmentAmount
        {
            get
            {
                return this._AdjustmentAmount;
            }
            set
            {
                if ((this._AdjustmentAmount != value))
                {
                    this.SendPropertyChanging();
                    this._AdjustmentAmount = value;
                    this.SendPropertyChanged("AdjustmentAmount");
                }
            }
        }

        [Column(Storage="_ApprovedByPersonID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ApprovedByPersonID
        {
            get
            {
                return this._ApprovedByPersonID;
            }
            set
            {
                if ((this._ApprovedByPersonID != value))
                {
                    if (this._tw_Person.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ApprovedByPersonID = value;
                    this.SendPropertyChanged("ApprovedByPersonID");
                }
            }
        }

        [Column(Storage="_ApprovedByOther", DbType="NVarChar(MAX)")]
        public string ApprovedByOther
        {
            get
            {
                return this._ApprovedByOther;
            }
            set
            {
                if ((this._ApprovedByOther != value))
                {
                    this.SendPropertyChanging();
                    this._ApprovedByOther = value;
                    this.SendPropertyChanged("ApprovedByOther");
                }
            }
        }

        [Column(Storage="_Reason", DbType="NVarChar(MAX)")]
        public string Reason
        {
            get
            {
                return this._Reason;
            }
            set
            {
                if ((this._Reason != value))
                {
                    this.SendPropertyChanging();
                    this._Reason = value;
                    this.SendPropertyChanged("Reason");
                }
            }
        }

        [Column(Storage="_Comments", DbType="NVarChar(MAX)")]
        public string Comments
        {
            get
            {
                return this._Comments;
            }
            set
            {
                if ((this._Comments != value))
                {
                    this.SendPropertyChanging();
                    this._Comments = value;
                    this.SendPropertyChanged("Comments");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_PaymentTypeAdjustment", Storage="_tw_Person", ThisKey="ApprovedByPersonID", OtherKey="PersonID", IsForeignKey=true)]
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
                        previousValue.tw_PaymentTypeAdjustments.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentTypeAdjustments.Add(this);
                        this._ApprovedByPersonID = value.PersonID;
                    }
                    else
                    {
                        this._ApprovedByPersonID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Person");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeAdjustment", Storage="_tw_Payment", ThisKey="PaymentID", OtherKey="PaymentID", IsForeignKey=true)]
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
                        previousValue.tw_PaymentTypeAdjustments.Remove(this);
                    }
                    this._tw_Payment.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentTypeAdjustments.Add(this);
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
