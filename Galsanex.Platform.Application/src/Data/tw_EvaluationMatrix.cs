/*
 * Holds one dbo.tw_EvaluationMatrix row as a LINQ to SQL entity for change tracking. Each column
 * property raises PropertyChanging with a shared empty-name argument, writes its field and then
 * raises PropertyChanged with its own name. It does nothing when the new value equals the current
 * one. The row has no parent references of its own. Its only association is the
 * tw_EvaluationMatrixJoins set of rows sharing its EvaluationMatrixID, whose add and remove
 * callbacks point each join row at this matrix or clear it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_EvaluationMatrix, the row that EvaluationMatrix reads and writes; one column for each
    /// DataField property of EvaluationMatrix.
    /// </summary>
    [Table(Name = "dbo.tw_EvaluationMatrix")]
    public partial class tw_EvaluationMatrix : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every PropertyChanging raised here; the empty name tells listeners only that
        /// something on this row will change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _EvaluationMatrixID;
        private string _Title;
        private string _DisplayTitle;
        private string _PublicDescription;
        /// <summary>
        /// A plain nullable column with no navigation property here. Setting it changes only the
        /// stored ID, and nothing checks it against another row.
        /// </summary>
        private Guid? _EvaluationMatrixScaleID;
        private bool _Active;
        private bool _HideKeyOnReport;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private bool _HideKeyOnPortal;
        private bool _DoNotShowScale;
        private bool _IsForDisplayOnly;
        private EntitySet<tw_EvaluationMatrixJoin> _tw_EvaluationMatrixJoins;

        public tw_EvaluationMatrix()
        {
            // Wires the set's callbacks so that adding or removing a join row updates that row's
            // tw_EvaluationMatrix.
            _tw_EvaluationMatrixJoins = new EntitySet<tw_EvaluationMatrixJoin>(new Action<tw_EvaluationMatrixJoin>(attach_tw_EvaluationMatrixJoins), new Action<tw_EvaluationMatrixJoin>(detach_tw_EvaluationMatrixJoins));
        }

        [Column(Storage = "_EvaluationMatrixID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid EvaluationMatrixID
        { get { return _EvaluationMatrixID; } set { if (_EvaluationMatrixID != value) { SendPropertyChanging(); _EvaluationMatrixID = value; SendPropertyChanged("EvaluationMatrixID"); } } }

        /// <summary>
        /// Both titles allow up to 100 characters and no null. The setters check neither rule; the
        /// database enforces them when the row is written.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_DisplayTitle", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string DisplayTitle
        { get { return _DisplayTitle; } set { if (_DisplayTitle != value) { SendPropertyChanging(); _DisplayTitle = value; SendPropertyChanged("DisplayTitle"); } } }

        [Column(Storage = "_PublicDescription", DbType = "NVarChar(MAX)")]
        public string PublicDescription
        { get { return _PublicDescription; } set { if (_PublicDescription != value) { SendPropertyChanging(); _PublicDescription = value; SendPropertyChanged("PublicDescription"); } } }

        [Column(Storage = "_EvaluationMatrixScaleID", DbType = "UniqueIdentifier")]
        public Guid? EvaluationMatrixScaleID
        { get { return _EvaluationMatrixScaleID; } set { if (_EvaluationMatrixScaleID != value) { SendPropertyChanging(); _EvaluationMatrixScaleID = value; SendPropertyChanged("EvaluationMatrixScaleID"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        [Column(Storage = "_HideKeyOnReport", DbType = "Bit NOT NULL")]
        public bool HideKeyOnReport
        { get { return _HideKeyOnReport; } set { if (_HideKeyOnReport != value) { SendPropertyChanging(); _HideKeyOnReport = value; SendPropertyChanged("HideKeyOnReport"); } } }

        /// <summary>
        /// default(DateTime) lies below the lowest value the SQL Server datetime type accepts, so
        /// Created and Modified need a real value before the row is inserted.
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

        [Column(Storage = "_HideKeyOnPortal", DbType = "Bit NOT NULL")]
        public bool HideKeyOnPortal
        { get { return _HideKeyOnPortal; } set { if (_HideKeyOnPortal != value) { SendPropertyChanging(); _HideKeyOnPortal = value; SendPropertyChanged("HideKeyOnPortal"); } } }

        [Column(Storage = "_DoNotShowScale", DbType = "Bit NOT NULL")]
        public bool DoNotShowScale
        { get { return _DoNotShowScale; } set { if (_DoNotShowScale != value) { SendPropertyChanging(); _DoNotShowScale = value; SendPropertyChanged("DoNotShowScale"); } } }

        [Column(Storage = "_IsForDisplayOnly", DbType = "Bit NOT NULL")]
        public bool IsForDisplayOnly
        { get { return _IsForDisplayOnly; } set { if (_IsForDisplayOnly != value) { SendPropertyChanging(); _IsForDisplayOnly = value; SendPropertyChanged("IsForDisplayOnly"); } } }

        /// <summary>
        /// Assign refills the existing set, so the callbacks from the constructor keep applying.
        /// </summary>
        [Association(Name = "tw_EvaluationMatrix_tw_EvaluationMatrixJoin", Storage = "_tw_EvaluationMatrixJoins", ThisKey = "EvaluationMatrixID", OtherKey = "EvaluationMatrixID")]
        public EntitySet<tw_EvaluationMatrixJoin> tw_EvaluationMatrixJoins
        { get { return _tw_EvaluationMatrixJoins; } set { _tw_EvaluationMatrixJoins.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on this matrix, then sets the join row's tw_EvaluationMatrix, so
        /// both ends of the association agree after an add. The detach callback sets it to null
        /// after a remove.
        /// </summary>
        private void attach_tw_EvaluationMatrixJoins(tw_EvaluationMatrixJoin entity) { SendPropertyChanging(); entity.tw_EvaluationMatrix = this; }
        private void detach_tw_EvaluationMatrixJoins(tw_EvaluationMatrixJoin entity) { SendPropertyChanging(); entity.tw_EvaluationMatrix = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before any field is written, so a DataContext tracking this row can keep the
        /// original values it needs to build the update.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A new argument object is built on each call, carrying the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
