/*
 * Holds one row of dbo.tw_Report: a title, two descriptive strings, a public flag, a binary layout
 * blob, audit columns, and an optional owning tw_User linked through UserID. Column setters raise
 * PropertyChanging and PropertyChanged only on a real change, so a DataContext can track edits.
 * The user reference and UserID are kept in step. Assigning tw_User rewrites the key and adds this
 * report to that user's tw_Reports set, and after that the key can no longer be written directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Report, the row that Report reads and writes; one column for each
    /// DataField property of Report.
    /// </summary>
    [Table(Name = "dbo.tw_Report")]
    public partial class tw_Report : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One args instance without a property name is shared by all PropertyChanging events.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ReportID;
        private string _Title;
        private string _BasedOnReportType;
        private string _BasedOnNiceName;
        private Guid? _UserID;
        private bool _IsPublic;
        private Binary _LayoutData;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_User> _tw_User;

        public tw_Report()
        {
            // Starts unloaded, so UserID can be set directly until tw_User is loaded or assigned.
            _tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage = "_ReportID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ReportID
        { get { return _ReportID; } set { if (_ReportID != value) { SendPropertyChanging(); _ReportID = value; SendPropertyChanged("ReportID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_BasedOnReportType", DbType = "NVarChar(2000) NOT NULL", CanBeNull = false)]
        public string BasedOnReportType
        { get { return _BasedOnReportType; } set { if (_BasedOnReportType != value) { SendPropertyChanging(); _BasedOnReportType = value; SendPropertyChanged("BasedOnReportType"); } } }

        [Column(Storage = "_BasedOnNiceName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string BasedOnNiceName
        { get { return _BasedOnNiceName; } set { if (_BasedOnNiceName != value) { SendPropertyChanging(); _BasedOnNiceName = value; SendPropertyChanged("BasedOnNiceName"); } } }

        /// <summary>
        /// UserID is nullable, so a report may have no owner. Once tw_User has a loaded or assigned
        /// value, writing a different UserID throws ForeignKeyReferenceAlreadyHasValueException,
        /// while rewriting the same value passes the equality test and is ignored.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "UniqueIdentifier")]
        public Guid? UserID
        { get { return _UserID; } set { if (_UserID != value) { if (_tw_User.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

        /// <summary>
        /// UpdateCheck.Never leaves the layout blob out of the optimistic concurrency check on
        /// update and delete, so a changed blob in the database does not cause a conflict.
        /// </summary>
        [Column(Storage = "_LayoutData", DbType = "VarBinary(MAX)", UpdateCheck = UpdateCheck.Never)]
        public Binary LayoutData
        { get { return _LayoutData; } set { if (_LayoutData != value) { SendPropertyChanging(); _LayoutData = value; SendPropertyChanged("LayoutData"); } } }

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

        [Association(Name = "tw_User_tw_Report", Storage = "_tw_User", ThisKey = "UserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // Runs on a real change of user, or on the first assignment while the reference is
                // still unloaded, including an assignment of null.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is emptied before Remove, so a re-entry into this setter with
                    // null from the old user's set finds nothing to change.
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_Reports.Remove(this); }
                    _tw_User.Entity = value;
                    // The backing field is written, because the UserID guard would throw now that
                    // the reference is assigned. The key copies the new user's UserID, or becomes
                    // null when the owner is cleared.
                    if (value != null) { value.tw_Reports.Add(this); _UserID = value.UserID; }
                    else _UserID = default(Guid?);
                    SendPropertyChanged("tw_User");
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
