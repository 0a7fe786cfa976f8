/*
 * Holds one signup-configuration row under a session for LINQ to SQL and keeps two associations
 * consistent: a child set of signups and a parent session. Each setter skips equal values and
 * brackets its write between PropertyChanging and PropertyChanged, which is how tracking learns of
 * edits. Adding or removing signups in the set calls the attach and detach handlers, which set or
 * clear each signup's configuration reference. ExtendedCareSessionID mirrors the parent reference
 * and can only be set directly while that reference is empty.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ExtendedCareSessionSignupConfig, the row that ExtendedCareSessionSignupConfig reads and writes; one column for each
    /// DataField property of ExtendedCareSessionSignupConfig.
    /// </summary>
    [Table(Name = "dbo.tw_ExtendedCareSessionSignupConfig")]
    public partial class tw_ExtendedCareSessionSignupConfig : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single shared instance is used for every PropertyChanging raise, so listeners are not
        /// told which member is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Storage fields filled directly when rows are read, so materializing raises no events.
        /// </summary>
        private Guid _ExtendedCareSessionSignupConfigID;
        private string _Title;
        private string _Description;
        private Guid _ExtendedCareSessionID;
        private string _SignupModelCode;
        private int _Order;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_ExtendedCareSignup> _tw_ExtendedCareSignups;
        private EntityRef<tw_ExtendedCareSession> _tw_ExtendedCareSession;

        public tw_ExtendedCareSessionSignupConfig()
        {
            // The signup set calls back into this object on every Add and Remove, so each signup's
            // configuration reference follows its membership.
            _tw_ExtendedCareSignups = new EntitySet<tw_ExtendedCareSignup>(new Action<tw_ExtendedCareSignup>(attach_tw_ExtendedCareSignups), new Action<tw_ExtendedCareSignup>(detach_tw_ExtendedCareSignups));
            // Empty until a parent session is loaded or assigned. Until then the
            // ExtendedCareSessionID setter does not throw.
            _tw_ExtendedCareSession = default(EntityRef<tw_ExtendedCareSession>);
        }

        [Column(Storage = "_ExtendedCareSessionSignupConfigID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ExtendedCareSessionSignupConfigID
        { get { return _ExtendedCareSessionSignupConfigID; } set { if (_ExtendedCareSessionSignupConfigID != value) { SendPropertyChanging(); _ExtendedCareSessionSignupConfigID = value; SendPropertyChanged("ExtendedCareSessionSignupConfigID"); } } }

        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        /// <summary>
        /// The only string column here that allows null. It has no CanBeNull = false, unlike Title
        /// and SignupModelCode.
        /// </summary>
        [Column(Storage = "_Description", DbType = "NVarChar(2000)")]
        public string Description
        { get { return _Description; } set { if (_Description != value) { SendPropertyChanging(); _Description = value; SendPropertyChanged("Description"); } } }

        /// <summary>
        /// Refuses a new key once a parent session object is present, throwing
        /// ForeignKeyReferenceAlreadyHasValueException. Assign tw_ExtendedCareSession to move the
        /// row instead.
        /// </summary>
        [Column(Storage = "_ExtendedCareSessionID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ExtendedCareSessionID
        { get { return _ExtendedCareSessionID; } set { if (_ExtendedCareSessionID != value) { if (_tw_ExtendedCareSession.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ExtendedCareSessionID = value; SendPropertyChanged("ExtendedCareSessionID"); } } }

        [Column(Storage = "_SignupModelCode", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string SignupModelCode
        { get { return _SignupModelCode; } set { if (_SignupModelCode != value) { SendPropertyChanging(); _SignupModelCode = value; SendPropertyChanged("SignupModelCode"); } } }

        /// <summary>
        /// The column name is bracketed because ORDER is a reserved word in SQL. Without the
        /// brackets, the SQL built for this column would not parse.
        /// </summary>
        [Column(Storage = "_Order", Name = "[Order]", DbType = "Int NOT NULL")]
        public int Order
        { get { return _Order; } set { if (_Order != value) { SendPropertyChanging(); _Order = value; SendPropertyChanged("Order"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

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

        [Association(Name = "tw_ExtendedCareSessionSignupConfig_tw_ExtendedCareSignup", Storage = "_tw_ExtendedCareSignups", ThisKey = "ExtendedCareSessionSignupConfigID", OtherKey = "ExtendedCareSessionSignupConfigID")]
        public EntitySet<tw_ExtendedCareSignup> tw_ExtendedCareSignups
        { get { return _tw_ExtendedCareSignups; } set { _tw_ExtendedCareSignups.Assign(value); } }

        [Association(Name = "tw_ExtendedCareSession_tw_ExtendedCareSessionSignupConfig", Storage = "_tw_ExtendedCareSession", ThisKey = "ExtendedCareSessionID", OtherKey = "ExtendedCareSessionID", IsForeignKey = true)]
        public tw_ExtendedCareSession tw_ExtendedCareSession
        {
            get { return _tw_ExtendedCareSession.Entity; }
            set
            {
                tw_ExtendedCareSession previousValue = _tw_ExtendedCareSession.Entity;
                // The second test lets a first assignment, even of null, run and mark the
                // reference as assigned. Repeating the current parent is a no-op.
                if (previousValue != value || _tw_ExtendedCareSession.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Clearing the reference before Remove means a callback into this setter with
                    // null sees nothing to change, so the two sides do not recurse.
                    if (previousValue != null) { _tw_ExtendedCareSession.Entity = null; previousValue.tw_ExtendedCareSessionSignupConfigs.Remove(this); }
                    _tw_ExtendedCareSession.Entity = value;
                    // Writes the key field directly because the key setter would now throw.
                    // Setting null instead resets the key to default(Guid), since the column is
                    // NOT NULL.
                    if (value != null) { value.tw_ExtendedCareSessionSignupConfigs.Add(this); _ExtendedCareSessionID = value.ExtendedCareSessionID; }
                    else _ExtendedCareSessionID = default(Guid);
                    // Only the association's name is reported, after the parent, the sets and the
                    // key are all updated.
                    SendPropertyChanged("tw_ExtendedCareSession");
                }
            }
        }

        /// <summary>
        /// Called on Add to the signup set. It raises PropertyChanging here, then points the signup
        /// at this configuration.
        /// </summary>
        private void attach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity) { SendPropertyChanging(); entity.tw_ExtendedCareSessionSignupConfig = this; }
        private void detach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity) { SendPropertyChanging(); entity.tw_ExtendedCareSessionSignupConfig = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs before each write so a tracking listener can keep the original values. It does
        /// nothing without a subscriber.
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
