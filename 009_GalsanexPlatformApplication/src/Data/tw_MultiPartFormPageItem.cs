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
    /// Maps to dbo.tw_MultiPartFormPageItem, the row that MultiPartFormPageItem reads and writes; one column for each
    /// DataField property of MultiPartFormPageItem.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MultiPartFormPageItem")]
    public partial class tw_MultiPartFormPageItem : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _MultiPartFormPageItemID;

        private System.Guid _MultiPartFormPageID;

        private System.Guid _MPFBaseID;

        private string _Title;

        private bool _IsRequired;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_MultiPartFormInstanceData> _tw_MultiPartFormInstanceDatas;

        private EntitySet<tw_MultiPartFormPageItemData> _tw_MultiPartFormPageItemDatas;

        private EntityRef<tw_MultiPartFormPage> _tw_MultiPartFormPage;

        public tw_MultiPartFormPageItem()
        {
            this._tw_MultiPartFormInstanceDatas = new EntitySet<tw_MultiPartFormInstanceData>(new Action<tw_MultiPartFormInstanceData>(this.attach_tw_MultiPartFormInstanceDatas), new Action<tw_MultiPartFormInstanceData>(this.detach_tw_MultiPartFormInstanceDatas));
            this._tw_MultiPartFormPageItemDatas = new EntitySet<tw_MultiPartFormPageItemData>(new Action<tw_MultiPartFormPageItemData>(this.attach_tw_MultiPartFormPageItemDatas), new Action<tw_MultiPartFormPageItemData>(this.detach_tw_MultiPartFormPageItemDatas));
            this._tw_MultiPartFormPage = default(EntityRef<tw_MultiPartFormPage>);
        }

        [Column(Storage="_MultiPartFormPageItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid MultiPartFormPageItemID
        {
            get
            {
                return this._MultiPartFormPageItemID;
            }
            set
            {
                if ((this._MultiPartFormPageItemID != value))
                {
                    this.SendPropertyChanging();
                    this._MultiPartFormPageItemID = value;
                    this.SendPropertyChanged("MultiPartFormPageItemID");
                }
            }
        }

        [Column(Storage="_MultiPartFormPageID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid MultiPartFormPageID
        {
            get
            {
                return this._MultiPartFormPageID;
            }
            set
            {
                if ((this._MultiPartFormPageID != value))
                {
                    if (this._tw_MultiPartFormPage.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._MultiPartFormPageID = value;
                    this.SendPropertyChanged("MultiPartFormPageID");
                }
            }
        }

        [Column(Storage="_MPFBaseID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid MPFBaseID
        {
            get
            {
                return this._MPFBaseID;
            }
            set
            {
                if ((this._MPFBaseID != value))
                {
                    this.SendPropertyChanging();
                    this._MPFBaseID = value;
                    this.SendPropertyChanged("MPFBaseID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormPageItem_tw_MultiPartFormInstanceData", Storage="_tw_MultiPartFormInstanceDatas", ThisKey="MultiPartFormPageItemID", OtherKey="MultiPartFormPageItemID")]
        public EntitySet<tw_MultiPartFormInstanceData> tw_MultiPartFormInstanceDatas
        {
            get
            {
                return this._tw_MultiPartFormInstanceDatas;
            }
            set
            {
                this._tw_MultiPartFormInstanceDatas.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormPageItem_tw_MultiPartFormPageItemData", Storage="_tw_MultiPartFormPageItemDatas", ThisKey="MultiPartFormPageItemID", OtherKey="MultiPartFormPageItemID")]
        public EntitySet<tw_MultiPartFormPageItemData> tw_MultiPartFormPageItemDatas
        {
            get
            {
                return this._tw_MultiPartFormPageItemDatas;
            }
            set
            {
                this._tw_MultiPartFormPageItemDatas.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormPage_tw_MultiPartFormPageItem", Storage="_tw_MultiPartFormPage", ThisKey="MultiPartFormPageID", OtherKey="MultiPartFormPageID", IsForeignKey=true)]
        public tw_MultiPartFormPage tw_MultiPartFormPage
        {
            get
            {
                return this._tw_MultiPartFormPage.Entity;
            }
            set
            {
                tw_MultiPartFormPage previousValue = this._tw_MultiPartFormPage.Entity;
                if (((previousValue != value)
                            || (this._tw_MultiPartFormPage.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_MultiPartFormPage.Entity = null;
                        previousValue.tw_MultiPartFormPageItems.Remove(this);
                    }
                    this._tw_MultiPartFormPage.Entity = value;
                    if ((value != null))
                    {
                        value.tw_MultiPartFormPageItems.Add(this);
                        this._MultiPartFormPageID = value.MultiPartFormPageID;
                    }
                    else
                    {
                        this._MultiPartFormPageID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_MultiPartFormPage");
                }
            }
        }

        private void attach_tw_MultiPartFormInstanceDatas(tw_MultiPartFormInstanceData entity)
        {
            this.SendPropertyChanging();
            entity.tw_MultiPartFormPageItem = this;
        }

        private void detach_tw_MultiPartFormInstanceDatas(tw_MultiPartFormInstanceData entity)
        {
            this.SendPropertyChanging();
            entity.tw_MultiPartFormPageItem = null;
        }

        private void attach_tw_MultiPartFormPageItemDatas(tw_MultiPartFormPageItemData entity)
        {
            this.SendPropertyChanging();
            entity.tw_MultiPartFormPageItem = this;
        }

        private void detach_tw_MultiPartFormPageItemDatas(tw_MultiPartFormPageItemData entity)
        {
            this.SendPropertyChanging();
            entity.tw_MultiPartFormPageItem = null;
        }
    }
}
