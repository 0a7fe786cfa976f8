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
    /// Maps to dbo.tw_SystemWork, the row that SystemWork reads and writes; one column for each
    /// DataField property of SystemWork.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_SystemWork")]
    public partial class tw_SystemWork : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _SystemWorkID;

        private string _TaskMethod;

        private System.Nullable<System.DateTime> _LastRunDateTime;

        private System.Nullable<System.DateTime> _NextRunDateTime;

        private string _RunIntervalType;

        private System.Nullable<int> _RunOn;

        private int _RunAtTime;

        private System.Nullable<System.DateTime> _StartDateTime;

        private System.Nullable<System.DateTime> _EndDateTime;

        private bool _Manual;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_SystemWork()
        {
        }

        [Column(Storage="_SystemWorkID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid SystemWorkID
        {
            get
            {
                return this._SystemWorkID;
            }
            set
            {
                if ((this._SystemWorkID != value))
                {
                    this.SendPropertyChanging();
                    this._SystemWorkID = value;
                    this.SendPropertyChanged("SystemWorkID");
                }
            }
        }

        [Column(Storage="_TaskMethod", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string TaskMethod
        {
            get
            {
                return this._TaskMethod;
            }
            set
            {
                if ((this._TaskMethod != value))
                {
                    this.SendPropertyChanging();
                    this._TaskMethod = value;
                    this.SendPropertyChanged("TaskMethod");
                }
            }
        }

        [Column(Storage="_LastRunDateTime", DbType="DateTime")]
        public System.Nullable<System.DateTime> LastRunDateTime
        {
            get
            {
                return this._LastRunDateTime;
            }
            set
            {
                if ((this._LastRunDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._LastRunDateTime = value;
                    this.SendPropertyChanged("LastRunDateTime");
                }
            }
        }

        [Column(Storage="_NextRunDateTime", DbType="DateTime")]
        public System.Nullable<System.DateTime> NextRunDateTime
        {
            get
            {
                return this._NextRunDateTime;
            }
            set
            {
                if ((this._NextRunDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._NextRunDateTime = value;
                    this.SendPropertyChanged("NextRunDateTime");
                }
            }
        }

        [Column(Storage="_RunIntervalType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string RunIntervalType
        {
            get
            {
                return this._RunIntervalType;
            }
            set
            {
                if ((this._RunIntervalType != value))
                {
                    this.SendPropertyChanging();
                    this._RunIntervalType = value;
                    this.SendPropertyChanged("RunIntervalType");
                }
            }
        }

        [Column(Storage="_RunOn", DbType="Int")]
        public System.Nullable<int> RunOn
        {
            get
            {
                return this._RunOn;
            }
            set
            {
                if ((this._RunOn != value))
                {
                    this.SendPropertyChanging();
                    this._RunOn = value;
                    this.SendPropertyChanged("RunOn");
                }
            }
        }

        [Column(Storage="_RunAtTime", DbType="Int NOT NULL")]
        public int RunAtTime
        {
            get
            {
                return this._RunAtTime;
            }
            set
            {
                if ((this._RunAtTime != value))
                {
                    this.SendPropertyChanging();
                    this._RunAtTime = value;
                    this.SendPropertyChanged("RunAtTime");
                }
            }
        }

        [Column(Storage="_StartDateTime", DbType="DateTime")]
        public System.Nullable<System.DateTime> StartDateTime
        {
            get
            {
                return this._StartDateTime;
            }
            set
            {
                if ((this._StartDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._StartDateTime = value;
                    this.SendPropertyChanged("StartDateTime");
                }
            }
        }

        [Column(Storage="_EndDateTime", DbType="DateTime")]
        public System.Nullable<System.DateTime> EndDateTime
        {
            get
            {
                return this._EndDateTime;
            }
            set
            {
                if ((this._EndDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._EndDateTime = value;
                    this.SendPropertyChanged("EndDateTime");
                }
            }
        }

        [Column(Storage="_Manual", DbType="Bit NOT NULL")]
        public bool Manual
        {
            get
            {
                return this._Manual;
            }
            set
            {
                if ((this._Manual != value))
                {
                    this.SendPropertyChanging();
                    this._Manual = value;
                    this.SendPropertyChanged("Manual");
                }
            }
        }

        [Column(Storage="_Active", DbType="Bit NOT NULL")]
        public bool Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                if ((this._Active != value))
                {
                    this.SendPropertyChanging();
                    this._Active = value;
                    this.SendPropertyChanged("Active");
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
