/*
 * Maps one row describing how a person heard about the organisation, holding a title, an order,
 * default and public flags and audit columns, and owns the set of tw_Person rows that point at it.
 * Column properties raise PropertyChanging before and PropertyChanged after a real change. The
 * tw_Persons set is built once in the constructor with attach and detach handlers. Adding a person
 * to the set, or removing one, rewrites that person's tw_HeardAbout reference to this row or to
 * null.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_HeardAbout, the row that HeardAbout reads and writes; one column for each
    /// DataField property of HeardAbout.
    /// </summary>
    [Table(Name = "dbo.tw_HeardAbout")]
    public partial class tw_HeardAbout : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _HeardAboutID;
        private string _Title;
        private int _Order;
        private bool _Default;
        private bool _IsPublic;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// This is the parent side of the tw_HeardAbout_tw_Person association. The key column lives
        /// on the person rows and is matched by OtherKey HeardAboutID.
        /// </summary>
        private EntitySet<tw_Person> _tw_Persons;

        public tw_HeardAbout()
        {
            // The handlers are bound once here, so every later Add, Remove or Assign on the set
            // runs them.
            _tw_Persons = new EntitySet<tw_Person>(new Action<tw_Person>(attach_tw_Persons), new Action<tw_Person>(detach_tw_Persons));
        }

        [Column(Storage = "_HeardAboutID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid HeardAboutID
        { get { return _HeardAboutID; } set { if (_HeardAboutID != value) { SendPropertyChanging(); _HeardAboutID = value; SendPropertyChanged("HeardAboutID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// ORDER and DEFAULT are T-SQL keywords, so both column names are bracketed while the
        /// properties keep their plain names.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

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

        /// <summary>
        /// Assign swaps the contents of the existing set rather than the set itself, so the
        /// handlers stay bound. Each person leaving passes through detach_tw_Persons, and each
        /// person arriving passes through attach_tw_Persons.
        /// </summary>
        [Association(Name = "tw_HeardAbout_tw_Person", Storage = "_tw_Persons", ThisKey = "HeardAboutID", OtherKey = "HeardAboutID")]
        public EntitySet<tw_Person> tw_Persons
        { get { return _tw_Persons; } set { _tw_Persons.Assign(value); } }

        /// <summary>
        /// The changing event fires on this row first, and only then is the person's reference
        /// pointed at this row.
        /// </summary>
        private void attach_tw_Persons(tw_Person entity) { SendPropertyChanging(); entity.tw_HeardAbout = this; }
        /// <summary>
        /// On removal, the person's reference is cleared to null.
        /// </summary>
        private void detach_tw_Persons(tw_Person entity) { SendPropertyChanging(); entity.tw_HeardAbout = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before a field changes. With no subscribers it does nothing.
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
