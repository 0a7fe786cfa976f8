/*
 * Represents one stored picture row as a LINQ to SQL entity holding the image bytes and a two-part
 * reference to the row it belongs to. The owner is named by ParentID together with
 * ParentSystemClassID. No association is mapped, so the mapping ties the picture to no particular
 * table. Setters raise PropertyChanging before each write and PropertyChanged after it, only when
 * the value differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Picture, the row that Picture reads and writes; one column for each
    /// DataField property of Picture.
    /// </summary>
    [Table(Name = "dbo.tw_Picture")]
    public partial class tw_Picture : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared arguments with an empty property name, reused for every PropertyChanging
        /// notification.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _PictureID;
        private Guid _ParentID;
        private int _ParentSystemClassID;
        /// <summary>
        /// Image bytes held as a Binary, which LINQ to SQL maps to the VarBinary(MAX) column.
        /// </summary>
        private Binary _ImageData;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_Picture()
        {
        }

        [Column(Storage = "_PictureID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PictureID
        { get { return _PictureID; } set { if (_PictureID != value) { SendPropertyChanging(); _PictureID = value; SendPropertyChanged("PictureID"); } } }

        /// <summary>
        /// Stored alongside ParentSystemClassID; neither is tied to another table by this mapping,
        /// so nothing here checks that they refer to an existing row.
        /// </summary>
        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        /// <summary>
        /// Binary compares by content, so assigning a new Binary with the same bytes raises no
        /// events. NOT NULL means an image must be set before the row is submitted.
        /// </summary>
        [Column(Storage = "_ImageData", DbType = "VarBinary(MAX) NOT NULL")]
        public Binary ImageData
        { get { return _ImageData; } set { if (_ImageData != value) { SendPropertyChanging(); _ImageData = value; SendPropertyChanged("ImageData"); } } }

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

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A new PropertyChangedEventArgs carries the property name, so a listener can react to
        /// just that value.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
