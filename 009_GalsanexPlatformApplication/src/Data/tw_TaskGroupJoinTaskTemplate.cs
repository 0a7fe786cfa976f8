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
    /// Maps to dbo.tw_TaskGroupJoinTaskTemplate, the row that TaskGroupJoinTaskTemplate reads and writes; one column for each
    /// DataField property of TaskGroupJoinTaskTemplate.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TaskGroupJoinTaskTemplate")]
    public partial class tw_TaskGroupJoinTaskTemplate : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _TaskGroupJoinTaskTemplateID;

        private System.Guid _TaskGroupID;

        private System.Guid _TaskTemplateID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_TaskTemplate> _tw_TaskTemplate;

        public tw_TaskGroupJoinTaskTemplate()
        {
            this._tw_TaskTemplate = default(EntityRef<tw_TaskTemplate>);
        }

        [Column(Storage="_TaskGroupJoinTaskTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TaskGroupJoinTaskTemplateID
        {
            get
            {
                return this._TaskGroupJoinTaskTemplateID;
            }
            set
            {
                if ((this._TaskGroupJoinTaskTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._TaskGroupJoinTaskTemplateID = value;
                    this.SendPropertyChanged("TaskGroupJoinTaskTemplateID");
                }
            }
        }

        [Column(Storage="_TaskGroupID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TaskGroupID
        {
            get
            {
                return this._TaskGroupID;
            }
            set
            {
                if ((this._TaskGroupID != value))
                {
                    this.SendPropertyChanging();
                    this._TaskGroupID = value;
                    this.SendPropertyChanged("TaskGroupID");
                }
            }
        }

        [Column(Storage="_TaskTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TaskTemplateID
        {
            get
            {
                return this._TaskTemplateID;
            }
            set
            {
                if ((this._TaskTemplateID != value))
                {
                    if (this._tw_TaskTemplate.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TaskTemplateID = value;
                    this.SendPropertyChanged("TaskTemplateID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_TaskGroupJoinTaskTemplate", Storage="_tw_TaskTemplate", ThisKey="TaskTemplateID", OtherKey="TaskTemplateID", IsForeignKey=true)]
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
                        previousValue.tw_TaskGroupJoinTaskTemplates.Remove(this);
                    }
                    this._tw_TaskTemplate.Entity = value;
                    if ((value != null))
                    {
                        value.tw_TaskGroupJoinTaskTemplates.Add(this);
                        this._TaskTemplateID = value.TaskTemplateID;
                    }
                    else
                    {
                        this._TaskTemplateID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_TaskTemplate");
                }
            }
        }
    }
}
