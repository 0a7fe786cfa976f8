/*
 * Holds one module code attached to a feature as a LINQ to SQL entity. FeatureID is the foreign
 * key behind the tw_Feature navigation property. Setting tw_Feature moves this row between
 * features' tw_FeatureModules collections and copies the feature's key. After that reference is
 * loaded or assigned, FeatureID can change only through it. Column setters raise PropertyChanging
 * and PropertyChanged around each real change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_FeatureModule, the row that FeatureModule reads and writes; one column for each
    /// DataField property of FeatureModule.
    /// </summary>
    [Table(Name = "dbo.tw_FeatureModule")]
    public partial class tw_FeatureModule : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One instance with an empty name is reused for every changing event, since only the fact
        /// of the change matters to listeners.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _FeatureModuleID;
        private Guid _FeatureID;
        private string _ModuleCode;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_Feature> _tw_Feature;

        public tw_FeatureModule()
        {
            // Starts unloaded and unassigned, so FeatureID may be written directly until
            // tw_Feature is set or loaded.
            _tw_Feature = default(EntityRef<tw_Feature>);
        }

        [Column(Storage = "_FeatureModuleID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid FeatureModuleID
        { get { return _FeatureModuleID; } set { if (_FeatureModuleID != value) { SendPropertyChanging(); _FeatureModuleID = value; SendPropertyChanged("FeatureModuleID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once tw_Feature holds a loaded or
        /// assigned value, since the key would no longer match the object.
        /// </summary>
        [Column(Storage = "_FeatureID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid FeatureID
        { get { return _FeatureID; } set { if (_FeatureID != value) { if (_tw_Feature.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _FeatureID = value; SendPropertyChanged("FeatureID"); } } }

        /// <summary>
        /// Up to 50 characters and never null.
        /// </summary>
        [Column(Storage = "_ModuleCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string ModuleCode
        { get { return _ModuleCode; } set { if (_ModuleCode != value) { SendPropertyChanging(); _ModuleCode = value; SendPropertyChanged("ModuleCode"); } } }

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

        [Association(Name = "tw_Feature_tw_FeatureModule", Storage = "_tw_Feature", ThisKey = "FeatureID", OtherKey = "FeatureID", IsForeignKey = true)]
        public tw_Feature tw_Feature
        {
            get { return _tw_Feature.Entity; }
            set
            {
                tw_Feature previousValue = _tw_Feature.Entity;
                // Enters on a different feature or while the reference is still unassigned;
                // assigning the same loaded feature again is a no-op.
                if (previousValue != value || _tw_Feature.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing Entity before Remove means that a re-entrant set to null from the
                    // old feature's side finds nothing left to do.
                    if (previousValue != null) { _tw_Feature.Entity = null; previousValue.tw_FeatureModules.Remove(this); }
                    _tw_Feature.Entity = value;
                    // Writes _FeatureID directly because the FeatureID setter would now throw; a
                    // null value leaves Guid.Empty as the key.
                    if (value != null) { value.tw_FeatureModules.Add(this); _FeatureID = value.FeatureID; }
                    else _FeatureID = default(Guid);
                    SendPropertyChanged("tw_Feature");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Listeners learn only that this row is about to change, not which property changed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A fresh args object carries the property's name after the field already holds the new
        /// value.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
