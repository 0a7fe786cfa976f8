/*
 * Carries one dbo.tw_OutsideTerm row and its parent tw_OutsideSuperTerm, linked through
 * OutsideSuperTermID. A column setter stores only a changed value, between PropertyChanging and
 * PropertyChanged. The parent reference and the key column guard each other: setting
 * tw_OutsideSuperTerm moves this row between the super terms' tw_OutsideTerms sets and copies the
 * key, and once that reference is loaded or assigned, OutsideSuperTermID cannot be set directly.
 * The class has no child sets.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_OutsideTerm, the row that OutsideTerm reads and writes; one column for each
    /// DataField property of OutsideTerm.
    /// </summary>
    [Table(Name = "dbo.tw_OutsideTerm")]
    public partial class tw_OutsideTerm : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _OutsideTermID;
        private Guid _OutsideSuperTermID;
        private string _BeginDate;
        private string _EndDate;
        private string _Abbreviation;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_OutsideSuperTerm> _tw_OutsideSuperTerm;

        public tw_OutsideTerm()
        {
            // The reference starts empty with HasLoadedOrAssignedValue false, so
            // OutsideSuperTermID can be set freely until the reference is loaded or assigned.
            _tw_OutsideSuperTerm = default(EntityRef<tw_OutsideSuperTerm>);
        }

        [Column(Storage = "_OutsideTermID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid OutsideTermID
        { get { return _OutsideTermID; } set { if (_OutsideTermID != value) { SendPropertyChanging(); _OutsideTermID = value; SendPropertyChanged("OutsideTermID"); } } }

        /// <summary>
        /// Example: after tw_OutsideSuperTerm is set to s, setting OutsideSuperTermID to
        /// s.OutsideSuperTermID does nothing, while any other value throws
        /// ForeignKeyReferenceAlreadyHasValueException.
        /// </summary>
        [Column(Storage = "_OutsideSuperTermID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid OutsideSuperTermID
        { get { return _OutsideSuperTermID; } set { if (_OutsideSuperTermID != value) { if (_tw_OutsideSuperTerm.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _OutsideSuperTermID = value; SendPropertyChanged("OutsideSuperTermID"); } } }

        /// <summary>
        /// Held as text of up to 50 characters rather than as a DateTime; nothing here parses it or
        /// compares it with EndDate.
        /// </summary>
        [Column(Storage = "_BeginDate", DbType = "NVarChar(50)")]
        public string BeginDate
        { get { return _BeginDate; } set { if (_BeginDate != value) { SendPropertyChanging(); _BeginDate = value; SendPropertyChanged("BeginDate"); } } }

        [Column(Storage = "_EndDate", DbType = "NVarChar(50)")]
        public string EndDate
        { get { return _EndDate; } set { if (_EndDate != value) { SendPropertyChanging(); _EndDate = value; SendPropertyChanged("EndDate"); } } }

        [Column(Storage = "_Abbreviation", DbType = "NVarChar(10) NOT NULL", CanBeNull = false)]
        public string Abbreviation
        { get { return _Abbreviation; } set { if (_Abbreviation != value) { SendPropertyChanging(); _Abbreviation = value; SendPropertyChanged("Abbreviation"); } } }

        /// <summary>
        /// ORDER is reserved in SQL, hence the bracketed column name; the int is stored as given,
        /// with no check here for gaps or duplicates among terms.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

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

        [Association(Name = "tw_OutsideSuperTerm_tw_OutsideTerm", Storage = "_tw_OutsideSuperTerm", ThisKey = "OutsideSuperTermID", OtherKey = "OutsideSuperTermID", IsForeignKey = true)]
        public tw_OutsideSuperTerm tw_OutsideSuperTerm
        {
            get { return _tw_OutsideSuperTerm.Entity; }
            set
            {
                tw_OutsideSuperTerm previousValue = _tw_OutsideSuperTerm.Entity;
                // The body runs when the target differs or when the reference has never been
                // loaded or assigned, so a first assignment of null still resets
                // _OutsideSuperTermID to default(Guid) and locks the key column.
                if (previousValue != value || _tw_OutsideSuperTerm.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared first, so a detach callback on the old super term
                    // that sets this property to null finds it already null and assigned, and
                    // skips the body.
                    if (previousValue != null) { _tw_OutsideSuperTerm.Entity = null; previousValue.tw_OutsideTerms.Remove(this); }
                    _tw_OutsideSuperTerm.Entity = value;
                    // The key is written to the field rather than through OutsideSuperTermID,
                    // whose setter would throw now that the reference holds a value; the key gets
                    // no change event of its own, only tw_OutsideSuperTerm does.
                    if (value != null) { value.tw_OutsideTerms.Add(this); _OutsideSuperTermID = value.OutsideSuperTermID; }
                    else _OutsideSuperTermID = default(Guid);
                    SendPropertyChanged("tw_OutsideSuperTerm");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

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
