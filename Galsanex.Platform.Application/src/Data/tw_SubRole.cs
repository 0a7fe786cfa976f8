/*
 * LINQ to SQL entity for one sub-role row: each column property stores into a private field, and
 * its setter raises PropertyChanging before and PropertyChanged after a real change, which is how
 * a DataContext notices edits to submit. The optional link to a tw_ApplicationRoleType is held in
 * an EntityRef and kept in step with the ApplicationRoleTypeID key. Once that reference is loaded
 * or assigned, the key can only change by assigning the reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_SubRole, the row that SubRole reads and writes; one column for each
    /// DataField property of SubRole.
    /// </summary>
    [Table(Name = "dbo.tw_SubRole")]
    public partial class tw_SubRole : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args instance with an empty property name serves every PropertyChanging
        /// raise, so the changing notice carries no property name and allocates nothing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _SubRoleID;
        private Guid _RoleID;
        private Guid? _ApplicationRoleTypeID;
        private string _Title;
        private int _Priority;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;

        public tw_SubRole()
        {
            // The default EntityRef holds no entity and reports no loaded or assigned value, so
            // ApplicationRoleTypeID stays freely settable until the reference is loaded or
            // assigned.
            _tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
        }

        [Column(Storage = "_SubRoleID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid SubRoleID
        { get { return _SubRoleID; } set { if (_SubRoleID != value) { SendPropertyChanging(); _SubRoleID = value; SendPropertyChanged("SubRoleID"); } } }

        [Column(Storage = "_RoleID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid RoleID
        { get { return _RoleID; } set { if (_RoleID != value) { SendPropertyChanging(); _RoleID = value; SendPropertyChanged("RoleID"); } } }

        /// <summary>
        /// Changing this raw key while the reference is loaded or assigned throws
        /// ForeignKeyReferenceAlreadyHasValueException, because the key would then no longer match
        /// the referenced entity. Setting it to its current value returns before that check.
        /// </summary>
        [Column(Storage = "_ApplicationRoleTypeID", DbType = "UniqueIdentifier")]
        public Guid? ApplicationRoleTypeID
        { get { return _ApplicationRoleTypeID; } set { if (_ApplicationRoleTypeID != value) { if (_tw_ApplicationRoleType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ApplicationRoleTypeID = value; SendPropertyChanged("ApplicationRoleTypeID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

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

        [Association(Name = "tw_ApplicationRoleType_tw_SubRole", Storage = "_tw_ApplicationRoleType", ThisKey = "ApplicationRoleTypeID", OtherKey = "ApplicationRoleTypeID", IsForeignKey = true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get { return _tw_ApplicationRoleType.Entity; }
            set
            {
                tw_ApplicationRoleType previousValue = _tw_ApplicationRoleType.Entity;
                // The second test lets a first assignment run even when both sides are null. The
                // reference is then marked assigned and the key is cleared to null.
                if (previousValue != value || _tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The old reference is cleared before this row is removed from the old
                    // parent's tw_SubRoles, so any code that reads this property during that
                    // removal sees no parent.
                    if (previousValue != null) { _tw_ApplicationRoleType.Entity = null; previousValue.tw_SubRoles.Remove(this); }
                    _tw_ApplicationRoleType.Entity = value;
                    // The key is copied from the new parent, so a parent whose
                    // ApplicationRoleTypeID is G leaves this row's key as G. Only the
                    // tw_ApplicationRoleType change is announced, not ApplicationRoleTypeID.
                    if (value != null) { value.tw_SubRoles.Add(this); _ApplicationRoleTypeID = value.ApplicationRoleTypeID; }
                    else _ApplicationRoleTypeID = default(Guid?);
                    SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before a field is overwritten so a change tracker can record the original values
        /// first; with no subscriber nothing happens.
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
