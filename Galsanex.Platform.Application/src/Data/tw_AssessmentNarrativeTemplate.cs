/*
 * Holds one row of the tw_AssessmentNarrativeTemplate table for LINQ to SQL. Each mapped property
 * raises PropertyChanging before and PropertyChanged after a write, but only when the value
 * actually changes. The row belongs to one tw_AssessmentNarrativeType, recorded both in the
 * AssessmentNarrativeTypeID column and in an EntityRef. The tw_AssessmentNarrativeType setter
 * keeps the column, the reference and the type's tw_AssessmentNarrativeTemplates collection
 * matching. The AssessmentNarrativeTypeID setter locks once the reference is loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_AssessmentNarrativeTemplate, the row that AssessmentNarrativeTemplate reads and writes; one column for each
    /// DataField property of AssessmentNarrativeTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_AssessmentNarrativeTemplate")]
    public partial class tw_AssessmentNarrativeTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single shared argument with an empty property name, sent with every PropertyChanging
        /// event so that none is built per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _AssessmentNarrativeTemplateID;
        /// <summary>
        /// The tw_AssessmentNarrativeType setter writes this key directly, bypassing the foreign
        /// key check in the AssessmentNarrativeTypeID setter.
        /// </summary>
        private Guid _AssessmentNarrativeTypeID;
        private string _Text;
        private string _ReportKey;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// default(EntityRef) has no loaded or assigned value, which is the state in which
        /// AssessmentNarrativeTypeID may still be changed by id.
        /// </summary>
        private EntityRef<tw_AssessmentNarrativeType> _tw_AssessmentNarrativeType;

        public tw_AssessmentNarrativeTemplate()
        {
            _tw_AssessmentNarrativeType = default(EntityRef<tw_AssessmentNarrativeType>);
        }

        /// <summary>
        /// Not marked as database-generated, so the caller supplies the inserted key; LINQ to SQL
        /// does not allow a tracked row's key to change.
        /// </summary>
        [Column(Storage = "_AssessmentNarrativeTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid AssessmentNarrativeTemplateID
        { get { return _AssessmentNarrativeTemplateID; } set { if (_AssessmentNarrativeTemplateID != value) { SendPropertyChanging(); _AssessmentNarrativeTemplateID = value; SendPropertyChanged("AssessmentNarrativeTemplateID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException if the reference is loaded or
        /// assigned. Set the id only on a row whose type reference is still untouched; otherwise
        /// assign tw_AssessmentNarrativeType.
        /// </summary>
        [Column(Storage = "_AssessmentNarrativeTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid AssessmentNarrativeTypeID
        { get { return _AssessmentNarrativeTypeID; } set { if (_AssessmentNarrativeTypeID != value) { if (_tw_AssessmentNarrativeType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _AssessmentNarrativeTypeID = value; SendPropertyChanged("AssessmentNarrativeTypeID"); } } }

        /// <summary>
        /// Text is NVarChar(MAX), so it has no practical length limit, unlike ReportKey below.
        /// </summary>
        [Column(Storage = "_Text", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Text
        { get { return _Text; } set { if (_Text != value) { SendPropertyChanging(); _Text = value; SendPropertyChanged("Text"); } } }

        /// <summary>
        /// ReportKey holds at most 1000 characters and the setter checks no length, so a longer key
        /// is refused only when written.
        /// </summary>
        [Column(Storage = "_ReportKey", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string ReportKey
        { get { return _ReportKey; } set { if (_ReportKey != value) { SendPropertyChanging(); _ReportKey = value; SendPropertyChanged("ReportKey"); } } }

        /// <summary>
        /// default(DateTime) lies below the lowest value a SQL DateTime column accepts, so Created
        /// and Modified need values before insert.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// The nullable comparison treats null and null as equal, so writing null over null raises
        /// nothing.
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

        /// <summary>
        /// IsForeignKey marks this row as the child side: ThisKey AssessmentNarrativeTypeID matches
        /// the type's AssessmentNarrativeTypeID.
        /// </summary>
        [Association(Name = "tw_AssessmentNarrativeType_tw_AssessmentNarrativeTemplate", Storage = "_tw_AssessmentNarrativeType", ThisKey = "AssessmentNarrativeTypeID", OtherKey = "AssessmentNarrativeTypeID", IsForeignKey = true)]
        public tw_AssessmentNarrativeType tw_AssessmentNarrativeType
        {
            get { return _tw_AssessmentNarrativeType.Entity; }
            set
            {
                tw_AssessmentNarrativeType previousValue = _tw_AssessmentNarrativeType.Entity;
                // A never-touched reference runs this block even when null is given over null. It
                // then counts as assigned, the key drops to Guid default, and later writes of
                // AssessmentNarrativeTypeID throw.
                if (previousValue != value || _tw_AssessmentNarrativeType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before removing this row from the old type's
                    // collection means that a callback setting this property to null finds nothing
                    // changed.
                    if (previousValue != null) { _tw_AssessmentNarrativeType.Entity = null; previousValue.tw_AssessmentNarrativeTemplates.Remove(this); }
                    _tw_AssessmentNarrativeType.Entity = value;
                    // The reference is set before the row is added to the new type's collection,
                    // so a callback assigning the same type is a no-op. The key is then copied
                    // from the type so the column matches the object.
                    if (value != null) { value.tw_AssessmentNarrativeTemplates.Add(this); _AssessmentNarrativeTypeID = value.AssessmentNarrativeTypeID; }
                    else _AssessmentNarrativeTypeID = default(Guid);
                    SendPropertyChanged("tw_AssessmentNarrativeType");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each field write so that change tracking can see the row is about to
        /// change. It is virtual so a subclass can extend it.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Creates a new argument carrying the name, because each setter reports which property
        /// changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
