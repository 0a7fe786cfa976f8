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
    /// Maps to dbo.tw_IPAddressTracking. No data object wraps this row; its columns are the ones the code
    /// reads.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_IPAddressTracking")]
    public partial class tw_IPAddressTracking : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _IPAddressTrackingID;

        private string _IPAddress;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _Description;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        public tw_IPAddressTracking()
        {
        }

        [Column(Storage="_IPAddressTrackingID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid IPAddressTrackingID
        {
            get
            {
                return this._IPAddressTrackingID;
            }
            set
            {
                if ((this._IPAddressTrackingID != value))
                {
                    this.SendPropertyChanging();
                    this._IPAddressTrackingID = value;
                    this.SendPropertyChanged("IPAddressTrackingID");
                }
            }
        }

        [Column(Storage="_IPAddress", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ParentID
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

        [Column(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
        public int ParentSystemClassID
        {
            get
            {
                return this._ParentSystemClassID;
            }
            set
            {
                if ((this._ParentSystemClassID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
                }
            }
        }

        [Column(Storage="_Description", DbType="NVarChar(MAX)")]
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
    }
}
