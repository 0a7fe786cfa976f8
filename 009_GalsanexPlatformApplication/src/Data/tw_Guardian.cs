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
    /// Maps to dbo.tw_Guardian, the row that Guardian reads and writes; one column for each
    /// DataField property of Guardian.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Guardian")]
    public partial class tw_Guardian : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _GuardianID;

        private System.Guid _PersonID;

        private System.Guid _GuardianOfPersonID;

        private bool _LegalGuardian;

        private System.Guid _ApplicationRoleTypeID;

        private bool _Active;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Person> _tw_Person;

        private EntityRef<tw_Person> _tw_Person1;

        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_Guardian()
        {
            this._tw_Person = default(EntityRef<tw_Person>);
            this._tw_Person1 = default(EntityRef<tw_Person>);
            this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        [Column(Storage="_GuardianID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid GuardianID
        {
            get
            {
                return this._GuardianID;
            }
            set
            {
                if ((this._GuardianID != value))
                {
                    this.SendPropertyChanging();
                    this._GuardianID = value;
                    this.SendPropertyChanged("GuardianID");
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

        [Column(Storage="_GuardianOfPersonID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid GuardianOfPersonID
        {
            get
            {
                return this._GuardianOfPersonID;
            }
            set
            {
                if ((this._GuardianOfPersonID != value))
                {
                    if (this._tw_Person1.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._GuardianOfPersonID = value;
                    this.SendPropertyChanged("GuardianOfPersonID");
                }
            }
        }

        [Column(Storage="_LegalGuardian", DbType="Bit NOT NULL")]
        public bool LegalGuardian
        {
            get
            {
                return this._LegalGuardian;
            }
            set
            {
                if ((this._LegalGuardian != value))
                {
                    this.SendPropertyChanging();
                    this._LegalGuardian = value;
                    this.SendPropertyChanged("LegalGuardian");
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

        [Column(Storage="_Order", Name="[Order]", DbType="Int NOT NULL")]
        public int Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                if ((this._Order != value))
                {
                    this.SendPropertyChanging();
                    this._Order = value;
                    this.SendPropertyChanged("Order");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Guardian", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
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
                        previousValue.tw_Guardians.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Guardians.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Guardian1", Storage="_tw_Person1", ThisKey="GuardianOfPersonID", OtherKey="PersonID", IsForeignKey=true)]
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
                        previousValue.tw_Guardians1.Remove(this);
                    }
                    this._tw_Person1.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Guardians1.Add(this);
                        this._GuardianOfPersonID = value.PersonID;
                    }
                    else
                    {
                        this._GuardianOfPersonID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Person1");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Guardian", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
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
                        previousValue.tw_Guardians.Remove(this);
                    }
                    this._tw_ApplicationRoleType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Guardians.Add(this);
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
    }
}
