/*
 * Represents one phone number type row as a LINQ to SQL entity whose setters report each real
 * change to the data context. A setter skips notification when the new value equals the stored
 * one. Otherwise it raises PropertyChanging before the write and PropertyChanged after it. The
 * tw_PhoneNumberJoins collection lists join rows that reference this type, and its callbacks keep
 * each join row's tw_PhoneNumberType reference matched to its membership in the set.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PhoneNumberType, the row that PhoneNumberType reads and writes; one column for each
    /// DataField property of PhoneNumberType.
    /// </summary>
    [Table(Name = "dbo.tw_PhoneNumberType")]
    public partial class tw_PhoneNumberType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared, reused arguments with an empty name, so PropertyChanging never allocates and
        /// never says which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PhoneNumberTypeID;
        private string _Title;
        private bool _Default;
        private bool _IsPublic;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_PhoneNumberJoin> _tw_PhoneNumberJoins;

        public tw_PhoneNumberType()
        {
            // Created with attach and detach callbacks so that membership in tw_PhoneNumberJoins
            // and each join row's tw_PhoneNumberType reference move together.
            _tw_PhoneNumberJoins = new EntitySet<tw_PhoneNumberJoin>(new Action<tw_PhoneNumberJoin>(attach_tw_PhoneNumberJoins), new Action<tw_PhoneNumberJoin>(detach_tw_PhoneNumberJoins));
        }

        [Column(Storage = "_PhoneNumberTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PhoneNumberTypeID
        { get { return _PhoneNumberTypeID; } set { if (_PhoneNumberTypeID != value) { SendPropertyChanging(); _PhoneNumberTypeID = value; SendPropertyChanged("PhoneNumberTypeID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// The column name is bracketed because Default is a reserved word in T-SQL; without the
        /// brackets the generated SQL would not parse.
        /// </summary>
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
        /// Matches join rows on PhoneNumberTypeID on both sides. The setter hands incoming rows to
        /// Assign instead of swapping the collection, so the registered callbacks stay attached.
        /// </summary>
        [Association(Name = "tw_PhoneNumberType_tw_PhoneNumberJoin", Storage = "_tw_PhoneNumberJoins", ThisKey = "PhoneNumberTypeID", OtherKey = "PhoneNumberTypeID")]
        public EntitySet<tw_PhoneNumberJoin> tw_PhoneNumberJoins
        { get { return _tw_PhoneNumberJoins; } set { _tw_PhoneNumberJoins.Assign(value); } }

        /// <summary>
        /// Adding a join row to the set marks this type as changing and points the row at it;
        /// removing one marks it changing and clears that reference.
        /// </summary>
        private void attach_tw_PhoneNumberJoins(tw_PhoneNumberJoin entity) { SendPropertyChanging(); entity.tw_PhoneNumberType = this; }
        private void detach_tw_PhoneNumberJoins(tw_PhoneNumberJoin entity) { SendPropertyChanging(); entity.tw_PhoneNumberType = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Allocates fresh arguments naming the property on each call, unlike the shared
        /// empty-named arguments used for PropertyChanging.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
