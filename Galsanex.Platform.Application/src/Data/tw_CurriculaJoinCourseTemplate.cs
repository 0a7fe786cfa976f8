/*
 * Holds one row linking a curriculum to a course template under a credit type, tracked by LINQ to
 * SQL through property change events. Each of the three foreign keys pairs a Guid column with an
 * EntityRef. Each reference setter takes this row out of the old parent's
 * tw_CurriculaJoinCourseTemplates set, adds it to the new parent's set and copies the parent's
 * key. The curriculum side mirrors tw_Curricula's attach and detach callbacks: when rows are added
 * to or removed from that set, those callbacks assign tw_Curricula here.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_CurriculaJoinCourseTemplate, the row that CurriculaJoinCourseTemplate reads and writes; one column for each
    /// DataField property of CurriculaJoinCourseTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_CurriculaJoinCourseTemplate")]
    public partial class tw_CurriculaJoinCourseTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args object is enough, because PropertyChanging always carries an empty
        /// property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CurriculaJoinCourseTemplateID;
        private Guid _CurriculaID;
        private Guid _CourseTemplateID;
        private Guid _CreditTypeID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_CourseTemplate> _tw_CourseTemplate;
        private EntityRef<tw_CreditType> _tw_CreditType;
        private EntityRef<tw_Curricula> _tw_Curricula;

        public tw_CurriculaJoinCourseTemplate()
        {
            // All three references start unloaded and unassigned. Until a reference is loaded or
            // assigned, its key column accepts direct writes.
            _tw_CourseTemplate = default(EntityRef<tw_CourseTemplate>);
            _tw_CreditType = default(EntityRef<tw_CreditType>);
            _tw_Curricula = default(EntityRef<tw_Curricula>);
        }

        [Column(Storage = "_CurriculaJoinCourseTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CurriculaJoinCourseTemplateID
        { get { return _CurriculaJoinCourseTemplateID; } set { if (_CurriculaJoinCourseTemplateID != value) { SendPropertyChanging(); _CurriculaJoinCourseTemplateID = value; SendPropertyChanged("CurriculaJoinCourseTemplateID"); } } }

        /// <summary>
        /// After tw_Curricula is loaded or assigned, changing CurriculaID directly throws
        /// ForeignKeyReferenceAlreadyHasValueException. Writing the current value never throws,
        /// because the equality test comes first.
        /// </summary>
        [Column(Storage = "_CurriculaID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CurriculaID
        { get { return _CurriculaID; } set { if (_CurriculaID != value) { if (_tw_Curricula.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CurriculaID = value; SendPropertyChanged("CurriculaID"); } } }

        /// <summary>
        /// Guarded the same way against tw_CourseTemplate. Once that reference is set, change the
        /// template through the reference instead.
        /// </summary>
        [Column(Storage = "_CourseTemplateID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CourseTemplateID
        { get { return _CourseTemplateID; } set { if (_CourseTemplateID != value) { if (_tw_CourseTemplate.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CourseTemplateID = value; SendPropertyChanged("CourseTemplateID"); } } }

        /// <summary>
        /// Guarded against tw_CreditType. Assigning tw_CreditType rewrites _CreditTypeID directly
        /// and does not pass through this check.
        /// </summary>
        [Column(Storage = "_CreditTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CreditTypeID
        { get { return _CreditTypeID; } set { if (_CreditTypeID != value) { if (_tw_CreditType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _CreditTypeID = value; SendPropertyChanged("CreditTypeID"); } } }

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

        [Association(Name = "tw_CourseTemplate_tw_CurriculaJoinCourseTemplate", Storage = "_tw_CourseTemplate", ThisKey = "CourseTemplateID", OtherKey = "CourseTemplateID", IsForeignKey = true)]
        public tw_CourseTemplate tw_CourseTemplate
        {
            get { return _tw_CourseTemplate.Entity; }
            set
            {
                tw_CourseTemplate previousValue = _tw_CourseTemplate.Entity;
                // Lets a first assignment of null through so the reference becomes assigned.
                // Re-assigning the current template is a no-op.
                if (previousValue != value || _tw_CourseTemplate.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is nulled before Remove, so a call that re-enters this setter
                    // during removal finds nothing to change.
                    if (previousValue != null) { _tw_CourseTemplate.Entity = null; previousValue.tw_CurriculaJoinCourseTemplates.Remove(this); }
                    _tw_CourseTemplate.Entity = value;
                    // Only a tw_CourseTemplate event is raised, not a CourseTemplateID one.
                    // Assigning null leaves CourseTemplateID at the default Guid.
                    if (value != null) { value.tw_CurriculaJoinCourseTemplates.Add(this); _CourseTemplateID = value.CourseTemplateID; }
                    else _CourseTemplateID = default(Guid);
                    SendPropertyChanged("tw_CourseTemplate");
                }
            }
        }

        [Association(Name = "tw_CreditType_tw_CurriculaJoinCourseTemplate", Storage = "_tw_CreditType", ThisKey = "CreditTypeID", OtherKey = "CreditTypeID", IsForeignKey = true)]
        public tw_CreditType tw_CreditType
        {
            get { return _tw_CreditType.Entity; }
            set
            {
                tw_CreditType previousValue = _tw_CreditType.Entity;
                // Same sequence as tw_CourseTemplate: leave the old credit type's set, join the
                // new one's and copy its CreditTypeID.
                if (previousValue != value || _tw_CreditType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_CreditType.Entity = null; previousValue.tw_CurriculaJoinCourseTemplates.Remove(this); }
                    _tw_CreditType.Entity = value;
                    if (value != null) { value.tw_CurriculaJoinCourseTemplates.Add(this); _CreditTypeID = value.CreditTypeID; }
                    else _CreditTypeID = default(Guid);
                    SendPropertyChanged("tw_CreditType");
                }
            }
        }

        [Association(Name = "tw_Curricula_tw_CurriculaJoinCourseTemplate", Storage = "_tw_Curricula", ThisKey = "CurriculaID", OtherKey = "CurriculaID", IsForeignKey = true)]
        public tw_Curricula tw_Curricula
        {
            get { return _tw_Curricula.Entity; }
            set
            {
                tw_Curricula previousValue = _tw_Curricula.Entity;
                // Because the condition also checks HasLoadedOrAssignedValue, assigning null to a
                // fresh row still runs once and marks the reference assigned.
                if (previousValue != value || _tw_Curricula.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Remove on the old curriculum's set runs that curriculum's detach callback,
                    // which assigns null back into this setter. Entity was already cleared and the
                    // reference is marked assigned, so previousValue and value are both null and
                    // the inner call returns at once.
                    if (previousValue != null) { _tw_Curricula.Entity = null; previousValue.tw_CurriculaJoinCourseTemplates.Remove(this); }
                    _tw_Curricula.Entity = value;
                    // Add runs the new curriculum's attach callback, which assigns the same
                    // curriculum again and finds nothing to change. Moving a row from curriculum A
                    // to B removes it from A's set, adds it to B's and sets CurriculaID to B's
                    // CurriculaID.
                    if (value != null) { value.tw_CurriculaJoinCourseTemplates.Add(this); _CurriculaID = value.CurriculaID; }
                    else _CurriculaID = default(Guid);
                    SendPropertyChanged("tw_Curricula");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each field write so a listening DataContext can record the original
        /// values. With no subscriber it does nothing.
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
