/*
 * Holds one department row for LINQ to SQL change tracking and owns the set of tw_CourseTemplate
 * rows that point at it. Column setters raise PropertyChanging before and PropertyChanged after
 * each real change. The course template set calls attach and detach when rows enter or leave it.
 * Those callbacks set each template's tw_Department to this department or to null. The department
 * has no foreign key of its own, so no setter here carries a foreign-key guard.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Department, the row that Department reads and writes; one column for each
    /// DataField property of Department.
    /// </summary>
    [Table(Name = "dbo.tw_Department")]
    public partial class tw_Department : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One instance serves every changing event, since the property name is always empty.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DepartmentID;
        private string _Title;
        private string _Description;
        private bool _IsAcademic;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_CourseTemplate> _tw_CourseTemplates;

        public tw_Department()
        {
            // The callbacks keep both sides in step: adding a template assigns its tw_Department
            // here, and removing it clears that reference.
            _tw_CourseTemplates = new EntitySet<tw_CourseTemplate>(new Action<tw_CourseTemplate>(attach_tw_CourseTemplates), new Action<tw_CourseTemplate>(detach_tw_CourseTemplates));
        }

        [Column(Storage = "_DepartmentID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DepartmentID
        { get { return _DepartmentID; } set { if (_DepartmentID != value) { SendPropertyChanging(); _DepartmentID = value; SendPropertyChanged("DepartmentID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Description is the only nullable column here. Title is NOT NULL and limited to 100
        /// characters.
        /// </summary>
        [Column(Storage = "_Description", DbType = "NVarChar(1000)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_IsAcademic", DbType = "Bit NOT NULL")]
        public bool IsAcademic
        { get { return _IsAcademic; } set { if (_IsAcademic != value) { SendPropertyChanging(); _IsAcademic = value; SendPropertyChanged("IsAcademic"); } } }

        /// <summary>
        /// Order is an SQL reserved word, so the column name is bracketed in the mapping while the
        /// property keeps the plain name.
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
        /// Assign replaces the contents, not the set, so callers keep the same EntitySet and every
        /// change still passes through the callbacks.
        /// </summary>
        [Association(Name = "tw_Department_tw_CourseTemplate", Storage = "_tw_CourseTemplates", ThisKey = "DepartmentID", OtherKey = "DepartmentID")]
        public EntitySet<tw_CourseTemplate> tw_CourseTemplates
        { get { return _tw_CourseTemplates; } set { _tw_CourseTemplates.Assign(value); } }

        /// <summary>
        /// The department raises PropertyChanging first, then the template's tw_Department setter
        /// moves that template's reference.
        /// </summary>
        private void attach_tw_CourseTemplates(tw_CourseTemplate entity) { SendPropertyChanging(); entity.tw_Department = this; }
        private void detach_tw_CourseTemplates(tw_CourseTemplate entity) { SendPropertyChanging(); entity.tw_Department = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each write so a listening DataContext can snapshot the department. With no
        /// subscriber it does nothing.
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
