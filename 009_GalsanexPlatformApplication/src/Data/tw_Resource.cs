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
    /// Maps to dbo.tw_Resource, the row that Resource reads and writes; one column for each
    /// DataField property of Resource.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Resource")]
    public partial class tw_Resource : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ResourceID;

        private System.Guid _ResourceTypeID;

        private System.Nullable<System.Guid> _ContentID;

        private System.Nullable<System.Guid> _TemplateID;

        private string _Title;

        private string _Description;

        private int _DefaultSetupTime;

        private int _DefaultTeardownTime;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ResourceJoinEvent> _tw_ResourceJoinEvents;

        private EntitySet<tw_ResourceJoinOccurrence> _tw_ResourceJoinOccurrences;

        private EntityRef<tw_Template> _tw_Template;

        public tw_Resource()
        {
            this._tw_ResourceJoinEvents = new EntitySet<tw_ResourceJoinEvent>(new Action<tw_ResourceJoinEvent>(this.attach_tw_ResourceJoinEvents), new Action<tw_ResourceJoinEvent>(this.detach_tw_ResourceJoinEvents));
            this._tw_ResourceJoinOccurrences = new EntitySet<tw_ResourceJoinOccurrence>(new Action<tw_ResourceJoinOccurrence>(this.attach_tw_ResourceJoinOccurrences), new Action<tw_ResourceJoinOccurrence>(this.detach_tw_ResourceJoinOccurrences));
            this._tw_Template = default(EntityRef<tw_Template>);
        }

        [Column(Storage="_ResourceID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ResourceID
        {
            get
            {
                return this._ResourceID;
            }
            set
            {
                if ((this._ResourceID != value))
                {
                    this.SendPropertyChanging();
                    this._ResourceID = value;
                    this.SendPropertyChanged("ResourceID");
                }
            }
        }

        [Column(Storage="_ResourceTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ResourceTypeID
        {
            get
            {
                return this._ResourceTypeID;
            }
            set
            {
                if ((this._ResourceTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._ResourceTypeID = value;
                    this.SendPropertyChanged("ResourceTypeID");
                }
            }
        }

        [Column(Storage="_ContentID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ContentID
        {
            get
            {
                return this._ContentID;
            }
            set
            {
                if ((this._ContentID != value))
                {
                    this.SendPropertyChanging();
                    this._ContentID = value;
                    this.SendPropertyChanged("ContentID");
                }
            }
        }

        [Column(Storage="_TemplateID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> TemplateID
        {
            get
            {
                return this._TemplateID;
            }
            set
            {
                if ((this._TemplateID != value))
                {
                    if (this._tw_Template.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TemplateID = value;
                    this.SendPropertyChanged("TemplateID");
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

        [Column(Storage="_Description", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_DefaultSetupTime", DbType="Int NOT NULL")]
        public int DefaultSetupTime
        {
            get
            {
                return this._DefaultSetupTime;
            }
            set
            {
                if ((this._DefaultSetupTime != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultSetupTime = value;
                    this.SendPropertyChanged("DefaultSetupTime");
                }
            }
        }

        [Column(Storage="_DefaultTeardownTime", DbType="Int NOT NULL")]
        public int DefaultTeardownTime
        {
            get
            {
                return this._DefaultTeardownTime;
            }
            set
            {
                if ((this._DefaultTeardownTime != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultTeardownTime = value;
                    this.SendPropertyChanged("DefaultTeardownTime");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Resource_tw_ResourceJoinEvent", Storage="_tw_ResourceJoinEvents", ThisKey="ResourceID", OtherKey="ResourceID")]
        public EntitySet<tw_ResourceJoinEvent> tw_ResourceJoinEvents
        {
            get
            {
                return this._tw_ResourceJoinEvents;
            }
            set
            {
                this._tw_ResourceJoinEvents.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Resource_tw_ResourceJoinOccurrence", Storage="_tw_ResourceJoinOccurrences", ThisKey="ResourceID", OtherKey="ResourceID")]
        public EntitySet<tw_ResourceJoinOccurrence> tw_ResourceJoinOccurrences
        {
            get
            {
                return this._tw_ResourceJoinOccurrences;
            }
            set
            {
                this._tw_ResourceJoinOccurrences.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Resource", Storage="_tw_Template", ThisKey="TemplateID", OtherKey="TemplateID", IsForeignKey=true)]
        public tw_Template tw_Template
        {
            get
            {
                return this._tw_Template.Entity;
            }
            set
            {
                tw_Template previousValue = this._tw_Template.Entity;
                if (((previousValue != value)
                            || (this._tw_Template.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Template.Entity = null;
                        previousValue.tw_Resources.Remove(this);
                    }
                    this._tw_Template.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Resources.Add(this);
                        this._TemplateID = value.TemplateID;
                    }
                    else
                    {
                        this._TemplateID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Template");
                }
            }
        }

        private void attach_tw_ResourceJoinEvents(tw_ResourceJoinEvent entity)
        {
            this.SendPropertyChanging();
            entity.tw_Resource = this;
        }

        private void detach_tw_ResourceJoinEvents(tw_ResourceJoinEvent entity)
        {
            this.SendPropertyChanging();
            entity.tw_Resource = null;
        }

        private void attach_tw_ResourceJoinOccurrences(tw_ResourceJoinOccurrence entity)
        {
            this.SendPropertyChanging();
            entity.tw_Resource = this;
        }

        private void detach_tw_ResourceJoinOccurrences(tw_ResourceJoinOccurrence entity)
        {
            this.SendPropertyChanging();
            entity.tw_Resource = null;
        }
    }
}
