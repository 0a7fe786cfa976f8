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
    /// Maps to dbo.tw_DocumentTemplateJoin, the row that DocumentTemplateJoin reads and writes; one column for each
    /// DataField property of DocumentTemplateJoin.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DocumentTemplateJoin")]
    public partial class tw_DocumentTemplateJoin : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DocumentTemplateJoinID;

        private System.Guid _DocumentTemplateID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private bool _Internal;

        private bool _IsRequired;

        private int _Order;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_DocumentTemplateJoin()
        {
        }

        [Column(Storage="_DocumentTemplateJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DocumentTemplateJoinID
        {
            get
            {
                return this._DocumentTemplateJoinID;
            }
            set
            {
                if ((this._DocumentTemplateJoinID != value))
                {
                    this.SendPropertyChanging();
                    this._DocumentTemplateJoinID = value;
                    this.SendPropertyChanged("DocumentTemplateJoinID");
                }
            }
        }

        [Column(Storage="_DocumentTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DocumentTemplateID
        {
            get
            {
                return this._DocumentTemplateID;
            }
            set
            {
                if ((this._DocumentTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._DocumentTemplateID = value;
                    this.SendPropertyChanged("DocumentTemplateID");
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

        [Column(Storage="_Internal", DbType="Bit NOT NULL")]
        public bool Internal
        {
            get
            {
                return this._Internal;
            }
            set
            {
                if ((this._Internal != value))
                {
                    this.SendPropertyChanging();
                    this._Internal = value;
                    this.SendPropertyChanged("Internal");
                }
            }
        }

        [Column(Storage="_IsRequired", DbType="Bit NOT NULL")]
        public bool IsRequired
        {
            get
            {
                return this._IsRequired;
            }
            set
            {
                if ((this._IsRequired != value))
                {
                    this.SendPropertyChanging();
                    this._IsRequired = value;
                    this.SendPropertyChanged("IsRequired");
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
