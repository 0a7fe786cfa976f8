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
    /// Maps to dbo.tw_LeadStatusType, the row that LeadStatusType reads and writes; one column for each
    /// DataField property of LeadStatusType.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadStatusType")]
    public partial class tw_LeadStatusType : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadStatusTypeID;

        private string _Title;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_LeadStatus> _tw_LeadStatus;

        public tw_LeadStatusType()
        {
            this._tw_LeadStatus = new EntitySet<tw_LeadStatus>(new Action<tw_LeadStatus>(this.attach_tw_LeadStatus), new Action<tw_LeadStatus>(this.detach_tw_LeadStatus));
        }

        [Column(Storage="_LeadStatusTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid LeadStatusTypeID
        {
            get
            {
                return this._LeadStatusTypeID;
            }
            set
            {
                if ((this._LeadStatusTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadStatusTypeID = value;
                    this.SendPropertyChanged("LeadStatusTypeID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadStatusType_tw_LeadStatus", Storage="_tw_LeadStatus", ThisKey="LeadStatusTypeID", OtherKey="LeadStatusTypeID")]
        public EntitySet<tw_LeadStatus> tw_LeadStatus
        {
            get
            {
                return this._tw_LeadStatus;
            }
            set
            {
                this._tw_LeadStatus.Assign(value);
            }
        }

        private void attach_tw_LeadStatus(tw_LeadStatus entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadStatusType = this;
        }

        private void detach_tw_LeadStatus(tw_LeadStatus entity)
        {
            this.SendPropertyChanging();
            entity.tw_LeadStatusType = null;
        }
    }
}
