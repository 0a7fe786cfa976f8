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
    /// Maps to dbo.tw_SubRole, the row that SubRole reads and writes; one column for each
    /// DataField property of SubRole.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_SubRole")]
    public partial class tw_SubRole : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _SubRoleID;

        private System.Guid _RoleID;

        private System.Nullable<System.Guid> _ApplicationRoleTypeID;

        private string _Title;

        private int _Priority;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_SubRole()
        {
            this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        [Column(Storage="_SubRoleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid SubRoleID
        {
            get
            {
                return this._SubRoleID;
            }
            set
            {
                if ((this._SubRoleID != value))
                {
                    this.SendPropertyChanging();
                    this._SubRoleID = value;
                    this.SendPropertyChanged("SubRoleID");
                }
            }
        }

        [Column(Storage="_RoleID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid RoleID
        {
            get
            {
                return this._RoleID;
            }
            set
            {
                if ((this._RoleID != value))
                {
                    this.SendPropertyChanging();
                    this._RoleID = value;
                    this.SendPropertyChanged("RoleID");
                }
            }
        }

        [Column(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ApplicationRoleTypeID
        {
            get
            {
                return this._ApplicationRoleTypeID;
            }
            set
            {
                if ((this._ApplicationRoleTypeID != value))
                {
                    if (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ApplicationRoleTypeID = value;
                    this.SendPropertyChanged("ApplicationRoleTypeID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Priority", DbType="Int NOT NULL")]
        public int Priority
        {
            get
            {
                return this._Priority;
            }
            set
            {
                if ((this._Priority != value))
                {
                    this.SendPropertyChanging();
                    this._Priority = value;
                    this.SendPropertyChanged("Priority");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_SubRole", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get
            {
                return this._tw_ApplicationRoleType.Entity;
            }
            set
            {
                tw_ApplicationRoleType previousValue = this._tw_ApplicationRoleType.Entity;
                if (((previousValue != value)
                            || (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ApplicationRoleType.Entity = null;
                        previousValue.tw_SubRoles.Remove(this);
                    }
                    this._tw_ApplicationRoleType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_SubRoles.Add(this);
                        this._ApplicationRoleTypeID = value.ApplicationRoleTypeID;
                    }
                    else
                    {
                        this._ApplicationRoleTypeID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }
    }
}
