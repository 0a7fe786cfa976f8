/*
 * Holds one informational join row for LINQ to SQL. The row pairs a left object and a right
 * object, each given by a Guid and an int class id, and adds a required note and an optional code.
 * It declares no associations, so nothing here loads either object or checks that the ids name
 * existing rows; callers work with the raw ids. Every setter compares with the current value and,
 * only on a change, raises PropertyChanging, writes the field, then raises PropertyChanged with
 * the property's name.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_InformationalJoin, the row that InformationalJoin reads and writes; one column for each
    /// DataField property of InformationalJoin.
    /// </summary>
    [Table(Name = "dbo.tw_InformationalJoin")]
    public partial class tw_InformationalJoin : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _InformationalJoinID;
        /// <summary>
        /// Each side is stored as two independent columns, an object Guid and an int class id; no
        /// code here ties the two together, so keep each pair consistent when editing one half.
        /// </summary>
        private Guid _LeftObjectID;
        private int _LeftSystemClassID;
        private Guid _RightObjectID;
        private int _RightSystemClassID;
        private string _Note;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private string _Code;

        /// <summary>
        /// There are no EntitySet or EntityRef fields to wire up, so the constructor has nothing to
        /// do.
        /// </summary>
        public tw_InformationalJoin()
        {
        }

        [Column(Storage = "_InformationalJoinID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid InformationalJoinID
        { get { return _InformationalJoinID; } set { if (_InformationalJoinID != value) { SendPropertyChanging(); _InformationalJoinID = value; SendPropertyChanged("InformationalJoinID"); } } }

        [Column(Storage = "_LeftObjectID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid LeftObjectID
        { get { return _LeftObjectID; } set { if (_LeftObjectID != value) { SendPropertyChanging(); _LeftObjectID = value; SendPropertyChanged("LeftObjectID"); } } }

        [Column(Storage = "_LeftSystemClassID", DbType = "Int NOT NULL")]
        public int LeftSystemClassID
        { get { return _LeftSystemClassID; } set { if (_LeftSystemClassID != value) { SendPropertyChanging(); _LeftSystemClassID = value; SendPropertyChanged("LeftSystemClassID"); } } }

        [Column(Storage = "_RightObjectID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid RightObjectID
        { get { return _RightObjectID; } set { if (_RightObjectID != value) { SendPropertyChanging(); _RightObjectID = value; SendPropertyChanged("RightObjectID"); } } }

        [Column(Storage = "_RightSystemClassID", DbType = "Int NOT NULL")]
        public int RightSystemClassID
        { get { return _RightSystemClassID; } set { if (_RightSystemClassID != value) { SendPropertyChanging(); _RightSystemClassID = value; SendPropertyChanged("RightSystemClassID"); } } }

        /// <summary>
        /// Note is NOT NULL with CanBeNull = false, while Code below may be null; neither setter
        /// checks nullness or length, so those limits rest only on the column mapping and the
        /// table.
        /// </summary>
        [Column(Storage = "_Note", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Note
        { get { return _Note; } set { if (_Note != value) { SendPropertyChanging(); _Note = value; SendPropertyChanged("Note"); } } }

        /// <summary>
        /// SQL datetime cannot hold default(DateTime), since year 1 lies before its 1753 start, so
        /// Created and Modified need real values before the row is inserted.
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

        [Column(Storage = "_Code", DbType = "NVarChar(50)")]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fresh event args carry the property name here, unlike the shared empty args used for
        /// PropertyChanging, so PropertyChanged listeners can tell which property changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
