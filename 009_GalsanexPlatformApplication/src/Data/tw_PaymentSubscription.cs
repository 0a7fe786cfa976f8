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
    /// Maps to dbo.tw_PaymentSubscription, the row that PaymentSubscription reads and writes; one column for each
    /// DataField property of PaymentSubscription.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentSubscription")]
    public partial class tw_PaymentSubscription : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PaymentSubscriptionID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _SubscriptionId;

        private string _CustomerProfileId;

        private string _StartDate;

        private decimal _Amount;

        private string _IntervalUnits;

        private int _Length;

        private int _TotalOccurrences;

        private string _CanceledDate;

        private bool _Complete;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_PaymentSubscription()
        {
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_PaymentSubscriptionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PaymentSubscriptionID
        {
            get
            {
                return this._PaymentSubscriptionID;
            }
            set
            {
                if ((this._PaymentSubscriptionID != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentSubscriptionID = value;
                    this.SendPropertyChanged("PaymentSubscriptionID");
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

        [Column(Storage="_SubscriptionId", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string SubscriptionId
        {
            get
            {
                return this._SubscriptionId;
            }
            set
            {
                if ((this._SubscriptionId != value))
                {
                    this.SendPropertyChanging();
                    this._SubscriptionId = value;
                    this.SendPropertyChanged("SubscriptionId");
                }
            }
        }

        [Column(Storage="_CustomerProfileId", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string CustomerProfileId
        {
            get
            {
                return this._CustomerProfileId;
            }
            set
            {
                if ((this._CustomerProfileId != value))
                {
                    this.SendPropertyChanging();
                    this._CustomerProfileId = value;
                    this.SendPropertyChanged("CustomerProfileId");
                }
            }
        }

        [Column(Storage="_StartDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string StartDate
        {
            get
            {
                return this._StartDate;
            }
            set
            {
                if ((this._StartDate != value))
                {
                    this.SendPropertyChanging();
                    this._StartDate = value;
                    this.SendPropertyChanged("StartDate");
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

        [Column(Storage="_IntervalUnits", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string IntervalUnits
        {
            get
            {
                return this._IntervalUnits;
            }
            set
            {
                if ((this._IntervalUnits != value))
                {
                    this.SendPropertyChanging();
                    this._IntervalUnits = value;
                    this.SendPropertyChanged("IntervalUnits");
                }
            }
        }

        [Column(Storage="_Length", DbType="Int NOT NULL")]
        public int Length
        {
            get
            {
                return this._Length;
            }
            set
            {
                if ((this._Length != value))
                {
                    this.SendPropertyChanging();
                    this._Length = value;
                    this.SendPropertyChanged("Length");
                }
            }
        }

        [Column(Storage="_TotalOccurrences", DbType="Int NOT NULL")]
        public int TotalOccurrences
        {
            get
            {
                return this._TotalOccurrences;
            }
            set
            {
                if ((this._TotalOccurrences != value))
                {
                    this.SendPropertyChanging();
                    this._TotalOccurrences = value;
                    this.SendPropertyChanged("TotalOccurrences");
                }
            }
        }

        [Column(Storage="_CanceledDate", DbType="NVarChar(50)")]
        public string CanceledDate
        {
            get
            {
                return this._CanceledDate;
            }
            set
            {
                if ((this._CanceledDate != value))
                {
                    this.SendPropertyChanging();
                    this._CanceledDate = value;
                    this.SendPropertyChanged("CanceledDate");
                }
            }
        }

        [Column(Storage="_Complete", DbType="Bit NOT NULL")]
        public bool Complete
        {
            get
            {
                return this._Complete;
            }
            set
            {
                if ((this._Complete != value))
                {
                    this.SendPropertyChanging();
                    this._Complete = value;
                    this.SendPropertyChanged("Complete");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_PaymentSubscription", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
                        previousValue.tw_PaymentSubscriptions.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentSubscriptions.Add(this);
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
