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
    /// Maps to dbo.tw_ExportMapColumn, the row that ExportMapColumn reads and writes; one column for each
    /// DataField property of ExportMapColumn.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExportMapColumn")]
    public partial class tw_ExportMapColumn : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ExportMapColumnID;

        private System.Guid _ExportMapID;

        private string _SourceName;

        private string _TargetName;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_ExportMapColumn()
        {
        }

        [Column(Storage="_ExportMapColumnID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ExportMapColumnID
        {
            get
            {
                return this._ExportMapColumnID;
            }
            set
            {
                if ((this._ExportMapColumnID != value))
                {
                    this.SendPropertyChanging();
                    this._ExportMapColumnID = value;
                    this.SendPropertyChanged("ExportMapColumnID");
                }
            }
        }

        [Column(Storage="_ExportMapID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ExportMapID
        {
            get
            {
                return this._ExportMapID;
            }
            set
            {
                if ((this._ExportMapID != value))
                {
                    this.SendPropertyChanging();
                    this._ExportMapID = value;
                    this.SendPropertyChanged("ExportMapID");
                }
            }
        }

        [Column(Storage="_SourceName", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
        public string SourceName
        {
            get
            {
                return this._SourceName;
            }
            set
            {
                if ((this._SourceName != value))
                {
                    this.SendPropertyChanging();
                    this._SourceName = value;
                    this.SendPropertyChanged("SourceName");
                }
            }
        }

        [Column(Storage="_TargetName", DbType="NVarChar(1000)")]
        public string TargetName
        {
            get
            {
                return this._TargetName;
            }
            set
            {
                if ((this._TargetName != value))
                {
                    this.SendPropertyChanging();
                    this._TargetName = value;
                    this.SendPropertyChanged("TargetName");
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
