/*
 * Holds one dbo.tw_RuntimeFilterParameterTemplate row as a LINQ to SQL entity that references two
 * parents, a tw_Filter through FilterID and a tw_User through UserID. For each, the reference
 * setter moves this entity between the parents' tw_RuntimeFilterParameterTemplates collections and
 * copies the parent's key into the field, and the key setter rejects a new key once its reference
 * is loaded or assigned. The two links are independent: setting tw_Filter leaves UserID alone and
 * setting tw_User leaves FilterID alone.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_RuntimeFilterParameterTemplate, the row that RuntimeFilterParameterTemplate reads and writes; one column for each
    /// DataField property of RuntimeFilterParameterTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_RuntimeFilterParameterTemplate")]
    public partial class tw_RuntimeFilterParameterTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every changing notification so none allocates; the empty name leaves the
        /// changing property unnamed.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _RuntimeFilterParameterTemplateID;
        private Guid _FilterID;
        private string _Title;
        private string _Changes;
        private bool _IsPublic;
        private Guid _UserID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// A default EntityRef starts with nothing loaded or assigned; FilterID can be set freely
        /// only while that holds.
        /// </summary>
        private EntityRef<tw_Filter> _tw_Filter;
        /// <summary>
        /// Tracks the user link separately from the filter link, so each key is guarded only by its
        /// own reference.
        /// </summary>
        private EntityRef<tw_User> _tw_User;

        public tw_RuntimeFilterParameterTemplate()
        {
            _tw_Filter = default(EntityRef<tw_Filter>);
            _tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage = "_RuntimeFilterParameterTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid RuntimeFilterParameterTemplateID
        { get { return _RuntimeFilterParameterTemplateID; } set { if (_RuntimeFilterParameterTemplateID != value) { SendPropertyChanging(); _RuntimeFilterParameterTemplateID = value; SendPropertyChanged("RuntimeFilterParameterTemplateID"); } } }

        /// <summary>
        /// Once tw_Filter has been loaded or assigned, a different key throws
        /// ForeignKeyReferenceAlreadyHasValueException; set tw_Filter instead, and note that
        /// reassigning the key it already holds does not throw.
        /// </summary>
        [Column(Storage = "_FilterID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid FilterID
        { get { return _FilterID; } set { if (_FilterID != value) { if (_tw_Filter.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _FilterID = value; SendPropertyChanged("FilterID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Required free text with no size limit in the mapping; nothing here checks its structure.
        /// </summary>
        [Column(Storage = "_Changes", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Changes
        { get { return _Changes; } set { if (_Changes != value) { SendPropertyChanging(); _Changes = value; SendPropertyChanged("Changes"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

        /// <summary>
        /// Guarded only by _tw_User: a loaded or assigned user makes any different key throw,
        /// whatever state the filter link is in.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid UserID
        { get { return _UserID; } set { if (_UserID != value) { if (_tw_User.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }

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

        [Association(Name = "tw_Filter_tw_RuntimeFilterParameterTemplate", Storage = "_tw_Filter", ThisKey = "FilterID", OtherKey = "FilterID", IsForeignKey = true)]
        public tw_Filter tw_Filter
        {
            get { return _tw_Filter.Entity; }
            set
            {
                tw_Filter previousValue = _tw_Filter.Entity;
                // Also proceeds when nothing was loaded or assigned yet, so a first assignment of
                // null still marks the reference as assigned.
                if (previousValue != value || _tw_Filter.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing Entity before Remove means that if the removal calls back into this
                    // setter with null, previousValue is already null and the guard stops it.
                    if (previousValue != null) { _tw_Filter.Entity = null; previousValue.tw_RuntimeFilterParameterTemplates.Remove(this); }
                    _tw_Filter.Entity = value;
                    // Writes the key field directly because the FilterID setter would now throw; a
                    // filter whose FilterID is F makes FilterID equal F, and null leaves
                    // Guid.Empty.
                    if (value != null) { value.tw_RuntimeFilterParameterTemplates.Add(this); _FilterID = value.FilterID; }
                    else _FilterID = default(Guid);
                    // Only tw_Filter is announced; no separate notice goes out for FilterID.
                    SendPropertyChanged("tw_Filter");
                }
            }
        }

        [Association(Name = "tw_User_tw_RuntimeFilterParameterTemplate", Storage = "_tw_User", ThisKey = "UserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // Same guard as the filter link, applied to the user reference alone.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is cleared before leaving the old user's collection so a callback
                    // into this setter with null finds nothing to undo.
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_RuntimeFilterParameterTemplates.Remove(this); }
                    _tw_User.Entity = value;
                    // A user whose UserID is U makes UserID equal U, written to the field because
                    // the UserID setter would throw; null leaves Guid.Empty.
                    if (value != null) { value.tw_RuntimeFilterParameterTemplates.Add(this); _UserID = value.UserID; }
                    else _UserID = default(Guid);
                    SendPropertyChanged("tw_User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // The event field is null when nobody subscribes, so the check keeps an unobserved
            // entity from throwing.
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            // A new args object is built per call because each one names the property that
            // changed.
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
