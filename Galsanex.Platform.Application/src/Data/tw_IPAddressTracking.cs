/*
 * Holds one row of dbo.tw_IPAddressTracking for LINQ to SQL: an IP address as text, recorded
 * against a parent named by a Guid and an integer class number, with a description and who created
 * it and when. Each property setter compares the new value with the stored one. Only when they
 * differ does it raise PropertyChanging before the write and PropertyChanged after it. A
 * DataContext tracking this object uses the first event to keep the original values it compares
 * against on SubmitChanges.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_IPAddressTracking. No data object wraps this row; its columns are the fields its
    /// view shows and the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_IPAddressTracking")]
    public partial class tw_IPAddressTracking : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name is reused for every PropertyChanging
        /// raise on every row, so listeners learn only that something on the row is about to
        /// change, not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _IPAddressTrackingID;
        private string _IPAddress;
        /// <summary>
        /// ParentID and ParentSystemClassID together name the parent row. No Association is
        /// declared, so LINQ to SQL loads no parent object and the pair is only stored as values.
        /// </summary>
        private Guid _ParentID;
        private int _ParentSystemClassID;
        private string _Description;
        private DateTime _Created;
        private Guid? _CreatedBy;

        public tw_IPAddressTracking()
        {
        }

        /// <summary>
        /// The key is not marked database-generated, so code must assign a Guid before insert. Two
        /// new rows left at Guid.Empty would share one key.
        /// </summary>
        [Column(Storage = "_IPAddressTrackingID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid IPAddressTrackingID
        { get { return _IPAddressTrackingID; } set { if (_IPAddressTrackingID != value) { SendPropertyChanging(); _IPAddressTrackingID = value; SendPropertyChanged("IPAddressTrackingID"); } } }

        [Column(Storage = "_IPAddress", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string IPAddress
        { get { return _IPAddress; } set { if (_IPAddress != value) { SendPropertyChanging(); _IPAddress = value; SendPropertyChanged("IPAddress"); } } }

        [Column(Storage = "_ParentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ParentID
        { get { return _ParentID; } set { if (_ParentID != value) { SendPropertyChanging(); _ParentID = value; SendPropertyChanged("ParentID"); } } }

        [Column(Storage = "_ParentSystemClassID", DbType = "Int NOT NULL")]
        public int ParentSystemClassID
        { get { return _ParentSystemClassID; } set { if (_ParentSystemClassID != value) { SendPropertyChanging(); _ParentSystemClassID = value; SendPropertyChanged("ParentSystemClassID"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// default(DateTime) lies below the lowest value SQL Server's datetime type accepts, so
        /// Created must be set to a real time before insert.
        /// </summary>
        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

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
