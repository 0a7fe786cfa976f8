/*
 * Holds one dbo.tw_Resource row as a LINQ to SQL entity that notifies change tracking before and
 * after every real change of a mapped value. It has two child collections keyed on ResourceID,
 * tw_ResourceJoinEvents and tw_ResourceJoinOccurrences, and an optional parent tw_Template keyed
 * on the nullable TemplateID. Adding to or removing from either collection runs an attach or
 * detach callback that points the child's tw_Resource at this entity or clears it, while the
 * tw_Template setter moves this resource between templates' tw_Resources collections and copies
 * the key.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Resource, the row that Resource reads and writes; one column for each
    /// DataField property of Resource.
    /// </summary>
    [Table(Name = "dbo.tw_Resource")]
    public partial class tw_Resource : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every changing notification so none allocates; the empty name means listeners
        /// are not told which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ResourceID;
        private Guid _ResourceTypeID;
        private Guid? _ContentID;
        private Guid? _TemplateID;
        private string _Title;
        private string _Description;
        private int _DefaultSetupTime;
        private int _DefaultTeardownTime;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Each collection is built in the constructor with callbacks that keep the child's
        /// back-reference in step with membership.
        /// </summary>
        private EntitySet<tw_ResourceJoinEvent> _tw_ResourceJoinEvents;
        private EntitySet<tw_ResourceJoinOccurrence> _tw_ResourceJoinOccurrences;
        private EntityRef<tw_Template> _tw_Template;

        public tw_Resource()
        {
            // The callbacks are bound once here; the collection properties later replace contents
            // through Assign instead of swapping this instance, so the callbacks stay on the set.
            _tw_ResourceJoinEvents = new EntitySet<tw_ResourceJoinEvent>(new Action<tw_ResourceJoinEvent>(attach_tw_ResourceJoinEvents), new Action<tw_ResourceJoinEvent>(detach_tw_ResourceJoinEvents));
            _tw_ResourceJoinOccurrences = new EntitySet<tw_ResourceJoinOccurrence>(new Action<tw_ResourceJoinOccurrence>(attach_tw_ResourceJoinOccurrences), new Action<tw_ResourceJoinOccurrence>(detach_tw_ResourceJoinOccurrences));
            _tw_Template = default(EntityRef<tw_Template>);
        }

        [Column(Storage = "_ResourceID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ResourceID
        { get { return _ResourceID; } set { if (_ResourceID != value) { SendPropertyChanging(); _ResourceID = value; SendPropertyChanged("ResourceID"); } } }

        /// <summary>
        /// A plain column with no reference property, so unlike TemplateID it can be changed at any
        /// time without throwing.
        /// </summary>
        [Column(Storage = "_ResourceTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ResourceTypeID
        { get { return _ResourceTypeID; } set { if (_ResourceTypeID != value) { SendPropertyChanging(); _ResourceTypeID = value; SendPropertyChanged("ResourceTypeID"); } } }

        [Column(Storage = "_ContentID", DbType = "UniqueIdentifier")]
        public Guid? ContentID
        { get { return _ContentID; } set { if (_ContentID != value) { SendPropertyChanging(); _ContentID = value; SendPropertyChanged("ContentID"); } } }

        /// <summary>
        /// A new key throws ForeignKeyReferenceAlreadyHasValueException once tw_Template is loaded
        /// or assigned; null is a valid value since the column allows it.
        /// </summary>
        [Column(Storage = "_TemplateID", DbType = "UniqueIdentifier")]
        public Guid? TemplateID
        { get { return _TemplateID; } set { if (_TemplateID != value) { if (_tw_Template.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TemplateID = value; SendPropertyChanged("TemplateID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_DefaultSetupTime", DbType = "Int NOT NULL")]
        public int DefaultSetupTime
        { get { return _DefaultSetupTime; } set { if (_DefaultSetupTime != value) { SendPropertyChanging(); _DefaultSetupTime = value; SendPropertyChanged("DefaultSetupTime"); } } }

        [Column(Storage = "_DefaultTeardownTime", DbType = "Int NOT NULL")]
        public int DefaultTeardownTime
        { get { return _DefaultTeardownTime; } set { if (_DefaultTeardownTime != value) { SendPropertyChanging(); _DefaultTeardownTime = value; SendPropertyChanged("DefaultTeardownTime"); } } }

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
        /// The setter hands the new sequence to Assign on the existing set rather than replacing
        /// the field, keeping the attach and detach callbacks bound in the constructor.
        /// </summary>
        [Association(Name = "tw_Resource_tw_ResourceJoinEvent", Storage = "_tw_ResourceJoinEvents", ThisKey = "ResourceID", OtherKey = "ResourceID")]
        public EntitySet<tw_ResourceJoinEvent> tw_ResourceJoinEvents
        { get { return _tw_ResourceJoinEvents; } set { _tw_ResourceJoinEvents.Assign(value); } }

        [Association(Name = "tw_Resource_tw_ResourceJoinOccurrence", Storage = "_tw_ResourceJoinOccurrences", ThisKey = "ResourceID", OtherKey = "ResourceID")]
        public EntitySet<tw_ResourceJoinOccurrence> tw_ResourceJoinOccurrences
        { get { return _tw_ResourceJoinOccurrences; } set { _tw_ResourceJoinOccurrences.Assign(value); } }

        [Association(Name = "tw_Template_tw_Resource", Storage = "_tw_Template", ThisKey = "TemplateID", OtherKey = "TemplateID", IsForeignKey = true)]
        public tw_Template tw_Template
        {
            get { return _tw_Template.Entity; }
            set
            {
                tw_Template previousValue = _tw_Template.Entity;
                // Also proceeds when nothing was loaded or assigned yet, so a first assignment of
                // null still marks the reference as assigned.
                if (previousValue != value || _tw_Template.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing Entity before Remove means that if the removal calls back into this
                    // setter with null, previousValue is already null and the guard stops it.
                    if (previousValue != null) { _tw_Template.Entity = null; previousValue.tw_Resources.Remove(this); }
                    _tw_Template.Entity = value;
                    // The key field is written directly because the TemplateID setter would now
                    // throw; a template with TemplateID T makes TemplateID equal T, and null makes
                    // it null rather than Guid.Empty.
                    if (value != null) { value.tw_Resources.Add(this); _TemplateID = value.TemplateID; }
                    else _TemplateID = default(Guid?);
                    // Only tw_Template is announced; no separate notice goes out for TemplateID.
                    SendPropertyChanged("tw_Template");
                }
            }
        }

        /// <summary>
        /// Raises changing on this resource so tracking records it, then points the newly added
        /// child's tw_Resource at this entity so both sides agree.
        /// </summary>
        private void attach_tw_ResourceJoinEvents(tw_ResourceJoinEvent entity) { SendPropertyChanging(); entity.tw_Resource = this; }
        /// <summary>
        /// Removal from the collection clears the child's back-reference, again after announcing a
        /// change on this resource.
        /// </summary>
        private void detach_tw_ResourceJoinEvents(tw_ResourceJoinEvent entity) { SendPropertyChanging(); entity.tw_Resource = null; }

        /// <summary>
        /// Same pairing for occurrences: attach links the child to this resource, detach unlinks
        /// it.
        /// </summary>
        private void attach_tw_ResourceJoinOccurrences(tw_ResourceJoinOccurrence entity) { SendPropertyChanging(); entity.tw_Resource = this; }
        private void detach_tw_ResourceJoinOccurrences(tw_ResourceJoinOccurrence entity) { SendPropertyChanging(); entity.tw_Resource = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // The event field is null when nobody subscribes, so the check keeps an unobserved
            // entity from throwing.
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            // A new args object is built per call because each one carries the property name.
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
