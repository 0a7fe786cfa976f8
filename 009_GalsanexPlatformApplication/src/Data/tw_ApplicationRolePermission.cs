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
    /// Maps to dbo.tw_ApplicationRolePermission, the row that ApplicationRolePermission reads and writes; one column for each
    /// DataField property of ApplicationRolePermission.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ApplicationRolePermission")]
    public partial class tw_ApplicationRolePermission : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ApplicationRolePermissionID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _ApplicationPermissionCode;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_ApplicationRolePermission()
        {
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_ApplicationRolePermissionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ApplicationRolePermissionID
        {
            get
            {
                return this._ApplicationRolePermissionID;
            }
            set
            {
                if ((this._ApplicationRolePermissionID != value))
                {
                    this.SendPropertyChanging();
                    this._ApplicationRolePermissionID = value;
                    this.SendPropertyChanged("ApplicationRolePermissionID");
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
                    if (this._tw_SystemClass.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
                }
            }
        }

        [Column(Storage="_ApplicationPermissionCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string ApplicationPermissionCode
        {
            get
            {
                return this._ApplicationPermissionCode;
            }
            set
            {
                if ((this._ApplicationPermissionCode != value))
                {
                    this.SendPropertyChanging();
                    this._ApplicationPermissionCode = value;
                    this.SendPropertyChanged("ApplicationPermissionCode");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_ApplicationRolePermission", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
        public tw_SystemClass tw_SystemClass
        {
            get
            {
                return this._tw_SystemClass.Entity;
            }
            set
            {
                tw_SystemClass previousValue = this._tw_SystemClass.Entity;
                if (((previousValue != value)
                            || (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_SystemClass.Entity = null;
                        previousValue.tw_ApplicationRolePermissions.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ApplicationRolePermissions.Add(this);
                        this._ParentSystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        this._ParentSystemClassID = default(int);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }
    }
}
