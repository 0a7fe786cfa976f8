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
    /// Maps to dbo.tw_OutsideAssessment, the row that OutsideAssessment reads and writes; one column for each
    /// DataField property of OutsideAssessment.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_OutsideAssessment")]
    public partial class tw_OutsideAssessment : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _OutsideAssessmentID;

        private System.Guid _OutsideCourseID;

        private System.Guid _OutsideTermID;

        private string _AssessmentDisplay;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_CoreRequirementAreaJoinOutsideCourse> _tw_CoreRequirementAreaJoinOutsideCourses;

        private EntityRef<tw_OutsideCourse> _tw_OutsideCourse;

        public tw_OutsideAssessment()
        {
            this._tw_CoreRequirementAreaJoinOutsideCourses = new EntitySet<tw_CoreRequirementAreaJoinOutsideCourse>(new Action<tw_CoreRequirementAreaJoinOutsideCourse>(this.attach_tw_CoreRequirementAreaJoinOutsideCourses), new Action<tw_CoreRequirementAreaJoinOutsideCourse>(this.detach_tw_CoreRequirementAreaJoinOutsideCourses));
            this._tw_OutsideCourse = default(EntityRef<tw_OutsideCourse>);
        }

        [Column(Storage="_OutsideAssessmentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid OutsideAssessmentID
        {
            get
            {
                return this._OutsideAssessmentID;
            }
            set
            {
                if ((this._OutsideAssessmentID != value))
                {
                    this.SendPropertyChanging();
                    this._OutsideAssessmentID = value;
                    this.SendPropertyChanged("OutsideAssessmentID");
                }
            }
        }

        [Column(Storage="_OutsideCourseID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid OutsideCourseID
        {
            get
            {
                return this._OutsideCourseID;
            }
            set
            {
                if ((this._OutsideCourseID != value))
                {
                    if (this._tw_OutsideCourse.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._OutsideCourseID = value;
                    this.SendPropertyChanged("OutsideCourseID");
                }
            }
        }

        [Column(Storage="_OutsideTermID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid OutsideTermID
        {
            get
            {
                return this._OutsideTermID;
            }
            set
            {
                if ((this._OutsideTermID != value))
                {
                    this.SendPropertyChanging();
                    this._OutsideTermID = value;
                    this.SendPropertyChanged("OutsideTermID");
                }
            }
        }

        [Column(Storage="_AssessmentDisplay", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
        public string AssessmentDisplay
        {
            get
            {
                return this._AssessmentDisplay;
            }
            set
            {
                if ((this._AssessmentDisplay != value))
                {
                    this.SendPropertyChanging();
                    this._AssessmentDisplay = value;
                    this.SendPropertyChanged("AssessmentDisplay");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_OutsideAssessment_tw_CoreRequirementAreaJoinOutsideCourse", Storage="_tw_CoreRequirementAreaJoinOutsideCourses", ThisKey="OutsideAssessmentID", OtherKey="OutsideAssessmentID")]
        public EntitySet<tw_CoreRequirementAreaJoinOutsideCourse> tw_CoreRequirementAreaJoinOutsideCourses
        {
            get
            {
                return this._tw_CoreRequirementAreaJoinOutsideCourses;
            }
            set
            {
                this._tw_CoreRequirementAreaJoinOutsideCourses.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_OutsideCourse_tw_OutsideAssessment", Storage="_tw_OutsideCourse", ThisKey="OutsideCourseID", OtherKey="OutsideCourseID", IsForeignKey=true)]
        public tw_OutsideCourse tw_OutsideCourse
        {
            get
            {
                return this._tw_OutsideCourse.Entity;
            }
            set
            {
                tw_OutsideCourse previousValue = this._tw_OutsideCourse.Entity;
                if (((previousValue != value)
                            || (this._tw_OutsideCourse.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_OutsideCourse.Entity = null;
                        previousValue.tw_OutsideAssessments.Remove(this);
                    }
                    this._tw_OutsideCourse.Entity = value;
                    if ((value != null))
                    {
                        value.tw_OutsideAssessments.Add(this);
                        this._OutsideCourseID = value.OutsideCourseID;
                    }
                    else
                    {
                        this._OutsideCourseID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_OutsideCourse");
                }
            }
        }

        private void attach_tw_CoreRequirementAreaJoinOutsideCourses(tw_CoreRequirementAreaJoinOutsideCourse entity)
        {
            this.SendPropertyChanging();
            entity.tw_OutsideAssessment = this;
        }

        private void detach_tw_CoreRequirementAreaJoinOutsideCourses(tw_CoreRequirementAreaJoinOutsideCourse entity)
        {
            this.SendPropertyChanging();
            entity.tw_OutsideAssessment = null;
        }
    }
}
