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
    /// Maps to dbo.tw_OutsideTerm, the row that OutsideTerm reads and writes; one column for each
    /// DataField property of OutsideTerm.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_OutsideTerm")]
    public partial class tw_OutsideTerm : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _OutsideTermID;

        private System.Guid _OutsideSuperTermID;

        private string _BeginDate;

        private string _EndDate;

        private string _Abbreviation;

        private int _Order;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_OutsideSuperTerm> _tw_OutsideSuperTerm;

        public tw_OutsideTerm()
        {
            this._tw_OutsideSuperTerm = default(EntityRef<tw_OutsideSuperTerm>);
        }

        [Column(Storage="_OutsideTermID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid OutsideTermID
        {
            get
            {
                return this._OutsideTermID;
            }
            set
            {
                if ((this._OutsideTermID != value))
                {
                    this.SendPropertyChanging();
                    this._OutsideTermID = value;
                    this.SendPropertyChanged("OutsideTermID");
                }
            }
        }

        [Column(Storage="_OutsideSuperTermID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid OutsideSuperTermID
        {
            get
            {
                return this._OutsideSuperTermID;
            }
            set
            {
                if ((this._OutsideSuperTermID != value))
                {
                    if (this._tw_OutsideSuperTerm.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._OutsideSuperTermID = value;
                    this.SendPropertyChanged("OutsideSuperTermID");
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

        [Column(Storage="_Abbreviation", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
        public string Abbreviation
        {
            get
            {
                return this._Abbreviation;
            }
            set
            {
                if ((this._Abbreviation != value))
                {
                    this.SendPropertyChanging();
                    this._Abbreviation = value;
                    this.SendPropertyChanged("Abbreviation");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_OutsideSuperTerm_tw_OutsideTerm", Storage="_tw_OutsideSuperTerm", ThisKey="OutsideSuperTermID", OtherKey="OutsideSuperTermID", IsForeignKey=true)]
        public tw_OutsideSuperTerm tw_OutsideSuperTerm
        {
            get
            {
                return this._tw_OutsideSuperTerm.Entity;
            }
            set
            {
                tw_OutsideSuperTerm previousValue = this._tw_OutsideSuperTerm.Entity;
                if (((previousValue != value)
                            || (this._tw_OutsideSuperTerm.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_OutsideSuperTerm.Entity = null;
                        previousValue.tw_OutsideTerms.Remove(this);
                    }
                    this._tw_OutsideSuperTerm.Entity = value;
                    if ((value != null))
                    {
                        value.tw_OutsideTerms.Add(this);
                        this._OutsideSuperTermID = value.OutsideSuperTermID;
                    }
                    else
                    {
                        this._OutsideSuperTermID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_OutsideSuperTerm");
                }
            }
        }
    }
}
