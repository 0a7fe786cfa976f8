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
    /// Maps to dbo.tw_LeadStatus, the row that LeadStatus reads and writes; one column for each
    /// DataField property of LeadStatus.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadStatus")]
    public partial class tw_LeadStatus : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadStatusID;

        private System.Guid _LeadPhaseID;

        private System.Guid _LeadStatusTypeID;

        private string _Code;

        private string _Title;

        private int _DaysTillStalled;

        private int _DaysTillFailed;

        private int _Order;

        private bool _IsMilestone;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_LeadStatusLog> _tw_LeadStatusLogs;

        private EntitySet<tw_LeadWorkflowConfigurationJoinLeadStatus> _tw_LeadWorkflowConfigurationJoinLeadStatus;

        private EntityRef<tw_LeadPhase> _tw_LeadPhase;

        private EntityRef<tw_LeadStatusType> _tw_LeadStatusType;

        public tw_LeadStatus()
        {
            this._tw_LeadStatusLogs = new EntitySet<tw_LeadStatusLog>(new Action<tw_LeadStatusLog>(this.attach_tw_LeadStatusLogs), new Action<tw_LeadStatusLog>(this.detach_tw_LeadStatusLogs));
            this._tw_LeadWorkflowConfigurationJoinLeadStatus = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadStatus>(new Action<tw_LeadWorkflowConfigurationJoinLeadStatus>(this.attach_tw_LeadWorkflowConfigurationJoinLeadStatus), new Action<tw_LeadWorkflowConfigurationJoinLeadStatus>(this.detach_tw_LeadWorkflowConfigurationJoinLeadStatus));
            this._tw_LeadPhase = default(EntityRef<tw_LeadPhase>);
            this._tw_LeadStatusType = default(EntityRef<tw_LeadStatusType>);
        }

        [Column(Storage="_LeadStatusID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
                    this.SendPropertyChanging();
                    this._LeadStatusID = value;
                    this.SendPropertyChanged("LeadStatusID");
                }
            }
        }

        [Column(Storage="_LeadPhaseID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LeadPhaseID
        {
            get
            {
                return this._LeadPhaseID;
            }
            set
            {
                if ((this._LeadPhaseID != value))
                {
                    if (this._tw_LeadPhase.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._LeadPhaseID = value;
                    this.SendPropertyChanged("LeadPhaseID");
                }
            }
        }

        [Column(Storage="_LeadStatusTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LeadStatusTypeID
        {
            get
            {
                return this._LeadStatusTypeID;
            }
            set
            {
                if ((this._LeadStatusTypeID != value))
                {
                    if (this._tw_LeadStatusType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._LeadStatusTypeID = value;
                    this.SendPropertyChanged("LeadStatusTypeID");
                }
            }
        }

        [Column(Storage="_Code", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                if ((this._Code != value))
                {
                    this.SendPropertyChanging();
                    this._Code = value;
                    this.SendPropertyChanged("Code");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if ((this._Title != value))
                {
                    this.SendPropertyChanging();
                    this._Title = value;
                    this.SendPropertyChanged("Title");
                }
            }
        }

        [Column(Storage="_DaysTillStalled", DbType="Int NOT NULL")]
        public int DaysTillStalled
        {
            get
            {
                return this._DaysTillStalled;
            }
            set
            {
                if ((this._DaysTillStalled != value))
                {
                    this.SendPropertyChanging();
                    this._DaysTillStalled = value;
                    this.SendPropertyChanged("DaysTillStalled");
                }
            }
        }

        [Column(Storage="_DaysTillFailed", DbType="Int NOT NULL")]
        public int DaysTillFailed
        {
            get
            {
                return this._DaysTillFailed;
            }
            set
            {
                if ((this._DaysTillFailed != value))
                {
                    this.SendPropertyChanging();
                    this._DaysTillFailed = value;
                    this.SendPropertyChanged("DaysTillFailed");
                }
            }
        }

        [Column(Storage="_Order", Name="[Order]", DbType="Int NOT NULL")]
        public int Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                if ((this._Order != value))
                {
                    this.SendPropertyChanging();
                    this._Order = value;
                    this.SendPropertyChanged("Order");
                }
            }
        }

        [Column(Storage="_IsMilestone", DbType="Bit NOT NULL")]
        public bool IsMilestone
        {
            get
            {
                return this._IsMilestone;
            }
            set
            {
                if ((this._IsMilestone != value))
                {
                    this.SendPropertyChanging();
                    this._IsMilestone = value;
                    this.SendPropertyChanged("IsMilestone");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadStatus_tw_LeadStatusLog", Storage="_tw_LeadStatusLogs", ThisKey="LeadStatusID", OtherKey="LeadStatusID")]
        public EntitySet<tw_LeadStatusLog> tw_LeadStatusLogs
        {
            get
            {
                return this._tw_LeadStatusLogs;
            }
            set
            {
                this._tw_LeadStatusLogs.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadStatus_tw_LeadWorkflowConfigurationJoinLeadStatus", Storage="_tw_LeadWorkflowConfigurationJoinLeadStatus", ThisKey="LeadStatusID", OtherKey="LeadStatusID")]
        public EntitySet<tw_LeadWorkflowConfigurationJoinLeadStatus> tw_LeadWorkflowConfigurationJoinLeadStatus
        {
            get
            {
                return this._tw_LeadWorkflowConfigurationJoinLeadStatus;
            }
            set
            {
                this._tw_LeadWorkflowConfigurationJoinLeadStatus.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadPhase_tw_LeadStatus", Storage="_tw_LeadPhase", ThisKey="LeadPhaseID", OtherKey="LeadPhaseID", IsForeignKey=true)]
        public tw_LeadPhase tw_LeadPhase
        {
            get
            {
                return this._tw_LeadPhase.Entity;
            }
            set
            {
                tw_LeadPhase previousValue = this._tw_LeadPhase.Entity;
                if (((previousValue != value)
                            || (this._tw_LeadPhase.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_LeadPhase.Entity = null;
                        previousValue.tw_LeadStatus.Remove(this);
                    }
                    this._tw_LeadPhase.Entity = value;
                    if ((value != null))
                    {
                        value.tw_LeadStatus.Add(this);
                        this._LeadPhaseID = value.LeadPhaseID;
                    }
                    else
                    {
                        this._LeadPhaseID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_LeadPhase");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadStatusType_tw_LeadStatus", Storage="_tw_LeadStatusType", ThisKey="LeadStatusTypeID", OtherKey="LeadStatusTypeID", IsForeignKey=true)]
        public tw_LeadStatusType tw_LeadStatusType
        {
            get
            {
                return this._tw_LeadStatusType.Entity;
            }
            set
            {
                tw_LeadStatusType previousValue = this._tw_LeadStatusType.Entity;
                if (((previousValue != value)
                            || (this._tw_LeadStatusType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_LeadStatusType.Entity = null;
                        previousValue.tw_LeadStatus.Remove(this);
                    }
                    this._tw_LeadStatusType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_LeadStatus.Add(this);
                        this._LeadStatusTypeID = value.LeadStatusTypeID;
                    }
                    else
                    {
                        this._LeadStatusTypeID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_LeadStatusType");
                }
            }
        }

        private void attach_tw_LeadStatusLogs(tw_LeadStatusLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadStatus = this;
        }

        private void detach_tw_LeadStatusLogs(tw_LeadStatusLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadStatus = null;
        }

        private void attach_tw_LeadWorkflowConfigurationJoinLeadStatus(tw_LeadWorkflowConfigurationJoinLeadStatus entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadStatus = this;
        }

        private void detach_tw_LeadWorkflowConfigurationJoinLeadStatus(tw_LeadWorkflowConfigurationJoinLeadStatus entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadStatus = null;
        }
    }
}
