/*
 * Links a distribution list to a user through one join row, with change notification on every
 * column. UserID and the tw_User reference hold the same foreign key. Once the reference is loaded
 * or assigned, setting UserID directly throws, so the key is changed by assigning tw_User. That
 * setter moves this row between the old and new user's tw_DistributionListJoinUsers and copies the
 * new user's UserID into the key field. DistributionListID is a plain column with no reference in
 * this class, so nothing guards it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_DistributionListJoinUser, the row that DistributionListJoinUser reads and writes; one column for each
    /// DataField property of DistributionListJoinUser.
    /// </summary>
    [Table(Name = "dbo.tw_DistributionListJoinUser")]
    public partial class tw_DistributionListJoinUser : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances, so the changing event never says which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _DistributionListJoinUserID;
        private Guid _DistributionListID;
        private Guid _UserID;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Starts unloaded and unassigned, so HasLoadedOrAssignedValue stays false until a user is
        /// attached or loaded from the database.
        /// </summary>
        private EntityRef<tw_User> _tw_User;

        public tw_DistributionListJoinUser()
        {
            // Until then UserID can be set directly without the foreign-key exception.
            _tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage = "_DistributionListJoinUserID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid DistributionListJoinUserID
        { get { return _DistributionListJoinUserID; } set { if (_DistributionListJoinUserID != value) { SendPropertyChanging(); _DistributionListJoinUserID = value; SendPropertyChanged("DistributionListJoinUserID"); } } }

        [Column(Storage = "_DistributionListID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid DistributionListID
        { get { return _DistributionListID; } set { if (_DistributionListID != value) { SendPropertyChanging(); _DistributionListID = value; SendPropertyChanged("DistributionListID"); } } }

        /// <summary>
        /// Throws once tw_User holds a loaded or assigned entity, so the key cannot drift from the
        /// referenced user. Equal values skip the check.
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

        [Association(Name = "tw_User_tw_DistributionListJoinUser", Storage = "_tw_User", ThisKey = "UserID", OtherKey = "UserID", IsForeignKey = true)]
        public tw_User tw_User
        {
            get { return _tw_User.Entity; }
            set
            {
                tw_User previousValue = _tw_User.Entity;
                // The second test lets the first assignment run even when it equals the current
                // entity, for example assigning null on a fresh row.
                if (previousValue != value || _tw_User.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Example: moving from user A to user B takes this row out of A's
                    // tw_DistributionListJoinUsers before adding it to B's, so it is never in
                    // both.
                    if (previousValue != null) { _tw_User.Entity = null; previousValue.tw_DistributionListJoinUsers.Remove(this); }
                    _tw_User.Entity = value;
                    // Writes the key field directly, bypassing the UserID setter and its check, so
                    // no separate UserID event is raised. Assigning null resets the key to
                    // default(Guid).
                    if (value != null) { value.tw_DistributionListJoinUsers.Add(this); _UserID = value.UserID; }
                    else _UserID = default(Guid);
                    SendPropertyChanged("tw_User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before every field write, so listeners see the values as they were before the
        /// change.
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
