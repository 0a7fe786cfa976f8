/*
 * Maps one holiday entry, with a title, a description and a text date, to the school day type it
 * belongs to. The SchoolDayTypeID column pairs with an EntityRef to tw_SchoolDayType. Assigning
 * that object moves this row between the types' tw_HolidayLists collections and copies the key,
 * and after that, setting the key directly throws. All column setters raise PropertyChanging
 * before and PropertyChanged after a real change, so a change tracker can see the old state.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_HolidayList, the row that HolidayList reads and writes; one column for each
    /// DataField property of HolidayList.
    /// </summary>
    [Table(Name = "dbo.tw_HolidayList")]
    public partial class tw_HolidayList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _HolidayListID;
        private string _Title;
        private string _Description;
        /// <summary>
        /// The date is required text of any length, and no parsing happens here.
        /// </summary>
        private string _Date;
        private Guid _SchoolDayTypeID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// This reference is empty until a school day type is loaded or assigned. Its
        /// HasLoadedOrAssignedValue flag controls whether SchoolDayTypeID can still be set.
        /// </summary>
        private EntityRef<tw_SchoolDayType> _tw_SchoolDayType;

        public tw_HolidayList()
        {
            _tw_SchoolDayType = default(EntityRef<tw_SchoolDayType>);
        }

        [Column(Storage = "_HolidayListID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid HolidayListID
        { get { return _HolidayListID; } set { if (_HolidayListID != value) { SendPropertyChanging(); _HolidayListID = value; SendPropertyChanged("HolidayListID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        [Column(Storage = "_Date", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Date
        { get { return _Date; } set { if (_Date != value) { SendPropertyChanging(); _Date = value; SendPropertyChanged("Date"); } } }

        /// <summary>
        /// Example: after holiday.tw_SchoolDayType = t, setting holiday.SchoolDayTypeID to t's own
        /// key does nothing, but any other Guid throws ForeignKeyReferenceAlreadyHasValueException.
        /// </summary>
        [Column(Storage = "_SchoolDayTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid SchoolDayTypeID
        { get { return _SchoolDayTypeID; } set { if (_SchoolDayTypeID != value) { if (_tw_SchoolDayType.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _SchoolDayTypeID = value; SendPropertyChanged("SchoolDayTypeID"); } } }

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
        /// IsForeignKey marks this row as the side holding the key. OtherKey names the matching
        /// SchoolDayTypeID column on tw_SchoolDayType.
        /// </summary>
        [Association(Name = "tw_SchoolDayType_tw_HolidayList", Storage = "_tw_SchoolDayType", ThisKey = "SchoolDayTypeID", OtherKey = "SchoolDayTypeID", IsForeignKey = true)]
        public tw_SchoolDayType tw_SchoolDayType
        {
            get { return _tw_SchoolDayType.Entity; }
            set
            {
                tw_SchoolDayType previousValue = _tw_SchoolDayType.Entity;
                // The flag test lets the very first assignment run even for an unchanged null, so
                // the reference becomes marked as assigned.
                if (previousValue != value || _tw_SchoolDayType.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before the old type's Remove. Any handler on that set that
                    // clears this property then finds previousValue already null and does nothing.
                    if (previousValue != null) { _tw_SchoolDayType.Entity = null; previousValue.tw_HolidayLists.Remove(this); }
                    _tw_SchoolDayType.Entity = value;
                    // Entity is set before Add for the same reason. The key field is written
                    // directly because the property setter would now throw. Assigning null resets
                    // the key to default(Guid).
                    if (value != null) { value.tw_HolidayLists.Add(this); _SchoolDayTypeID = value.SchoolDayTypeID; }
                    else _SchoolDayTypeID = default(Guid);
                    SendPropertyChanged("tw_SchoolDayType");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each field write, passing the shared empty-name args.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after the write with the property's name, allocating fresh args each time.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
