/*
 * Holds one feedback text row tied to a feedback receiver and a student, as a LINQ to SQL entity
 * with an active flag and audit columns. FeedbackReceiverID and StudentID are foreign keys, and
 * each sits under an EntityRef-backed navigation property. Setting either reference moves this row
 * between the matching parents' tw_FeedbackProviders collections and copies the parent's key. The
 * raw key setters refuse changes once their reference is loaded or assigned, so from then on the
 * reference is the only way to change that key.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_FeedbackProvider, the row that FeedbackProvider reads and writes; one column for each
    /// DataField property of FeedbackProvider.
    /// </summary>
    [Table(Name = "dbo.tw_FeedbackProvider")]
    public partial class tw_FeedbackProvider : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One empty-named args instance serves every changing event, because the tracker needs
        /// only to know that the row is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _FeedbackProviderID;
        private Guid _FeedbackReceiverID;
        private Guid _StudentID;
        private string _Feedback;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        private EntityRef<tw_FeedbackReceiver> _tw_FeedbackReceiver;
        private EntityRef<tw_Student> _tw_Student;

        public tw_FeedbackProvider()
        {
            // Both references start unassigned, so either key may be written directly until its
            // reference is set or loaded.
            _tw_FeedbackReceiver = default(EntityRef<tw_FeedbackReceiver>);
            _tw_Student = default(EntityRef<tw_Student>);
        }

        [Column(Storage = "_FeedbackProviderID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid FeedbackProviderID
        { get { return _FeedbackProviderID; } set { if (_FeedbackProviderID != value) { SendPropertyChanging(); _FeedbackProviderID = value; SendPropertyChanged("FeedbackProviderID"); } } }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException when tw_FeedbackReceiver is already
        /// loaded or assigned, because the key would then contradict the referenced object.
        /// </summary>
        [Column(Storage = "_FeedbackReceiverID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid FeedbackReceiverID
        { get { return _FeedbackReceiverID; } set { if (_FeedbackReceiverID != value) { if (_tw_FeedbackReceiver.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _FeedbackReceiverID = value; SendPropertyChanged("FeedbackReceiverID"); } } }

        /// <summary>
        /// The same rule applies to the student key, checked against _tw_Student on its own;
        /// setting one reference does not lock the other key.
        /// </summary>
        [Column(Storage = "_StudentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid StudentID
        { get { return _StudentID; } set { if (_StudentID != value) { if (_tw_Student.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _StudentID = value; SendPropertyChanged("StudentID"); } } }

        /// <summary>
        /// Nullable text with no length limit, so a row can exist before any feedback is written.
        /// </summary>
        [Column(Storage = "_Feedback", DbType = "NVarChar(MAX)")]
        public string Feedback
        { get { return _Feedback; } set { if (_Feedback != value) { SendPropertyChanging(); _Feedback = value; SendPropertyChanged("Feedback"); } } }

        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        [Column(Storage = "_Created", DbType = "DateTime NOT NULL")]
        public DateTime Created
        { get { return _Created; } set { if (_Created != value) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier")]
        public Guid? CreatedBy
        { get { return _CreatedBy; } set { if (_CreatedBy != value) { SendPropertyChanging(); _CreatedBy = value; SendPropertyChanged("CreatedBy"); } } }

        /// <summary>
        /// Required DateTime, so it must hold a value inside SQL Server's DateTime range (from
        /// 1753) before the row is saved.
        /// </summary>
        [Column(Storage = "_Modified", DbType = "DateTime NOT NULL")]
        public DateTime Modified
        { get { return _Modified; } set { if (_Modified != value) { SendPropertyChanging(); _Modified = value; SendPropertyChanged("Modified"); } } }

        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier")]
        public Guid? ModifiedBy
        { get { return _ModifiedBy; } set { if (_ModifiedBy != value) { SendPropertyChanging(); _ModifiedBy = value; SendPropertyChanged("ModifiedBy"); } } }

        [Association(Name = "tw_FeedbackReceiver_tw_FeedbackProvider", Storage = "_tw_FeedbackReceiver", ThisKey = "FeedbackReceiverID", OtherKey = "FeedbackReceiverID", IsForeignKey = true)]
        public tw_FeedbackReceiver tw_FeedbackReceiver
        {
            get { return _tw_FeedbackReceiver.Entity; }
            set
            {
                tw_FeedbackReceiver previousValue = _tw_FeedbackReceiver.Entity;
                // Runs for a different receiver, or for any value while the reference is
                // unassigned; reassigning the same loaded receiver changes nothing and raises no
                // events.
                if (previousValue != value || _tw_FeedbackReceiver.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Entity is nulled before Remove, so if removal reenters this setter with
                    // null, previousValue is null and the reference counts as assigned, and the
                    // nested call is skipped.
                    if (previousValue != null) { _tw_FeedbackReceiver.Entity = null; previousValue.tw_FeedbackProviders.Remove(this); }
                    _tw_FeedbackReceiver.Entity = value;
                    // Writes the key field rather than FeedbackReceiverID, whose setter would now
                    // throw; assigning null leaves Guid.Empty as the key.
                    if (value != null) { value.tw_FeedbackProviders.Add(this); _FeedbackReceiverID = value.FeedbackReceiverID; }
                    else _FeedbackReceiverID = default(Guid);
                    SendPropertyChanged("tw_FeedbackReceiver");
                }
            }
        }

        [Association(Name = "tw_Student_tw_FeedbackProvider", Storage = "_tw_Student", ThisKey = "StudentID", OtherKey = "StudentID", IsForeignKey = true)]
        public tw_Student tw_Student
        {
            get { return _tw_Student.Entity; }
            set
            {
                tw_Student previousValue = _tw_Student.Entity;
                // Mirrors the receiver setter for tw_Student; a student and a receiver each hold
                // this row in their own tw_FeedbackProviders collection.
                if (previousValue != value || _tw_Student.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    if (previousValue != null) { _tw_Student.Entity = null; previousValue.tw_FeedbackProviders.Remove(this); }
                    _tw_Student.Entity = value;
                    // Moving from student S1 to S2 removes this row from S1's collection, adds it
                    // to S2's and sets StudentID to S2.StudentID without passing through the
                    // throwing StudentID setter.
                    if (value != null) { value.tw_FeedbackProviders.Add(this); _StudentID = value.StudentID; }
                    else _StudentID = default(Guid);
                    SendPropertyChanged("tw_Student");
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

        /// <summary>
        /// Carries the property's name after the new value is stored, using a new args object on
        /// each call.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
