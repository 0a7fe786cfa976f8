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
    /// Maps to dbo.tw_ExternalPaymentProfileLog, the row that ExternalPaymentProfileLog reads and writes; one column for each
    /// DataField property of ExternalPaymentProfileLog.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExternalPaymentProfileLog")]
    public partial class tw_ExternalPaymentProfileLog : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ExternalPaymentProfileLogID;

        private System.Guid _ExternalPaymentProfileID;

        private string _Status;

        private bool _Error;

        private System.Nullable<System.Guid> _TransactionDetailID;

        private System.DateTime _LogDateTime;

        private bool _DoNotReport;

        private string _Notes;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfile;

        public tw_ExternalPaymentProfileLog()
        {
            this._tw_ExternalPaymentProfile = default(EntityRef<tw_ExternalPaymentProfile>);
        }

        [Column(Storage="_ExternalPaymentProfileLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ExternalPaymentProfileLogID
        {
            get
            {
                return this._ExternalPaymentProfileLogID;
            }
            set
            {
                if ((this._ExternalPaymentProfileLogID != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalPaymentProfileLogID = value;
                    this.SendPropertyChanged("ExternalPaymentProfileLogID");
                }
            }
        }

        [Column(Storage="_ExternalPaymentProfileID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ExternalPaymentProfileID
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

        [Column(Storage="_Status", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if ((this._Status != value))
                {
                    this.SendPropertyChanging();
                    this._Status = value;
                    this.SendPropertyChanged("Status");
                }
            }
        }

        [Column(Storage="_Error", DbType="Bit NOT NULL")]
        public bool Error
        {
            get
            {
                return this._Error;
            }
            set
            {
                if ((this._Error != value))
                {
                    this.SendPropertyChanging();
                    this._Error = value;
                    this.SendPropertyChanged("Error");
                }
            }
        }

        [Column(Storage="_TransactionDetailID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> TransactionDetailID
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

        [Column(Storage="_DoNotReport", DbType="Bit NOT NULL")]
        public bool DoNotReport
        {
            get
            {
                return this._DoNotReport;
            }
            set
            {
                if ((this._DoNotReport != value))
                {
                    this.SendPropertyChanging();
                    this._DoNotReport = value;
                    this.SendPropertyChanged("DoNotReport");
                }
            }
        }

        [Column(Storage="_Notes", DbType="NVarChar(600)")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalPaymentProfile_tw_ExternalPaymentProfileLog", Storage="_tw_ExternalPaymentProfile", ThisKey="ExternalPaymentProfileID", OtherKey="ExternalPaymentProfileID", IsForeignKey=true)]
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
                        previousValue.tw_ExternalPaymentProfileLogs.Remove(this);
                    }
                    this._tw_ExternalPaymentProfile.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ExternalPaymentProfileLogs.Add(this);
                        this._ExternalPaymentProfileID = value.ExternalPaymentProfileID;
                    }
                    else
                    {
                        this._ExternalPaymentProfileID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ExternalPaymentProfile");
                }
            }
        }
    }
}
