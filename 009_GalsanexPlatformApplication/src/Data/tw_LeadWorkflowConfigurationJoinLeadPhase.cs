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

        public tw_LeadWorkflowConfigurationJoinLeadPhase()
        {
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
    }
}
