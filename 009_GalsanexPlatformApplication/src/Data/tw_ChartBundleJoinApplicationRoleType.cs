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
    /// Maps to dbo.tw_ChartBundleJoinApplicationRoleType, the row that ChartBundleJoinApplicationRoleType reads and writes; one column for each
    /// DataField property of ChartBundleJoinApplicationRoleType.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ChartBundleJoinApplicationRoleType")]
    public partial class tw_ChartBundleJoinApplicationRoleType : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ChartBundleJoinApplicationRoleTypeID;

        private System.Guid _ChartBundleID;

        private System.Guid _ApplicationRoleTypeID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        private EntityRef<tw_ChartBundle> _tw_ChartBundle;

        public tw_ChartBundleJoinApplicationRoleType()
        {
            this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
            this._tw_ChartBundle = default(EntityRef<tw_ChartBundle>);
        }

        [Column(Storage="_ChartBundleJoinApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ChartBundleJoinApplicationRoleTypeID
        {
            get
            {
                return this._ChartBundleJoinApplicationRoleTypeID;
            }
            set
            {
                if ((this._ChartBundleJoinApplicationRoleTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._ChartBundleJoinApplicationRoleTypeID = value;
                    this.SendPropertyChanged("ChartBundleJoinApplicationRoleTypeID");
                }
            }
        }

        [Column(Storage="_ChartBundleID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ChartBundleID
        {
            get
            {
                return this._ChartBundleID;
            }
            set
            {
                if ((this._ChartBundleID != value))
                {
                    if (this._tw_ChartBundle.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ChartBundleID = value;
                    this.SendPropertyChanged("ChartBundleID");
                }
            }
        }

        [Column(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ApplicationRoleTypeID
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_ChartBundleJoinApplicationRoleType", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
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
                        previousValue.tw_ChartBundleJoinApplicationRoleTypes.Remove(this);
                    }
                    this._tw_ApplicationRoleType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ChartBundleJoinApplicationRoleTypes.Add(this);
                        this._ApplicationRoleTypeID = value.ApplicationRoleTypeID;
                    }
                    else
                    {
                        this._ApplicationRoleTypeID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ChartBundle_tw_ChartBundleJoinApplicationRoleType", Storage="_tw_ChartBundle", ThisKey="ChartBundleID", OtherKey="ChartBundleID", IsForeignKey=true)]
        public tw_ChartBundle tw_ChartBundle
        {
            get
            {
                return this._tw_ChartBundle.Entity;
            }
            set
            {
                tw_ChartBundle previousValue = this._tw_ChartBundle.Entity;
                if (((previousValue != value)
                            || (this._tw_ChartBundle.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ChartBundle.Entity = null;
                        previousValue.tw_ChartBundleJoinApplicationRoleTypes.Remove(this);
                    }
                    this._tw_ChartBundle.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ChartBundleJoinApplicationRoleTypes.Add(this);
                        this._ChartBundleID = value.ChartBundleID;
                    }
                    else
                    {
                        this._ChartBundleID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ChartBundle");
                }
            }
        }
    }
}
