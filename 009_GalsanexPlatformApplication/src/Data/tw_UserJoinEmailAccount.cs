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
    /// Maps to dbo.tw_UserJoinEmailAccount, the row that UserJoinEmailAccount reads and writes; one column for each
    /// DataField property of UserJoinEmailAccount.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_UserJoinEmailAccount")]
    public partial class tw_UserJoinEmailAccount : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _UserJoinEmailAccountID;

        private System.Guid _UserID;

        private System.Guid _EmailAccountID;

        private bool _ReadOnly;

        private bool _Default;

        private bool _CanChangePassword;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_EmailAccount> _tw_EmailAccount;

        private EntityRef<tw_User> _tw_User;

        public tw_UserJoinEmailAccount()
        {
            this._tw_EmailAccount = default(EntityRef<tw_EmailAccount>);
            this._tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage="_UserJoinEmailAccountID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid UserJoinEmailAccountID
        {
            get
            {
                return this._UserJoinEmailAccountID;
            }
            set
            {
                if ((this._UserJoinEmailAccountID != value))
                {
                    this.SendPropertyChanging();
                    this._UserJoinEmailAccountID = value;
                    this.SendPropertyChanged("UserJoinEmailAccountID");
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

        [Column(Storage="_EmailAccountID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid EmailAccountID
        {
            get
            {
                return this._EmailAccountID;
            }
            set
            {
                if ((this._EmailAccountID != value))
                {
                    if (this._tw_EmailAccount.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._EmailAccountID = value;
                    this.SendPropertyChanged("EmailAccountID");
                }
            }
        }

        [Column(Storage="_ReadOnly", DbType="Bit NOT NULL")]
        public bool ReadOnly
        {
            get
            {
                return this._ReadOnly;
            }
            set
            {
                if ((this._ReadOnly != value))
                {
                    this.SendPropertyChanging();
                    this._ReadOnly = value;
                    this.SendPropertyChanged("ReadOnly");
                }
            }
        }

        [Column(Storage="_Default", Name="[Default]", DbType="Bit NOT NULL")]
        public bool Default
        {
            get
            {
                return this._Default;
            }
            set
            {
                if ((this._Default != value))
                {
                    this.SendPropertyChanging();
                    this._Default = value;
                    this.SendPropertyChanged("Default");
                }
            }
        }

        [Column(Storage="_CanChangePassword", DbType="Bit NOT NULL")]
        public bool CanChangePassword
        {
            get
            {
                return this._CanChangePassword;
            }
            set
            {
                if ((this._CanChangePassword != value))
                {
                    this.SendPropertyChanging();
                    this._CanChangePassword = value;
                    this.SendPropertyChanged("CanChangePassword");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_EmailAccount_tw_UserJoinEmailAccount", Storage="_tw_EmailAccount", ThisKey="EmailAccountID", OtherKey="EmailAccountID", IsForeignKey=true)]
        public tw_EmailAccount tw_EmailAccount
        {
            get
            {
                return this._tw_EmailAccount.Entity;
            }
            set
            {
                tw_EmailAccount previousValue = this._tw_EmailAccount.Entity;
                if (((previousValue != value)
                            || (this._tw_EmailAccount.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_EmailAccount.Entity = null;
                        previousValue.tw_UserJoinEmailAccounts.Remove(this);
                    }
                    this._tw_EmailAccount.Entity = value;
                    if ((value != null))
                    {
                        value.tw_UserJoinEmailAccounts.Add(this);
                        this._EmailAccountID = value.EmailAccountID;
                    }
                    else
                    {
                        this._EmailAccountID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_EmailAccount");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_UserJoinEmailAccount", Storage="_tw_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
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
                        previousValue.tw_UserJoinEmailAccounts.Remove(this);
                    }
                    this._tw_User.Entity = value;
                    if ((value != null))
                    {
                        value.tw_UserJoinEmailAccounts.Add(this);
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
