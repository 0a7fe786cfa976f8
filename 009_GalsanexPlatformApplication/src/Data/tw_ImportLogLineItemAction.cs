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
    /// Maps to dbo.tw_ImportLogLineItemAction, the row that ImportLogLineItemAction reads and writes; one column for each
    /// DataField property of ImportLogLineItemAction.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ImportLogLineItemAction")]
    public partial class tw_ImportLogLineItemAction : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ImportLogLineItemActionID;

        private System.Guid _ImportLogLineItemID;

        private bool _Exception;

        private bool _Resolved;

        private string _ActionTaken;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_ImportLogLineItem> _tw_ImportLogLineItem;

        public tw_ImportLogLineItemAction()
        {
            this._tw_ImportLogLineItem = default(EntityRef<tw_ImportLogLineItem>);
        }

        [Column(Storage="_ImportLogLineItemActionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ImportLogLineItemActionID
        {
            get
            {
                return this._ImportLogLineItemActionID;
            }
            set
            {
                if ((this._ImportLogLineItemActionID != value))
                {
                    this.SendPropertyChanging();
                    this._ImportLogLineItemActionID = value;
                    this.SendPropertyChanged("ImportLogLineItemActionID");
                }
            }
        }

        [Column(Storage="_ImportLogLineItemID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ImportLogLineItemID
        {
            get
            {
                return this._ImportLogLineItemID;
            }
            set
            {
                if ((this._ImportLogLineItemID != value))
                {
                    if (this._tw_ImportLogLineItem.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ImportLogLineItemID = value;
                    this.SendPropertyChanged("ImportLogLineItemID");
                }
            }
        }

        [Column(Storage="_Exception", DbType="Bit NOT NULL")]
        public bool Exception
        {
            get
            {
                return this._Exception;
            }
            set
            {
                if ((this._Exception != value))
                {
                    this.SendPropertyChanging();
                    this._Exception = value;
                    this.SendPropertyChanged("Exception");
                }
            }
        }

        [Column(Storage="_Resolved", DbType="Bit NOT NULL")]
        public bool Resolved
        {
            get
            {
                return this._Resolved;
            }
            set
            {
                if ((this._Resolved != value))
                {
                    this.SendPropertyChanging();
                    this._Resolved = value;
                    this.SendPropertyChanged("Resolved");
                }
            }
        }

        [Column(Storage="_ActionTaken", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string ActionTaken
        {
            get
            {
                return this._ActionTaken;
            }
            set
            {
                if ((this._ActionTaken != value))
                {
                    this.SendPropertyChanging();
                    this._ActionTaken = value;
                    this.SendPropertyChanged("ActionTaken");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ImportLogLineItem_tw_ImportLogLineItemAction", Storage="_tw_ImportLogLineItem", ThisKey="ImportLogLineItemID", OtherKey="ImportLogLineItemID", IsForeignKey=true)]
        public tw_ImportLogLineItem tw_ImportLogLineItem
        {
            get
            {
                return this._tw_ImportLogLineItem.Entity;
            }
            set
            {
                tw_ImportLogLineItem previousValue = this._tw_ImportLogLineItem.Entity;
                if (((previousValue != value)
                            || (this._tw_ImportLogLineItem.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ImportLogLineItem.Entity = null;
                        previousValue.tw_ImportLogLineItemActions.Remove(this);
                    }
                    this._tw_ImportLogLineItem.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ImportLogLineItemActions.Add(this);
                        this._ImportLogLineItemID = value.ImportLogLineItemID;
                    }
                    else
                    {
                        this._ImportLogLineItemID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ImportLogLineItem");
                }
            }
        }
    }
}
