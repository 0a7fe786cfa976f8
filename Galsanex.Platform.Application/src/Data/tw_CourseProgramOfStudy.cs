/*
 * Holds one row of dbo.tw_CourseProgramOfStudy, with a title, a short code, a default flag and a
 * sort order, and owns the tw_CourseTemplate rows that refer to it. Scalar setters raise
 * PropertyChanging before a change and PropertyChanged after it, and stay silent when the value is
 * unchanged. Adding a template to the collection or removing one runs a hook that sets or clears
 * the template's back-reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_CourseProgramOfStudy, the row that CourseProgramOfStudy reads and writes; one column for each
    /// DataField property of CourseProgramOfStudy.
    /// </summary>
    [Table(Name = "dbo.tw_CourseProgramOfStudy")]
    public partial class tw_CourseProgramOfStudy : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared and empty-named, so one object serves every PropertyChanging raise.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CourseProgramOfStudyID;
        private string _Title;
        private string _Code;
        private bool _Default;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_CourseTemplate> _tw_CourseTemplates;

        public tw_CourseProgramOfStudy()
        {
            // Wires the Add and Remove hooks so that the templates' tw_CourseProgramOfStudy
            // reference follows membership in this set.
            _tw_CourseTemplates = new EntitySet<tw_CourseTemplate>(new Action<tw_CourseTemplate>(attach_tw_CourseTemplates), new Action<tw_CourseTemplate>(detach_tw_CourseTemplates));
        }

        [Column(Storage = "_CourseProgramOfStudyID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CourseProgramOfStudyID
        { get { return _CourseProgramOfStudyID; } set { if (_CourseProgramOfStudyID != value) { SendPropertyChanging(); _CourseProgramOfStudyID = value; SendPropertyChanged("CourseProgramOfStudyID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// The column holds at most 10 characters, and CanBeNull = false maps it as required.
        /// </summary>
        [Column(Storage = "_Code", DbType = "NVarChar(10) NOT NULL", CanBeNull = false)]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        /// <summary>
        /// Bracketed because DEFAULT is a reserved word in SQL.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        /// <summary>
        /// Bracketed for the same reason: ORDER is reserved in SQL.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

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
        /// Parent side: templates whose CourseProgramOfStudyID matches this row's key. Assign
        /// replaces the items but keeps this EntitySet instance and its hooks.
        /// </summary>
        [Association(Name = "tw_CourseProgramOfStudy_tw_CourseTemplate", Storage = "_tw_CourseTemplates", ThisKey = "CourseProgramOfStudyID", OtherKey = "CourseProgramOfStudyID")]
        public EntitySet<tw_CourseTemplate> tw_CourseTemplates
        { get { return _tw_CourseTemplates; } set { _tw_CourseTemplates.Assign(value); } }

        /// <summary>
        /// Called on Add. It signals that this object is changing, then points the template at this
        /// program of study.
        /// </summary>
        private void attach_tw_CourseTemplates(tw_CourseTemplate entity) { SendPropertyChanging(); entity.tw_CourseProgramOfStudy = this; }
        /// <summary>
        /// Called on Remove; it clears the template's reference to this program of study.
        /// </summary>
        private void detach_tw_CourseTemplates(tw_CourseTemplate entity) { SendPropertyChanging(); entity.tw_CourseProgramOfStudy = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skipped when nobody has subscribed.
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
