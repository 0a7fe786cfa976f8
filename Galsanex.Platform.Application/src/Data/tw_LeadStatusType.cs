/*
 * Holds one lead status type row and the set of tw_LeadStatus rows that point to it. Each scalar
 * setter writes its field only on a real change and raises a changing notice before and a changed
 * notice after. The child set is built in the constructor with two callbacks. Adding a status to
 * the set points that status's back reference at this type, and removing one clears it. LINQ to
 * SQL fills the set from the rows whose LeadStatusTypeID matches this row's key.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_LeadStatusType, the row that LeadStatusType reads and writes; one column for each
    /// DataField property of LeadStatusType.
    /// </summary>
    [Table(Name = "dbo.tw_LeadStatusType")]
    public partial class tw_LeadStatusType : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _LeadStatusTypeID;
        private string _Title;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_LeadStatus> _tw_LeadStatus;

        public tw_LeadStatusType()
        {
            // The set must exist before any load or Add, since the association property hands out
            // this field directly and never creates it; the two callbacks passed here run on this
            // instance whenever an item enters or leaves the set.
            _tw_LeadStatus = new EntitySet<tw_LeadStatus>(new Action<tw_LeadStatus>(attach_tw_LeadStatus), new Action<tw_LeadStatus>(detach_tw_LeadStatus));
        }

        [Column(Storage = "_LeadStatusTypeID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid LeadStatusTypeID
        { get { return _LeadStatusTypeID; } set { if (_LeadStatusTypeID != value) { SendPropertyChanging(); _LeadStatusTypeID = value; SendPropertyChanged("LeadStatusTypeID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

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
        /// ThisKey and OtherKey both name LeadStatusTypeID, so the set holds the tw_LeadStatus rows
        /// whose LeadStatusTypeID equals this row's key. The setter never replaces the set object;
        /// Assign swaps its contents, so the same instance keeps its callbacks.
        /// </summary>
        [Association(Name = "tw_LeadStatusType_tw_LeadStatus", Storage = "_tw_LeadStatus", ThisKey = "LeadStatusTypeID", OtherKey = "LeadStatusTypeID")]
        public EntitySet<tw_LeadStatus> tw_LeadStatus
        { get { return _tw_LeadStatus; } set { _tw_LeadStatus.Assign(value); } }

        /// <summary>
        /// Raises this type's own changing notice first, so the tracker snapshots it, then points
        /// the child at this type; the child's reference setter decides what else changes on the
        /// child.
        /// </summary>
        private void attach_tw_LeadStatus(tw_LeadStatus entity) { SendPropertyChanging(); entity.tw_LeadStatusType = this; }
        /// <summary>
        /// Mirror of attach: the parent is notified first, then the child's reference is cleared as
        /// it leaves the set.
        /// </summary>
        private void detach_tw_LeadStatus(tw_LeadStatus entity) { SendPropertyChanging(); entity.tw_LeadStatusType = null; }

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
