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
    /// Maps to dbo.tw_PermissionJoin, the row that PermissionJoin reads and writes; one column for each
    /// DataField property of PermissionJoin.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PermissionJoin")]
    public partial class tw_PermissionJoin : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PermissionJoinID;

        private string _ParentID;

        private System.Guid _PermissionID;

        private bool _Deny;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_PermissionJoin()
        {
        }

        [Column(Storage="_PermissionJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PermissionJoinID
        {
            get
            {
                return this._PermissionJoinID;
            }
            set
            {
                if ((this._PermissionJoinID != value))
                {
                    this.SendPropertyChanging();
                    this._PermissionJoinID = value;
                    this.SendPropertyChanged("PermissionJoinID");
                }
            }
        }

        [Column(Storage="_ParentID", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string ParentID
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

        [Column(Storage="_PermissionID", DbType="UniqueIdentifier NOT NULL")]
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

        [Column(Storage="_Deny", DbType="Bit NOT NULL")]
        public bool Deny
        {
            get
            {
                return this._Deny;
            }
            set
            {
                if ((this._Deny != value))
                {
                    this.SendPropertyChanging();
                    this._Deny = value;
                    this.SendPropertyChanged("Deny");
                }
            }
        }

        [Column(Storage="_Active", DbType="Bit NOT NULL")]
        public bool Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                if ((this._Active != value))
                {
                    this.SendPropertyChanging();
                    this._Active = value;
                    this.SendPropertyChanged("Active");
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
