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
    /// Maps to dbo.tw_TransactionDetailLog, the row that TransactionDetailLog reads and writes; one column for each
    /// DataField property of TransactionDetailLog.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TransactionDetailLog")]
    public partial class tw_TransactionDetailLog : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _TransactionDetailLogID;

        private System.Guid _TransactionDetailID;

        private string _TransactionStatus;

        private System.DateTime _LogDateTime;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_TransactionDetail> _tw_TransactionDetail;

        public tw_TransactionDetailLog()
        {
            this._tw_TransactionDetail = default(EntityRef<tw_TransactionDetail>);
        }

        [Column(Storage="_TransactionDetailLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TransactionDetailLogID
        {
            get
            {
                return this._TransactionDetailLogID;
            }
            set
            {
                if ((this._TransactionDetailLogID != value))
                {
                    this.SendPropertyChanging();
                    this._TransactionDetailLogID = value;
                    this.SendPropertyChanged("TransactionDetailLogID");
                }
            }
        }

        [Column(Storage="_TransactionDetailID", DbType="UniqueIdentifier NOT NULL")]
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
                    if (this._tw_TransactionDetail.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TransactionDetailID = value;
                    this.SendPropertyChanged("TransactionDetailID");
                }
            }
        }

        [Column(Storage="_TransactionStatus", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string TransactionStatus
        {
            get
            {
                return this._TransactionStatus;
            }
            set
            {
                if ((this._TransactionStatus != value))
                {
                    this.SendPropertyChanging();
                    this._TransactionStatus = value;
                    this.SendPropertyChanged("TransactionStatus");
                }
            }
        }

        [Column(Storage="_LogDateTime", DbType="DateTime NOT NULL")]
        public System.DateTime LogDateTime
        {
            get
            {
                return this._LogDateTime;
            }
            set
            {
                if ((this._LogDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._LogDateTime = value;
                    this.SendPropertyChanged("LogDateTime");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TransactionDetail_tw_TransactionDetailLog", Storage="_tw_TransactionDetail", ThisKey="TransactionDetailID", OtherKey="TransactionDetailID", IsForeignKey=true)]
        public tw_TransactionDetail tw_TransactionDetail
        {
            get
            {
                return this._tw_TransactionDetail.Entity;
            }
            set
            {
                tw_TransactionDetail previousValue = this._tw_TransactionDetail.Entity;
                if (((previousValue != value)
                            || (this._tw_TransactionDetail.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_TransactionDetail.Entity = null;
                        previousValue.tw_TransactionDetailLogs.Remove(this);
                    }
                    this._tw_TransactionDetail.Entity = value;
                    if ((value != null))
                    {
                        value.tw_TransactionDetailLogs.Add(this);
                        this._TransactionDetailID = value.TransactionDetailID;
                    }
                    else
                    {
                        this._TransactionDetailID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_TransactionDetail");
                }
            }
        }
    }
}
