/*
 * Holds one lead row as a LINQ to SQL entity. Each column property writes a private field and,
 * only when the value really changes, raises PropertyChanging before and PropertyChanged after, so
 * a DataContext tracking the object can record its prior state. Four EntitySet collections hold
 * the child rows whose LeadID matches this lead's LeadID, and adding or removing a child runs
 * attach and detach handlers that set or clear the child's tw_Lead. Six EntityRef parents are
 * reached through foreign key columns, and assigning one keeps the key field and that parent's
 * tw_Leads collection in step. Once a parent reference is loaded or assigned, its key property can
 * no longer be set directly and must change through the reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Lead, the row that Lead reads and writes; one column for each
    /// DataField property of Lead.
    /// </summary>
    [Table(Name = "dbo.tw_Lead")]
    public partial class tw_Lead : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every SendPropertyChanging call in this class. The empty property name signals
        /// a change without naming which property changed, and reusing one instance avoids an
        /// allocation on each setter call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing fields for the column properties. The Column attributes name them through
        /// Storage, so LINQ to SQL fills these fields directly when it reads a row, without going
        /// through the setters or raising their events.
        /// </summary>
        private Guid _LeadID;
        private Guid _SuperTermID;
        private Guid _ProgramID;
        private string _DateOfLead;
        private string _Firstname;
        private string _Lastname;
        private string _HtmlNote;
        private bool _NameNotKnown;
        private string _Gender;
        private string _DateOfBirth;
        private string _FamilyType;
        private Guid? _StartingTermID;
        private bool _IsSEVIS;
        private bool _IsReenrollment;
        private Guid? _ReenrollmentFromLeadID;
        private string _LeadSource;
        private Guid? _LeadSourceID;
        private Guid? _HeardAboutID;
        private string _HeardAboutOther;
        private string _HeardAboutDate;
        private Guid? _ClassOfID;
        private Guid? _StudentID;
        private Guid? _AdmissionID;
        private bool _IsSelfApplicant;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private string _MiddleName;
        private string _StudentIdentification;
        private string _GovernmentIdentification;
        private string _TrackingData;
        /// <summary>
        /// Child collections, one for each association in which another table's LeadID refers to
        /// this lead's LeadID.
        /// </summary>
        private EntitySet<tw_LeadJoinPerson> _tw_LeadJoinPersons;
        private EntitySet<tw_LeadApplication> _tw_LeadApplications;
        private EntitySet<tw_LeadInquiry> _tw_LeadInquiries;
        private EntitySet<tw_LeadContract> _tw_LeadContracts;
        /// <summary>
        /// Parent references, one for each foreign key column of this row. Each starts unloaded,
        /// and its HasLoadedOrAssignedValue is what the matching key setter checks before it allows
        /// a change.
        /// </summary>
        private EntityRef<tw_Admission> _tw_Admission;
        private EntityRef<tw_Student> _tw_Student;
        private EntityRef<tw_Term> _tw_Term;
        private EntityRef<tw_ClassOf> _tw_ClassOf;
        private EntityRef<tw_Program> _tw_Program;
        private EntityRef<tw_SuperTerm> _tw_SuperTerm;

        /// <summary>
        /// Each EntitySet receives this lead's attach and detach handlers, so adding a child to a
        /// collection also sets the child's back-reference to this lead.
        /// </summary>
        public tw_Lead()
        {
            _tw_LeadJoinPersons = new EntitySet<tw_LeadJoinPerson>(new Action<tw_LeadJoinPerson>(attach_tw_LeadJoinPersons), new Action<tw_LeadJoinPerson>(detach_tw_LeadJoinPersons));
            _tw_LeadApplications = new EntitySet<tw_LeadApplication>(new Action<tw_LeadApplication>(attach_tw_LeadApplications), new Action<tw_LeadApplication>(detach_tw_LeadApplications));
            _tw_LeadInquiries = new EntitySet<tw_LeadInquiry>(new Action<tw_LeadInquiry>(attach_tw_LeadInquiries), new Action<tw_LeadInquiry>(detach_tw_LeadInquiries));
            _tw_LeadContracts = new EntitySet<tw_LeadContract>(new Action<tw_LeadContract>(attach_tw_LeadContracts), new Action<tw_LeadContract>(detach_tw_LeadContracts));
            // A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false,
            // so the first assignment through any parent property always runs its body, even when
            // the assigned value is null.
            _tw_Admission = default(EntityRef<tw_Admission>);
            _tw_Student = default(EntityRef<tw_Student>);
            _tw_Term = default(EntityRef<tw_Term>);
            _tw_ClassOf = default(EntityRef<tw_ClassOf>);
            _tw_Program = default(EntityRef<tw_Program>);
            _tw_SuperTerm = default(EntityRef<tw_SuperTerm>);
        }

        /// <summary>
        /// Primary key. Because the setter compares values first, assigning the same Guid again
        /// raises no events and does not mark the row as changed.
        /// </summary>
        [Column(Storage = "_LeadID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadID
        { get { return _LeadID; } set { if (_LeadID != value) { SendPropertyChanging(); _LeadID = value; SendPropertyChanged("LeadID"); } } }

        /// <summary>
        /// Key for the tw_SuperTerm reference. The setter throws
        /// ForeignKeyReferenceAlreadyHasValueException once that reference is loaded or assigned,
        /// because the key and the referenced entity would otherwise disagree. Change it through
        /// tw_SuperTerm instead. ProgramID, StartingTermID, ClassOfID, StudentID and AdmissionID
        /// below follow the same rule for their own references.
        /// </summary>
        [Column(Storage = "_SuperTermID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid SuperTermID
        { get { return _SuperTermID; } set { if (_SuperTermID != value) { if (_tw_SuperTerm.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _SuperTermID = value; SendPropertyChanged("SuperTermID"); } } }

        [Column(Storage = "_ProgramID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ProgramID
        { get { return _ProgramID; } set { if (_ProgramID != value) { if (_tw_Program.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ProgramID = value; SendPropertyChanged("ProgramID"); } } }

        /// <summary>
        /// Stored as text of up to 50 characters, not as a date, and nothing in this class parses
        /// it or checks its format. The setter does not reject null, so the NOT NULL rule is kept
        /// only by the column.
        /// </summary>
        [Column(Storage = "_DateOfLead", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string DateOfLead
        { get { return _DateOfLead; } set { if (_DateOfLead != value) { SendPropertyChanging(); _DateOfLead = value; SendPropertyChanged("DateOfLead"); } } }

        [Column(Storage = "_Firstname", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Firstname
        { get { return _Firstname; } set { if (_Firstname != value) { SendPropertyChanging(); _Firstname = value; SendPropertyChanged("Firstname"); } } }

        [Column(Storage = "_Lastname", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Lastname
        { get { return _Lastname; } set { if (_Lastname != value) { SendPropertyChanging(); _Lastname = value; SendPropertyChanged("Lastname"); } } }

        /// <summary>
        /// An NVarChar(MAX) column, so unlike the fixed-length text columns there is no length
        /// limit to keep to here.
        /// </summary>
        [Column(Storage = "_HtmlNote", DbType = "NVarChar(MAX)")]
        public string HtmlNote
        { get { return _HtmlNote; } set { if (_HtmlNote != value) { SendPropertyChanging(); _HtmlNote = value; SendPropertyChanged("HtmlNote"); } } }

        /// <summary>
        /// Maps to Bit NOT NULL, so a new object holds false until it is set.
        /// </summary>
        [Column(Storage = "_NameNotKnown", DbType = "Bit NOT NULL")]
        public bool NameNotKnown
        { get { return _NameNotKnown; } set { if (_NameNotKnown != value) { SendPropertyChanging(); _NameNotKnown = value; SendPropertyChanged("NameNotKnown"); } } }

        [Column(Storage = "_Gender", DbType = "NVarChar(20)")]
        public string Gender
        { get { return _Gender; } set { if (_Gender != value) { SendPropertyChanging(); _Gender = value; SendPropertyChanged("Gender"); } } }

        [Column(Storage = "_DateOfBirth", DbType = "NVarChar(50)")]
        public string DateOfBirth
        { get { return _DateOfBirth; } set { if (_DateOfBirth != value) { SendPropertyChanging(); _DateOfBirth = value; SendPropertyChanged("DateOfBirth"); } } }

        [Column(Storage = "_FamilyType", DbType = "NVarChar(50)")]
        public string FamilyType
        { get { return _FamilyType; } set { if (_FamilyType != value) { SendPropertyChanging(); _FamilyType = value; SendPropertyChanged("FamilyType"); } } }

        /// <summary>
        /// Nullable key, so assigning null removes the link to a term. It is joined to TermID on
        /// the term side, as the tw_Term association shows.
        /// </summary>
        [Column(Storage = "_StartingTermID", DbType = "UniqueIdentifier")]
        public Guid? StartingTermID
        { get { return _StartingTermID; } set { if (_StartingTermID != value) { if (_tw_Term.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _StartingTermID = value; SendPropertyChanged("StartingTermID"); } } }

        [Column(Storage = "_IsSEVIS", DbType = "Bit NOT NULL")]
        public bool IsSEVIS
        { get { return _IsSEVIS; } set { if (_IsSEVIS != value) { SendPropertyChanging(); _IsSEVIS = value; SendPropertyChanged("IsSEVIS"); } } }

        [Column(Storage = "_IsReenrollment", DbType = "Bit NOT NULL")]
        public bool IsReenrollment
        { get { return _IsReenrollment; } set { if (_IsReenrollment != value) { SendPropertyChanging(); _IsReenrollment = value; SendPropertyChanged("IsReenrollment"); } } }

        /// <summary>
        /// No association guards this key, so it can be set at any time, and nothing in this class
        /// loads or checks the lead it names. LeadSourceID and HeardAboutID behave the same way.
        /// </summary>
        [Column(Storage = "_ReenrollmentFromLeadID", DbType = "UniqueIdentifier")]
        public Guid? ReenrollmentFromLeadID
        { get { return _ReenrollmentFromLeadID; } set { if (_ReenrollmentFromLeadID != value) { SendPropertyChanging(); _ReenrollmentFromLeadID = value; SendPropertyChanged("ReenrollmentFromLeadID"); } } }

        [Column(Storage = "_LeadSource", DbType = "NVarChar(255)")]
        public string LeadSource
        { get { return _LeadSource; } set { if (_LeadSource != value) { SendPropertyChanging(); _LeadSource = value; SendPropertyChanged("LeadSource"); } } }

        [Column(Storage = "_LeadSourceID", DbType = "UniqueIdentifier")]
        public Guid? LeadSourceID
        { get { return _LeadSourceID; } set { if (_LeadSourceID != value) { SendPropertyChanging(); _LeadSourceID = value; SendPropertyChanged("LeadSourceID"); } } }

        [Column(Storage = "_HeardAboutID", DbType = "UniqueIdentifier")]
        public Guid? HeardAboutID
        { get { return _HeardAboutID; } set { if (_HeardAboutID != value) { SendPropertyChanging(); _HeardAboutID = value; SendPropertyChanged("HeardAboutID"); } } }

        [Column(Storage = "_HeardAboutOther", DbType = "NVarChar(200)")]
        public string HeardAboutOther
        { get { return _HeardAboutOther; } set { if (_HeardAboutOther != value) { SendPropertyChanging(); _HeardAboutOther = value; SendPropertyChanged("HeardAboutOther"); } } }

        [Column(Storage = "_HeardAboutDate", DbType = "NVarChar(MAX)")]
        public string HeardAboutDate
        { get { return _HeardAboutDate; } set { if (_HeardAboutDate != value) { SendPropertyChanging(); _HeardAboutDate = value; SendPropertyChanged("HeardAboutDate"); } } }

        [Column(Storage = "_ClassOfID", DbType = "UniqueIdentifier")]
        public Guid? ClassOfID
        { get { return _ClassOfID; } set { if (_ClassOfID != value) { if (_tw_ClassOf.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ClassOfID = value; SendPropertyChanged("ClassOfID"); } } }

        [Column(Storage = "_StudentID", DbType = "UniqueIdentifier")]
        public Guid? StudentID
        { get { return _StudentID; } set { if (_StudentID != value) { if (_tw_Student.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _StudentID = value; SendPropertyChanged("StudentID"); } } }

        [Column(Storage = "_AdmissionID", DbType = "UniqueIdentifier")]
        public Guid? AdmissionID
        { get { return _AdmissionID; } set { if (_AdmissionID != value) { if (_tw_Admission.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _AdmissionID = value; SendPropertyChanged("AdmissionID"); } } }

        [Column(Storage = "_IsSelfApplicant", DbType = "Bit NOT NULL")]
        public bool IsSelfApplicant
        { get { return _IsSelfApplicant; } set { if (_IsSelfApplicant != value) { SendPropertyChanging(); _IsSelfApplicant = value; SendPropertyChanged("IsSelfApplicant"); } } }

        /// <summary>
        /// Created and Modified are real DateTime columns, unlike the date-like text columns above.
        /// This class never fills them in itself.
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

        [Column(Storage = "_MiddleName", DbType = "NVarChar(50)")]
        public string MiddleName
        { get { return _MiddleName; } set { if (_MiddleName != value) { SendPropertyChanging(); _MiddleName = value; SendPropertyChanged("MiddleName"); } } }

        [Column(Storage = "_StudentIdentification", DbType = "NVarChar(50)")]
        public string StudentIdentification
        { get { return _StudentIdentification; } set { if (_StudentIdentification != value) { SendPropertyChanging(); _StudentIdentification = value; SendPropertyChanged("StudentIdentification"); } } }

        [Column(Storage = "_GovernmentIdentification", DbType = "NVarChar(50)")]
        public string GovernmentIdentification
        { get { return _GovernmentIdentification; } set { if (_GovernmentIdentification != value) { SendPropertyChanging(); _GovernmentIdentification = value; SendPropertyChanged("GovernmentIdentification"); } } }

        [Column(Storage = "_TrackingData", DbType = "NVarChar(1000)")]
        public string TrackingData
        { get { return _TrackingData; } set { if (_TrackingData != value) { SendPropertyChanging(); _TrackingData = value; SendPropertyChanged("TrackingData"); } } }

        /// <summary>
        /// Children whose LeadID equals this lead's LeadID. The setter copies the given items in
        /// with Assign instead of replacing the collection object, so the attach and detach
        /// handlers run for the items that are added and removed.
        /// </summary>
        [Association(Name = "tw_Lead_tw_LeadJoinPerson", Storage = "_tw_LeadJoinPersons", ThisKey = "LeadID", OtherKey = "LeadID")]
        public EntitySet<tw_LeadJoinPerson> tw_LeadJoinPersons
        { get { return _tw_LeadJoinPersons; } set { _tw_LeadJoinPersons.Assign(value); } }

        [Association(Name = "tw_Lead_tw_LeadApplication", Storage = "_tw_LeadApplications", ThisKey = "LeadID", OtherKey = "LeadID")]
        public EntitySet<tw_LeadApplication> tw_LeadApplications
        { get { return _tw_LeadApplications; } set { _tw_LeadApplications.Assign(value); } }

        [Association(Name = "tw_Lead_tw_LeadInquiry", Storage = "_tw_LeadInquiries", ThisKey = "LeadID", OtherKey = "LeadID")]
        public EntitySet<tw_LeadInquiry> tw_LeadInquiries
        { get { return _tw_LeadInquiries; } set { _tw_LeadInquiries.Assign(value); } }

        [Association(Name = "tw_Lead_tw_LeadContract", Storage = "_tw_LeadContracts", ThisKey = "LeadID", OtherKey = "LeadID")]
        public EntitySet<tw_LeadContract> tw_LeadContracts
        { get { return _tw_LeadContracts; } set { _tw_LeadContracts.Assign(value); } }

        /// <summary>
        /// Parent reference for AdmissionID. IsForeignKey marks this row as the holder of the key,
        /// and the setter keeps the reference, the key field and the admission's tw_Leads
        /// collection in agreement.
        /// </summary>
        [Association(Name = "tw_Admission_tw_Lead", Storage = "_tw_Admission", ThisKey = "AdmissionID", OtherKey = "AdmissionID", IsForeignKey = true)]
        public tw_Admission tw_Admission
        {
            get { return _tw_Admission.Entity; }
            set
            {
                // Captured before anything changes, so the old parent can still be detached.
                tw_Admission previousValue = _tw_Admission.Entity;
                // Runs when the parent really changes, or on the first assignment ever. For
                // example, on a new lead, assigning null gives a previousValue of null equal to
                // value, but HasLoadedOrAssignedValue is false. The body therefore still runs,
                // marks the reference as assigned and sets AdmissionID to null, and from then on
                // setting AdmissionID directly throws.
                if (previousValue != value || _tw_Admission.HasLoadedOrAssignedValue == false)
                {
                    // Raised once, before the reference and the key change, so change tracking
                    // sees the values as they were.
                    SendPropertyChanging();
                    // The reference is cleared before Remove is called. If removal sets this
                    // property back to null, the re-entrant call then finds no difference on an
                    // assigned reference and returns without doing anything.
                    if (previousValue != null) { _tw_Admission.Entity = null; previousValue.tw_Leads.Remove(this); }
                    // Assigned before Add for the same reason: if the collection sets this
                    // property to the same value again, the re-entrant call finds previousValue
                    // equal to value and stops.
                    _tw_Admission.Entity = value;
                    // Writes the key field directly instead of going through AdmissionID, because
                    // that setter would throw now that the reference holds a value. As a result no
                    // PropertyChanged is raised for AdmissionID, only for tw_Admission.
                    if (value != null) { value.tw_Leads.Add(this); _AdmissionID = value.AdmissionID; }
                    else _AdmissionID = default(Guid?);
                    SendPropertyChanged("tw_Admission");
                }
            }
        }

        /// <summary>
        /// Same pattern as tw_Admission, keeping StudentID and the student's tw_Leads collection in
        /// step.
        /// </summary>
        [Association(Name = "tw_Student_tw_Lead", Storage = "_tw_Student", ThisKey = "StudentID", OtherKey = "StudentID", IsForeignKey = true)]
        public tw_Student tw_Student
        {
            get { return _tw_Student.Entity; }
            set
            {
                tw_Student previousValue = _tw_Student.Entity;
                if (previousValue != value || _tw_Student.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Student.Entity = null; previousValue.tw_Leads.Remove(this); }
                    _tw_Student.Entity = value;
                    if (value != null) { value.tw_Leads.Add(this); _StudentID = value.StudentID; }
                    else _StudentID = default(Guid?);
                    SendPropertyChanged("tw_Student");
                }
            }
        }

        /// <summary>
        /// Joins StartingTermID on this row to TermID on the term. Clearing the reference sets
        /// StartingTermID to null.
        /// </summary>
        [Association(Name = "tw_Term_tw_Lead", Storage = "_tw_Term", ThisKey = "StartingTermID", OtherKey = "TermID", IsForeignKey = true)]
        public tw_Term tw_Term
        {
            get { return _tw_Term.Entity; }
            set
            {
                tw_Term previousValue = _tw_Term.Entity;
                if (previousValue != value || _tw_Term.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Term.Entity = null; previousValue.tw_Leads.Remove(this); }
                    _tw_Term.Entity = value;
                    if (value != null) { value.tw_Leads.Add(this); _StartingTermID = value.TermID; }
                    else _StartingTermID = default(Guid?);
                    SendPropertyChanged("tw_Term");
                }
            }
        }

        /// <summary>
        /// Same pattern, keeping ClassOfID and the class-of row's tw_Leads collection in step.
        /// </summary>
        [Association(Name = "tw_ClassOf_tw_Lead", Storage = "_tw_ClassOf", ThisKey = "ClassOfID", OtherKey = "ClassOfID", IsForeignKey = true)]
        public tw_ClassOf tw_ClassOf
        {
            get { return _tw_ClassOf.Entity; }
            set
            {
                tw_ClassOf previousValue = _tw_ClassOf.Entity;
                if (previousValue != value || _tw_ClassOf.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_ClassOf.Entity = null; previousValue.tw_Leads.Remove(this); }
                    _tw_ClassOf.Entity = value;
                    if (value != null) { value.tw_Leads.Add(this); _ClassOfID = value.ClassOfID; }
                    else _ClassOfID = default(Guid?);
                    SendPropertyChanged("tw_ClassOf");
                }
            }
        }

        /// <summary>
        /// ProgramID is a non-nullable Guid, so unlike the nullable keys it cannot be cleared to
        /// null through this reference.
        /// </summary>
        [Association(Name = "tw_Program_tw_Lead", Storage = "_tw_Program", ThisKey = "ProgramID", OtherKey = "ProgramID", IsForeignKey = true)]
        public tw_Program tw_Program
        {
            get { return _tw_Program.Entity; }
            set
            {
                tw_Program previousValue = _tw_Program.Entity;
                if (previousValue != value || _tw_Program.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Program.Entity = null; previousValue.tw_Leads.Remove(this); }
                    _tw_Program.Entity = value;
                    // Assigning null to tw_Program stores default(Guid) in ProgramID instead of
                    // null.
                    if (value != null) { value.tw_Leads.Add(this); _ProgramID = value.ProgramID; }
                    else _ProgramID = default(Guid);
                    SendPropertyChanged("tw_Program");
                }
            }
        }

        /// <summary>
        /// SuperTermID is non-nullable as well, so clearing this reference also stores
        /// default(Guid) in it.
        /// </summary>
        [Association(Name = "tw_SuperTerm_tw_Lead", Storage = "_tw_SuperTerm", ThisKey = "SuperTermID", OtherKey = "SuperTermID", IsForeignKey = true)]
        public tw_SuperTerm tw_SuperTerm
        {
            get { return _tw_SuperTerm.Entity; }
            set
            {
                tw_SuperTerm previousValue = _tw_SuperTerm.Entity;
                if (previousValue != value || _tw_SuperTerm.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_SuperTerm.Entity = null; previousValue.tw_Leads.Remove(this); }
                    _tw_SuperTerm.Entity = value;
                    if (value != null) { value.tw_Leads.Add(this); _SuperTermID = value.SuperTermID; }
                    else _SuperTermID = default(Guid);
                    SendPropertyChanged("tw_SuperTerm");
                }
            }
        }

        /// <summary>
        /// Called by _tw_LeadJoinPersons when a child is added. It announces the coming change on
        /// this lead, then points the child's tw_Lead at this lead so the child's side agrees with
        /// the collection.
        /// </summary>
        private void attach_tw_LeadJoinPersons(tw_LeadJoinPerson entity) { SendPropertyChanging(); entity.tw_Lead = this; }
        /// <summary>
        /// Called when a child is removed from the collection, and clears that child's
        /// back-reference.
        /// </summary>
        private void detach_tw_LeadJoinPersons(tw_LeadJoinPerson entity) { SendPropertyChanging(); entity.tw_Lead = null; }

        /// <summary>
        /// Same attach and detach pair as above, for tw_LeadApplications.
        /// </summary>
        private void attach_tw_LeadApplications(tw_LeadApplication entity) { SendPropertyChanging(); entity.tw_Lead = this; }
        private void detach_tw_LeadApplications(tw_LeadApplication entity) { SendPropertyChanging(); entity.tw_Lead = null; }

        /// <summary>
        /// Same pair, for tw_LeadInquiries.
        /// </summary>
        private void attach_tw_LeadInquiries(tw_LeadInquiry entity) { SendPropertyChanging(); entity.tw_Lead = this; }
        private void detach_tw_LeadInquiries(tw_LeadInquiry entity) { SendPropertyChanging(); entity.tw_Lead = null; }

        /// <summary>
        /// Same pair, for tw_LeadContracts.
        /// </summary>
        private void attach_tw_LeadContracts(tw_LeadContract entity) { SendPropertyChanging(); entity.tw_Lead = this; }
        private void detach_tw_LeadContracts(tw_LeadContract entity) { SendPropertyChanging(); entity.tw_Lead = null; }

        /// <summary>
        /// A DataContext subscribes to this event when it tracks an object that implements
        /// INotifyPropertyChanging. Every handler receives the shared arguments with an empty
        /// property name.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks for subscribers before invoking, so an untracked object pays only for the null
        /// check. The method is virtual, so a derived class can override it.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates new arguments on each call carrying the name of the property that changed,
        /// unlike the shared changing arguments.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
