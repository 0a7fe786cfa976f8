/*
 * LINQ to SQL entity for one system-message row, with scalar columns only and no links to other
 * tables. Each setter returns early when the value is unchanged. Otherwise it raises
 * PropertyChanging, stores the field and raises PropertyChanged with the property's name, which is
 * how a DataContext detects edits to save.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_SystemMessage, the row that SystemMessage reads and writes; one column for each
    /// DataField property of SystemMessage.
    /// </summary>
    [Table(Name = "dbo.tw_SystemMessage")]
    public partial class tw_SystemMessage : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _SystemMessageID;
        private string _Type;
        private DateTime _ScheduledDate;
        private string _Title;
        private string _Message;
        private string _ExpirationDate;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// Nothing to set up: with no associations there are no EntitySet or EntityRef fields to
        /// create.
        /// </summary>
        public tw_SystemMessage()
        {
        }

        /// <summary>
        /// Setting the key to the value it already holds is a no-op and raises neither event.
        /// </summary>
        [Column(Storage = "_SystemMessageID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid SystemMessageID
        { get { return _SystemMessageID; } set { if (_SystemMessageID != value) { SendPropertyChanging(); _SystemMessageID = value; SendPropertyChanged("SystemMessageID"); } } }

        [Column(Storage = "_Type", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        /// <summary>
        /// ScheduledDate is a required DateTime, while ExpirationDate below is nullable text of up
        /// to 50 characters, so the two dates are stored differently and this class does not
        /// convert between them.
        /// </summary>
        [Column(Storage = "_ScheduledDate", DbType = "DateTime NOT NULL")]
        public DateTime ScheduledDate
        { get { return _ScheduledDate; } set { if (_ScheduledDate != value) { SendPropertyChanging(); _ScheduledDate = value; SendPropertyChanged("ScheduledDate"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Message maps to NVarChar(MAX), so the mapping sets no length limit. CanBeNull = false
        /// marks it required, though the setter itself accepts null.
        /// </summary>
        [Column(Storage = "_Message", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Message
        { get { return _Message; } set { if (_Message != value) { SendPropertyChanging(); _Message = value; SendPropertyChanged("Message"); } } }

        /// <summary>
        /// Null is allowed here, so a message without an expiration value stores NULL in the
        /// column.
        /// </summary>
        [Column(Storage = "_ExpirationDate", DbType = "NVarChar(50)")]
        public string ExpirationDate
        { get { return _ExpirationDate; } set { if (_ExpirationDate != value) { SendPropertyChanging(); _ExpirationDate = value; SendPropertyChanged("ExpirationDate"); } } }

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
        /// Fires before any field changes, using the shared empty-name args, so listeners learn
        /// that something will change but not what.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after the field is stored, with the property name, so bound views can refresh
        /// that one value.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
