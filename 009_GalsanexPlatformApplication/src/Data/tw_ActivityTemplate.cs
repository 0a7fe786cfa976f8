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
    /// Maps to dbo.tw_ActivityTemplate, the row that ActivityTemplate reads and writes; one column for each
    /// DataField property of ActivityTemplate.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ActivityTemplate")]
    public partial class tw_ActivityTemplate : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ActivityTemplateID;

        private System.Guid _ActivityTypeID;

        private System.Nullable<System.Guid> _SupervisorPersonID;

        private string _Title;

        private string _Description;

        private string _Instructions;

        private int _DefaultBlockSizeInMinutes;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Activity> _tw_Activities;

        private EntityRef<tw_Person> _tw_Person;

        public tw_ActivityTemplate()
        {
            this._tw_Activities = new EntitySet<tw_Activity>(new Action<tw_Activity>(this.attach_tw_Activities), new Action<tw_Activity>(this.detach_tw_Activities));
            this._tw_Person = default(EntityRef<tw_Person>);
        }

        [Column(Storage="_ActivityTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ActivityTemplateID
        {
            get
            {
                return this._ActivityTemplateID;
            }
            set
            {
                if ((this._ActivityTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._ActivityTemplateID = value;
                    this.SendPropertyChanged("ActivityTemplateID");
                }
            }
        }

        [Column(Storage="_ActivityTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ActivityTypeID
        {
            get
            {
                return this._ActivityTypeID;
            }
            set
            {
                if ((this._ActivityTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._ActivityTypeID = value;
                    this.SendPropertyChanged("ActivityTypeID");
                }
            }
        }

        [Column(Storage="_SupervisorPersonID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> SupervisorPersonID
        {
            get
            {
                return this._SupervisorPersonID;
            }
            set
            {
                if ((this._SupervisorPersonID != value))
                {
                    if (this._tw_Person.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._SupervisorPersonID = value;
                    this.SendPropertyChanged("SupervisorPersonID");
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

        [Column(Storage="_Description", DbType="NVarChar(1000)")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        [Column(Storage="_Instructions", DbType="NVarChar(MAX)")]
        public string Instructions
        {
            get
            {
                return this._Instructions;
            }
            set
            {
                if ((this._Instructions != value))
                {
                    this.SendPropertyChanging();
                    this._Instructions = value;
                    this.SendPropertyChanged("Instructions");
                }
            }
        }

        [Column(Storage="_DefaultBlockSizeInMinutes", DbType="Int NOT NULL")]
        public int DefaultBlockSizeInMinutes
        {
            get
            {
                return this._DefaultBlockSizeInMinutes;
            }
            set
            {
                if ((this._DefaultBlockSizeInMinutes != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultBlockSizeInMinutes = value;
                    this.SendPropertyChanged("DefaultBlockSizeInMinutes");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ActivityTemplate_tw_Activity", Storage="_tw_Activities", ThisKey="ActivityTemplateID", OtherKey="ActivityTemplateID")]
        public EntitySet<tw_Activity> tw_Activities
        {
            get
            {
                return this._tw_Activities;
            }
            set
            {
                this._tw_Activities.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_ActivityTemplate", Storage="_tw_Person", ThisKey="SupervisorPersonID", OtherKey="PersonID", IsForeignKey=true)]
        public tw_Person tw_Person
        {
            get
            {
                return this._tw_Person.Entity;
            }
            set
            {
                tw_Person previousValue = this._tw_Person.Entity;
                if (((previousValue != value)
                            || (this._tw_Person.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Person.Entity = null;
                        previousValue.tw_ActivityTemplates.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ActivityTemplates.Add(this);
                        this._SupervisorPersonID = value.PersonID;
                    }
                    else
                    {
                        this._SupervisorPersonID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Person");
                }
            }
        }

        private void attach_tw_Activities(tw_Activity entity)
        {
            this.SendPropertyChanging();
            entity.tw_ActivityTemplate = this;
        }

        private void detach_tw_Activities(tw_Activity entity)
        {
            this.SendPropertyChanging();
            entity.tw_ActivityTemplate = null;
        }
    }
}
