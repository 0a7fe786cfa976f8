/*
 * Holds one dbo.tw_ChartBundleJoinApplicationRoleType row for LINQ to SQL, linking a
 * tw_ChartBundle to a tw_ApplicationRoleType. Each of the two foreign keys is paired with an
 * entity reference. Once that reference is loaded or assigned, setting the raw ID throws
 * ForeignKeyReferenceAlreadyHasValueException. The reference setter instead removes this row from
 * the old parent's tw_ChartBundleJoinApplicationRoleTypes set, adds it to the new one, and copies
 * the parent's key. Both keys are non-nullable, so clearing a reference resets its ID to
 * default(Guid) rather than null.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ChartBundleJoinApplicationRoleType, the row that ChartBundleJoinApplicationRoleType reads and writes; one column for each
    /// DataField property of ChartBundleJoinApplicationRoleType.
    /// </summary>
    [Table(Name = "dbo.tw_ChartBundleJoinApplicationRoleType")]
    public partial class tw_ChartBundleJoinApplicationRoleType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One static args object for every changing notification, carrying an empty property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ChartBundleJoinApplicationRoleTypeID;
        private Guid _ChartBundleID;
        private Guid _ApplicationRoleTypeID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Many-to-one reference to the role type. It counts as unassigned until loaded or set
        /// through tw_ApplicationRoleType.
        /// </summary>
        private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;
        private EntityRef<tw_ChartBundle> _tw_ChartBundle;

        public tw_ChartBundleJoinApplicationRoleType()
        {
            // Both references start as the default struct, so the raw ID setters work until a
            // reference is loaded or assigned.
            _tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
            _tw_ChartBundle = default(EntityRef<tw_ChartBundle>);
        }

        [Column(Storage = "_ChartBundleJoinApplicationRoleTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ChartBundleJoinApplicationRoleTypeID
        { get { return _ChartBundleJoinApplicationRoleTypeID; } set { if (_ChartBundleJoinApplicationRoleTypeID != value) { SendPropertyChanging(); _ChartBundleJoinApplicationRoleTypeID = value; SendPropertyChanged("ChartBundleJoinApplicationRoleTypeID"); } } }

        /// <summary>
        /// The guard keeps ChartBundleID from drifting away from a loaded or assigned
        /// tw_ChartBundle. Change the reference instead, and its setter copies the key.
        /// </summary>
        [Column(Storage = "_ChartBundleID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ChartBundleID
        { get { return _ChartBundleID; } set { if (_ChartBundleID != value) { if (_tw_ChartBundle.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ChartBundleID = value; SendPropertyChanged("ChartBundleID"); } } }

        /// <summary>
        /// Same guard as ChartBundleID, tied to the tw_ApplicationRoleType reference.
        /// </summary>
        [Column(Storage = "_ApplicationRoleTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ApplicationRoleTypeID
        { get { return _ApplicationRoleTypeID; } set { if (_ApplicationRoleTypeID != value) { if (_tw_ApplicationRoleType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ApplicationRoleTypeID = value; SendPropertyChanged("ApplicationRoleTypeID"); } } }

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

        [Association(Name = "tw_ApplicationRoleType_tw_ChartBundleJoinApplicationRoleType", Storage = "_tw_ApplicationRoleType", ThisKey = "ApplicationRoleTypeID", OtherKey = "ApplicationRoleTypeID", IsForeignKey = true)]
        public tw_ApplicationRoleType tw_ApplicationRoleType
        {
            get { return _tw_ApplicationRoleType.Entity; }
            set
            {
                tw_ApplicationRoleType previousValue = _tw_ApplicationRoleType.Entity;
                // The second test forces the first assignment through even when the value matches
                // the current entity, so the reference becomes assigned and later raw ID changes
                // are blocked.
                if (previousValue != value || _tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is nulled before Remove. A callback from the old parent's set
                    // into this setter then sees no previous value and stops.
                    if (previousValue != null) { _tw_ApplicationRoleType.Entity = null; previousValue.tw_ChartBundleJoinApplicationRoleTypes.Remove(this); }
                    _tw_ApplicationRoleType.Entity = value;
                    // The key is written straight to the field, skipping the guarded setter. On
                    // null, the non-nullable Guid falls back to default(Guid).
                    if (value != null) { value.tw_ChartBundleJoinApplicationRoleTypes.Add(this); _ApplicationRoleTypeID = value.ApplicationRoleTypeID; }
                    else _ApplicationRoleTypeID = default(Guid);
                    SendPropertyChanged("tw_ApplicationRoleType");
                }
            }
        }

        [Association(Name = "tw_ChartBundle_tw_ChartBundleJoinApplicationRoleType", Storage = "_tw_ChartBundle", ThisKey = "ChartBundleID", OtherKey = "ChartBundleID", IsForeignKey = true)]
        public tw_ChartBundle tw_ChartBundle
        {
            get { return _tw_ChartBundle.Entity; }
            set
            {
                tw_ChartBundle previousValue = _tw_ChartBundle.Entity;
                // Same first-assignment rule as the role-type reference above.
                if (previousValue != value || _tw_ChartBundle.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Detaches from the old bundle's set after clearing the reference, in the same
                    // order as the role-type side.
                    if (previousValue != null) { _tw_ChartBundle.Entity = null; previousValue.tw_ChartBundleJoinApplicationRoleTypes.Remove(this); }
                    _tw_ChartBundle.Entity = value;
                    // Joins the new bundle's set, then copies its ChartBundleID so the column
                    // matches the reference.
                    if (value != null) { value.tw_ChartBundleJoinApplicationRoleTypes.Add(this); _ChartBundleID = value.ChartBundleID; }
                    else _ChartBundleID = default(Guid);
                    SendPropertyChanged("tw_ChartBundle");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each change so a tracking DataContext can snapshot original values.
        /// Nothing is raised without subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after the change with the property name, or the reference name for the two
        /// associations.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
