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
    /// Maps to dbo.tw_ChartDateRange, the row that ChartDateRange reads and writes; one column for each
    /// DataField property of ChartDateRange.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ChartDateRange")]
    public partial class tw_ChartDateRange : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ChartDateRangeID;

        private System.Guid _ChartID;

        private string _Title;

        private int _Order;

        private string _SelectionType;

        private string _SelectionMode;

        private string _Color;

        private System.Nullable<System.Guid> _SuperTermID;

        private string _BeginDate;

        private string _EndDate;

        private string _AsOfDate;

        private string _SinceDate;

        private System.Nullable<int> _DiffDays;

        private System.Nullable<int> _DiffMonths;

        private System.Nullable<int> _DiffYears;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Chart> _tw_Chart;

        public tw_ChartDateRange()
        {
            this._tw_Chart = default(EntityRef<tw_Chart>);
        }

        [Column(Storage="_ChartDateRangeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ChartDateRangeID
        {
            get
            {
                return this._ChartDateRangeID;
            }
            set
            {
                if ((this._ChartDateRangeID != value))
                {
                    this.SendPropertyChanging();
                    this._ChartDateRangeID = value;
                    this.SendPropertyChanged("ChartDateRangeID");
                }
            }
        }

        [Column(Storage="_ChartID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ChartID
        {
            get
            {
                return this._ChartID;
            }
            set
            {
                if ((this._ChartID != value))
                {
                    if (this._tw_Chart.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ChartID = value;
                    this.SendPropertyChanged("ChartID");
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

        [Column(Storage="_SelectionType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string SelectionType
        {
            get
            {
                return this._SelectionType;
            }
            set
            {
                if ((this._SelectionType != value))
                {
                    this.SendPropertyChanging();
                    this._SelectionType = value;
                    this.SendPropertyChanged("SelectionType");
                }
            }
        }

        [Column(Storage="_SelectionMode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string SelectionMode
        {
            get
            {
                return this._SelectionMode;
            }
            set
            {
                if ((this._SelectionMode != value))
                {
                    this.SendPropertyChanging();
                    this._SelectionMode = value;
                    this.SendPropertyChanged("SelectionMode");
                }
            }
        }

        [Column(Storage="_Color", DbType="NVarChar(50)")]
        public string Color
        {
            get
            {
                return this._Color;
            }
            set
            {
                if ((this._Color != value))
                {
                    this.SendPropertyChanging();
                    this._Color = value;
                    this.SendPropertyChanged("Color");
                }
            }
        }

        [Column(Storage="_SuperTermID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> SuperTermID
        {
            get
            {
                return this._SuperTermID;
            }
            set
            {
                if ((this._SuperTermID != value))
                {
                    this.SendPropertyChanging();
                    this._SuperTermID = value;
                    this.SendPropertyChanged("SuperTermID");
                }
            }
        }

        [Column(Storage="_BeginDate", DbType="NVarChar(50)")]
        public string BeginDate
        {
            get
            {
                return this._BeginDate;
            }
            set
            {
                if ((this._BeginDate != value))
                {
                    this.SendPropertyChanging();
                    this._BeginDate = value;
                    this.SendPropertyChanged("BeginDate");
                }
            }
        }

        [Column(Storage="_EndDate", DbType="NVarChar(50)")]
        public string EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                if ((this._EndDate != value))
                {
                    this.SendPropertyChanging();
                    this._EndDate = value;
                    this.SendPropertyChanged("EndDate");
                }
            }
        }

        [Column(Storage="_AsOfDate", DbType="NVarChar(50)")]
        public string AsOfDate
        {
            get
            {
                return this._AsOfDate;
            }
            set
            {
                if ((this._AsOfDate != value))
                {
                    this.SendPropertyChanging();
                    this._AsOfDate = value;
                    this.SendPropertyChanged("AsOfDate");
                }
            }
        }

        [Column(Storage="_SinceDate", DbType="NVarChar(50)")]
        public string SinceDate
        {
            get
            {
                return this._SinceDate;
            }
            set
            {
                if ((this._SinceDate != value))
                {
                    this.SendPropertyChanging();
                    this._SinceDate = value;
                    this.SendPropertyChanged("SinceDate");
                }
            }
        }

        [Column(Storage="_DiffDays", DbType="Int")]
        public System.Nullable<int> DiffDays
        {
            get
            {
                return this._DiffDays;
            }
            set
            {
                if ((this._DiffDays != value))
                {
                    this.SendPropertyChanging();
                    this._DiffDays = value;
                    this.SendPropertyChanged("DiffDays");
                }
            }
        }

        [Column(Storage="_DiffMonths", DbType="Int")]
        public System.Nullable<int> DiffMonths
        {
            get
            {
                return this._DiffMonths;
            }
            set
            {
                if ((this._DiffMonths != value))
                {
                    this.SendPropertyChanging();
                    this._DiffMonths = value;
                    this.SendPropertyChanged("DiffMonths");
                }
            }
        }

        [Column(Storage="_DiffYears", DbType="Int")]
        public System.Nullable<int> DiffYears
        {
            get
            {
                return this._DiffYears;
            }
            set
            {
                if ((this._DiffYears != value))
                {
                    this.SendPropertyChanging();
                    this._DiffYears = value;
                    this.SendPropertyChanged("DiffYears");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Chart_tw_ChartDateRange", Storage="_tw_Chart", ThisKey="ChartID", OtherKey="ChartID", IsForeignKey=true)]
        public tw_Chart tw_Chart
        {
            get
            {
                return this._tw_Chart.Entity;
            }
            set
            {
                tw_Chart previousValue = this._tw_Chart.Entity;
                if (((previousValue != value)
                            || (this._tw_Chart.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Chart.Entity = null;
                        previousValue.tw_ChartDateRanges.Remove(this);
                    }
                    this._tw_Chart.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ChartDateRanges.Add(this);
                        this._ChartID = value.ChartID;
                    }
                    else
                    {
                        this._ChartID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Chart");
                }
            }
        }
    }
}
