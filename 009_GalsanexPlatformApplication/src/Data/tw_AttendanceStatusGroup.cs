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
    /// Maps to dbo.tw_AttendanceStatusGroup, the row that AttendanceStatusGroup reads and writes; one column for each
    /// DataField property of AttendanceStatusGroup.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AttendanceStatusGroup")]
    public partial class tw_AttendanceStatusGroup : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _AttendanceStatusGroupID;

        private string _Title;

        private string _Display;

        private bool _Default;

        private int _Order;

        private string _Color;

        private bool _IsArrival;

        private bool _UseWas;

        private bool _UseDays;

        private bool _ShowTime;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_AttendanceStatus> _tw_AttendanceStatus;

        public tw_AttendanceStatusGroup()
        {
            this._tw_AttendanceStatus = new EntitySet<tw_AttendanceStatus>(new Action<tw_AttendanceStatus>(this.attach_tw_AttendanceStatus), new Action<tw_AttendanceStatus>(this.detach_tw_AttendanceStatus));
        }

        [Column(Storage="_AttendanceStatusGroupID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid AttendanceStatusGroupID
        {
            get
            {
                return this._AttendanceStatusGroupID;
            }
            set
            {
                if ((this._AttendanceStatusGroupID != value))
                {
                    this.SendPropertyChanging();
                    this._AttendanceStatusGroupID = value;
                    this.SendPropertyChanged("AttendanceStatusGroupID");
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

        [Column(Storage="_Display", DbType="NVarChar(100)")]
        public string Display
        {
            get
            {
                return this._Display;
            }
            set
            {
                if ((this._Display != value))
                {
                    this.SendPropertyChanging();
                    this._Display = value;
                    this.SendPropertyChanged("Display");
                }
            }
        }

        [Column(Storage="_Default", Name="[Default]", DbType="Bit NOT NULL")]
        public bool Default
        {
            get
            {
                return this._Default;
            }
            set
            {
                if ((this._Default != value))
                {
                    this.SendPropertyChanging();
                    this._Default = value;
                    this.SendPropertyChanged("Default");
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

        [Column(Storage="_IsArrival", DbType="Bit NOT NULL")]
        public bool IsArrival
        {
            get
            {
                return this._IsArrival;
            }
            set
            {
                if ((this._IsArrival != value))
                {
                    this.SendPropertyChanging();
                    this._IsArrival = value;
                    this.SendPropertyChanged("IsArrival");
                }
            }
        }

        [Column(Storage="_UseWas", DbType="Bit NOT NULL")]
        public bool UseWas
        {
            get
            {
                return this._UseWas;
            }
            set
            {
                if ((this._UseWas != value))
                {
                    this.SendPropertyChanging();
                    this._UseWas = value;
                    this.SendPropertyChanged("UseWas");
                }
            }
        }

        [Column(Storage="_UseDays", DbType="Bit NOT NULL")]
        public bool UseDays
        {
            get
            {
                return this._UseDays;
            }
            set
            {
                if ((this._UseDays != value))
                {
                    this.SendPropertyChanging();
                    this._UseDays = value;
                    this.SendPropertyChanged("UseDays");
                }
            }
        }

        [Column(Storage="_ShowTime", DbType="Bit NOT NULL")]
        public bool ShowTime
        {
            get
            {
                return this._ShowTime;
            }
            set
            {
                if ((this._ShowTime != value))
                {
                    this.SendPropertyChanging();
                    this._ShowTime = value;
                    this.SendPropertyChanged("ShowTime");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatusGroup_tw_AttendanceStatus", Storage="_tw_AttendanceStatus", ThisKey="AttendanceStatusGroupID", OtherKey="AttendanceStatusGroupID")]
        public EntitySet<tw_AttendanceStatus> tw_AttendanceStatus
        {
            get
            {
                return this._tw_AttendanceStatus;
            }
            set
            {
                this._tw_AttendanceStatus.Assign(value);
            }
        }

        private void attach_tw_AttendanceStatus(tw_AttendanceStatus entity)
        {
            this.SendPropertyChanging();
            entity.tw_AttendanceStatusGroup = this;
        }

        private void detach_tw_AttendanceStatus(tw_AttendanceStatus entity)
        {
            this.SendPropertyChanging();
            entity.tw_AttendanceStatusGroup = null;
        }
    }
}
