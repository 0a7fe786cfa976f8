/*
 * Holds one version with a title, a description, milestone text and a default flag as a LINQ to
 * SQL entity, and is the parent side of a one-to-many link to tw_Feature. The tw_Features
 * EntitySet is built with attach and detach callbacks. When a feature is added to or removed from
 * the set, the callback points that feature's tw_FeatureVersion at this row or at null, so both
 * sides of the link agree. Column setters raise change events around each real change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_FeatureVersion, the row that FeatureVersion reads and writes; one column for each
    /// DataField property of FeatureVersion.
    /// </summary>
    [Table(Name = "dbo.tw_FeatureVersion")]
    public partial class tw_FeatureVersion : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared, empty-named args reused for every changing event on every version.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _FeatureVersionID;
        private string _Title;
        private string _Description;
        private string _MilestoneDate;
        private bool _Default;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_Feature> _tw_Features;

        public tw_FeatureVersion()
        {
            // Created in the constructor so the set exists before any row is loaded; EntitySet
            // calls the two delegates on each add and each remove.
            _tw_Features = new EntitySet<tw_Feature>(new Action<tw_Feature>(attach_tw_Features), new Action<tw_Feature>(detach_tw_Features));
        }

        [Column(Storage = "_FeatureVersionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid FeatureVersionID
        { get { return _FeatureVersionID; } set { if (_FeatureVersionID != value) { SendPropertyChanging(); _FeatureVersionID = value; SendPropertyChanged("FeatureVersionID"); } } }

        /// <summary>
        /// At most 100 characters and never null.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_Description", DbType = "NVarChar(MAX)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// Kept as required text in NVarChar(MAX), not as a DateTime; the setter does no parsing or
        /// format check.
        /// </summary>
        [Column(Storage = "_MilestoneDate", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string MilestoneDate
        { get { return _MilestoneDate; } set { if (_MilestoneDate != value) { SendPropertyChanging(); _MilestoneDate = value; SendPropertyChanged("MilestoneDate"); } } }

        [Column(Storage = "_Default", Name = "[Default]", DbType = "Bit NOT NULL")]
        public bool Default
        { get { return _Default; } set { if (_Default != value) { SendPropertyChanging(); _Default = value; SendPropertyChanged("Default"); } } }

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
        /// There is no IsForeignKey here because this side owns the key, and features match their
        /// own FeatureVersionID against it; assigning the property calls Assign, which replaces the
        /// set's contents rather than the set object, so the callbacks stay attached.
        /// </summary>
        [Association(Name = "tw_FeatureVersion_tw_Feature", Storage = "_tw_Features", ThisKey = "FeatureVersionID", OtherKey = "FeatureVersionID")]
        public EntitySet<tw_Feature> tw_Features
        { get { return _tw_Features; } set { _tw_Features.Assign(value); } }

        /// <summary>
        /// Raises PropertyChanging on this version before linking the added feature to it, so this
        /// row is marked as changing when its children change; no PropertyChanged follows.
        /// </summary>
        private void attach_tw_Features(tw_Feature entity) { SendPropertyChanging(); entity.tw_FeatureVersion = this; }
        /// <summary>
        /// Runs when a feature leaves the set and clears that feature's reference, so the link is
        /// broken from the feature's side as well.
        /// </summary>
        private void detach_tw_Features(tw_Feature entity) { SendPropertyChanging(); entity.tw_FeatureVersion = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each field write so listeners can record the version's prior state.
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
