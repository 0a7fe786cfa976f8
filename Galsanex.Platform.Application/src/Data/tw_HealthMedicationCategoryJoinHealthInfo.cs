/*
 * Holds one medication row that links a health record to a medication category, and keeps both
 * links consistent in memory for LINQ to SQL. Each column property raises PropertyChanging before
 * and PropertyChanged after a real change, so a change tracker can capture the old state; setting
 * a column to an equal value raises nothing. The two EntityRef fields pair with the HealthInfoID
 * and HealthMedicationCategoryID columns. Assigning a parent object rewrites the matching key
 * field and moves this row between the parents' collections. Once a reference is loaded or
 * assigned, the raw key setter refuses new values. The optional link to a health condition row is
 * a bare nullable key with no object reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_HealthMedicationCategoryJoinHealthInfo, the row that HealthMedicationCategoryJoinHealthInfo reads and writes; one column for each
    /// DataField property of HealthMedicationCategoryJoinHealthInfo.
    /// </summary>
    [Table(Name = "dbo.tw_HealthMedicationCategoryJoinHealthInfo")]
    public partial class tw_HealthMedicationCategoryJoinHealthInfo : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single instance is shared by every notification from every row, because
        /// PropertyChanging carries no property name here.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// LINQ to SQL writes these backing fields directly through each Column's Storage name when
        /// it reads rows, so loading a row raises no change events.
        /// </summary>
        private Guid _HealthMedicationCategoryJoinHealthInfoID;
        private Guid _HealthMedicationCategoryID;
        private Guid _HealthInfoID;
        private Guid? _HealthConditionJoinHealthInfoID;
        private string _MedicationName;
        private string _Type;
        private string _Form;
        private string _Verified;
        private string _Instructions;
        private string _Frequency;
        private string _Warnings;
        private string _SideEffects;
        /// <summary>
        /// Both dates are kept as text of up to 50 characters; nothing in this class parses them or
        /// checks their format.
        /// </summary>
        private string _PrescribedDate;
        private string _ExpirationDate;
        private bool _Refridgerate;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Each EntityRef holds a related parent object. Its HasLoadedOrAssignedValue flag decides
        /// whether the matching key property may still be set directly.
        /// </summary>
        private EntityRef<tw_HealthInfo> _tw_HealthInfo;
        private EntityRef<tw_HealthMedicationCategory> _tw_HealthMedicationCategory;

        /// <summary>
        /// Both references start empty, with nothing loaded or assigned, so the key properties stay
        /// settable until a parent object is attached or loaded.
        /// </summary>
        public tw_HealthMedicationCategoryJoinHealthInfo()
        {
            _tw_HealthInfo = default(EntityRef<tw_HealthInfo>);
            _tw_HealthMedicationCategory = default(EntityRef<tw_HealthMedicationCategory>);
        }

        /// <summary>
        /// The column is not marked IsDbGenerated, so the value on the object is what gets
        /// inserted, and the caller must set it before inserting.
        /// </summary>
        [Column(Storage = "_HealthMedicationCategoryJoinHealthInfoID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid HealthMedicationCategoryJoinHealthInfoID
        { get { return _HealthMedicationCategoryJoinHealthInfoID; } set { if (_HealthMedicationCategoryJoinHealthInfoID != value) { SendPropertyChanging(); _HealthMedicationCategoryJoinHealthInfoID = value; SendPropertyChanged("HealthMedicationCategoryJoinHealthInfoID"); } } }

        /// <summary>
        /// Example: once tw_HealthMedicationCategory has been loaded or assigned, setting this to a
        /// different Guid throws ForeignKeyReferenceAlreadyHasValueException. Setting the same Guid
        /// fails the equality check and does nothing. To switch categories, assign the category
        /// object instead.
        /// </summary>
        [Column(Storage = "_HealthMedicationCategoryID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid HealthMedicationCategoryID
        { get { return _HealthMedicationCategoryID; } set { if (_HealthMedicationCategoryID != value) { if (_tw_HealthMedicationCategory.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _HealthMedicationCategoryID = value; SendPropertyChanged("HealthMedicationCategoryID"); } } }

        /// <summary>
        /// The same guard as HealthMedicationCategoryID, here tied to the tw_HealthInfo reference.
        /// </summary>
        [Column(Storage = "_HealthInfoID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid HealthInfoID
        { get { return _HealthInfoID; } set { if (_HealthInfoID != value) { if (_tw_HealthInfo.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _HealthInfoID = value; SendPropertyChanged("HealthInfoID"); } } }

        /// <summary>
        /// This key is nullable and has no EntityRef, so it takes any value, null included, with no
        /// foreign-key guard. The comparison uses lifted Guid? equality, so setting null over null
        /// raises no events.
        /// </summary>
        [Column(Storage = "_HealthConditionJoinHealthInfoID", DbType = "UniqueIdentifier")]
        public Guid? HealthConditionJoinHealthInfoID
        { get { return _HealthConditionJoinHealthInfoID; } set { if (_HealthConditionJoinHealthInfoID != value) { SendPropertyChanging(); _HealthConditionJoinHealthInfoID = value; SendPropertyChanged("HealthConditionJoinHealthInfoID"); } } }

        [Column(Storage = "_MedicationName", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string MedicationName
        { get { return _MedicationName; } set { if (_MedicationName != value) { SendPropertyChanging(); _MedicationName = value; SendPropertyChanged("MedicationName"); } } }

        [Column(Storage = "_Type", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        [Column(Storage = "_Form", DbType = "NVarChar(50)")]
        public string Form
        { get { return _Form; } set { if (_Form != value) { SendPropertyChanging(); _Form = value; SendPropertyChanged("Form"); } } }

        [Column(Storage = "_Verified", DbType = "NVarChar(50)")]
        public string Verified
        { get { return _Verified; } set { if (_Verified != value) { SendPropertyChanging(); _Verified = value; SendPropertyChanged("Verified"); } } }

        [Column(Storage = "_Instructions", DbType = "NVarChar(MAX)")]
        public string Instructions
        { get { return _Instructions; } set { if (_Instructions != value) { SendPropertyChanging(); _Instructions = value; SendPropertyChanged("Instructions"); } } }

        [Column(Storage = "_Frequency", DbType = "NVarChar(255)")]
        public string Frequency
        { get { return _Frequency; } set { if (_Frequency != value) { SendPropertyChanging(); _Frequency = value; SendPropertyChanged("Frequency"); } } }

        [Column(Storage = "_Warnings", DbType = "NVarChar(255)")]
        public string Warnings
        { get { return _Warnings; } set { if (_Warnings != value) { SendPropertyChanging(); _Warnings = value; SendPropertyChanged("Warnings"); } } }

        [Column(Storage = "_SideEffects", DbType = "NVarChar(255)")]
        public string SideEffects
        { get { return _SideEffects; } set { if (_SideEffects != value) { SendPropertyChanging(); _SideEffects = value; SendPropertyChanged("SideEffects"); } } }

        [Column(Storage = "_PrescribedDate", DbType = "NVarChar(50)")]
        public string PrescribedDate
        { get { return _PrescribedDate; } set { if (_PrescribedDate != value) { SendPropertyChanging(); _PrescribedDate = value; SendPropertyChanged("PrescribedDate"); } } }

        [Column(Storage = "_ExpirationDate", DbType = "NVarChar(50)")]
        public string ExpirationDate
        { get { return _ExpirationDate; } set { if (_ExpirationDate != value) { SendPropertyChanging(); _ExpirationDate = value; SendPropertyChanged("ExpirationDate"); } } }

        [Column(Storage = "_Refridgerate", DbType = "Bit NOT NULL")]
        public bool Refridgerate
        { get { return _Refridgerate; } set { if (_Refridgerate != value) { SendPropertyChanging(); _Refridgerate = value; SendPropertyChanged("Refridgerate"); } } }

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
        /// IsForeignKey marks this row as the side that holds the key. ThisKey HealthInfoID here is
        /// matched against OtherKey HealthInfoID on tw_HealthInfo.
        /// </summary>
        [Association(Name = "tw_HealthInfo_tw_HealthMedicationCategoryJoinHealthInfo", Storage = "_tw_HealthInfo", ThisKey = "HealthInfoID", OtherKey = "HealthInfoID", IsForeignKey = true)]
        public tw_HealthInfo tw_HealthInfo
        {
            get { return _tw_HealthInfo.Entity; }
            set
            {
                tw_HealthInfo previousValue = _tw_HealthInfo.Entity;
                // The flag test lets the first assignment run even when the value is unchanged.
                // For example, assigning null to a reference that was never set still marks it
                // assigned, and that then locks HealthInfoID.
                if (previousValue != value || _tw_HealthInfo.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before Remove. If the old parent's removal handler sets
                    // this property back to null, previousValue already equals the new value and
                    // the nested call does nothing.
                    if (previousValue != null) { _tw_HealthInfo.Entity = null; previousValue.tw_HealthMedicationCategoryJoinHealthInfos.Remove(this); }
                    _tw_HealthInfo.Entity = value;
                    // Entity is set before Add for the same reason. The key field is written
                    // directly because the HealthInfoID setter would now throw. Assigning null
                    // resets the key to default(Guid).
                    if (value != null) { value.tw_HealthMedicationCategoryJoinHealthInfos.Add(this); _HealthInfoID = value.HealthInfoID; }
                    else _HealthInfoID = default(Guid);
                    SendPropertyChanged("tw_HealthInfo");
                }
            }
        }

        /// <summary>
        /// The category link follows the same steps as tw_HealthInfo: clear, re-link, then copy the
        /// key. This keeps HealthMedicationCategoryID equal to the assigned category's key.
        /// </summary>
        [Association(Name = "tw_HealthMedicationCategory_tw_HealthMedicationCategoryJoinHealthInfo", Storage = "_tw_HealthMedicationCategory", ThisKey = "HealthMedicationCategoryID", OtherKey = "HealthMedicationCategoryID", IsForeignKey = true)]
        public tw_HealthMedicationCategory tw_HealthMedicationCategory
        {
            get { return _tw_HealthMedicationCategory.Entity; }
            set
            {
                tw_HealthMedicationCategory previousValue = _tw_HealthMedicationCategory.Entity;
                if (previousValue != value || _tw_HealthMedicationCategory.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_HealthMedicationCategory.Entity = null; previousValue.tw_HealthMedicationCategoryJoinHealthInfos.Remove(this); }
                    _tw_HealthMedicationCategory.Entity = value;
                    // The key is copied from the new category straight into the field, bypassing
                    // the guarded setter, so it always matches the object just assigned.
                    if (value != null) { value.tw_HealthMedicationCategoryJoinHealthInfos.Add(this); _HealthMedicationCategoryID = value.HealthMedicationCategoryID; }
                    else _HealthMedicationCategoryID = default(Guid);
                    SendPropertyChanged("tw_HealthMedicationCategory");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each field write so a listener sees the entity in its old state. With no
        /// subscribers it does nothing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Called after the write with the property's name. Unlike the changing event, each call
        /// allocates new event args.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
