/*
 * Maps one snippet row for LINQ to SQL: a required unique code, required HTML text and an active
 * flag. It also owns five sets of extended care sessions, each with its own attach and detach
 * callbacks and its own back-reference property on the session. Each set is keyed on the session's
 * SignupInstructionsSnippetID, CancellationInstructionsSnippetID or DescriptionSnippetID column.
 * Scalar setters raise PropertyChanging and PropertyChanged only when the stored value really
 * changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_Snippet, the row that Snippet reads and writes; one column for each
    /// DataField property of Snippet.
    /// </summary>
    [Table(Name = "dbo.tw_Snippet")]
    public partial class tw_Snippet : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One empty-name argument shared by all snippets, since SendPropertyChanging carries no
        /// property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _SnippetID;
        private string _UniqueCode;
        private string _Html;
        private bool _Active;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Unsuffixed set whose callbacks go through the session's tw_Snippet property; the
        /// numbered fields 1 to 4 pair with tw_Snippet1 to tw_Snippet4.
        /// </summary>
        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions;
        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions1;
        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions2;
        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions3;
        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions4;

        public tw_Snippet()
        {
            // Each set gets a separate callback pair, so an Add to one set updates only its
            // matching back-reference on the session.
            _tw_ExtendedCareSessions = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(attach_tw_ExtendedCareSessions), new Action<tw_ExtendedCareSession>(detach_tw_ExtendedCareSessions));
            _tw_ExtendedCareSessions1 = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(attach_tw_ExtendedCareSessions1), new Action<tw_ExtendedCareSession>(detach_tw_ExtendedCareSessions1));
            _tw_ExtendedCareSessions2 = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(attach_tw_ExtendedCareSessions2), new Action<tw_ExtendedCareSession>(detach_tw_ExtendedCareSessions2));
            _tw_ExtendedCareSessions3 = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(attach_tw_ExtendedCareSessions3), new Action<tw_ExtendedCareSession>(detach_tw_ExtendedCareSessions3));
            // All five sets are made here and never replaced, since each property setter fills its
            // set with Assign.
            _tw_ExtendedCareSessions4 = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(attach_tw_ExtendedCareSessions4), new Action<tw_ExtendedCareSession>(detach_tw_ExtendedCareSessions4));
        }

        [Column(Storage = "_SnippetID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid SnippetID
        { get { return _SnippetID; } set { if (_SnippetID != value) { SendPropertyChanging(); _SnippetID = value; SendPropertyChanged("SnippetID"); } } }

        /// <summary>
        /// Required, up to 100 characters; nothing in this class checks that the code is unique.
        /// </summary>
        [Column(Storage = "_UniqueCode", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string UniqueCode
        { get { return _UniqueCode; } set { if (_UniqueCode != value) { SendPropertyChanging(); _UniqueCode = value; SendPropertyChanged("UniqueCode"); } } }

        [Column(Storage = "_Html", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Html
        { get { return _Html; } set { if (_Html != value) { SendPropertyChanging(); _Html = value; SendPropertyChanged("Html"); } } }

        /// <summary>
        /// A new snippet has Active false, the bool default, until the setter stores true.
        /// </summary>
        [Column(Storage = "_Active", DbType = "Bit NOT NULL")]
        public bool Active
        { get { return _Active; } set { if (_Active != value) { SendPropertyChanging(); _Active = value; SendPropertyChanged("Active"); } } }

        /// <summary>
        /// Must be set before insert; DateTime's default is earlier than anything SQL datetime can
        /// hold.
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

        /// <summary>
        /// Sessions whose SignupInstructionsSnippetID equals this SnippetID; attach and detach set
        /// or clear the session's tw_Snippet.
        /// </summary>
        [Association(Name = "tw_Snippet_tw_ExtendedCareSession", Storage = "_tw_ExtendedCareSessions", ThisKey = "SnippetID", OtherKey = "SignupInstructionsSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions
        { get { return _tw_ExtendedCareSessions; } set { _tw_ExtendedCareSessions.Assign(value); } }

        /// <summary>
        /// Sessions whose CancellationInstructionsSnippetID equals this SnippetID, linked back
        /// through tw_Snippet1.
        /// </summary>
        [Association(Name = "tw_Snippet_tw_ExtendedCareSession1", Storage = "_tw_ExtendedCareSessions1", ThisKey = "SnippetID", OtherKey = "CancellationInstructionsSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions1
        { get { return _tw_ExtendedCareSessions1; } set { _tw_ExtendedCareSessions1.Assign(value); } }

        /// <summary>
        /// Sessions whose DescriptionSnippetID equals this SnippetID, linked back through
        /// tw_Snippet2.
        /// </summary>
        [Association(Name = "tw_Snippet_tw_ExtendedCareSession2", Storage = "_tw_ExtendedCareSessions2", ThisKey = "SnippetID", OtherKey = "DescriptionSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions2
        { get { return _tw_ExtendedCareSessions2; } set { _tw_ExtendedCareSessions2.Assign(value); } }

        /// <summary>
        /// Sessions whose CancellationInstructionsSnippetID equals this SnippetID; its callbacks go
        /// through tw_Snippet3.
        /// </summary>
        [Association(Name = "tw_Snippet_tw_ExtendedCareSession3", Storage = "_tw_ExtendedCareSessions3", ThisKey = "SnippetID", OtherKey = "CancellationInstructionsSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions3
        { get { return _tw_ExtendedCareSessions3; } set { _tw_ExtendedCareSessions3.Assign(value); } }

        /// <summary>
        /// Sessions whose SignupInstructionsSnippetID equals this SnippetID; its callbacks go
        /// through tw_Snippet4.
        /// </summary>
        [Association(Name = "tw_Snippet_tw_ExtendedCareSession4", Storage = "_tw_ExtendedCareSessions4", ThisKey = "SnippetID", OtherKey = "SignupInstructionsSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions4
        { get { return _tw_ExtendedCareSessions4; } set { _tw_ExtendedCareSessions4.Assign(value); } }

        /// <summary>
        /// Runs on Add to the first set: PropertyChanging is raised on the snippet, then the
        /// session's tw_Snippet is pointed here.
        /// </summary>
        private void attach_tw_ExtendedCareSessions(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet = this; }
        /// <summary>
        /// Runs on Remove from the first set and clears the session's tw_Snippet.
        /// </summary>
        private void detach_tw_ExtendedCareSessions(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet = null; }

        /// <summary>
        /// Same pattern for the second set, through tw_Snippet1.
        /// </summary>
        private void attach_tw_ExtendedCareSessions1(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet1 = this; }
        private void detach_tw_ExtendedCareSessions1(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet1 = null; }

        /// <summary>
        /// Third set, through tw_Snippet2.
        /// </summary>
        private void attach_tw_ExtendedCareSessions2(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet2 = this; }
        private void detach_tw_ExtendedCareSessions2(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet2 = null; }

        /// <summary>
        /// Fourth set, through tw_Snippet3.
        /// </summary>
        private void attach_tw_ExtendedCareSessions3(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet3 = this; }
        private void detach_tw_ExtendedCareSessions3(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet3 = null; }

        /// <summary>
        /// Fifth set, through tw_Snippet4.
        /// </summary>
        private void attach_tw_ExtendedCareSessions4(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet4 = this; }
        /// <summary>
        /// Clears tw_Snippet4 on a session removed from the fifth set.
        /// </summary>
        private void detach_tw_ExtendedCareSessions4(tw_ExtendedCareSession entity) { SendPropertyChanging(); entity.tw_Snippet4 = null; }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // With no subscriber nothing is called; otherwise handlers get the shared empty-name
            // argument.
            if ((PropertyChanging != null))
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            // Builds a new argument per call naming the property, e.g. "Html" after new markup is
            // stored.
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
