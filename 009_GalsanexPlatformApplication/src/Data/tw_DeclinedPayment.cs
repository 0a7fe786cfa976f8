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
    /// Maps to dbo.tw_DeclinedPayment, the row that DeclinedPayment reads and writes; one column for each
    /// DataField property of DeclinedPayment.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DeclinedPayment")]
    public partial class tw_DeclinedPayment : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DeclinedPaymentID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private decimal _Amount;

        private string _PaymentDate;

        private string _PaymentType;

        private string _PaymentDescription;

        private string _DeclinedNotes;

        private bool _Resolved;

        private string _TransactionId;

        private System.Nullable<System.Guid> _PaymentID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_DeclinedPayment()
        {
        }

        [Column(Storage="_DeclinedPaymentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DeclinedPaymentID
        {
            get
            {
                return this._DeclinedPaymentID;
            }
            set
            {
                if ((this._DeclinedPaymentID != value))
                {
                    this.SendPropertyChanging();
                    this._DeclinedPaymentID = value;
                    this.SendPropertyChanged("DeclinedPaymentID");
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
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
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

        [Column(Storage="_PaymentDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_PaymentDescription", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
        public string PaymentDescription
        {
            get
            {
                return this._PaymentDescription;
            }
            set
            {
                if ((this._PaymentDescription != value))
                {
                    this.SendPropertyChanging();
                    this._PaymentDescription = value;
                    this.SendPropertyChanged("PaymentDescription");
                }
            }
        }

        [Column(Storage="_DeclinedNotes", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
        public string DeclinedNotes
        {
            get
            {
                return this._DeclinedNotes;
            }
            set
            {
                if ((this._DeclinedNotes != value))
                {
                    this.SendPropertyChanging();
                    this._DeclinedNotes = value;
                    this.SendPropertyChanged("DeclinedNotes");
                }
            }
        }

        [Column(Storage="_Resolved", DbType="Bit NOT NULL")]
        public bool Resolved
        {
            get
            {
                return this._Resolved;
            }
            set
            {
                if ((this._Resolved != value))
                {
                    this.SendPropertyChanging();
                    this._Resolved = value;
                    this.SendPropertyChanged("Resolved");
                }
            }
        }

        [Column(Storage="_TransactionId", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_PaymentID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> PaymentID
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
