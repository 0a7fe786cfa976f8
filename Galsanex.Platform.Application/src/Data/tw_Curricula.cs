/*
 * Holds one curriculum row for LINQ to SQL change tracking. Each column setter skips equal values,
 * raises PropertyChanging before the write and PropertyChanged after it, so a listening
 * DataContext can capture the old state. The row links up to a tw_Program through an EntityRef and
 * down to its tw_CurriculaJoinCourseTemplate rows through an EntitySet. The tw_Program setter
 * moves this row between programs' tw_Curriculas sets and copies ProgramID. Adding or removing a
 * join row runs the attach and detach callbacks, which point that row back here or clear its
 * reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Curricula. No data object wraps this row; its columns are the fields its view
    /// shows and the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_Curricula")]
    public partial class tw_Curricula : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance. PropertyChanging is always raised with an empty property name,
        /// so one args object serves every call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CurriculaID;
        private Guid _ProgramID;
        private string _Title;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_CurriculaJoinCourseTemplate> _tw_CurriculaJoinCourseTemplates;
        private EntityRef<tw_Program> _tw_Program;

        public tw_Curricula()
        {
            // The callbacks run whenever a join row enters or leaves this set, through Add, Remove
            // or Assign.
            _tw_CurriculaJoinCourseTemplates = new EntitySet<tw_CurriculaJoinCourseTemplate>(new Action<tw_CurriculaJoinCourseTemplate>(attach_tw_CurriculaJoinCourseTemplates), new Action<tw_CurriculaJoinCourseTemplate>(detach_tw_CurriculaJoinCourseTemplates));
            // A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false
            // until it is loaded or assigned, which the ProgramID guard relies on.
            _tw_Program = default(EntityRef<tw_Program>);
        }

        [Column(Storage = "_CurriculaID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CurriculaID
        { get { return _CurriculaID; } set { if (_CurriculaID != value) { SendPropertyChanging(); _CurriculaID = value; SendPropertyChanged("CurriculaID"); } } }

        /// <summary>
        /// Once tw_Program is loaded or assigned, a direct change throws
        /// ForeignKeyReferenceAlreadyHasValueException. The key must then change by assigning
        /// tw_Program, which writes _ProgramID itself.
        /// </summary>
        [Column(Storage = "_ProgramID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ProgramID
        { get { return _ProgramID; } set { if (_ProgramID != value) { if (_tw_Program.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ProgramID = value; SendPropertyChanged("ProgramID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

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
        /// Assign replaces the contents rather than the set object, so each added or dropped join
        /// row still passes through the callbacks.
        /// </summary>
        [Association(Name = "tw_Curricula_tw_CurriculaJoinCourseTemplate", Storage = "_tw_CurriculaJoinCourseTemplates", ThisKey = "CurriculaID", OtherKey = "CurriculaID")]
        public EntitySet<tw_CurriculaJoinCourseTemplate> tw_CurriculaJoinCourseTemplates
        { get { return _tw_CurriculaJoinCourseTemplates; } set { _tw_CurriculaJoinCourseTemplates.Assign(value); } }

        [Association(Name = "tw_Program_tw_Curricula", Storage = "_tw_Program", ThisKey = "ProgramID", OtherKey = "ProgramID", IsForeignKey = true)]
        public tw_Program tw_Program
        {
            get { return _tw_Program.Entity; }
            set
            {
                tw_Program previousValue = _tw_Program.Entity;
                // Passes on a real change or on the first assignment, even of null, which marks
                // the reference as assigned. Re-assigning the current loaded program does nothing.
                if (previousValue != value || _tw_Program.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before Remove. If removal leads back into this setter,
                    // that inner call finds nothing to change and returns.
                    if (previousValue != null) { _tw_Program.Entity = null; previousValue.tw_Curriculas.Remove(this); }
                    _tw_Program.Entity = value;
                    // The key field is written directly, so no ProgramID event fires. Assigning a
                    // program whose ProgramID is P sets ProgramID to P; assigning null resets it
                    // to the default Guid.
                    if (value != null) { value.tw_Curriculas.Add(this); _ProgramID = value.ProgramID; }
                    else _ProgramID = default(Guid);
                    SendPropertyChanged("tw_Program");
                }
            }
        }

        /// <summary>
        /// Both callbacks go through the join row's tw_Curricula setter, which also updates that
        /// row's CurriculaID.
        /// </summary>
        private void attach_tw_CurriculaJoinCourseTemplates(tw_CurriculaJoinCourseTemplate entity) { SendPropertyChanging(); entity.tw_Curricula = this; }
        private void detach_tw_CurriculaJoinCourseTemplates(tw_CurriculaJoinCourseTemplate entity) { SendPropertyChanging(); entity.tw_Curricula = null; }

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
