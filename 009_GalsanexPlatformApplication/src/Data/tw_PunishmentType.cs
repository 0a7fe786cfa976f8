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
    /// Maps to dbo.tw_PunishmentType. No data object wraps this row; its columns are the ones the code
    /// reads.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PunishmentType")]
    public partial class tw_PunishmentType : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PunishmentTypeID;

        private string _Title;

        private bool _ClearsViolation;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Punishment> _tw_Punishments;

        public tw_PunishmentType()
        {
            this._tw_Punishments = new EntitySet<tw_Punishment>(new Action<tw_Punishment>(this.attach_tw_Punishments), new Action<tw_Punishment>(this.detach_tw_Punishments));
        }

        [Column(Storage="_PunishmentTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PunishmentTypeID
        {
            get
            {
                return this._PunishmentTypeID;
            }
            set
            {
                if ((this._PunishmentTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._PunishmentTypeID = value;
                    this.SendPropertyChanged("PunishmentTypeID");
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

        [Column(Storage="_ClearsViolation", DbType="Bit NOT NULL")]
        public bool ClearsViolation
        {
            get
            {
                return this._ClearsViolation;
            }
            set
            {
                if ((this._ClearsViolation != value))
                {
                    this.SendPropertyChanging();
                    this._ClearsViolation = value;
                    this.SendPropertyChanged("ClearsViolation");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PunishmentType_tw_Punishment", Storage="_tw_Punishments", ThisKey="PunishmentTypeID", OtherKey="PunishmentTypeID")]
        public EntitySet<tw_Punishment> tw_Punishments
        {
            get
            {
                return this._tw_Punishments;
            }
            set
            {
                this._tw_Punishments.Assign(value);
            }
        }

        private void attach_tw_Punishments(tw_Punishment entity)
        {
            this.SendPropertyChanging();
            entity.tw_PunishmentType = this;
        }

        private void detach_tw_Punishments(tw_Punishment entity)
        {
            this.SendPropertyChanging();
            entity.tw_PunishmentType = null;
        }
    }
}
