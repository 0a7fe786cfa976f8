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
    /// Maps to dbo.tw_Permission, the row that Permission reads and writes; one column for each
    /// DataField property of Permission.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Permission")]
    public partial class tw_Permission : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PermissionID;

        private System.Guid _PermissionableID;

        private string _PermissionCode;

        private string _FriendlyName;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_Permission()
        {
        }

        [Column(Storage="_PermissionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PermissionID
        {
            get
            {
                return this._PermissionID;
            }
            set
            {
                if ((this._PermissionID != value))
                {
                    this.SendPropertyChanging();
                    this._PermissionID = value;
                    this.SendPropertyChanged("PermissionID");
                }
            }
        }

        [Column(Storage="_PermissionableID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid PermissionableID
        {
            get
            {
                return this._PermissionableID;
            }
            set
            {
                if ((this._PermissionableID != value))
                {
                    this.SendPropertyChanging();
                    this._PermissionableID = value;
                    this.SendPropertyChanged("PermissionableID");
                }
            }
        }

        [Column(Storage="_PermissionCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string PermissionCode
        {
            get
            {
                return this._PermissionCode;
            }
            set
            {
                if ((this._PermissionCode != value))
                {
                    this.SendPropertyChanging();
                    this._PermissionCode = value;
                    this.SendPropertyChanged("PermissionCode");
                }
            }
        }

        [Column(Storage="_FriendlyName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string FriendlyName
        {
            get
            {
                return this._FriendlyName;
            }
            set
            {
                if ((this._FriendlyName != value))
                {
                    this.SendPropertyChanging();
                    this._FriendlyName = value;
                    this.SendPropertyChanged("FriendlyName");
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
