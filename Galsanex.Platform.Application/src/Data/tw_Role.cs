/*
 * Holds one dbo.tw_Role row as a LINQ to SQL entity with only plain columns and no links to other
 * entities, so no setter throws. Each setter compares first and, on a real change, raises
 * PropertyChanging, writes the field and raises PropertyChanged, which is what lets a DataContext
 * track edits.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Role, the row that Role reads and writes; one column for each
    /// DataField property of Role.
    /// </summary>
    [Table(Name = "dbo.tw_Role")]
    public partial class tw_Role : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every changing notification so none allocates; its empty name leaves the
        /// property unnamed.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _RoleID;
        private string _Title;
        private string _ApplicationRoleCode;
        private int _Priority;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_Role()
        {
        }

        /// <summary>
        /// RoleID is the primary key, yet its setter has the same compare-then-notify shape as
        /// every other column.
        /// </summary>
        [Column(Storage = "_RoleID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid RoleID
        { get { return _RoleID; } set { if (_RoleID != value) { SendPropertyChanging(); _RoleID = value; SendPropertyChanged("RoleID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Required text of up to 50 characters in the mapping; the setter itself stores any
        /// string, null included.
        /// </summary>
        [Column(Storage = "_ApplicationRoleCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string ApplicationRoleCode
        { get { return _ApplicationRoleCode; } set { if (_ApplicationRoleCode != value) { SendPropertyChanging(); _ApplicationRoleCode = value; SendPropertyChanged("ApplicationRoleCode"); } } }

        /// <summary>
        /// An ordinary integer with no range check; reassigning the same number compares equal and
        /// raises nothing.
        /// </summary>
        [Column(Storage = "_Priority", DbType = "Int NOT NULL")]
        public int Priority
        { get { return _Priority; } set { if (_Priority != value) { SendPropertyChanging(); _Priority = value; SendPropertyChanged("Priority"); } } }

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
            // The event field is null when nobody subscribes, so the check keeps an unobserved
            // entity from throwing.
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            // A new args object is built per call because each one names the property that
            // changed.
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
