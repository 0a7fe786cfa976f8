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
    /// Maps to dbo.tw_CourseJoinTeacher, the row that CourseJoinTeacher reads and writes; one column for each
    /// DataField property of CourseJoinTeacher.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CourseJoinTeacher")]
    public partial class tw_CourseJoinTeacher : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _CourseJoinTeacherID;

        private System.Guid _CourseID;

        private System.Guid _TeacherID;

        private System.Guid _ApplicationRoleTypeID;

        private bool _Default;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        private EntityRef<tw_Teacher> _tw_Teacher;

        private EntityRef<tw_Course> _tw_Course;

        public tw_CourseJoinTeacher()
        {
            this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
            this._tw_Teacher = default(EntityRef<tw_Teacher>);
            this._tw_Course = default(EntityRef<tw_Course>);
        }

        [Column(Storage="_CourseJoinTeacherID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid CourseJoinTeacherID
        {
            get
            {
                return this._CourseJoinTeacherID;
            }
            set
            {
                if ((this._CourseJoinTeacherID != value))
                {
                    this.SendPropertyChanging();
                    this._CourseJoinTeacherID = value;
                    this.SendPropertyChanged("CourseJoinTeacherID");
                }
            }
        }

        [Column(Storage="_CourseID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid CourseID
        {
            get
            {
                return this._CourseID;
            }
            set
            {
                if ((this._CourseID != value))
                {
                    if (this._tw_Course.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CourseID = value;
                    this.SendPropertyChanged("CourseID");
                }
            }
        }

        [Column(Storage="_TeacherID", DbType="UniqueIdentifier NOT NULL")]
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
                    if (this._tw_Teacher.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TeacherID = value;
                    this.SendPropertyChanged("TeacherID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_CourseJoinTeacher", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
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
                        previousValue.tw_CourseJoinTeachers.Remove(this);
                    }
                    this._tw_ApplicationRoleType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CourseJoinTeachers.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Teacher_tw_CourseJoinTeacher", Storage="_tw_Teacher", ThisKey="TeacherID", OtherKey="TeacherID", IsForeignKey=true)]
        public tw_Teacher tw_Teacher
        {
            get
            {
                return this._tw_Teacher.Entity;
            }
            set
            {
                tw_Teacher previousValue = this._tw_Teacher.Entity;
                if (((previousValue != value)
                            || (this._tw_Teacher.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Teacher.Entity = null;
                        previousValue.tw_CourseJoinTeachers.Remove(this);
                    }
                    this._tw_Teacher.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CourseJoinTeachers.Add(this);
                        this._TeacherID = value.TeacherID;
                    }
                    else
                    {
                        this._TeacherID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Teacher");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_CourseJoinTeacher", Storage="_tw_Course", ThisKey="CourseID", OtherKey="CourseID", IsForeignKey=true)]
        public tw_Course tw_Course
        {
            get
            {
                return this._tw_Course.Entity;
            }
            set
            {
                tw_Course previousValue = this._tw_Course.Entity;
                if (((previousValue != value)
                            || (this._tw_Course.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Course.Entity = null;
                        previousValue.tw_CourseJoinTeachers.Remove(this);
                    }
                    this._tw_Course.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CourseJoinTeachers.Add(this);
                        this._CourseID = value.CourseID;
                    }
                    else
                    {
                        this._CourseID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Course");
                }
            }
        }
    }
}
