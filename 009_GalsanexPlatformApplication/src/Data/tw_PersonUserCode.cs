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
    /// Maps to dbo.tw_PersonUserCode, the row that PersonUserCode reads and writes; one column for each
    /// DataField property of PersonUserCode.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PersonUserCode")]
    public partial class tw_PersonUserCode : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PersonUserCodeID;

        private System.Guid _PersonID;

        private System.Nullable<System.Guid> _UserID;

        private string _UserCode;

        private System.Nullable<System.DateTime> _RedeemedOn;

        private System.DateTime _Expiration;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_User> _tw_User;

        private EntityRef<tw_Person> _tw_Person;

        public tw_PersonUserCode()
        {
            this._tw_User = default(EntityRef<tw_User>);
            this._tw_Person = default(EntityRef<tw_Person>);
        }

        [Column(Storage="_PersonUserCodeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PersonUserCodeID
        {
            get
            {
                return this._PersonUserCodeID;
            }
            set
            {
                if ((this._PersonUserCodeID != value))
                {
                    this.SendPropertyChanging();
                    this._PersonUserCodeID = value;
                    this.SendPropertyChanged("PersonUserCodeID");
                }
            }
        }

        [Column(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid PersonID
        {
            get
            {
                return this._PersonID;
            }
            set
            {
                if ((this._PersonID != value))
                {
                    if (this._tw_Person.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PersonID = value;
                    this.SendPropertyChanged("PersonID");
                }
            }
        }

        [Column(Storage="_UserID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> UserID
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

        [Column(Storage="_UserCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string UserCode
        {
            get
            {
                return this._UserCode;
            }
            set
            {
                if ((this._UserCode != value))
                {
                    this.SendPropertyChanging();
                    this._UserCode = value;
                    this.SendPropertyChanged("UserCode");
                }
            }
        }

        [Column(Storage="_RedeemedOn", DbType="DateTime")]
        public System.Nullable<System.DateTime> RedeemedOn
        {
            get
            {
                return this._RedeemedOn;
            }
            set
            {
                if ((this._RedeemedOn != value))
                {
                    this.SendPropertyChanging();
                    this._RedeemedOn = value;
                    this.SendPropertyChanged("RedeemedOn");
                }
            }
        }

        [Column(Storage="_Expiration", DbType="DateTime NOT NULL")]
        public System.DateTime Expiration
        {
            get
            {
                return this._Expiration;
            }
            set
            {
                if ((this._Expiration != value))
                {
                    this.SendPropertyChanging();
                    this._Expiration = value;
                    this.SendPropertyChanged("Expiration");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_PersonUserCode", Storage="_tw_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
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
                        previousValue.tw_PersonUserCodes.Remove(this);
                    }
                    this._tw_User.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PersonUserCodes.Add(this);
                        this._UserID = value.UserID;
                    }
                    else
                    {
                        this._UserID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_User");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_PersonUserCode", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
        public tw_Person tw_Person
        {
            get
            {
                return this._tw_Person.Entity;
            }
            set
            {
                tw_Person previousValue = this._tw_Person.Entity;
                if (((previousValue != value)
                            || (this._tw_Person.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Person.Entity = null;
                        previousValue.tw_PersonUserCodes.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PersonUserCodes.Add(this);
                        this._PersonID = value.PersonID;
                    }
                    else
                    {
                        this._PersonID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Person");
                }
            }
        }
    }
}
