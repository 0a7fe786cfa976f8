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
    /// Maps to dbo.tw_LeadPhase. No data object wraps this row; its columns are the ones the code
    /// reads.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadPhase")]
    public partial class tw_LeadPhase : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadPhaseID;

        private string _Title;

        private string _Code;

        private int _Order;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhase> _tw_LeadWorkflowConfigurationJoinLeadPhases;

        private EntitySet<tw_LeadStatus> _tw_LeadStatus;

        public tw_LeadPhase()
        {
            this._tw_LeadWorkflowConfigurationJoinLeadPhases = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhase>(new Action<tw_LeadWorkflowConfigurationJoinLeadPhase>(this.attach_tw_LeadWorkflowConfigurationJoinLeadPhases), new Action<tw_LeadWorkflowConfigurationJoinLeadPhase>(this.detach_tw_LeadWorkflowConfigurationJoinLeadPhases));
            this._tw_LeadStatus = new EntitySet<tw_LeadStatus>(new Action<tw_LeadStatus>(this.attach_tw_LeadStatus), new Action<tw_LeadStatus>(this.detach_tw_LeadStatus));
        }

        [Column(Storage="_LeadPhaseID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
                    this.SendPropertyChanging();
                    this._LeadPhaseID = value;
                    this.SendPropertyChanged("LeadPhaseID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Code", DbType="NVarChar(MAX)")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadPhase_tw_LeadWorkflowConfigurationJoinLeadPhase", Storage="_tw_LeadWorkflowConfigurationJoinLeadPhases", ThisKey="LeadPhaseID", OtherKey="LeadPhaseID")]
        public EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhase> tw_LeadWorkflowConfigurationJoinLeadPhases
        {
            get
            {
                return this._tw_LeadWorkflowConfigurationJoinLeadPhases;
            }
            set
            {
                this._tw_LeadWorkflowConfigurationJoinLeadPhases.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadPhase_tw_LeadStatus", Storage="_tw_LeadStatus", ThisKey="LeadPhaseID", OtherKey="LeadPhaseID")]
        public EntitySet<tw_LeadStatus> tw_LeadStatus
        {
            get
            {
                return this._tw_LeadStatus;
            }
            set
            {
                this._tw_LeadStatus.Assign(value);
            }
        }

        private void attach_tw_LeadWorkflowConfigurationJoinLeadPhases(tw_LeadWorkflowConfigurationJoinLeadPhase entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadPhase = this;
        }

        private void detach_tw_LeadWorkflowConfigurationJoinLeadPhases(tw_LeadWorkflowConfigurationJoinLeadPhase entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadPhase = null;
        }

        private void attach_tw_LeadStatus(tw_LeadStatus entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadPhase = this;
        }

        private void detach_tw_LeadStatus(tw_LeadStatus entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadPhase = null;
        }
    }
}
