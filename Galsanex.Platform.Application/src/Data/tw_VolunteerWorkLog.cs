/*
 * Maps one volunteer work-log row for LINQ to SQL: clock-in and clock-out times, minutes, three
 * status bits, an approver, notes and audit stamps. Each column setter returns early on an
 * unchanged value, and otherwise raises PropertyChanging before the write and PropertyChanged
 * after it, so a listening change tracker sees the old value first. The one foreign key,
 * VolunteerSignupID, is shared between its own setter and the tw_VolunteerSignup association. Once
 * that reference is loaded or assigned, the key can change only through the association, which
 * also keeps the signup's tw_VolunteerWorkLogs collection in step.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_VolunteerWorkLog, the row that VolunteerWorkLog reads and writes; one column for each
    /// DataField property of VolunteerWorkLog.
    /// </summary>
    [Table(Name = "dbo.tw_VolunteerWorkLog")]
    public partial class tw_VolunteerWorkLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args object with an empty property name is reused for every PropertyChanging
        /// raise, so setters allocate nothing for that event and its listeners are never told which
        /// property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _VolunteerWorkLogID;
        private Guid _VolunteerSignupID;
        private DateTime? _ClockedIn;
        private DateTime? _ClockedOut;
        private int _MinutesWorked;
        private bool _WorkCompleted;
        private bool _WorkExcused;
        private bool _SupervisorApproved;
        private Guid? _ApprovedBy;
        private string _Notes;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the related signup; while it has no loaded or assigned value, VolunteerSignupID
        /// may be written directly, and once it has one, the key setter throws.
        /// </summary>
        private EntityRef<tw_VolunteerSignup> _tw_VolunteerSignup;

        public tw_VolunteerWorkLog()
        {
            _tw_VolunteerSignup = default(EntityRef<tw_VolunteerSignup>);
        }

        [Column(Storage = "_VolunteerWorkLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid VolunteerWorkLogID
        { get { return _VolunteerWorkLogID; } set { if (_VolunteerWorkLogID != value) { SendPropertyChanging(); _VolunteerWorkLogID = value; SendPropertyChanged("VolunteerWorkLogID"); } } }

        /// <summary>
        /// An unchanged ID returns before the check, so reassigning the same value never throws;
        /// for example, after tw_VolunteerSignup is set to a signup with ID A, setting this to B
        /// throws ForeignKeyReferenceAlreadyHasValueException.
        /// </summary>
        [Column(Storage = "_VolunteerSignupID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid VolunteerSignupID
        { get { return _VolunteerSignupID; } set { if (_VolunteerSignupID != value) { if (_tw_VolunteerSignup.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _VolunteerSignupID = value; SendPropertyChanged("VolunteerSignupID"); } } }

        [Column(Storage = "_ClockedIn", DbType = "DateTime")]
        public DateTime? ClockedIn
        { get { return _ClockedIn; } set { if (_ClockedIn != value) { SendPropertyChanging(); _ClockedIn = value; SendPropertyChanged("ClockedIn"); } } }

        [Column(Storage = "_ClockedOut", DbType = "DateTime")]
        public DateTime? ClockedOut
        { get { return _ClockedOut; } set { if (_ClockedOut != value) { SendPropertyChanging(); _ClockedOut = value; SendPropertyChanged("ClockedOut"); } } }

        /// <summary>
        /// Nothing here derives this from ClockedIn and ClockedOut: a 9:00 to 10:30 shift leaves it
        /// at whatever was assigned, 0 if never set, not 90.
        /// </summary>
        [Column(Storage = "_MinutesWorked", DbType = "Int NOT NULL")]
        public int MinutesWorked
        { get { return _MinutesWorked; } set { if (_MinutesWorked != value) { SendPropertyChanging(); _MinutesWorked = value; SendPropertyChanged("MinutesWorked"); } } }

        /// <summary>
        /// The three flags are independent non-null bits that start false; this class lets
        /// WorkCompleted and WorkExcused both be true and lets SupervisorApproved change without
        /// ApprovedBy.
        /// </summary>
        [Column(Storage = "_WorkCompleted", DbType = "Bit NOT NULL")]
        public bool WorkCompleted
        { get { return _WorkCompleted; } set { if (_WorkCompleted != value) { SendPropertyChanging(); _WorkCompleted = value; SendPropertyChanged("WorkCompleted"); } } }

        [Column(Storage = "_WorkExcused", DbType = "Bit NOT NULL")]
        public bool WorkExcused
        { get { return _WorkExcused; } set { if (_WorkExcused != value) { SendPropertyChanging(); _WorkExcused = value; SendPropertyChanged("WorkExcused"); } } }

        [Column(Storage = "_SupervisorApproved", DbType = "Bit NOT NULL")]
        public bool SupervisorApproved
        { get { return _SupervisorApproved; } set { if (_SupervisorApproved != value) { SendPropertyChanging(); _SupervisorApproved = value; SendPropertyChanged("SupervisorApproved"); } } }

        [Column(Storage = "_ApprovedBy", DbType = "UniqueIdentifier")]
        public Guid? ApprovedBy
        { get { return _ApprovedBy; } set { if (_ApprovedBy != value) { SendPropertyChanging(); _ApprovedBy = value; SendPropertyChanged("ApprovedBy"); } } }

        /// <summary>
        /// The setter checks no length; the 1000-character limit belongs to the column.
        /// </summary>
        [Column(Storage = "_Notes", DbType = "NVarChar(1000)")]
        public string Notes
        { get { return _Notes; } set { if (_Notes != value) { SendPropertyChanging(); _Notes = value; SendPropertyChanged("Notes"); } } }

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

        [Association(Name = "tw_VolunteerSignup_tw_VolunteerWorkLog", Storage = "_tw_VolunteerSignup", ThisKey = "VolunteerSignupID", OtherKey = "VolunteerSignupID", IsForeignKey = true)]
        public tw_VolunteerSignup tw_VolunteerSignup
        {
            get { return _tw_VolunteerSignup.Entity; }
            set
            {
                tw_VolunteerSignup previousValue = _tw_VolunteerSignup.Entity;
                // Proceeds on a different entity or when the reference was never loaded or
                // assigned, so even a first assignment of null runs and marks it assigned.
                if (previousValue != value || _tw_VolunteerSignup.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before this row leaves the old signup's collection,
                    // so anything reached through that Remove already sees the row detached.
                    if (previousValue != null) { _tw_VolunteerSignup.Entity = null; previousValue.tw_VolunteerWorkLogs.Remove(this); }
                    _tw_VolunteerSignup.Entity = value;
                    // The key field is written directly, skipping its setter's throw and events,
                    // so only tw_VolunteerSignup is reported; assigning null resets the key to
                    // Guid.Empty.
                    if (value != null) { value.tw_VolunteerWorkLogs.Add(this); _VolunteerSignupID = value.VolunteerSignupID; }
                    else _VolunteerSignupID = default(Guid);
                    SendPropertyChanged("tw_VolunteerSignup");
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

        /// <summary>
        /// Unlike the changing event, each call builds fresh args carrying the given property name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
