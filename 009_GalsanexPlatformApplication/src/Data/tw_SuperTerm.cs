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
    /// Maps to dbo.tw_SuperTerm, the row that SuperTerm reads and writes; one column for each
    /// DataField property of SuperTerm.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_SuperTerm")]
    public partial class tw_SuperTerm : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _SuperTermID;

        private string _Title;

        private string _Description;

        private string _Code;

        private string _BeginDate;

        private string _EndDate;

        private string _WorkBeginDate;

        private string _WorkEndDate;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions;

        private EntitySet<tw_LeadEnrollmentConfiguration> _tw_LeadEnrollmentConfigurations;

        private EntitySet<tw_OutsideSuperTerm> _tw_OutsideSuperTerms;

        private EntitySet<tw_LeadContractPaymentSchedule> _tw_LeadContractPaymentSchedules;

        private EntitySet<tw_Term> _tw_Terms;

        private EntitySet<tw_VolunteerWorkRequirement> _tw_VolunteerWorkRequirements;

        private EntitySet<tw_Lead> _tw_Leads;

        public tw_SuperTerm()
        {
            this._tw_ExtendedCareSessions = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(this.attach_tw_ExtendedCareSessions), new Action<tw_ExtendedCareSession>(this.detach_tw_ExtendedCareSessions));
            this._tw_LeadEnrollmentConfigurations = new EntitySet<tw_LeadEnrollmentConfiguration>(new Action<tw_LeadEnrollmentConfiguration>(this.attach_tw_LeadEnrollmentConfigurations), new Action<tw_LeadEnrollmentConfiguration>(this.detach_tw_LeadEnrollmentConfigurations));
            this._tw_OutsideSuperTerms = new EntitySet<tw_OutsideSuperTerm>(new Action<tw_OutsideSuperTerm>(this.attach_tw_OutsideSuperTerms), new Action<tw_OutsideSuperTerm>(this.detach_tw_OutsideSuperTerms));
            this._tw_LeadContractPaymentSchedules = new EntitySet<tw_LeadContractPaymentSchedule>(new Action<tw_LeadContractPaymentSchedule>(this.attach_tw_LeadContractPaymentSchedules), new Action<tw_LeadContractPaymentSchedule>(this.detach_tw_LeadContractPaymentSchedules));
            this._tw_Terms = new EntitySet<tw_Term>(new Action<tw_Term>(this.attach_tw_Terms), new Action<tw_Term>(this.detach_tw_Terms));
            this._tw_VolunteerWorkRequirements = new EntitySet<tw_VolunteerWorkRequirement>(new Action<tw_VolunteerWorkRequirement>(this.attach_tw_VolunteerWorkRequirements), new Action<tw_VolunteerWorkRequirement>(this.detach_tw_VolunteerWorkRequirements));
            this._tw_Leads = new EntitySet<tw_Lead>(new Action<tw_Lead>(this.attach_tw_Leads), new Action<tw_Lead>(this.detach_tw_Leads));
        }

        [Column(Storage="_SuperTermID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
                    this.SendPropertyChanging();
                    this._SuperTermID = value;
                    this.SendPropertyChanged("SuperTermID");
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

        [Column(Storage="_Description", DbType="NVarChar(1000)")]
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

        [Column(Storage="_Code", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                if ((this._Code != value))
                {
                    this.SendPropertyChanging();
                    this._Code = value;
                    this.SendPropertyChanged("Code");
                }
            }
        }

        [Column(Storage="_BeginDate", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string BeginDate
        {
            get
            {
                return this._BeginDate;
            }
            set
            {
                if ((this._BeginDate != value))
                {
                    this.SendPropertyChanging();
                    this._BeginDate = value;
                    this.SendPropertyChanged("BeginDate");
                }
            }
        }

        [Column(Storage="_EndDate", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                if ((this._EndDate != value))
                {
                    this.SendPropertyChanging();
                    this._EndDate = value;
                    this.SendPropertyChanged("EndDate");
                }
            }
        }

        [Column(Storage="_WorkBeginDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string WorkBeginDate
        {
            get
            {
                return this._WorkBeginDate;
            }
            set
            {
                if ((this._WorkBeginDate != value))
                {
                    this.SendPropertyChanging();
                    this._WorkBeginDate = value;
                    this.SendPropertyChanged("WorkBeginDate");
                }
            }
        }

        [Column(Storage="_WorkEndDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string WorkEndDate
        {
            get
            {
                return this._WorkEndDate;
            }
            set
            {
                if ((this._WorkEndDate != value))
                {
                    this.SendPropertyChanging();
                    this._WorkEndDate = value;
                    this.SendPropertyChanged("WorkEndDate");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_ExtendedCareSession", Storage="_tw_ExtendedCareSessions", ThisKey="SuperTermID", OtherKey="SuperTermID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions
        {
            get
            {
                return this._tw_ExtendedCareSessions;
            }
            set
            {
                this._tw_ExtendedCareSessions.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_LeadEnrollmentConfiguration", Storage="_tw_LeadEnrollmentConfigurations", ThisKey="SuperTermID", OtherKey="SuperTermID")]
        public EntitySet<tw_LeadEnrollmentConfiguration> tw_LeadEnrollmentConfigurations
        {
            get
            {
                return this._tw_LeadEnrollmentConfigurations;
            }
            set
            {
                this._tw_LeadEnrollmentConfigurations.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_OutsideSuperTerm", Storage="_tw_OutsideSuperTerms", ThisKey="SuperTermID", OtherKey="SuperTermID")]
        public EntitySet<tw_OutsideSuperTerm> tw_OutsideSuperTerms
        {
            get
            {
                return this._tw_OutsideSuperTerms;
            }
            set
            {
                this._tw_OutsideSuperTerms.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_LeadContractPaymentSchedule", Storage="_tw_LeadContractPaymentSchedules", ThisKey="SuperTermID", OtherKey="SuperTermID")]
        public EntitySet<tw_LeadContractPaymentSchedule> tw_LeadContractPaymentSchedules
        {
            get
            {
                return this._tw_LeadContractPaymentSchedules;
            }
            set
            {
                this._tw_LeadContractPaymentSchedules.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_Term", Storage="_tw_Terms", ThisKey="SuperTermID", OtherKey="SuperTermID")]
        public EntitySet<tw_Term> tw_Terms
        {
            get
            {
                return this._tw_Terms;
            }
            set
            {
                this._tw_Terms.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_VolunteerWorkRequirement", Storage="_tw_VolunteerWorkRequirements", ThisKey="SuperTermID", OtherKey="SuperTermID")]
        public EntitySet<tw_VolunteerWorkRequirement> tw_VolunteerWorkRequirements
        {
            get
            {
                return this._tw_VolunteerWorkRequirements;
            }
            set
            {
                this._tw_VolunteerWorkRequirements.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_Lead", Storage="_tw_Leads", ThisKey="SuperTermID", OtherKey="SuperTermID")]
        public EntitySet<tw_Lead> tw_Leads
        {
            get
            {
                return this._tw_Leads;
            }
            set
            {
                this._tw_Leads.Assign(value);
            }
        }

        private void attach_tw_ExtendedCareSessions(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = this;
        }

        private void detach_tw_ExtendedCareSessions(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = null;
        }

        private void attach_tw_LeadEnrollmentConfigurations(tw_LeadEnrollmentConfiguration entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = this;
        }

        private void detach_tw_LeadEnrollmentConfigurations(tw_LeadEnrollmentConfiguration entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = null;
        }

        private void attach_tw_OutsideSuperTerms(tw_OutsideSuperTerm entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = this;
        }

        private void detach_tw_OutsideSuperTerms(tw_OutsideSuperTerm entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = null;
        }

        private void attach_tw_LeadContractPaymentSchedules(tw_LeadContractPaymentSchedule entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = this;
        }

        private void detach_tw_LeadContractPaymentSchedules(tw_LeadContractPaymentSchedule entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = null;
        }

        private void attach_tw_Terms(tw_Term entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = this;
        }

        private void detach_tw_Terms(tw_Term entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = null;
        }

        private void attach_tw_VolunteerWorkRequirements(tw_VolunteerWorkRequirement entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = this;
        }

        private void detach_tw_VolunteerWorkRequirements(tw_VolunteerWorkRequirement entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = null;
        }

        private void attach_tw_Leads(tw_Lead entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = this;
        }

        private void detach_tw_Leads(tw_Lead entity)
        {
            this.SendPropertyChanging();
            entity.tw_SuperTerm = null;
        }
    }
}
