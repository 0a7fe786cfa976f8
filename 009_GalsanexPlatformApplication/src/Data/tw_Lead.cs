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
    /// Maps to dbo.tw_Lead, the row that Lead reads and writes; one column for each
    /// DataField property of Lead.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Lead")]
    public partial class tw_Lead : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadID;

        private System.Guid _SuperTermID;

        private System.Guid _ProgramID;

        private string _DateOfLead;

        private string _Firstname;

        private string _Lastname;

        private string _HtmlNote;

        private bool _NameNotKnown;

        private string _Gender;

        private string _DateOfBirth;

        private string _FamilyType;

        private System.Nullable<System.Guid> _StartingTermID;

        private bool _IsSEVIS;

        private bool _IsReenrollment;

        private System.Nullable<System.Guid> _ReenrollmentFromLeadID;

        private string _LeadSource;

        private System.Nullable<System.Guid> _LeadSourceID;

        private System.Nullable<System.Guid> _HeardAboutID;

        private string _HeardAboutOther;

        private string _HeardAboutDate;

        private System.Nullable<System.Guid> _ClassOfID;

        private System.Nullable<System.Guid> _StudentID;

        private System.Nullable<System.Guid> _AdmissionID;

        private bool _IsSelfApplicant;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private string _MiddleName;

        private string _StudentIdentification;

        private string _GovernmentIdentification;

        private string _TrackingData;

        private EntitySet<tw_LeadJoinPerson> _tw_LeadJoinPersons;

        private EntitySet<tw_LeadApplication> _tw_LeadApplications;

        private EntitySet<tw_LeadInquiry> _tw_LeadInquiries;

        private EntitySet<tw_LeadContract> _tw_LeadContracts;

        private EntityRef<tw_Admission> _tw_Admission;

        private EntityRef<tw_Student> _tw_Student;

        private EntityRef<tw_Term> _tw_Term;

        private EntityRef<tw_ClassOf> _tw_ClassOf;

        private EntityRef<tw_Program> _tw_Program;

        private EntityRef<tw_SuperTerm> _tw_SuperTerm;

        public tw_Lead()
        {
            this._tw_LeadJoinPersons = new EntitySet<tw_LeadJoinPerson>(new Action<tw_LeadJoinPerson>(this.attach_tw_LeadJoinPersons), new Action<tw_LeadJoinPerson>(this.detach_tw_LeadJoinPersons));
            this._tw_LeadApplications = new EntitySet<tw_LeadApplication>(new Action<tw_LeadApplication>(this.attach_tw_LeadApplications), new Action<tw_LeadApplication>(this.detach_tw_LeadApplications));
            this._tw_LeadInquiries = new EntitySet<tw_LeadInquiry>(new Action<tw_LeadInquiry>(this.attach_tw_LeadInquiries), new Action<tw_LeadInquiry>(this.detach_tw_LeadInquiries));
            this._tw_LeadContracts = new EntitySet<tw_LeadContract>(new Action<tw_LeadContract>(this.attach_tw_LeadContracts), new Action<tw_LeadContract>(this.detach_tw_LeadContracts));
            this._tw_Admission = default(EntityRef<tw_Admission>);
            this._tw_Student = default(EntityRef<tw_Student>);
            this._tw_Term = default(EntityRef<tw_Term>);
            this._tw_ClassOf = default(EntityRef<tw_ClassOf>);
            this._tw_Program = default(EntityRef<tw_Program>);
            this._tw_SuperTerm = default(EntityRef<tw_SuperTerm>);
        }

        [Column(Storage="_LeadID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid LeadID
        {
            get
            {
                return this._LeadID;
            }
            set
            {
                if ((this._LeadID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadID = value;
                    this.SendPropertyChanged("LeadID");
                }
            }
        }

        [Column(Storage="_SuperTermID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid SuperTermID
        {
            get
            {
                return this._SuperTermID;
            }
            set
            {
                if ((this._SuperTermID != value))
                {
                    if (this._tw_SuperTerm.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._SuperTermID = value;
                    this.SendPropertyChanged("SuperTermID");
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

        [Column(Storage="_DateOfLead", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string DateOfLead
        {
            get
            {
                return this._DateOfLead;
            }
            set
            {
                if ((this._DateOfLead != value))
                {
                    this.SendPropertyChanging();
                    this._DateOfLead = value;
                    this.SendPropertyChanged("DateOfLead");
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

        [Column(Storage="_HtmlNote", DbType="NVarChar(MAX)")]
        public string HtmlNote
        {
            get
            {
                return this._HtmlNote;
            }
            set
            {
                if ((this._HtmlNote != value))
                {
                    this.SendPropertyChanging();
                    this._HtmlNote = value;
                    this.SendPropertyChanged("HtmlNote");
                }
            }
        }

        [Column(Storage="_NameNotKnown", DbType="Bit NOT NULL")]
        public bool NameNotKnown
        {
            get
            {
                return this._NameNotKnown;
            }
            set
            {
                if ((this._NameNotKnown != value))
                {
                    this.SendPropertyChanging();
                    this._NameNotKnown = value;
                    this.SendPropertyChanged("NameNotKnown");
                }
            }
        }

        [Column(Storage="_Gender", DbType="NVarChar(20)")]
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

        [Column(Storage="_DateOfBirth", DbType="NVarChar(50)")]
        public string DateOfBirth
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

        [Column(Storage="_FamilyType", DbType="NVarChar(50)")]
        public string FamilyType
        {
            get
            {
                return this._FamilyType;
            }
            set
            {
                if ((this._FamilyType != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyType = value;
                    this.SendPropertyChanged("FamilyType");
                }
            }
        }

        [Column(Storage="_StartingTermID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> StartingTermID
        {
            get
            {
                return this._StartingTermID;
            }
            set
            {
                if ((this._StartingTermID != value))
                {
                    if (this._tw_Term.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._StartingTermID = value;
                    this.SendPropertyChanged("StartingTermID");
                }
            }
        }

        [Column(Storage="_IsSEVIS", DbType="Bit NOT NULL")]
        public bool IsSEVIS
        {
            get
            {
                return this._IsSEVIS;
            }
            set
            {
                if ((this._IsSEVIS != value))
                {
                    this.SendPropertyChanging();
                    this._IsSEVIS = value;
                    this.SendPropertyChanged("IsSEVIS");
                }
            }
        }

        [Column(Storage="_IsReenrollment", DbType="Bit NOT NULL")]
        public bool IsReenrollment
        {
            get
            {
                return this._IsReenrollment;
            }
            set
            {
                if ((this._IsReenrollment != value))
                {
                    this.SendPropertyChanging();
                    this._IsReenrollment = value;
                    this.SendPropertyChanged("IsReenrollment");
                }
            }
        }

        [Column(Storage="_ReenrollmentFromLeadID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ReenrollmentFromLeadID
        {
            get
            {
                return this._ReenrollmentFromLeadID;
            }
            set
            {
                if ((this._ReenrollmentFromLeadID != value))
                {
                    this.SendPropertyChanging();
                    this._ReenrollmentFromLeadID = value;
                    this.SendPropertyChanged("ReenrollmentFromLeadID");
                }
            }
        }

        [Column(Storage="_LeadSource", DbType="NVarChar(255)")]
        public string LeadSource
        {
            get
            {
                return this._LeadSource;
            }
            set
            {
                if ((this._LeadSource != value))
                {
                    this.SendPropertyChanging();
                    this._LeadSource = value;
                    this.SendPropertyChanged("LeadSource");
                }
            }
        }

        [Column(Storage="_LeadSourceID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> LeadSourceID
        {
            get
            {
                return this._LeadSourceID;
            }
            set
            {
                if ((this._LeadSourceID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadSourceID = value;
                    this.SendPropertyChanged("LeadSourceID");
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

        [Column(Storage="_HeardAboutOther", DbType="NVarChar(200)")]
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

        [Column(Storage="_HeardAboutDate", DbType="NVarChar(MAX)")]
        public string HeardAboutDate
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

        [Column(Storage="_AdmissionID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> AdmissionID
        {
            get
            {
                return this._AdmissionID;
            }
            set
            {
                if ((this._AdmissionID != value))
                {
                    if (this._tw_Admission.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AdmissionID = value;
                    this.SendPropertyChanged("AdmissionID");
                }
            }
        }

        [Column(Storage="_IsSelfApplicant", DbType="Bit NOT NULL")]
        public bool IsSelfApplicant
        {
            get
            {
                return this._IsSelfApplicant;
            }
            set
            {
                if ((this._IsSelfApplicant != value))
                {
                    this.SendPropertyChanging();
                    this._IsSelfApplicant = value;
                    this.SendPropertyChanged("IsSelfApplicant");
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

        [Column(Storage="_MiddleName", DbType="NVarChar(50)")]
        public string MiddleName
        {
            get
            {
                return this._MiddleName;
            }
            set
            {
                if ((this._MiddleName != value))
                {
                    this.SendPropertyChanging();
                    this._MiddleName = value;
                    this.SendPropertyChanged("MiddleName");
                }
            }
        }

        [Column(Storage="_StudentIdentification", DbType="NVarChar(50)")]
        public string StudentIdentification
        {
            get
            {
                return this._StudentIdentification;
            }
            set
            {
                if ((this._StudentIdentification != value))
                {
                    this.SendPropertyChanging();
                    this._StudentIdentification = value;
                    this.SendPropertyChanged("StudentIdentification");
                }
            }
        }

        [Column(Storage="_GovernmentIdentification", DbType="NVarChar(50)")]
        public string GovernmentIdentification
        {
            get
            {
                return this._GovernmentIdentification;
            }
            set
            {
                if ((this._GovernmentIdentification != value))
                {
                    this.SendPropertyChanging();
                    this._GovernmentIdentification = value;
                    this.SendPropertyChanged("GovernmentIdentification");
                }
            }
        }

        [Column(Storage="_TrackingData", DbType="NVarChar(1000)")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Lead_tw_LeadJoinPerson", Storage="_tw_LeadJoinPersons", ThisKey="LeadID", OtherKey="LeadID")]
        public EntitySet<tw_LeadJoinPerson> tw_LeadJoinPersons
        {
            get
            {
                return this._tw_LeadJoinPersons;
            }
            set
            {
                this._tw_LeadJoinPersons.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Lead_tw_LeadApplication", Storage="_tw_LeadApplications", ThisKey="LeadID", OtherKey="LeadID")]
        public EntitySet<tw_LeadApplication> tw_LeadApplications
        {
            get
            {
                return this._tw_LeadApplications;
            }
            set
            {
                this._tw_LeadApplications.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Lead_tw_LeadInquiry", Storage="_tw_LeadInquiries", ThisKey="LeadID", OtherKey="LeadID")]
        public EntitySet<tw_LeadInquiry> tw_LeadInquiries
        {
            get
            {
                return this._tw_LeadInquiries;
            }
            set
            {
                this._tw_LeadInquiries.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Lead_tw_LeadContract", Storage="_tw_LeadContracts", ThisKey="LeadID", OtherKey="LeadID")]
        public EntitySet<tw_LeadContract> tw_LeadContracts
        {
            get
            {
                return this._tw_LeadContracts;
            }
            set
            {
                this._tw_LeadContracts.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_Lead", Storage="_tw_Admission", ThisKey="AdmissionID", OtherKey="AdmissionID", IsForeignKey=true)]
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
                        previousValue.tw_Leads.Remove(this);
                    }
                    this._tw_Admission.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Leads.Add(this);
                        this._AdmissionID = value.AdmissionID;
                    }
                    else
                    {
                        this._AdmissionID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Admission");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_Lead", Storage="_tw_Student", ThisKey="StudentID", OtherKey="StudentID", IsForeignKey=true)]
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
                        previousValue.tw_Leads.Remove(this);
                    }
                    this._tw_Student.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Leads.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Term_tw_Lead", Storage="_tw_Term", ThisKey="StartingTermID", OtherKey="TermID", IsForeignKey=true)]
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
                        previousValue.tw_Leads.Remove(this);
                    }
                    this._tw_Term.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Leads.Add(this);
                        this._StartingTermID = value.TermID;
                    }
                    else
                    {
                        this._StartingTermID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Term");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ClassOf_tw_Lead", Storage="_tw_ClassOf", ThisKey="ClassOfID", OtherKey="ClassOfID", IsForeignKey=true)]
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
                        previousValue.tw_Leads.Remove(this);
                    }
                    this._tw_ClassOf.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Leads.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Lead", Storage="_tw_Program", ThisKey="ProgramID", OtherKey="ProgramID", IsForeignKey=true)]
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
                        previousValue.tw_Leads.Remove(this);
                    }
                    this._tw_Program.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Leads.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_Lead", Storage="_tw_SuperTerm", ThisKey="SuperTermID", OtherKey="SuperTermID", IsForeignKey=true)]
        public tw_SuperTerm tw_SuperTerm
        {
            get
            {
                return this._tw_SuperTerm.Entity;
            }
            set
            {
                tw_SuperTerm previousValue = this._tw_SuperTerm.Entity;
                if (((previousValue != value)
                            || (this._tw_SuperTerm.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_SuperTerm.Entity = null;
                        previousValue.tw_Leads.Remove(this);
                    }
                    this._tw_SuperTerm.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Leads.Add(this);
                        this._SuperTermID = value.SuperTermID;
                    }
                    else
                    {
                        this._SuperTermID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_SuperTerm");
                }
            }
        }

        private void attach_tw_LeadJoinPersons(tw_LeadJoinPerson entity)
        {
            this.SendPropertyChanging();
            entity.tw_Lead = this;
        }

        private void detach_tw_LeadJoinPersons(tw_LeadJoinPerson entity)
        {
            this.SendPropertyChanging();
            entity.tw_Lead = null;
        }

        private void attach_tw_LeadApplications(tw_LeadApplication entity)
        {
            this.SendPropertyChanging();
            entity.tw_Lead = this;
        }

        private void detach_tw_LeadApplications(tw_LeadApplication entity)
        {
            this.SendPropertyChanging();
            entity.tw_Lead = null;
        }

        private void attach_tw_LeadInquiries(tw_LeadInquiry entity)
        {
            this.SendPropertyChanging();
            entity.tw_Lead = this;
        }

        private void detach_tw_LeadInquiries(tw_LeadInquiry entity)
        {
            this.SendPropertyChanging();
            entity.tw_Lead = null;
        }

        private void attach_tw_LeadContracts(tw_LeadContract entity)
        {
            this.SendPropertyChanging();
            entity.tw_Lead = this;
        }

        private void detach_tw_LeadContracts(tw_LeadContract entity)
        {
            this.SendPropertyChanging();
            entity.tw_Lead = null;
        }
    }
}
