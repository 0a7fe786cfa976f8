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
    /// Maps to dbo.tw_ImportMap, the row that ImportMap reads and writes; one column for each
    /// DataField property of ImportMap.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ImportMap")]
    public partial class tw_ImportMap : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ImportMapID;

        private string _OldTable;

        private string _NewTable;

        private int _OldID;

        private System.Guid _NewID;

        private System.DateTime _Imported;

        public tw_ImportMap()
        {
        }

        [Column(Storage="_ImportMapID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ImportMapID
        {
            get
            {
                return this._ImportMapID;
            }
            set
            {
                if ((this._ImportMapID != value))
                {
                    this.SendPropertyChanging();
                    this._ImportMapID = value;
                    this.SendPropertyChanged("ImportMapID");
                }
            }
        }

        [Column(Storage="_OldTable", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
        public string OldTable
        {
            get
            {
                return this._OldTable;
            }
            set
            {
                if ((this._OldTable != value))
                {
                    this.SendPropertyChanging();
                    this._OldTable = value;
                    this.SendPropertyChanged("OldTable");
                }
            }
        }

        [Column(Storage="_NewTable", DbType="NVarChar(200) NOT NULL", CanBeNull=false)]
        public string NewTable
        {
            get
            {
                return this._NewTable;
            }
            set
            {
                if ((this._NewTable != value))
                {
                    this.SendPropertyChanging();
                    this._NewTable = value;
                    this.SendPropertyChanged("NewTable");
                }
            }
        }

        [Column(Storage="_OldID", DbType="Int NOT NULL")]
        public int OldID
        {
            get
            {
                return this._OldID;
            }
            set
            {
                if ((this._OldID != value))
                {
                    this.SendPropertyChanging();
                    this._OldID = value;
                    this.SendPropertyChanged("OldID");
                }
            }
        }

        [Column(Storage="_NewID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid NewID
        {
            get
            {
                return this._NewID;
            }
            set
            {
                if ((this._NewID != value))
                {
                    this.SendPropertyChanging();
                    this._NewID = value;
                    this.SendPropertyChanged("NewID");
                }
            }
        }

        [Column(Storage="_Imported", DbType="DateTime NOT NULL")]
        public System.DateTime Imported
        {
            get
            {
                return this._Imported;
            }
            set
            {
                if ((this._Imported != value))
                {
                    this.SendPropertyChanging();
                    this._Imported = value;
                    this.SendPropertyChanged("Imported");
                }
            }
        }
    }
}
