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
    /// Maps to dbo.tw_ChartDataColumn, the row that ChartDataColumn reads and writes; one column for each
    /// DataField property of ChartDataColumn.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ChartDataColumn")]
    public partial class tw_ChartDataColumn : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ChartDataColumnID;

        private System.Guid _ChartID;

        private string _DataColumnID;

        private string _OverrideTitle;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Chart> _tw_Chart;

        public tw_ChartDataColumn()
        {
            this._tw_Chart = default(EntityRef<tw_Chart>);
        }

        [Column(Storage="_ChartDataColumnID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ChartDataColumnID
        {
            get
            {
                return this._ChartDataColumnID;
            }
            set
            {
                if ((this._ChartDataColumnID != value))
                {
                    this.SendPropertyChanging();
                    this._ChartDataColumnID = value;
                    this.SendPropertyChanged("ChartDataColumnID");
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

        [Column(Storage="_DataColumnID", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string DataColumnID
        {
            get
            {
                return this._DataColumnID;
            }
            set
            {
                if ((this._DataColumnID != value))
                {
                    this.SendPropertyChanging();
                    this._DataColumnID = value;
                    this.SendPropertyChanged("DataColumnID");
                }
            }
        }

        [Column(Storage="_OverrideTitle", DbType="NVarChar(100)")]
        public string OverrideTitle
        {
            get
            {
                return this._OverrideTitle;
            }
            set
            {
                if ((this._OverrideTitle != value))
                {
                    this.SendPropertyChanging();
                    this._OverrideTitle = value;
                    this.SendPropertyChanged("OverrideTitle");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Chart_tw_ChartDataColumn", Storage="_tw_Chart", ThisKey="ChartID", OtherKey="ChartID", IsForeignKey=true)]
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
                        previousValue.tw_ChartDataColumns.Remove(this);
                    }
                    this._tw_Chart.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ChartDataColumns.Add(this);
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
