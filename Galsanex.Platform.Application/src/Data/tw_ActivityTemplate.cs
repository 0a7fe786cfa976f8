/*
 * LINQ to SQL entity for an activity template, holding a title, description, instructions, a
 * default block length in minutes, an activity type key, an optional supervising person and audit
 * stamps. Column setters skip equal values and wrap each write in PropertyChanging and
 * PropertyChanged. The template is the parent of many tw_Activity rows through tw_Activities, and
 * the child of one tw_Person through SupervisorPersonID and tw_Person. The set's attach and detach
 * callbacks and the tw_Person setter keep the key, the reference and the collections on both sides
 * consistent.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ActivityTemplate, the row that ActivityTemplate reads and writes; one column for each
    /// DataField property of ActivityTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_ActivityTemplate")]
    public partial class tw_ActivityTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ActivityTemplateID;
        private Guid _ActivityTypeID;
        private Guid? _SupervisorPersonID;
        private string _Title;
        private string _Description;
        private string _Instructions;
        private int _DefaultBlockSizeInMinutes;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Child activities whose ActivityTemplateID points at this template.
        /// </summary>
        private EntitySet<tw_Activity> _tw_Activities;
        private EntityRef<tw_Person> _tw_Person;

        public tw_ActivityTemplate()
        {
            // The callbacks run whenever an activity is added to or removed from the set. Adding
            // one sets its tw_ActivityTemplate to this template, and removing one clears it.
            _tw_Activities = new EntitySet<tw_Activity>(new Action<tw_Activity>(attach_tw_Activities), new Action<tw_Activity>(detach_tw_Activities));
            _tw_Person = default(EntityRef<tw_Person>);
        }

        [Column(Storage = "_ActivityTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ActivityTemplateID
        { get { return _ActivityTemplateID; } set { if (_ActivityTemplateID != value) { SendPropertyChanging(); _ActivityTemplateID = value; SendPropertyChanged("ActivityTemplateID"); } } }

        /// <summary>
        /// A plain key with no reference property in this class, so it can change at any time
        /// without the foreign-key check that SupervisorPersonID has.
        /// </summary>
        [Column(Storage = "_ActivityTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ActivityTypeID
        { get { return _ActivityTypeID; } set { if (_ActivityTypeID != value) { SendPropertyChanging(); _ActivityTypeID = value; SendPropertyChanged("ActivityTypeID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Person is loaded or assigned.
        /// After that, change the supervisor through tw_Person.
        /// </summary>
        [Column(Storage = "_SupervisorPersonID", DbType = "UniqueIdentifier")]
        public Guid? SupervisorPersonID
        { get { return _SupervisorPersonID; } set { if (_SupervisorPersonID != value) { if (_tw_Person.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _SupervisorPersonID = value; SendPropertyChanged("SupervisorPersonID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(1000)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_Instructions", DbType = "NVarChar(MAX)")]
        public string Instructions
        { get { return _Instructions; } set { if (_Instructions != value) { SendPropertyChanging(); _Instructions = value; SendPropertyChanged("Instructions"); } } }

        /// <summary>
        /// Not null in the database and an int here, so a template inserted without setting it
        /// stores 0. No range is checked.
        /// </summary>
        [Column(Storage = "_DefaultBlockSizeInMinutes", DbType = "Int NOT NULL")]
        public int DefaultBlockSizeInMinutes
        { get { return _DefaultBlockSizeInMinutes; } set { if (_DefaultBlockSizeInMinutes != value) { SendPropertyChanging(); _DefaultBlockSizeInMinutes = value; SendPropertyChanged("DefaultBlockSizeInMinutes"); } } }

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

        [Association(Name = "tw_ActivityTemplate_tw_Activity", Storage = "_tw_Activities", ThisKey = "ActivityTemplateID", OtherKey = "ActivityTemplateID")]
        public EntitySet<tw_Activity> tw_Activities
        { get { return _tw_Activities; } set { _tw_Activities.Assign(value); } }

        /// <summary>
        /// Maps SupervisorPersonID to tw_Person.PersonID. The key on this side is nullable, so a
        /// template may have no supervisor.
        /// </summary>
        [Association(Name = "tw_Person_tw_ActivityTemplate", Storage = "_tw_Person", ThisKey = "SupervisorPersonID", OtherKey = "PersonID", IsForeignKey = true)]
        public tw_Person tw_Person
        {
            get { return _tw_Person.Entity; }
            set
            {
                tw_Person previousValue = _tw_Person.Entity;
                if (previousValue != value || _tw_Person.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is nulled before the template is removed from the old person's
                    // tw_ActivityTemplates, so a callback into this setter finds nothing left to
                    // detach.
                    if (previousValue != null) { _tw_Person.Entity = null; previousValue.tw_ActivityTemplates.Remove(this); }
                    _tw_Person.Entity = value;
                    // Writes the field rather than calling the SupervisorPersonID setter, which
                    // would throw now that the reference is assigned. Example: setting tw_Person
                    // to null leaves SupervisorPersonID null, and the template has already been
                    // removed from the former person's list.
                    if (value != null) { value.tw_ActivityTemplates.Add(this); _SupervisorPersonID = value.PersonID; }
                    else _SupervisorPersonID = default(Guid?);
                    SendPropertyChanged("tw_Person");
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanging on the template because its set changed, then points the
        /// activity's tw_ActivityTemplate back at this template so both sides agree.
        /// </summary>
        private void attach_tw_Activities(tw_Activity entity) { SendPropertyChanging(); entity.tw_ActivityTemplate = this; }
        private void detach_tw_Activities(tw_Activity entity) { SendPropertyChanging(); entity.tw_ActivityTemplate = null; }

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
