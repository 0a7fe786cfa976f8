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
    /// Maps to dbo.tw_GradebookEntry, the row that GradebookEntry reads and writes; one column for each
    /// DataField property of GradebookEntry.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_GradebookEntry")]
    public partial class tw_GradebookEntry : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _GradebookEntryID;

        private System.Nullable<System.Guid> _GradebookCategoryID;

        private System.Guid _GradebookID;

        private System.Nullable<System.Guid> _CourseJoinAssessmentPeriodID;

        private string _Title;

        private string _Description;

        private string _GradingType;

        private string _Instructions;

        private bool _IsExtraCredit;

        private int _TotalPoints;

        private System.Nullable<System.DateTime> _DueDate;

        private System.Nullable<int> _OutOfTotalPoints;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_GradebookStudentProgressItemEntry> _tw_GradebookStudentProgressItemEntries;

        private EntitySet<tw_RegistrationJoinGradebookEntry> _tw_RegistrationJoinGradebookEntries;

        private EntityRef<tw_Gradebook> _tw_Gradebook;

        private EntityRef<tw_CourseJoinAssessmentPeriod> _tw_CourseJoinAssessmentPeriod;

        public tw_GradebookEntry()
        {
            this._tw_GradebookStudentProgressItemEntries = new EntitySet<tw_GradebookStudentProgressItemEntry>(new Action<tw_GradebookStudentProgressItemEntry>(this.attach_tw_GradebookStudentProgressItemEntries), new Action<tw_GradebookStudentProgressItemEntry>(this.detach_tw_GradebookStudentProgressItemEntries));
            this._tw_RegistrationJoinGradebookEntries = new EntitySet<tw_RegistrationJoinGradebookEntry>(new Action<tw_RegistrationJoinGradebookEntry>(this.attach_tw_RegistrationJoinGradebookEntries), new Action<tw_RegistrationJoinGradebookEntry>(this.detach_tw_RegistrationJoinGradebookEntries));
            this._tw_Gradebook = default(EntityRef<tw_Gradebook>);
            this._tw_CourseJoinAssessmentPeriod = default(EntityRef<tw_CourseJoinAssessmentPeriod>);
        }

        [Column(Storage="_GradebookEntryID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid GradebookEntryID
        {
            get
            {
                return this._GradebookEntryID;
            }
            set
            {
                if ((this._GradebookEntryID != value))
                {
                    this.SendPropertyChanging();
                    this._GradebookEntryID = value;
                    this.SendPropertyChanged("GradebookEntryID");
                }
            }
        }

        [Column(Storage="_GradebookCategoryID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> GradebookCategoryID
        {
            get
            {
                return this._GradebookCategoryID;
            }
            set
            {
                if ((this._GradebookCategoryID != value))
                {
                    this.SendPropertyChanging();
                    this._GradebookCategoryID = value;
                    this.SendPropertyChanged("GradebookCategoryID");
                }
            }
        }

        [Column(Storage="_GradebookID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid GradebookID
        {
            get
            {
                return this._GradebookID;
            }
            set
            {
                if ((this._GradebookID != value))
                {
                    if (this._tw_Gradebook.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._GradebookID = value;
                    this.SendPropertyChanged("GradebookID");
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

        [Column(Storage="_Description", DbType="NVarChar(MAX)")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        [Column(Storage="_GradingType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string GradingType
        {
            get
            {
                return this._GradingType;
            }
            set
            {
                if ((this._GradingType != value))
                {
                    this.SendPropertyChanging();
                    this._GradingType = value;
                    this.SendPropertyChanged("GradingType");
                }
            }
        }

        [Column(Storage="_Instructions", DbType="NVarChar(MAX)")]
        public string Instructions
        {
            get
            {
                return this._Instructions;
            }
            set
            {
                if ((this._Instructions != value))
                {
                    this.SendPropertyChanging();
                    this._Instructions = value;
                    this.SendPropertyChanged("Instructions");
                }
            }
        }

        [Column(Storage="_IsExtraCredit", DbType="Bit NOT NULL")]
        public bool IsExtraCredit
        {
            get
            {
                return this._IsExtraCredit;
            }
            set
            {
                if ((this._IsExtraCredit != value))
                {
                    this.SendPropertyChanging();
                    this._IsExtraCredit = value;
                    this.SendPropertyChanged("IsExtraCredit");
                }
            }
        }

        [Column(Storage="_TotalPoints", DbType="Int NOT NULL")]
        public int TotalPoints
        {
            get
            {
                return this._TotalPoints;
            }
            set
            {
                if ((this._TotalPoints != value))
                {
                    this.SendPropertyChanging();
                    this._TotalPoints = value;
                    this.SendPropertyChanged("TotalPoints");
                }
            }
        }

        [Column(Storage="_DueDate", DbType="DateTime")]
        public System.Nullable<System.DateTime> DueDate
        {
            get
            {
                return this._DueDate;
            }
            set
            {
                if ((this._DueDate != value))
                {
                    this.SendPropertyChanging();
                    this._DueDate = value;
                    this.SendPropertyChanged("DueDate");
                }
            }
        }

        [Column(Storage="_OutOfTotalPoints", DbType="Int")]
        public System.Nullable<int> OutOfTotalPoints
        {
            get
            {
                return this._OutOfTotalPoints;
            }
            set
            {
                if ((this._OutOfTotalPoints != value))
                {
                    this.SendPropertyChanging();
                    this._OutOfTotalPoints = value;
                    this.SendPropertyChanged("OutOfTotalPoints");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookEntry_tw_GradebookStudentProgressItemEntry", Storage="_tw_GradebookStudentProgressItemEntries", ThisKey="GradebookEntryID", OtherKey="GradebookEntryID")]
        public EntitySet<tw_GradebookStudentProgressItemEntry> tw_GradebookStudentProgressItemEntries
        {
            get
            {
                return this._tw_GradebookStudentProgressItemEntries;
            }
            set
            {
                this._tw_GradebookStudentProgressItemEntries.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_GradebookEntry_tw_RegistrationJoinGradebookEntry", Storage="_tw_RegistrationJoinGradebookEntries", ThisKey="GradebookEntryID", OtherKey="GradebookEntryID")]
        public EntitySet<tw_RegistrationJoinGradebookEntry> tw_RegistrationJoinGradebookEntries
        {
            get
            {
                return this._tw_RegistrationJoinGradebookEntries;
            }
            set
            {
                this._tw_RegistrationJoinGradebookEntries.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Gradebook_tw_GradebookEntry", Storage="_tw_Gradebook", ThisKey="GradebookID", OtherKey="GradebookID", IsForeignKey=true)]
        public tw_Gradebook tw_Gradebook
        {
            get
            {
                return this._tw_Gradebook.Entity;
            }
            set
            {
                tw_Gradebook previousValue = this._tw_Gradebook.Entity;
                if (((previousValue != value)
                            || (this._tw_Gradebook.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Gradebook.Entity = null;
                        previousValue.tw_GradebookEntries.Remove(this);
                    }
                    this._tw_Gradebook.Entity = value;
                    if ((value != null))
                    {
                        value.tw_GradebookEntries.Add(this);
                        this._GradebookID = value.GradebookID;
                    }
                    else
                    {
                        this._GradebookID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Gradebook");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseJoinAssessmentPeriod_tw_GradebookEntry", Storage="_tw_CourseJoinAssessmentPeriod", ThisKey="CourseJoinAssessmentPeriodID", OtherKey="CourseJoinAssessmentPeriodID", IsForeignKey=true)]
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
                        previousValue.tw_GradebookEntries.Remove(this);
                    }
                    this._tw_CourseJoinAssessmentPeriod.Entity = value;
                    if ((value != null))
                    {
                        value.tw_GradebookEntries.Add(this);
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

        private void attach_tw_GradebookStudentProgressItemEntries(tw_GradebookStudentProgressItemEntry entity)
        {
            this.SendPropertyChanging();
            entity.tw_GradebookEntry = this;
        }

        private void detach_tw_GradebookStudentProgressItemEntries(tw_GradebookStudentProgressItemEntry entity)
        {
            this.SendPropertyChanging();
            entity.tw_GradebookEntry = null;
        }

        private void attach_tw_RegistrationJoinGradebookEntries(tw_RegistrationJoinGradebookEntry entity)
        {
            this.SendPropertyChanging();
            entity.tw_GradebookEntry = this;
        }

        private void detach_tw_RegistrationJoinGradebookEntries(tw_RegistrationJoinGradebookEntry entity)
        {
            this.SendPropertyChanging();
            entity.tw_GradebookEntry = null;
        }
    }
}
