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
    /// Maps to dbo.tw_IntegrationData, the row that IntegrationData reads and writes; one column for each
    /// DataField property of IntegrationData.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_IntegrationData")]
    public partial class tw_IntegrationData : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _IntegrationDataID;

        private System.Guid _IntegrationSyncLogID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _Namespace;

        private string _Key;

        private string _Value;

        private int _Type;

        private string _ExternalTimestamp;

        private System.Nullable<int> _ExternalTimestampType;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_IntegrationData()
        {
        }

        [Column(Storage="_IntegrationDataID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid IntegrationDataID
        {
            get
            {
                return this._IntegrationDataID;
            }
            set
            {
                if ((this._IntegrationDataID != value))
                {
                    this.SendPropertyChanging();
                    this._IntegrationDataID = value;
                    this.SendPropertyChanged("IntegrationDataID");
                }
            }
        }

        [Column(Storage="_IntegrationSyncLogID", DbType="UniqueIdentifier NOT NULL")]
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

        [Column(Storage="_Namespace", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string Namespace
        {
            get
            {
                return this._Namespace;
            }
            set
            {
                if ((this._Namespace != value))
                {
                    this.SendPropertyChanging();
                    this._Namespace = value;
                    this.SendPropertyChanged("Namespace");
                }
            }
        }

        [Column(Storage="_Key", Name="[Key]", DbType="NVarChar(512) NOT NULL", CanBeNull=false)]
        public string Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                if ((this._Key != value))
                {
                    this.SendPropertyChanging();
                    this._Key = value;
                    this.SendPropertyChanged("Key");
                }
            }
        }

        [Column(Storage="_Value", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                if ((this._Value != value))
                {
                    this.SendPropertyChanging();
                    this._Value = value;
                    this.SendPropertyChanged("Value");
                }
            }
        }

        [Column(Storage="_Type", DbType="Int NOT NULL")]
        public int Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                if ((this._Type != value))
                {
                    this.SendPropertyChanging();
                    this._Type = value;
                    this.SendPropertyChanged("Type");
                }
            }
        }

        [Column(Storage="_ExternalTimestamp", DbType="NVarChar(150)")]
        public string ExternalTimestamp
        {
            get
            {
                return this._ExternalTimestamp;
            }
            set
            {
                if ((this._ExternalTimestamp != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalTimestamp = value;
                    this.SendPropertyChanged("ExternalTimestamp");
                }
            }
        }

        [Column(Storage="_ExternalTimestampType", DbType="Int")]
        public System.Nullable<int> ExternalTimestampType
        {
            get
            {
                return this._ExternalTimestampType;
            }
            set
            {
                if ((this._ExternalTimestampType != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalTimestampType = value;
                    this.SendPropertyChanged("ExternalTimestampType");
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
