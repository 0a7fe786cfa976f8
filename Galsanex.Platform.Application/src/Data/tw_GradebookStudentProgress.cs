/*
 * Holds one row of dbo.tw_GradebookStudentProgress for LINQ to SQL and links it both ways. It is
 * the parent of two child sets, categories and items, and the child of a course and, optionally, a
 * course assessment period. The child sets are EntitySets wired in the constructor to attach and
 * detach callbacks. These set each child's back reference whenever the set gains or loses an
 * entity. The two parent references follow the same pattern as the other row classes: each setter
 * moves this record between the parents' tw_GradebookStudentProgresses collections, copies the
 * parent's key, and locks the matching key property once assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_GradebookStudentProgress, the row that GradebookStudentProgress reads and writes; one column for each
    /// DataField property of GradebookStudentProgress.
    /// </summary>
    [Table(Name = "dbo.tw_GradebookStudentProgress")]
    public partial class tw_GradebookStudentProgress : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging raise by every instance.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _GradebookStudentProgressID;
        private Guid _CourseID;
        private Guid? _CourseJoinAssessmentPeriodID;
        private string _Title;
        private bool _ReleaseToParents;
        private string _AsOfDate;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Child categories whose GradebookStudentProgressID matches this record's key.
        /// </summary>
        private EntitySet<tw_GradebookStudentProgressCategory> _tw_GradebookStudentProgressCategories;
        private EntitySet<tw_GradebookStudentProgressItem> _tw_GradebookStudentProgressItems;
        private EntityRef<tw_CourseJoinAssessmentPeriod> _tw_CourseJoinAssessmentPeriod;
        private EntityRef<tw_Course> _tw_Course;

        public tw_GradebookStudentProgress()
        {
            // Each set gets its callbacks here, before any entity can be added. Without them,
            // adding a child would not point the child back at this record.
            _tw_GradebookStudentProgressCategories = new EntitySet<tw_GradebookStudentProgressCategory>(new Action<tw_GradebookStudentProgressCategory>(attach_tw_GradebookStudentProgressCategories), new Action<tw_GradebookStudentProgressCategory>(detach_tw_GradebookStudentProgressCategories));
            _tw_GradebookStudentProgressItems = new EntitySet<tw_GradebookStudentProgressItem>(new Action<tw_GradebookStudentProgressItem>(attach_tw_GradebookStudentProgressItems), new Action<tw_GradebookStudentProgressItem>(detach_tw_GradebookStudentProgressItems));
            // Both parent references start unloaded, so CourseID and CourseJoinAssessmentPeriodID
            // can be set freely until a reference is loaded or assigned.
            _tw_CourseJoinAssessmentPeriod = default(EntityRef<tw_CourseJoinAssessmentPeriod>);
            _tw_Course = default(EntityRef<tw_Course>);
        }

        [Column(Storage = "_GradebookStudentProgressID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid GradebookStudentProgressID
        { get { return _GradebookStudentProgressID; } set { if (_GradebookStudentProgressID != value) { SendPropertyChanging(); _GradebookStudentProgressID = value; SendPropertyChanged("GradebookStudentProgressID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Course is loaded or assigned;
        /// change the course through tw_Course after that.
        /// </summary>
        [Column(Storage = "_CourseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CourseID
        { get { return _CourseID; } set { if (_CourseID != value) { if (_tw_Course.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CourseID = value; SendPropertyChanged("CourseID"); } } }

        /// <summary>
        /// Optional link: null means no assessment period. Like CourseID, it is locked once the
        /// tw_CourseJoinAssessmentPeriod reference is loaded or assigned.
        /// </summary>
        [Column(Storage = "_CourseJoinAssessmentPeriodID", DbType = "UniqueIdentifier")]
        public Guid? CourseJoinAssessmentPeriodID
        { get { return _CourseJoinAssessmentPeriodID; } set { if (_CourseJoinAssessmentPeriodID != value) { if (_tw_CourseJoinAssessmentPeriod.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CourseJoinAssessmentPeriodID = value; SendPropertyChanged("CourseJoinAssessmentPeriodID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_ReleaseToParents", DbType = "Bit NOT NULL")]
        public bool ReleaseToParents
        { get { return _ReleaseToParents; } set { if (_ReleaseToParents != value) { SendPropertyChanging(); _ReleaseToParents = value; SendPropertyChanged("ReleaseToParents"); } } }

        /// <summary>
        /// Kept as text of up to 50 characters, not a date; nothing here parses or checks its
        /// format.
        /// </summary>
        [Column(Storage = "_AsOfDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string AsOfDate
        { get { return _AsOfDate; } set { if (_AsOfDate != value) { SendPropertyChanging(); _AsOfDate = value; SendPropertyChanged("AsOfDate"); } } }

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

        [Association(Name = "tw_GradebookStudentProgress_tw_GradebookStudentProgressCategory", Storage = "_tw_GradebookStudentProgressCategories", ThisKey = "GradebookStudentProgressID", OtherKey = "GradebookStudentProgressID")]
        public EntitySet<tw_GradebookStudentProgressCategory> tw_GradebookStudentProgressCategories
        { get { return _tw_GradebookStudentProgressCategories; } set { _tw_GradebookStudentProgressCategories.Assign(value); } }

        [Association(Name = "tw_GradebookStudentProgress_tw_GradebookStudentProgressItem", Storage = "_tw_GradebookStudentProgressItems", ThisKey = "GradebookStudentProgressID", OtherKey = "GradebookStudentProgressID")]
        public EntitySet<tw_GradebookStudentProgressItem> tw_GradebookStudentProgressItems
        { get { return _tw_GradebookStudentProgressItems; } set { _tw_GradebookStudentProgressItems.Assign(value); } }

        [Association(Name = "tw_CourseJoinAssessmentPeriod_tw_GradebookStudentProgress", Storage = "_tw_CourseJoinAssessmentPeriod", ThisKey = "CourseJoinAssessmentPeriodID", OtherKey = "CourseJoinAssessmentPeriodID", IsForeignKey = true)]
        public tw_CourseJoinAssessmentPeriod tw_CourseJoinAssessmentPeriod
        {
            get { return _tw_CourseJoinAssessmentPeriod.Entity; }
            set
            {
                tw_CourseJoinAssessmentPeriod previousValue = _tw_CourseJoinAssessmentPeriod.Entity;
                // Runs when the period changes, or on the first assignment even if it is null.
                if (previousValue != value || _tw_CourseJoinAssessmentPeriod.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before removing from the old period's collection
                    // stops a callback from that collection from reentering with real work.
                    if (previousValue != null) { _tw_CourseJoinAssessmentPeriod.Entity = null; previousValue.tw_GradebookStudentProgresses.Remove(this); }
                    _tw_CourseJoinAssessmentPeriod.Entity = value;
                    // Clearing the period sets the key to null, so the record keeps its course but
                    // has no period.
                    if (value != null) { value.tw_GradebookStudentProgresses.Add(this); _CourseJoinAssessmentPeriodID = value.CourseJoinAssessmentPeriodID; }
                    else _CourseJoinAssessmentPeriodID = default(Guid?);
                    SendPropertyChanged("tw_CourseJoinAssessmentPeriod");
                }
            }
        }

        [Association(Name = "tw_Course_tw_GradebookStudentProgress", Storage = "_tw_Course", ThisKey = "CourseID", OtherKey = "CourseID", IsForeignKey = true)]
        public tw_Course tw_Course
        {
            get { return _tw_Course.Entity; }
            set
            {
                tw_Course previousValue = _tw_Course.Entity;
                // Same guard as the period reference. The first assignment always runs and then
                // locks the CourseID setter.
                if (previousValue != value || _tw_Course.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Course.Entity = null; previousValue.tw_GradebookStudentProgresses.Remove(this); }
                    _tw_Course.Entity = value;
                    // CourseID is not nullable, so clearing the course leaves Guid.Empty in the
                    // key rather than null.
                    if (value != null) { value.tw_GradebookStudentProgresses.Add(this); _CourseID = value.CourseID; }
                    else _CourseID = default(Guid);
                    SendPropertyChanged("tw_Course");
                }
            }
        }

        /// <summary>
        /// Called by the categories set when an entity is added. It announces a change on this
        /// record, then points the child's tw_GradebookStudentProgress at it.
        /// </summary>
        private void attach_tw_GradebookStudentProgressCategories(tw_GradebookStudentProgressCategory entity) { SendPropertyChanging(); entity.tw_GradebookStudentProgress = this; }
        /// <summary>
        /// Called when a category leaves the set. Clearing the child's back reference keeps the
        /// child from still naming this record.
        /// </summary>
        private void detach_tw_GradebookStudentProgressCategories(tw_GradebookStudentProgressCategory entity) { SendPropertyChanging(); entity.tw_GradebookStudentProgress = null; }

        /// <summary>
        /// Same attach rule for the items set: the parent signals a change before the child is
        /// linked.
        /// </summary>
        private void attach_tw_GradebookStudentProgressItems(tw_GradebookStudentProgressItem entity) { SendPropertyChanging(); entity.tw_GradebookStudentProgress = this; }
        private void detach_tw_GradebookStudentProgressItems(tw_GradebookStudentProgressItem entity) { SendPropertyChanging(); entity.tw_GradebookStudentProgress = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The tracker reads this before any field changes, so it must come first in every setter
        /// and callback.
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
