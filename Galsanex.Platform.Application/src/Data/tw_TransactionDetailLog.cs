/*
 * Holds one row of the mapped table as a change-tracked object: each scalar setter returns early
 * on an equal value, otherwise raises PropertyChanging, stores the field and raises
 * PropertyChanged with the property's name. TransactionDetailID and the tw_TransactionDetail
 * reference describe the same link. The reference setter keeps the key and the parent's
 * tw_TransactionDetailLogs collection in step. The key setter refuses a change once the reference
 * has been loaded or assigned, so code that links rows should set the reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_TransactionDetailLog, the row that TransactionDetailLog reads and writes; one column for each
    /// DataField property of TransactionDetailLog.
    /// </summary>
    [Table(Name = "dbo.tw_TransactionDetailLog")]
    public partial class tw_TransactionDetailLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One instance is shared by every row and reused for every PropertyChanging call, so no
        /// allocation is made per change; its property name is empty, so listeners learn only that
        /// the object is about to change, not which member.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _TransactionDetailLogID;
        private Guid _TransactionDetailID;
        private string _TransactionStatus;
        private DateTime _LogDateTime;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_TransactionDetail> _tw_TransactionDetail;

        public tw_TransactionDetailLog()
        {
            _tw_TransactionDetail = default(EntityRef<tw_TransactionDetail>);
        }

        [Column(Storage = "_TransactionDetailLogID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TransactionDetailLogID
        { get { return _TransactionDetailLogID; } set { if (_TransactionDetailLogID != value) { SendPropertyChanging(); _TransactionDetailLogID = value; SendPropertyChanged("TransactionDetailLogID"); } } }

        /// <summary>
        /// The throw comes before PropertyChanging, so a rejected change raises no events and
        /// leaves the field as it was; without it the key could disagree with the referenced row.
        /// </summary>
        [Column(Storage = "_TransactionDetailID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid TransactionDetailID
        { get { return _TransactionDetailID; } set { if (_TransactionDetailID != value) { if (_tw_TransactionDetail.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _TransactionDetailID = value; SendPropertyChanged("TransactionDetailID"); } } }

        [Column(Storage = "_TransactionStatus", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string TransactionStatus
        { get { return _TransactionStatus; } set { if (_TransactionStatus != value) { SendPropertyChanging(); _TransactionStatus = value; SendPropertyChanged("TransactionStatus"); } } }

        [Column(Storage = "_LogDateTime", DbType = "DateTime NOT NULL")]
        public DateTime LogDateTime
        { get { return _LogDateTime; } set { if (_LogDateTime != value) { SendPropertyChanging(); _LogDateTime = value; SendPropertyChanged("LogDateTime"); } } }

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

        [Association(Name = "tw_TransactionDetail_tw_TransactionDetailLog", Storage = "_tw_TransactionDetail", ThisKey = "TransactionDetailID", OtherKey = "TransactionDetailID", IsForeignKey = true)]
        public tw_TransactionDetail tw_TransactionDetail
        {
            get { return _tw_TransactionDetail.Entity; }
            set
            {
                tw_TransactionDetail previousValue = _tw_TransactionDetail.Entity;
                // The second test lets an assignment run even when the value equals the current
                // one, if the reference was never loaded or assigned. Example: on a new object,
                // setting null finds previousValue null and equal to value, but
                // HasLoadedOrAssignedValue false. The body runs, marks the reference assigned and
                // writes default(Guid) into the key, and from then on the TransactionDetailID
                // setter throws on any change.
                if (previousValue != value || _tw_TransactionDetail.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove. If the old parent's collection sets
                    // this property back to null during removal, the nested call then sees
                    // previousValue null on an assigned reference and does nothing.
                    if (previousValue != null) { _tw_TransactionDetail.Entity = null; previousValue.tw_TransactionDetailLogs.Remove(this); }
                    _tw_TransactionDetail.Entity = value;
                    // The key is written to the field, not through the TransactionDetailID setter,
                    // which would throw now that the reference holds a value; no separate event is
                    // raised for the key.
                    if (value != null) { value.tw_TransactionDetailLogs.Add(this); _TransactionDetailID = value.TransactionDetailID; }
                    else _TransactionDetailID = default(Guid);
                    SendPropertyChanged("tw_TransactionDetail");
                }
            }
        }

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
