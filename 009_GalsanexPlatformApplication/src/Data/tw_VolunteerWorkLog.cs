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
    /// Maps to dbo.tw_VolunteerWorkLog, the row that VolunteerWorkLog reads and writes; one column for each
    /// DataField property of VolunteerWorkLog.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_VolunteerWorkLog")]
    public partial class tw_VolunteerWorkLog : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _VolunteerWorkLogID;

        private System.Guid _VolunteerSignupID;

        private System.Nullable<System.DateTime> _ClockedIn;

        private System.Nullable<System.DateTime> _ClockedOut;

        private int _MinutesWorked;

        private bool _WorkCompleted;

        private bool _WorkExcused;

        private bool _SupervisorApproved;

        private System.Nullable<System.Guid> _ApprovedBy;

        private string _Notes;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_VolunteerSignup> _tw_VolunteerSignup;

        public tw_VolunteerWorkLog()
        {
            this._tw_VolunteerSignup = default(EntityRef<tw_VolunteerSignup>);
        }

        [Column(Storage="_VolunteerWorkLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid VolunteerWorkLogID
        {
            get
            {
                return this._VolunteerWorkLogID;
            }
            set
            {
                if ((this._VolunteerWorkLogID != value))
                {
                    this.SendPropertyChanging();
                    this._VolunteerWorkLogID = value;
                    this.SendPropertyChanged("VolunteerWorkLogID");
                }
            }
        }

        [Column(Storage="_VolunteerSignupID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid VolunteerSignupID
        {
            get
            {
                return this._VolunteerSignupID;
            }
            set
            {
                if ((this._VolunteerSignupID != value))
                {
                    if (this._tw_VolunteerSignup.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._VolunteerSignupID = value;
                    this.SendPropertyChanged("VolunteerSignupID");
                }
            }
        }

        [Column(Storage="_ClockedIn", DbType="DateTime")]
        public System.Nullable<System.DateTime> ClockedIn
        {
            get
            {
                return this._ClockedIn;
            }
            set
            {
                if ((this._ClockedIn != value))
                {
                    this.SendPropertyChanging();
                    this._ClockedIn = value;
                    this.SendPropertyChanged("ClockedIn");
                }
            }
        }

        [Column(Storage="_ClockedOut", DbType="DateTime")]
        public System.Nullable<System.DateTime> ClockedOut
        {
            get
            {
                return this._ClockedOut;
            }
            set
            {
                if ((this._ClockedOut != value))
                {
                    this.SendPropertyChanging();
                    this._ClockedOut = value;
                    this.SendPropertyChanged("ClockedOut");
                }
            }
        }

        [Column(Storage="_MinutesWorked", DbType="Int NOT NULL")]
        public int MinutesWorked
        {
            get
            {
                return this._MinutesWorked;
            }
            set
            {
                if ((this._MinutesWorked != value))
                {
                    this.SendPropertyChanging();
                    this._MinutesWorked = value;
                    this.SendPropertyChanged("MinutesWorked");
                }
            }
        }

        [Column(Storage="_WorkCompleted", DbType="Bit NOT NULL")]
        public bool WorkCompleted
        {
            get
            {
                return this._WorkCompleted;
            }
            set
            {
                if ((this._WorkCompleted != value))
                {
                    this.SendPropertyChanging();
                    this._WorkCompleted = value;
                    this.SendPropertyChanged("WorkCompleted");
                }
            }
        }

        [Column(Storage="_WorkExcused", DbType="Bit NOT NULL")]
        public bool WorkExcused
        {
            get
            {
                return this._WorkExcused;
            }
            set
            {
                if ((this._WorkExcused != value))
                {
                    this.SendPropertyChanging();
                    this._WorkExcused = value;
                    this.SendPropertyChanged("WorkExcused");
                }
            }
        }

        [Column(Storage="_SupervisorApproved", DbType="Bit NOT NULL")]
        public bool SupervisorApproved
        {
            get
            {
                return this._SupervisorApproved;
            }
            set
            {
                if ((this._SupervisorApproved != value))
                {
                    this.SendPropertyChanging();
                    this._SupervisorApproved = value;
                    this.SendPropertyChanged("SupervisorApproved");
                }
            }
        }

        [Column(Storage="_ApprovedBy", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ApprovedBy
        {
            get
            {
                return this._ApprovedBy;
            }
            set
            {
                if ((this._ApprovedBy != value))
                {
                    this.SendPropertyChanging();
                    this._ApprovedBy = value;
                    this.SendPropertyChanged("ApprovedBy");
                }
            }
        }

        [Column(Storage="_Notes", DbType="NVarChar(1000)")]
        public string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                if ((this._Notes != value))
                {
                    this.SendPropertyChanging();
                    this._Notes = value;
                    this.SendPropertyChanged("Notes");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_VolunteerSignup_tw_VolunteerWorkLog", Storage="_tw_VolunteerSignup", ThisKey="VolunteerSignupID", OtherKey="VolunteerSignupID", IsForeignKey=true)]
        public tw_VolunteerSignup tw_VolunteerSignup
        {
            get
            {
                return this._tw_VolunteerSignup.Entity;
            }
            set
            {
                tw_VolunteerSignup previousValue = this._tw_VolunteerSignup.Entity;
                if (((previousValue != value)
                            || (this._tw_VolunteerSignup.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_VolunteerSignup.Entity = null;
                        previousValue.tw_VolunteerWorkLogs.Remove(this);
                    }
                    this._tw_VolunteerSignup.Entity = value;
                    if ((value != null))
                    {
                        value.tw_VolunteerWorkLogs.Add(this);
                        this._VolunteerSignupID = value.VolunteerSignupID;
                    }
                    else
                    {
                        this._VolunteerSignupID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_VolunteerSignup");
                }
            }
        }
    }
}
