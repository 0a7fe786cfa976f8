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
    /// Maps to dbo.tw_ClientData, the row that ClientData reads and writes; one column for each
    /// DataField property of ClientData.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ClientData")]
    public partial class tw_ClientData : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ClientDataID;

        private System.Guid _ClientID;

        private string _Name;

        private System.Guid _DefaultEventAlarmGroupID;

        private System.Guid _DefaultTaskAlarmGroupID;

        private string _LicenseKey;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_ClientData()
        {
        }

        [Column(Storage="_ClientDataID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ClientDataID
        {
            get
            {
                return this._ClientDataID;
            }
            set
            {
                if ((this._ClientDataID != value))
                {
                    this.SendPropertyChanging();
                    this._ClientDataID = value;
                    this.SendPropertyChanged("ClientDataID");
                }
            }
        }

        [Column(Storage="_ClientID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ClientID
        {
            get
            {
                return this._ClientID;
            }
            set
            {
                if ((this._ClientID != value))
                {
                    this.SendPropertyChanging();
                    this._ClientID = value;
                    this.SendPropertyChanged("ClientID");
                }
            }
        }

        [Column(Storage="_Name", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if ((this._Name != value))
                {
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                }
            }
        }

        [Column(Storage="_DefaultEventAlarmGroupID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DefaultEventAlarmGroupID
        {
            get
            {
                return this._DefaultEventAlarmGroupID;
            }
            set
            {
                if ((this._DefaultEventAlarmGroupID != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultEventAlarmGroupID = value;
                    this.SendPropertyChanged("DefaultEventAlarmGroupID");
                }
            }
        }

        [Column(Storage="_DefaultTaskAlarmGroupID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DefaultTaskAlarmGroupID
        {
            get
            {
                return this._DefaultTaskAlarmGroupID;
            }
            set
            {
                if ((this._DefaultTaskAlarmGroupID != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultTaskAlarmGroupID = value;
                    this.SendPropertyChanged("DefaultTaskAlarmGroupID");
                }
            }
        }

        [Column(Storage="_LicenseKey", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
        public string LicenseKey
        {
            get
            {
                return this._LicenseKey;
            }
            set
            {
                if ((this._LicenseKey != value))
                {
                    this.SendPropertyChanging();
                    this._LicenseKey = value;
                    this.SendPropertyChanged("LicenseKey");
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
