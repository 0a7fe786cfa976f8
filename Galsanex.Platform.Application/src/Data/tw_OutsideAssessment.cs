/*
 * Carries one dbo.tw_OutsideAssessment row, its parent tw_OutsideCourse reached through
 * OutsideCourseID, and the tw_CoreRequirementAreaJoinOutsideCourse rows that point at it through
 * OutsideAssessmentID. A column setter stores only a changed value, between PropertyChanging and
 * PropertyChanged. Setting tw_OutsideCourse moves this row between the courses'
 * tw_OutsideAssessments sets and copies the course key into OutsideCourseID; after that,
 * OutsideCourseID can no longer be set directly. OutsideTermID is a plain column here, with no
 * reference guarding it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_OutsideAssessment, the row that OutsideAssessment reads and writes; one column for each
    /// DataField property of OutsideAssessment.
    /// </summary>
    [Table(Name = "dbo.tw_OutsideAssessment")]
    public partial class tw_OutsideAssessment : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _OutsideAssessmentID;
        private Guid _OutsideCourseID;
        private Guid _OutsideTermID;
        private string _AssessmentDisplay;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_CoreRequirementAreaJoinOutsideCourse> _tw_CoreRequirementAreaJoinOutsideCourses;
        private EntityRef<tw_OutsideCourse> _tw_OutsideCourse;

        public tw_OutsideAssessment()
        {
            // The join set is built here so it exists before any join row is added; its callbacks
            // set or clear each join row's tw_OutsideAssessment.
            _tw_CoreRequirementAreaJoinOutsideCourses = new EntitySet<tw_CoreRequirementAreaJoinOutsideCourse>(new Action<tw_CoreRequirementAreaJoinOutsideCourse>(attach_tw_CoreRequirementAreaJoinOutsideCourses), new Action<tw_CoreRequirementAreaJoinOutsideCourse>(detach_tw_CoreRequirementAreaJoinOutsideCourses));
            _tw_OutsideCourse = default(EntityRef<tw_OutsideCourse>);
        }

        [Column(Storage = "_OutsideAssessmentID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid OutsideAssessmentID
        { get { return _OutsideAssessmentID; } set { if (_OutsideAssessmentID != value) { SendPropertyChanging(); _OutsideAssessmentID = value; SendPropertyChanged("OutsideAssessmentID"); } } }

        /// <summary>
        /// Setting the same key again is a no-op, but any other value throws
        /// ForeignKeyReferenceAlreadyHasValueException once tw_OutsideCourse holds a loaded or
        /// assigned value, so such changes go through tw_OutsideCourse instead.
        /// </summary>
        [Column(Storage = "_OutsideCourseID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid OutsideCourseID
        { get { return _OutsideCourseID; } set { if (_OutsideCourseID != value) { if (_tw_OutsideCourse.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _OutsideCourseID = value; SendPropertyChanged("OutsideCourseID"); } } }

        /// <summary>
        /// Unlike OutsideCourseID, this key has no reference in this class, so it can be changed at
        /// any time without a guard.
        /// </summary>
        [Column(Storage = "_OutsideTermID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid OutsideTermID
        { get { return _OutsideTermID; } set { if (_OutsideTermID != value) { SendPropertyChanging(); _OutsideTermID = value; SendPropertyChanged("OutsideTermID"); } } }

        /// <summary>
        /// Only the mapping declares this NOT NULL and at most 20 characters; the setter checks
        /// neither.
        /// </summary>
        [Column(Storage = "_AssessmentDisplay", DbType = "NVarChar(20) NOT NULL", CanBeNull = false)]
        public string AssessmentDisplay
        { get { return _AssessmentDisplay; } set { if (_AssessmentDisplay != value) { SendPropertyChanging(); _AssessmentDisplay = value; SendPropertyChanged("AssessmentDisplay"); } } }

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

        [Association(Name = "tw_OutsideAssessment_tw_CoreRequirementAreaJoinOutsideCourse", Storage = "_tw_CoreRequirementAreaJoinOutsideCourses", ThisKey = "OutsideAssessmentID", OtherKey = "OutsideAssessmentID")]
        public EntitySet<tw_CoreRequirementAreaJoinOutsideCourse> tw_CoreRequirementAreaJoinOutsideCourses
        { get { return _tw_CoreRequirementAreaJoinOutsideCourses; } set { _tw_CoreRequirementAreaJoinOutsideCourses.Assign(value); } }

        [Association(Name = "tw_OutsideCourse_tw_OutsideAssessment", Storage = "_tw_OutsideCourse", ThisKey = "OutsideCourseID", OtherKey = "OutsideCourseID", IsForeignKey = true)]
        public tw_OutsideCourse tw_OutsideCourse
        {
            get { return _tw_OutsideCourse.Entity; }
            set
            {
                tw_OutsideCourse previousValue = _tw_OutsideCourse.Entity;
                // A null assigned to a fresh row still runs the body: it marks the reference as
                // assigned and resets _OutsideCourseID to default(Guid), which also locks
                // OutsideCourseID against direct changes.
                if (previousValue != value || _tw_OutsideCourse.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before removing this row from the old course's set
                    // means that a detach callback setting tw_OutsideCourse to null finds nothing
                    // left to change.
                    if (previousValue != null) { _tw_OutsideCourse.Entity = null; previousValue.tw_OutsideAssessments.Remove(this); }
                    _tw_OutsideCourse.Entity = value;
                    // The key field is written directly because the OutsideCourseID setter would
                    // throw now that the reference is set. Moving from course A to B takes this
                    // row out of A's set, puts it in B's, and copies B's OutsideCourseID.
                    if (value != null) { value.tw_OutsideAssessments.Add(this); _OutsideCourseID = value.OutsideCourseID; }
                    else _OutsideCourseID = default(Guid);
                    SendPropertyChanged("tw_OutsideCourse");
                }
            }
        }

        /// <summary>
        /// Called by the join set when a join row is added or removed; it reports this row as
        /// changing, then sets or clears the join row's back-reference.
        /// </summary>
        private void attach_tw_CoreRequirementAreaJoinOutsideCourses(tw_CoreRequirementAreaJoinOutsideCourse entity) { SendPropertyChanging(); entity.tw_OutsideAssessment = this; }
        private void detach_tw_CoreRequirementAreaJoinOutsideCourses(tw_CoreRequirementAreaJoinOutsideCourse entity) { SendPropertyChanging(); entity.tw_OutsideAssessment = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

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
