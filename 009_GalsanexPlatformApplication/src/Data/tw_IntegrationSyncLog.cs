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
    /// Maps to dbo.tw_IntegrationSyncLog, the row that IntegrationSyncLog reads and writes; one column for each
    /// DataField property of IntegrationSyncLog.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_IntegrationSyncLog")]
    public partial class tw_IntegrationSyncLog : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _IntegrationSyncLogID;

        private string _IntegrationCode;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_IntegrationSyncLog()
        {
        }

        [Column(Storage="_IntegrationSyncLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid IntegrationSyncLogID
        {
            get
            {
                return this._IntegrationSyncLogID;
            }
            set
            {
                if ((this._IntegrationSyncLogID != value))
                {
                    this.SendPropertyChanging();
                    this._IntegrationSyncLogID = value;
                    this.SendPropertyChanged("IntegrationSyncLogID");
                }
            }
        }

        [Column(Storage="_IntegrationCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string IntegrationCode
        {
            get
            {
                return this._IntegrationCode;
            }
            set
            {
                if ((this._IntegrationCode != value))
                {
                    this.SendPropertyChanging();
                    this._IntegrationCode = value;
                    this.SendPropertyChanged("IntegrationCode");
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
