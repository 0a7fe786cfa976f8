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
    /// Maps to dbo.tw_Course, the row that Course reads and writes; one column for each
    /// DataField property of Course.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Course")]
    public partial class tw_Course : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _CourseID;

        private System.Nullable<System.Guid> _CourseTemplateID;

        private System.Nullable<System.Guid> _TermID;

        private System.Nullable<System.Guid> _ProgramGroupID;

        private string _Title;

        private string _Description;

        private System.Nullable<System.Guid> _DepartmentID;

        private string _CourseNumber;

        private decimal _Credits;

        private bool _AutoRegister;

        private bool _OnTranscript;

        private bool _InGPA;

        private bool _IsHonors;

        private bool _OnReport;

        private bool _IgnoreOnSchedules;

        private bool _HideGradebook;

        private System.Nullable<decimal> _HoursOfInstruction;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private bool _InCollegeAdmissionGPA;

        private System.Nullable<System.Guid> _MasterCourseID;

        private string _AssessmentEntryType;

        private bool _IsBlock;

        private string _BlockBeginDate;

        private string _BlockEndDate;

        private System.Nullable<System.Guid> _AssessmentGroupID;

        private bool _IsWeighted;

        private bool _IsCollegePrep;

        private System.Nullable<System.Guid> _CourseProgramOfStudyID;

        private EntitySet<tw_CoreRequirementAreaJoinCourse> _tw_CoreRequirementAreaJoinCourses;

        private EntitySet<tw_BlockSchedule> _tw_BlockSchedules;

        private EntitySet<tw_Gradebook> _tw_Gradebooks;

        private EntitySet<tw_CourseJoinAssessmentPeriod> _tw_CourseJoinAssessmentPeriods;

        private EntitySet<tw_Registration> _tw_Registrations;

        private EntitySet<tw_CourseJoinTeacher> _tw_CourseJoinTeachers;

        private EntitySet<tw_ProgramJoinCourse> _tw_ProgramJoinCourses;

        private EntitySet<tw_GradebookStudentProgress> _tw_GradebookStudentProgresses;

        private EntityRef<tw_MasterCourse> _tw_MasterCourse;

        private EntityRef<tw_CourseTemplate> _tw_CourseTemplate;

        private EntityRef<tw_ProgramGroup> _tw_ProgramGroup;

        private EntityRef<tw_Term> _tw_Term;

        public tw_Course()
        {
            this._tw_CoreRequirementAreaJoinCourses = new EntitySet<tw_CoreRequirementAreaJoinCourse>(new Action<tw_CoreRequirementAreaJoinCourse>(this.attach_tw_CoreRequirementAreaJoinCourses), new Action<tw_CoreRequirementAreaJoinCourse>(this.detach_tw_CoreRequirementAreaJoinCourses));
            this._tw_BlockSchedules = new EntitySet<tw_BlockSchedule>(new Action<tw_BlockSchedule>(this.attach_tw_BlockSchedules), new Action<tw_BlockSchedule>(this.detach_tw_BlockSchedules));
            this._tw_Gradebooks = new EntitySet<tw_Gradebook>(new Action<tw_Gradebook>(this.attach_tw_Gradebooks), new Action<tw_Gradebook>(this.detach_tw_Gradebooks));
            this._tw_CourseJoinAssessmentPeriods = new EntitySet<tw_CourseJoinAssessmentPeriod>(new Action<tw_CourseJoinAssessmentPeriod>(this.attach_tw_CourseJoinAssessmentPeriods), new Action<tw_CourseJoinAssessmentPeriod>(this.detach_tw_CourseJoinAssessmentPeriods));
            this._tw_Registrations = new EntitySet<tw_Registration>(new Action<tw_Registration>(this.attach_tw_Registrations), new Action<tw_Registration>(this.detach_tw_Registrations));
            this._tw_CourseJoinTeachers = new EntitySet<tw_CourseJoinTeacher>(new Action<tw_CourseJoinTeacher>(this.attach_tw_CourseJoinTeachers), new Action<tw_CourseJoinTeacher>(this.detach_tw_CourseJoinTeachers));
            this._tw_ProgramJoinCourses = new EntitySet<tw_ProgramJoinCourse>(new Action<tw_ProgramJoinCourse>(this.attach_tw_ProgramJoinCourses), new Action<tw_ProgramJoinCourse>(this.detach_tw_ProgramJoinCourses));
            this._tw_GradebookStudentProgresses = new EntitySet<tw_GradebookStudentProgress>(new Action<tw_GradebookStudentProgress>(this.attach_tw_GradebookStudentProgresses), new Action<tw_GradebookStudentProgress>(this.detach_tw_GradebookStudentProgresses));
            this._tw_MasterCourse = default(EntityRef<tw_MasterCourse>);
            this._tw_CourseTemplate = default(EntityRef<tw_CourseTemplate>);
            this._tw_ProgramGroup = default(EntityRef<tw_ProgramGroup>);
            this._tw_Term = default(EntityRef<tw_Term>);
        }

        [Column(Storage="_CourseID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
                    this.SendPropertyChanging();
                    this._CourseID = value;
                    this.SendPropertyChanged("CourseID");
                }
            }
        }

        [Column(Storage="_CourseTemplateID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> CourseTemplateID
        {
            get
            {
                return this._CourseTemplateID;
            }
            set
            {
                if ((this._CourseTemplateID != value))
                {
                    if (this._tw_CourseTemplate.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CourseTemplateID = value;
                    this.SendPropertyChanged("CourseTemplateID");
                }
            }
        }

        [Column(Storage="_TermID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> TermID
        {
            get
            {
                return this._TermID;
            }
            set
            {
                if ((this._TermID != value))
                {
                    if (this._tw_Term.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TermID = value;
                    this.SendPropertyChanged("TermID");
                }
            }
        }

        [Column(Storage="_ProgramGroupID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ProgramGroupID
        {
            get
            {
                return this._ProgramGroupID;
            }
            set
            {
                if ((this._ProgramGroupID != value))
                {
                    if (this._tw_ProgramGroup.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ProgramGroupID = value;
                    this.SendPropertyChanged("ProgramGroupID");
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

        [Column(Storage="_DepartmentID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> DepartmentID
        {
            get
            {
                return this._DepartmentID;
            }
            set
            {
                if ((this._DepartmentID != value))
                {
                    this.SendPropertyChanging();
                    this._DepartmentID = value;
                    this.SendPropertyChanged("DepartmentID");
                }
            }
        }

        [Column(Storage="_CourseNumber", DbType="NVarChar(50)")]
        public string CourseNumber
        {
            get
            {
                return this._CourseNumber;
            }
            set
            {
                if ((this._CourseNumber != value))
                {
                    this.SendPropertyChanging();
                    this._CourseNumber = value;
                    this.SendPropertyChanged("CourseNumber");
                }
            }
        }

        [Column(Storage="_Credits", DbType="Money NOT NULL")]
        public decimal Credits
        {
            get
            {
                return this._Credits;
            }
            set
            {
                if ((this._Credits != value))
                {
                    this.SendPropertyChanging();
                    this._Credits = value;
                    this.SendPropertyChanged("Credits");
                }
            }
        }

        [Column(Storage="_AutoRegister", DbType="Bit NOT NULL")]
        public bool AutoRegister
        {
            get
            {
                return this._AutoRegister;
            }
            set
            {
                if ((this._AutoRegister != value))
                {
                    this.SendPropertyChanging();
                    this._AutoRegister = value;
                    this.SendPropertyChanged("AutoRegister");
                }
            }
        }

        [Column(Storage="_OnTranscript", DbType="Bit NOT NULL")]
        public bool OnTranscript
        {
            get
            {
                return this._OnTranscript;
            }
            set
            {
                if ((this._OnTranscript != value))
                {
                    this.SendPropertyChanging();
                    this._OnTranscript = value;
                    this.SendPropertyChanged("OnTranscript");
                }
            }
        }

        [Column(Storage="_InGPA", DbType="Bit NOT NULL")]
        public bool InGPA
        {
            get
            {
                return this._InGPA;
            }
            set
            {
                if ((this._InGPA != value))
                {
                    this.SendPropertyChanging();
                    this._InGPA = value;
                    this.SendPropertyChanged("InGPA");
                }
            }
        }

        [Column(Storage="_IsHonors", DbType="Bit NOT NULL")]
        public bool IsHonors
        {
            get
            {
                return this._IsHonors;
            }
            set
            {
                if ((this._IsHonors != value))
                {
                    this.SendPropertyChanging();
                    this._IsHonors = value;
                    this.SendPropertyChanged("IsHonors");
                }
            }
        }

        [Column(Storage="_OnReport", DbType="Bit NOT NULL")]
        public bool OnReport
        {
            get
            {
                return this._OnReport;
            }
            set
            {
                if ((this._OnReport != value))
                {
                    this.SendPropertyChanging();
                    this._OnReport = value;
                    this.SendPropertyChanged("OnReport");
                }
            }
        }

        [Column(Storage="_IgnoreOnSchedules", DbType="Bit NOT NULL")]
        public bool IgnoreOnSchedules
        {
            get
            {
                return this._IgnoreOnSchedules;
            }
            set
            {
                if ((this._IgnoreOnSchedules != value))
                {
                    this.SendPropertyChanging();
                    this._IgnoreOnSchedules = value;
                    this.SendPropertyChanged("IgnoreOnSchedules");
                }
            }
        }

        [Column(Storage="_HideGradebook", DbType="Bit NOT NULL")]
        public bool HideGradebook
        {
            get
            {
                return this._HideGradebook;
            }
            set
            {
                if ((this._HideGradebook != value))
                {
                    this.SendPropertyChanging();
                    this._HideGradebook = value;
                    this.SendPropertyChanged("HideGradebook");
                }
            }
        }

        [Column(Storage="_HoursOfInstruction", DbType="Decimal(9,4)")]
        public System.Nullable<decimal> HoursOfInstruction
        {
            get
            {
                return this._HoursOfInstruction;
            }
            set
            {
                if ((this._HoursOfInstruction != value))
                {
                    this.SendPropertyChanging();
                    this._HoursOfInstruction = value;
                    this.SendPropertyChanged("HoursOfInstruction");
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

        [Column(Storage="_InCollegeAdmissionGPA", DbType="Bit NOT NULL")]
        public bool InCollegeAdmissionGPA
        {
            get
            {
                return this._InCollegeAdmissionGPA;
            }
            set
            {
                if ((this._InCollegeAdmissionGPA != value))
                {
                    this.SendPropertyChanging();
                    this._InCollegeAdmissionGPA = value;
                    this.SendPropertyChanged("InCollegeAdmissionGPA");
                }
            }
        }

        [Column(Storage="_MasterCourseID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> MasterCourseID
        {
            get
            {
                return this._MasterCourseID;
            }
            set
            {
                if ((this._MasterCourseID != value))
                {
                    if (this._tw_MasterCourse.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._MasterCourseID = value;
                    this.SendPropertyChanged("MasterCourseID");
                }
            }
        }

        [Column(Storage="_AssessmentEntryType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string AssessmentEntryType
        {
            get
            {
                return this._AssessmentEntryType;
            }
            set
            {
                if ((this._AssessmentEntryType != value))
                {
                    this.SendPropertyChanging();
                    this._AssessmentEntryType = value;
                    this.SendPropertyChanged("AssessmentEntryType");
                }
            }
        }

        [Column(Storage="_IsBlock", DbType="Bit NOT NULL")]
        public bool IsBlock
        {
            get
            {
                return this._IsBlock;
            }
            set
            {
                if ((this._IsBlock != value))
                {
                    this.SendPropertyChanging();
                    this._IsBlock = value;
                    this.SendPropertyChanged("IsBlock");
                }
            }
        }

        [Column(Storage="_BlockBeginDate", DbType="NVarChar(20)")]
        public string BlockBeginDate
        {
            get
            {
                return this._BlockBeginDate;
            }
            set
            {
                if ((this._BlockBeginDate != value))
                {
                    this.SendPropertyChanging();
                    this._BlockBeginDate = value;
                    this.SendPropertyChanged("BlockBeginDate");
                }
            }
        }

        [Column(Storage="_BlockEndDate", DbType="NVarChar(20)")]
        public string BlockEndDate
        {
            get
            {
                return this._BlockEndDate;
            }
            set
            {
                if ((this._BlockEndDate != value))
                {
                    this.SendPropertyChanging();
                    this._BlockEndDate = value;
                    this.SendPropertyChanged("BlockEndDate");
                }
            }
        }

        [Column(Storage="_AssessmentGroupID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> AssessmentGroupID
        {
            get
            {
                return this._AssessmentGroupID;
            }
            set
            {
                if ((this._AssessmentGroupID != value))
                {
                    this.SendPropertyChanging();
                    this._AssessmentGroupID = value;
                    this.SendPropertyChanged("AssessmentGroupID");
                }
            }
        }

        [Column(Storage="_IsWeighted", DbType="Bit NOT NULL")]
        public bool IsWeighted
        {
            get
            {
                return this._IsWeighted;
            }
            set
            {
                if ((this._IsWeighted != value))
                {
                    this.SendPropertyChanging();
                    this._IsWeighted = value;
                    this.SendPropertyChanged("IsWeighted");
                }
            }
        }

        [Column(Storage="_IsCollegePrep", DbType="Bit NOT NULL")]
        public bool IsCollegePrep
        {
            get
            {
                return this._IsCollegePrep;
            }
            set
            {
                if ((this._IsCollegePrep != value))
                {
                    this.SendPropertyChanging();
                    this._IsCollegePrep = value;
                    this.SendPropertyChanged("IsCollegePrep");
                }
            }
        }

        [Column(Storage="_CourseProgramOfStudyID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> CourseProgramOfStudyID
        {
            get
            {
                return this._CourseProgramOfStudyID;
            }
            set
            {
                if ((this._CourseProgramOfStudyID != value))
                {
                    this.SendPropertyChanging();
                    this._CourseProgramOfStudyID = value;
                    this.SendPropertyChanged("CourseProgramOfStudyID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_CoreRequirementAreaJoinCourse", Storage="_tw_CoreRequirementAreaJoinCourses", ThisKey="CourseID", OtherKey="CourseID")]
        public EntitySet<tw_CoreRequirementAreaJoinCourse> tw_CoreRequirementAreaJoinCourses
        {
            get
            {
                return this._tw_CoreRequirementAreaJoinCourses;
            }
            set
            {
                this._tw_CoreRequirementAreaJoinCourses.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_BlockSchedule", Storage="_tw_BlockSchedules", ThisKey="CourseID", OtherKey="ClassID")]
        public EntitySet<tw_BlockSchedule> tw_BlockSchedules
        {
            get
            {
                return this._tw_BlockSchedules;
            }
            set
            {
                this._tw_BlockSchedules.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_Gradebook", Storage="_tw_Gradebooks", ThisKey="CourseID", OtherKey="CourseID")]
        public EntitySet<tw_Gradebook> tw_Gradebooks
        {
            get
            {
                return this._tw_Gradebooks;
            }
            set
            {
                this._tw_Gradebooks.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_CourseJoinAssessmentPeriod", Storage="_tw_CourseJoinAssessmentPeriods", ThisKey="CourseID", OtherKey="CourseID")]
        public EntitySet<tw_CourseJoinAssessmentPeriod> tw_CourseJoinAssessmentPeriods
        {
            get
            {
                return this._tw_CourseJoinAssessmentPeriods;
            }
            set
            {
                this._tw_CourseJoinAssessmentPeriods.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_Registration", Storage="_tw_Registrations", ThisKey="CourseID", OtherKey="CourseID")]
        public EntitySet<tw_Registration> tw_Registrations
        {
            get
            {
                return this._tw_Registrations;
            }
            set
            {
                this._tw_Registrations.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_CourseJoinTeacher", Storage="_tw_CourseJoinTeachers", ThisKey="CourseID", OtherKey="CourseID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_ProgramJoinCourse", Storage="_tw_ProgramJoinCourses", ThisKey="CourseID", OtherKey="CourseID")]
        public EntitySet<tw_ProgramJoinCourse> tw_ProgramJoinCourses
        {
            get
            {
                return this._tw_ProgramJoinCourses;
            }
            set
            {
                this._tw_ProgramJoinCourses.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Course_tw_GradebookStudentProgress", Storage="_tw_GradebookStudentProgresses", ThisKey="CourseID", OtherKey="CourseID")]
        public EntitySet<tw_GradebookStudentProgress> tw_GradebookStudentProgresses
        {
            get
            {
                return this._tw_GradebookStudentProgresses;
            }
            set
            {
                this._tw_GradebookStudentProgresses.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MasterCourse_tw_Course", Storage="_tw_MasterCourse", ThisKey="MasterCourseID", OtherKey="MasterCourseID", IsForeignKey=true)]
        public tw_MasterCourse tw_MasterCourse
        {
            get
            {
                return this._tw_MasterCourse.Entity;
            }
            set
            {
                tw_MasterCourse previousValue = this._tw_MasterCourse.Entity;
                if (((previousValue != value)
                            || (this._tw_MasterCourse.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_MasterCourse.Entity = null;
                        previousValue.tw_Courses.Remove(this);
                    }
                    this._tw_MasterCourse.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Courses.Add(this);
                        this._MasterCourseID = value.MasterCourseID;
                    }
                    else
                    {
                        this._MasterCourseID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_MasterCourse");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CourseTemplate_tw_Course", Storage="_tw_CourseTemplate", ThisKey="CourseTemplateID", OtherKey="CourseTemplateID", IsForeignKey=true)]
        public tw_CourseTemplate tw_CourseTemplate
        {
            get
            {
                return this._tw_CourseTemplate.Entity;
            }
            set
            {
                tw_CourseTemplate previousValue = this._tw_CourseTemplate.Entity;
                if (((previousValue != value)
                            || (this._tw_CourseTemplate.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_CourseTemplate.Entity = null;
                        previousValue.tw_Courses.Remove(this);
                    }
                    this._tw_CourseTemplate.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Courses.Add(this);
                        this._CourseTemplateID = value.CourseTemplateID;
                    }
                    else
                    {
                        this._CourseTemplateID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_CourseTemplate");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_Course", Storage="_tw_ProgramGroup", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID", IsForeignKey=true)]
        public tw_ProgramGroup tw_ProgramGroup
        {
            get
            {
                return this._tw_ProgramGroup.Entity;
            }
            set
            {
                tw_ProgramGroup previousValue = this._tw_ProgramGroup.Entity;
                if (((previousValue != value)
                            || (this._tw_ProgramGroup.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ProgramGroup.Entity = null;
                        previousValue.tw_Courses.Remove(this);
                    }
                    this._tw_ProgramGroup.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Courses.Add(this);
                        this._ProgramGroupID = value.ProgramGroupID;
                    }
                    else
                    {
                        this._ProgramGroupID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_ProgramGroup");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Term_tw_Course", Storage="_tw_Term", ThisKey="TermID", OtherKey="TermID", IsForeignKey=true)]
        public tw_Term tw_Term
        {
            get
            {
                return this._tw_Term.Entity;
            }
            set
            {
                tw_Term previousValue = this._tw_Term.Entity;
                if (((previousValue != value)
                            || (this._tw_Term.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Term.Entity = null;
                        previousValue.tw_Courses.Remove(this);
                    }
                    this._tw_Term.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Courses.Add(this);
                        this._TermID = value.TermID;
                    }
                    else
                    {
                        this._TermID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Term");
                }
            }
        }

        private void attach_tw_CoreRequirementAreaJoinCourses(tw_CoreRequirementAreaJoinCourse entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = this;
        }

        private void detach_tw_CoreRequirementAreaJoinCourses(tw_CoreRequirementAreaJoinCourse entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = null;
        }

        private void attach_tw_BlockSchedules(tw_BlockSchedule entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = this;
        }

        private void detach_tw_BlockSchedules(tw_BlockSchedule entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = null;
        }

        private void attach_tw_Gradebooks(tw_Gradebook entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = this;
        }

        private void detach_tw_Gradebooks(tw_Gradebook entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = null;
        }

        private void attach_tw_CourseJoinAssessmentPeriods(tw_CourseJoinAssessmentPeriod entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = this;
        }

        private void detach_tw_CourseJoinAssessmentPeriods(tw_CourseJoinAssessmentPeriod entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = null;
        }

        private void attach_tw_Registrations(tw_Registration entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = this;
        }

        private void detach_tw_Registrations(tw_Registration entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = null;
        }

        private void attach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = this;
        }

        private void detach_tw_CourseJoinTeachers(tw_CourseJoinTeacher entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = null;
        }

        private void attach_tw_ProgramJoinCourses(tw_ProgramJoinCourse entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = this;
        }

        private void detach_tw_ProgramJoinCourses(tw_ProgramJoinCourse entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = null;
        }

        private void attach_tw_GradebookStudentProgresses(tw_GradebookStudentProgress entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = this;
        }

        private void detach_tw_GradebookStudentProgresses(tw_GradebookStudentProgress entity)
        {
            this.SendPropertyChanging();
            entity.tw_Course = null;
        }
    }
}
