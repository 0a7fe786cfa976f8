/*
 * Holds one row of dbo.tw_SystemWork for LINQ to SQL: a task method name, run timing values, start
 * and end bounds, Manual and Active flags, and audit columns. It has no references to other rows,
 * so every property is a plain column. Each setter runs the same sequence: compare, raise
 * PropertyChanging, store, then raise PropertyChanged with the property's name. Nothing here
 * computes or checks the timing values; they are stored exactly as given.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_SystemWork, the row that SystemWork reads and writes; one column for each
    /// DataField property of SystemWork.
    /// </summary>
    [Table(Name = "dbo.tw_SystemWork")]
    public partial class tw_SystemWork : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared across all instances; SendPropertyChanging raises PropertyChanging with this one
        /// empty-named argument object every time.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _SystemWorkID;
        private string _TaskMethod;
        /// <summary>
        /// LastRunDateTime, NextRunDateTime, StartDateTime and EndDateTime are nullable and map to
        /// nullable DateTime columns, so null means no value is stored for that row.
        /// </summary>
        private DateTime? _LastRunDateTime;
        private DateTime? _NextRunDateTime;
        private string _RunIntervalType;
        /// <summary>
        /// RunOn is nullable while RunAtTime is not; a new instance holds null here and 0 in
        /// RunAtTime until they are set.
        /// </summary>
        private int? _RunOn;
        private int _RunAtTime;
        private DateTime? _StartDateTime;
        private DateTime? _EndDateTime;
        private bool _Manual;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// The constructor leaves every field at its default: Guid fields hold the default Guid,
        /// strings are null and non-nullable dates are DateTime.MinValue.
        /// </summary>
        public tw_SystemWork()
        {
        }

        [Column(Storage = "_SystemWorkID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid SystemWorkID
        { get { return _SystemWorkID; } set { if (_SystemWorkID != value) { SendPropertyChanging(); _SystemWorkID = value; SendPropertyChanged("SystemWorkID"); } } }

        /// <summary>
        /// The mapping marks TaskMethod NOT NULL with CanBeNull false, but the setter accepts null
        /// without complaint. Nothing in this class rejects null; the constraint is left to the
        /// mapping and the database.
        /// </summary>
        [Column(Storage = "_TaskMethod", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string TaskMethod
        { get { return _TaskMethod; } set { if (_TaskMethod != value) { SendPropertyChanging(); _TaskMethod = value; SendPropertyChanged("TaskMethod"); } } }

        [Column(Storage = "_LastRunDateTime", DbType = "DateTime")]
        public DateTime? LastRunDateTime
        { get { return _LastRunDateTime; } set { if (_LastRunDateTime != value) { SendPropertyChanging(); _LastRunDateTime = value; SendPropertyChanged("LastRunDateTime"); } } }

        /// <summary>
        /// Comparing DateTime? values uses DateTime equality, which looks at ticks only. Assigning
        /// the same instant with a different DateTimeKind therefore raises no events and keeps the
        /// old Kind.
        /// </summary>
        [Column(Storage = "_NextRunDateTime", DbType = "DateTime")]
        public DateTime? NextRunDateTime
        { get { return _NextRunDateTime; } set { if (_NextRunDateTime != value) { SendPropertyChanging(); _NextRunDateTime = value; SendPropertyChanged("NextRunDateTime"); } } }

        /// <summary>
        /// The 50-character limit exists only in DbType; a longer string is stored in memory
        /// unchanged.
        /// </summary>
        [Column(Storage = "_RunIntervalType", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string RunIntervalType
        { get { return _RunIntervalType; } set { if (_RunIntervalType != value) { SendPropertyChanging(); _RunIntervalType = value; SendPropertyChanged("RunIntervalType"); } } }

        [Column(Storage = "_RunOn", DbType = "Int")]
        public int? RunOn
        { get { return _RunOn; } set { if (_RunOn != value) { SendPropertyChanging(); _RunOn = value; SendPropertyChanged("RunOn"); } } }

        [Column(Storage = "_RunAtTime", DbType = "Int NOT NULL")]
        public int RunAtTime
        { get { return _RunAtTime; } set { if (_RunAtTime != value) { SendPropertyChanging(); _RunAtTime = value; SendPropertyChanged("RunAtTime"); } } }

        [Column(Storage = "_StartDateTime", DbType = "DateTime")]
        public DateTime? StartDateTime
        { get { return _StartDateTime; } set { if (_StartDateTime != value) { SendPropertyChanging(); _StartDateTime = value; SendPropertyChanged("StartDateTime"); } } }

        [Column(Storage = "_EndDateTime", DbType = "DateTime")]
        public DateTime? EndDateTime
        { get { return _EndDateTime; } set { if (_EndDateTime != value) { SendPropertyChanging(); _EndDateTime = value; SendPropertyChanged("EndDateTime"); } } }

        /// <summary>
        /// Manual and Active are plain flags; both start false on a new instance because the
        /// constructor sets nothing.
        /// </summary>
        [Column(Storage = "_Manual", DbType = "Bit NOT NULL")]
        public bool Manual
        { get { return _Manual; } set { if (_Manual != value) { SendPropertyChanging(); _Manual = value; SendPropertyChanged("Manual"); } } }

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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A new PropertyChangedEventArgs is built on each call because, unlike the changing event,
        /// it carries the property name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
