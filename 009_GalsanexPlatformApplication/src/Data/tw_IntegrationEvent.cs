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
    /// Maps to dbo.tw_IntegrationEvent, the row that IntegrationEvent reads and writes; one column for each
    /// DataField property of IntegrationEvent.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_IntegrationEvent")]
    public partial class tw_IntegrationEvent : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _IntegrationEventID;

        private System.DateTime _OccurredAt;

        private string _Action;

        private string _Status;

        private string _StatusLog;

        private string _Notes;

        private string _Username;

        private string _OccurredVia;

        private string _OccurredViaNamespace;

        private string _OccurredViaVersion;

        private string _IPAddress;

        private bool _IsRollback;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_IntegrationEvent()
        {
        }

        [Column(Storage="_IntegrationEventID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid IntegrationEventID
        {
            get
            {
                return this._IntegrationEventID;
            }
            set
            {
                if ((this._IntegrationEventID != value))
                {
                    this.SendPropertyChanging();
                    this._IntegrationEventID = value;
                    this.SendPropertyChanged("IntegrationEventID");
                }
            }
        }

        [Column(Storage="_OccurredAt", DbType="DateTime NOT NULL")]
        public System.DateTime OccurredAt
        {
            get
            {
                return this._OccurredAt;
            }
            set
            {
                if ((this._OccurredAt != value))
                {
                    this.SendPropertyChanging();
                    this._OccurredAt = value;
                    this.SendPropertyChanged("OccurredAt");
                }
            }
        }

        [Column(Storage="_Action", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Action
        {
            get
            {
                return this._Action;
            }
            set
            {
                if ((this._Action != value))
                {
                    this.SendPropertyChanging();
                    this._Action = value;
                    this.SendPropertyChanged("Action");
                }
            }
        }

        [Column(Storage="_Status", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_StatusLog", DbType="NVarChar(MAX)")]
        public string StatusLog
        {
            get
            {
                return this._StatusLog;
            }
            set
            {
                if ((this._StatusLog != value))
                {
                    this.SendPropertyChanging();
                    this._StatusLog = value;
                    this.SendPropertyChanged("StatusLog");
                }
            }
        }

        [Column(Storage="_Notes", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_Username", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Username
        {
            get
            {
                return this._Username;
            }
            set
            {
                if ((this._Username != value))
                {
                    this.SendPropertyChanging();
                    this._Username = value;
                    this.SendPropertyChanged("Username");
                }
            }
        }

        [Column(Storage="_OccurredVia", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string OccurredVia
        {
            get
            {
                return this._OccurredVia;
            }
            set
            {
                if ((this._OccurredVia != value))
                {
                    this.SendPropertyChanging();
                    this._OccurredVia = value;
                    this.SendPropertyChanged("OccurredVia");
                }
            }
        }

        [Column(Storage="_OccurredViaNamespace", DbType="NVarChar(255)")]
        public string OccurredViaNamespace
        {
            get
            {
                return this._OccurredViaNamespace;
            }
            set
            {
                if ((this._OccurredViaNamespace != value))
                {
                    this.SendPropertyChanging();
                    this._OccurredViaNamespace = value;
                    this.SendPropertyChanged("OccurredViaNamespace");
                }
            }
        }

        [Column(Storage="_OccurredViaVersion", DbType="NVarChar(50)")]
        public string OccurredViaVersion
        {
            get
            {
                return this._OccurredViaVersion;
            }
            set
            {
                if ((this._OccurredViaVersion != value))
                {
                    this.SendPropertyChanging();
                    this._OccurredViaVersion = value;
                    this.SendPropertyChanged("OccurredViaVersion");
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

        [Column(Storage="_IsRollback", DbType="Bit NOT NULL")]
        public bool IsRollback
        {
            get
            {
                return this._IsRollback;
            }
            set
            {
                if ((this._IsRollback != value))
                {
                    this.SendPropertyChanging();
                    this._IsRollback = value;
                    this.SendPropertyChanged("IsRollback");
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
