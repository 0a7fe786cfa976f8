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
    /// Maps to dbo.tw_InvoiceLineItem, the row that InvoiceLineItem reads and writes; one column for each
    /// DataField property of InvoiceLineItem.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_InvoiceLineItem")]
    public partial class tw_InvoiceLineItem : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _InvoiceLineItemID;

        private System.Guid _InvoiceID;

        private decimal _Quantity;

        private System.Guid _AccountingItemID;

        private string _Description;

        private System.Nullable<System.Guid> _AccountingClassID;

        private decimal _Rate;

        private decimal _TotalAmount;

        private decimal _Adjustment;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_InvoiceLineItemJoin> _tw_InvoiceLineItemJoins;

        private EntityRef<tw_Invoice> _tw_Invoice;

        private EntityRef<tw_AccountingItem> _tw_AccountingItem;

        private EntityRef<tw_AccountingClass> _tw_AccountingClass;

        public tw_InvoiceLineItem()
        {
            this._tw_InvoiceLineItemJoins = new EntitySet<tw_InvoiceLineItemJoin>(new Action<tw_InvoiceLineItemJoin>(this.attach_tw_InvoiceLineItemJoins), new Action<tw_InvoiceLineItemJoin>(this.detach_tw_InvoiceLineItemJoins));
            this._tw_Invoice = default(EntityRef<tw_Invoice>);
            this._tw_AccountingItem = default(EntityRef<tw_AccountingItem>);
            this._tw_AccountingClass = default(EntityRef<tw_AccountingClass>);
        }

        [Column(Storage="_InvoiceLineItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid InvoiceLineItemID
        {
            get
            {
                return this._InvoiceLineItemID;
            }
            set
            {
                if ((this._InvoiceLineItemID != value))
                {
                    this.SendPropertyChanging();
                    this._InvoiceLineItemID = value;
                    this.SendPropertyChanged("InvoiceLineItemID");
                }
            }
        }

        [Column(Storage="_InvoiceID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid InvoiceID
        {
            get
            {
                return this._InvoiceID;
            }
            set
            {
                if ((this._InvoiceID != value))
                {
                    if (this._tw_Invoice.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._InvoiceID = value;
                    this.SendPropertyChanged("InvoiceID");
                }
            }
        }

        [Column(Storage="_Quantity", DbType="Decimal(9,4) NOT NULL")]
        public decimal Quantity
        {
            get
            {
                return this._Quantity;
            }
            set
            {
                if ((this._Quantity != value))
                {
                    this.SendPropertyChanging();
                    this._Quantity = value;
                    this.SendPropertyChanged("Quantity");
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
                    if (this._tw_AccountingItem.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AccountingItemID = value;
                    this.SendPropertyChanged("AccountingItemID");
                }
            }
        }

        [Column(Storage="_Description", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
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
                    if (this._tw_AccountingClass.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AccountingClassID = value;
                    this.SendPropertyChanged("AccountingClassID");
                }
            }
        }

        [Column(Storage="_Rate", DbType="Decimal(9,4) NOT NULL")]
        public decimal Rate
        {
            get
            {
                return this._Rate;
            }
            set
            {
                if ((this._Rate != value))
                {
                    this.SendPropertyChanging();
                    this._Rate = value;
                    this.SendPropertyChanged("Rate");
                }
            }
        }

        [Column(Storage="_TotalAmount", DbType="Money NOT NULL")]
        public decimal TotalAmount
        {
            get
            {
                return this._TotalAmount;
            }
            set
            {
                if ((this._TotalAmount != value))
                {
                    this.SendPropertyChanging();
                    this._TotalAmount = value;
                    this.SendPropertyChanged("TotalAmount");
                }
            }
        }

        [Column(Storage="_Adjustment", DbType="Decimal(9,4) NOT NULL")]
        public decimal Adjustment
        {
            get
            {
                return this._Adjustment;
            }
            set
            {
                if ((this._Adjustment != value))
                {
                    this.SendPropertyChanging();
                    this._Adjustment = value;
                    this.SendPropertyChanged("Adjustment");
                }
            }
        }

        [Column(Storage="_Order", Name="[Order]", DbType="Int NOT NULL")]
        public int Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                if ((this._Order != value))
                {
                    this.SendPropertyChanging();
                    this._Order = value;
                    this.SendPropertyChanged("Order");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_InvoiceLineItem_tw_InvoiceLineItemJoin", Storage="_tw_InvoiceLineItemJoins", ThisKey="InvoiceLineItemID", OtherKey="InvoiceLineItemID")]
        public EntitySet<tw_InvoiceLineItemJoin> tw_InvoiceLineItemJoins
        {
            get
            {
                return this._tw_InvoiceLineItemJoins;
            }
            set
            {
                this._tw_InvoiceLineItemJoins.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_InvoiceLineItem", Storage="_tw_Invoice", ThisKey="InvoiceID", OtherKey="InvoiceID", IsForeignKey=true)]
        public tw_Invoice tw_Invoice
        {
            get
            {
                return this._tw_Invoice.Entity;
            }
            set
            {
                tw_Invoice previousValue = this._tw_Invoice.Entity;
                if (((previousValue != value)
                            || (this._tw_Invoice.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Invoice.Entity = null;
                        previousValue.tw_InvoiceLineItems.Remove(this);
                    }
                    this._tw_Invoice.Entity = value;
                    if ((value != null))
                    {
                        value.tw_InvoiceLineItems.Add(this);
                        this._InvoiceID = value.InvoiceID;
                    }
                    else
                    {
                        this._InvoiceID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Invoice");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingItem_tw_InvoiceLineItem", Storage="_tw_AccountingItem", ThisKey="AccountingItemID", OtherKey="AccountingItemID", IsForeignKey=true)]
        public tw_AccountingItem tw_AccountingItem
        {
            get
            {
                return this._tw_AccountingItem.Entity;
            }
            set
            {
                tw_AccountingItem previousValue = this._tw_AccountingItem.Entity;
                if (((previousValue != value)
                            || (this._tw_AccountingItem.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_AccountingItem.Entity = null;
                        previousValue.tw_InvoiceLineItems.Remove(this);
                    }
                    this._tw_AccountingItem.Entity = value;
                    if ((value != null))
                    {
                        value.tw_InvoiceLineItems.Add(this);
                        this._AccountingItemID = value.AccountingItemID;
                    }
                    else
                    {
                        this._AccountingItemID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_AccountingItem");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AccountingClass_tw_InvoiceLineItem", Storage="_tw_AccountingClass", ThisKey="AccountingClassID", OtherKey="AccountingClassID", IsForeignKey=true)]
        public tw_AccountingClass tw_AccountingClass
        {
            get
            {
                return this._tw_AccountingClass.Entity;
            }
            set
            {
                tw_AccountingClass previousValue = this._tw_AccountingClass.Entity;
                if (((previousValue != value)
                            || (this._tw_AccountingClass.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_AccountingClass.Entity = null;
                        previousValue.tw_InvoiceLineItems.Remove(this);
                    }
                    this._tw_AccountingClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_InvoiceLineItems.Add(this);
                        this._AccountingClassID = value.AccountingClassID;
                    }
                    else
                    {
                        this._AccountingClassID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_AccountingClass");
                }
            }
        }

        private void attach_tw_InvoiceLineItemJoins(tw_InvoiceLineItemJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_InvoiceLineItem = this;
        }

        private void detach_tw_InvoiceLineItemJoins(tw_InvoiceLineItemJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_InvoiceLineItem = null;
        }
    }
}
