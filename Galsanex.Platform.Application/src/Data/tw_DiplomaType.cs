/*
 * Holds one diploma type row for LINQ to SQL. Each property setter writes its field only when the
 * new value differs, raising PropertyChanging before the write and PropertyChanged with the
 * property's name after it, so a listener on the first event still sees the old value. The
 * tw_Admissions set runs attach and detach callbacks that set or clear each admission's
 * tw_DiplomaType reference as it joins or leaves the set.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DiplomaType, the row that DiplomaType reads and writes; one column for each
    /// DataField property of DiplomaType.
    /// </summary>
    [Table(Name = "dbo.tw_DiplomaType")]
    public partial class tw_DiplomaType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances. The changing event carries an empty property name, so a
        /// listener learns only that this row is about to change, not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DiplomaTypeID;
        private string _Title;
        private string _Code;
        private bool _Default;
        private int _Order;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Admissions whose DiplomaTypeID equals this row's key. The set is created once, in the
        /// constructor, and the tw_Admissions setter copies items into it instead of replacing it.
        /// </summary>
        private EntitySet<tw_Admission> _tw_Admissions;

        public tw_DiplomaType()
        {
            // The two callbacks run when an admission is added to or removed from the set, keeping
            // the admission's reference in step with membership.
            _tw_Admissions = new EntitySet<tw_Admission>(new Action<tw_Admission>(attach_tw_Admissions), new Action<tw_Admission>(detach_tw_Admissions));
        }

        [Column(Storage = "_DiplomaTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DiplomaTypeID
        { get { return _DiplomaTypeID; } set { if (_DiplomaTypeID != value) { SendPropertyChanging(); _DiplomaTypeID = value; SendPropertyChanged("DiplomaTypeID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Code", DbType = "NVarChar(10) NOT NULL", CanBeNull = false)]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        /// <summary>
        /// Default and Order are SQL reserved words, so the mapped column names are bracketed while
        /// the property names stay plain.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        /// <summary>
        /// DateTime inequality compares ticks only, so assigning the same instant with a different
        /// Kind raises no events.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        /// <summary>
        /// Lifted comparison on Guid? counts null as a value, so going from null to a Guid, or back
        /// to null, raises both events.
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
        /// Assign fills the existing set from the given sequence, so the callbacks wired in the
        /// constructor stay attached.
        /// </summary>
        [Association(Name = "tw_DiplomaType_tw_Admission", Storage = "_tw_Admissions", ThisKey = "DiplomaTypeID", OtherKey = "DiplomaTypeID")]
        public EntitySet<tw_Admission> tw_Admissions
        { get { return _tw_Admissions; } set { _tw_Admissions.Assign(value); } }

        /// <summary>
        /// Raises this row's changing event, then points the added admission at this row.
        /// </summary>
        private void attach_tw_Admissions(tw_Admission entity) { SendPropertyChanging(); entity.tw_DiplomaType = this; }
        /// <summary>
        /// Raises this row's changing event, then clears the removed admission's reference to any
        /// diploma type.
        /// </summary>
        private void detach_tw_Admissions(tw_Admission entity) { SendPropertyChanging(); entity.tw_DiplomaType = null; }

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
