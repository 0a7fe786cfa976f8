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
    /// Maps to dbo.tw_Inquiry, the row that Inquiry reads and writes; one column for each
    /// DataField property of Inquiry.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Inquiry")]
    public partial class tw_Inquiry : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _InquiryID;

        private System.Nullable<System.Guid> _MetaDataGroupID;

        private System.DateTime _DateOfInquiry;

        private string _InquiryType;

        private System.Guid _InquiryFor;

        private string _InquiryMethod;

        private string _InquiryStatus;

        private string _Firstname;

        private string _Lastname;

        private string _Gender;

        private System.Nullable<System.Guid> _ParentWorkflowID;

        private System.Nullable<System.Guid> _HeardAboutID;

        private string _HeardAboutOther;

        private System.Nullable<System.DateTime> _HeardAboutDate;

        private System.Nullable<System.Guid> _ClassOfID;

        private System.Nullable<System.Guid> _StudentID;

        private System.Nullable<System.Guid> _UseExistingAdmissionID;

        private System.Nullable<System.Guid> _SuperTermID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private System.Nullable<System.DateTime> _DateOfBirth;

        private string _TrackingData;

        private EntitySet<tw_Admission> _tw_Admissions;

        private EntitySet<tw_InquiryJoin> _tw_InquiryJoins;

        private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;

        private EntityRef<tw_Workflow> _tw_Workflow;

        private EntityRef<tw_Admission> _tw_Admission;

        private EntityRef<tw_Student> _tw_Student;

        private EntityRef<tw_ClassOf> _tw_ClassOf;

        private EntityRef<tw_Program> _tw_Program;

        public tw_Inquiry()
        {
            this._tw_Admissions = new EntitySet<tw_Admission>(new Action<tw_Admission>(this.attach_tw_Admissions), new Action<tw_Admission>(this.detach_tw_Admissions));
            this._tw_InquiryJoins = new EntitySet<tw_InquiryJoin>(new Action<tw_InquiryJoin>(this.attach_tw_InquiryJoins), new Action<tw_InquiryJoin>(this.detach_tw_InquiryJoins));
            this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
            this._tw_Workflow = default(EntityRef<tw_Workflow>);
            this._tw_Admission = default(EntityRef<tw_Admission>);
            this._tw_Student = default(EntityRef<tw_Student>);
            this._tw_ClassOf = default(EntityRef<tw_ClassOf>);
            this._tw_Program = default(EntityRef<tw_Program>);
        }

        [Column(Storage="_InquiryID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid InquiryID
        {
            get
            {
                return this._InquiryID;
            }
            set
            {
                if ((this._InquiryID != value))
                {
                    this.SendPropertyChanging();
                    this._InquiryID = value;
                    this.SendPropertyChanged("InquiryID");
                }
            }
        }

        [Column(Storage="_MetaDataGroupID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> MetaDataGroupID
        {
            get
            {
                return this._MetaDataGroupID;
            }
            set
            {
                if ((this._MetaDataGroupID != value))
                {
                    if (this._tw_MetaDataGroup.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._MetaDataGroupID = value;
                    this.SendPropertyChanged("MetaDataGroupID");
                }
            }
        }

        [Column(Storage="_DateOfInquiry", DbType="DateTime NOT NULL")]
        public System.DateTime DateOfInquiry
        {
            get
            {
                return this._DateOfInquiry;
            }
            set
            {
                if ((this._DateOfInquiry != value))
                {
                    this.SendPropertyChanging();
                    this._DateOfInquiry = value;
                    this.SendPropertyChanged("DateOfInquiry");
                }
            }
        }

        [Column(Storage="_InquiryType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string InquiryType
        {
            get
            {
                return this._InquiryType;
            }
            set
            {
                if ((this._InquiryType != value))
                {
                    this.SendPropertyChanging();
                    this._InquiryType = value;
                    this.SendPropertyChanged("InquiryType");
                }
            }
        }

        [Column(Storage="_InquiryFor", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid InquiryFor
        {
            get
            {
                return this._InquiryFor;
            }
            set
            {
                if ((this._InquiryFor != value))
                {
                    if (this._tw_Program.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._InquiryFor = value;
                    this.SendPropertyChanged("InquiryFor");
                }
            }
        }

        [Column(Storage="_InquiryMethod", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string InquiryMethod
        {
            get
            {
                return this._InquiryMethod;
            }
            set
            {
                if ((this._InquiryMethod != value))
                {
                    this.SendPropertyChanging();
                    this._InquiryMethod = value;
                    this.SendPropertyChanged("InquiryMethod");
                }
            }
        }

        [Column(Storage="_InquiryStatus", DbType="NVarChar(MAX)")]
        public string InquiryStatus
        {
            get
            {
                return this._InquiryStatus;
            }
            set
            {
                if ((this._InquiryStatus != value))
                {
                    this.SendPropertyChanging();
                    this._InquiryStatus = value;
                    this.SendPropertyChanged("InquiryStatus");
                }
            }
        }

        [Column(Storage="_Firstname", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Firstname
        {
            get
            {
                return this._Firstname;
            }
            set
            {
                if ((this._Firstname != value))
                {
                    this.SendPropertyChanging();
                    this._Firstname = value;
                    this.SendPropertyChanged("Firstname");
                }
            }
        }

        [Column(Storage="_Lastname", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Lastname
        {
            get
            {
                return this._Lastname;
            }
            set
            {
                if ((this._Lastname != value))
                {
                    this.SendPropertyChanging();
                    this._Lastname = value;
                    this.SendPropertyChanged("Lastname");
                }
            }
        }

        [Column(Storage="_Gender", DbType="NVarChar(MAX)")]
        public string Gender
        {
            get
            {
                return this._Gender;
            }
            set
            {
                if ((this._Gender != value))
                {
                    this.SendPropertyChanging();
                    this._Gender = value;
                    this.SendPropertyChanged("Gender");
                }
            }
        }

        [Column(Storage="_ParentWorkflowID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ParentWorkflowID
        {
            get
            {
                return this._ParentWorkflowID;
            }
            set
            {
                if ((this._ParentWorkflowID != value))
                {
                    if (this._tw_Workflow.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ParentWorkflowID = value;
                    this.SendPropertyChanged("ParentWorkflowID");
                }
            }
        }

        [Column(Storage="_HeardAboutID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> HeardAboutID
        {
            get
            {
                return this._HeardAboutID;
            }
            set
            {
                if ((this._HeardAboutID != value))
                {
                    this.SendPropertyChanging();
                    this._HeardAboutID = value;
                    this.SendPropertyChanged("HeardAboutID");
                }
            }
        }

        [Column(Storage="_HeardAboutOther", DbType="NVarChar(MAX)")]
        public string HeardAboutOther
        {
            get
            {
                return this._HeardAboutOther;
            }
            set
            {
                if ((this._HeardAboutOther != value))
                {
                    this.SendPropertyChanging();
                    this._HeardAboutOther = value;
                    this.SendPropertyChanged("HeardAboutOther");
                }
            }
        }

        [Column(Storage="_HeardAboutDate", DbType="DateTime")]
        public System.Nullable<System.DateTime> HeardAboutDate
        {
            get
            {
                return this._HeardAboutDate;
            }
            set
            {
                if ((this._HeardAboutDate != value))
                {
                    this.SendPropertyChanging();
                    this._HeardAboutDate = value;
                    this.SendPropertyChanged("HeardAboutDate");
                }
            }
        }

        [Column(Storage="_ClassOfID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ClassOfID
        {
            get
            {
                return this._ClassOfID;
            }
            set
            {
                if ((this._ClassOfID != value))
                {
                    if (this._tw_ClassOf.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ClassOfID = value;
                    this.SendPropertyChanged("ClassOfID");
                }
            }
        }

        [Column(Storage="_StudentID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> StudentID
        {
            get
            {
                return this._StudentID;
            }
            set
            {
                if ((this._StudentID != value))
                {
                    if (this._tw_Student.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._StudentID = value;
                    this.SendPropertyChanged("StudentID");
                }
            }
        }

        [Column(Storage="_UseExistingAdmissionID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> UseExistingAdmissionID
        {
            get
            {
                return this._UseExistingAdmissionID;
            }
            set
            {
                if ((this._UseExistingAdmissionID != value))
                {
                    if (this._tw_Admission.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._UseExistingAdmissionID = value;
                    this.SendPropertyChanged("UseExistingAdmissionID");
                }
            }
        }

        [Column(Storage="_SuperTermID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> SuperTermID
        {
            get
            {
                return this._SuperTermID;
            }
            set
            {
                if ((this._SuperTermID != value))
                {
                    this.SendPropertyChanging();
                    this._SuperTermID = value;
                    this.SendPropertyChanged("SuperTermID");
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

        [Column(Storage="_DateOfBirth", DbType="DateTime")]
        public System.Nullable<System.DateTime> DateOfBirth
        {
            get
            {
                return this._DateOfBirth;
            }
            set
            {
                if ((this._DateOfBirth != value))
                {
                    this.SendPropertyChanging();
                    this._DateOfBirth = value;
                    this.SendPropertyChanged("DateOfBirth");
                }
            }
        }

        [Column(Storage="_TrackingData", DbType="NVarChar(MAX)")]
        public string TrackingData
        {
            get
            {
                return this._TrackingData;
            }
            set
            {
                if ((this._TrackingData != value))
                {
                    this.SendPropertyChanging();
                    this._TrackingData = value;
                    this.SendPropertyChanged("TrackingData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Inquiry_tw_Admission", Storage="_tw_Admissions", ThisKey="InquiryID", OtherKey="InquiryID")]
        public EntitySet<tw_Admission> tw_Admissions
        {
            get
            {
                return this._tw_Admissions;
            }
            set
            {
                this._tw_Admissions.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Inquiry_tw_InquiryJoin", Storage="_tw_InquiryJoins", ThisKey="InquiryID", OtherKey="InquiryID")]
        public EntitySet<tw_InquiryJoin> tw_InquiryJoins
        {
            get
            {
                return this._tw_InquiryJoins;
            }
            set
            {
                this._tw_InquiryJoins.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_Inquiry", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
        public tw_MetaDataGroup tw_MetaDataGroup
        {
            get
            {
                return this._tw_MetaDataGroup.Entity;
            }
            set
            {
                tw_MetaDataGroup previousValue = this._tw_MetaDataGroup.Entity;
                if (((previousValue != value)
                            || (this._tw_MetaDataGroup.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_MetaDataGroup.Entity = null;
                        previousValue.tw_Inquiries.Remove(this);
                    }
                    this._tw_MetaDataGroup.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Inquiries.Add(this);
                        this._MetaDataGroupID = value.MetaDataGroupID;
                    }
                    else
                    {
                        this._MetaDataGroupID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_MetaDataGroup");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_Inquiry", Storage="_tw_Workflow", ThisKey="ParentWorkflowID", OtherKey="WorkflowID", IsForeignKey=true)]
        public tw_Workflow tw_Workflow
        {
            get
            {
                return this._tw_Workflow.Entity;
            }
            set
            {
                tw_Workflow previousValue = this._tw_Workflow.Entity;
                if (((previousValue != value)
                            || (this._tw_Workflow.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Workflow.Entity = null;
                        previousValue.tw_Inquiries.Remove(this);
                    }
                    this._tw_Workflow.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Inquiries.Add(this);
                        this._ParentWorkflowID = value.WorkflowID;
                    }
                    else
                    {
                        this._ParentWorkflowID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Workflow");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_Inquiry", Storage="_tw_Admission", ThisKey="UseExistingAdmissionID", OtherKey="AdmissionID", IsForeignKey=true)]
        public tw_Admission tw_Admission
        {
            get
            {
                return this._tw_Admission.Entity;
            }
            set
            {
                tw_Admission previousValue = this._tw_Admission.Entity;
                if (((previousValue != value)
                            || (this._tw_Admission.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Admission.Entity = null;
                        previousValue.tw_Inquiries.Remove(this);
                    }
                    this._tw_Admission.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Inquiries.Add(this);
                        this._UseExistingAdmissionID = value.AdmissionID;
                    }
                    else
                    {
                        this._UseExistingAdmissionID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Admission");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_Inquiry", Storage="_tw_Student", ThisKey="StudentID", OtherKey="StudentID", IsForeignKey=true)]
        public tw_Student tw_Student
        {
            get
            {
                return this._tw_Student.Entity;
            }
            set
            {
                tw_Student previousValue = this._tw_Student.Entity;
                if (((previousValue != value)
                            || (this._tw_Student.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Student.Entity = null;
                        previousValue.tw_Inquiries.Remove(this);
                    }
                    this._tw_Student.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Inquiries.Add(this);
                        this._StudentID = value.StudentID;
                    }
                    else
                    {
                        this._StudentID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Student");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ClassOf_tw_Inquiry", Storage="_tw_ClassOf", ThisKey="ClassOfID", OtherKey="ClassOfID", IsForeignKey=true)]
        public tw_ClassOf tw_ClassOf
        {
            get
            {
                return this._tw_ClassOf.Entity;
            }
            set
            {
                tw_ClassOf previousValue = this._tw_ClassOf.Entity;
                if (((previousValue != value)
                            || (this._tw_ClassOf.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ClassOf.Entity = null;
                        previousValue.tw_Inquiries.Remove(this);
                    }
                    this._tw_ClassOf.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Inquiries.Add(this);
                        this._ClassOfID = value.ClassOfID;
                    }
                    else
                    {
                        this._ClassOfID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_ClassOf");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Inquiry", Storage="_tw_Program", ThisKey="InquiryFor", OtherKey="ProgramID", IsForeignKey=true)]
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
                        previousValue.tw_Inquiries.Remove(this);
                    }
                    this._tw_Program.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Inquiries.Add(this);
                        this._InquiryFor = value.ProgramID;
                    }
                    else
                    {
                        this._InquiryFor = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Program");
                }
            }
        }

        private void attach_tw_Admissions(tw_Admission entity)
        {
            this.SendPropertyChanging();
            entity.tw_Inquiry = this;
        }

        private void detach_tw_Admissions(tw_Admission entity)
        {
            this.SendPropertyChanging();
            entity.tw_Inquiry = null;
        }

        private void attach_tw_InquiryJoins(tw_InquiryJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_Inquiry = this;
        }

        private void detach_tw_InquiryJoins(tw_InquiryJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_Inquiry = null;
        }
    }
}
