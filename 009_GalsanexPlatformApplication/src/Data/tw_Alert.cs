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
    /// Maps to dbo.tw_Alert, the row that Alert reads and writes; one column for each
    /// DataField property of Alert.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Alert")]
    public partial class tw_Alert : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _AlertID;

        private System.Guid _SystemAlertID;

        private string _OutputType;

        private System.Guid _DistributionListID;

        private System.Nullable<System.Guid> _ParentID;

        private System.Nullable<int> _ParentSystemClassID;

        private string _ComparisonData;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_Alert()
        {
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_AlertID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid AlertID
        {
            get
            {
                return this._AlertID;
            }
            set
            {
                if ((this._AlertID != value))
                {
                    this.SendPropertyChanging();
                    this._AlertID = value;
                    this.SendPropertyChanged("AlertID");
                }
            }
        }

        [Column(Storage="_SystemAlertID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid SystemAlertID
        {
            get
            {
                return this._SystemAlertID;
            }
            set
            {
                if ((this._SystemAlertID != value))
                {
                    this.SendPropertyChanging();
                    this._SystemAlertID = value;
                    this.SendPropertyChanged("SystemAlertID");
                }
            }
        }

        [Column(Storage="_OutputType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string OutputType
        {
            get
            {
                return this._OutputType;
            }
            set
            {
                if ((this._OutputType != value))
                {
                    this.SendPropertyChanging();
                    this._OutputType = value;
                    this.SendPropertyChanged("OutputType");
                }
            }
        }

        [Column(Storage="_DistributionListID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DistributionListID
        {
            get
            {
                return this._DistributionListID;
            }
            set
            {
                if ((this._DistributionListID != value))
                {
                    this.SendPropertyChanging();
                    this._DistributionListID = value;
                    this.SendPropertyChanged("DistributionListID");
                }
            }
        }

        [Column(Storage="_ParentID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ParentID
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

        [Column(Storage="_ParentSystemClassID", DbType="Int")]
        public System.Nullable<int> ParentSystemClassID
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

        [Column(Storage="_ComparisonData", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string ComparisonData
        {
            get
            {
                return this._ComparisonData;
            }
            set
            {
                if ((this._ComparisonData != value))
                {
                    this.SendPropertyChanging();
                    this._ComparisonData = value;
                    this.SendPropertyChanged("ComparisonData");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Alert", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
                        previousValue.tw_Alerts.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Alerts.Add(this);
                        this._ParentSystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        this._ParentSystemClassID = default(System.Nullable<int>);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }
    }
}
