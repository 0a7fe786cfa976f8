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
    /// Maps to dbo.tw_ImportLogMap, the row that ImportLogMap reads and writes; one column for each
    /// DataField property of ImportLogMap.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ImportLogMap")]
    public partial class tw_ImportLogMap : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ImportLogMapID;

        private string _OutsideSystemID;

        private string _OutsideSystemName;

        private System.Guid _OurID;

        private string _OurTable;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_ImportLogMap()
        {
        }

        [Column(Storage="_ImportLogMapID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ImportLogMapID
        {
            get
            {
                return this._ImportLogMapID;
            }
            set
            {
                if ((this._ImportLogMapID != value))
                {
                    this.SendPropertyChanging();
                    this._ImportLogMapID = value;
                    this.SendPropertyChanged("ImportLogMapID");
                }
            }
        }

        [Column(Storage="_OutsideSystemID", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string OutsideSystemID
        {
            get
            {
                return this._OutsideSystemID;
            }
            set
            {
                if ((this._OutsideSystemID != value))
                {
                    this.SendPropertyChanging();
                    this._OutsideSystemID = value;
                    this.SendPropertyChanged("OutsideSystemID");
                }
            }
        }

        [Column(Storage="_OutsideSystemName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string OutsideSystemName
        {
            get
            {
                return this._OutsideSystemName;
            }
            set
            {
                if ((this._OutsideSystemName != value))
                {
                    this.SendPropertyChanging();
                    this._OutsideSystemName = value;
                    this.SendPropertyChanged("OutsideSystemName");
                }
            }
        }

        [Column(Storage="_OurID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid OurID
        {
            get
            {
                return this._OurID;
            }
            set
            {
                if ((this._OurID != value))
                {
                    this.SendPropertyChanging();
                    this._OurID = value;
                    this.SendPropertyChanged("OurID");
                }
            }
        }

        [Column(Storage="_OurTable", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string OurTable
        {
            get
            {
                return this._OurTable;
            }
            set
            {
                if ((this._OurTable != value))
                {
                    this.SendPropertyChanging();
                    this._OurTable = value;
                    this.SendPropertyChanged("OurTable");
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
