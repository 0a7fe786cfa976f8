/*
 * Maps one export map row for LINQ to SQL with two foreign-key references: an optional tw_User
 * through the nullable UserID and a tw_SystemClass through the NOT NULL SystemClassID. Each
 * reference setter moves this map out of the previous entity's tw_ExportMaps collection and into
 * the new one's, then copies that entity's key into the matching field. Each key setter throws
 * once its reference has been loaded or assigned. Scalar setters ignore unchanged values and wrap
 * each write in PropertyChanging and PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ExportMap, the row that ExportMap reads and writes; one column for each
    /// DataField property of ExportMap.
    /// </summary>
    [Table(Name = "dbo.tw_ExportMap")]
    public partial class tw_ExportMap : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-named argument for every PropertyChanging raise on this type.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ExportMapID;
        private Guid _DatasourceID;
        private int _SystemClassID;
        private string _Title;
        private Guid? _UserID;
        private bool _IsPublic;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// UserID and SystemClassID consult these references to decide whether a direct key change
        /// is refused.
        /// </summary>
        private EntityRef<tw_User> _tw_User;
        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_ExportMap()
        {
            // Starting from default means each reference is neither loaded nor assigned, so the
            // first assignment of either passes its setter's test even when the value is null.
            _tw_User = default(EntityRef<tw_User>);
            _tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        /// <summary>
        /// Primary key used by LINQ to SQL to identify the row.
        /// </summary>
        [Column(Storage = "_ExportMapID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ExportMapID
        { get { return _ExportMapID; } set { if (_ExportMapID != value) { SendPropertyChanging(); _ExportMapID = value; SendPropertyChanged("ExportMapID"); } } }

        /// <summary>
        /// Required key column with no association in this class, so its setter has no guard and
        /// accepts any Guid.
        /// </summary>
        [Column(Storage = "_DatasourceID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DatasourceID
        { get { return _DatasourceID; } set { if (_DatasourceID != value) { SendPropertyChanging(); _DatasourceID = value; SendPropertyChanged("DatasourceID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException only when the value differs and
        /// tw_SystemClass is already loaded or assigned; after that point, change the class through
        /// tw_SystemClass.
        /// </summary>
        [Column(Storage = "_SystemClassID", DbType = "Int NOT NULL")]
        public int SystemClassID
        { get { return _SystemClassID; } set { if (_SystemClassID != value) { if (_tw_SystemClass.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _SystemClassID = value; SendPropertyChanged("SystemClassID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Same guard, tied to tw_User; null is accepted while the reference is untouched, since
        /// the column is nullable.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "UniqueIdentifier")]
        public Guid? UserID
        { get { return _UserID; } set { if (_UserID != value) { if (_tw_User.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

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

        [Association(Name = "tw_User_tw_ExportMap", Storage = "_tw_User", ThisKey = "UserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // Proceeds when the user differs or the reference has never been loaded or
                // assigned; re-assigning the same loaded user does nothing and raises no events.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before removal from the old user's collection, so a call
                    // back into this setter from that removal finds nothing left to change.
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_ExportMaps.Remove(this); }
                    _tw_User.Entity = value;
                    // The key is copied straight into the field because UserID's guard would
                    // throw; null gives a null UserID and leaves the map without a user.
                    if (value != null) { value.tw_ExportMaps.Add(this); _UserID = value.UserID; }
                    else _UserID = default(Guid?);
                    SendPropertyChanged("tw_User");
                }
            }
        }

        [Association(Name = "tw_SystemClass_tw_ExportMap", Storage = "_tw_SystemClass", ThisKey = "SystemClassID", OtherKey = "SystemClassID", IsForeignKey = true)]
        public tw_SystemClass tw_SystemClass
        {
            get { return _tw_SystemClass.Entity; }
            set
            {
                tw_SystemClass previousValue = _tw_SystemClass.Entity;
                // Same test as for tw_User: an unchanged, already-loaded class is a no-op.
                if (previousValue != value || _tw_SystemClass.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The old class is detached in the same order as the user, Entity first and
                    // then the collection removal.
                    if (previousValue != null) { _tw_SystemClass.Entity = null; previousValue.tw_ExportMaps.Remove(this); }
                    _tw_SystemClass.Entity = value;
                    // Example: assigning a class whose SystemClassID is 7 stores 7; assigning null
                    // stores default(int), 0, because the int field cannot hold null.
                    if (value != null) { value.tw_ExportMaps.Add(this); _SystemClassID = value.SystemClassID; }
                    else _SystemClassID = default(int);
                    SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before any write, including reference changes; skipped when there are no
        /// subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Reference setters pass "tw_User" or "tw_SystemClass" here; the copied key fields get no
        /// notification of their own.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
