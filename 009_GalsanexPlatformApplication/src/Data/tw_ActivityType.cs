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
    /// Maps to dbo.tw_ActivityType, the row that ActivityType reads and writes; one column for each
    /// DataField property of ActivityType.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ActivityType")]
    public partial class tw_ActivityType : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ActivityTypeID;

        private string _Title;

        private string _Description;

        private bool _Default;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Activity> _tw_Activities;

        private EntitySet<tw_VolunteerWorkLogMisc> _tw_VolunteerWorkLogMiscs;

        public tw_ActivityType()
        {
            this._tw_Activities = new EntitySet<tw_Activity>(new Action<tw_Activity>(this.attach_tw_Activities), new Action<tw_Activity>(this.detach_tw_Activities));
            this._tw_VolunteerWorkLogMiscs = new EntitySet<tw_VolunteerWorkLogMisc>(new Action<tw_VolunteerWorkLogMisc>(this.attach_tw_VolunteerWorkLogMiscs), new Action<tw_VolunteerWorkLogMisc>(this.detach_tw_VolunteerWorkLogMiscs));
        }

        [Column(Storage="_ActivityTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ActivityType_tw_Activity", Storage="_tw_Activities", ThisKey="ActivityTypeID", OtherKey="ActivityTypeID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ActivityType_tw_VolunteerWorkLogMisc", Storage="_tw_VolunteerWorkLogMiscs", ThisKey="ActivityTypeID", OtherKey="ActivityTypeID")]
        public EntitySet<tw_VolunteerWorkLogMisc> tw_VolunteerWorkLogMiscs
        {
            get
            {
                return this._tw_VolunteerWorkLogMiscs;
            }
            set
            {
                this._tw_VolunteerWorkLogMiscs.Assign(value);
            }
        }

        private void attach_tw_Activities(tw_Activity entity)
        {
            this.SendPropertyChanging();
            entity.tw_ActivityType = this;
        }

        private void detach_tw_Activities(tw_Activity entity)
        {
            this.SendPropertyChanging();
            entity.tw_ActivityType = null;
        }

        private void attach_tw_VolunteerWorkLogMiscs(tw_VolunteerWorkLogMisc entity)
        {
            this.SendPropertyChanging();
            entity.tw_ActivityType = this;
        }

        private void detach_tw_VolunteerWorkLogMiscs(tw_VolunteerWorkLogMisc entity)
        {
            this.SendPropertyChanging();
            entity.tw_ActivityType = null;
        }
    }
}
