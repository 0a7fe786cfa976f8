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
    /// Maps to dbo.tw_RecurrenceRule, the row that RecurrenceRule reads and writes; one column for each
    /// DataField property of RecurrenceRule.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_RecurrenceRule")]
    public partial class tw_RecurrenceRule : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _RecurrenceRuleID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private System.DateTime _BeginDate;

        private int _BeginTime;

        private int _EndTime;

        private System.Nullable<System.DateTime> _UntilDateTime;

        private System.Nullable<int> _Duration;

        private string _Frequency;

        private System.Nullable<int> _Count;

        private System.Nullable<int> _Interval;

        private string _ByDay;

        private string _ByMonth;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ActivityTimeSlot> _tw_ActivityTimeSlots;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_RecurrenceRule()
        {
            this._tw_ActivityTimeSlots = new EntitySet<tw_ActivityTimeSlot>(new Action<tw_ActivityTimeSlot>(this.attach_tw_ActivityTimeSlots), new Action<tw_ActivityTimeSlot>(this.detach_tw_ActivityTimeSlots));
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_RecurrenceRuleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid RecurrenceRuleID
        {
            get
            {
                return this._RecurrenceRuleID;
            }
            set
            {
                if ((this._RecurrenceRuleID != value))
                {
                    this.SendPropertyChanging();
                    this._RecurrenceRuleID = value;
                    this.SendPropertyChanged("RecurrenceRuleID");
                }
            }
        }

        [Column(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ParentID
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

        [Column(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
        public int ParentSystemClassID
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

        [Column(Storage="_BeginDate", DbType="DateTime NOT NULL")]
        public System.DateTime BeginDate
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

        [Column(Storage="_BeginTime", DbType="Int NOT NULL")]
        public int BeginTime
        {
            get
            {
                return this._BeginTime;
            }
            set
            {
                if ((this._BeginTime != value))
                {
                    this.SendPropertyChanging();
                    this._BeginTime = value;
                    this.SendPropertyChanged("BeginTime");
                }
            }
        }

        [Column(Storage="_EndTime", DbType="Int NOT NULL")]
        public int EndTime
        {
            get
            {
                return this._EndTime;
            }
            set
            {
                if ((this._EndTime != value))
                {
                    this.SendPropertyChanging();
                    this._EndTime = value;
                    this.SendPropertyChanged("EndTime");
                }
            }
        }

        [Column(Storage="_UntilDateTime", DbType="DateTime")]
        public System.Nullable<System.DateTime> UntilDateTime
        {
            get
            {
                return this._UntilDateTime;
            }
            set
            {
                if ((this._UntilDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._UntilDateTime = value;
                    this.SendPropertyChanged("UntilDateTime");
                }
            }
        }

        [Column(Storage="_Duration", DbType="Int")]
        public System.Nullable<int> Duration
        {
            get
            {
                return this._Duration;
            }
            set
            {
                if ((this._Duration != value))
                {
                    this.SendPropertyChanging();
                    this._Duration = value;
                    this.SendPropertyChanged("Duration");
                }
            }
        }

        [Column(Storage="_Frequency", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Frequency
        {
            get
            {
                return this._Frequency;
            }
            set
            {
                if ((this._Frequency != value))
                {
                    this.SendPropertyChanging();
                    this._Frequency = value;
                    this.SendPropertyChanged("Frequency");
                }
            }
        }

        [Column(Storage="_Count", DbType="Int")]
        public System.Nullable<int> Count
        {
            get
            {
                return this._Count;
            }
            set
            {
                if ((this._Count != value))
                {
                    this.SendPropertyChanging();
                    this._Count = value;
                    this.SendPropertyChanged("Count");
                }
            }
        }

        [Column(Storage="_Interval", DbType="Int")]
        public System.Nullable<int> Interval
        {
            get
            {
                return this._Interval;
            }
            set
            {
                if ((this._Interval != value))
                {
                    this.SendPropertyChanging();
                    this._Interval = value;
                    this.SendPropertyChanged("Interval");
                }
            }
        }

        [Column(Storage="_ByDay", DbType="NVarChar(MAX)")]
        public string ByDay
        {
            get
            {
                return this._ByDay;
            }
            set
            {
                if ((this._ByDay != value))
                {
                    this.SendPropertyChanging();
                    this._ByDay = value;
                    this.SendPropertyChanged("ByDay");
                }
            }
        }

        [Column(Storage="_ByMonth", DbType="NVarChar(MAX)")]
        public string ByMonth
        {
            get
            {
                return this._ByMonth;
            }
            set
            {
                if ((this._ByMonth != value))
                {
                    this.SendPropertyChanging();
                    this._ByMonth = value;
                    this.SendPropertyChanged("ByMonth");
                }
            }
        }

        [Column(Storage="_Active", DbType="Bit NOT NULL")]
        public bool Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                if ((this._Active != value))
                {
                    this.SendPropertyChanging();
                    this._Active = value;
                    this.SendPropertyChanged("Active");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_RecurrenceRule_tw_ActivityTimeSlot", Storage="_tw_ActivityTimeSlots", ThisKey="RecurrenceRuleID", OtherKey="RecurrenceRuleID")]
        public EntitySet<tw_ActivityTimeSlot> tw_ActivityTimeSlots
        {
            get
            {
                return this._tw_ActivityTimeSlots;
            }
            set
            {
                this._tw_ActivityTimeSlots.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_RecurrenceRule", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
                        previousValue.tw_RecurrenceRules.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_RecurrenceRules.Add(this);
                        this._ParentSystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        this._ParentSystemClassID = default(int);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        private void attach_tw_ActivityTimeSlots(tw_ActivityTimeSlot entity)
        {
            this.SendPropertyChanging();
            entity.tw_RecurrenceRule = this;
        }

        private void detach_tw_ActivityTimeSlots(tw_ActivityTimeSlot entity)
        {
            this.SendPropertyChanging();
            entity.tw_RecurrenceRule = null;
        }
    }
}
