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
    /// Maps to dbo.tw_Calendar. No data object wraps this row; its columns are the ones the code
    /// reads.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Calendar")]
    public partial class tw_Calendar : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _CalendarID;

        private string _Title;

        private string _Description;

        private bool _IsPublic;

        private string _Color;

        private bool _Active;

        private int _Order;

        private bool _HideByDefault;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_CalendarJoinApplicationRoleType> _tw_CalendarJoinApplicationRoleTypes;

        private EntitySet<tw_CalendarJoinEvent> _tw_CalendarJoinEvents;

        public tw_Calendar()
        {
            this._tw_CalendarJoinApplicationRoleTypes = new EntitySet<tw_CalendarJoinApplicationRoleType>(new Action<tw_CalendarJoinApplicationRoleType>(this.attach_tw_CalendarJoinApplicationRoleTypes), new Action<tw_CalendarJoinApplicationRoleType>(this.detach_tw_CalendarJoinApplicationRoleTypes));
            this._tw_CalendarJoinEvents = new EntitySet<tw_CalendarJoinEvent>(new Action<tw_CalendarJoinEvent>(this.attach_tw_CalendarJoinEvents), new Action<tw_CalendarJoinEvent>(this.detach_tw_CalendarJoinEvents));
        }

        [Column(Storage="_CalendarID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid CalendarID
        {
            get
            {
                return this._CalendarID;
            }
            set
            {
                if ((this._CalendarID != value))
                {
                    this.SendPropertyChanging();
                    this._CalendarID = value;
                    this.SendPropertyChanged("CalendarID");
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

        [Column(Storage="_IsPublic", DbType="Bit NOT NULL")]
        public bool IsPublic
        {
            get
            {
                return this._IsPublic;
            }
            set
            {
                if ((this._IsPublic != value))
                {
                    this.SendPropertyChanging();
                    this._IsPublic = value;
                    this.SendPropertyChanged("IsPublic");
                }
            }
        }

        [Column(Storage="_Color", DbType="NVarChar(MAX)")]
        public string Color
        {
            get
            {
                return this._Color;
            }
            set
            {
                if ((this._Color != value))
                {
                    this.SendPropertyChanging();
                    this._Color = value;
                    this.SendPropertyChanged("Color");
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

        [Column(Storage="_HideByDefault", DbType="Bit NOT NULL")]
        public bool HideByDefault
        {
            get
            {
                return this._HideByDefault;
            }
            set
            {
                if ((this._HideByDefault != value))
                {
                    this.SendPropertyChanging();
                    this._HideByDefault = value;
                    this.SendPropertyChanged("HideByDefault");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Calendar_tw_CalendarJoinApplicationRoleType", Storage="_tw_CalendarJoinApplicationRoleTypes", ThisKey="CalendarID", OtherKey="CalendarID")]
        public EntitySet<tw_CalendarJoinApplicationRoleType> tw_CalendarJoinApplicationRoleTypes
        {
            get
            {
                return this._tw_CalendarJoinApplicationRoleTypes;
            }
            set
            {
                this._tw_CalendarJoinApplicationRoleTypes.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Calendar_tw_CalendarJoinEvent", Storage="_tw_CalendarJoinEvents", ThisKey="CalendarID", OtherKey="CalendarID")]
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

        private void attach_tw_CalendarJoinApplicationRoleTypes(tw_CalendarJoinApplicationRoleType entity)
        {
            this.SendPropertyChanging();
            entity.tw_Calendar = this;
        }

        private void detach_tw_CalendarJoinApplicationRoleTypes(tw_CalendarJoinApplicationRoleType entity)
        {
            this.SendPropertyChanging();
            entity.tw_Calendar = null;
        }

        private void attach_tw_CalendarJoinEvents(tw_CalendarJoinEvent entity)
        {
            this.SendPropertyChanging();
            entity.tw_Calendar = this;
        }

        private void detach_tw_CalendarJoinEvents(tw_CalendarJoinEvent entity)
        {
            this.SendPropertyChanging();
            entity.tw_Calendar = null;
        }
    }
}
