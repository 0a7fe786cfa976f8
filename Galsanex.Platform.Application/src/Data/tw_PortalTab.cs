/*
 * Represents one portal tab row as a LINQ to SQL entity with scalar columns only. Each setter
 * compares the incoming value with its field. On a difference it raises PropertyChanging, writes
 * the field, then raises PropertyChanged naming the property. No association is mapped, so no
 * other entity is kept in step when a tab changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_PortalTab, the row that PortalTab reads and writes; one column for each
    /// DataField property of PortalTab.
    /// </summary>
    [Table(Name = "dbo.tw_PortalTab")]
    public partial class tw_PortalTab : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing fields named by each Column's Storage; rows loaded from the database are written
        /// here directly, without change events.
        /// </summary>
        private Guid _PortalTabID;
        private string _Code;
        private string _Title;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;

        public tw_PortalTab()
        {
        }

        [Column(Storage = "_PortalTabID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PortalTabID
        { get { return _PortalTabID; } set { if (_PortalTabID != value) { SendPropertyChanging(); _PortalTabID = value; SendPropertyChanged("PortalTabID"); } } }

        /// <summary>
        /// Code is the required text column here, up to 1000 characters, while Title is optional;
        /// the mapping lets Title be null but not Code.
        /// </summary>
        [Column(Storage = "_Code", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string Code
        { get { return _Code; } set { if (_Code != value) { SendPropertyChanging(); _Code = value; SendPropertyChanged("Code"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100)")]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// Created and Modified are NOT NULL, so both must hold a value. DateTime equality compares
        /// ticks only, so setting the same instant with a different Kind raises no change.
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
        /// Sends the shared empty-named arguments before any field is written, giving the change
        /// tracker its chance to record the original state.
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
