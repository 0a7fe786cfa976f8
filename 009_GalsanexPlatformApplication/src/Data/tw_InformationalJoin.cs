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
    /// Maps to dbo.tw_InformationalJoin, the row that InformationalJoin reads and writes; one column for each
    /// DataField property of InformationalJoin.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_InformationalJoin")]
    public partial class tw_InformationalJoin : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _InformationalJoinID;

        private System.Guid _LeftObjectID;

        private int _LeftSystemClassID;

        private System.Guid _RightObjectID;

        private int _RightSystemClassID;

        private string _Note;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private string _Code;

        public tw_InformationalJoin()
        {
        }

        [Column(Storage="_InformationalJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid InformationalJoinID
        {
            get
            {
                return this._InformationalJoinID;
            }
            set
            {
                if ((this._InformationalJoinID != value))
                {
                    this.SendPropertyChanging();
                    this._InformationalJoinID = value;
                    this.SendPropertyChanged("InformationalJoinID");
                }
            }
        }

        [Column(Storage="_LeftObjectID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LeftObjectID
        {
            get
            {
                return this._LeftObjectID;
            }
            set
            {
                if ((this._LeftObjectID != value))
                {
                    this.SendPropertyChanging();
                    this._LeftObjectID = value;
                    this.SendPropertyChanged("LeftObjectID");
                }
            }
        }

        [Column(Storage="_LeftSystemClassID", DbType="Int NOT NULL")]
        public int LeftSystemClassID
        {
            get
            {
                return this._LeftSystemClassID;
            }
            set
            {
                if ((this._LeftSystemClassID != value))
                {
                    this.SendPropertyChanging();
                    this._LeftSystemClassID = value;
                    this.SendPropertyChanged("LeftSystemClassID");
                }
            }
        }

        [Column(Storage="_RightObjectID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid RightObjectID
        {
            get
            {
                return this._RightObjectID;
            }
            set
            {
                if ((this._RightObjectID != value))
                {
                    this.SendPropertyChanging();
                    this._RightObjectID = value;
                    this.SendPropertyChanged("RightObjectID");
                }
            }
        }

        [Column(Storage="_RightSystemClassID", DbType="Int NOT NULL")]
        public int RightSystemClassID
        {
            get
            {
                return this._RightSystemClassID;
            }
            set
            {
                if ((this._RightSystemClassID != value))
                {
                    this.SendPropertyChanging();
                    this._RightSystemClassID = value;
                    this.SendPropertyChanged("RightSystemClassID");
                }
            }
        }

        [Column(Storage="_Note", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                if ((this._Note != value))
                {
                    this.SendPropertyChanging();
                    this._Note = value;
                    this.SendPropertyChanged("Note");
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

        [Column(Storage="_Code", DbType="NVarChar(50)")]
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
    }
}
