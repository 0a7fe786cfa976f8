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
    /// Maps to dbo.tw_GradebookStudentProgress, the row that GradebookStudentProgress reads and writes; one column for each
    /// DataField property of GradebookStudentProgress.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_GradebookStudentProgress")]
    public partial class tw_GradebookStudentProgress : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _GradebookStudentProgressID;

        private System.Guid _CourseID;

        private System.Nullable<System.Guid> _CourseJoinAssessmentPeriodID;

        private string _Title;

        private bool _ReleaseToParents;

        private string _AsOfDate;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_GradebookStudentProgressCategory> _tw_GradebookStudentProgressCategories;

        private EntitySet<tw_GradebookStudentProgressItem> _tw_GradebookStudentProgressItems;

        private EntityRef<tw_CourseJoinAssessmentPeriod> _tw_CourseJoinAssessmentPeriod;

        private EntityRef<tw_Course> _tw_Course;

        public tw_GradebookStudentProgress()
        {
            this._tw_GradebookStudentProgressCategories = new EntitySet<tw_GradebookStudentProgressCategory>(new Action<tw_GradebookStudentProgressCategory>(this.attach_tw_GradebookStudentProgressCategories), new Action<tw_GradebookStudentProgressCategory>(this.detach_tw_GradebookStudentProgressCategories));
            this._tw_GradebookStudentProgressItems = new EntitySet<tw_GradebookStudentProgressItem>(new Action<tw_GradebookStudentProgressItem>(this.attach_tw_GradebookStudentProgressItems), new Action<tw_GradebookStudentProgressItem>(this.detach_tw_GradebookStudentProgressItems));
            this._tw_CourseJoinAssessmentPeriod = default(EntityRef<tw_CourseJoinAssessmentPeriod>);
            this._tw_Course = default(EntityRef<tw_Course>);
        }

        [Column(Storage="_GradebookStudentProgressID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid GradebookStudentProgressID
        {
            get
            {
                return this._GradebookStudentProgressID;
            }
            set
            {
                if ((this._GradebookStudentProgressID != value))
                {
                    this.SendPropertyChanging();
                    this._GradebookStudentProgressID = value;
                    this.SendPropertyChanged("GradebookStudentProgressID");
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

        [Column(Storage="_CourseJoinAssessmentPeriodID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> CourseJoinAssessmentPeriodID
        {
            get
            {
                return this._CourseJoinAssessmentPeriodID;
            }
            set
            {
                if ((this._CourseJoinAssessmentPeriodID != value))
                {
                    if (this._tw_CourseJoinAssessmentPeriod.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CourseJoinAssessmentPeriodID = value;
                    this.SendPropertyChanged("CourseJoinAssessmentPeriodID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_ReleaseToParents", DbType="Bit NOT NULL")]
        public bool ReleaseToParents
        {
            get
            {
                return this._ReleaseToParents;
            }
            set
            {
                if ((this._ReleaseToParents != value))
                {
                    this.SendPropertyChanging();
                    this._ReleaseToParents = value;
                    this.SendPropertyChanged("ReleaseToParents");
                }
            }
        }

        [Column(Storage="_AsOfDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string AsOfDate
        {
            get
            {
                return this._AsOfDate;
            }
            set
            {
                if ((this._AsOfDate != value))
                {
                    this.SendPropertyChanging();
                    this._AsOfDate = value;
                    this.SendPropertyChanged("AsOfDate");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookStudentProgress_tw_GradebookStudentProgressCategory", Storage="_tw_GradebookStudentProgressCategories", ThisKey="GradebookStudentProgressID", OtherKey="GradebookStudentProgressID")]
        public EntitySet<tw_GradebookStudentProgressCategory> tw_GradebookStudentProgressCategories
        {
            get
            {
                return this._tw_GradebookStudentProgressCategories;
            }
            set
            {
                this._tw_GradebookStudentProgressCategories.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookStudentProgress_tw_GradebookStudentProgressItem", Storage="_tw_GradebookStudentProgressItems", ThisKey="GradebookStudentProgressID", OtherKey="GradebookStudentProgressID")]
        public EntitySet<tw_GradebookStudentProgressItem> tw_GradebookStudentProgressItems
        {
            get
            {
                return this._tw_GradebookStudentProgressItems;
            }
            set
            {
                this._tw_GradebookStudentProgressItems.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseJoinAssessmentPeriod_tw_GradebookStudentProgress", Storage="_tw_CourseJoinAssessmentPeriod", ThisKey="CourseJoinAssessmentPeriodID", OtherKey="CourseJoinAssessmentPeriodID", IsForeignKey=true)]
        public tw_CourseJoinAssessmentPeriod tw_CourseJoinAssessmentPeriod
        {
            get
            {
                return this._tw_CourseJoinAssessmentPeriod.Entity;
            }
            set
            {
                tw_CourseJoinAssessmentPeriod previousValue = this._tw_CourseJoinAssessmentPeriod.Entity;
                if (((previousValue != value)
                            || (this._tw_CourseJoinAssessmentPeriod.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_CourseJoinAssessmentPeriod.Entity = null;
                        previousValue.tw_GradebookStudentProgresses.Remove(this);
                    }
                    this._tw_CourseJoinAssessmentPeriod.Entity = value;
                    if ((value != null))
                    {
                        value.tw_GradebookStudentProgresses.Add(this);
                        this._CourseJoinAssessmentPeriodID = value.CourseJoinAssessmentPeriodID;
                    }
                    else
                    {
                        this._CourseJoinAssessmentPeriodID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_CourseJoinAssessmentPeriod");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_GradebookStudentProgress", Storage="_tw_Course", ThisKey="CourseID", OtherKey="CourseID", IsForeignKey=true)]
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
                        previousValue.tw_GradebookStudentProgresses.Remove(this);
                    }
                    this._tw_Course.Entity = value;
                    if ((value != null))
                    {
                        value.tw_GradebookStudentProgresses.Add(this);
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

        private void attach_tw_GradebookStudentProgressCategories(tw_GradebookStudentProgressCategory entity)
        {
            this.SendPropertyChanging();
            entity.tw_GradebookStudentProgress = this;
        }

        private void detach_tw_GradebookStudentProgressCategories(tw_GradebookStudentProgressCategory entity)
        {
            this.SendPropertyChanging();
            entity.tw_GradebookStudentProgress = null;
        }

        private void attach_tw_GradebookStudentProgressItems(tw_GradebookStudentProgressItem entity)
        {
            this.SendPropertyChanging();
            entity.tw_GradebookStudentProgress = this;
        }

        private void detach_tw_GradebookStudentProgressItems(tw_GradebookStudentProgressItem entity)
        {
            this.SendPropertyChanging();
            entity.tw_GradebookStudentProgress = null;
        }
    }
}
