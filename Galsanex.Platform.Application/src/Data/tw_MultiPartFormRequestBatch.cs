/*
 * Maps one row of dbo.tw_MultiPartFormRequestBatch for LINQ to SQL: a batch belongs to one
 * tw_MultiPartForm and owns a collection of tw_MultiPartFormRequest rows. Column setters write
 * only on a real change and raise PropertyChanging before and PropertyChanged after the write. The
 * tw_MultiPartForm setter keeps the MultiPartFormID key, the EntityRef and the form's
 * tw_MultiPartFormRequestBatches collection in step. The request collection's attach and detach
 * callbacks point each request at this batch or clear it. Once a form is loaded or assigned,
 * change the parent only through the reference, because the key setter then throws.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_MultiPartFormRequestBatch, the row that MultiPartFormRequestBatch reads and writes; one column for each
    /// DataField property of MultiPartFormRequestBatch.
    /// </summary>
    [Table(Name = "dbo.tw_MultiPartFormRequestBatch")]
    public partial class tw_MultiPartFormRequestBatch : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every change on every instance, since the changing event carries no property
        /// name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _MultiPartFormRequestBatchID;
        private Guid _MultiPartFormID;
        /// <summary>
        /// A plain column with no association in this class, so it can be set at any time without a
        /// foreign-key check.
        /// </summary>
        private Guid _MultiPartFormRequestBatchTypeID;
        private string _Title;
        private string _PublicDisplayTitle;
        private bool _IsRequired;
        /// <summary>
        /// Stored as text of up to 50 characters, so no date parsing or validation happens here and
        /// any string is accepted.
        /// </summary>
        private string _DueDate;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the requests whose MultiPartFormRequestBatchID equals this batch's key.
        /// </summary>
        private EntitySet<tw_MultiPartFormRequest> _tw_MultiPartFormRequests;
        private EntityRef<tw_MultiPartForm> _tw_MultiPartForm;

        public tw_MultiPartFormRequestBatch()
        {
            // Passing attach and detach handlers makes Add and Remove on the request set also set
            // or clear each request's batch reference.
            _tw_MultiPartFormRequests = new EntitySet<tw_MultiPartFormRequest>(new Action<tw_MultiPartFormRequest>(attach_tw_MultiPartFormRequests), new Action<tw_MultiPartFormRequest>(detach_tw_MultiPartFormRequests));
            // The default reference is neither loaded nor assigned, so MultiPartFormID may be
            // written directly until a form is set or loaded.
            _tw_MultiPartForm = default(EntityRef<tw_MultiPartForm>);
        }

        [Column(Storage = "_MultiPartFormRequestBatchID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid MultiPartFormRequestBatchID
        { get { return _MultiPartFormRequestBatchID; } set { if (_MultiPartFormRequestBatchID != value) { SendPropertyChanging(); _MultiPartFormRequestBatchID = value; SendPropertyChanged("MultiPartFormRequestBatchID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once the form reference holds a
        /// value; rewriting the same Guid passes, because the inequality test fails first.
        /// </summary>
        [Column(Storage = "_MultiPartFormID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid MultiPartFormID
        { get { return _MultiPartFormID; } set { if (_MultiPartFormID != value) { if (_tw_MultiPartForm.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _MultiPartFormID = value; SendPropertyChanged("MultiPartFormID"); } } }

        [Column(Storage = "_MultiPartFormRequestBatchTypeID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid MultiPartFormRequestBatchTypeID
        { get { return _MultiPartFormRequestBatchTypeID; } set { if (_MultiPartFormRequestBatchTypeID != value) { SendPropertyChanging(); _MultiPartFormRequestBatchTypeID = value; SendPropertyChanged("MultiPartFormRequestBatchTypeID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Nullable, unlike the required Title, so a batch may have no public title.
        /// </summary>
        [Column(Storage = "_PublicDisplayTitle", DbType = "NVarChar(100)")]
        public string PublicDisplayTitle
        { get { return _PublicDisplayTitle; } set { if (_PublicDisplayTitle != value) { SendPropertyChanging(); _PublicDisplayTitle = value; SendPropertyChanged("PublicDisplayTitle"); } } }

        [Column(Storage = "_IsRequired", DbType = "Bit NOT NULL")]
        public bool IsRequired
        { get { return _IsRequired; } set { if (_IsRequired != value) { SendPropertyChanging(); _IsRequired = value; SendPropertyChanged("IsRequired"); } } }

        [Column(Storage = "_DueDate", DbType = "NVarChar(50)")]
        public string DueDate
        { get { return _DueDate; } set { if (_DueDate != value) { SendPropertyChanging(); _DueDate = value; SendPropertyChanged("DueDate"); } } }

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
        /// Assign replaces the set's contents in place, so the constructor's callbacks stay
        /// registered.
        /// </summary>
        [Association(Name = "tw_MultiPartFormRequestBatch_tw_MultiPartFormRequest", Storage = "_tw_MultiPartFormRequests", ThisKey = "MultiPartFormRequestBatchID", OtherKey = "MultiPartFormRequestBatchID")]
        public EntitySet<tw_MultiPartFormRequest> tw_MultiPartFormRequests
        { get { return _tw_MultiPartFormRequests; } set { _tw_MultiPartFormRequests.Assign(value); } }

        /// <summary>
        /// IsForeignKey marks the batch as the side holding MultiPartFormID, which matches the
        /// form's MultiPartFormID.
        /// </summary>
        [Association(Name = "tw_MultiPartForm_tw_MultiPartFormRequestBatch", Storage = "_tw_MultiPartForm", ThisKey = "MultiPartFormID", OtherKey = "MultiPartFormID", IsForeignKey = true)]
        public tw_MultiPartForm tw_MultiPartForm
        {
            get { return _tw_MultiPartForm.Entity; }
            set
            {
                tw_MultiPartForm previousValue = _tw_MultiPartForm.Entity;
                // Runs unless the same form is assigned to an already loaded or assigned
                // reference; for example, a first assignment of null on a new batch still runs.
                if (previousValue != value || _tw_MultiPartForm.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Drops the old link on both sides: the reference first, then this batch's
                    // entry in the old form's tw_MultiPartFormRequestBatches collection.
                    if (previousValue != null) { _tw_MultiPartForm.Entity = null; previousValue.tw_MultiPartFormRequestBatches.Remove(this); }
                    _tw_MultiPartForm.Entity = value;
                    // Sets the key field directly so the throwing MultiPartFormID setter is
                    // bypassed; a null form resets the key to Guid.Empty.
                    if (value != null) { value.tw_MultiPartFormRequestBatches.Add(this); _MultiPartFormID = value.MultiPartFormID; }
                    else _MultiPartFormID = default(Guid);
                    SendPropertyChanged("tw_MultiPartForm");
                }
            }
        }

        /// <summary>
        /// Marks this batch as changing before the request's batch reference is set, so the request
        /// picks up this batch's key.
        /// </summary>
        private void attach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity) { SendPropertyChanging(); entity.tw_MultiPartFormRequestBatch = this; }
        /// <summary>
        /// Clearing the request's reference through its setter also resets the request's batch key.
        /// </summary>
        private void detach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity) { SendPropertyChanging(); entity.tw_MultiPartFormRequestBatch = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires before each field write. LINQ to SQL relies on it to snapshot the entity before
        /// its first change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fires after each field write, naming the property that changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
