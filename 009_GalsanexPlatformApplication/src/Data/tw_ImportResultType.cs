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
    /// Maps to dbo.tw_ImportResultType, the row that ImportResultType reads and writes; one column for each
    /// DataField property of ImportResultType.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ImportResultType")]
    public partial class tw_ImportResultType : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ImportResultTypeID;

        private string _Title;

        private string _Code;

        private bool _WasSuccessful;

        private bool _RequiresAction;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ImportLogLineItem> _tw_ImportLogLineItems;

        public tw_ImportResultType()
        {
            this._tw_ImportLogLineItems = new EntitySet<tw_ImportLogLineItem>(new Action<tw_ImportLogLineItem>(this.attach_tw_ImportLogLineItems), new Action<tw_ImportLogLineItem>(this.detach_tw_ImportLogLineItems));
        }

        [Column(Storage="_ImportResultTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ImportResultTypeID
        {
            get
            {
                return this._ImportResultTypeID;
            }
            set
            {
                if ((this._ImportResultTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._ImportResultTypeID = value;
                    this.SendPropertyChanged("ImportResultTypeID");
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

        [Column(Storage="_Code", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_WasSuccessful", DbType="Bit NOT NULL")]
        public bool WasSuccessful
        {
            get
            {
                return this._WasSuccessful;
            }
            set
            {
                if ((this._WasSuccessful != value))
                {
                    this.SendPropertyChanging();
                    this._WasSuccessful = value;
                    this.SendPropertyChanged("WasSuccessful");
                }
            }
        }

        [Column(Storage="_RequiresAction", DbType="Bit NOT NULL")]
        public bool RequiresAction
        {
            get
            {
                return this._RequiresAction;
            }
            set
            {
                if ((this._RequiresAction != value))
                {
                    this.SendPropertyChanging();
                    this._RequiresAction = value;
                    this.SendPropertyChanged("RequiresAction");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportResultType_tw_ImportLogLineItem", Storage="_tw_ImportLogLineItems", ThisKey="ImportResultTypeID", OtherKey="ImportResultTypeID")]
        public EntitySet<tw_ImportLogLineItem> tw_ImportLogLineItems
        {
            get
            {
                return this._tw_ImportLogLineItems;
            }
            set
            {
                this._tw_ImportLogLineItems.Assign(value);
            }
        }

        private void attach_tw_ImportLogLineItems(tw_ImportLogLineItem entity)
        {
            this.SendPropertyChanging();
            entity.tw_ImportResultType = this;
        }

        private void detach_tw_ImportLogLineItems(tw_ImportLogLineItem entity)
        {
            this.SendPropertyChanging();
            entity.tw_ImportResultType = null;
        }
    }
}
