/*
 * Keeps one company row in memory for LINQ to SQL: a required Title, an optional Website and a
 * DoNotSolicit flag, plus who created and last modified it and when. It declares no associations,
 * so no column here is tied to a reference object or guarded against change. Query results fill
 * the private fields directly, and the setters raise PropertyChanging and PropertyChanged only
 * when a value really changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Company, the row that Company reads and writes; one column for each
    /// DataField property of Company.
    /// </summary>
    [Table(Name = "dbo.tw_Company")]
    public partial class tw_Company : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-named args used on every PropertyChanging raise, so a listener cannot tell
        /// which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CompanyID;
        private string _Title;
        private string _Website;
        private bool _DoNotSolicit;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_Company()
        {
        }

        [Column(Storage = "_CompanyID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CompanyID
        { get { return _CompanyID; } set { if (_CompanyID != value) { SendPropertyChanging(); _CompanyID = value; SendPropertyChanged("CompanyID"); } } }

        /// <summary>
        /// Required and at most 100 characters, both enforced only by the database when the row is
        /// saved.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Website is optional text of up to 255 characters. It is not checked to be a valid
        /// address; any string is stored.
        /// </summary>
        [Column(Storage = "_Website", DbType = "NVarChar(255)")]
        public string Website
        { get { return _Website; } set { if (_Website != value) { SendPropertyChanging(); _Website = value; SendPropertyChanged("Website"); } } }

        /// <summary>
        /// A plain bool, so it is always saved as 0 or 1, never NULL. A new instance starts false.
        /// </summary>
        [Column(Storage = "_DoNotSolicit", DbType = "Bit NOT NULL")]
        public bool DoNotSolicit
        { get { return _DoNotSolicit; } set { if (_DoNotSolicit != value) { SendPropertyChanging(); _DoNotSolicit = value; SendPropertyChanged("DoNotSolicit"); } } }

        /// <summary>
        /// Give Created and Modified real values before insert, since default(DateTime), year 1, is
        /// earlier than SQL Server's datetime type allows.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// CreatedBy and ModifiedBy may be null, unlike the two times, so a row can exist without a
        /// recorded user.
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises only when a handler is attached. It is virtual so extra steps can run before each
        /// change.
        /// </summary>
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
