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
    /// Maps to dbo.tw_FeatureVersion, the row that FeatureVersion reads and writes; one column for each
    /// DataField property of FeatureVersion.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_FeatureVersion")]
    public partial class tw_FeatureVersion : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _FeatureVersionID;

        private string _Title;

        private string _Description;

        private string _MilestoneDate;

        private bool _Default;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Feature> _tw_Features;

        public tw_FeatureVersion()
        {
            this._tw_Features = new EntitySet<tw_Feature>(new Action<tw_Feature>(this.attach_tw_Features), new Action<tw_Feature>(this.detach_tw_Features));
        }

        [Column(Storage="_FeatureVersionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid FeatureVersionID
        {
            get
            {
                return this._FeatureVersionID;
            }
            set
            {
                if ((this._FeatureVersionID != value))
                {
                    this.SendPropertyChanging();
                    this._FeatureVersionID = value;
                    this.SendPropertyChanged("FeatureVersionID");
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

        [Column(Storage="_MilestoneDate", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string MilestoneDate
        {
            get
            {
                return this._MilestoneDate;
            }
            set
            {
                if ((this._MilestoneDate != value))
                {
                    this.SendPropertyChanging();
                    this._MilestoneDate = value;
                    this.SendPropertyChanged("MilestoneDate");
                }
            }
        }

        [Column(Storage="_Default", Name="[Default]", DbType="Bit NOT NULL")]
        public bool Default
        {
            get
            {
                return this._Default;
            }
            set
            {
                if ((this._Default != value))
                {
                    this.SendPropertyChanging();
                    this._Default = value;
                    this.SendPropertyChanged("Default");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_FeatureVersion_tw_Feature", Storage="_tw_Features", ThisKey="FeatureVersionID", OtherKey="FeatureVersionID")]
        public EntitySet<tw_Feature> tw_Features
        {
            get
            {
                return this._tw_Features;
            }
            set
            {
                this._tw_Features.Assign(value);
            }
        }

        private void attach_tw_Features(tw_Feature entity)
        {
            this.SendPropertyChanging();
            entity.tw_FeatureVersion = this;
        }

        private void detach_tw_Features(tw_Feature entity)
        {
            this.SendPropertyChanging();
            entity.tw_FeatureVersion = null;
        }
    }
}
