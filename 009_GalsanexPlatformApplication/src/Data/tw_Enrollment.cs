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
    /// Maps to dbo.tw_Enrollment, the row that Enrollment reads and writes; one column for each
    /// DataField property of Enrollment.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Enrollment")]
    public partial class tw_Enrollment : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _EnrollmentID;

        private System.Guid _AdmissionID;

        private System.Guid _TermJoinProgramID;

        private System.Guid _CreditTypeID;

        private System.Nullable<System.Guid> _SchoolDistrictID;

        private System.Nullable<System.Guid> _LeadID;

        private string _EnrollmentDate;

        private bool _AutoRegister;

        private string _TranscriptNotes;

        private string _AttendanceNotes;

        private string _GeneratedAttendanceNotes;

        private bool _CanLeaveCampus;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private System.Nullable<decimal> _CommunityServiceHours;

        private string _AttendanceTableCSV;

        private EntitySet<tw_Registration> _tw_Registrations;

        private EntityRef<tw_TermJoinProgram> _tw_TermJoinProgram;

        private EntityRef<tw_Admission> _tw_Admission;

        private EntityRef<tw_CreditType> _tw_CreditType;

        public tw_Enrollment()
        {
            this._tw_Registrations = new EntitySet<tw_Registration>(new Action<tw_Registration>(this.attach_tw_Registrations), new Action<tw_Registration>(this.detach_tw_Registrations));
            this._tw_TermJoinProgram = default(EntityRef<tw_TermJoinProgram>);
            this._tw_Admission = default(EntityRef<tw_Admission>);
            this._tw_CreditType = default(EntityRef<tw_CreditType>);
        }

        [Column(Storage="_EnrollmentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid EnrollmentID
        {
            get
            {
                return this._EnrollmentID;
            }
            set
            {
                if ((this._EnrollmentID != value))
                {
                    this.SendPropertyChanging();
                    this._EnrollmentID = value;
                    this.SendPropertyChanged("EnrollmentID");
                }
            }
        }

        [Column(Storage="_AdmissionID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid AdmissionID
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

        [Column(Storage="_TermJoinProgramID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TermJoinProgramID
        {
            get
            {
                return this._TermJoinProgramID;
            }
            set
            {
                if ((this._TermJoinProgramID != value))
                {
                    if (this._tw_TermJoinProgram.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TermJoinProgramID = value;
                    this.SendPropertyChanged("TermJoinProgramID");
                }
            }
        }

        [Column(Storage="_CreditTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid CreditTypeID
        {
            get
            {
                return this._CreditTypeID;
            }
            set
            {
                if ((this._CreditTypeID != value))
                {
                    if (this._tw_CreditType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CreditTypeID = value;
                    this.SendPropertyChanged("CreditTypeID");
                }
            }
        }

        [Column(Storage="_SchoolDistrictID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> SchoolDistrictID
        {
            get
            {
                return this._SchoolDistrictID;
            }
            set
            {
                if ((this._SchoolDistrictID != value))
                {
                    this.SendPropertyChanging();
                    this._SchoolDistrictID = value;
                    this.SendPropertyChanged("SchoolDistrictID");
                }
            }
        }

        [Column(Storage="_LeadID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> LeadID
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

        [Column(Storage="_EnrollmentDate", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string EnrollmentDate
        {
            get
            {
                return this._EnrollmentDate;
            }
            set
            {
                if ((this._EnrollmentDate != value))
                {
                    this.SendPropertyChanging();
                    this._EnrollmentDate = value;
                    this.SendPropertyChanged("EnrollmentDate");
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

        [Column(Storage="_TranscriptNotes", DbType="NVarChar(4000)")]
        public string TranscriptNotes
        {
            get
            {
                return this._TranscriptNotes;
            }
            set
            {
                if ((this._TranscriptNotes != value))
                {
                    this.SendPropertyChanging();
                    this._TranscriptNotes = value;
                    this.SendPropertyChanged("TranscriptNotes");
                }
            }
        }

        [Column(Storage="_AttendanceNotes", DbType="NVarChar(4000)")]
        public string AttendanceNotes
        {
            get
            {
                return this._AttendanceNotes;
            }
            set
            {
                if ((this._AttendanceNotes != value))
                {
                    this.SendPropertyChanging();
                    this._AttendanceNotes = value;
                    this.SendPropertyChanged("AttendanceNotes");
                }
            }
        }

        [Column(Storage="_GeneratedAttendanceNotes", DbType="NVarChar(4000)")]
        public string GeneratedAttendanceNotes
        {
            get
            {
                return this._GeneratedAttendanceNotes;
            }
            set
            {
                if ((this._GeneratedAttendanceNotes != value))
                {
                    this.SendPropertyChanging();
                    this._GeneratedAttendanceNotes = value;
                    this.SendPropertyChanged("GeneratedAttendanceNotes");
                }
            }
        }

        [Column(Storage="_CanLeaveCampus", DbType="Bit NOT NULL")]
        public bool CanLeaveCampus
        {
            get
            {
                return this._CanLeaveCampus;
            }
            set
            {
                if ((this._CanLeaveCampus != value))
                {
                    this.SendPropertyChanging();
                    this._CanLeaveCampus = value;
                    this.SendPropertyChanged("CanLeaveCampus");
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

        [Column(Storage="_CommunityServiceHours", DbType="Decimal(9,4)")]
        public System.Nullable<decimal> CommunityServiceHours
        {
            get
            {
                return this._CommunityServiceHours;
            }
            set
            {
                if ((this._CommunityServiceHours != value))
                {
                    this.SendPropertyChanging();
                    this._CommunityServiceHours = value;
                    this.SendPropertyChanged("CommunityServiceHours");
                }
            }
        }

        [Column(Storage="_AttendanceTableCSV", DbType="NVarChar(MAX)")]
        public string AttendanceTableCSV
        {
            get
            {
                return this._AttendanceTableCSV;
            }
            set
            {
                if ((this._AttendanceTableCSV != value))
                {
                    this.SendPropertyChanging();
                    this._AttendanceTableCSV = value;
                    this.SendPropertyChanged("AttendanceTableCSV");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Enrollment_tw_Registration", Storage="_tw_Registrations", ThisKey="EnrollmentID", OtherKey="EnrollmentID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TermJoinProgram_tw_Enrollment", Storage="_tw_TermJoinProgram", ThisKey="TermJoinProgramID", OtherKey="TermJoinProgramID", IsForeignKey=true)]
        public tw_TermJoinProgram tw_TermJoinProgram
        {
            get
            {
                return this._tw_TermJoinProgram.Entity;
            }
            set
            {
                tw_TermJoinProgram previousValue = this._tw_TermJoinProgram.Entity;
                if (((previousValue != value)
                            || (this._tw_TermJoinProgram.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_TermJoinProgram.Entity = null;
                        previousValue.tw_Enrollments.Remove(this);
                    }
                    this._tw_TermJoinProgram.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Enrollments.Add(this);
                        this._TermJoinProgramID = value.TermJoinProgramID;
                    }
                    else
                    {
                        this._TermJoinProgramID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_TermJoinProgram");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_Enrollment", Storage="_tw_Admission", ThisKey="AdmissionID", OtherKey="AdmissionID", IsForeignKey=true)]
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
                        previousValue.tw_Enrollments.Remove(this);
                    }
                    this._tw_Admission.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Enrollments.Add(this);
                        this._AdmissionID = value.AdmissionID;
                    }
                    else
                    {
                        this._AdmissionID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Admission");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CreditType_tw_Enrollment", Storage="_tw_CreditType", ThisKey="CreditTypeID", OtherKey="CreditTypeID", IsForeignKey=true)]
        public tw_CreditType tw_CreditType
        {
            get
            {
                return this._tw_CreditType.Entity;
            }
            set
            {
                tw_CreditType previousValue = this._tw_CreditType.Entity;
                if (((previousValue != value)
                            || (this._tw_CreditType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_CreditType.Entity = null;
                        previousValue.tw_Enrollments.Remove(this);
                    }
                    this._tw_CreditType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Enrollments.Add(this);
                        this._CreditTypeID = value.CreditTypeID;
                    }
                    else
                    {
                        this._CreditTypeID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_CreditType");
                }
            }
        }

        private void attach_tw_Registrations(tw_Registration entity)
        {
            this.SendPropertyChanging();
            entity.tw_Enrollment = this;
        }

        private void detach_tw_Registrations(tw_Registration entity)
        {
            this.SendPropertyChanging();
            entity.tw_Enrollment = null;
        }
    }
}
