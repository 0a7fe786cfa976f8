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
    /// Maps to dbo.tw_IntegrationMapping, the row that IntegrationMapping reads and writes; one column for each
    /// DataField property of IntegrationMapping.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_IntegrationMapping")]
    public partial class tw_IntegrationMapping : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _IntegrationMappingID;

        private string _IntegrationCode;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _Namespace;

        private string _Key;

        private string _Value;

        private System.Nullable<int> _Type;

        private bool _DisableSync;

        private string _ExternalTimestamp;

        private System.Nullable<int> _ExternalTimestampType;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private string _Title;

        public tw_IntegrationMapping()
        {
        }

        [Column(Storage="_IntegrationMappingID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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

        [Column(Storage="_Key", Name="[Key]", DbType="NVarChar(512)")]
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

        [Column(Storage="_Value", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_Type", DbType="Int")]
        public System.Nullable<int> Type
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

        [Column(Storage="_DisableSync", DbType="Bit NOT NULL")]
        public bool DisableSync
        {
            get
            {
                return this._DisableSync;
            }
            set
            {
                if ((this._DisableSync != value))
                {
                    this.SendPropertyChanging();
                    this._DisableSync = value;
                    this.SendPropertyChanged("DisableSync");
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

        [Column(Storage="_Title", DbType="NVarChar(150)")]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if ((this._Title != value))
                {
                    this.SendPropertyChanging();
                    this._Title = value;
                    this.SendPropertyChanged("Title");
                }
            }
        }
    }
}
