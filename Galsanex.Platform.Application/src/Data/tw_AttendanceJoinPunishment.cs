/*
 * Holds one row of the tw_AttendanceJoinPunishment table for LINQ to SQL, joining one
 * tw_Attendance to one tw_Punishment and carrying IsClosed and Mute flags. Each mapped property
 * writes its field only on a real change, with PropertyChanging raised before and PropertyChanged
 * after. Both parents are held twice, as a Guid key column and as an EntityRef. Each association
 * setter moves this row out of the old parent's collection and into the new one, then copies the
 * parent's key. The matching key setter throws once its reference is loaded or assigned. The two
 * links are independent, so either may be set first.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_AttendanceJoinPunishment, the row that AttendanceJoinPunishment reads and writes; one column for each
    /// DataField property of AttendanceJoinPunishment.
    /// </summary>
    [Table(Name = "dbo.tw_AttendanceJoinPunishment")]
    public partial class tw_AttendanceJoinPunishment : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single shared argument with an empty property name, reused for every PropertyChanging
        /// event instead of allocating one per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _AttendanceJoinPunishmentID;
        /// <summary>
        /// Key of the attendance; the tw_Attendance setter writes it directly, skipping the check
        /// in the AttendanceID setter.
        /// </summary>
        private Guid _AttendanceID;
        /// <summary>
        /// Key of the punishment; the tw_Punishment setter writes it directly in the same way.
        /// </summary>
        private Guid _PunishmentID;
        private bool _IsClosed;
        private bool _Mute;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Both references start with no loaded or assigned value; while they stay that way,
        /// AttendanceID and PunishmentID can still be set as plain ids.
        /// </summary>
        private EntityRef<tw_Punishment> _tw_Punishment;
        private EntityRef<tw_Attendance> _tw_Attendance;

        public tw_AttendanceJoinPunishment()
        {
            _tw_Punishment = default(EntityRef<tw_Punishment>);
            _tw_Attendance = default(EntityRef<tw_Attendance>);
        }

        /// <summary>
        /// Not marked as database-generated, so the value set here is the key that gets inserted;
        /// LINQ to SQL does not allow a tracked row's key to change.
        /// </summary>
        [Column(Storage = "_AttendanceJoinPunishmentID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid AttendanceJoinPunishmentID
        { get { return _AttendanceJoinPunishmentID; } set { if (_AttendanceJoinPunishmentID != value) { SendPropertyChanging(); _AttendanceJoinPunishmentID = value; SendPropertyChanged("AttendanceJoinPunishmentID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Attendance is loaded or
        /// assigned, keeping id and object in agreement; from then on, change the attendance
        /// through tw_Attendance.
        /// </summary>
        [Column(Storage = "_AttendanceID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid AttendanceID
        { get { return _AttendanceID; } set { if (_AttendanceID != value) { if (_tw_Attendance.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _AttendanceID = value; SendPropertyChanged("AttendanceID"); } } }

        /// <summary>
        /// Same rule for the punishment: the id is frozen once tw_Punishment is loaded or assigned.
        /// </summary>
        [Column(Storage = "_PunishmentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid PunishmentID
        { get { return _PunishmentID; } set { if (_PunishmentID != value) { if (_tw_Punishment.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _PunishmentID = value; SendPropertyChanged("PunishmentID"); } } }

        /// <summary>
        /// Both flags are plain Bit columns with no link to other members here; each setter raises
        /// events only when the flag flips.
        /// </summary>
        [Column(Storage = "_IsClosed", DbType = "Bit NOT NULL")]
        public bool IsClosed
        { get { return _IsClosed; } set { if (_IsClosed != value) { SendPropertyChanging(); _IsClosed = value; SendPropertyChanged("IsClosed"); } } }

        [Column(Storage = "_Mute", DbType = "Bit NOT NULL")]
        public bool Mute
        { get { return _Mute; } set { if (_Mute != value) { SendPropertyChanging(); _Mute = value; SendPropertyChanged("Mute"); } } }

        /// <summary>
        /// default(DateTime) lies below the lowest value a SQL DateTime column accepts, so Created
        /// and Modified must be set before insert.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// The nullable comparison treats two nulls as equal, so null over null raises no events.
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
        /// Child side of the punishment link: this row's PunishmentID matches the punishment's
        /// PunishmentID.
        /// </summary>
        [Association(Name = "tw_Punishment_tw_AttendanceJoinPunishment", Storage = "_tw_Punishment", ThisKey = "PunishmentID", OtherKey = "PunishmentID", IsForeignKey = true)]
        public tw_Punishment tw_Punishment
        {
            get { return _tw_Punishment.Entity; }
            set
            {
                tw_Punishment previousValue = _tw_Punishment.Entity;
                // Runs even for an unchanged value if the reference was never touched. For
                // example, assigning null to a new row marks it assigned and sets PunishmentID to
                // Guid default, after which the PunishmentID setter throws on change.
                if (previousValue != value || _tw_Punishment.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is emptied before the old punishment's collection removes this
                    // row, so a callback that sets this property to null finds no change and
                    // returns.
                    if (previousValue != null) { _tw_Punishment.Entity = null; previousValue.tw_AttendanceJoinPunishments.Remove(this); }
                    _tw_Punishment.Entity = value;
                    // With the reference already pointing at the new punishment, adding to its
                    // collection cannot loop back into a change; the key is then copied so the
                    // column matches.
                    if (value != null) { value.tw_AttendanceJoinPunishments.Add(this); _PunishmentID = value.PunishmentID; }
                    else _PunishmentID = default(Guid);
                    SendPropertyChanged("tw_Punishment");
                }
            }
        }

        /// <summary>
        /// Child side of the attendance link: this row's AttendanceID matches the attendance's
        /// AttendanceID.
        /// </summary>
        [Association(Name = "tw_Attendance_tw_AttendanceJoinPunishment", Storage = "_tw_Attendance", ThisKey = "AttendanceID", OtherKey = "AttendanceID", IsForeignKey = true)]
        public tw_Attendance tw_Attendance
        {
            get { return _tw_Attendance.Entity; }
            set
            {
                tw_Attendance previousValue = _tw_Attendance.Entity;
                // As with tw_Punishment, a never-touched reference runs this block even for null
                // over null, marking it assigned and setting AttendanceID to Guid default.
                if (previousValue != value || _tw_Attendance.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The old attendance's collection drops this row only after the reference is
                    // cleared, which stops a callback from re-entering this setter with a change.
                    if (previousValue != null) { _tw_Attendance.Entity = null; previousValue.tw_AttendanceJoinPunishments.Remove(this); }
                    _tw_Attendance.Entity = value;
                    // The key is copied from the new attendance after it holds this row, and a
                    // null attendance sets it to Guid default.
                    if (value != null) { value.tw_AttendanceJoinPunishments.Add(this); _AttendanceID = value.AttendanceID; }
                    else _AttendanceID = default(Guid);
                    SendPropertyChanged("tw_Attendance");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each field write and each relinking so that change tracking can see the
        /// row is about to change. It is virtual for subclasses.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Each setter passes its own property name, which listeners compare to tell which value
        /// changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
