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
    /// Maps to dbo.tw_LeadWorkflowConfigurationJoinLeadStatus, the row that LeadWorkflowConfigurationJoinLeadStatus reads and writes; one column for each
    /// DataField property of LeadWorkflowConfigurationJoinLeadStatus.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadWorkflowConfigurationJoinLeadStatus")]
    public partial class tw_LeadWorkflowConfigurationJoinLeadStatus : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadWorkflowConfigurationJoinLeadStatusID;

        private System.Guid _LeadWorkflowConfigurationID;

        private System.Guid _LeadStatusID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_LeadStatus> _tw_LeadStatus;

        public tw_LeadWorkflowConfigurationJoinLeadStatus()
        {
            this._tw_LeadStatus = default(EntityRef<tw_LeadStatus>);
        }

        [Column(Storage="_LeadWorkflowConfigurationJoinLeadStatusID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid LeadWorkflowConfigurationJoinLeadStatusID
        {
            get
            {
                return this._LeadWorkflowConfigurationJoinLeadStatusID;
            }
            set
            {
                if ((this._LeadWorkflowConfigurationJoinLeadStatusID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadWorkflowConfigurationJoinLeadStatusID = value;
                    this.SendPropertyChanged("LeadWorkflowConfigurationJoinLeadStatusID");
                }
            }
        }

        [Column(Storage="_LeadWorkflowConfigurationID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LeadWorkflowConfigurationID
        {
            get
            {
                return this._LeadWorkflowConfigurationID;
            }
            set
            {
                if ((this._LeadWorkflowConfigurationID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadWorkflowConfigurationID = value;
                    this.SendPropertyChanged("LeadWorkflowConfigurationID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadStatus_tw_LeadWorkflowConfigurationJoinLeadStatus", Storage="_tw_LeadStatus", ThisKey="LeadStatusID", OtherKey="LeadStatusID", IsForeignKey=true)]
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
                        previousValue.tw_LeadWorkflowConfigurationJoinLeadStatus.Remove(this);
                    }
                    this._tw_LeadStatus.Entity = value;
                    if ((value != null))
                    {
                        value.tw_LeadWorkflowConfigurationJoinLeadStatus.Add(this);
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
