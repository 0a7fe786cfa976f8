/*
 * Maps one school district row for LINQ to SQL and holds its one-to-many link to admissions. Each
 * scalar setter compares the new value with the stored one. Only when they differ does it raise
 * PropertyChanging before the write and PropertyChanged after it. The tw_Admissions set joins on
 * SchoolDistrictID, and the attach and detach callbacks wired in the constructor set or clear each
 * admission's link back to this district.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_SchoolDistrict, the row that SchoolDistrict reads and writes; one column for each
    /// DataField property of SchoolDistrict.
    /// </summary>
    [Table(Name = "dbo.tw_SchoolDistrict")]
    public partial class tw_SchoolDistrict : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single shared argument with an empty property name, reused for every PropertyChanging
        /// event because SendPropertyChanging is never told which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _SchoolDistrictID;
        private string _Title;
        private string _Description;
        private string _Abbreviation;
        private string _Code;
        private bool _Default;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Created once in the constructor and kept for the object's life; the tw_Admissions setter
        /// copies into it instead of replacing it.
        /// </summary>
        private EntitySet<tw_Admission> _tw_Admissions;

        public tw_SchoolDistrict()
        {
            // Handing the callbacks to the set is what makes Add run attach_tw_Admissions and
            // Remove run detach_tw_Admissions.
            _tw_Admissions = new EntitySet<tw_Admission>(new Action<tw_Admission>(attach_tw_Admissions), new Action<tw_Admission>(detach_tw_Admissions));
        }

        /// <summary>
        /// Assigning the same Guid again raises neither event, so only a real change reaches the
        /// listeners.
        /// </summary>
        [Column(Storage = "_SchoolDistrictID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid SchoolDistrictID
        { get { return _SchoolDistrictID; } set { if (_SchoolDistrictID != value) { SendPropertyChanging(); _SchoolDistrictID = value; SendPropertyChanged("SchoolDistrictID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(1000)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_Abbreviation", DbType = "NVarChar(50)")]
        public string Abbreviation
        { get { return _Abbreviation; } set { if (_Abbreviation != value) { SendPropertyChanging(); _Abbreviation = value; SendPropertyChanged("Abbreviation"); } } }

        [Column(Storage = "_Code", DbType = "NVarChar(20)")]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        /// <summary>
        /// The column name is bracketed because DEFAULT is a reserved word in SQL.
        /// </summary>
        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        /// <summary>
        /// The default DateTime lies below the smallest value SQL datetime accepts, so Created must
        /// be set before insert, and the same holds for Modified.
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

        /// <summary>
        /// Assign replaces the set's contents with those of the given collection, firing the
        /// callbacks for each entry added or removed.
        /// </summary>
        [Association(Name = "tw_SchoolDistrict_tw_Admission", Storage = "_tw_Admissions", ThisKey = "SchoolDistrictID", OtherKey = "SchoolDistrictID")]
        public EntitySet<tw_Admission> tw_Admissions
        { get { return _tw_Admissions; } set { _tw_Admissions.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on the district, then sets the admission's tw_SchoolDistrict to
        /// this object so the admission side of the link matches the set.
        /// </summary>
        private void attach_tw_Admissions(tw_Admission entity) { SendPropertyChanging(); entity.tw_SchoolDistrict = this; }
        private void detach_tw_Admissions(tw_Admission entity) { SendPropertyChanging(); entity.tw_SchoolDistrict = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            // Unlike the changing event, each call builds a new argument carrying the name, e.g.
            // "Code" after Code is set to a different value.
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
