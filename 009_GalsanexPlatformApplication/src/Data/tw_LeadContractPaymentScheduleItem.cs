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
    /// Maps to dbo.tw_LeadContractPaymentScheduleItem, the row that LeadContractPaymentScheduleItem reads and writes; one column for each
    /// DataField property of LeadContractPaymentScheduleItem.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadContractPaymentScheduleItem")]
    public partial class tw_LeadContractPaymentScheduleItem : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _LeadContractPaymentScheduleItemID;

        private System.Guid _LeadContractPaymentScheduleID;

        private string _DueDate;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private System.Nullable<decimal> _Percentage;

        private EntityRef<tw_LeadContractPaymentSchedule> _tw_LeadContractPaymentSchedule;

        public tw_LeadContractPaymentScheduleItem()
        {
            this._tw_LeadContractPaymentSchedule = default(EntityRef<tw_LeadContractPaymentSchedule>);
        }

        [Column(Storage="_LeadContractPaymentScheduleItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid LeadContractPaymentScheduleItemID
        {
            get
            {
                return this._LeadContractPaymentScheduleItemID;
            }
            set
            {
                if ((this._LeadContractPaymentScheduleItemID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadContractPaymentScheduleItemID = value;
                    this.SendPropertyChanged("LeadContractPaymentScheduleItemID");
                }
            }
        }

        [Column(Storage="_LeadContractPaymentScheduleID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LeadContractPaymentScheduleID
        {
            get
            {
                return this._LeadContractPaymentScheduleID;
            }
            set
            {
                if ((this._LeadContractPaymentScheduleID != value))
                {
                    if (this._tw_LeadContractPaymentSchedule.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._LeadContractPaymentScheduleID = value;
                    this.SendPropertyChanged("LeadContractPaymentScheduleID");
                }
            }
        }

        [Column(Storage="_DueDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string DueDate
        {
            get
            {
                return this._DueDate;
            }
            set
            {
                if ((this._DueDate != value))
                {
                    this.SendPropertyChanging();
                    this._DueDate = value;
                    this.SendPropertyChanged("DueDate");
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

        [Column(Storage="_Percentage", DbType="Decimal(9,4)")]
        public System.Nullable<decimal> Percentage
        {
            get
            {
                return this._Percentage;
            }
            set
            {
                if ((this._Percentage != value))
                {
                    this.SendPropertyChanging();
                    this._Percentage = value;
                    this.SendPropertyChanged("Percentage");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadContractPaymentSchedule_tw_LeadContractPaymentScheduleItem", Storage="_tw_LeadContractPaymentSchedule", ThisKey="LeadContractPaymentScheduleID", OtherKey="LeadContractPaymentScheduleID", IsForeignKey=true)]
        public tw_LeadContractPaymentSchedule tw_LeadContractPaymentSchedule
        {
            get
            {
                return this._tw_LeadContractPaymentSchedule.Entity;
            }
            set
            {
                tw_LeadContractPaymentSchedule previousValue = this._tw_LeadContractPaymentSchedule.Entity;
                if (((previousValue != value)
                            || (this._tw_LeadContractPaymentSchedule.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_LeadContractPaymentSchedule.Entity = null;
                        previousValue.tw_LeadContractPaymentScheduleItems.Remove(this);
                    }
                    this._tw_LeadContractPaymentSchedule.Entity = value;
                    if ((value != null))
                    {
                        value.tw_LeadContractPaymentScheduleItems.Add(this);
                        this._LeadContractPaymentScheduleID = value.LeadContractPaymentScheduleID;
                    }
                    else
                    {
                        this._LeadContractPaymentScheduleID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_LeadContractPaymentSchedule");
                }
            }
        }
    }
}
