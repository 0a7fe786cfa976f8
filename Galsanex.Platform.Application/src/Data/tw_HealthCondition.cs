/*
 * Holds one tw_HealthCondition row for LINQ to SQL together with the
 * tw_HealthConditionJoinHealthInfo rows that point at it through HealthConditionID. Scalar setters
 * raise PropertyChanging and PropertyChanged only when the value differs. The child set is built
 * in the constructor with attach and detach callbacks. Adding a join row to the set, or removing
 * one, therefore rewrites that row's tw_HealthCondition reference and, through it, the row's
 * HealthConditionID.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_HealthCondition. No data object wraps this row; its columns are the fields its
    /// view shows and the code reads.
    /// </summary>
    [Table(Name = "dbo.tw_HealthCondition")]
    public partial class tw_HealthCondition : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One args object with an empty name, reused for every changing notification.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _HealthConditionID;
        private string _Type;
        private string _Title;
        private string _Description;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Child join rows; the set's callbacks keep each child's back reference pointed at this
        /// condition.
        /// </summary>
        private EntitySet<tw_HealthConditionJoinHealthInfo> _tw_HealthConditionJoinHealthInfos;

        public tw_HealthCondition()
        {
            // Created here, not on first use, so the collection is never null and both callbacks
            // are wired before any row is added.
            _tw_HealthConditionJoinHealthInfos = new EntitySet<tw_HealthConditionJoinHealthInfo>(new Action<tw_HealthConditionJoinHealthInfo>(attach_tw_HealthConditionJoinHealthInfos), new Action<tw_HealthConditionJoinHealthInfo>(detach_tw_HealthConditionJoinHealthInfos));
        }

        [Column(Storage = "_HealthConditionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid HealthConditionID
        { get { return _HealthConditionID; } set { if (_HealthConditionID != value) { SendPropertyChanging(); _HealthConditionID = value; SendPropertyChanged("HealthConditionID"); } } }

        [Column(Storage = "_Type", DbType = "NVarChar(MAX)")]
        public string Type
        { get { return _Type; } set { if (_Type != value) { SendPropertyChanging(); _Type = value; SendPropertyChanged("Type"); } } }

        /// <summary>
        /// Unlike Type and Description, Title maps to a NOT NULL column with CanBeNull false, so a
        /// null left here conflicts with the column when the row is saved.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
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

        /// <summary>
        /// The setter calls Assign, which replaces the contents of the existing set instead of
        /// swapping the instance, so the attach and detach callbacks stay wired.
        /// </summary>
        [Association(Name = "tw_HealthCondition_tw_HealthConditionJoinHealthInfo", Storage = "_tw_HealthConditionJoinHealthInfos", ThisKey = "HealthConditionID", OtherKey = "HealthConditionID")]
        public EntitySet<tw_HealthConditionJoinHealthInfo> tw_HealthConditionJoinHealthInfos
        { get { return _tw_HealthConditionJoinHealthInfos; } set { _tw_HealthConditionJoinHealthInfos.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on the condition, then sets the child's reference; the child's
        /// setter copies this HealthConditionID into its key.
        /// </summary>
        private void attach_tw_HealthConditionJoinHealthInfos(tw_HealthConditionJoinHealthInfo entity) { SendPropertyChanging(); entity.tw_HealthCondition = this; }
        /// <summary>
        /// Setting the child's reference to null makes its setter reset HealthConditionID to
        /// Guid.Empty, so a removed row no longer carries this condition's key.
        /// </summary>
        private void detach_tw_HealthConditionJoinHealthInfos(tw_HealthConditionJoinHealthInfo entity) { SendPropertyChanging(); entity.tw_HealthCondition = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before each write; does nothing when there are no subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Fresh args on each call, since each carries the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
