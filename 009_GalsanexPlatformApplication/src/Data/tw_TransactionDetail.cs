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
    /// Maps to dbo.tw_TransactionDetail, the row that TransactionDetail reads and writes; one column for each
    /// DataField property of TransactionDetail.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TransactionDetail")]
    public partial class tw_TransactionDetail : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _TransactionDetailID;

        private decimal _AuthorizedAmount;

        private decimal _SettledAmount;

        private System.Nullable<System.Guid> _PaymentID;

        private string _ExternalTransactionID;

        private string _ExternalReferenceTransactionID;

        private System.Nullable<System.Guid> _ExternalReferenceTransactionDetailID;

        private string _ExternalTransactionType;

        private string _ExternalAccountName;

        private string _TransactionType;

        private System.DateTime _SubmitDateTime;

        private string _ResponseCode;

        private string _AuthCode;

        private string _AVSResponse;

        private string _CardCodeResponse;

        private string _CAVVResponse;

        private string _InvoiceNumber;

        private string _RawDetails;

        private System.Nullable<System.Guid> _ExternalPaymentBatchID;

        private string _ExternalSystemCode;

        private bool _Resolved;

        private System.Nullable<System.Guid> _ExternalPaymentProfileID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private bool _Debris;

        private EntitySet<tw_TransactionDetailLog> _tw_TransactionDetailLogs;

        private EntityRef<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfile;

        public tw_TransactionDetail()
        {
            this._tw_TransactionDetailLogs = new EntitySet<tw_TransactionDetailLog>(new Action<tw_TransactionDetailLog>(this.attach_tw_TransactionDetailLogs), new Action<tw_TransactionDetailLog>(this.detach_tw_TransactionDetailLogs));
            this._tw_ExternalPaymentProfile = default(EntityRef<tw_ExternalPaymentProfile>);
        }

        [Column(Storage="_TransactionDetailID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TransactionDetailID
        {
            get
            {
                return this._TransactionDetailID;
            }
            set
            {
                if ((this._TransactionDetailID != value))
                {
                    this.SendPropertyChanging();
                    this._TransactionDetailID = value;
                    this.SendPropertyChanged("TransactionDetailID");
                }
            }
        }

        [Column(Storage="_AuthorizedAmount", DbType="Money NOT NULL")]
        public decimal AuthorizedAmount
        {
            get
            {
                return this._AuthorizedAmount;
            }
            set
            {
                if ((this._AuthorizedAmount != value))
                {
                    this.SendPropertyChanging();
                    this._AuthorizedAmount = value;
                    this.SendPropertyChanged("AuthorizedAmount");
                }
            }
        }

        [Column(Storage="_SettledAmount", DbType="Money NOT NULL")]
        public decimal SettledAmount
        {
            get
            {
                return this._SettledAmount;
            }
            set
            {
                if ((this._SettledAmount != value))
                {
                    this.SendPropertyChanging();
                    this._SettledAmount = value;
                    this.SendPropertyChanged("SettledAmount");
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

        [Column(Storage="_ExternalTransactionID", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string ExternalTransactionID
        {
            get
            {
                return this._ExternalTransactionID;
            }
            set
            {
                if ((this._ExternalTransactionID != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalTransactionID = value;
                    this.SendPropertyChanged("ExternalTransactionID");
                }
            }
        }

        [Column(Storage="_ExternalReferenceTransactionID", DbType="NVarChar(100)")]
        public string ExternalReferenceTransactionID
        {
            get
            {
                return this._ExternalReferenceTransactionID;
            }
            set
            {
                if ((this._ExternalReferenceTransactionID != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalReferenceTransactionID = value;
                    this.SendPropertyChanged("ExternalReferenceTransactionID");
                }
            }
        }

        [Column(Storage="_ExternalReferenceTransactionDetailID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ExternalReferenceTransactionDetailID
        {
            get
            {
                return this._ExternalReferenceTransactionDetailID;
            }
            set
            {
                if ((this._ExternalReferenceTransactionDetailID != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalReferenceTransactionDetailID = value;
                    this.SendPropertyChanged("ExternalReferenceTransactionDetailID");
                }
            }
        }

        [Column(Storage="_ExternalTransactionType", DbType="NVarChar(100)")]
        public string ExternalTransactionType
        {
            get
            {
                return this._ExternalTransactionType;
            }
            set
            {
                if ((this._ExternalTransactionType != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalTransactionType = value;
                    this.SendPropertyChanged("ExternalTransactionType");
                }
            }
        }

        [Column(Storage="_ExternalAccountName", DbType="NVarChar(100)")]
        public string ExternalAccountName
        {
            get
            {
                return this._ExternalAccountName;
            }
            set
            {
                if ((this._ExternalAccountName != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalAccountName = value;
                    this.SendPropertyChanged("ExternalAccountName");
                }
            }
        }

        [Column(Storage="_TransactionType", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string TransactionType
        {
            get
            {
                return this._TransactionType;
            }
            set
            {
                if ((this._TransactionType != value))
                {
                    this.SendPropertyChanging();
                    this._TransactionType = value;
                    this.SendPropertyChanged("TransactionType");
                }
            }
        }

        [Column(Storage="_SubmitDateTime", DbType="DateTime NOT NULL")]
        public System.DateTime SubmitDateTime
        {
            get
            {
                return this._SubmitDateTime;
            }
            set
            {
                if ((this._SubmitDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._SubmitDateTime = value;
                    this.SendPropertyChanged("SubmitDateTime");
                }
            }
        }

        [Column(Storage="_ResponseCode", DbType="NVarChar(50)")]
        public string ResponseCode
        {
            get
            {
                return this._ResponseCode;
            }
            set
            {
                if ((this._ResponseCode != value))
                {
                    this.SendPropertyChanging();
                    this._ResponseCode = value;
                    this.SendPropertyChanged("ResponseCode");
                }
            }
        }

        [Column(Storage="_AuthCode", DbType="NVarChar(50)")]
        public string AuthCode
        {
            get
            {
                return this._AuthCode;
            }
            set
            {
                if ((this._AuthCode != value))
                {
                    this.SendPropertyChanging();
                    this._AuthCode = value;
                    this.SendPropertyChanged("AuthCode");
                }
            }
        }

        [Column(Storage="_AVSResponse", DbType="NVarChar(10)")]
        public string AVSResponse
        {
            get
            {
                return this._AVSResponse;
            }
            set
            {
                if ((this._AVSResponse != value))
                {
                    this.SendPropertyChanging();
                    this._AVSResponse = value;
                    this.SendPropertyChanged("AVSResponse");
                }
            }
        }

        [Column(Storage="_CardCodeResponse", DbType="NVarChar(10)")]
        public string CardCodeResponse
        {
            get
            {
                return this._CardCodeResponse;
            }
            set
            {
                if ((this._CardCodeResponse != value))
                {
                    this.SendPropertyChanging();
                    this._CardCodeResponse = value;
                    this.SendPropertyChanged("CardCodeResponse");
                }
            }
        }

        [Column(Storage="_CAVVResponse", DbType="NVarChar(10)")]
        public string CAVVResponse
        {
            get
            {
                return this._CAVVResponse;
            }
            set
            {
                if ((this._CAVVResponse != value))
                {
                    this.SendPropertyChanging();
                    this._CAVVResponse = value;
                    this.SendPropertyChanged("CAVVResponse");
                }
            }
        }

        [Column(Storage="_InvoiceNumber", DbType="NVarChar(50)")]
        public string InvoiceNumber
        {
            get
            {
                return this._InvoiceNumber;
            }
            set
            {
                if ((this._InvoiceNumber != value))
                {
                    this.SendPropertyChanging();
                    this._InvoiceNumber = value;
                    this.SendPropertyChanged("InvoiceNumber");
                }
            }
        }

        [Column(Storage="_RawDetails", DbType="NVarChar(MAX)")]
        public string RawDetails
        {
            get
            {
                return this._RawDetails;
            }
            set
            {
                if ((this._RawDetails != value))
                {
                    this.SendPropertyChanging();
                    this._RawDetails = value;
                    this.SendPropertyChanged("RawDetails");
                }
            }
        }

        [Column(Storage="_ExternalPaymentBatchID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ExternalPaymentBatchID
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

        [Column(Storage="_ExternalPaymentProfileID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ExternalPaymentProfileID
        {
            get
            {
                return this._ExternalPaymentProfileID;
            }
            set
            {
                if ((this._ExternalPaymentProfileID != value))
                {
                    if (this._tw_ExternalPaymentProfile.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ExternalPaymentProfileID = value;
                    this.SendPropertyChanged("ExternalPaymentProfileID");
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

        [Column(Storage="_Debris", DbType="Bit NOT NULL")]
        public bool Debris
        {
            get
            {
                return this._Debris;
            }
            set
            {
                if ((this._Debris != value))
                {
                    this.SendPropertyChanging();
                    this._Debris = value;
                    this.SendPropertyChanged("Debris");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TransactionDetail_tw_TransactionDetailLog", Storage="_tw_TransactionDetailLogs", ThisKey="TransactionDetailID", OtherKey="TransactionDetailID")]
        public EntitySet<tw_TransactionDetailLog> tw_TransactionDetailLogs
        {
            get
            {
                return this._tw_TransactionDetailLogs;
            }
            set
            {
                this._tw_TransactionDetailLogs.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalPaymentProfile_tw_TransactionDetail", Storage="_tw_ExternalPaymentProfile", ThisKey="ExternalPaymentProfileID", OtherKey="ExternalPaymentProfileID", IsForeignKey=true)]
        public tw_ExternalPaymentProfile tw_ExternalPaymentProfile
        {
            get
            {
                return this._tw_ExternalPaymentProfile.Entity;
            }
            set
            {
                tw_ExternalPaymentProfile previousValue = this._tw_ExternalPaymentProfile.Entity;
                if (((previousValue != value)
                            || (this._tw_ExternalPaymentProfile.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ExternalPaymentProfile.Entity = null;
                        previousValue.tw_TransactionDetails.Remove(this);
                    }
                    this._tw_ExternalPaymentProfile.Entity = value;
                    if ((value != null))
                    {
                        value.tw_TransactionDetails.Add(this);
                        this._ExternalPaymentProfileID = value.ExternalPaymentProfileID;
                    }
                    else
                    {
                        this._ExternalPaymentProfileID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_ExternalPaymentProfile");
                }
            }
        }

        private void attach_tw_TransactionDetailLogs(tw_TransactionDetailLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_TransactionDetail = this;
        }

        private void detach_tw_TransactionDetailLogs(tw_TransactionDetailLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_TransactionDetail = null;
        }
    }
}
