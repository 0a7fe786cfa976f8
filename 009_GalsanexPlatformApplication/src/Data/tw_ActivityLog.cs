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
    /// Maps to dbo.tw_ActivityLog, the row that ActivityLog reads and writes; one column for each
    /// DataField property of ActivityLog.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ActivityLog")]
    public partial class tw_ActivityLog : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ActivityLogID;

        private System.Nullable<System.Guid> _UserID;

        private System.Nullable<System.Guid> _HistoryLogID;

        private System.Nullable<System.Guid> _SystemAlertID;

        private System.DateTime _OccurredOn;

        private string _Origin;

        private string _ActivityType;

        private string _InformationJSON;

        private string _IPAddress;

        private bool _Reviewed;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_User> _tw_User;

        public tw_ActivityLog()
        {
            this._tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage="_ActivityLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ActivityLogID
        {
            get
            {
                return this._ActivityLogID;
            }
            set
            {
                if ((this._ActivityLogID != value))
                {
                    this.SendPropertyChanging();
                    this._ActivityLogID = value;
                    this.SendPropertyChanged("ActivityLogID");
                }
            }
        }

        [Column(Storage="_UserID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    if (this._tw_User.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
                }
            }
        }

        [Column(Storage="_HistoryLogID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> HistoryLogID
        {
            get
            {
                return this._HistoryLogID;
            }
            set
            {
                if ((this._HistoryLogID != value))
                {
                    this.SendPropertyChanging();
                    this._HistoryLogID = value;
                    this.SendPropertyChanged("HistoryLogID");
                }
            }
        }

        [Column(Storage="_SystemAlertID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> SystemAlertID
        {
            get
            {
                return this._SystemAlertID;
            }
            set
            {
                if ((this._SystemAlertID != value))
                {
                    this.SendPropertyChanging();
                    this._SystemAlertID = value;
                    this.SendPropertyChanged("SystemAlertID");
                }
            }
        }

        [Column(Storage="_OccurredOn", DbType="DateTime NOT NULL")]
        public System.DateTime OccurredOn
        {
            get
            {
                return this._OccurredOn;
            }
            set
            {
                if ((this._OccurredOn != value))
                {
                    this.SendPropertyChanging();
                    this._OccurredOn = value;
                    this.SendPropertyChanged("OccurredOn");
                }
            }
        }

        [Column(Storage="_Origin", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Origin
        {
            get
            {
                return this._Origin;
            }
            set
            {
                if ((this._Origin != value))
                {
                    this.SendPropertyChanging();
                    this._Origin = value;
                    this.SendPropertyChanged("Origin");
                }
            }
        }

        [Column(Storage="_ActivityType", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string ActivityType
        {
            get
            {
                return this._ActivityType;
            }
            set
            {
                if ((this._ActivityType != value))
                {
                    this.SendPropertyChanging();
                    this._ActivityType = value;
                    this.SendPropertyChanged("ActivityType");
                }
            }
        }

        [Column(Storage="_InformationJSON", DbType="NVarChar(MAX)")]
        public string InformationJSON
        {
            get
            {
                return this._InformationJSON;
            }
            set
            {
                if ((this._InformationJSON != value))
                {
                    this.SendPropertyChanging();
                    this._InformationJSON = value;
                    this.SendPropertyChanged("InformationJSON");
                }
            }
        }

        [Column(Storage="_IPAddress", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string IPAddress
        {
            get
            {
                return this._IPAddress;
            }
            set
            {
                if ((this._IPAddress != value))
                {
                    this.SendPropertyChanging();
                    this._IPAddress = value;
                    this.SendPropertyChanged("IPAddress");
                }
            }
        }

        [Column(Storage="_Reviewed", DbType="Bit NOT NULL")]
        public bool Reviewed
        {
            get
            {
                return this._Reviewed;
            }
            set
            {
                if ((this._Reviewed != value))
                {
                    this.SendPropertyChanging();
                    this._Reviewed = value;
                    this.SendPropertyChanged("Reviewed");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_ActivityLog", Storage="_tw_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
        public tw_User tw_User
        {
            get
            {
                return this._tw_User.Entity;
            }
            set
            {
                tw_User previousValue = this._tw_User.Entity;
                if (((previousValue != value)
                            || (this._tw_User.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_User.Entity = null;
                        previousValue.tw_ActivityLogs.Remove(this);
                    }
                    this._tw_User.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ActivityLogs.Add(this);
                        this._UserID = value.UserID;
                    }
                    else
                    {
                        this._UserID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_User");
                }
            }
        }
    }
}
