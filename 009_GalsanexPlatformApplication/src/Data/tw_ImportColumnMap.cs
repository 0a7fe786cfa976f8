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
    /// Maps to dbo.tw_ImportColumnMap, the row that ImportColumnMap reads and writes; one column for each
    /// DataField property of ImportColumnMap.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ImportColumnMap")]
    public partial class tw_ImportColumnMap : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ImportColumnMapID;

        private string _Title;

        private System.Guid _ImportTypeID;

        private System.Guid _ImportLogID;

        private string _Notes;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_ImportLog> _tw_ImportLog;

        public tw_ImportColumnMap()
        {
            this._tw_ImportLog = default(EntityRef<tw_ImportLog>);
        }

        [Column(Storage="_ImportColumnMapID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ImportColumnMapID
        {
            get
            {
                return this._ImportColumnMapID;
            }
            set
            {
                if ((this._ImportColumnMapID != value))
                {
                    this.SendPropertyChanging();
                    this._ImportColumnMapID = value;
                    this.SendPropertyChanged("ImportColumnMapID");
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

        [Column(Storage="_ImportTypeID", DbType="UniqueIdentifier NOT NULL")]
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

        [Column(Storage="_ImportLogID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ImportLogID
        {
            get
            {
                return this._ImportLogID;
            }
            set
            {
                if ((this._ImportLogID != value))
                {
                    if (this._tw_ImportLog.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ImportLogID = value;
                    this.SendPropertyChanged("ImportLogID");
                }
            }
        }

        [Column(Storage="_Notes", DbType="NVarChar(MAX)")]
        public string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                if ((this._Notes != value))
                {
                    this.SendPropertyChanging();
                    this._Notes = value;
                    this.SendPropertyChanged("Notes");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportLog_tw_ImportColumnMap", Storage="_tw_ImportLog", ThisKey="ImportLogID", OtherKey="ImportLogID", IsForeignKey=true)]
        public tw_ImportLog tw_ImportLog
        {
            get
            {
                return this._tw_ImportLog.Entity;
            }
            set
            {
                tw_ImportLog previousValue = this._tw_ImportLog.Entity;
                if (((previousValue != value)
                            || (this._tw_ImportLog.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ImportLog.Entity = null;
                        previousValue.tw_ImportColumnMaps.Remove(this);
                    }
                    this._tw_ImportLog.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ImportColumnMaps.Add(this);
                        this._ImportLogID = value.ImportLogID;
                    }
                    else
                    {
                        this._ImportLogID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ImportLog");
                }
            }
        }
    }
}
