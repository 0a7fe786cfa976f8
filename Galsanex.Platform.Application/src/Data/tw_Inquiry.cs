/*
 * Holds one inquiry row for LINQ to SQL and links it to its neighbours: two child collections,
 * admissions and inquiry joins whose InquiryID is this row's, and six parent references, each
 * backed by a scalar key column. A parent can be set through its key property, which throws once
 * the reference has been loaded or assigned. It can also be set through the reference property,
 * which leaves the old parent's tw_Inquiries, joins the new one's and copies its id into the key
 * field. Every column setter raises PropertyChanging before and PropertyChanged after a real
 * change, so a tracking DataContext sees the old values.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Inquiry, the row that Inquiry reads and writes; one column for each
    /// DataField property of Inquiry.
    /// </summary>
    [Table(Name = "dbo.tw_Inquiry")]
    public partial class tw_Inquiry : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _InquiryID;
        private Guid? _MetaDataGroupID;
        private DateTime _DateOfInquiry;
        private string _InquiryType;
        private Guid _InquiryFor;
        private string _InquiryMethod;
        private string _InquiryStatus;
        private string _Firstname;
        private string _Lastname;
        private string _Gender;
        private Guid? _ParentWorkflowID;
        private Guid? _HeardAboutID;
        private string _HeardAboutOther;
        private DateTime? _HeardAboutDate;
        private Guid? _ClassOfID;
        private Guid? _StudentID;
        private Guid? _UseExistingAdmissionID;
        private Guid? _SuperTermID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private DateTime? _DateOfBirth;
        private string _TrackingData;
        /// <summary>
        /// Children that point back at this inquiry by InquiryID; every Add or Remove on these sets
        /// runs the matching attach or detach callback further down.
        /// </summary>
        private EntitySet<tw_Admission> _tw_Admissions;
        private EntitySet<tw_InquiryJoin> _tw_InquiryJoins;
        /// <summary>
        /// One cached parent per foreign key; in field order the keys are MetaDataGroupID,
        /// ParentWorkflowID, UseExistingAdmissionID, StudentID, ClassOfID and InquiryFor. Each key
        /// field must agree with its reference, so the reference setters write the key field and
        /// the key setters refuse once the reference is in play.
        /// </summary>
        private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;
        private EntityRef<tw_Workflow> _tw_Workflow;
        private EntityRef<tw_Admission> _tw_Admission;
        private EntityRef<tw_Student> _tw_Student;
        private EntityRef<tw_ClassOf> _tw_ClassOf;
        private EntityRef<tw_Program> _tw_Program;

        public tw_Inquiry()
        {
            // These are wired before any child can be added, since within this class the callbacks
            // are what set a child's back reference.
            _tw_Admissions = new EntitySet<tw_Admission>(new Action<tw_Admission>(attach_tw_Admissions), new Action<tw_Admission>(detach_tw_Admissions));
            _tw_InquiryJoins = new EntitySet<tw_InquiryJoin>(new Action<tw_InquiryJoin>(attach_tw_InquiryJoins), new Action<tw_InquiryJoin>(detach_tw_InquiryJoins));
            // A default EntityRef is empty and reports HasLoadedOrAssignedValue as false, which
            // keeps every key property writable until its reference is loaded or assigned.
            _tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
            _tw_Workflow = default(EntityRef<tw_Workflow>);
            _tw_Admission = default(EntityRef<tw_Admission>);
            _tw_Student = default(EntityRef<tw_Student>);
            _tw_ClassOf = default(EntityRef<tw_ClassOf>);
            _tw_Program = default(EntityRef<tw_Program>);
        }

        [Column(Storage = "_InquiryID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid InquiryID
        { get { return _InquiryID; } set { if (_InquiryID != value) { SendPropertyChanging(); _InquiryID = value; SendPropertyChanged("InquiryID"); } } }

        /// <summary>
        /// Once tw_MetaDataGroup has been loaded or assigned, a new key here throws
        /// ForeignKeyReferenceAlreadyHasValueException, since key and cached group would disagree;
        /// move the inquiry through tw_MetaDataGroup instead. Writing the current value again does
        /// not throw, because the check sits inside the inequality test.
        /// </summary>
        [Column(Storage = "_MetaDataGroupID", DbType = "UniqueIdentifier")]
        public Guid? MetaDataGroupID
        { get { return _MetaDataGroupID; } set { if (_MetaDataGroupID != value) { if (_tw_MetaDataGroup.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _MetaDataGroupID = value; SendPropertyChanged("MetaDataGroupID"); } } }

        [Column(Storage = "_DateOfInquiry", DbType = "DateTime NOT NULL")]
        public DateTime DateOfInquiry
        { get { return _DateOfInquiry; } set { if (_DateOfInquiry != value) { SendPropertyChanging(); _DateOfInquiry = value; SendPropertyChanged("DateOfInquiry"); } } }

        [Column(Storage = "_InquiryType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string InquiryType
        { get { return _InquiryType; } set { if (_InquiryType != value) { SendPropertyChanging(); _InquiryType = value; SendPropertyChanged("InquiryType"); } } }

        /// <summary>
        /// Despite its name, this is the foreign key for tw_Program, matched against ProgramID, so
        /// it obeys the same throw-once-referenced rule; of the parent keys here it is the only one
        /// that is NOT NULL.
        /// </summary>
        [Column(Storage = "_InquiryFor", DbType = "UniqueIdentifier NOT NULL")]
        public Guid InquiryFor
        { get { return _InquiryFor; } set { if (_InquiryFor != value) { if (_tw_Program.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _InquiryFor = value; SendPropertyChanged("InquiryFor"); } } }

        [Column(Storage = "_InquiryMethod", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string InquiryMethod
        { get { return _InquiryMethod; } set { if (_InquiryMethod != value) { SendPropertyChanging(); _InquiryMethod = value; SendPropertyChanged("InquiryMethod"); } } }

        [Column(Storage = "_InquiryStatus", DbType = "NVarChar(MAX)")]
        public string InquiryStatus
        { get { return _InquiryStatus; } set { if (_InquiryStatus != value) { SendPropertyChanging(); _InquiryStatus = value; SendPropertyChanged("InquiryStatus"); } } }

        [Column(Storage = "_Firstname", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Firstname
        { get { return _Firstname; } set { if (_Firstname != value) { SendPropertyChanging(); _Firstname = value; SendPropertyChanged("Firstname"); } } }

        [Column(Storage = "_Lastname", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Lastname
        { get { return _Lastname; } set { if (_Lastname != value) { SendPropertyChanging(); _Lastname = value; SendPropertyChanged("Lastname"); } } }

        [Column(Storage = "_Gender", DbType = "NVarChar(MAX)")]
        public string Gender
        { get { return _Gender; } set { if (_Gender != value) { SendPropertyChanging(); _Gender = value; SendPropertyChanged("Gender"); } } }

        /// <summary>
        /// Key for tw_Workflow, matched against WorkflowID, with the same rule as MetaDataGroupID.
        /// </summary>
        [Column(Storage = "_ParentWorkflowID", DbType = "UniqueIdentifier")]
        public Guid? ParentWorkflowID
        { get { return _ParentWorkflowID; } set { if (_ParentWorkflowID != value) { if (_tw_Workflow.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ParentWorkflowID = value; SendPropertyChanged("ParentWorkflowID"); } } }

        /// <summary>
        /// HeardAboutID and SuperTermID have no association in this class, so their setters never
        /// throw and no reference is kept in step with them.
        /// </summary>
        [Column(Storage = "_HeardAboutID", DbType = "UniqueIdentifier")]
        public Guid? HeardAboutID
        { get { return _HeardAboutID; } set { if (_HeardAboutID != value) { SendPropertyChanging(); _HeardAboutID = value; SendPropertyChanged("HeardAboutID"); } } }

        [Column(Storage = "_HeardAboutOther", DbType = "NVarChar(MAX)")]
        public string HeardAboutOther
        { get { return _HeardAboutOther; } set { if (_HeardAboutOther != value) { SendPropertyChanging(); _HeardAboutOther = value; SendPropertyChanged("HeardAboutOther"); } } }

        [Column(Storage = "_HeardAboutDate", DbType = "DateTime")]
        public DateTime? HeardAboutDate
        { get { return _HeardAboutDate; } set { if (_HeardAboutDate != value) { SendPropertyChanging(); _HeardAboutDate = value; SendPropertyChanged("HeardAboutDate"); } } }

        [Column(Storage = "_ClassOfID", DbType = "UniqueIdentifier")]
        public Guid? ClassOfID
        { get { return _ClassOfID; } set { if (_ClassOfID != value) { if (_tw_ClassOf.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ClassOfID = value; SendPropertyChanged("ClassOfID"); } } }

        [Column(Storage = "_StudentID", DbType = "UniqueIdentifier")]
        public Guid? StudentID
        { get { return _StudentID; } set { if (_StudentID != value) { if (_tw_Student.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _StudentID = value; SendPropertyChanged("StudentID"); } } }

        /// <summary>
        /// Key for tw_Admission, matched against AdmissionID; this inquiry pointing at one
        /// admission is a different relation from tw_Admissions.
        /// </summary>
        [Column(Storage = "_UseExistingAdmissionID", DbType = "UniqueIdentifier")]
        public Guid? UseExistingAdmissionID
        { get { return _UseExistingAdmissionID; } set { if (_UseExistingAdmissionID != value) { if (_tw_Admission.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _UseExistingAdmissionID = value; SendPropertyChanged("UseExistingAdmissionID"); } } }

        [Column(Storage = "_SuperTermID", DbType = "UniqueIdentifier")]
        public Guid? SuperTermID
        { get { return _SuperTermID; } set { if (_SuperTermID != value) { SendPropertyChanging(); _SuperTermID = value; SendPropertyChanged("SuperTermID"); } } }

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

        [Column(Storage = "_DateOfBirth", DbType = "DateTime")]
        public DateTime? DateOfBirth
        { get { return _DateOfBirth; } set { if (_DateOfBirth != value) { SendPropertyChanging(); _DateOfBirth = value; SendPropertyChanged("DateOfBirth"); } } }

        [Column(Storage = "_TrackingData", DbType = "NVarChar(MAX)")]
        public string TrackingData
        { get { return _TrackingData; } set { if (_TrackingData != value) { SendPropertyChanging(); _TrackingData = value; SendPropertyChanged("TrackingData"); } } }

        /// <summary>
        /// Assign swaps the contents rather than the EntitySet object, running detach for each
        /// admission that leaves and attach for each that arrives, so the callbacks stay wired.
        /// </summary>
        [Association(Name = "tw_Inquiry_tw_Admission", Storage = "_tw_Admissions", ThisKey = "InquiryID", OtherKey = "InquiryID")]
        public EntitySet<tw_Admission> tw_Admissions
        { get { return _tw_Admissions; } set { _tw_Admissions.Assign(value); } }

        [Association(Name = "tw_Inquiry_tw_InquiryJoin", Storage = "_tw_InquiryJoins", ThisKey = "InquiryID", OtherKey = "InquiryID")]
        public EntitySet<tw_InquiryJoin> tw_InquiryJoins
        { get { return _tw_InquiryJoins; } set { _tw_InquiryJoins.Assign(value); } }

        /// <summary>
        /// Keeps three things in step: this EntityRef, the group's tw_Inquiries and the
        /// MetaDataGroupID field. The five reference properties after it repeat these steps, each
        /// with its own key field.
        /// </summary>
        [Association(Name = "tw_MetaDataGroup_tw_Inquiry", Storage = "_tw_MetaDataGroup", ThisKey = "MetaDataGroupID", OtherKey = "MetaDataGroupID", IsForeignKey = true)]
        public tw_MetaDataGroup tw_MetaDataGroup
        {
            get { return _tw_MetaDataGroup.Entity; }
            set
            {
                tw_MetaDataGroup previousValue = _tw_MetaDataGroup.Entity;
                // Runs on a real change, or when the reference was never loaded or assigned, so a
                // first assignment of null still counts. Example: on a new inquiry,
                // tw_MetaDataGroup = null skips the unlink, stores null, clears MetaDataGroupID
                // and marks the reference assigned; after that, setting MetaDataGroupID to any
                // other value throws.
                if (previousValue != value || _tw_MetaDataGroup.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before Remove so that, if removing from the old group's
                    // collection calls back into this setter with null, the nested call finds no
                    // previous value on an assigned reference and does nothing.
                    if (previousValue != null) { _tw_MetaDataGroup.Entity = null; previousValue.tw_Inquiries.Remove(this); }
                    _tw_MetaDataGroup.Entity = value;
                    // Entity is stored before Add for the same reason. The key goes straight into
                    // the field, not through MetaDataGroupID, whose setter would throw now that
                    // the reference is assigned. Example: assigning a group whose MetaDataGroupID
                    // is G adds this inquiry to its tw_Inquiries and leaves MetaDataGroupID equal
                    // to G.
                    if (value != null) { value.tw_Inquiries.Add(this); _MetaDataGroupID = value.MetaDataGroupID; }
                    else _MetaDataGroupID = default(Guid?);
                    // The changed event names only the reference property; MetaDataGroupID changed
                    // too but gets no event of its own.
                    SendPropertyChanged("tw_MetaDataGroup");
                }
            }
        }

        /// <summary>
        /// Same steps, copying the workflow's WorkflowID into ParentWorkflowID.
        /// </summary>
        [Association(Name = "tw_Workflow_tw_Inquiry", Storage = "_tw_Workflow", ThisKey = "ParentWorkflowID", OtherKey = "WorkflowID", IsForeignKey = true)]
        public tw_Workflow tw_Workflow
        {
            get { return _tw_Workflow.Entity; }
            set
            {
                tw_Workflow previousValue = _tw_Workflow.Entity;
                if (previousValue != value || _tw_Workflow.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Workflow.Entity = null; previousValue.tw_Inquiries.Remove(this); }
                    _tw_Workflow.Entity = value;
                    if (value != null) { value.tw_Inquiries.Add(this); _ParentWorkflowID = value.WorkflowID; }
                    else _ParentWorkflowID = default(Guid?);
                    SendPropertyChanged("tw_Workflow");
                }
            }
        }

        [Association(Name = "tw_Admission_tw_Inquiry", Storage = "_tw_Admission", ThisKey = "UseExistingAdmissionID", OtherKey = "AdmissionID", IsForeignKey = true)]
        public tw_Admission tw_Admission
        {
            get { return _tw_Admission.Entity; }
            set
            {
                tw_Admission previousValue = _tw_Admission.Entity;
                if (previousValue != value || _tw_Admission.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Admission.Entity = null; previousValue.tw_Inquiries.Remove(this); }
                    _tw_Admission.Entity = value;
                    if (value != null) { value.tw_Inquiries.Add(this); _UseExistingAdmissionID = value.AdmissionID; }
                    else _UseExistingAdmissionID = default(Guid?);
                    SendPropertyChanged("tw_Admission");
                }
            }
        }

        [Association(Name = "tw_Student_tw_Inquiry", Storage = "_tw_Student", ThisKey = "StudentID", OtherKey = "StudentID", IsForeignKey = true)]
        public tw_Student tw_Student
        {
            get { return _tw_Student.Entity; }
            set
            {
                tw_Student previousValue = _tw_Student.Entity;
                if (previousValue != value || _tw_Student.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Student.Entity = null; previousValue.tw_Inquiries.Remove(this); }
                    _tw_Student.Entity = value;
                    if (value != null) { value.tw_Inquiries.Add(this); _StudentID = value.StudentID; }
                    else _StudentID = default(Guid?);
                    SendPropertyChanged("tw_Student");
                }
            }
        }

        [Association(Name = "tw_ClassOf_tw_Inquiry", Storage = "_tw_ClassOf", ThisKey = "ClassOfID", OtherKey = "ClassOfID", IsForeignKey = true)]
        public tw_ClassOf tw_ClassOf
        {
            get { return _tw_ClassOf.Entity; }
            set
            {
                tw_ClassOf previousValue = _tw_ClassOf.Entity;
                if (previousValue != value || _tw_ClassOf.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_ClassOf.Entity = null; previousValue.tw_Inquiries.Remove(this); }
                    _tw_ClassOf.Entity = value;
                    if (value != null) { value.tw_Inquiries.Add(this); _ClassOfID = value.ClassOfID; }
                    else _ClassOfID = default(Guid?);
                    SendPropertyChanged("tw_ClassOf");
                }
            }
        }

        /// <summary>
        /// Same steps with one difference: InquiryFor is not nullable, so clearing tw_Program
        /// writes default(Guid) into it instead of null. That default stays in the NOT NULL column
        /// unless another program is assigned before the row is written.
        /// </summary>
        [Association(Name = "tw_Program_tw_Inquiry", Storage = "_tw_Program", ThisKey = "InquiryFor", OtherKey = "ProgramID", IsForeignKey = true)]
        public tw_Program tw_Program
        {
            get { return _tw_Program.Entity; }
            set
            {
                tw_Program previousValue = _tw_Program.Entity;
                if (previousValue != value || _tw_Program.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Program.Entity = null; previousValue.tw_Inquiries.Remove(this); }
                    _tw_Program.Entity = value;
                    if (value != null) { value.tw_Inquiries.Add(this); _InquiryFor = value.ProgramID; }
                    else _InquiryFor = default(Guid);
                    SendPropertyChanged("tw_Program");
                }
            }
        }

        /// <summary>
        /// Each callback raises this inquiry's PropertyChanging, then sets the admission's
        /// tw_Inquiry to this inquiry on attach or to null on detach.
        /// </summary>
        private void attach_tw_Admissions(tw_Admission entity) { SendPropertyChanging(); entity.tw_Inquiry = this; }
        private void detach_tw_Admissions(tw_Admission entity) { SendPropertyChanging(); entity.tw_Inquiry = null; }

        /// <summary>
        /// The join side shows the full loop: tw_InquiryJoin.tw_Inquiry stores this inquiry and
        /// then adds itself to tw_InquiryJoins. This callback then sets the join's tw_Inquiry to
        /// this same inquiry, and the nested set finds it unchanged and returns.
        /// </summary>
        private void attach_tw_InquiryJoins(tw_InquiryJoin entity) { SendPropertyChanging(); entity.tw_Inquiry = this; }
        private void detach_tw_InquiryJoins(tw_InquiryJoin entity) { SendPropertyChanging(); entity.tw_Inquiry = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This must run before the field is written, never after, so a tracker listening for
        /// PropertyChanging can still read the old value.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
