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
    /// Maps to dbo.tw_PaymentAppliedToInvoice, the row that PaymentAppliedToInvoice reads and writes; one column for each
    /// DataField property of PaymentAppliedToInvoice.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentAppliedToInvoice")]
    public partial class tw_PaymentAppliedToInvoice : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PaymentAppliedToInvoiceID;

        private System.Guid _InvoiceID;

        private System.Guid _PaymentID;

        private decimal _Amount;

        private string _Note;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Invoice> _tw_Invoice;

        private EntityRef<tw_Payment> _tw_Payment;

        public tw_PaymentAppliedToInvoice()
        {
            this._tw_Invoice = default(EntityRef<tw_Invoice>);
            this._tw_Payment = default(EntityRef<tw_Payment>);
        }

        [Column(Storage="_PaymentAppliedToInvoiceID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PaymentAppliedToInvoiceID
        {
            get
            {
                return this._PaymentAppliedToInvoiceID;
            }
            set
            {
                if ((this._PaymentAppliedToInvoiceID != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentAppliedToInvoiceID = value;
                    this.SendPropertyChanged("PaymentAppliedToInvoiceID");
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

        [Column(Storage="_Note", DbType="NVarChar(200)")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_PaymentAppliedToInvoice", Storage="_tw_Invoice", ThisKey="InvoiceID", OtherKey="InvoiceID", IsForeignKey=true)]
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
                        previousValue.tw_PaymentAppliedToInvoices.Remove(this);
                    }
                    this._tw_Invoice.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentAppliedToInvoices.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Payment_tw_PaymentAppliedToInvoice", Storage="_tw_Payment", ThisKey="PaymentID", OtherKey="PaymentID", IsForeignKey=true)]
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
                        previousValue.tw_PaymentAppliedToInvoices.Remove(this);
                    }
                    this._tw_Payment.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentAppliedToInvoices.Add(this);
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
