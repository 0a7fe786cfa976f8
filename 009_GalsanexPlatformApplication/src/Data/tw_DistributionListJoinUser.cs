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
    /// Maps to dbo.tw_DistributionListJoinUser, the row that DistributionListJoinUser reads and writes; one column for each
    /// DataField property of DistributionListJoinUser.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DistributionListJoinUser")]
    public partial class tw_DistributionListJoinUser : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DistributionListJoinUserID;

        private System.Guid _DistributionListID;

        private System.Guid _UserID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_User> _tw_User;

        public tw_DistributionListJoinUser()
        {
            this._tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage="_DistributionListJoinUserID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DistributionListJoinUserID
        {
            get
            {
                return this._DistributionListJoinUserID;
            }
            set
            {
                if ((this._DistributionListJoinUserID != value))
                {
                    this.SendPropertyChanging();
                    this._DistributionListJoinUserID = value;
                    this.SendPropertyChanged("DistributionListJoinUserID");
                }
            }
        }

        [Column(Storage="_DistributionListID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DistributionListID
        {
            get
            {
                return this._DistributionListID;
            }
            set
            {
                if ((this._DistributionListID != value))
                {
                    this.SendPropertyChanging();
                    this._DistributionListID = value;
                    this.SendPropertyChanged("DistributionListID");
                }
            }
        }

        [Column(Storage="_UserID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    if (this._tw_User.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_DistributionListJoinUser", Storage="_tw_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
        public tw_User tw_User
        {
            get
            {
                return this._tw_User.Entity;
            }
            set
            {
                tw_User previousValue = this._tw_User.Entity;
                if (((previousValue != value)
                            || (this._tw_User.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_User.Entity = null;
                        previousValue.tw_DistributionListJoinUsers.Remove(this);
                    }
                    this._tw_User.Entity = value;
                    if ((value != null))
                    {
                        value.tw_DistributionListJoinUsers.Add(this);
                        this._UserID = value.UserID;
                    }
                    else
                    {
                        this._UserID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_User");
                }
            }
        }
    }
}
