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
    /// Maps to dbo.tw_Teacher, the row that Teacher reads and writes; one column for each
    /// DataField property of Teacher.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Teacher")]
    public partial class tw_Teacher : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _TeacherID;

        private System.Guid _PersonID;

        private System.Guid _ApplicationRoleTypeID;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_CourseTemplateJoinTeacher> _tw_CourseTemplateJoinTeachers;

        private EntitySet<tw_CourseJoinTeacher> _tw_CourseJoinTeachers;

        private EntityRef<tw_Person> _tw_Person;

        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_Teacher()
        {
            this._tw_CourseTemplateJoinTeachers = new EntitySet<tw_CourseTemplateJoinTeacher>(new Action<tw_CourseTemplateJoinTeacher>(this.attach_tw_CourseTemplateJoinTeachers), new Action<tw_CourseTemplateJoinTeacher>(this.detach_tw_CourseTemplateJoinTeachers));
            this._tw_CourseJoinTeachers = new EntitySet<tw_CourseJoinTeacher>(new Action<tw_CourseJoinTeacher>(this.attach_tw_CourseJoinTeachers), new Action<tw_CourseJoinTeacher>(this.detach_tw_CourseJoinTeachers));
            this._tw_Person = default(EntityRef<tw_Person>);
            this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        [Column(Storage="_TeacherID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TeacherID
        {
            get
            {
                return this._TeacherID;
            }
            set
            {
                if ((this._TeacherID != value))
                {
                    this.SendPropertyChanging();
                    this._TeacherID = value;
                    this.SendPropertyChanged("TeacherID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Teacher_tw_CourseTemplateJoinTeacher", Storage="_tw_CourseTemplateJoinTeachers", ThisKey="TeacherID", OtherKey="TeacherID")]
        public EntitySet<tw_CourseTemplateJoinTeacher> tw_CourseTemplateJoinTeachers
        {
            get
            {
                return this._tw_CourseTemplateJoinTeachers;
            }
            set
            {
                this._tw_CourseTemplateJoinTeachers.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Teacher_tw_CourseJoinTeacher", Storage="_tw_CourseJoinTeachers", ThisKey="TeacherID", OtherKey="TeacherID")]
        public EntitySet<tw_CourseJoinTeacher> tw_CourseJoinTeachers
        {
            get
            {
                return this._tw_CourseJoinTeachers;
            }
            set
            {
                this._tw_CourseJoinTeachers.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_Teacher", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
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
                        previousValue.tw_Teachers.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Teachers.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_Teacher", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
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
                        previousValue.tw_Teachers.Remove(this);
                    }
                    this._tw_ApplicationRoleType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Teachers.Add(this);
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

        private void attach_tw_CourseTemplateJoinTeachers(tw_CourseTemplateJoinTeacher entity)
        {
            this.SendPropertyChanging();
            entity.tw_Teacher = this;
        }

        private void detach_tw_CourseTemplateJoinTeachers(tw_CourseTemplateJoinTeacher entity)
        {
            this.SendPropertyChanging();
            entity.tw_Teacher = null;
        }

        private void attach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity)
        {
            this.SendPropertyChanging();
            entity.tw_Teacher = this;
        }

        private void detach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity)
        {
            this.SendPropertyChanging();
            entity.tw_Teacher = null;
        }
    }
}
