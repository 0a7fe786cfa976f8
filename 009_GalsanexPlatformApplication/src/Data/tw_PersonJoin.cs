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
    /// Maps to dbo.tw_PersonJoin, the row that PersonJoin reads and writes; one column for each
    /// DataField property of PersonJoin.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PersonJoin")]
    public partial class tw_PersonJoin : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PersonJoinID;

        private System.Guid _PersonID;

        private System.Guid _OtherPersonID;

        private System.Nullable<System.Guid> _RelativeTypeID;

        private bool _IsEmergency;

        private bool _IsGuardian;

        private bool _CanPickup;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Person> _tw_Person;

        private EntityRef<tw_Person> _tw_Person1;

        public tw_PersonJoin()
        {
            this._tw_Person = default(EntityRef<tw_Person>);
            this._tw_Person1 = default(EntityRef<tw_Person>);
        }

        [Column(Storage="_PersonJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PersonJoinID
        {
            get
            {
                return this._PersonJoinID;
            }
            set
            {
                if ((this._PersonJoinID != value))
                {
                    this.SendPropertyChanging();
                    this._PersonJoinID = value;
                    this.SendPropertyChanged("PersonJoinID");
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

        [Column(Storage="_OtherPersonID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid OtherPersonID
        {
            get
            {
                return this._OtherPersonID;
            }
            set
            {
                if ((this._OtherPersonID != value))
                {
                    if (this._tw_Person1.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._OtherPersonID = value;
                    this.SendPropertyChanged("OtherPersonID");
                }
            }
        }

        [Column(Storage="_RelativeTypeID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> RelativeTypeID
        {
            get
            {
                return this._RelativeTypeID;
            }
            set
            {
                if ((this._RelativeTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._RelativeTypeID = value;
                    this.SendPropertyChanged("RelativeTypeID");
                }
            }
        }

        [Column(Storage="_IsEmergency", DbType="Bit NOT NULL")]
        public bool IsEmergency
        {
            get
            {
                return this._IsEmergency;
            }
            set
            {
                if ((this._IsEmergency != value))
                {
                    this.SendPropertyChanging();
                    this._IsEmergency = value;
                    this.SendPropertyChanged("IsEmergency");
                }
            }
        }

        [Column(Storage="_IsGuardian", DbType="Bit NOT NULL")]
        public bool IsGuardian
        {
            get
            {
                return this._IsGuardian;
            }
            set
            {
                if ((this._IsGuardian != value))
                {
                    this.SendPropertyChanging();
                    this._IsGuardian = value;
                    this.SendPropertyChanged("IsGuardian");
                }
            }
        }

        [Column(Storage="_CanPickup", DbType="Bit NOT NULL")]
        public bool CanPickup
        {
            get
            {
                return this._CanPickup;
            }
            set
            {
                if ((this._CanPickup != value))
                {
                    this.SendPropertyChanging();
                    this._CanPickup = value;
                    this.SendPropertyChanged("CanPickup");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_PersonJoin", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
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
                        previousValue.tw_PersonJoins.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PersonJoins.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_PersonJoin1", Storage="_tw_Person1", ThisKey="OtherPersonID", OtherKey="PersonID", IsForeignKey=true)]
        public tw_Person tw_Person1
        {
            get
            {
                return this._tw_Person1.Entity;
            }
            set
            {
                tw_Person previousValue = this._tw_Person1.Entity;
                if (((previousValue != value)
                            || (this._tw_Person1.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Person1.Entity = null;
                        previousValue.tw_PersonJoins1.Remove(this);
                    }
                    this._tw_Person1.Entity = value;
                    if ((value != null))
                    {
                        value.tw_PersonJoins1.Add(this);
                        this._OtherPersonID = value.PersonID;
                    }
                    else
                    {
                        this._OtherPersonID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Person1");
                }
            }
        }
    }
}
