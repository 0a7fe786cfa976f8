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
    /// Maps to dbo.tw_LeadStatusLog, the row that LeadStatusLog reads and writes; one column for each
    /// DataField property of LeadStatusLog.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadStatusLog")]
    public partial class tw_LeadStatusLog : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadStatusLogID;

        private System.Guid _LeadID;

        private System.Guid _LeadStatusID;

        private System.DateTime _BeginDate;

        private System.Nullable<System.DateTime> _ActivityDate;

        private System.Nullable<System.Guid> _ParentID;

        private System.Nullable<int> _ParentSystemClassID;

        private string _Notes;

        private string _Reason;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_LeadStatus> _tw_LeadStatus;

        public tw_LeadStatusLog()
        {
            this._tw_LeadStatus = default(EntityRef<tw_LeadStatus>);
        }

        [Column(Storage="_LeadStatusLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid LeadStatusLogID
        {
            get
            {
                return this._LeadStatusLogID;
            }
            set
            {
                if ((this._LeadStatusLogID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadStatusLogID = value;
                    this.SendPropertyChanged("LeadStatusLogID");
                }
            }
        }

        [Column(Storage="_LeadID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LeadID
        {
            get
            {
                return this._LeadID;
            }
            set
            {
                if ((this._LeadID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadID = value;
                    this.SendPropertyChanged("LeadID");
                }
            }
        }

        [Column(Storage="_LeadStatusID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LeadStatusID
        {
            get
            {
                return this._LeadStatusID;
            }
            set
            {
                if ((this._LeadStatusID != value))
                {
                    if (this._tw_LeadStatus.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._LeadStatusID = value;
                    this.SendPropertyChanged("LeadStatusID");
                }
            }
        }

        [Column(Storage="_BeginDate", DbType="DateTime NOT NULL")]
        public System.DateTime BeginDate
        {
            get
            {
                return this._BeginDate;
            }
            set
            {
                if ((this._BeginDate != value))
                {
                    this.SendPropertyChanging();
                    this._BeginDate = value;
                    this.SendPropertyChanged("BeginDate");
                }
            }
        }

        [Column(Storage="_ActivityDate", DbType="DateTime")]
        public System.Nullable<System.DateTime> ActivityDate
        {
            get
            {
                return this._ActivityDate;
            }
            set
            {
                if ((this._ActivityDate != value))
                {
                    this.SendPropertyChanging();
                    this._ActivityDate = value;
                    this.SendPropertyChanged("ActivityDate");
                }
            }
        }

        [Column(Storage="_ParentID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ParentID
        {
            get
            {
                return this._ParentID;
            }
            set
            {
                if ((this._ParentID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentID = value;
                    this.SendPropertyChanged("ParentID");
                }
            }
        }

        [Column(Storage="_ParentSystemClassID", DbType="Int")]
        public System.Nullable<int> ParentSystemClassID
        {
            get
            {
                return this._ParentSystemClassID;
            }
            set
            {
                if ((this._ParentSystemClassID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
                }
            }
        }

        [Column(Storage="_Notes", DbType="NVarChar(255)")]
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

        [Column(Storage="_Reason", DbType="NVarChar(255)")]
        public string Reason
        {
            get
            {
                return this._Reason;
            }
            set
            {
                if ((this._Reason != value))
                {
                    this.SendPropertyChanging();
                    this._Reason = value;
                    this.SendPropertyChanged("Reason");
                }
            }
        }

        [Column(Storage="_Active", DbType="Bit NOT NULL")]
        public bool Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                if ((this._Active != value))
                {
                    this.SendPropertyChanging();
                    this._Active = value;
                    this.SendPropertyChanged("Active");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadStatus_tw_LeadStatusLog", Storage="_tw_LeadStatus", ThisKey="LeadStatusID", OtherKey="LeadStatusID", IsForeignKey=true)]
        public tw_LeadStatus tw_LeadStatus
        {
            get
            {
                return this._tw_LeadStatus.Entity;
            }
            set
            {
                tw_LeadStatus previousValue = this._tw_LeadStatus.Entity;
                if (((previousValue != value)
                            || (this._tw_LeadStatus.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_LeadStatus.Entity = null;
                        previousValue.tw_LeadStatusLogs.Remove(this);
                    }
                    this._tw_LeadStatus.Entity = value;
                    if ((value != null))
                    {
                        value.tw_LeadStatusLogs.Add(this);
                        this._LeadStatusID = value.LeadStatusID;
                    }
                    else
                    {
                        this._LeadStatusID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_LeadStatus");
                }
            }
        }
    }
}
