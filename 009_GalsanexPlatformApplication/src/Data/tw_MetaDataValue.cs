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
    /// Maps to dbo.tw_MetaDataValue, the row that MetaDataValue reads and writes; one column for each
    /// DataField property of MetaDataValue.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MetaDataValue")]
    public partial class tw_MetaDataValue : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _MetaDataValueID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _Key;

        private string _Value;

        private int _Type;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_MetaDataValue()
        {
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_MetaDataValueID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid MetaDataValueID
        {
            get
            {
                return this._MetaDataValueID;
            }
            set
            {
                if ((this._MetaDataValueID != value))
                {
                    this.SendPropertyChanging();
                    this._MetaDataValueID = value;
                    this.SendPropertyChanged("MetaDataValueID");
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
                    if (this._tw_SystemClass.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
                }
            }
        }

        [Column(Storage="_Key", Name="[Key]", DbType="NVarChar(512) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Value", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                if ((this._Value != value))
                {
                    this.SendPropertyChanging();
                    this._Value = value;
                    this.SendPropertyChanged("Value");
                }
            }
        }

        [Column(Storage="_Type", DbType="Int NOT NULL")]
        public int Type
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_MetaDataValue", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
        public tw_SystemClass tw_SystemClass
        {
            get
            {
                return this._tw_SystemClass.Entity;
            }
            set
            {
                tw_SystemClass previousValue = this._tw_SystemClass.Entity;
                if (((previousValue != value)
                            || (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_SystemClass.Entity = null;
                        previousValue.tw_MetaDataValues.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_MetaDataValues.Add(this);
                        this._ParentSystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        this._ParentSystemClassID = default(int);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }
    }
}
