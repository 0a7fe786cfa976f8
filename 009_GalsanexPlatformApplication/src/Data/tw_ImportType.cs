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
    /// Maps to dbo.tw_ImportType, the row that ImportType reads and writes; one column for each
    /// DataField property of ImportType.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ImportType")]
    public partial class tw_ImportType : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ImportTypeID;

        private string _Title;

        private string _Code;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ImportLog> _tw_ImportLogs;

        public tw_ImportType()
        {
            this._tw_ImportLogs = new EntitySet<tw_ImportLog>(new Action<tw_ImportLog>(this.attach_tw_ImportLogs), new Action<tw_ImportLog>(this.detach_tw_ImportLogs));
        }

        [Column(Storage="_ImportTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ImportTypeID
        {
            get
            {
                return this._ImportTypeID;
            }
            set
            {
                if ((this._ImportTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._ImportTypeID = value;
                    this.SendPropertyChanged("ImportTypeID");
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

        [Column(Storage="_Code", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                if ((this._Code != value))
                {
                    this.SendPropertyChanging();
                    this._Code = value;
                    this.SendPropertyChanged("Code");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportType_tw_ImportLog", Storage="_tw_ImportLogs", ThisKey="ImportTypeID", OtherKey="ImportTypeID")]
        public EntitySet<tw_ImportLog> tw_ImportLogs
        {
            get
            {
                return this._tw_ImportLogs;
            }
            set
            {
                this._tw_ImportLogs.Assign(value);
            }
        }

        private void attach_tw_ImportLogs(tw_ImportLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_ImportType = this;
        }

        private void detach_tw_ImportLogs(tw_ImportLog entity)
        {
            this.SendPropertyChanging();
            entity.tw_ImportType = null;
        }
    }
}
