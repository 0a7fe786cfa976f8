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
    /// Maps to dbo.tw_WorkflowState, the row that WorkflowState reads and writes; one column for each
    /// DataField property of WorkflowState.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_WorkflowState")]
    public partial class tw_WorkflowState : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _WorkflowStateID;

        private System.Guid _WorkflowID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _Title;

        private string _StartedDateTime;

        private System.Guid _StartedBy;

        private string _CompletedDateTime;

        private System.Nullable<System.Guid> _CompletedBy;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Workflow> _tw_Workflow;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_WorkflowState()
        {
            this._tw_Workflow = default(EntityRef<tw_Workflow>);
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_WorkflowStateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid WorkflowStateID
        {
            get
            {
                return this._WorkflowStateID;
            }
            set
            {
                if ((this._WorkflowStateID != value))
                {
                    this.SendPropertyChanging();
                    this._WorkflowStateID = value;
                    this.SendPropertyChanged("WorkflowStateID");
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

        [Column(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ParentID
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

        [Column(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
        public int ParentSystemClassID
        {
            get
            {
                return this._ParentSystemClassID;
            }
            set
            {
                if ((this._ParentSystemClassID != value))
                {
                    if (this._tw_SystemClass.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(100)")]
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

        [Column(Storage="_StartedDateTime", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string StartedDateTime
        {
            get
            {
                return this._StartedDateTime;
            }
            set
            {
                if ((this._StartedDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._StartedDateTime = value;
                    this.SendPropertyChanged("StartedDateTime");
                }
            }
        }

        [Column(Storage="_StartedBy", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid StartedBy
        {
            get
            {
                return this._StartedBy;
            }
            set
            {
                if ((this._StartedBy != value))
                {
                    this.SendPropertyChanging();
                    this._StartedBy = value;
                    this.SendPropertyChanged("StartedBy");
                }
            }
        }

        [Column(Storage="_CompletedDateTime", DbType="NVarChar(MAX)")]
        public string CompletedDateTime
        {
            get
            {
                return this._CompletedDateTime;
            }
            set
            {
                if ((this._CompletedDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._CompletedDateTime = value;
                    this.SendPropertyChanged("CompletedDateTime");
                }
            }
        }

        [Column(Storage="_CompletedBy", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> CompletedBy
        {
            get
            {
                return this._CompletedBy;
            }
            set
            {
                if ((this._CompletedBy != value))
                {
                    this.SendPropertyChanging();
                    this._CompletedBy = value;
                    this.SendPropertyChanged("CompletedBy");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Workflow_tw_WorkflowState", Storage="_tw_Workflow", ThisKey="WorkflowID", OtherKey="WorkflowID", IsForeignKey=true)]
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
                        previousValue.tw_WorkflowStates.Remove(this);
                    }
                    this._tw_Workflow.Entity = value;
                    if ((value != null))
                    {
                        value.tw_WorkflowStates.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_WorkflowState", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
        public tw_SystemClass tw_SystemClass
        {
            get
            {
                return this._tw_SystemClass.Entity;
            }
            set
            {
                tw_SystemClass previousValue = this._tw_SystemClass.Entity;
                if (((previousValue != value)
                            || (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_SystemClass.Entity = null;
                        previousValue.tw_WorkflowStates.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_WorkflowStates.Add(this);
                        this._ParentSystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        this._ParentSystemClassID = default(int);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }
    }
}
