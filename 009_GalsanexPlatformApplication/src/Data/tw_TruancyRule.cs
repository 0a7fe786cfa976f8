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
    /// Maps to dbo.tw_TruancyRule, the row that TruancyRule reads and writes; one column for each
    /// DataField property of TruancyRule.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TruancyRule")]
    public partial class tw_TruancyRule : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _TruancyRuleID;

        private System.Guid _PunishmentTypeID;

        private string _Title;

        private int _Count;

        private int _Order;

        private string _CountOn;

        private bool _AutoCreatePunishment;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_TruancyRule()
        {
        }

        [Column(Storage="_TruancyRuleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TruancyRuleID
        {
            get
            {
                return this._TruancyRuleID;
            }
            set
            {
                if ((this._TruancyRuleID != value))
                {
                    this.SendPropertyChanging();
                    this._TruancyRuleID = value;
                    this.SendPropertyChanged("TruancyRuleID");
                }
            }
        }

        [Column(Storage="_PunishmentTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid PunishmentTypeID
        {
            get
            {
                return this._PunishmentTypeID;
            }
            set
            {
                if ((this._PunishmentTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._PunishmentTypeID = value;
                    this.SendPropertyChanged("PunishmentTypeID");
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

        [Column(Storage="_Count", DbType="Int NOT NULL")]
        public int Count
        {
            get
            {
                return this._Count;
            }
            set
            {
                if ((this._Count != value))
                {
                    this.SendPropertyChanging();
                    this._Count = value;
                    this.SendPropertyChanged("Count");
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

        [Column(Storage="_CountOn", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string CountOn
        {
            get
            {
                return this._CountOn;
            }
            set
            {
                if ((this._CountOn != value))
                {
                    this.SendPropertyChanging();
                    this._CountOn = value;
                    this.SendPropertyChanged("CountOn");
                }
            }
        }

        [Column(Storage="_AutoCreatePunishment", DbType="Bit NOT NULL")]
        public bool AutoCreatePunishment
        {
            get
            {
                return this._AutoCreatePunishment;
            }
            set
            {
                if ((this._AutoCreatePunishment != value))
                {
                    this.SendPropertyChanging();
                    this._AutoCreatePunishment = value;
                    this.SendPropertyChanged("AutoCreatePunishment");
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
