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
    /// Maps to dbo.tw_FamilyMember, the row that FamilyMember reads and writes; one column for each
    /// DataField property of FamilyMember.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_FamilyMember")]
    public partial class tw_FamilyMember : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _FamilyMemberID;

        private System.Guid _FamilyID;

        private System.Guid _PersonID;

        private bool _FinanciallyResponsible;

        private string _Role;

        private bool _Default;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Family> _tw_Family;

        private EntityRef<tw_Person> _tw_Person;

        public tw_FamilyMember()
        {
            this._tw_Family = default(EntityRef<tw_Family>);
            this._tw_Person = default(EntityRef<tw_Person>);
        }

        [Column(Storage="_FamilyMemberID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid FamilyMemberID
        {
            get
            {
                return this._FamilyMemberID;
            }
            set
            {
                if ((this._FamilyMemberID != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyMemberID = value;
                    this.SendPropertyChanged("FamilyMemberID");
                }
            }
        }

        [Column(Storage="_FamilyID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid FamilyID
        {
            get
            {
                return this._FamilyID;
            }
            set
            {
                if ((this._FamilyID != value))
                {
                    if (this._tw_Family.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FamilyID = value;
                    this.SendPropertyChanged("FamilyID");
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

        [Column(Storage="_FinanciallyResponsible", DbType="Bit NOT NULL")]
        public bool FinanciallyResponsible
        {
            get
            {
                return this._FinanciallyResponsible;
            }
            set
            {
                if ((this._FinanciallyResponsible != value))
                {
                    this.SendPropertyChanging();
                    this._FinanciallyResponsible = value;
                    this.SendPropertyChanged("FinanciallyResponsible");
                }
            }
        }

        [Column(Storage="_Role", Name="[Role]", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Role
        {
            get
            {
                return this._Role;
            }
            set
            {
                if ((this._Role != value))
                {
                    this.SendPropertyChanging();
                    this._Role = value;
                    this.SendPropertyChanged("Role");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Family_tw_FamilyMember", Storage="_tw_Family", ThisKey="FamilyID", OtherKey="FamilyID", IsForeignKey=true)]
        public tw_Family tw_Family
        {
            get
            {
                return this._tw_Family.Entity;
            }
            set
            {
                tw_Family previousValue = this._tw_Family.Entity;
                if (((previousValue != value)
                            || (this._tw_Family.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Family.Entity = null;
                        previousValue.tw_FamilyMembers.Remove(this);
                    }
                    this._tw_Family.Entity = value;
                    if ((value != null))
                    {
                        value.tw_FamilyMembers.Add(this);
                        this._FamilyID = value.FamilyID;
                    }
                    else
                    {
                        this._FamilyID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Family");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_FamilyMember", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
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
                        previousValue.tw_FamilyMembers.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_FamilyMembers.Add(this);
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
