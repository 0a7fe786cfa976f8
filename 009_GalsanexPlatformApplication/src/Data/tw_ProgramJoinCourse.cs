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
    /// Maps to dbo.tw_ProgramJoinCourse, the row that ProgramJoinCourse reads and writes; one column for each
    /// DataField property of ProgramJoinCourse.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ProgramJoinCourse")]
    public partial class tw_ProgramJoinCourse : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ProgramJoinCourseID;

        private System.Guid _ProgramID;

        private System.Guid _CourseID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Program> _tw_Program;

        private EntityRef<tw_Course> _tw_Course;

        public tw_ProgramJoinCourse()
        {
            this._tw_Program = default(EntityRef<tw_Program>);
            this._tw_Course = default(EntityRef<tw_Course>);
        }

        [Column(Storage="_ProgramJoinCourseID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ProgramJoinCourseID
        {
            get
            {
                return this._ProgramJoinCourseID;
            }
            set
            {
                if ((this._ProgramJoinCourseID != value))
                {
                    this.SendPropertyChanging();
                    this._ProgramJoinCourseID = value;
                    this.SendPropertyChanged("ProgramJoinCourseID");
                }
            }
        }

        [Column(Storage="_ProgramID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ProgramID
        {
            get
            {
                return this._ProgramID;
            }
            set
            {
                if ((this._ProgramID != value))
                {
                    if (this._tw_Program.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ProgramID = value;
                    this.SendPropertyChanged("ProgramID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_ProgramJoinCourse", Storage="_tw_Program", ThisKey="ProgramID", OtherKey="ProgramID", IsForeignKey=true)]
        public tw_Program tw_Program
        {
            get
            {
                return this._tw_Program.Entity;
            }
            set
            {
                tw_Program previousValue = this._tw_Program.Entity;
                if (((previousValue != value)
                            || (this._tw_Program.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Program.Entity = null;
                        previousValue.tw_ProgramJoinCourses.Remove(this);
                    }
                    this._tw_Program.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ProgramJoinCourses.Add(this);
                        this._ProgramID = value.ProgramID;
                    }
                    else
                    {
                        this._ProgramID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Program");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_ProgramJoinCourse", Storage="_tw_Course", ThisKey="CourseID", OtherKey="CourseID", IsForeignKey=true)]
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
                        previousValue.tw_ProgramJoinCourses.Remove(this);
                    }
                    this._tw_Course.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ProgramJoinCourses.Add(this);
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
