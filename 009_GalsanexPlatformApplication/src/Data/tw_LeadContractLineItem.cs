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
    /// Maps to dbo.tw_LeadContractLineItem, the row that LeadContractLineItem reads and writes; one column for each
    /// DataField property of LeadContractLineItem.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadContractLineItem")]
    public partial class tw_LeadContractLineItem : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadContractLineItemID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _Title;

        private string _BehaviorType;

        private bool _Optional;

        private bool _AllowDiscount;

        private System.Nullable<decimal> _DollarAmount;

        private System.Nullable<decimal> _Percentage;

        private string _LineItemType;

        private System.Guid _AccountingItemID;

        private System.Nullable<System.Guid> _AccountingClassID;

        private bool _OptedIn;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private bool _ExcludeFromTuitionSubtotal;

        private string _BeginDate;

        private string _EndDate;

        private bool _PerFamily;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_LeadContractLineItem()
        {
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_LeadContractLineItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid LeadContractLineItemID
        {
            get
            {
                return this._LeadContractLineItemID;
            }
            set
            {
                if ((this._LeadContractLineItemID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadContractLineItemID = value;
                    this.SendPropertyChanged("LeadContractLineItemID");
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

        [Column(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if ((this._Title != value))
                {
                    this.SendPropertyChanging();
                    this._Title = value;
                    this.SendPropertyChanged("Title");
                }
            }
        }

        [Column(Storage="_BehaviorType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string BehaviorType
        {
            get
            {
                return this._BehaviorType;
            }
            set
            {
                if ((this._BehaviorType != value))
                {
                    this.SendPropertyChanging();
                    this._BehaviorType = value;
                    this.SendPropertyChanged("BehaviorType");
                }
            }
        }

        [Column(Storage="_Optional", DbType="Bit NOT NULL")]
        public bool Optional
        {
            get
            {
                return this._Optional;
            }
            set
            {
                if ((this._Optional != value))
                {
                    this.SendPropertyChanging();
                    this._Optional = value;
                    this.SendPropertyChanged("Optional");
                }
            }
        }

        [Column(Storage="_AllowDiscount", DbType="Bit NOT NULL")]
        public bool AllowDiscount
        {
            get
            {
                return this._AllowDiscount;
            }
            set
            {
                if ((this._AllowDiscount != value))
                {
                    this.SendPropertyChanging();
                    this._AllowDiscount = value;
                    this.SendPropertyChanged("AllowDiscount");
                }
            }
        }

        [Column(Storage="_DollarAmount", DbType="Money")]
        public System.Nullable<decimal> DollarAmount
        {
            get
            {
                return this._DollarAmount;
            }
            set
            {
                if ((this._DollarAmount != value))
                {
                    this.SendPropertyChanging();
                    this._DollarAmount = value;
                    this.SendPropertyChanged("DollarAmount");
                }
            }
        }

        [Column(Storage="_Percentage", DbType="Decimal(9,4)")]
        public System.Nullable<decimal> Percentage
        {
            get
            {
                return this._Percentage;
            }
            set
            {
                if ((this._Percentage != value))
                {
                    this.SendPropertyChanging();
                    this._Percentage = value;
                    this.SendPropertyChanged("Percentage");
                }
            }
        }

        [Column(Storage="_LineItemType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string LineItemType
        {
            get
            {
                return this._LineItemType;
            }
            set
            {
                if ((this._LineItemType != value))
                {
                    this.SendPropertyChanging();
                    this._LineItemType = value;
                    this.SendPropertyChanged("LineItemType");
                }
            }
        }

        [Column(Storage="_AccountingItemID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid AccountingItemID
        {
            get
            {
                return this._AccountingItemID;
            }
            set
            {
                if ((this._AccountingItemID != value))
                {
                    this.SendPropertyChanging();
                    this._AccountingItemID = value;
                    this.SendPropertyChanged("AccountingItemID");
                }
            }
        }

        [Column(Storage="_AccountingClassID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> AccountingClassID
        {
            get
            {
                return this._AccountingClassID;
            }
            set
            {
                if ((this._AccountingClassID != value))
                {
                    this.SendPropertyChanging();
                    this._AccountingClassID = value;
                    this.SendPropertyChanged("AccountingClassID");
                }
            }
        }

        [Column(Storage="_OptedIn", DbType="Bit NOT NULL")]
        public bool OptedIn
        {
            get
            {
                return this._OptedIn;
            }
            set
            {
                if ((this._OptedIn != value))
                {
                    this.SendPropertyChanging();
                    this._OptedIn = value;
                    this.SendPropertyChanged("OptedIn");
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

        [Column(Storage="_ExcludeFromTuitionSubtotal", DbType="Bit NOT NULL")]
        public bool ExcludeFromTuitionSubtotal
        {
            get
            {
                return this._ExcludeFromTuitionSubtotal;
            }
            set
            {
                if ((this._ExcludeFromTuitionSubtotal != value))
                {
                    this.SendPropertyChanging();
                    this._ExcludeFromTuitionSubtotal = value;
                    this.SendPropertyChanged("ExcludeFromTuitionSubtotal");
                }
            }
        }

        [Column(Storage="_BeginDate", DbType="NVarChar(50)")]
        public string BeginDate
        {
            get
            {
                return this._BeginDate;
            }
            set
            {
                if ((this._BeginDate != value))
                {
                    this.SendPropertyChanging();
                    this._BeginDate = value;
                    this.SendPropertyChanged("BeginDate");
                }
            }
        }

        [Column(Storage="_EndDate", DbType="NVarChar(50)")]
        public string EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                if ((this._EndDate != value))
                {
                    this.SendPropertyChanging();
                    this._EndDate = value;
                    this.SendPropertyChanged("EndDate");
                }
            }
        }

        [Column(Storage="_PerFamily", DbType="Bit NOT NULL")]
        public bool PerFamily
        {
            get
            {
                return this._PerFamily;
            }
            set
            {
                if ((this._PerFamily != value))
                {
                    this.SendPropertyChanging();
                    this._PerFamily = value;
                    this.SendPropertyChanged("PerFamily");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_LeadContractLineItem", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
                        previousValue.tw_LeadContractLineItems.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_LeadContractLineItems.Add(this);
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
