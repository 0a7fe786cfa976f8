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
    /// Maps to dbo.tw_ImportColumnMapItem, the row that ImportColumnMapItem reads and writes; one column for each
    /// DataField property of ImportColumnMapItem.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ImportColumnMapItem")]
    public partial class tw_ImportColumnMapItem : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ImportColumnMapItemID;

        private System.Guid _ImportColumnMapID;

        private string _IncomingColumnName;

        private string _MapToColumnName;

        private string _Transformation;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_ImportColumnMapItem()
        {
        }

        [Column(Storage="_ImportColumnMapItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ImportColumnMapItemID
        {
            get
            {
                return this._ImportColumnMapItemID;
            }
            set
            {
                if ((this._ImportColumnMapItemID != value))
                {
                    this.SendPropertyChanging();
                    this._ImportColumnMapItemID = value;
                    this.SendPropertyChanged("ImportColumnMapItemID");
                }
            }
        }

        [Column(Storage="_ImportColumnMapID", DbType="UniqueIdentifier NOT NULL")]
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

        [Column(Storage="_IncomingColumnName", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
        public string IncomingColumnName
        {
            get
            {
                return this._IncomingColumnName;
            }
            set
            {
                if ((this._IncomingColumnName != value))
                {
                    this.SendPropertyChanging();
                    this._IncomingColumnName = value;
                    this.SendPropertyChanged("IncomingColumnName");
                }
            }
        }

        [Column(Storage="_MapToColumnName", DbType="NVarChar(1000)")]
        public string MapToColumnName
        {
            get
            {
                return this._MapToColumnName;
            }
            set
            {
                if ((this._MapToColumnName != value))
                {
                    this.SendPropertyChanging();
                    this._MapToColumnName = value;
                    this.SendPropertyChanged("MapToColumnName");
                }
            }
        }

        [Column(Storage="_Transformation", DbType="NVarChar(100)")]
        public string Transformation
        {
            get
            {
                return this._Transformation;
            }
            set
            {
                if ((this._Transformation != value))
                {
                    this.SendPropertyChanging();
                    this._Transformation = value;
                    this.SendPropertyChanged("Transformation");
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
    }
}
