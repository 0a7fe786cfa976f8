/*
 * Represents one link row pairing a TruancyRuleID with an AttendanceStatusID, as a change-tracked
 * object whose setters skip equal values and otherwise raise PropertyChanging, store, then raise
 * PropertyChanged. Only the attendance-status side has an object reference. Setting
 * tw_AttendanceStatus updates AttendanceStatusID and the status row's
 * tw_TruancyRuleJoinAttendanceStatus collection together, while TruancyRuleID is a bare Guid with
 * no reference to keep in step. Once the status reference has been loaded or assigned,
 * AttendanceStatusID can change only by assigning a different reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_TruancyRuleJoinAttendanceStatus, the row that TruancyRuleJoinAttendanceStatus reads and writes; one column for each
    /// DataField property of TruancyRuleJoinAttendanceStatus.
    /// </summary>
    [Table(Name = "dbo.tw_TruancyRuleJoinAttendanceStatus")]
    public partial class tw_TruancyRuleJoinAttendanceStatus : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TruancyRuleJoinAttendanceStatusID;
        private Guid _TruancyRuleID;
        private Guid _AttendanceStatusID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Starts with no value loaded or assigned; the AttendanceStatusID setter tests this state
        /// before allowing a direct key change.
        /// </summary>
        private EntityRef<tw_AttendanceStatus> _tw_AttendanceStatus;

        public tw_TruancyRuleJoinAttendanceStatus()
        {
            _tw_AttendanceStatus = default(EntityRef<tw_AttendanceStatus>);
        }

        [Column(Storage = "_TruancyRuleJoinAttendanceStatusID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TruancyRuleJoinAttendanceStatusID
        { get { return _TruancyRuleJoinAttendanceStatusID; } set { if (_TruancyRuleJoinAttendanceStatusID != value) { SendPropertyChanging(); _TruancyRuleJoinAttendanceStatusID = value; SendPropertyChanged("TruancyRuleJoinAttendanceStatusID"); } } }

        [Column(Storage = "_TruancyRuleID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TruancyRuleID
        { get { return _TruancyRuleID; } set { if (_TruancyRuleID != value) { SendPropertyChanging(); _TruancyRuleID = value; SendPropertyChanged("TruancyRuleID"); } } }

        /// <summary>
        /// The throw comes before PropertyChanging, so a rejected change raises no events and
        /// leaves the field as it was.
        /// </summary>
        [Column(Storage = "_AttendanceStatusID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid AttendanceStatusID
        { get { return _AttendanceStatusID; } set { if (_AttendanceStatusID != value) { if (_tw_AttendanceStatus.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _AttendanceStatusID = value; SendPropertyChanged("AttendanceStatusID"); } } }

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

        [Association(Name = "tw_AttendanceStatus_tw_TruancyRuleJoinAttendanceStatus", Storage = "_tw_AttendanceStatus", ThisKey = "AttendanceStatusID", OtherKey = "AttendanceStatusID", IsForeignKey = true)]
        public tw_AttendanceStatus tw_AttendanceStatus
        {
            get { return _tw_AttendanceStatus.Entity; }
            set
            {
                tw_AttendanceStatus previousValue = _tw_AttendanceStatus.Entity;
                // Runs when the referenced object changes, or when nothing was ever loaded or
                // assigned, even if the value matches. Example: a new instance given null passes
                // the second test, the reference becomes assigned and AttendanceStatusID becomes
                // default(Guid).
                if (previousValue != value || _tw_AttendanceStatus.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove. If the old status's collection
                    // resets this property to null while removing, that nested call finds
                    // previousValue null on an assigned reference and returns without work.
                    if (previousValue != null) { _tw_AttendanceStatus.Entity = null; previousValue.tw_TruancyRuleJoinAttendanceStatus.Remove(this); }
                    _tw_AttendanceStatus.Entity = value;
                    // The key is copied into the field directly, bypassing the AttendanceStatusID
                    // setter and its exception; only the tw_AttendanceStatus name is reported to
                    // PropertyChanged.
                    if (value != null) { value.tw_TruancyRuleJoinAttendanceStatus.Add(this); _AttendanceStatusID = value.AttendanceStatusID; }
                    else _AttendanceStatusID = default(Guid);
                    SendPropertyChanged("tw_AttendanceStatus");
                }
            }
        }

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
