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
    /// Maps to dbo.tw_ExternalPaymentBatch, the row that ExternalPaymentBatch reads and writes; one column for each
    /// DataField property of ExternalPaymentBatch.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExternalPaymentBatch")]
    public partial class tw_ExternalPaymentBatch : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ExternalPaymentBatchID;

        private string _BatchIdentification;

        private System.DateTime _SettlementDateTime;

        private string _SettlementStatus;

        private string _PaymentMethod;

        private decimal _Amount;

        private string _AmountType;

        private string _Notes;

        private string _ExternalSystemCode;

        private string _AmountAndCounts;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_ExternalPaymentBatch()
        {
        }

        [Column(Storage="_ExternalPaymentBatchID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ExternalPaymentBatchID
        {
            get
            {
                return this._ExternalPaymentBatchID;
            }
            set
            {
                if ((this._ExternalPaymentBatchID != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalPaymentBatchID = value;
                    this.SendPropertyChanged("ExternalPaymentBatchID");
                }
            }
        }

        [Column(Storage="_BatchIdentification", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string BatchIdentification
        {
            get
            {
                return this._BatchIdentification;
            }
            set
            {
                if ((this._BatchIdentification != value))
                {
                    this.SendPropertyChanging();
                    this._BatchIdentification = value;
                    this.SendPropertyChanged("BatchIdentification");
                }
            }
        }

        [Column(Storage="_SettlementDateTime", DbType="DateTime NOT NULL")]
        public System.DateTime SettlementDateTime
        {
            get
            {
                return this._SettlementDateTime;
            }
            set
            {
                if ((this._SettlementDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._SettlementDateTime = value;
                    this.SendPropertyChanged("SettlementDateTime");
                }
            }
        }

        [Column(Storage="_SettlementStatus", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string SettlementStatus
        {
            get
            {
                return this._SettlementStatus;
            }
            set
            {
                if ((this._SettlementStatus != value))
                {
                    this.SendPropertyChanging();
                    this._SettlementStatus = value;
                    this.SendPropertyChanged("SettlementStatus");
                }
            }
        }

        [Column(Storage="_PaymentMethod", DbType="NVarChar(50)")]
        public string PaymentMethod
        {
            get
            {
                return this._PaymentMethod;
            }
            set
            {
                if ((this._PaymentMethod != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentMethod = value;
                    this.SendPropertyChanged("PaymentMethod");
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

        [Column(Storage="_AmountType", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string AmountType
        {
            get
            {
                return this._AmountType;
            }
            set
            {
                if ((this._AmountType != value))
                {
                    this.SendPropertyChanging();
                    this._AmountType = value;
                    this.SendPropertyChanged("AmountType");
                }
            }
        }

        [Column(Storage="_Notes", DbType="NVarChar(255)")]
        public string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                if ((this._Notes != value))
                {
                    this.SendPropertyChanging();
                    this._Notes = value;
                    this.SendPropertyChanged("Notes");
                }
            }
        }

        [Column(Storage="_ExternalSystemCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string ExternalSystemCode
        {
            get
            {
                return this._ExternalSystemCode;
            }
            set
            {
                if ((this._ExternalSystemCode != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalSystemCode = value;
                    this.SendPropertyChanged("ExternalSystemCode");
                }
            }
        }

        [Column(Storage="_AmountAndCounts", DbType="NVarChar(MAX)")]
        public string AmountAndCounts
        {
            get
            {
                return this._AmountAndCounts;
            }
            set
            {
                if ((this._AmountAndCounts != value))
                {
                    this.SendPropertyChanging();
                    this._AmountAndCounts = value;
                    this.SendPropertyChanged("AmountAndCounts");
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
    }
}
