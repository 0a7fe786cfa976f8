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
    /// Maps to dbo.tw_Employee, the row that Employee reads and writes; one column for each
    /// DataField property of Employee.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Employee")]
    public partial class tw_Employee : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _EmployeeID;

        private System.Guid _PersonID;

        private System.Nullable<System.Guid> _EmailAddressID;

        private string _Title;

        private string _Position;

        private System.Guid _ApplicationRoleTypeID;

        private string _EmployeeIdentification;

        private bool _ShowInDirectory;

        private System.Nullable<System.DateTime> _StartDate;

        private System.Nullable<System.DateTime> _LeftDate;

        private string _LeftReason;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_EmailAddress> _tw_EmailAddress;

        private EntityRef<tw_Person> _tw_Person;

        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_Employee()
        {
            this._tw_EmailAddress = default(EntityRef<tw_EmailAddress>);
            this._tw_Person = default(EntityRef<tw_Person>);
            this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        [Column(Storage="_EmployeeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid EmployeeID
        {
            get
            {
                return this._EmployeeID;
            }
            set
            {
                if ((this._EmployeeID != value))
                {
                    this.SendPropertyChanging();
                    this._EmployeeID = value;
                    this.SendPropertyChanged("EmployeeID");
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

        [Column(Storage="_EmailAddressID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> EmailAddressID
        {
            get
            {
                return this._EmailAddressID;
            }
            set
            {
                if ((this._EmailAddressID != value))
                {
                    if (this._tw_EmailAddress.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._EmailAddressID = value;
                    this.SendPropertyChanged("EmailAddressID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(50)")]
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

        [Column(Storage="_Position", DbType="NVarChar(50)")]
        public string Position
        {
            get
            {
                return this._Position;
            }
            set
            {
                if ((this._Position != value))
                {
                    this.SendPropertyChanging();
                    this._Position = value;
                    this.SendPropertyChanged("Position");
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

        [Column(Storage="_EmployeeIdentification", DbType="NVarChar(50)")]
        public string EmployeeIdentification
        {
            get
            {
                return this._EmployeeIdentification;
            }
            set
            {
                if ((this._EmployeeIdentification != value))
                {
                    this.SendPropertyChanging();
                    this._EmployeeIdentification = value;
                    this.SendPropertyChanged("EmployeeIdentification");
                }
            }
        }

        [Column(Storage="_ShowInDirectory", DbType="Bit NOT NULL")]
        public bool ShowInDirectory
        {
            get
            {
                return this._ShowInDirectory;
            }
            set
            {
                if ((this._ShowInDirectory != value))
                {
                    this.SendPropertyChanging();
                    this._ShowInDirectory = value;
                    this.SendPropertyChanged("ShowInDirectory");
                }
            }
        }

        [Column(Storage="_StartDate", DbType="DateTime")]
        public System.Nullable<System.DateTime> StartDate
        {
            get
            {
                return this._StartDate;
            }
            set
            {
                if ((this._StartDate != value))
                {
                    this.SendPropertyChanging();
                    this._StartDate = value;
                    this.SendPropertyChanged("StartDate");
                }
            }
        }

        [Column(Storage="_LeftDate", DbType="DateTime")]
        public System.Nullable<System.DateTime> LeftDate
        {
            get
            {
                return this._LeftDate;
            }
            set
            {
                if ((this._LeftDate != value))
                {
                    this.SendPropertyChanging();
                    this._LeftDate = value;
                    this.SendPropertyChanged("LeftDate");
                }
            }
        }

        [Column(Storage="_LeftReason", DbType="NVarChar(1000)")]
        public string LeftReason
        {
            get
            {
                return this._LeftReason;
            }
            set
            {
                if ((this._LeftReason != value))
                {
                    this.SendPropertyChanging();
                    this._LeftReason = value;
                    this.SendPropertyChanged("LeftReason");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_EmailAddress_tw_Employee", Storage="_tw_EmailAddress", ThisKey="EmailAddressID", OtherKey="EmailAddressID", IsForeignKey=true)]
        public tw_EmailAddress tw_EmailAddress
        {
            get
            {
                return this._tw_EmailAddress.Entity;
            }
            set
            {
                tw_EmailAddress previousValue = this._tw_EmailAddress.Entity;
                if (((previousValue != value)
                            || (this._tw_EmailAddress.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_EmailAddress.Entity = null;
                        previousValue.tw_Employees.Remove(this);
                    }
                    this._tw_EmailAddress.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Employees.Add(this);
                        this._EmailAddressID = value.EmailAddressID;
                    }
                    else
                    {
                        this._EmailAddressID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_EmailAddress");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Employee", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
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
                        previousValue.tw_Employees.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Employees.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Employee", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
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
                        previousValue.tw_Employees.Remove(this);
                    }
                    this._tw_ApplicationRoleType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Employees.Add(this);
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
