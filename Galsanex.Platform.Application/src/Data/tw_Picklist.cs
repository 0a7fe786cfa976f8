/*
 * Represents one picklist header row as a LINQ to SQL entity with only scalar columns and no
 * associations. Each setter raises PropertyChanging and PropertyChanged around the write only when
 * the value actually differs. Assigning the same value therefore leaves the row unmodified in the
 * change tracker. Strings compare by content, so assigning an equal but separate string instance
 * does not count as a change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Picklist, the row that Picklist reads and writes; one column for each
    /// DataField property of Picklist.
    /// </summary>
    [Table(Name = "dbo.tw_Picklist")]
    public partial class tw_Picklist : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing fields named by each Column's Storage, which LINQ to SQL fills directly when
        /// loading, bypassing the setters and their events.
        /// </summary>
        private Guid _PicklistID;
        private string _Title;
        private string _Description;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        /// <summary>
        /// Nothing to initialise: with no associations there are no EntitySet or EntityRef fields
        /// to set up.
        /// </summary>
        public tw_Picklist()
        {
        }

        [Column(Storage = "_PicklistID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PicklistID
        { get { return _PicklistID; } set { if (_PicklistID != value) { SendPropertyChanging(); _PicklistID = value; SendPropertyChanged("PicklistID"); } } }

        /// <summary>
        /// Title is required by the mapping (NOT NULL, CanBeNull = false) and limited to 100
        /// characters; Description is optional and allows up to 1000.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(1000)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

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
        /// Passes the shared empty-named arguments, so a listener can tell that this entity is
        /// about to change but not which property.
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
