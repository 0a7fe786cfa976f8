/*
 * Maps one audit entry: which user made a change, when it happened, which table and key it
 * touched, and the changed data as one text value. The class has no EntityRef or EntitySet fields,
 * so every property is a plain column with no foreign-key guard. Each setter compares first, then
 * raises PropertyChanging before and PropertyChanged after a real change, so a change tracker can
 * capture the old value.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_HistoryLog, the row that HistoryLog reads and writes; one column for each
    /// DataField property of HistoryLog.
    /// </summary>
    [Table(Name = "dbo.tw_HistoryLog")]
    public partial class tw_HistoryLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// UserID is required, while UserName is nullable text. This mapping declares no
        /// association that ties either one to a user row.
        /// </summary>
        private Guid _HistoryLogID;
        private Guid _UserID;
        private string _UserName;
        private string _ChangeCode;
        private DateTime _OccurredOn;
        /// <summary>
        /// Table and PrimaryKeyValue name the changed row as text, so a key of any type fits the
        /// 100-character column. ParentID is free text as well.
        /// </summary>
        private string _Table;
        private string _PrimaryKeyValue;
        /// <summary>
        /// The changed data is stored as NVarChar(MAX) text; this class neither parses nor checks
        /// it.
        /// </summary>
        private string _ChangedDataJSON;
        private string _ParentID;
        private string _IPAddress;

        /// <summary>
        /// The constructor is empty because there are no associations to set up.
        /// </summary>
        public tw_HistoryLog()
        {
        }

        [Column(Storage = "_HistoryLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid HistoryLogID
        { get { return _HistoryLogID; } set { if (_HistoryLogID != value) { SendPropertyChanging(); _HistoryLogID = value; SendPropertyChanged("HistoryLogID"); } } }

        [Column(Storage = "_UserID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid UserID
        { get { return _UserID; } set { if (_UserID != value) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }

        [Column(Storage = "_UserName", DbType = "NVarChar(MAX)")]
        public string UserName
        { get { return _UserName; } set { if (_UserName != value) { SendPropertyChanging(); _UserName = value; SendPropertyChanged("UserName"); } } }

        [Column(Storage = "_ChangeCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string ChangeCode
        { get { return _ChangeCode; } set { if (_ChangeCode != value) { SendPropertyChanging(); _ChangeCode = value; SendPropertyChanged("ChangeCode"); } } }

        [Column(Storage = "_OccurredOn", DbType = "DateTime NOT NULL")]
        public DateTime OccurredOn
        { get { return _OccurredOn; } set { if (_OccurredOn != value) { SendPropertyChanging(); _OccurredOn = value; SendPropertyChanged("OccurredOn"); } } }

        /// <summary>
        /// TABLE is a T-SQL keyword, so the column name is bracketed.
        /// </summary>
        [Column(Storage = "_Table", Name = "[Table]", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string Table
        { get { return _Table; } set { if (_Table != value) { SendPropertyChanging(); _Table = value; SendPropertyChanged("Table"); } } }

        [Column(Storage = "_PrimaryKeyValue", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string PrimaryKeyValue
        { get { return _PrimaryKeyValue; } set { if (_PrimaryKeyValue != value) { SendPropertyChanging(); _PrimaryKeyValue = value; SendPropertyChanged("PrimaryKeyValue"); } } }

        [Column(Storage = "_ChangedDataJSON", DbType = "NVarChar(MAX)")]
        public string ChangedDataJSON
        { get { return _ChangedDataJSON; } set { if (_ChangedDataJSON != value) { SendPropertyChanging(); _ChangedDataJSON = value; SendPropertyChanged("ChangedDataJSON"); } } }

        [Column(Storage = "_ParentID", DbType = "NVarChar(MAX)")]
        public string ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        /// <summary>
        /// The mapping requires a value of up to 50 characters; nothing here checks its form.
        /// </summary>
        [Column(Storage = "_IPAddress", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string IPAddress
        { get { return _IPAddress; } set { if (_IPAddress != value) { SendPropertyChanging(); _IPAddress = value; SendPropertyChanged("IPAddress"); } } }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoked before every field write. With no subscribers it does nothing.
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
