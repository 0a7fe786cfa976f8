/*
 * Holds one tw_HealthConditionJoinHealthInfo row for LINQ to SQL. The row links one tw_HealthInfo
 * and one tw_HealthCondition by key and adds per-link detail such as severity, symptoms, treatment
 * and contact flags. Each key has an EntityRef, and while that reference is unloaded and
 * unassigned the key can be written directly; after that, only the association setter may change
 * it. Those setters remove the row from the old parent's collection, add it to the new one and
 * copy the parent's ID into the key, so key, reference and collections stay consistent.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_HealthConditionJoinHealthInfo, the row that HealthConditionJoinHealthInfo reads and writes; one column for each
    /// DataField property of HealthConditionJoinHealthInfo.
    /// </summary>
    [Table(Name = "dbo.tw_HealthConditionJoinHealthInfo")]
    public partial class tw_HealthConditionJoinHealthInfo : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-named args for every changing notification; listeners cannot learn the
        /// member from it.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _HealthConditionJoinHealthInfoID;
        private Guid _HealthConditionID;
        private Guid _HealthInfoID;
        private int _Severity;
        private string _Symptoms;
        private string _Treatment;
        private string _Verified;
        private string _Notes;
        private bool _ContactPhysician;
        private bool _ContactGuardian;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// References for the two keys; each one's HasLoadedOrAssignedValue decides whether its key
        /// may still be written directly.
        /// </summary>
        private EntityRef<tw_HealthInfo> _tw_HealthInfo;
        private EntityRef<tw_HealthCondition> _tw_HealthCondition;

        public tw_HealthConditionJoinHealthInfo()
        {
            // Default values leave both references empty and unassigned, so a fresh row can take
            // HealthConditionID and HealthInfoID as plain Guids before any parent object is set.
            _tw_HealthInfo = default(EntityRef<tw_HealthInfo>);
            _tw_HealthCondition = default(EntityRef<tw_HealthCondition>);
        }

        /// <summary>
        /// Primary key, with no reference guard on its setter.
        /// </summary>
        [Column(Storage = "_HealthConditionJoinHealthInfoID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid HealthConditionJoinHealthInfoID
        { get { return _HealthConditionJoinHealthInfoID; } set { if (_HealthConditionJoinHealthInfoID != value) { SendPropertyChanging(); _HealthConditionJoinHealthInfoID = value; SendPropertyChanged("HealthConditionJoinHealthInfoID"); } } }

        /// <summary>
        /// Throws once tw_HealthCondition is loaded or assigned, even if the assignment was null;
        /// change the condition through tw_HealthCondition instead.
        /// </summary>
        [Column(Storage = "_HealthConditionID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid HealthConditionID
        { get { return _HealthConditionID; } set { if (_HealthConditionID != value) { if (_tw_HealthCondition.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _HealthConditionID = value; SendPropertyChanged("HealthConditionID"); } } }

        /// <summary>
        /// Same rule, guarded by tw_HealthInfo.
        /// </summary>
        [Column(Storage = "_HealthInfoID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid HealthInfoID
        { get { return _HealthInfoID; } set { if (_HealthInfoID != value) { if (_tw_HealthInfo.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _HealthInfoID = value; SendPropertyChanged("HealthInfoID"); } } }

        /// <summary>
        /// Any int is accepted; no range is enforced here.
        /// </summary>
        [Column(Storage = "_Severity", DbType = "Int NOT NULL")]
        public int Severity
        { get { return _Severity; } set { if (_Severity != value) { SendPropertyChanging(); _Severity = value; SendPropertyChanged("Severity"); } } }

        [Column(Storage = "_Symptoms", DbType = "NVarChar(MAX)")]
        public string Symptoms
        { get { return _Symptoms; } set { if (_Symptoms != value) { SendPropertyChanging(); _Symptoms = value; SendPropertyChanged("Symptoms"); } } }

        [Column(Storage = "_Treatment", DbType = "NVarChar(MAX)")]
        public string Treatment
        { get { return _Treatment; } set { if (_Treatment != value) { SendPropertyChanging(); _Treatment = value; SendPropertyChanged("Treatment"); } } }

        /// <summary>
        /// Stored as text of up to 50 characters, not as a bit like the flags below.
        /// </summary>
        [Column(Storage = "_Verified", DbType = "NVarChar(50)")]
        public string Verified
        { get { return _Verified; } set { if (_Verified != value) { SendPropertyChanging(); _Verified = value; SendPropertyChanged("Verified"); } } }

        [Column(Storage = "_Notes", DbType = "NVarChar(MAX)")]
        public string Notes
        { get { return _Notes; } set { if (_Notes != value) { SendPropertyChanging(); _Notes = value; SendPropertyChanged("Notes"); } } }

        /// <summary>
        /// ContactPhysician, ContactGuardian and Active map to NOT NULL bits and start as false on
        /// a new row.
        /// </summary>
        [Column(Storage = "_ContactPhysician", DbType = "Bit NOT NULL")]
        public bool ContactPhysician
        { get { return _ContactPhysician; } set { if (_ContactPhysician != value) { SendPropertyChanging(); _ContactPhysician = value; SendPropertyChanged("ContactPhysician"); } } }

        [Column(Storage = "_ContactGuardian", DbType = "Bit NOT NULL")]
        public bool ContactGuardian
        { get { return _ContactGuardian; } set { if (_ContactGuardian != value) { SendPropertyChanging(); _ContactGuardian = value; SendPropertyChanged("ContactGuardian"); } } }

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

        [Association(Name = "tw_HealthInfo_tw_HealthConditionJoinHealthInfo", Storage = "_tw_HealthInfo", ThisKey = "HealthInfoID", OtherKey = "HealthInfoID", IsForeignKey = true)]
        public tw_HealthInfo tw_HealthInfo
        {
            get { return _tw_HealthInfo.Entity; }
            set
            {
                tw_HealthInfo previousValue = _tw_HealthInfo.Entity;
                // Also runs when nothing has been loaded or assigned yet, so the first assignment,
                // null included, marks the reference assigned and locks HealthInfoID.
                if (previousValue != value || _tw_HealthInfo.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Nulling the reference first means a callback from the old info's collection
                    // that sets this property to null finds no change and stops.
                    if (previousValue != null) { _tw_HealthInfo.Entity = null; previousValue.tw_HealthConditionJoinHealthInfos.Remove(this); }
                    // When value is null, the key below becomes Guid.Empty because the key column
                    // is non-nullable.
                    _tw_HealthInfo.Entity = value;
                    // Moving the row from info A to info B removes it from A's collection, adds it
                    // to B's, and sets _HealthInfoID to B's HealthInfoID through the field, since
                    // the public setter would throw.
                    if (value != null) { value.tw_HealthConditionJoinHealthInfos.Add(this); _HealthInfoID = value.HealthInfoID; }
                    else _HealthInfoID = default(Guid);
                    SendPropertyChanged("tw_HealthInfo");
                }
            }
        }

        [Association(Name = "tw_HealthCondition_tw_HealthConditionJoinHealthInfo", Storage = "_tw_HealthCondition", ThisKey = "HealthConditionID", OtherKey = "HealthConditionID", IsForeignKey = true)]
        public tw_HealthCondition tw_HealthCondition
        {
            get { return _tw_HealthCondition.Entity; }
            set
            {
                tw_HealthCondition previousValue = _tw_HealthCondition.Entity;
                // Same guard for the condition side; a null first assignment still locks
                // HealthConditionID.
                if (previousValue != value || _tw_HealthCondition.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Removing from the old condition's set runs its detach callback, which sets
                    // this property to null; the reference is already null, so that nested call
                    // does nothing.
                    if (previousValue != null) { _tw_HealthCondition.Entity = null; previousValue.tw_HealthConditionJoinHealthInfos.Remove(this); }
                    _tw_HealthCondition.Entity = value;
                    // Adding to the new condition's set runs its attach callback, which assigns
                    // this property again; the entity already matches and is assigned, so the
                    // guard skips it.
                    if (value != null) { value.tw_HealthConditionJoinHealthInfos.Add(this); _HealthConditionID = value.HealthConditionID; }
                    else _HealthConditionID = default(Guid);
                    SendPropertyChanged("tw_HealthCondition");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each field write so a tracker can keep the original values; no-op without
        /// subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// New args on each call because each names the changed member, such as
        /// "tw_HealthCondition" rather than "HealthConditionID".
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
