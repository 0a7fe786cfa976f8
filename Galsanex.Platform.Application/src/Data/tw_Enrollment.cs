/*
 * Holds one dbo.tw_Enrollment row as a LINQ to SQL entity so a DataContext can track and save
 * edits to it. Each column property does nothing when given its current value. Otherwise it raises
 * PropertyChanging, writes its field, then raises PropertyChanged with its own name. Three
 * required parents (term program, admission, credit type) each pair a key column with an
 * EntityRef. Their navigation setters keep the key and the parent's tw_Enrollments collection in
 * step, and each raw key setter refuses a new value once its parent is loaded or assigned. The
 * tw_Registrations set calls back on add and remove to point each registration at this enrollment
 * or clear it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Enrollment, the row that Enrollment reads and writes; one column for each
    /// DataField property of Enrollment.
    /// </summary>
    [Table(Name = "dbo.tw_Enrollment")]
    public partial class tw_Enrollment : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name goes out on every PropertyChanging.
        /// Listeners learn that some property of this row is about to change but not which one;
        /// only PropertyChanged carries the name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _EnrollmentID;
        private Guid _AdmissionID;
        private Guid _TermJoinProgramID;
        private Guid _CreditTypeID;
        private Guid? _SchoolDistrictID;
        private Guid? _LeadID;
        private string _EnrollmentDate;
        private bool _AutoRegister;
        private string _TranscriptNotes;
        private string _AttendanceNotes;
        private string _GeneratedAttendanceNotes;
        private bool _CanLeaveCampus;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private decimal? _CommunityServiceHours;
        private string _AttendanceTableCSV;
        private EntitySet<tw_Registration> _tw_Registrations;
        /// <summary>
        /// Each EntityRef holds a parent row, and its HasLoadedOrAssignedValue flag decides whether
        /// the matching ID property may still be set directly.
        /// </summary>
        private EntityRef<tw_TermJoinProgram> _tw_TermJoinProgram;
        private EntityRef<tw_Admission> _tw_Admission;
        private EntityRef<tw_CreditType> _tw_CreditType;

        public tw_Enrollment()
        {
            // Adding a registration to the set runs attach_tw_Registrations and removing one runs
            // detach_tw_Registrations, so each child's back-reference follows the collection.
            _tw_Registrations = new EntitySet<tw_Registration>(new Action<tw_Registration>(attach_tw_Registrations), new Action<tw_Registration>(detach_tw_Registrations));
            _tw_TermJoinProgram = default(EntityRef<tw_TermJoinProgram>);
            _tw_Admission = default(EntityRef<tw_Admission>);
            _tw_CreditType = default(EntityRef<tw_CreditType>);
        }

        /// <summary>
        /// Every column setter compares first, so assigning an equal value raises no event and the
        /// row is not marked as changed.
        /// </summary>
        [Column(Storage = "_EnrollmentID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid EnrollmentID
        { get { return _EnrollmentID; } set { if (_EnrollmentID != value) { SendPropertyChanging(); _EnrollmentID = value; SendPropertyChanged("EnrollmentID"); } } }

        /// <summary>
        /// Once tw_Admission is loaded or assigned, setting a different AdmissionID throws
        /// ForeignKeyReferenceAlreadyHasValueException. Change the parent through tw_Admission
        /// instead, which writes this key itself. Re-setting the same value never throws because
        /// the comparison runs before the guard.
        /// </summary>
        [Column(Storage = "_AdmissionID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid AdmissionID
        { get { return _AdmissionID; } set { if (_AdmissionID != value) { if (_tw_Admission.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _AdmissionID = value; SendPropertyChanged("AdmissionID"); } } }

        [Column(Storage = "_TermJoinProgramID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TermJoinProgramID
        { get { return _TermJoinProgramID; } set { if (_TermJoinProgramID != value) { if (_tw_TermJoinProgram.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TermJoinProgramID = value; SendPropertyChanged("TermJoinProgramID"); } } }

        [Column(Storage = "_CreditTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CreditTypeID
        { get { return _CreditTypeID; } set { if (_CreditTypeID != value) { if (_tw_CreditType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CreditTypeID = value; SendPropertyChanged("CreditTypeID"); } } }

        [Column(Storage = "_SchoolDistrictID", DbType = "UniqueIdentifier")]
        public Guid? SchoolDistrictID
        { get { return _SchoolDistrictID; } set { if (_SchoolDistrictID != value) { SendPropertyChanging(); _SchoolDistrictID = value; SendPropertyChanged("SchoolDistrictID"); } } }

        [Column(Storage = "_LeadID", DbType = "UniqueIdentifier")]
        public Guid? LeadID
        { get { return _LeadID; } set { if (_LeadID != value) { SendPropertyChanging(); _LeadID = value; SendPropertyChanged("LeadID"); } } }

        /// <summary>
        /// The enrollment date is held as unbounded text and may not be null; nothing here parses
        /// or checks its format.
        /// </summary>
        [Column(Storage = "_EnrollmentDate", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string EnrollmentDate
        { get { return _EnrollmentDate; } set { if (_EnrollmentDate != value) { SendPropertyChanging(); _EnrollmentDate = value; SendPropertyChanged("EnrollmentDate"); } } }

        [Column(Storage = "_AutoRegister", DbType = "Bit NOT NULL")]
        public bool AutoRegister
        { get { return _AutoRegister; } set { if (_AutoRegister != value) { SendPropertyChanging(); _AutoRegister = value; SendPropertyChanged("AutoRegister"); } } }

        /// <summary>
        /// The setter does not check the 4000-character limit; only the database rejects a longer
        /// string, when the row is written.
        /// </summary>
        [Column(Storage = "_TranscriptNotes", DbType = "NVarChar(4000)")]
        public string TranscriptNotes
        { get { return _TranscriptNotes; } set { if (_TranscriptNotes != value) { SendPropertyChanging(); _TranscriptNotes = value; SendPropertyChanged("TranscriptNotes"); } } }

        [Column(Storage = "_AttendanceNotes", DbType = "NVarChar(4000)")]
        public string AttendanceNotes
        { get { return _AttendanceNotes; } set { if (_AttendanceNotes != value) { SendPropertyChanging(); _AttendanceNotes = value; SendPropertyChanged("AttendanceNotes"); } } }

        [Column(Storage = "_GeneratedAttendanceNotes", DbType = "NVarChar(4000)")]
        public string GeneratedAttendanceNotes
        { get { return _GeneratedAttendanceNotes; } set { if (_GeneratedAttendanceNotes != value) { SendPropertyChanging(); _GeneratedAttendanceNotes = value; SendPropertyChanged("GeneratedAttendanceNotes"); } } }

        [Column(Storage = "_CanLeaveCampus", DbType = "Bit NOT NULL")]
        public bool CanLeaveCampus
        { get { return _CanLeaveCampus; } set { if (_CanLeaveCampus != value) { SendPropertyChanging(); _CanLeaveCampus = value; SendPropertyChanged("CanLeaveCampus"); } } }

        /// <summary>
        /// default(DateTime) lies below the lowest value the SQL Server datetime type accepts, so
        /// Created and Modified need a real value before the row is inserted.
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
        /// Decimal(9,4) keeps four digits after the point and five before it, so 12.5 hours is
        /// stored as 12.5000 and values must stay below 100000 in magnitude.
        /// </summary>
        [Column(Storage = "_CommunityServiceHours", DbType = "Decimal(9,4)")]
        public decimal? CommunityServiceHours
        { get { return _CommunityServiceHours; } set { if (_CommunityServiceHours != value) { SendPropertyChanging(); _CommunityServiceHours = value; SendPropertyChanged("CommunityServiceHours"); } } }

        [Column(Storage = "_AttendanceTableCSV", DbType = "NVarChar(MAX)")]
        public string AttendanceTableCSV
        { get { return _AttendanceTableCSV; } set { if (_AttendanceTableCSV != value) { SendPropertyChanging(); _AttendanceTableCSV = value; SendPropertyChanged("AttendanceTableCSV"); } } }

        /// <summary>
        /// Assign refills the existing set rather than replacing the set object, so the callbacks
        /// wired in the constructor stay in place.
        /// </summary>
        [Association(Name = "tw_Enrollment_tw_Registration", Storage = "_tw_Registrations", ThisKey = "EnrollmentID", OtherKey = "EnrollmentID")]
        public EntitySet<tw_Registration> tw_Registrations
        { get { return _tw_Registrations; } set { _tw_Registrations.Assign(value); } }

        [Association(Name = "tw_TermJoinProgram_tw_Enrollment", Storage = "_tw_TermJoinProgram", ThisKey = "TermJoinProgramID", OtherKey = "TermJoinProgramID", IsForeignKey = true)]
        public tw_TermJoinProgram tw_TermJoinProgram
        {
            get { return _tw_TermJoinProgram.Entity; }
            set
            {
                tw_TermJoinProgram previousValue = _tw_TermJoinProgram.Entity;
                // The body runs when the parent differs or when the reference was never loaded or
                // assigned. A first assignment of null on a fresh row therefore still resets the
                // key and marks the reference assigned.
                if (previousValue != value || _tw_TermJoinProgram.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove is called. If removing from the old
                    // parent's collection assigns this property back, the setter finds no previous
                    // parent and does not repeat the removal.
                    if (previousValue != null) { _tw_TermJoinProgram.Entity = null; previousValue.tw_Enrollments.Remove(this); }
                    _tw_TermJoinProgram.Entity = value;
                    // The key field is written directly, past the guard in TermJoinProgramID that
                    // would now throw, and no separate PropertyChanged is raised for the ID.
                    if (value != null) { value.tw_Enrollments.Add(this); _TermJoinProgramID = value.TermJoinProgramID; }
                    else _TermJoinProgramID = default(Guid);
                    SendPropertyChanged("tw_TermJoinProgram");
                }
            }
        }

        [Association(Name = "tw_Admission_tw_Enrollment", Storage = "_tw_Admission", ThisKey = "AdmissionID", OtherKey = "AdmissionID", IsForeignKey = true)]
        public tw_Admission tw_Admission
        {
            get { return _tw_Admission.Entity; }
            set
            {
                tw_Admission previousValue = _tw_Admission.Entity;
                // Same sequence as tw_TermJoinProgram: detach from the old admission's
                // tw_Enrollments, attach to the new one and copy its AdmissionID, or reset the key
                // to default(Guid) when null is assigned.
                if (previousValue != value || _tw_Admission.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Admission.Entity = null; previousValue.tw_Enrollments.Remove(this); }
                    _tw_Admission.Entity = value;
                    if (value != null) { value.tw_Enrollments.Add(this); _AdmissionID = value.AdmissionID; }
                    else _AdmissionID = default(Guid);
                    SendPropertyChanged("tw_Admission");
                }
            }
        }

        [Association(Name = "tw_CreditType_tw_Enrollment", Storage = "_tw_CreditType", ThisKey = "CreditTypeID", OtherKey = "CreditTypeID", IsForeignKey = true)]
        public tw_CreditType tw_CreditType
        {
            get { return _tw_CreditType.Entity; }
            set
            {
                tw_CreditType previousValue = _tw_CreditType.Entity;
                // Same sequence again for the credit type, keeping CreditTypeID equal to the
                // assigned parent's key.
                if (previousValue != value || _tw_CreditType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_CreditType.Entity = null; previousValue.tw_Enrollments.Remove(this); }
                    _tw_CreditType.Entity = value;
                    if (value != null) { value.tw_Enrollments.Add(this); _CreditTypeID = value.CreditTypeID; }
                    else _CreditTypeID = default(Guid);
                    SendPropertyChanged("tw_CreditType");
                }
            }
        }

        /// <summary>
        /// The tw_Registrations set calls this when a registration is added, and setting the
        /// registration's tw_Enrollment makes its side of the association match. The detach
        /// callback below does the reverse with null.
        /// </summary>
        private void attach_tw_Registrations(tw_Registration entity) { SendPropertyChanging(); entity.tw_Enrollment = this; }
        private void detach_tw_Registrations(tw_Registration entity) { SendPropertyChanging(); entity.tw_Enrollment = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before any field is written, so a DataContext tracking this row can keep the
        /// original values it needs to build the update.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A new argument object is built on each call, carrying the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
