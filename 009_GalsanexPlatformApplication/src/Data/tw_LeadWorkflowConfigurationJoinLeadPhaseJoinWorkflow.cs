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
    /// Maps to dbo.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, the row that LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow reads and writes; one column for each
    /// DataField property of LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow")]
    public partial class tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID;

        private System.Guid _LeadWorkflowConfigurationJoinLeadPhaseID;

        private System.Guid _WorkflowID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Workflow> _tw_Workflow;

        private EntityRef<tw_LeadWorkflowConfigurationJoinLeadPhase> _tw_LeadWorkflowConfigurationJoinLeadPhase;

        public tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow()
        {
            this._tw_Workflow = default(EntityRef<tw_Workflow>);
            this._tw_LeadWorkflowConfigurationJoinLeadPhase = default(EntityRef<tw_LeadWorkflowConfigurationJoinLeadPhase>);
        }

        [Column(Storage="_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID
        {
            get
            {
                return this._LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID;
            }
            set
            {
                if ((this._LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID = value;
                    this.SendPropertyChanged("LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID");
                }
            }
        }

        [Column(Storage="_LeadWorkflowConfigurationJoinLeadPhaseID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LeadWorkflowConfigurationJoinLeadPhaseID
        {
            get
            {
                return this._LeadWorkflowConfigurationJoinLeadPhaseID;
            }
            set
            {
                if ((this._LeadWorkflowConfigurationJoinLeadPhaseID != value))
                {
                    if (this._tw_LeadWorkflowConfigurationJoinLeadPhase.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._LeadWorkflowConfigurationJoinLeadPhaseID = value;
                    this.SendPropertyChanged("LeadWorkflowConfigurationJoinLeadPhaseID");
                }
            }
        }

        [Column(Storage="_WorkflowID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid WorkflowID
        {
            get
            {
                return this._WorkflowID;
            }
            set
            {
                if ((this._WorkflowID != value))
                {
                    if (this._tw_Workflow.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._WorkflowID = value;
                    this.SendPropertyChanged("WorkflowID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow", Storage="_tw_Workflow", ThisKey="WorkflowID", OtherKey="WorkflowID", IsForeignKey=true)]
        public tw_Workflow tw_Workflow
        {
            get
            {
                return this._tw_Workflow.Entity;
            }
            set
            {
                tw_Workflow previousValue = this._tw_Workflow.Entity;
                if (((previousValue != value)
                            || (this._tw_Workflow.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Workflow.Entity = null;
                        previousValue.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Remove(this);
                    }
                    this._tw_Workflow.Entity = value;
                    if ((value != null))
                    {
                        value.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Add(this);
                        this._WorkflowID = value.WorkflowID;
                    }
                    else
                    {
                        this._WorkflowID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Workflow");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadWorkflowConfigurationJoinLeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow", Storage="_tw_LeadWorkflowConfigurationJoinLeadPhase", ThisKey="LeadWorkflowConfigurationJoinLeadPhaseID", OtherKey="LeadWorkflowConfigurationJoinLeadPhaseID", IsForeignKey=true)]
        public tw_LeadWorkflowConfigurationJoinLeadPhase tw_LeadWorkflowConfigurationJoinLeadPhase
        {
            get
            {
                return this._tw_LeadWorkflowConfigurationJoinLeadPhase.Entity;
            }
            set
            {
                tw_LeadWorkflowConfigurationJoinLeadPhase previousValue = this._tw_LeadWorkflowConfigurationJoinLeadPhase.Entity;
                if (((previousValue != value)
                            || (this._tw_LeadWorkflowConfigurationJoinLeadPhase.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_LeadWorkflowConfigurationJoinLeadPhase.Entity = null;
                        previousValue.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Remove(this);
                    }
                    this._tw_LeadWorkflowConfigurationJoinLeadPhase.Entity = value;
                    if ((value != null))
                    {
                        value.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Add(this);
                        this._LeadWorkflowConfigurationJoinLeadPhaseID = value.LeadWorkflowConfigurationJoinLeadPhaseID;
                    }
                    else
                    {
                        this._LeadWorkflowConfigurationJoinLeadPhaseID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_LeadWorkflowConfigurationJoinLeadPhase");
                }
            }
        }
    }
}
