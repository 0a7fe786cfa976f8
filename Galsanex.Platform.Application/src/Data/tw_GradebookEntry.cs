/*
 * Maps a gradebook entry row for LINQ to SQL, with title, description, grading type, instructions,
 * an extra-credit flag, point totals, a due date and audit columns. The entry belongs to one
 * tw_Gradebook through the required GradebookID, and optionally to a tw_CourseJoinAssessmentPeriod
 * through CourseJoinAssessmentPeriodID. It owns two child sets, student progress item entries and
 * registration join entries, both keyed by GradebookEntryID. Each reference setter keeps its key
 * and the other side's tw_GradebookEntries collection in step, and each child set sets or clears
 * the child's tw_GradebookEntry as items are added or removed.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_GradebookEntry, the row that GradebookEntry reads and writes; one column for each
    /// DataField property of GradebookEntry.
    /// </summary>
    [Table(Name = "dbo.tw_GradebookEntry")]
    public partial class tw_GradebookEntry : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused across instances and calls because Changing notifications here name no property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _GradebookEntryID;
        private Guid? _GradebookCategoryID;
        private Guid _GradebookID;
        private Guid? _CourseJoinAssessmentPeriodID;
        private string _Title;
        private string _Description;
        private string _GradingType;
        private string _Instructions;
        private bool _IsExtraCredit;
        private int _TotalPoints;
        private DateTime? _DueDate;
        private int? _OutOfTotalPoints;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Child rows whose GradebookEntryID equals this entry's key. Both sets are created in the
        /// constructor so that the attach and detach callbacks are in place before any item is
        /// added.
        /// </summary>
        private EntitySet<tw_GradebookStudentProgressItemEntry> _tw_GradebookStudentProgressItemEntries;
        private EntitySet<tw_RegistrationJoinGradebookEntry> _tw_RegistrationJoinGradebookEntries;
        /// <summary>
        /// Parent references. Both begin unloaded, which lets the matching key setters accept
        /// values until a reference is loaded or assigned.
        /// </summary>
        private EntityRef<tw_Gradebook> _tw_Gradebook;
        private EntityRef<tw_CourseJoinAssessmentPeriod> _tw_CourseJoinAssessmentPeriod;

        public tw_GradebookEntry()
        {
            // Adding an item to this set calls attach_tw_GradebookStudentProgressItemEntries,
            // which points the item's tw_GradebookEntry at this entry; removing calls the detach
            // method, which clears it.
            _tw_GradebookStudentProgressItemEntries = new EntitySet<tw_GradebookStudentProgressItemEntry>(new Action<tw_GradebookStudentProgressItemEntry>(attach_tw_GradebookStudentProgressItemEntries), new Action<tw_GradebookStudentProgressItemEntry>(detach_tw_GradebookStudentProgressItemEntries));
            _tw_RegistrationJoinGradebookEntries = new EntitySet<tw_RegistrationJoinGradebookEntry>(new Action<tw_RegistrationJoinGradebookEntry>(attach_tw_RegistrationJoinGradebookEntries), new Action<tw_RegistrationJoinGradebookEntry>(detach_tw_RegistrationJoinGradebookEntries));
            _tw_Gradebook = default(EntityRef<tw_Gradebook>);
            _tw_CourseJoinAssessmentPeriod = default(EntityRef<tw_CourseJoinAssessmentPeriod>);
        }

        [Column(Storage = "_GradebookEntryID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid GradebookEntryID
        { get { return _GradebookEntryID; } set { if (_GradebookEntryID != value) { SendPropertyChanging(); _GradebookEntryID = value; SendPropertyChanged("GradebookEntryID"); } } }

        /// <summary>
        /// Unlike GradebookID and CourseJoinAssessmentPeriodID, no reference is mapped on this key
        /// here, so its setter never throws and only raises the change events.
        /// </summary>
        [Column(Storage = "_GradebookCategoryID", DbType = "UniqueIdentifier")]
        public Guid? GradebookCategoryID
        { get { return _GradebookCategoryID; } set { if (_GradebookCategoryID != value) { SendPropertyChanging(); _GradebookCategoryID = value; SendPropertyChanged("GradebookCategoryID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Gradebook is loaded or
        /// assigned. From then on, move the entry by setting tw_Gradebook, which writes this field
        /// itself.
        /// </summary>
        [Column(Storage = "_GradebookID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid GradebookID
        { get { return _GradebookID; } set { if (_GradebookID != value) { if (_tw_Gradebook.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _GradebookID = value; SendPropertyChanged("GradebookID"); } } }

        /// <summary>
        /// Same guard, but against tw_CourseJoinAssessmentPeriod; null is a valid value since the
        /// column allows it.
        /// </summary>
        [Column(Storage = "_CourseJoinAssessmentPeriodID", DbType = "UniqueIdentifier")]
        public Guid? CourseJoinAssessmentPeriodID
        { get { return _CourseJoinAssessmentPeriodID; } set { if (_CourseJoinAssessmentPeriodID != value) { if (_tw_CourseJoinAssessmentPeriod.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CourseJoinAssessmentPeriodID = value; SendPropertyChanged("CourseJoinAssessmentPeriodID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_GradingType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string GradingType
        { get { return _GradingType; } set { if (_GradingType != value) { SendPropertyChanging(); _GradingType = value; SendPropertyChanged("GradingType"); } } }

        [Column(Storage = "_Instructions", DbType = "NVarChar(MAX)")]
        public string Instructions
        { get { return _Instructions; } set { if (_Instructions != value) { SendPropertyChanging(); _Instructions = value; SendPropertyChanged("Instructions"); } } }

        [Column(Storage = "_IsExtraCredit", DbType = "Bit NOT NULL")]
        public bool IsExtraCredit
        { get { return _IsExtraCredit; } set { if (_IsExtraCredit != value) { SendPropertyChanging(); _IsExtraCredit = value; SendPropertyChanged("IsExtraCredit"); } } }

        /// <summary>
        /// TotalPoints is required while OutOfTotalPoints is nullable, and neither setter checks
        /// its range, so zero or negative numbers are stored as given.
        /// </summary>
        [Column(Storage = "_TotalPoints", DbType = "Int NOT NULL")]
        public int TotalPoints
        { get { return _TotalPoints; } set { if (_TotalPoints != value) { SendPropertyChanging(); _TotalPoints = value; SendPropertyChanged("TotalPoints"); } } }

        [Column(Storage = "_DueDate", DbType = "DateTime")]
        public DateTime? DueDate
        { get { return _DueDate; } set { if (_DueDate != value) { SendPropertyChanging(); _DueDate = value; SendPropertyChanged("DueDate"); } } }

        [Column(Storage = "_OutOfTotalPoints", DbType = "Int")]
        public int? OutOfTotalPoints
        { get { return _OutOfTotalPoints; } set { if (_OutOfTotalPoints != value) { SendPropertyChanging(); _OutOfTotalPoints = value; SendPropertyChanged("OutOfTotalPoints"); } } }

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
        /// Assign replaces the contents of the existing set, so the attach and detach callbacks
        /// fire for items leaving and joining, and the tracked set object stays the same.
        /// </summary>
        [Association(Name = "tw_GradebookEntry_tw_GradebookStudentProgressItemEntry", Storage = "_tw_GradebookStudentProgressItemEntries", ThisKey = "GradebookEntryID", OtherKey = "GradebookEntryID")]
        public EntitySet<tw_GradebookStudentProgressItemEntry> tw_GradebookStudentProgressItemEntries
        { get { return _tw_GradebookStudentProgressItemEntries; } set { _tw_GradebookStudentProgressItemEntries.Assign(value); } }

        [Association(Name = "tw_GradebookEntry_tw_RegistrationJoinGradebookEntry", Storage = "_tw_RegistrationJoinGradebookEntries", ThisKey = "GradebookEntryID", OtherKey = "GradebookEntryID")]
        public EntitySet<tw_RegistrationJoinGradebookEntry> tw_RegistrationJoinGradebookEntries
        { get { return _tw_RegistrationJoinGradebookEntries; } set { _tw_RegistrationJoinGradebookEntries.Assign(value); } }

        [Association(Name = "tw_Gradebook_tw_GradebookEntry", Storage = "_tw_Gradebook", ThisKey = "GradebookID", OtherKey = "GradebookID", IsForeignKey = true)]
        public tw_Gradebook tw_Gradebook
        {
            get { return _tw_Gradebook.Entity; }
            set
            {
                tw_Gradebook previousValue = _tw_Gradebook.Entity;
                // Also runs on the first assignment of null to an unloaded reference, so the
                // reference becomes assigned and GradebookID is reset to Guid.Empty. After that,
                // the GradebookID setter throws on any change.
                if (previousValue != value || _tw_Gradebook.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before the old gradebook's collection drops this entry, so
                    // a removal callback that sets this property to null re-enters with nothing to
                    // change.
                    if (previousValue != null) { _tw_Gradebook.Entity = null; previousValue.tw_GradebookEntries.Remove(this); }
                    _tw_Gradebook.Entity = value;
                    // The field is written directly because the property setter would throw now
                    // that the reference is assigned. If the collection's add callback sets this
                    // property to value again, previousValue already equals value and the call
                    // returns.
                    if (value != null) { value.tw_GradebookEntries.Add(this); _GradebookID = value.GradebookID; }
                    else _GradebookID = default(Guid);
                    SendPropertyChanged("tw_Gradebook");
                }
            }
        }

        [Association(Name = "tw_CourseJoinAssessmentPeriod_tw_GradebookEntry", Storage = "_tw_CourseJoinAssessmentPeriod", ThisKey = "CourseJoinAssessmentPeriodID", OtherKey = "CourseJoinAssessmentPeriodID", IsForeignKey = true)]
        public tw_CourseJoinAssessmentPeriod tw_CourseJoinAssessmentPeriod
        {
            get { return _tw_CourseJoinAssessmentPeriod.Entity; }
            set
            {
                tw_CourseJoinAssessmentPeriod previousValue = _tw_CourseJoinAssessmentPeriod.Entity;
                // Same pattern as tw_Gradebook. The other side's collection is also named
                // tw_GradebookEntries, but it lives on the period rather than the gradebook.
                if (previousValue != value || _tw_CourseJoinAssessmentPeriod.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_CourseJoinAssessmentPeriod.Entity = null; previousValue.tw_GradebookEntries.Remove(this); }
                    _tw_CourseJoinAssessmentPeriod.Entity = value;
                    // Null clears the optional key to null rather than to an empty Guid, so an
                    // entry can be detached from its period while keeping its gradebook.
                    if (value != null) { value.tw_GradebookEntries.Add(this); _CourseJoinAssessmentPeriodID = value.CourseJoinAssessmentPeriodID; }
                    else _CourseJoinAssessmentPeriodID = default(Guid?);
                    SendPropertyChanged("tw_CourseJoinAssessmentPeriod");
                }
            }
        }

        /// <summary>
        /// SendPropertyChanging runs on this entry first, so listeners see it as changing before
        /// the child's reference is moved to or away from it.
        /// </summary>
        private void attach_tw_GradebookStudentProgressItemEntries(tw_GradebookStudentProgressItemEntry entity) { SendPropertyChanging(); entity.tw_GradebookEntry = this; }
        private void detach_tw_GradebookStudentProgressItemEntries(tw_GradebookStudentProgressItemEntry entity) { SendPropertyChanging(); entity.tw_GradebookEntry = null; }

        private void attach_tw_RegistrationJoinGradebookEntries(tw_RegistrationJoinGradebookEntry entity) { SendPropertyChanging(); entity.tw_GradebookEntry = this; }
        private void detach_tw_RegistrationJoinGradebookEntries(tw_RegistrationJoinGradebookEntry entity) { SendPropertyChanging(); entity.tw_GradebookEntry = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires with the shared empty-name args before each write; both helpers do nothing when no
        /// handler is attached.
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
