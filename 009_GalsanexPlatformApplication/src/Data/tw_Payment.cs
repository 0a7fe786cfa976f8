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
    /// Maps to dbo.tw_Payment, the row that Payment reads and writes; one column for each
    /// DataField property of Payment.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Payment")]
    public partial class tw_Payment : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PaymentID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _PaymentType;

        private string _PaymentDate;

        private decimal _Amount;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private string _TransactionId;

        private EntitySet<tw_PaymentTypeCreditCard> _tw_PaymentTypeCreditCards;

        private EntitySet<tw_PaymentAppliedToInvoice> _tw_PaymentAppliedToInvoices;

        private EntitySet<tw_PaymentTypeOther> _tw_PaymentTypeOthers;

        private EntitySet<tw_PaymentTypeExternal> _tw_PaymentTypeExternals;

        private EntitySet<tw_PaymentTypeCheck> _tw_PaymentTypeChecks;

        private EntitySet<tw_PaymentTypeCash> _tw_PaymentTypeCashes;

        private EntitySet<tw_PaymentTypeAdjustment> _tw_PaymentTypeAdjustments;

        private EntitySet<tw_PaymentTypeAch> _tw_PaymentTypeAches;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_Payment()
        {
            this._tw_PaymentTypeCreditCards = new EntitySet<tw_PaymentTypeCreditCard>(new Action<tw_PaymentTypeCreditCard>(this.attach_tw_PaymentTypeCreditCards), new Action<tw_PaymentTypeCreditCard>(this.detach_tw_PaymentTypeCreditCards));
            this._tw_PaymentAppliedToInvoices = new EntitySet<tw_PaymentAppliedToInvoice>(new Action<tw_PaymentAppliedToInvoice>(this.attach_tw_PaymentAppliedToInvoices), new Action<tw_PaymentAppliedToInvoice>(this.detach_tw_PaymentAppliedToInvoices));
            this._tw_PaymentTypeOthers = new EntitySet<tw_PaymentTypeOther>(new Action<tw_PaymentTypeOther>(this.attach_tw_PaymentTypeOthers), new Action<tw_PaymentTypeOther>(this.detach_tw_PaymentTypeOthers));
            this._tw_PaymentTypeExternals = new EntitySet<tw_PaymentTypeExternal>(new Action<tw_PaymentTypeExternal>(this.attach_tw_PaymentTypeExternals), new Action<tw_PaymentTypeExternal>(this.detach_tw_PaymentTypeExternals));
            this._tw_PaymentTypeChecks = new EntitySet<tw_PaymentTypeCheck>(new Action<tw_PaymentTypeCheck>(this.attach_tw_PaymentTypeChecks), new Action<tw_PaymentTypeCheck>(this.detach_tw_PaymentTypeChecks));
            this._tw_PaymentTypeCashes = new EntitySet<tw_PaymentTypeCash>(new Action<tw_PaymentTypeCash>(this.attach_tw_PaymentTypeCashes), new Action<tw_PaymentTypeCash>(this.detach_tw_PaymentTypeCashes));
            this._tw_PaymentTypeAdjustments = new EntitySet<tw_PaymentTypeAdjustment>(new Action<tw_PaymentTypeAdjustment>(this.attach_tw_PaymentTypeAdjustments), new Action<tw_PaymentTypeAdjustment>(this.detach_tw_PaymentTypeAdjustments));
            this._tw_PaymentTypeAches = new EntitySet<tw_PaymentTypeAch>(new Action<tw_PaymentTypeAch>(this.attach_tw_PaymentTypeAches), new Action<tw_PaymentTypeAch>(this.detach_tw_PaymentTypeAches));
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_PaymentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
                    this.SendPropertyChanging();
                    this._PaymentID = value;
                    this.SendPropertyChanged("PaymentID");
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

        [Column(Storage="_PaymentType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string PaymentType
        {
            get
            {
                return this._PaymentType;
            }
            set
            {
                if ((this._PaymentType != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentType = value;
                    this.SendPropertyChanged("PaymentType");
                }
            }
        }

        [Column(Storage="_PaymentDate", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string PaymentDate
        {
            get
            {
                return this._PaymentDate;
            }
            set
            {
                if ((this._PaymentDate != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentDate = value;
                    this.SendPropertyChanged("PaymentDate");
                }
            }
        }

        [Column(Storage="_Amount", DbType="Money NOT NULL")]
        public decimal Amount
        {
            get
            {
                return this._Amount;
            }
            set
            {
                if ((this._Amount != value))
                {
                    this.SendPropertyChanging();
                    this._Amount = value;
                    this.SendPropertyChanged("Amount");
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

        [Column(Storage="_TransactionId", DbType="NVarChar(100)")]
        public string TransactionId
        {
            get
            {
                return this._TransactionId;
            }
            set
            {
                if ((this._TransactionId != value))
                {
                    this.SendPropertyChanging();
                    this._TransactionId = value;
                    this.SendPropertyChanged("TransactionId");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeCreditCard", Storage="_tw_PaymentTypeCreditCards", ThisKey="PaymentID", OtherKey="PaymentID")]
        public EntitySet<tw_PaymentTypeCreditCard> tw_PaymentTypeCreditCards
        {
            get
            {
                return this._tw_PaymentTypeCreditCards;
            }
            set
            {
                this._tw_PaymentTypeCreditCards.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentAppliedToInvoice", Storage="_tw_PaymentAppliedToInvoices", ThisKey="PaymentID", OtherKey="PaymentID")]
        public EntitySet<tw_PaymentAppliedToInvoice> tw_PaymentAppliedToInvoices
        {
            get
            {
                return this._tw_PaymentAppliedToInvoices;
            }
            set
            {
                this._tw_PaymentAppliedToInvoices.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeOther", Storage="_tw_PaymentTypeOthers", ThisKey="PaymentID", OtherKey="PaymentID")]
        public EntitySet<tw_PaymentTypeOther> tw_PaymentTypeOthers
        {
            get
            {
                return this._tw_PaymentTypeOthers;
            }
            set
            {
                this._tw_PaymentTypeOthers.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeExternal", Storage="_tw_PaymentTypeExternals", ThisKey="PaymentID", OtherKey="PaymentID")]
        public EntitySet<tw_PaymentTypeExternal> tw_PaymentTypeExternals
        {
            get
            {
                return this._tw_PaymentTypeExternals;
            }
            set
            {
                this._tw_PaymentTypeExternals.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeCheck", Storage="_tw_PaymentTypeChecks", ThisKey="PaymentID", OtherKey="PaymentID")]
        public EntitySet<tw_PaymentTypeCheck> tw_PaymentTypeChecks
        {
            get
            {
                return this._tw_PaymentTypeChecks;
            }
            set
            {
                this._tw_PaymentTypeChecks.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeCash", Storage="_tw_PaymentTypeCashes", ThisKey="PaymentID", OtherKey="PaymentID")]
        public EntitySet<tw_PaymentTypeCash> tw_PaymentTypeCashes
        {
            get
            {
                return this._tw_PaymentTypeCashes;
            }
            set
            {
                this._tw_PaymentTypeCashes.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeAdjustment", Storage="_tw_PaymentTypeAdjustments", ThisKey="PaymentID", OtherKey="PaymentID")]
        public EntitySet<tw_PaymentTypeAdjustment> tw_PaymentTypeAdjustments
        {
            get
            {
                return this._tw_PaymentTypeAdjustments;
            }
            set
            {
                this._tw_PaymentTypeAdjustments.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentTypeAch", Storage="_tw_PaymentTypeAches", ThisKey="PaymentID", OtherKey="PaymentID")]
        public EntitySet<tw_PaymentTypeAch> tw_PaymentTypeAches
        {
            get
            {
                return this._tw_PaymentTypeAches;
            }
            set
            {
                this._tw_PaymentTypeAches.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Payment", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
                        previousValue.tw_Payments.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Payments.Add(this);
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

        private void attach_tw_PaymentTypeCreditCards(tw_PaymentTypeCreditCard entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = this;
        }

        private void detach_tw_PaymentTypeCreditCards(tw_PaymentTypeCreditCard entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = null;
        }

        private void attach_tw_PaymentAppliedToInvoices(tw_PaymentAppliedToInvoice entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = this;
        }

        private void detach_tw_PaymentAppliedToInvoices(tw_PaymentAppliedToInvoice entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = null;
        }

        private void attach_tw_PaymentTypeOthers(tw_PaymentTypeOther entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = this;
        }

        private void detach_tw_PaymentTypeOthers(tw_PaymentTypeOther entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = null;
        }

        private void attach_tw_PaymentTypeExternals(tw_PaymentTypeExternal entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = this;
        }

        private void detach_tw_PaymentTypeExternals(tw_PaymentTypeExternal entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = null;
        }

        private void attach_tw_PaymentTypeChecks(tw_PaymentTypeCheck entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = this;
        }

        private void detach_tw_PaymentTypeChecks(tw_PaymentTypeCheck entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = null;
        }

        private void attach_tw_PaymentTypeCashes(tw_PaymentTypeCash entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = this;
        }

        private void detach_tw_PaymentTypeCashes(tw_PaymentTypeCash entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = null;
        }

        private void attach_tw_PaymentTypeAdjustments(tw_PaymentTypeAdjustment entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = this;
        }

        private void detach_tw_PaymentTypeAdjustments(tw_PaymentTypeAdjustment entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = null;
        }

        private void attach_tw_PaymentTypeAches(tw_PaymentTypeAch entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = this;
        }

        private void detach_tw_PaymentTypeAches(tw_PaymentTypeAch entity)
        {
            this.SendPropertyChanging();
            entity.tw_Payment = null;
        }
    }
}
