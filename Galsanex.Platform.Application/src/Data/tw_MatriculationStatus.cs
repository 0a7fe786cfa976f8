/*
 * Maps one LINQ to SQL row of a matriculation status, holding a title, a unique code, flags, a
 * sort order, an active flag and audit columns. This is a parent side: it owns three EntitySet
 * collections, one of admission details and two of admission logs. Each collection is wired at
 * construction to attach and detach handlers. When a set adds or removes a child, the handler
 * raises PropertyChanging on this status and points the child's matching navigation property at
 * this status or at null. Column setters skip equal values and bracket each write with
 * PropertyChanging and PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_MatriculationStatus, the row that MatriculationStatus reads and writes; one column for each
    /// DataField property of MatriculationStatus.
    /// </summary>
    [Table(Name = "dbo.tw_MatriculationStatus")]
    public partial class tw_MatriculationStatus : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared argument with an empty property name is used for every PropertyChanging
        /// raise, including those from the collection handlers.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _MatriculationStatusID;
        private string _Title;
        private string _UniqueCode;
        private bool _Graduated;
        private bool _Withdrawn;
        private bool _IncludeInAttendance;
        private bool _Default;
        private int _Order;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Children whose MatriculationStatusID matches this row's key.
        /// </summary>
        private EntitySet<tw_AdmissionDetail> _tw_AdmissionDetails;
        /// <summary>
        /// Admission logs joined on their MatriculationStatusID. Attaching one sets its
        /// tw_MatriculationStatusStart.
        /// </summary>
        private EntitySet<tw_AdmissionLog> _tw_AdmissionLogs;
        /// <summary>
        /// A second set over the same child type, joined on the child's LeftStatusID instead. A log
        /// can sit in both sets, of the same status or of different ones.
        /// </summary>
        private EntitySet<tw_AdmissionLog> _tw_AdmissionLogs1;

        public tw_MatriculationStatus()
        {
            // Each set is created here with its handlers, so collection edits are reflected on the
            // child from the start. The fields are never replaced afterwards because the setters
            // use Assign.
            _tw_AdmissionDetails = new EntitySet<tw_AdmissionDetail>(new Action<tw_AdmissionDetail>(attach_tw_AdmissionDetails), new Action<tw_AdmissionDetail>(detach_tw_AdmissionDetails));
            _tw_AdmissionLogs = new EntitySet<tw_AdmissionLog>(new Action<tw_AdmissionLog>(attach_tw_AdmissionLogs), new Action<tw_AdmissionLog>(detach_tw_AdmissionLogs));
            _tw_AdmissionLogs1 = new EntitySet<tw_AdmissionLog>(new Action<tw_AdmissionLog>(attach_tw_AdmissionLogs1), new Action<tw_AdmissionLog>(detach_tw_AdmissionLogs1));
        }

        [Column(Storage = "_MatriculationStatusID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid MatriculationStatusID
        { get { return _MatriculationStatusID; } set { if (_MatriculationStatusID != value) { SendPropertyChanging(); _MatriculationStatusID = value; SendPropertyChanged("MatriculationStatusID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// NOT NULL and capped at 50 characters. The setter does not check that the code is unique
        /// among rows.
        /// </summary>
        [Column(Storage = "_UniqueCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string UniqueCode
        { get { return _UniqueCode; } set { if (_UniqueCode != value) { SendPropertyChanging(); _UniqueCode = value; SendPropertyChanged("UniqueCode"); } } }

        [Column(Storage = "_Graduated", DbType = "Bit NOT NULL")]
        public bool Graduated
        { get { return _Graduated; } set { if (_Graduated != value) { SendPropertyChanging(); _Graduated = value; SendPropertyChanged("Graduated"); } } }

        [Column(Storage = "_Withdrawn", DbType = "Bit NOT NULL")]
        public bool Withdrawn
        { get { return _Withdrawn; } set { if (_Withdrawn != value) { SendPropertyChanging(); _Withdrawn = value; SendPropertyChanged("Withdrawn"); } } }

        [Column(Storage = "_IncludeInAttendance", DbType = "Bit NOT NULL")]
        public bool IncludeInAttendance
        { get { return _IncludeInAttendance; } set { if (_IncludeInAttendance != value) { SendPropertyChanging(); _IncludeInAttendance = value; SendPropertyChanged("IncludeInAttendance"); } } }

        /// <summary>
        /// Default and Order use bracketed column names because both are reserved words in T-SQL.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        /// <summary>
        /// Int sort position. Nothing here enforces a range or distinct values.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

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
        /// Assigning this property fills the existing set through Assign rather than swapping the
        /// field, so the set built in the constructor, with its handlers, stays in place.
        /// </summary>
        [Association(Name = "tw_MatriculationStatus_tw_AdmissionDetail", Storage = "_tw_AdmissionDetails", ThisKey = "MatriculationStatusID", OtherKey = "MatriculationStatusID")]
        public EntitySet<tw_AdmissionDetail> tw_AdmissionDetails
        { get { return _tw_AdmissionDetails; } set { _tw_AdmissionDetails.Assign(value); } }

        [Association(Name = "tw_MatriculationStatus_tw_AdmissionLog", Storage = "_tw_AdmissionLogs", ThisKey = "MatriculationStatusID", OtherKey = "MatriculationStatusID")]
        public EntitySet<tw_AdmissionLog> tw_AdmissionLogs
        { get { return _tw_AdmissionLogs; } set { _tw_AdmissionLogs.Assign(value); } }

        /// <summary>
        /// ThisKey MatriculationStatusID pairs with the child's LeftStatusID here, which is what
        /// separates this set from tw_AdmissionLogs.
        /// </summary>
        [Association(Name = "tw_MatriculationStatus_tw_AdmissionLog1", Storage = "_tw_AdmissionLogs1", ThisKey = "MatriculationStatusID", OtherKey = "LeftStatusID")]
        public EntitySet<tw_AdmissionLog> tw_AdmissionLogs1
        { get { return _tw_AdmissionLogs1; } set { _tw_AdmissionLogs1.Assign(value); } }

        /// <summary>
        /// Runs when a detail is added to tw_AdmissionDetails. PropertyChanging is raised on this
        /// status first, then the detail's navigation is pointed here. No PropertyChanged follows
        /// for the collection.
        /// </summary>
        private void attach_tw_AdmissionDetails(tw_AdmissionDetail entity) { SendPropertyChanging(); entity.tw_MatriculationStatus = this; }
        /// <summary>
        /// On removal, the detail's tw_MatriculationStatus is set to null. The status object itself
        /// is unchanged apart from the PropertyChanging raise.
        /// </summary>
        private void detach_tw_AdmissionDetails(tw_AdmissionDetail entity) { SendPropertyChanging(); entity.tw_MatriculationStatus = null; }

        /// <summary>
        /// Adding to tw_AdmissionLogs sets the log's start status. A log added here does not touch
        /// its left status.
        /// </summary>
        private void attach_tw_AdmissionLogs(tw_AdmissionLog entity) { SendPropertyChanging(); entity.tw_MatriculationStatusStart = this; }
        private void detach_tw_AdmissionLogs(tw_AdmissionLog entity) { SendPropertyChanging(); entity.tw_MatriculationStatusStart = null; }

        /// <summary>
        /// The second log set drives tw_MatriculationStatusLeft instead. Adding the same log to
        /// both sets of one status makes that status both its start and its left status.
        /// </summary>
        private void attach_tw_AdmissionLogs1(tw_AdmissionLog entity) { SendPropertyChanging(); entity.tw_MatriculationStatusLeft = this; }
        private void detach_tw_AdmissionLogs1(tw_AdmissionLog entity) { SendPropertyChanging(); entity.tw_MatriculationStatusLeft = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Also called by the attach and detach handlers, so collection edits notify listeners of
        /// this status as well as of the child.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised only from column setters; collection changes produce no PropertyChanged here.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
