/*
 * Holds one dbo.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod row as a LINQ to SQL
 * entity. The row links an evaluation matrix item to a registration's assessment period, with an
 * optional scale item and a free-text description. Column properties raise PropertyChanging, write
 * the field and raise PropertyChanged, and do nothing for an unchanged value. Only
 * RegistrationJoinAssessmentPeriodID has a navigation property. Setting that property keeps the
 * key and the parent's collection in step, while setting the raw key throws once the parent is
 * loaded or assigned. EvaluationMatrixItemID and EvaluationMatrixScaleItemID are plain ID columns
 * with no such guard.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, the row that EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod reads and writes; one column for each
    /// DataField property of EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.
    /// </summary>
    [Table(Name = "dbo.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod")]
    public partial class tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every PropertyChanging raised here; the empty name tells listeners only that
        /// something on this row will change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID;
        private Guid _RegistrationJoinAssessmentPeriodID;
        private Guid _EvaluationMatrixItemID;
        private Guid? _EvaluationMatrixScaleItemID;
        private string _Description;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Starts empty. HasLoadedOrAssignedValue turns true once the parent is loaded or assigned,
        /// and from then on RegistrationJoinAssessmentPeriodID can no longer be set directly.
        /// </summary>
        private EntityRef<tw_RegistrationJoinAssessmentPeriod> _tw_RegistrationJoinAssessmentPeriod;

        public tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod()
        {
            _tw_RegistrationJoinAssessmentPeriod = default(EntityRef<tw_RegistrationJoinAssessmentPeriod>);
        }

        [Column(Storage = "_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID
        { get { return _EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID; } set { if (_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID != value) { SendPropertyChanging(); _EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID = value; SendPropertyChanged("EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID"); } } }

        /// <summary>
        /// Setting a different key after the parent reference is loaded or assigned throws
        /// ForeignKeyReferenceAlreadyHasValueException. Change it through
        /// tw_RegistrationJoinAssessmentPeriod instead, which writes this field itself.
        /// </summary>
        [Column(Storage = "_RegistrationJoinAssessmentPeriodID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid RegistrationJoinAssessmentPeriodID
        { get { return _RegistrationJoinAssessmentPeriodID; } set { if (_RegistrationJoinAssessmentPeriodID != value) { if (_tw_RegistrationJoinAssessmentPeriod.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _RegistrationJoinAssessmentPeriodID = value; SendPropertyChanged("RegistrationJoinAssessmentPeriodID"); } } }

        /// <summary>
        /// No EntityRef backs this ID, so it can be changed freely, and nothing here confirms that
        /// a matching item exists.
        /// </summary>
        [Column(Storage = "_EvaluationMatrixItemID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid EvaluationMatrixItemID
        { get { return _EvaluationMatrixItemID; } set { if (_EvaluationMatrixItemID != value) { SendPropertyChanging(); _EvaluationMatrixItemID = value; SendPropertyChanged("EvaluationMatrixItemID"); } } }

        [Column(Storage = "_EvaluationMatrixScaleItemID", DbType = "UniqueIdentifier")]
        public Guid? EvaluationMatrixScaleItemID
        { get { return _EvaluationMatrixScaleItemID; } set { if (_EvaluationMatrixScaleItemID != value) { SendPropertyChanging(); _EvaluationMatrixScaleItemID = value; SendPropertyChanged("EvaluationMatrixScaleItemID"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// default(DateTime) lies below the lowest value the SQL Server datetime type accepts, so
        /// Created and Modified need a real value before the row is inserted.
        /// </summary>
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

        [Association(Name = "tw_RegistrationJoinAssessmentPeriod_tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod", Storage = "_tw_RegistrationJoinAssessmentPeriod", ThisKey = "RegistrationJoinAssessmentPeriodID", OtherKey = "RegistrationJoinAssessmentPeriodID", IsForeignKey = true)]
        public tw_RegistrationJoinAssessmentPeriod tw_RegistrationJoinAssessmentPeriod
        {
            get { return _tw_RegistrationJoinAssessmentPeriod.Entity; }
            set
            {
                tw_RegistrationJoinAssessmentPeriod previousValue = _tw_RegistrationJoinAssessmentPeriod.Entity;
                // The body runs when the parent changes or when the reference was never loaded or
                // assigned. A first assignment of null on a fresh row therefore still resets the
                // key and marks the reference assigned.
                if (previousValue != value || _tw_RegistrationJoinAssessmentPeriod.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove is called. If removing from the old
                    // parent's collection assigns this property back, the setter finds no previous
                    // parent and does not repeat the removal.
                    if (previousValue != null) { _tw_RegistrationJoinAssessmentPeriod.Entity = null; previousValue.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods.Remove(this); }
                    _tw_RegistrationJoinAssessmentPeriod.Entity = value;
                    // Copies the new parent's key into the field directly, bypassing the guard
                    // that would now throw; assigning null instead resets the key to
                    // default(Guid).
                    if (value != null) { value.tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods.Add(this); _RegistrationJoinAssessmentPeriodID = value.RegistrationJoinAssessmentPeriodID; }
                    else _RegistrationJoinAssessmentPeriodID = default(Guid);
                    SendPropertyChanged("tw_RegistrationJoinAssessmentPeriod");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before any field is written, so a DataContext tracking this row can keep the
        /// original values it needs to build the update.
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
