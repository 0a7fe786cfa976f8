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
    /// Maps to dbo.tw_HistoryLog, the row that HistoryLog reads and writes; one column for each
    /// DataField property of HistoryLog.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HistoryLog")]
    public partial class tw_HistoryLog : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _HistoryLogID;

        private System.Guid _UserID;

        private string _UserName;

        private string _ChangeCode;

        private System.DateTime _OccurredOn;

        private string _Table;

        private string _PrimaryKeyValue;

        private string _ChangedDataJSON;

        private string _ParentID;

        private string _IPAddress;

        public tw_HistoryLog()
        {
        }

        [Column(Storage="_HistoryLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid HistoryLogID
        {
            get
            {
                return this._HistoryLogID;
            }
            set
            {
                if ((this._HistoryLogID != value))
                {
                    this.SendPropertyChanging();
                    this._HistoryLogID = value;
                    this.SendPropertyChanged("HistoryLogID");
                }
            }
        }

        [Column(Storage="_UserID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
                }
            }
        }

        [Column(Storage="_UserName", DbType="NVarChar(MAX)")]
        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                if ((this._UserName != value))
                {
                    this.SendPropertyChanging();
                    this._UserName = value;
                    this.SendPropertyChanged("UserName");
                }
            }
        }

        [Column(Storage="_ChangeCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string ChangeCode
        {
            get
            {
                return this._ChangeCode;
            }
            set
            {
                if ((this._ChangeCode != value))
                {
                    this.SendPropertyChanging();
                    this._ChangeCode = value;
                    this.SendPropertyChanged("ChangeCode");
                }
            }
        }

        [Column(Storage="_OccurredOn", DbType="DateTime NOT NULL")]
        public System.DateTime OccurredOn
        {
            get
            {
                return this._OccurredOn;
            }
            set
            {
                if ((this._OccurredOn != value))
                {
                    this.SendPropertyChanging();
                    this._OccurredOn = value;
                    this.SendPropertyChanged("OccurredOn");
                }
            }
        }

        [Column(Storage="_Table", Name="[Table]", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string Table
        {
            get
            {
                return this._Table;
            }
            set
            {
                if ((this._Table != value))
                {
                    this.SendPropertyChanging();
                    this._Table = value;
                    this.SendPropertyChanged("Table");
                }
            }
        }

        [Column(Storage="_PrimaryKeyValue", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string PrimaryKeyValue
        {
            get
            {
                return this._PrimaryKeyValue;
            }
            set
            {
                if ((this._PrimaryKeyValue != value))
                {
                    this.SendPropertyChanging();
                    this._PrimaryKeyValue = value;
                    this.SendPropertyChanged("PrimaryKeyValue");
                }
            }
        }

        [Column(Storage="_ChangedDataJSON", DbType="NVarChar(MAX)")]
        public string ChangedDataJSON
        {
            get
            {
                return this._ChangedDataJSON;
            }
            set
            {
                if ((this._ChangedDataJSON != value))
                {
                    this.SendPropertyChanging();
                    this._ChangedDataJSON = value;
                    this.SendPropertyChanged("ChangedDataJSON");
                }
            }
        }

        [Column(Storage="_ParentID", DbType="NVarChar(MAX)")]
        public string ParentID
        {
            get
            {
                return this._ParentID;
            }
            set
            {
                if ((this._ParentID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentID = value;
                    this.SendPropertyChanged("ParentID");
                }
            }
        }

        [Column(Storage="_IPAddress", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string IPAddress
        {
            get
            {
                return this._IPAddress;
            }
            set
            {
                if ((this._IPAddress != value))
                {
                    this.SendPropertyChanging();
                    this._IPAddress = value;
                    this.SendPropertyChanged("IPAddress");
                }
            }
        }
    }
}
