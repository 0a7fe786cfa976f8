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
    /// Maps to dbo.tw_Event, the row that Event reads and writes; one column for each
    /// DataField property of Event.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Event")]
    public partial class tw_Event : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _EventID;

        private System.Nullable<System.Guid> _ParentID;

        private System.Nullable<int> _ParentSystemClassID;

        private string _Title;

        private string _Description;

        private bool _IsClosing;

        private System.Nullable<System.Guid> _TemplateID;

        private System.Nullable<System.Guid> _ContentID;

        private string _Link;

        private bool _ObserveClosings;

        private bool _Active;

        private System.Nullable<System.Guid> _ModifiedBy;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private EntitySet<tw_ResourceJoinEvent> _tw_ResourceJoinEvents;

        private EntitySet<tw_CalendarJoinEvent> _tw_CalendarJoinEvents;

        private EntityRef<tw_Template> _tw_Template;

        public tw_Event()
        {
            this._tw_ResourceJoinEvents = new EntitySet<tw_ResourceJoinEvent>(new Action<tw_ResourceJoinEvent>(this.attach_tw_ResourceJoinEvents), new Action<tw_ResourceJoinEvent>(this.detach_tw_ResourceJoinEvents));
            this._tw_CalendarJoinEvents = new EntitySet<tw_CalendarJoinEvent>(new Action<tw_CalendarJoinEvent>(this.attach_tw_CalendarJoinEvents), new Action<tw_CalendarJoinEvent>(this.detach_tw_CalendarJoinEvents));
            this._tw_Template = default(EntityRef<tw_Template>);
        }

        [Column(Storage="_EventID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid EventID
        {
            get
            {
                return this._EventID;
            }
            set
            {
                if ((this._EventID != value))
                {
                    this.SendPropertyChanging();
                    this._EventID = value;
                    this.SendPropertyChanged("EventID");
                }
            }
        }

        [Column(Storage="_ParentID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ParentID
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

        [Column(Storage="_ParentSystemClassID", DbType="Int")]
        public System.Nullable<int> ParentSystemClassID
        {
            get
            {
                return this._ParentSystemClassID;
            }
            set
            {
                if ((this._ParentSystemClassID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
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

        [Column(Storage="_IsClosing", DbType="Bit NOT NULL")]
        public bool IsClosing
        {
            get
            {
                return this._IsClosing;
            }
            set
            {
                if ((this._IsClosing != value))
                {
                    this.SendPropertyChanging();
                    this._IsClosing = value;
                    this.SendPropertyChanged("IsClosing");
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

        [Column(Storage="_Link", DbType="NVarChar(MAX)")]
        public string Link
        {
            get
            {
                return this._Link;
            }
            set
            {
                if ((this._Link != value))
                {
                    this.SendPropertyChanging();
                    this._Link = value;
                    this.SendPropertyChanged("Link");
                }
            }
        }

        [Column(Storage="_ObserveClosings", DbType="Bit NOT NULL")]
        public bool ObserveClosings
        {
            get
            {
                return this._ObserveClosings;
            }
            set
            {
                if ((this._ObserveClosings != value))
                {
                    this.SendPropertyChanging();
                    this._ObserveClosings = value;
                    this.SendPropertyChanged("ObserveClosings");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Event_tw_ResourceJoinEvent", Storage="_tw_ResourceJoinEvents", ThisKey="EventID", OtherKey="EventID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Event_tw_CalendarJoinEvent", Storage="_tw_CalendarJoinEvents", ThisKey="EventID", OtherKey="EventID")]
        public EntitySet<tw_CalendarJoinEvent> tw_CalendarJoinEvents
        {
            get
            {
                return this._tw_CalendarJoinEvents;
            }
            set
            {
                this._tw_CalendarJoinEvents.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Event", Storage="_tw_Template", ThisKey="TemplateID", OtherKey="TemplateID", IsForeignKey=true)]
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
                        previousValue.tw_Events.Remove(this);
                    }
                    this._tw_Template.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Events.Add(this);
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
            entity.tw_Event = this;
        }

        private void detach_tw_ResourceJoinEvents(tw_ResourceJoinEvent entity)
        {
            this.SendPropertyChanging();
            entity.tw_Event = null;
        }

        private void attach_tw_CalendarJoinEvents(tw_CalendarJoinEvent entity)
        {
            this.SendPropertyChanging();
            entity.tw_Event = this;
        }

        private void detach_tw_CalendarJoinEvents(tw_CalendarJoinEvent entity)
        {
            this.SendPropertyChanging();
            entity.tw_Event = null;
        }
    }
}
