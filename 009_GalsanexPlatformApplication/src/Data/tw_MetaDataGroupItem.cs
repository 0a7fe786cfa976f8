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
    /// Maps to dbo.tw_MetaDataGroupItem, the row that MetaDataGroupItem reads and writes; one column for each
    /// DataField property of MetaDataGroupItem.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MetaDataGroupItem")]
    public partial class tw_MetaDataGroupItem : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _MetaDataGroupItemID;

        private System.Guid _MetaDataGroupID;

        private string _Title;

        private string _Key;

        private string _Type;

        private string _PickListType;

        private bool _IsRequired;

        private int _Order;

        private bool _Active;

        private bool _Public;

        private int _Flex;

        private string _AdditionalText;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;

        public tw_MetaDataGroupItem()
        {
            this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
        }

        [Column(Storage="_MetaDataGroupItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid MetaDataGroupItemID
        {
            get
            {
                return this._MetaDataGroupItemID;
            }
            set
            {
                if ((this._MetaDataGroupItemID != value))
                {
                    this.SendPropertyChanging();
                    this._MetaDataGroupItemID = value;
                    this.SendPropertyChanged("MetaDataGroupItemID");
                }
            }
        }

        [Column(Storage="_MetaDataGroupID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid MetaDataGroupID
        {
            get
            {
                return this._MetaDataGroupID;
            }
            set
            {
                if ((this._MetaDataGroupID != value))
                {
                    if (this._tw_MetaDataGroup.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._MetaDataGroupID = value;
                    this.SendPropertyChanged("MetaDataGroupID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Key", Name="[Key]", DbType="NVarChar(500)")]
        public string Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                if ((this._Key != value))
                {
                    this.SendPropertyChanging();
                    this._Key = value;
                    this.SendPropertyChanged("Key");
                }
            }
        }

        [Column(Storage="_Type", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                if ((this._Type != value))
                {
                    this.SendPropertyChanging();
                    this._Type = value;
                    this.SendPropertyChanged("Type");
                }
            }
        }

        [Column(Storage="_PickListType", DbType="NVarChar(MAX)")]
        public string PickListType
        {
            get
            {
                return this._PickListType;
            }
            set
            {
                if ((this._PickListType != value))
                {
                    this.SendPropertyChanging();
                    this._PickListType = value;
                    this.SendPropertyChanged("PickListType");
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

        [Column(Storage="_Public", Name="[Public]", DbType="Bit NOT NULL")]
        public bool Public
        {
            get
            {
                return this._Public;
            }
            set
            {
                if ((this._Public != value))
                {
                    this.SendPropertyChanging();
                    this._Public = value;
                    this.SendPropertyChanged("Public");
                }
            }
        }

        [Column(Storage="_Flex", DbType="Int NOT NULL")]
        public int Flex
        {
            get
            {
                return this._Flex;
            }
            set
            {
                if ((this._Flex != value))
                {
                    this.SendPropertyChanging();
                    this._Flex = value;
                    this.SendPropertyChanged("Flex");
                }
            }
        }

        [Column(Storage="_AdditionalText", DbType="NVarChar(MAX)")]
        public string AdditionalText
        {
            get
            {
                return this._AdditionalText;
            }
            set
            {
                if ((this._AdditionalText != value))
                {
                    this.SendPropertyChanging();
                    this._AdditionalText = value;
                    this.SendPropertyChanged("AdditionalText");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_MetaDataGroupItem", Storage="_tw_MetaDataGroup", ThisKey="MetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
        public tw_MetaDataGroup tw_MetaDataGroup
        {
            get
            {
                return this._tw_MetaDataGroup.Entity;
            }
            set
            {
                tw_MetaDataGroup previousValue = this._tw_MetaDataGroup.Entity;
                if (((previousValue != value)
                            || (this._tw_MetaDataGroup.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_MetaDataGroup.Entity = null;
                        previousValue.tw_MetaDataGroupItems.Remove(this);
                    }
                    this._tw_MetaDataGroup.Entity = value;
                    if ((value != null))
                    {
                        value.tw_MetaDataGroupItems.Add(this);
                        this._MetaDataGroupID = value.MetaDataGroupID;
                    }
                    else
                    {
                        this._MetaDataGroupID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_MetaDataGroup");
                }
            }
        }
    }
}
