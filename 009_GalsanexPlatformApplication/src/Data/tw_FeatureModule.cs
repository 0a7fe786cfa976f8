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
    /// Maps to dbo.tw_FeatureModule, the row that FeatureModule reads and writes; one column for each
    /// DataField property of FeatureModule.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_FeatureModule")]
    public partial class tw_FeatureModule : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _FeatureModuleID;

        private System.Guid _FeatureID;

        private string _ModuleCode;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Feature> _tw_Feature;

        public tw_FeatureModule()
        {
            this._tw_Feature = default(EntityRef<tw_Feature>);
        }

        [Column(Storage="_FeatureModuleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid FeatureModuleID
        {
            get
            {
                return this._FeatureModuleID;
            }
            set
            {
                if ((this._FeatureModuleID != value))
                {
                    this.SendPropertyChanging();
                    this._FeatureModuleID = value;
                    this.SendPropertyChanged("FeatureModuleID");
                }
            }
        }

        [Column(Storage="_FeatureID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid FeatureID
        {
            get
            {
                return this._FeatureID;
            }
            set
            {
                if ((this._FeatureID != value))
                {
                    if (this._tw_Feature.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FeatureID = value;
                    this.SendPropertyChanged("FeatureID");
                }
            }
        }

        [Column(Storage="_ModuleCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string ModuleCode
        {
            get
            {
                return this._ModuleCode;
            }
            set
            {
                if ((this._ModuleCode != value))
                {
                    this.SendPropertyChanging();
                    this._ModuleCode = value;
                    this.SendPropertyChanged("ModuleCode");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Feature_tw_FeatureModule", Storage="_tw_Feature", ThisKey="FeatureID", OtherKey="FeatureID", IsForeignKey=true)]
        public tw_Feature tw_Feature
        {
            get
            {
                return this._tw_Feature.Entity;
            }
            set
            {
                tw_Feature previousValue = this._tw_Feature.Entity;
                if (((previousValue != value)
                            || (this._tw_Feature.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Feature.Entity = null;
                        previousValue.tw_FeatureModules.Remove(this);
                    }
                    this._tw_Feature.Entity = value;
                    if ((value != null))
                    {
                        value.tw_FeatureModules.Add(this);
                        this._FeatureID = value.FeatureID;
                    }
                    else
                    {
                        this._FeatureID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Feature");
                }
            }
        }
    }
}
