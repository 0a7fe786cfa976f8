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
    /// Maps to dbo.tw_Setting, the row that Setting reads and writes; one column for each
    /// DataField property of Setting.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Setting")]
    public partial class tw_Setting : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _SettingID;

        private string _Title;

        private string _Description;

        private string _Key;

        private string _SettingCategory;

        private string _PickListType;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_SettingValue> _tw_SettingValues;

        public tw_Setting()
        {
            this._tw_SettingValues = new EntitySet<tw_SettingValue>(new Action<tw_SettingValue>(this.attach_tw_SettingValues), new Action<tw_SettingValue>(this.detach_tw_SettingValues));
        }

        [Column(Storage="_SettingID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid SettingID
        {
            get
            {
                return this._SettingID;
            }
            set
            {
                if ((this._SettingID != value))
                {
                    this.SendPropertyChanging();
                    this._SettingID = value;
                    this.SendPropertyChanged("SettingID");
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

        [Column(Storage="_Description", DbType="NVarChar(1000)")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        [Column(Storage="_Key", Name="[Key]", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_SettingCategory", DbType="NVarChar(MAX)")]
        public string SettingCategory
        {
            get
            {
                return this._SettingCategory;
            }
            set
            {
                if ((this._SettingCategory != value))
                {
                    this.SendPropertyChanging();
                    this._SettingCategory = value;
                    this.SendPropertyChanged("SettingCategory");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Setting_tw_SettingValue", Storage="_tw_SettingValues", ThisKey="SettingID", OtherKey="SettingID")]
        public EntitySet<tw_SettingValue> tw_SettingValues
        {
            get
            {
                return this._tw_SettingValues;
            }
            set
            {
                this._tw_SettingValues.Assign(value);
            }
        }

        private void attach_tw_SettingValues(tw_SettingValue entity)
        {
            this.SendPropertyChanging();
            entity.tw_Setting = this;
        }

        private void detach_tw_SettingValues(tw_SettingValue entity)
        {
            this.SendPropertyChanging();
            entity.tw_Setting = null;
        }
    }
}
