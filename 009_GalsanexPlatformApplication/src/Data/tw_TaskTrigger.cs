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
    /// Maps to dbo.tw_TaskTrigger, the row that TaskTrigger reads and writes; one column for each
    /// DataField property of TaskTrigger.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TaskTrigger")]
    public partial class tw_TaskTrigger : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _TaskTriggerID;

        private System.Guid _TriggeredTaskTemplateID;

        private System.Nullable<System.Guid> _FollowupTaskTemplateID;

        private bool _TriggerOnCompletion;

        private bool _IsOptional;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_TaskTemplate> _tw_TaskTemplate;

        private EntityRef<tw_TaskTemplate> _tw_TaskTemplate1;

        public tw_TaskTrigger()
        {
            this._tw_TaskTemplate = default(EntityRef<tw_TaskTemplate>);
            this._tw_TaskTemplate1 = default(EntityRef<tw_TaskTemplate>);
        }

        [Column(Storage="_TaskTriggerID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TaskTriggerID
        {
            get
            {
                return this._TaskTriggerID;
            }
            set
            {
                if ((this._TaskTriggerID != value))
                {
                    this.SendPropertyChanging();
                    this._TaskTriggerID = value;
                    this.SendPropertyChanged("TaskTriggerID");
                }
            }
        }

        [Column(Storage="_TriggeredTaskTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TriggeredTaskTemplateID
        {
            get
            {
                return this._TriggeredTaskTemplateID;
            }
            set
            {
                if ((this._TriggeredTaskTemplateID != value))
                {
                    if (this._tw_TaskTemplate.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TriggeredTaskTemplateID = value;
                    this.SendPropertyChanged("TriggeredTaskTemplateID");
                }
            }
        }

        [Column(Storage="_FollowupTaskTemplateID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> FollowupTaskTemplateID
        {
            get
            {
                return this._FollowupTaskTemplateID;
            }
            set
            {
                if ((this._FollowupTaskTemplateID != value))
                {
                    if (this._tw_TaskTemplate1.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FollowupTaskTemplateID = value;
                    this.SendPropertyChanged("FollowupTaskTemplateID");
                }
            }
        }

        [Column(Storage="_TriggerOnCompletion", DbType="Bit NOT NULL")]
        public bool TriggerOnCompletion
        {
            get
            {
                return this._TriggerOnCompletion;
            }
            set
            {
                if ((this._TriggerOnCompletion != value))
                {
                    this.SendPropertyChanging();
                    this._TriggerOnCompletion = value;
                    this.SendPropertyChanged("TriggerOnCompletion");
                }
            }
        }

        [Column(Storage="_IsOptional", DbType="Bit NOT NULL")]
        public bool IsOptional
        {
            get
            {
                return this._IsOptional;
            }
            set
            {
                if ((this._IsOptional != value))
                {
                    this.SendPropertyChanging();
                    this._IsOptional = value;
                    this.SendPropertyChanged("IsOptional");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_TaskTrigger", Storage="_tw_TaskTemplate", ThisKey="TriggeredTaskTemplateID", OtherKey="TaskTemplateID", IsForeignKey=true)]
        public tw_TaskTemplate tw_TaskTemplate
        {
            get
            {
                return this._tw_TaskTemplate.Entity;
            }
            set
            {
                tw_TaskTemplate previousValue = this._tw_TaskTemplate.Entity;
                if (((previousValue != value)
                            || (this._tw_TaskTemplate.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_TaskTemplate.Entity = null;
                        previousValue.tw_TaskTriggers.Remove(this);
                    }
                    this._tw_TaskTemplate.Entity = value;
                    if ((value != null))
                    {
                        value.tw_TaskTriggers.Add(this);
                        this._TriggeredTaskTemplateID = value.TaskTemplateID;
                    }
                    else
                    {
                        this._TriggeredTaskTemplateID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_TaskTemplate");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_TaskTrigger1", Storage="_tw_TaskTemplate1", ThisKey="FollowupTaskTemplateID", OtherKey="TaskTemplateID", IsForeignKey=true)]
        public tw_TaskTemplate tw_TaskTemplate1
        {
            get
            {
                return this._tw_TaskTemplate1.Entity;
            }
            set
            {
                tw_TaskTemplate previousValue = this._tw_TaskTemplate1.Entity;
                if (((previousValue != value)
                            || (this._tw_TaskTemplate1.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_TaskTemplate1.Entity = null;
                        previousValue.tw_TaskTriggers1.Remove(this);
                    }
                    this._tw_TaskTemplate1.Entity = value;
                    if ((value != null))
                    {
                        value.tw_TaskTriggers1.Add(this);
                        this._FollowupTaskTemplateID = value.TaskTemplateID;
                    }
                    else
                    {
                        this._FollowupTaskTemplateID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_TaskTemplate1");
                }
            }
        }
    }
}
