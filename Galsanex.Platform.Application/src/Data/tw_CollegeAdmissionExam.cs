/*
 * Keeps one college admission exam result row in memory for LINQ to SQL, tied to a student by
 * StudentID. The test date and the score are held as text, not as a date or a number, so whatever
 * string is assigned is saved unchanged. Query results go straight into the private fields. Setter
 * edits raise PropertyChanging and then PropertyChanged only on a real change, which lets a
 * tracking DataContext keep the original values. The tw_Student property keeps StudentID and the
 * student's tw_CollegeAdmissionExams collection in agreement with it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to dbo.tw_CollegeAdmissionExam, the row that CollegeAdmissionExam reads and writes; one column for each
    /// DataField property of CollegeAdmissionExam.
    /// </summary>
    [Table(Name = "dbo.tw_CollegeAdmissionExam")]
    public partial class tw_CollegeAdmissionExam : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One empty-named args object, reused for every PropertyChanging raise; listeners learn
        /// only that the row is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private Guid _CollegeAdmissionExamID;
        private Guid _StudentID;
        private string _TestName;
        private string _SubTestName;
        private string _TestDate;
        private string _Score;
        private string _Note;
        private DateTime _Created;
        private Guid? _CreatedBy;
        private DateTime _Modified;
        private Guid? _ModifiedBy;
        /// <summary>
        /// Holds the student once loaded or assigned. Its HasLoadedOrAssignedValue flag is what
        /// locks StudentID against direct change.
        /// </summary>
        private EntityRef<tw_Student> _tw_Student;

        public tw_CollegeAdmissionExam()
        {
            // Starts unassigned, so StudentID can be set directly on a new row until tw_Student is
            // touched.
            _tw_Student = default(EntityRef<tw_Student>);
        }

        [Column(Storage = "_CollegeAdmissionExamID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid CollegeAdmissionExamID
        { get { return _CollegeAdmissionExamID; } set { if (_CollegeAdmissionExamID != value) { SendPropertyChanging(); _CollegeAdmissionExamID = value; SendPropertyChanged("CollegeAdmissionExamID"); } } }

        /// <summary>
        /// Example: once tw_Student has been loaded or assigned, setting StudentID to a different
        /// Guid throws ForeignKeyReferenceAlreadyHasValueException; the same Guid is a silent
        /// no-op. To move the result to another student, assign tw_Student.
        /// </summary>
        [Column(Storage = "_StudentID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid StudentID
        { get { return _StudentID; } set { if (_StudentID != value) { if (_tw_Student.HasLoadedOrAssignedValue) throw new ForeignKeyReferenceAlreadyHasValueException(); SendPropertyChanging(); _StudentID = value; SendPropertyChanged("StudentID"); } } }

        /// <summary>
        /// TestName is required and SubTestName optional, each up to 100 characters. Both limits
        /// are enforced only by the database.
        /// </summary>
        [Column(Storage = "_TestName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string TestName
        { get { return _TestName; } set { if (_TestName != value) { SendPropertyChanging(); _TestName = value; SendPropertyChanged("TestName"); } } }

        [Column(Storage = "_SubTestName", DbType = "NVarChar(100)")]
        public string SubTestName
        { get { return _SubTestName; } set { if (_SubTestName != value) { SendPropertyChanging(); _SubTestName = value; SendPropertyChanged("SubTestName"); } } }

        /// <summary>
        /// TestDate and Score are required text of up to 50 characters. The class never parses
        /// them, so a score such as "28" and text that is not a number are stored alike.
        /// </summary>
        [Column(Storage = "_TestDate", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string TestDate
        { get { return _TestDate; } set { if (_TestDate != value) { SendPropertyChanging(); _TestDate = value; SendPropertyChanged("TestDate"); } } }

        [Column(Storage = "_Score", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Score
        { get { return _Score; } set { if (_Score != value) { SendPropertyChanging(); _Score = value; SendPropertyChanged("Score"); } } }

        /// <summary>
        /// Note is optional; null saves as SQL NULL, and it is limited to 100 characters.
        /// </summary>
        [Column(Storage = "_Note", DbType = "NVarChar(100)")]
        public string Note
        { get { return _Note; } set { if (_Note != value) { SendPropertyChanging(); _Note = value; SendPropertyChanged("Note"); } } }

        /// <summary>
        /// Must be set before insert: the default of year 1 lies outside SQL Server's datetime
        /// range. Modified has the same need.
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

        [Association(Name = "tw_Student_tw_CollegeAdmissionExam", Storage = "_tw_Student", ThisKey = "StudentID", OtherKey = "StudentID", IsForeignKey = true)]
        public tw_Student tw_Student
        {
            get { return _tw_Student.Entity; }
            set
            {
                tw_Student previousValue = _tw_Student.Entity;
                // Runs on a real change, or on the first assignment to a reference that was never
                // loaded, so that even assigning null marks it as assigned.
                if (previousValue != value || _tw_Student.HasLoadedOrAssignedValue == false)
                {
                    SendPropertyChanging();
                    // Detaches on this side before removing from the old student's collection, so
                    // anything Remove sets off sees the exam as already unlinked.
                    if (previousValue != null) { _tw_Student.Entity = null; previousValue.tw_CollegeAdmissionExams.Remove(this); }
                    _tw_Student.Entity = value;
                    // Writes the key field directly, which skips the StudentID guard and raises no
                    // StudentID notice of its own. A null student resets the key to default(Guid).
                    if (value != null) { value.tw_CollegeAdmissionExams.Add(this); _StudentID = value.StudentID; }
                    else _StudentID = default(Guid);
                    SendPropertyChanged("tw_Student");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual hook that raises only when someone has subscribed.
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
