/*
 * Holds one session-group row for LINQ to SQL and keeps its three associations consistent at both
 * ends. The associations are two child sets, participant joins and signups, and one parent
 * session. Each column setter ignores equal values. It raises PropertyChanging before the write
 * and PropertyChanged after it, which is how a tracking context learns the row changed. The child
 * sets call the attach and detach handlers as items come and go. The parent reference and
 * ExtendedCareSessionID carry the same value, so the key can be written directly only while no
 * parent is loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_ExtendedCareSessionGroup, the row that ExtendedCareSessionGroup reads and writes; one column for each
    /// DataField property of ExtendedCareSessionGroup.
    /// </summary>
    [Table(Name = "dbo.tw_ExtendedCareSessionGroup")]
    public partial class tw_ExtendedCareSessionGroup : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance serves every PropertyChanging raise. Its empty name tells listeners
        /// only that something in this row is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing fields named by each Column's Storage. When a row is materialized, LINQ to SQL
        /// writes these directly, so loading raises no change events.
        /// </summary>
        private Guid _ExtendedCareSessionGroupID;
        private Guid _ExtendedCareSessionID;
        private string _Title;
        private int _DefaultCapacity;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession> _tw_ExtendedCareParticipantJoinExtendedCareSessions;
        private EntitySet<tw_ExtendedCareSignup> _tw_ExtendedCareSignups;
        private EntityRef<tw_ExtendedCareSession> _tw_ExtendedCareSession;

        public tw_ExtendedCareSessionGroup()
        {
            // Passes in the attach and detach handlers, so every later Add, Remove or Assign on
            // either set rewires the child's reference to this group.
            _tw_ExtendedCareParticipantJoinExtendedCareSessions = new EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession>(new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(attach_tw_ExtendedCareParticipantJoinExtendedCareSessions), new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(detach_tw_ExtendedCareParticipantJoinExtendedCareSessions));
            _tw_ExtendedCareSignups = new EntitySet<tw_ExtendedCareSignup>(new Action<tw_ExtendedCareSignup>(attach_tw_ExtendedCareSignups), new Action<tw_ExtendedCareSignup>(detach_tw_ExtendedCareSignups));
            // Starts with nothing loaded or assigned. Until that changes, the
            // ExtendedCareSessionID setter accepts new keys.
            _tw_ExtendedCareSession = default(EntityRef<tw_ExtendedCareSession>);
        }

        [Column(Storage = "_ExtendedCareSessionGroupID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ExtendedCareSessionGroupID
        { get { return _ExtendedCareSessionGroupID; } set { if (_ExtendedCareSessionGroupID != value) { SendPropertyChanging(); _ExtendedCareSessionGroupID = value; SendPropertyChanged("ExtendedCareSessionGroupID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once the parent reference is loaded
        /// or assigned, so the key cannot drift from the object. After that point, move the group
        /// by assigning tw_ExtendedCareSession instead.
        /// </summary>
        [Column(Storage = "_ExtendedCareSessionID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ExtendedCareSessionID
        { get { return _ExtendedCareSessionID; } set { if (_ExtendedCareSessionID != value) { if (_tw_ExtendedCareSession.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _ExtendedCareSessionID = value; SendPropertyChanged("ExtendedCareSessionID"); } } }

        /// <summary>
        /// The string != operator compares text, not instances, so assigning an equal string raises
        /// nothing.
        /// </summary>
        [Column(Storage = "_Title", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Title
        { get { return _Title; } set { if (_Title != value) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }

        [Column(Storage = "_DefaultCapacity", DbType = "Int NOT NULL")]
        public int DefaultCapacity
        { get { return _DefaultCapacity; } set { if (_DefaultCapacity != value) { SendPropertyChanging(); _DefaultCapacity = value; SendPropertyChanged("DefaultCapacity"); } } }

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

        /// <summary>
        /// Children match this key through their PreferredExtendedCareSessionGroupID column, not
        /// through a column named like this key.
        /// </summary>
        [Association(Name = "tw_ExtendedCareSessionGroup_tw_ExtendedCareParticipantJoinExtendedCareSession", Storage = "_tw_ExtendedCareParticipantJoinExtendedCareSessions", ThisKey = "ExtendedCareSessionGroupID", OtherKey = "PreferredExtendedCareSessionGroupID")]
        public EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession> tw_ExtendedCareParticipantJoinExtendedCareSessions
        { get { return _tw_ExtendedCareParticipantJoinExtendedCareSessions; } set { _tw_ExtendedCareParticipantJoinExtendedCareSessions.Assign(value); } }

        [Association(Name = "tw_ExtendedCareSessionGroup_tw_ExtendedCareSignup", Storage = "_tw_ExtendedCareSignups", ThisKey = "ExtendedCareSessionGroupID", OtherKey = "ExtendedCareSessionGroupID")]
        public EntitySet<tw_ExtendedCareSignup> tw_ExtendedCareSignups
        { get { return _tw_ExtendedCareSignups; } set { _tw_ExtendedCareSignups.Assign(value); } }

        [Association(Name = "tw_ExtendedCareSession_tw_ExtendedCareSessionGroup", Storage = "_tw_ExtendedCareSession", ThisKey = "ExtendedCareSessionID", OtherKey = "ExtendedCareSessionID", IsForeignKey = true)]
        public tw_ExtendedCareSession tw_ExtendedCareSession
        {
            get { return _tw_ExtendedCareSession.Entity; }
            set
            {
                tw_ExtendedCareSession previousValue = _tw_ExtendedCareSession.Entity;
                // Also runs when nothing is loaded or assigned yet, so a first assignment of null
                // still marks the reference as assigned and resets the key. Re-assigning the
                // current parent does nothing.
                if (previousValue != value || _tw_ExtendedCareSession.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // The reference is cleared before Remove. If the old parent's set calls back
                    // into this setter with null, it then finds no change and returns instead of
                    // recursing.
                    if (previousValue != null) { _tw_ExtendedCareSession.Entity = null; previousValue.tw_ExtendedCareSessionGroups.Remove(this); }
                    // Set before Add for the same reason: a callback from the new parent's set
                    // finds this value already in place.
                    _tw_ExtendedCareSession.Entity = value;
                    // Writes the key field directly because the key setter would now throw. Moving
                    // from session A to session B removes this group from A's set, adds it to B's,
                    // and copies B's ExtendedCareSessionID.
                    if (value != null) { value.tw_ExtendedCareSessionGroups.Add(this); _ExtendedCareSessionID = value.ExtendedCareSessionID; }
                    else _ExtendedCareSessionID = default(Guid);
                    SendPropertyChanged("tw_ExtendedCareSession");
                }
            }
        }

        /// <summary>
        /// Runs when a participant join is added. It points the child's reference at this group so
        /// both ends agree.
        /// </summary>
        private void attach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity) { SendPropertyChanging(); entity.tw_ExtendedCareSessionGroup = this; }
        private void detach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity) { SendPropertyChanging(); entity.tw_ExtendedCareSessionGroup = null; }

        private void attach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity) { SendPropertyChanging(); entity.tw_ExtendedCareSessionGroup = this; }
        private void detach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity) { SendPropertyChanging(); entity.tw_ExtendedCareSessionGroup = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs before every write so a tracking listener can capture the old state. It does
        /// nothing when no handler is attached.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Unlike the shared changing args, a new args object carrying the member name is built for
        /// each call.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
