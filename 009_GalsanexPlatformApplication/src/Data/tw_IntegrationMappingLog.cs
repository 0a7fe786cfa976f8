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
    /// Maps to dbo.tw_IntegrationMappingLog, the row that IntegrationMappingLog reads and writes; one column for each
    /// DataField property of IntegrationMappingLog.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_IntegrationMappingLog")]
    public partial class tw_IntegrationMappingLog : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _IntegrationMappingLogID;

        private System.Guid _IntegrationMappingID;

        private System.Guid _IntegrationEventID;

        private string _Action;

        private string _Status;

        private string _Note;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_IntegrationMappingLog()
        {
        }

        [Column(Storage="_IntegrationMappingLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid IntegrationMappingLogID
        {
            get
            {
                return this._IntegrationMappingLogID;
            }
            set
            {
                if ((this._IntegrationMappingLogID != value))
                {
                    this.SendPropertyChanging();
                    this._IntegrationMappingLogID = value;
                    this.SendPropertyChanged("IntegrationMappingLogID");
                }
            }
        }

        [Column(Storage="_IntegrationMappingID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid IntegrationMappingID
        {
            get
            {
                return this._IntegrationMappingID;
            }
            set
            {
                if ((this._IntegrationMappingID != value))
                {
                    this.SendPropertyChanging();
                    this._IntegrationMappingID = value;
                    this.SendPropertyChanged("IntegrationMappingID");
                }
            }
        }

        [Column(Storage="_IntegrationEventID", DbType="UniqueIdentifier NOT NULL")]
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

        [Column(Storage="_Action", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Note", DbType="NVarChar(MAX)")]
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
    }
}
