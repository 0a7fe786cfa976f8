using System;

namespace Galsanex.Platform.Application.Data
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

    /// <summary>
    /// Maps to dbo.tw_CollegeAdmissionExam, the row that CollegeAdmissionExam reads and writes; one column for each
    /// DataField property of CollegeAdmissionExam.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CollegeAdmissionExam")]
    public partial class tw_CollegeAdmissionExam : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region PropertyChanged and PropertyChanging events

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void SendPropertyChanging()
        {
            PropertyChangingEventHandler h = PropertyChanging;
            if ((h != null))
                h(this, emptyChangingEventArgs);
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler h = PropertyChanged;

            if ((h != null))
                h(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private System.Guid _CollegeAdmissionExamID;

        private System.Guid _StudentID;

        private string _TestName;

        private string _SubTestName;

        private string _TestDate;

        private string _Score;

        private string _Note;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Student> _tw_Student;

        public tw_CollegeAdmissionExam()
        {
            this._tw_Student = default(EntityRef<tw_Student>);
        }

        [Column(Storage="_CollegeAdmissionExamID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid CollegeAdmissionExamID
        {
            get
            {
                return this._CollegeAdmissionExamID;
            }
            set
            {
                if ((this._CollegeAdmissionExamID != value))
                {
                    this.SendPropertyChanging();
                    this._CollegeAdmissionExamID = value;
                    this.SendPropertyChanged("CollegeAdmissionExamID");
                }
            }
        }

        [Column(Storage="_StudentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid StudentID
        {
            get
            {
                return this._StudentID;
            }
            set
            {
                if ((this._StudentID != value))
                {
                    if (this._tw_Student.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._StudentID = value;
                    this.SendPropertyChanged("StudentID");
                }
            }
        }

        [Column(Storage="_TestName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string TestName
        {
            get
            {
                return this._TestName;
            }
            set
            {
                if ((this._TestName != value))
                {
                    this.SendPropertyChanging();
                    this._TestName = value;
                    this.SendPropertyChanged("TestName");
                }
            }
        }

        [Column(Storage="_SubTestName", DbType="NVarChar(100)")]
        public string SubTestName
        {
            get
            {
                return this._SubTestName;
            }
            set
            {
                if ((this._SubTestName != value))
                {
                    this.SendPropertyChanging();
                    this._SubTestName = value;
                    this.SendPropertyChanged("SubTestName");
                }
            }
        }

        [Column(Storage="_TestDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string TestDate
        {
            get
            {
                return this._TestDate;
            }
            set
            {
                if ((this._TestDate != value))
                {
                    this.SendPropertyChanging();
                    this._TestDate = value;
                    this.SendPropertyChanged("TestDate");
                }
            }
        }

        [Column(Storage="_Score", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Score
        {
            get
            {
                return this._Score;
            }
            set
            {
                if ((this._Score != value))
                {
                    this.SendPropertyChanging();
                    this._Score = value;
                    this.SendPropertyChanged("Score");
                }
            }
        }

        [Column(Storage="_Note", DbType="NVarChar(100)")]
        public string Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                if ((this._Note != value))
                {
                    this.SendPropertyChanging();
                    this._Note = value;
                    this.SendPropertyChanged("Note");
                }
            }
        }

        [Column(Storage="_Created", DbType="DateTime NOT NULL")]
        public System.DateTime Created
        {
            get
            {
                return this._Created;
            }
            set
            {
                if ((this._Created != value))
                {
                    this.SendPropertyChanging();
                    this._Created = value;
                    this.SendPropertyChanged("Created");
                }
            }
        }

        [Column(Storage="_CreatedBy", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> CreatedBy
        {
            get
            {
                return this._CreatedBy;
            }
            set
            {
                if ((this._CreatedBy != value))
                {
                    this.SendPropertyChanging();
                    this._CreatedBy = value;
                    this.SendPropertyChanged("CreatedBy");
                }
            }
        }

        [Column(Storage="_Modified", DbType="DateTime NOT NULL")]
        public System.DateTime Modified
        {
            get
            {
                return this._Modified;
            }
            set
            {
                if ((this._Modified != value))
                {
                    this.SendPropertyChanging();
                    this._Modified = value;
                    this.SendPropertyChanged("Modified");
                }
            }
        }

        [Column(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ModifiedBy
        {
            get
            {
                return this._ModifiedBy;
            }
            set
            {
                if ((this._ModifiedBy != value))
                {
                    this.SendPropertyChanging();
                    this._ModifiedBy = value;
                    this.SendPropertyChanged("ModifiedBy");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Student_tw_CollegeAdmissionExam", Storage="_tw_Student", ThisKey="StudentID", OtherKey="StudentID", IsForeignKey=true)]
        public tw_Student tw_Student
        {
            get
            {
                return this._tw_Student.Entity;
            }
            set
            {
                tw_Student previousValue = this._tw_Student.Entity;
                if (((previousValue != value)
                            || (this._tw_Student.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Student.Entity = null;
                        previousValue.tw_CollegeAdmissionExams.Remove(this);
                    }
                    this._tw_Student.Entity = value;
                    if ((value != null))
                    {
                        value.tw_CollegeAdmissionExams.Add(this);
                        this._StudentID = value.StudentID;
                    }
                    else
                    {
                        this._StudentID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Student");
                }
            }
        }
    }
}
