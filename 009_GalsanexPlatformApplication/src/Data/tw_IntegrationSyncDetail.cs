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
    /// Maps to dbo.tw_IntegrationSyncDetail, the row that IntegrationSyncDetail reads and writes; one column for each
    /// DataField property of IntegrationSyncDetail.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_IntegrationSyncDetail")]
    public partial class tw_IntegrationSyncDetail : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _IntegrationSyncDetailID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private System.DateTime _OccurredAt;

        private string _Status;

        private string _StatusLog;

        private string _Notes;

        private string _Username;

        private string _OccurredVia;

        private string _OccurredViaNamespace;

        private string _OccurredViaVersion;

        private string _IPAddress;

        private bool _IsRolledBack;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_IntegrationSyncDetail()
        {
        }

        [Column(Storage="_IntegrationSyncDetailID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid IntegrationSyncDetailID
        {
            get
            {
                return this._IntegrationSyncDetailID;
            }
            set
            {
                if ((this._IntegrationSyncDetailID != value))
                {
                    this.SendPropertyChanging();
                    this._IntegrationSyncDetailID = value;
                    this.SendPropertyChanged("IntegrationSyncDetailID");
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

        [Column(Storage="_IsRolledBack", DbType="Bit NOT NULL")]
        public bool IsRolledBack
        {
            get
            {
                return this._IsRolledBack;
            }
            set
            {
                if ((this._IsRolledBack != value))
                {
                    this.SendPropertyChanging();
                    this._IsRolledBack = value;
                    this.SendPropertyChanged("IsRolledBack");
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
