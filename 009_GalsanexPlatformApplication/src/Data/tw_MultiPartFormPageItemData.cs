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
    /// Maps to dbo.tw_MultiPartFormPageItemData, the row that MultiPartFormPageItemData reads and writes; one column for each
    /// DataField property of MultiPartFormPageItemData.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MultiPartFormPageItemData")]
    public partial class tw_MultiPartFormPageItemData : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _MultiPartFormPageItemDataID;

        private System.Guid _MultiPartFormPageItemID;

        private string _PropertyName;

        private string _TextValue;

        private System.Data.Linq.Binary _FileValue;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_MultiPartFormPageItem> _tw_MultiPartFormPageItem;

        public tw_MultiPartFormPageItemData()
        {
            this._tw_MultiPartFormPageItem = default(EntityRef<tw_MultiPartFormPageItem>);
        }

        [Column(Storage="_MultiPartFormPageItemDataID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid MultiPartFormPageItemDataID
        {
            get
            {
                return this._MultiPartFormPageItemDataID;
            }
            set
            {
                if ((this._MultiPartFormPageItemDataID != value))
                {
                    this.SendPropertyChanging();
                    this._MultiPartFormPageItemDataID = value;
                    this.SendPropertyChanged("MultiPartFormPageItemDataID");
                }
            }
        }

        [Column(Storage="_MultiPartFormPageItemID", DbType="UniqueIdentifier NOT NULL")]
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
                    if (this._tw_MultiPartFormPageItem.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._MultiPartFormPageItemID = value;
                    this.SendPropertyChanged("MultiPartFormPageItemID");
                }
            }
        }

        [Column(Storage="_PropertyName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string PropertyName
        {
            get
            {
                return this._PropertyName;
            }
            set
            {
                if ((this._PropertyName != value))
                {
                    this.SendPropertyChanging();
                    this._PropertyName = value;
                    this.SendPropertyChanged("PropertyName");
                }
            }
        }

        [Column(Storage="_TextValue", DbType="NVarChar(MAX)")]
        public string TextValue
        {
            get
            {
                return this._TextValue;
            }
            set
            {
                if ((this._TextValue != value))
                {
                    this.SendPropertyChanging();
                    this._TextValue = value;
                    this.SendPropertyChanged("TextValue");
                }
            }
        }

        [Column(Storage="_FileValue", DbType="VarBinary(MAX)")]
        public System.Data.Linq.Binary FileValue
        {
            get
            {
                return this._FileValue;
            }
            set
            {
                if ((this._FileValue != value))
                {
                    this.SendPropertyChanging();
                    this._FileValue = value;
                    this.SendPropertyChanged("FileValue");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormPageItem_tw_MultiPartFormPageItemData", Storage="_tw_MultiPartFormPageItem", ThisKey="MultiPartFormPageItemID", OtherKey="MultiPartFormPageItemID", IsForeignKey=true)]
        public tw_MultiPartFormPageItem tw_MultiPartFormPageItem
        {
            get
            {
                return this._tw_MultiPartFormPageItem.Entity;
            }
            set
            {
                tw_MultiPartFormPageItem previousValue = this._tw_MultiPartFormPageItem.Entity;
                if (((previousValue != value)
                            || (this._tw_MultiPartFormPageItem.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_MultiPartFormPageItem.Entity = null;
                        previousValue.tw_MultiPartFormPageItemDatas.Remove(this);
                    }
                    this._tw_MultiPartFormPageItem.Entity = value;
                    if ((value != null))
                    {
                        value.tw_MultiPartFormPageItemDatas.Add(this);
                        this._MultiPartFormPageItemID = value.MultiPartFormPageItemID;
                    }
                    else
                    {
                        this._MultiPartFormPageItemID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_MultiPartFormPageItem");
                }
            }
        }
    }
}
