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
    /// Maps to dbo.tw_FilterCondition, the row that FilterCondition reads and writes; one column for each
    /// DataField property of FilterCondition.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_FilterCondition")]
    public partial class tw_FilterCondition : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _FilterConditionID;

        private System.Guid _ParentFilterID;

        private System.Nullable<System.Guid> _FilterID;

        private int _OpeningParens;

        private int _ClosingParens;

        private int _Order;

        private string _PropertyName;

        private string _Operator;

        private string _Conditional;

        private string _Value;

        private string _Title;

        private string _SystemFilter;

        private System.Nullable<int> _LastCount;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private bool _AllowRuntime;

        private string _RuntimeParameterTitle;

        private EntityRef<tw_Filter> _tw_Filter;

        private EntityRef<tw_Filter> _tw_Filter1;

        public tw_FilterCondition()
        {
            this._tw_Filter = default(EntityRef<tw_Filter>);
            this._tw_Filter1 = default(EntityRef<tw_Filter>);
        }

        [Column(Storage="_FilterConditionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid FilterConditionID
        {
            get
            {
                return this._FilterConditionID;
            }
            set
            {
                if ((this._FilterConditionID != value))
                {
                    this.SendPropertyChanging();
                    this._FilterConditionID = value;
                    this.SendPropertyChanged("FilterConditionID");
                }
            }
        }

        [Column(Storage="_ParentFilterID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ParentFilterID
        {
            get
            {
                return this._ParentFilterID;
            }
            set
            {
                if ((this._ParentFilterID != value))
                {
                    if (this._tw_Filter.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ParentFilterID = value;
                    this.SendPropertyChanged("ParentFilterID");
                }
            }
        }

        [Column(Storage="_FilterID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> FilterID
        {
            get
            {
                return this._FilterID;
            }
            set
            {
                if ((this._FilterID != value))
                {
                    if (this._tw_Filter1.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FilterID = value;
                    this.SendPropertyChanged("FilterID");
                }
            }
        }

        [Column(Storage="_OpeningParens", DbType="Int NOT NULL")]
        public int OpeningParens
        {
            get
            {
                return this._OpeningParens;
            }
            set
            {
                if ((this._OpeningParens != value))
                {
                    this.SendPropertyChanging();
                    this._OpeningParens = value;
                    this.SendPropertyChanged("OpeningParens");
                }
            }
        }

        [Column(Storage="_ClosingParens", DbType="Int NOT NULL")]
        public int ClosingParens
        {
            get
            {
                return this._ClosingParens;
            }
            set
            {
                if ((this._ClosingParens != value))
                {
                    this.SendPropertyChanging();
                    this._ClosingParens = value;
                    this.SendPropertyChanged("ClosingParens");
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

        [Column(Storage="_PropertyName", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_Operator", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Operator
        {
            get
            {
                return this._Operator;
            }
            set
            {
                if ((this._Operator != value))
                {
                    this.SendPropertyChanging();
                    this._Operator = value;
                    this.SendPropertyChanged("Operator");
                }
            }
        }

        [Column(Storage="_Conditional", DbType="NVarChar(MAX)")]
        public string Conditional
        {
            get
            {
                return this._Conditional;
            }
            set
            {
                if ((this._Conditional != value))
                {
                    this.SendPropertyChanging();
                    this._Conditional = value;
                    this.SendPropertyChanged("Conditional");
                }
            }
        }

        [Column(Storage="_Value", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_Title", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_SystemFilter", DbType="NVarChar(MAX)")]
        public string SystemFilter
        {
            get
            {
                return this._SystemFilter;
            }
            set
            {
                if ((this._SystemFilter != value))
                {
                    this.SendPropertyChanging();
                    this._SystemFilter = value;
                    this.SendPropertyChanged("SystemFilter");
                }
            }
        }

        [Column(Storage="_LastCount", DbType="Int")]
        public System.Nullable<int> LastCount
        {
            get
            {
                return this._LastCount;
            }
            set
            {
                if ((this._LastCount != value))
                {
                    this.SendPropertyChanging();
                    this._LastCount = value;
                    this.SendPropertyChanged("LastCount");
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

        [Column(Storage="_AllowRuntime", DbType="Bit NOT NULL")]
        public bool AllowRuntime
        {
            get
            {
                return this._AllowRuntime;
            }
            set
            {
                if ((this._AllowRuntime != value))
                {
                    this.SendPropertyChanging();
                    this._AllowRuntime = value;
                    this.SendPropertyChanged("AllowRuntime");
                }
            }
        }

        [Column(Storage="_RuntimeParameterTitle", DbType="NVarChar(1000)")]
        public string RuntimeParameterTitle
        {
            get
            {
                return this._RuntimeParameterTitle;
            }
            set
            {
                if ((this._RuntimeParameterTitle != value))
                {
                    this.SendPropertyChanging();
                    this._RuntimeParameterTitle = value;
                    this.SendPropertyChanged("RuntimeParameterTitle");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Filter_tw_FilterCondition", Storage="_tw_Filter", ThisKey="ParentFilterID", OtherKey="FilterID", IsForeignKey=true)]
        public tw_Filter tw_Filter
        {
            get
            {
                return this._tw_Filter.Entity;
            }
            set
            {
                tw_Filter previousValue = this._tw_Filter.Entity;
                if (((previousValue != value)
                            || (this._tw_Filter.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Filter.Entity = null;
                        previousValue.tw_FilterConditions.Remove(this);
                    }
                    this._tw_Filter.Entity = value;
                    if ((value != null))
                    {
                        value.tw_FilterConditions.Add(this);
                        this._ParentFilterID = value.FilterID;
                    }
                    else
                    {
                        this._ParentFilterID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Filter");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Filter_tw_FilterCondition1", Storage="_tw_Filter1", ThisKey="FilterID", OtherKey="FilterID", IsForeignKey=true)]
        public tw_Filter tw_Filter1
        {
            get
            {
                return this._tw_Filter1.Entity;
            }
            set
            {
                tw_Filter previousValue = this._tw_Filter1.Entity;
                if (((previousValue != value)
                            || (this._tw_Filter1.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Filter1.Entity = null;
                        previousValue.tw_FilterConditions1.Remove(this);
                    }
                    this._tw_Filter1.Entity = value;
                    if ((value != null))
                    {
                        value.tw_FilterConditions1.Add(this);
                        this._FilterID = value.FilterID;
                    }
                    else
                    {
                        this._FilterID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Filter1");
                }
            }
        }
    }
}
