/*
 * Holds one dbo.tw_ReportParameterTemplate row as a LINQ to SQL entity whose mapped setters raise
 * PropertyChanging before and PropertyChanged after a real change, which lets a DataContext track
 * edits. The row points at one tw_User through UserID, and the two ways to set that link are kept
 * consistent: the tw_User property moves this entity between users' tw_ReportParameterTemplates
 * collections and copies the key, while the UserID setter refuses a new key once the reference is
 * loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ReportParameterTemplate, the row that ReportParameterTemplate reads and writes; one column for each
    /// DataField property of ReportParameterTemplate.
    /// </summary>
    [Table(Name = "dbo.tw_ReportParameterTemplate")]
    public partial class tw_ReportParameterTemplate : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every changing notification so none allocates; its empty name tells listeners
        /// that something on this entity is about to change, not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _ReportParameterTemplateID;
        private string _ReportType;
        private string _Title;
        private Guid _UserID;
        private bool _IsPublic;
        private string _Changes;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// A default EntityRef starts with nothing loaded or assigned, which is the state both the
        /// UserID setter and the tw_User setter test.
        /// </summary>
        private EntityRef<tw_User> _tw_User;

        public tw_ReportParameterTemplate()
        {
            _tw_User = default(EntityRef<tw_User>);
        }

        /// <summary>
        /// Each setter compares first, so assigning the current value raises no events; Changing
        /// fires before the field is written so a listener still sees the old value.
        /// </summary>
        [Column(Storage = "_ReportParameterTemplateID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ReportParameterTemplateID
        { get { return _ReportParameterTemplateID; } set { if (_ReportParameterTemplateID != value) { SendPropertyChanging(); _ReportParameterTemplateID = value; SendPropertyChanged("ReportParameterTemplateID"); } } }

        [Column(Storage = "_ReportType", DbType = "NVarChar(1000) NOT NULL", CanBeNull = false)]
        public string ReportType
        { get { return _ReportType; } set { if (_ReportType != value) { SendPropertyChanging(); _ReportType = value; SendPropertyChanged("ReportType"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// Once tw_User has been loaded or assigned, a different key throws
        /// ForeignKeyReferenceAlreadyHasValueException, so change the user through tw_User instead;
        /// assigning the key it already holds compares equal and does not throw.
        /// </summary>
        [Column(Storage = "_UserID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid UserID
        { get { return _UserID; } set { if (_UserID != value) { if (_tw_User.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }

        [Column(Storage = "_IsPublic", DbType = "Bit NOT NULL")]
        public bool IsPublic
        { get { return _IsPublic; } set { if (_IsPublic != value) { SendPropertyChanging(); _IsPublic = value; SendPropertyChanged("IsPublic"); } } }

        [Column(Storage = "_Changes", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Changes
        { get { return _Changes; } set { if (_Changes != value) { SendPropertyChanging(); _Changes = value; SendPropertyChanged("Changes"); } } }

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

        [Association(Name = "tw_User_tw_ReportParameterTemplate", Storage = "_tw_User", ThisKey = "UserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // Also proceeds when the reference was never loaded or assigned, so even a first
                // assignment of null marks it as assigned.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing Entity before Remove means that if the removal calls back into this
                    // setter with null, previousValue is already null and the guard stops it.
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_ReportParameterTemplates.Remove(this); }
                    _tw_User.Entity = value;
                    // Writes the key field directly, bypassing the UserID setter, which would
                    // throw now that the reference is assigned; assigning a user whose UserID is X
                    // leaves UserID equal to X, and assigning null leaves Guid.Empty.
                    if (value != null) { value.tw_ReportParameterTemplates.Add(this); _UserID = value.UserID; }
                    else _UserID = default(Guid);
                    // Only tw_User is announced; no separate notice goes out for UserID.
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
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
