/*
 * Holds one dbo.tw_Calendar row for LINQ to SQL together with two child sets: the
 * tw_CalendarJoinApplicationRoleType rows and the tw_CalendarJoinEvent rows whose CalendarID
 * matches this key. Column setters skip unchanged values. Otherwise they raise PropertyChanging,
 * store the value, then raise PropertyChanged with the property name, and a tracking DataContext
 * relies on that order to capture original values. Each child set gets its own attach and detach
 * pair in the constructor, so changes to membership also set or clear the child's tw_Calendar
 * reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Calendar. No data object wraps this row; its columns are the fields its view
    /// shows and the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_Calendar")]
    public partial class tw_Calendar : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One static instance serves every changing notification, since the name it carries is
        /// empty and it never varies.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CalendarID;
        private string _Title;
        private string _Description;
        private bool _IsPublic;
        private string _Color;
        private bool _Active;
        private int _Order;
        private bool _HideByDefault;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Child rows linking this calendar to application role types. The set is filled lazily by
        /// LINQ to SQL through the association below.
        /// </summary>
        private EntitySet<tw_CalendarJoinApplicationRoleType> _tw_CalendarJoinApplicationRoleTypes;
        /// <summary>
        /// Child rows linking this calendar to events, handled the same way as the role-type set.
        /// </summary>
        private EntitySet<tw_CalendarJoinEvent> _tw_CalendarJoinEvents;

        public tw_Calendar()
        {
            // Both sets must exist before any property is read, because the association getters
            // return the fields directly without a null check.
            _tw_CalendarJoinApplicationRoleTypes = new EntitySet<tw_CalendarJoinApplicationRoleType>(new Action<tw_CalendarJoinApplicationRoleType>(attach_tw_CalendarJoinApplicationRoleTypes), new Action<tw_CalendarJoinApplicationRoleType>(detach_tw_CalendarJoinApplicationRoleTypes));
            _tw_CalendarJoinEvents = new EntitySet<tw_CalendarJoinEvent>(new Action<tw_CalendarJoinEvent>(attach_tw_CalendarJoinEvents), new Action<tw_CalendarJoinEvent>(detach_tw_CalendarJoinEvents));
        }

        /// <summary>
        /// Primary key, and the ThisKey of both child associations, so the children match on it.
        /// </summary>
        [Column(Storage = "_CalendarID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CalendarID
        { get { return _CalendarID; } set { if (_CalendarID != value) { SendPropertyChanging(); _CalendarID = value; SendPropertyChanged("CalendarID"); } } }

        /// <summary>
        /// NVarChar(MAX) gives no length bound here. As with other NOT NULL strings, the setter
        /// itself accepts null.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

        [Column(Storage = "_Color", DbType = "NVarChar(MAX)")]
        public string Color
        { get { return _Color; } set { if (_Color != value) { SendPropertyChanging(); _Color = value; SendPropertyChanged("Color"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// Bracketed because Order is a T-SQL reserved word.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_HideByDefault", DbType = "Bit NOT NULL")]
        public bool HideByDefault
        { get { return _HideByDefault; } set { if (_HideByDefault != value) { SendPropertyChanging(); _HideByDefault = value; SendPropertyChanged("HideByDefault"); } } }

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
        /// Setting the property replaces the contents of the existing set through Assign and keeps
        /// the instance and its callbacks.
        /// </summary>
        [Association(Name = "tw_Calendar_tw_CalendarJoinApplicationRoleType", Storage = "_tw_CalendarJoinApplicationRoleTypes", ThisKey = "CalendarID", OtherKey = "CalendarID")]
        public EntitySet<tw_CalendarJoinApplicationRoleType> tw_CalendarJoinApplicationRoleTypes
        { get { return _tw_CalendarJoinApplicationRoleTypes; } set { _tw_CalendarJoinApplicationRoleTypes.Assign(value); } }

        /// <summary>
        /// Same pattern as the role-type association, joined on CalendarID.
        /// </summary>
        [Association(Name = "tw_Calendar_tw_CalendarJoinEvent", Storage = "_tw_CalendarJoinEvents", ThisKey = "CalendarID", OtherKey = "CalendarID")]
        public EntitySet<tw_CalendarJoinEvent> tw_CalendarJoinEvents
        { get { return _tw_CalendarJoinEvents; } set { _tw_CalendarJoinEvents.Assign(value); } }

        /// <summary>
        /// Marks the calendar as changing before pointing the added join row at it.
        /// </summary>
        private void attach_tw_CalendarJoinApplicationRoleTypes(tw_CalendarJoinApplicationRoleType entity) { SendPropertyChanging(); entity.tw_Calendar = this; }
        /// <summary>
        /// Clears the removed join row's reference to this calendar.
        /// </summary>
        private void detach_tw_CalendarJoinApplicationRoleTypes(tw_CalendarJoinApplicationRoleType entity) { SendPropertyChanging(); entity.tw_Calendar = null; }

        /// <summary>
        /// Same attach and detach handling as above, for event join rows.
        /// </summary>
        private void attach_tw_CalendarJoinEvents(tw_CalendarJoinEvent entity) { SendPropertyChanging(); entity.tw_Calendar = this; }
        private void detach_tw_CalendarJoinEvents(tw_CalendarJoinEvent entity) { SendPropertyChanging(); entity.tw_Calendar = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check means nothing is raised when there are no subscribers. Virtual so a
        /// partial or derived class can extend it.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Allocates new args per call because each carries the name of the property that changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
