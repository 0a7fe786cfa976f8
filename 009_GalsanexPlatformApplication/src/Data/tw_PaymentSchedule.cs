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
    /// Maps to dbo.tw_PaymentSchedule, the row that PaymentSchedule reads and writes; one column for each
    /// DataField property of PaymentSchedule.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentSchedule")]
    public partial class tw_PaymentSchedule : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PaymentScheduleID;

        private System.Guid _InvoiceID;

        private string _PaymentDueDate;

        private int _NotifyDaysBefore;

        private decimal _AmountDue;

        private string _Note;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private string _LastRemindedDate;

        private EntityRef<tw_Invoice> _tw_Invoice;

        public tw_PaymentSchedule()
        {
            this._tw_Invoice = default(EntityRef<tw_Invoice>);
        }

        [Column(Storage="_PaymentScheduleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PaymentScheduleID
        {
            get
            {
                return this._PaymentScheduleID;
            }
            set
            {
                if ((this._PaymentScheduleID != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentScheduleID = value;
                    this.SendPropertyChanged("PaymentScheduleID");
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

        [Column(Storage="_PaymentDueDate", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string PaymentDueDate
        {
            get
            {
                return this._PaymentDueDate;
            }
            set
            {
                if ((this._PaymentDueDate != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentDueDate = value;
                    this.SendPropertyChanged("PaymentDueDate");
                }
            }
        }

        [Column(Storage="_NotifyDaysBefore", DbType="Int NOT NULL")]
        public int NotifyDaysBefore
        {
            get
            {
                return this._NotifyDaysBefore;
            }
            set
            {
                if ((this._NotifyDaysBefore != value))
                {
                    this.SendPropertyChanging();
                    this._NotifyDaysBefore = value;
                    this.SendPropertyChanged("NotifyDaysBefore");
                }
            }
        }

        [Column(Storage="_AmountDue", DbType="Money NOT NULL")]
        public decimal AmountDue
        {
            get
            {
                return this._AmountDue;
            }
            set
            {
                if ((this._AmountDue != value))
                {
                    this.SendPropertyChanging();
                    this._AmountDue = value;
                    this.SendPropertyChanged("AmountDue");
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

        [Column(Storage="_LastRemindedDate", DbType="NVarChar(50)")]
        public string LastRemindedDate
        {
            get
            {
                return this._LastRemindedDate;
            }
            set
            {
                if ((this._LastRemindedDate != value))
                {
                    this.SendPropertyChanging();
                    this._LastRemindedDate = value;
                    this.SendPropertyChanged("LastRemindedDate");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Invoice_tw_PaymentSchedule", Storage="_tw_Invoice", ThisKey="InvoiceID", OtherKey="InvoiceID", IsForeignKey=true)]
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
                        previousValue.tw_PaymentSchedules.Remove(this);
                    }
                    this._tw_Invoice.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PaymentSchedules.Add(this);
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
    }
}
