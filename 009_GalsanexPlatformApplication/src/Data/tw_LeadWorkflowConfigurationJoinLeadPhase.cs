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
    /// Maps to dbo.tw_LeadWorkflowConfigurationJoinLeadPhase, the row that LeadWorkflowConfigurationJoinLeadPhase reads and writes; one column for each
    /// DataField property of LeadWorkflowConfigurationJoinLeadPhase.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadWorkflowConfigurationJoinLeadPhase")]
    public partial class tw_LeadWorkflowConfigurationJoinLeadPhase : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadWorkflowConfigurationJoinLeadPhaseID;

        private System.Guid _LeadWorkflowConfigurationID;

        private System.Guid _LeadPhaseID;

        private bool _Required;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow> _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows;

        private EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates;

        private EntityRef<tw_LeadPhase> _tw_LeadPhase;

        public tw_LeadWorkflowConfigurationJoinLeadPhase()
        {
            this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>(new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>(this.attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows), new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>(this.detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows));
            this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>(new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>(this.attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates), new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>(this.detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates));
            this._tw_LeadPhase = default(EntityRef<tw_LeadPhase>);
        }

        [Column(Storage="_LeadWorkflowConfigurationJoinLeadPhaseID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
                    this.SendPropertyChanging();
                    this._LeadWorkflowConfigurationJoinLeadPhaseID = value;
                    this.SendPropertyChanged("LeadWorkflowConfigurationJoinLeadPhaseID");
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

        [Column(Storage="_Required", DbType="Bit NOT NULL")]
        public bool Required
        {
            get
            {
                return this._Required;
            }
            set
            {
                if ((this._Required != value))
                {
                    this.SendPropertyChanging();
                    this._Required = value;
                    this.SendPropertyChanged("Required");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadWorkflowConfigurationJoinLeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow", Storage="_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows", ThisKey="LeadWorkflowConfigurationJoinLeadPhaseID", OtherKey="LeadWorkflowConfigurationJoinLeadPhaseID")]
        public EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow> tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows
        {
            get
            {
                return this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows;
            }
            set
            {
                this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadWorkflowConfigurationJoinLeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate", Storage="_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates", ThisKey="LeadWorkflowConfigurationJoinLeadPhaseID", OtherKey="LeadWorkflowConfigurationJoinLeadPhaseID")]
        public EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates
        {
            get
            {
                return this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates;
            }
            set
            {
                this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhase", Storage="_tw_LeadPhase", ThisKey="LeadPhaseID", OtherKey="LeadPhaseID", IsForeignKey=true)]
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
                        previousValue.tw_LeadWorkflowConfigurationJoinLeadPhases.Remove(this);
                    }
                    this._tw_LeadPhase.Entity = value;
                    if ((value != null))
                    {
                        value.tw_LeadWorkflowConfigurationJoinLeadPhases.Add(this);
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

        private void attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadWorkflowConfigurationJoinLeadPhase = this;
        }

        private void detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadWorkflowConfigurationJoinLeadPhase = null;
        }

        private void attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadWorkflowConfigurationJoinLeadPhase = this;
        }

        private void detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadWorkflowConfigurationJoinLeadPhase = null;
        }
    }
}
