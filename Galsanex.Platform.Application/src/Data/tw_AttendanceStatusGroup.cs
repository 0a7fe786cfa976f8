/*
 * Holds one dbo.tw_AttendanceStatusGroup row for LINQ to SQL, along with the set of
 * tw_AttendanceStatus rows whose AttendanceStatusGroupID matches its key. Every column setter
 * follows one pattern. It does nothing when the value is unchanged. Otherwise it raises
 * PropertyChanging, stores the value, then raises PropertyChanged with the property name, which
 * lets a tracking DataContext capture original values before they change. The child set is wired
 * in the constructor with attach and detach callbacks, so adding or removing a status through the
 * set also sets or clears that status's reference back to this group.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_AttendanceStatusGroup, the row that AttendanceStatusGroup reads and writes; one column for each
    /// DataField property of AttendanceStatusGroup.
    /// </summary>
    [Table(Name = "dbo.tw_AttendanceStatusGroup")]
    public partial class tw_AttendanceStatusGroup : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every PropertyChanging notification. Its property name is empty, so listeners
        /// learn only that some value is about to change, and no new args object is allocated per
        /// set.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _AttendanceStatusGroupID;
        private string _Title;
        private string _Display;
        private bool _Default;
        private int _Order;
        private string _Color;
        private bool _IsArrival;
        private bool _UseWas;
        private bool _UseDays;
        private bool _ShowTime;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// The one-to-many side of the association. It is created once in the constructor, and the
        /// property setter only replaces its contents, never the set instance, so the callbacks
        /// stay attached.
        /// </summary>
        private EntitySet<tw_AttendanceStatus> _tw_AttendanceStatus;

        public tw_AttendanceStatusGroup()
        {
            // LINQ to SQL runs these callbacks when an item enters or leaves the set, which keeps
            // each child's back-reference in step with membership.
            _tw_AttendanceStatus = new EntitySet<tw_AttendanceStatus>(new Action<tw_AttendanceStatus>(attach_tw_AttendanceStatus), new Action<tw_AttendanceStatus>(detach_tw_AttendanceStatus));
        }

        /// <summary>
        /// Primary key. LINQ to SQL uses it to find the row on update and delete, and the child
        /// association joins on it through ThisKey.
        /// </summary>
        [Column(Storage = "_AttendanceStatusGroupID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid AttendanceStatusGroupID
        { get { return _AttendanceStatusGroupID; } set { if (_AttendanceStatusGroupID != value) { SendPropertyChanging(); _AttendanceStatusGroupID = value; SendPropertyChanged("AttendanceStatusGroupID"); } } }

        /// <summary>
        /// The setter enforces neither NOT NULL nor the 100-character limit. CanBeNull = false only
        /// tells the mapping that the column is non-nullable.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Display", DbType = "NVarChar(100)")]
        public string Display
        { get { return _Display; } set { if (_Display != value) { SendPropertyChanging(); _Display = value; SendPropertyChanged("Display"); } } }

        /// <summary>
        /// The column name is bracketed because Default is a reserved word in T-SQL. Order below is
        /// bracketed for the same reason.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Color", DbType = "NVarChar(MAX)")]
        public string Color
        { get { return _Color; } set { if (_Color != value) { SendPropertyChanging(); _Color = value; SendPropertyChanged("Color"); } } }

        [Column(Storage = "_IsArrival", DbType = "Bit NOT NULL")]
        public bool IsArrival
        { get { return _IsArrival; } set { if (_IsArrival != value) { SendPropertyChanging(); _IsArrival = value; SendPropertyChanged("IsArrival"); } } }

        [Column(Storage = "_UseWas", DbType = "Bit NOT NULL")]
        public bool UseWas
        { get { return _UseWas; } set { if (_UseWas != value) { SendPropertyChanging(); _UseWas = value; SendPropertyChanged("UseWas"); } } }

        [Column(Storage = "_UseDays", DbType = "Bit NOT NULL")]
        public bool UseDays
        { get { return _UseDays; } set { if (_UseDays != value) { SendPropertyChanging(); _UseDays = value; SendPropertyChanged("UseDays"); } } }

        [Column(Storage = "_ShowTime", DbType = "Bit NOT NULL")]
        public bool ShowTime
        { get { return _ShowTime; } set { if (_ShowTime != value) { SendPropertyChanging(); _ShowTime = value; SendPropertyChanged("ShowTime"); } } }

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
        /// Assign copies the given sequence into the existing EntitySet instead of swapping the
        /// instance, so the attach and detach callbacks from the constructor remain in force.
        /// </summary>
        [Association(Name = "tw_AttendanceStatusGroup_tw_AttendanceStatus", Storage = "_tw_AttendanceStatus", ThisKey = "AttendanceStatusGroupID", OtherKey = "AttendanceStatusGroupID")]
        public EntitySet<tw_AttendanceStatus> tw_AttendanceStatus
        { get { return _tw_AttendanceStatus; } set { _tw_AttendanceStatus.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on the group first so the tracker sees the group as modified,
        /// then points the added status at this group.
        /// </summary>
        private void attach_tw_AttendanceStatus(tw_AttendanceStatus entity) { SendPropertyChanging(); entity.tw_AttendanceStatusGroup = this; }
        /// <summary>
        /// Mirror of attach: the removed status is left with no group reference.
        /// </summary>
        private void detach_tw_AttendanceStatus(tw_AttendanceStatus entity) { SendPropertyChanging(); entity.tw_AttendanceStatusGroup = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so a partial or derived class can extend notification. The null check skips
        /// raising when nobody has subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Unlike the changing event, this one carries the actual property name, so it builds new
        /// args on each call.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
