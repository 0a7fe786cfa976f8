/*
 * Holds one file entry, with a location, an optional thumbnail and title, a sort position and a
 * default flag, as a LINQ to SQL entity with change notification. It has no associations. ParentID
 * is a plain column with no EntityRef, so it can be set freely, and no navigation property keeps
 * it in step with another row. Each column setter raises PropertyChanging, writes the field and
 * raises PropertyChanged, and skips all three when the value is unchanged.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_FeatureContentFile, the row that FeatureContentFile reads and writes; one column for each
    /// DataField property of FeatureContentFile.
    /// </summary>
    [Table(Name = "dbo.tw_FeatureContentFile")]
    public partial class tw_FeatureContentFile : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every row and every change, with an empty property name, because the changing
        /// event only signals that the row is about to be edited.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _FeatureContentFileID;
        private Guid _ParentID;
        private string _Location;
        private string _ThumbLocation;
        private string _Title;
        private int _Order;
        private bool _Default;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_FeatureContentFile()
        {
        }

        /// <summary>
        /// Primary key; assigning the value it already holds raises no events.
        /// </summary>
        [Column(Storage = "_FeatureContentFileID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid FeatureContentFileID
        { get { return _FeatureContentFileID; } set { if (_FeatureContentFileID != value) { SendPropertyChanging(); _FeatureContentFileID = value; SendPropertyChanged("FeatureContentFileID"); } } }

        /// <summary>
        /// Required, so a row whose ParentID was never set stores Guid.Empty rather than NULL.
        /// </summary>
        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// At most 1000 characters; CanBeNull = false tells LINQ to SQL that this string column
        /// refuses null.
        /// </summary>
        [Column(Storage = "_Location", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string Location
        { get { return _Location; } set { if (_Location != value) { SendPropertyChanging(); _Location = value; SendPropertyChanged("Location"); } } }

        /// <summary>
        /// No CanBeNull setting and a nullable DbType, so a null thumbnail is stored as NULL, as is
        /// a null Title below.
        /// </summary>
        [Column(Storage = "_ThumbLocation", DbType = "NVarChar(MAX)")]
        public string ThumbLocation
        { get { return _ThumbLocation; } set { if (_ThumbLocation != value) { SendPropertyChanging(); _ThumbLocation = value; SendPropertyChanged("ThumbLocation"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(MAX)")]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Quoted because ORDER is a reserved T-SQL keyword; the setter accepts any int, with no
        /// range check.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

        /// <summary>
        /// Must be set before insert, because an unset DateTime (0001-01-01) is outside the range
        /// of SQL Server's DateTime type.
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before the field is written, so a listener sees the row while it still holds its
        /// old values.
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
