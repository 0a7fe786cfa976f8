/*
 * Holds one row of the tw_AssessmentGroup table for LINQ to SQL and raises change events around
 * each real change of a mapped field. It is the parent side of two links: tw_CourseTemplates and
 * tw_Assessments are EntitySets keyed on AssessmentGroupID. The constructor gives each set an
 * attach and a detach callback. Adding a child to a set raises PropertyChanging on this row and
 * then points the child's tw_AssessmentGroup at this row. Removing a child points it at null, so
 * the child follows whatever the collection holds.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_AssessmentGroup, the row that AssessmentGroup reads and writes; one column for each
    /// DataField property of AssessmentGroup.
    /// </summary>
    [Table(Name = "dbo.tw_AssessmentGroup")]
    public partial class tw_AssessmentGroup : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single shared argument with an empty property name, reused for every PropertyChanging
        /// event instead of building one per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _AssessmentGroupID;
        private string _Title;
        private bool _Default;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Children whose AssessmentGroupID matches this row's key; filled from the database when
        /// first read, or by Add.
        /// </summary>
        private EntitySet<tw_CourseTemplate> _tw_CourseTemplates;
        private EntitySet<tw_Assessment> _tw_Assessments;

        public tw_AssessmentGroup()
        {
            // The callbacks must be given when each set is built: EntitySet calls the first for
            // each child added and the second for each child removed.
            _tw_CourseTemplates = new EntitySet<tw_CourseTemplate>(new Action<tw_CourseTemplate>(attach_tw_CourseTemplates), new Action<tw_CourseTemplate>(detach_tw_CourseTemplates));
            _tw_Assessments = new EntitySet<tw_Assessment>(new Action<tw_Assessment>(attach_tw_Assessments), new Action<tw_Assessment>(detach_tw_Assessments));
        }

        /// <summary>
        /// Both association sets use this value as ThisKey, matched against each child's
        /// AssessmentGroupID, so it must be set before children are linked by key.
        /// </summary>
        [Column(Storage = "_AssessmentGroupID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid AssessmentGroupID
        { get { return _AssessmentGroupID; } set { if (_AssessmentGroupID != value) { SendPropertyChanging(); _AssessmentGroupID = value; SendPropertyChanged("AssessmentGroupID"); } } }

        /// <summary>
        /// The column holds at most 100 characters and the setter checks no length, so a longer
        /// title is refused only when the row is written.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// The column name is bracketed because Default is a reserved word in SQL Server.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// default(DateTime) lies below the lowest value a SQL DateTime column accepts, so Created
        /// and Modified must be set before insert.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// The nullable comparison treats two nulls as equal, so writing null over null raises no
        /// events.
        /// </summary>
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
        /// The setter hands the sequence to Assign, which replaces the set's contents but keeps the
        /// set object itself, so the attach and detach callbacks stay in place.
        /// </summary>
        [Association(Name = "tw_AssessmentGroup_tw_CourseTemplate", Storage = "_tw_CourseTemplates", ThisKey = "AssessmentGroupID", OtherKey = "AssessmentGroupID")]
        public EntitySet<tw_CourseTemplate> tw_CourseTemplates
        { get { return _tw_CourseTemplates; } set { _tw_CourseTemplates.Assign(value); } }

        [Association(Name = "tw_AssessmentGroup_tw_Assessment", Storage = "_tw_Assessments", ThisKey = "AssessmentGroupID", OtherKey = "AssessmentGroupID")]
        public EntitySet<tw_Assessment> tw_Assessments
        { get { return _tw_Assessments; } set { _tw_Assessments.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on this row first, since a change to the set counts as a change
        /// to it, then points the child back at this row.
        /// </summary>
        private void attach_tw_CourseTemplates(tw_CourseTemplate entity) { SendPropertyChanging(); entity.tw_AssessmentGroup = this; }
        /// <summary>
        /// Sets the child's reference to null, so a removed course template no longer points at
        /// this group.
        /// </summary>
        private void detach_tw_CourseTemplates(tw_CourseTemplate entity) { SendPropertyChanging(); entity.tw_AssessmentGroup = null; }

        /// <summary>
        /// Works the same way for tw_Assessments as the course template callbacks do for their set.
        /// </summary>
        private void attach_tw_Assessments(tw_Assessment entity) { SendPropertyChanging(); entity.tw_AssessmentGroup = this; }
        private void detach_tw_Assessments(tw_Assessment entity) { SendPropertyChanging(); entity.tw_AssessmentGroup = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each write and each set change so that change tracking can see the row is
        /// about to change. It is virtual for derived classes.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Each setter passes its own property name, and listeners use that name to tell which
        /// value changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
