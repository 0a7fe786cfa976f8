/*
 * LINQ to SQL entity for one super-term row, which is also the parent end of seven one-to-many
 * links to child tables joined on SuperTermID. Scalar setters all follow the same pattern:
 * compare, raise PropertyChanging, store, then raise PropertyChanged with the property name. The
 * child collections are EntitySets built in the constructor with attach and detach callbacks.
 * Adding a child to a collection points the child's tw_SuperTerm back at this row, and removing
 * one clears it. Collection membership changes raise PropertyChanging on this row but never
 * PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_SuperTerm, the row that SuperTerm reads and writes; one column for each
    /// DataField property of SuperTerm.
    /// </summary>
    [Table(Name = "dbo.tw_SuperTerm")]
    public partial class tw_SuperTerm : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every PropertyChanging raise on this type; the empty name means the notice
        /// does not say which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _SuperTermID;
        private string _Title;
        private string _Description;
        private string _Code;
        /// <summary>
        /// The begin and end dates, and the work dates below, are kept as text, not DateTime, and
        /// this class neither parses nor checks their format. The two pairs also differ in width:
        /// NVarChar(MAX) here against NVarChar(50) for the work dates.
        /// </summary>
        private string _BeginDate;
        private string _EndDate;
        private string _WorkBeginDate;
        private string _WorkEndDate;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// There is one EntitySet per child table. Each is created once in the constructor and
        /// never replaced, since the collection setters only copy into it.
        /// </summary>
        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions;
        private EntitySet<tw_LeadEnrollmentConfiguration> _tw_LeadEnrollmentConfigurations;
        private EntitySet<tw_OutsideSuperTerm> _tw_OutsideSuperTerms;
        private EntitySet<tw_LeadContractPaymentSchedule> _tw_LeadContractPaymentSchedules;
        private EntitySet<tw_Term> _tw_Terms;
        private EntitySet<tw_VolunteerWorkRequirement> _tw_VolunteerWorkRequirements;
        private EntitySet<tw_Lead> _tw_Leads;

        public tw_SuperTerm()
        {
            // Passing the attach and detach methods here is what makes Add and Remove on each
            // collection also set the child's back reference; a set built without them would
            // change only the list.
            _tw_ExtendedCareSessions = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(attach_tw_ExtendedCareSessions), new Action<tw_ExtendedCareSession>(detach_tw_ExtendedCareSessions));
            _tw_LeadEnrollmentConfigurations = new EntitySet<tw_LeadEnrollmentConfiguration>(new Action<tw_LeadEnrollmentConfiguration>(attach_tw_LeadEnrollmentConfigurations), new Action<tw_LeadEnrollmentConfiguration>(detach_tw_LeadEnrollmentConfigurations));
            _tw_OutsideSuperTerms = new EntitySet<tw_OutsideSuperTerm>(new Action<tw_OutsideSuperTerm>(attach_tw_OutsideSuperTerms), new Action<tw_OutsideSuperTerm>(detach_tw_OutsideSuperTerms));
            _tw_LeadContractPaymentSchedules = new EntitySet<tw_LeadContractPaymentSchedule>(new Action<tw_LeadContractPaymentSchedule>(attach_tw_LeadContractPaymentSchedules), new Action<tw_LeadContractPaymentSchedule>(detach_tw_LeadContractPaymentSchedules));
            _tw_Terms = new EntitySet<tw_Term>(new Action<tw_Term>(attach_tw_Terms), new Action<tw_Term>(detach_tw_Terms));
            _tw_VolunteerWorkRequirements = new EntitySet<tw_VolunteerWorkRequirement>(new Action<tw_VolunteerWorkRequirement>(attach_tw_VolunteerWorkRequirements), new Action<tw_VolunteerWorkRequirement>(detach_tw_VolunteerWorkRequirements));
            _tw_Leads = new EntitySet<tw_Lead>(new Action<tw_Lead>(attach_tw_Leads), new Action<tw_Lead>(detach_tw_Leads));
        }

        /// <summary>
        /// This primary key is the value each child's SuperTermID must equal for the associations
        /// below to link that child to this row.
        /// </summary>
        [Column(Storage = "_SuperTermID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid SuperTermID
        { get { return _SuperTermID; } set { if (_SuperTermID != value) { SendPropertyChanging(); _SuperTermID = value; SendPropertyChanged("SuperTermID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(1000)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// Code is a required column of up to 50 characters. The setter itself checks neither
        /// length nor null.
        /// </summary>
        [Column(Storage = "_Code", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        [Column(Storage = "_BeginDate", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string BeginDate
        { get { return _BeginDate; } set { if (_BeginDate != value) { SendPropertyChanging(); _BeginDate = value; SendPropertyChanged("BeginDate"); } } }

        [Column(Storage = "_EndDate", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string EndDate
        { get { return _EndDate; } set { if (_EndDate != value) { SendPropertyChanging(); _EndDate = value; SendPropertyChanged("EndDate"); } } }

        [Column(Storage = "_WorkBeginDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string WorkBeginDate
        { get { return _WorkBeginDate; } set { if (_WorkBeginDate != value) { SendPropertyChanging(); _WorkBeginDate = value; SendPropertyChanged("WorkBeginDate"); } } }

        [Column(Storage = "_WorkEndDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string WorkEndDate
        { get { return _WorkEndDate; } set { if (_WorkEndDate != value) { SendPropertyChanging(); _WorkEndDate = value; SendPropertyChanged("WorkEndDate"); } } }

        /// <summary>
        /// A new instance holds DateTime.MinValue here until set. That lies below the SQL Server
        /// datetime range, so Created and Modified need real values before an insert.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
        public Guid? ModifiedBy
        { get { return _ModifiedBy; } set { if (_ModifiedBy != value) { SendPropertyChanging(); _ModifiedBy = value; SendPropertyChanged("ModifiedBy"); } } }

        /// <summary>
        /// ThisKey and OtherKey both name SuperTermID, so a child belongs to this row when its own
        /// SuperTermID equals this row's key. IsForeignKey is absent because the foreign key lives
        /// on the child side.
        /// </summary>
        [Association(Name = "tw_SuperTerm_tw_ExtendedCareSession", Storage = "_tw_ExtendedCareSessions", ThisKey = "SuperTermID", OtherKey = "SuperTermID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions
        { get { return _tw_ExtendedCareSessions; } set { _tw_ExtendedCareSessions.Assign(value); } }

        /// <summary>
        /// Each collection setter passes the given sequence to Assign, which copies its items into
        /// the existing set rather than swapping the instance, so the attach and detach callbacks
        /// run for entities added or removed.
        /// </summary>
        [Association(Name = "tw_SuperTerm_tw_LeadEnrollmentConfiguration", Storage = "_tw_LeadEnrollmentConfigurations", ThisKey = "SuperTermID", OtherKey = "SuperTermID")]
        public EntitySet<tw_LeadEnrollmentConfiguration> tw_LeadEnrollmentConfigurations
        { get { return _tw_LeadEnrollmentConfigurations; } set { _tw_LeadEnrollmentConfigurations.Assign(value); } }

        [Association(Name = "tw_SuperTerm_tw_OutsideSuperTerm", Storage = "_tw_OutsideSuperTerms", ThisKey = "SuperTermID", OtherKey = "SuperTermID")]
        public EntitySet<tw_OutsideSuperTerm> tw_OutsideSuperTerms
        { get { return _tw_OutsideSuperTerms; } set { _tw_OutsideSuperTerms.Assign(value); } }

        [Association(Name = "tw_SuperTerm_tw_LeadContractPaymentSchedule", Storage = "_tw_LeadContractPaymentSchedules", ThisKey = "SuperTermID", OtherKey = "SuperTermID")]
        public EntitySet<tw_LeadContractPaymentSchedule> tw_LeadContractPaymentSchedules
        { get { return _tw_LeadContractPaymentSchedules; } set { _tw_LeadContractPaymentSchedules.Assign(value); } }

        [Association(Name = "tw_SuperTerm_tw_Term", Storage = "_tw_Terms", ThisKey = "SuperTermID", OtherKey = "SuperTermID")]
        public EntitySet<tw_Term> tw_Terms
        { get { return _tw_Terms; } set { _tw_Terms.Assign(value); } }

        [Association(Name = "tw_SuperTerm_tw_VolunteerWorkRequirement", Storage = "_tw_VolunteerWorkRequirements", ThisKey = "SuperTermID", OtherKey = "SuperTermID")]
        public EntitySet<tw_VolunteerWorkRequirement> tw_VolunteerWorkRequirements
        { get { return _tw_VolunteerWorkRequirements; } set { _tw_VolunteerWorkRequirements.Assign(value); } }

        [Association(Name = "tw_SuperTerm_tw_Lead", Storage = "_tw_Leads", ThisKey = "SuperTermID", OtherKey = "SuperTermID")]
        public EntitySet<tw_Lead> tw_Leads
        { get { return _tw_Leads; } set { _tw_Leads.Assign(value); } }

        /// <summary>
        /// SendPropertyChanging comes first so this row is recorded as changing before the child's
        /// reference moves. The assignment then runs the child's own tw_SuperTerm setter.
        /// </summary>
        private void attach_tw_ExtendedCareSessions(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_SuperTerm = this; }
        /// <summary>
        /// Detach sets the child's reference to null rather than to another parent, so a removed
        /// child is left with no super-term until it is reassigned.
        /// </summary>
        private void detach_tw_ExtendedCareSessions(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_SuperTerm = null; }

        private void attach_tw_LeadEnrollmentConfigurations(tw_LeadEnrollmentConfiguration entity) { SendPropertyChanging(); entity.tw_SuperTerm = this; }
        private void detach_tw_LeadEnrollmentConfigurations(tw_LeadEnrollmentConfiguration entity) { SendPropertyChanging(); entity.tw_SuperTerm = null; }

        private void attach_tw_OutsideSuperTerms(tw_OutsideSuperTerm entity) { SendPropertyChanging(); entity.tw_SuperTerm = this; }
        private void detach_tw_OutsideSuperTerms(tw_OutsideSuperTerm entity) { SendPropertyChanging(); entity.tw_SuperTerm = null; }

        private void attach_tw_LeadContractPaymentSchedules(tw_LeadContractPaymentSchedule entity) { SendPropertyChanging(); entity.tw_SuperTerm = this; }
        private void detach_tw_LeadContractPaymentSchedules(tw_LeadContractPaymentSchedule entity) { SendPropertyChanging(); entity.tw_SuperTerm = null; }

        private void attach_tw_Terms(tw_Term entity) { SendPropertyChanging(); entity.tw_SuperTerm = this; }
        private void detach_tw_Terms(tw_Term entity) { SendPropertyChanging(); entity.tw_SuperTerm = null; }

        private void attach_tw_VolunteerWorkRequirements(tw_VolunteerWorkRequirement entity) { SendPropertyChanging(); entity.tw_SuperTerm = this; }
        private void detach_tw_VolunteerWorkRequirements(tw_VolunteerWorkRequirement entity) { SendPropertyChanging(); entity.tw_SuperTerm = null; }

        /// <summary>
        /// Same pairing as the collections above, for leads: attach points the lead at this row,
        /// and detach clears its reference.
        /// </summary>
        private void attach_tw_Leads(tw_Lead entity) { SendPropertyChanging(); entity.tw_SuperTerm = this; }
        private void detach_tw_Leads(tw_Lead entity) { SendPropertyChanging(); entity.tw_SuperTerm = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so a subclass can add work to every change notice; the event is raised only when
        /// at least one handler is attached.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Unlike the changing notice, each raise builds new args carrying the property name, such
        /// as Title.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
