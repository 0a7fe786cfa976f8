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
    /// Maps to dbo.tw_HealthCondition. No data object wraps this row; its columns are the ones the code
    /// reads.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HealthCondition")]
    public partial class tw_HealthCondition : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _HealthConditionID;

        private string _Type;

        private string _Title;

        private string _Description;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_HealthConditionJoinHealthInfo> _tw_HealthConditionJoinHealthInfos;

        public tw_HealthCondition()
        {
            this._tw_HealthConditionJoinHealthInfos = new EntitySet<tw_HealthConditionJoinHealthInfo>(new Action<tw_HealthConditionJoinHealthInfo>(this.attach_tw_HealthConditionJoinHealthInfos), new Action<tw_HealthConditionJoinHealthInfo>(this.detach_tw_HealthConditionJoinHealthInfos));
        }

        [Column(Storage="_HealthConditionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid HealthConditionID
        {
            get
            {
                return this._HealthConditionID;
            }
            set
            {
                if ((this._HealthConditionID != value))
                {
                    this.SendPropertyChanging();
                    this._HealthConditionID = value;
                    this.SendPropertyChanged("HealthConditionID");
                }
            }
        }

        [Column(Storage="_Type", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_Title", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Description", DbType="NVarChar(MAX)")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_HealthCondition_tw_HealthConditionJoinHealthInfo", Storage="_tw_HealthConditionJoinHealthInfos", ThisKey="HealthConditionID", OtherKey="HealthConditionID")]
        public EntitySet<tw_HealthConditionJoinHealthInfo> tw_HealthConditionJoinHealthInfos
        {
            get
            {
                return this._tw_HealthConditionJoinHealthInfos;
            }
            set
            {
                this._tw_HealthConditionJoinHealthInfos.Assign(value);
            }
        }

        private void attach_tw_HealthConditionJoinHealthInfos(tw_HealthConditionJoinHealthInfo entity)
        {
            this.SendPropertyChanging();
            entity.tw_HealthCondition = this;
        }

        private void detach_tw_HealthConditionJoinHealthInfos(tw_HealthConditionJoinHealthInfo entity)
        {
            this.SendPropertyChanging();
            entity.tw_HealthCondition = null;
        }
    }
}
