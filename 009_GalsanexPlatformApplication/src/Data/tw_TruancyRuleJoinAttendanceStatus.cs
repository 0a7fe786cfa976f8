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
    /// Maps to dbo.tw_TruancyRuleJoinAttendanceStatus, the row that TruancyRuleJoinAttendanceStatus reads and writes; one column for each
    /// DataField property of TruancyRuleJoinAttendanceStatus.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TruancyRuleJoinAttendanceStatus")]
    public partial class tw_TruancyRuleJoinAttendanceStatus : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _TruancyRuleJoinAttendanceStatusID;

        private System.Guid _TruancyRuleID;

        private System.Guid _AttendanceStatusID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_AttendanceStatus> _tw_AttendanceStatus;

        public tw_TruancyRuleJoinAttendanceStatus()
        {
            this._tw_AttendanceStatus = default(EntityRef<tw_AttendanceStatus>);
        }

        [Column(Storage="_TruancyRuleJoinAttendanceStatusID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TruancyRuleJoinAttendanceStatusID
        {
            get
            {
                return this._TruancyRuleJoinAttendanceStatusID;
            }
            set
            {
                if ((this._TruancyRuleJoinAttendanceStatusID != value))
                {
                    this.SendPropertyChanging();
                    this._TruancyRuleJoinAttendanceStatusID = value;
                    this.SendPropertyChanged("TruancyRuleJoinAttendanceStatusID");
                }
            }
        }

        [Column(Storage="_TruancyRuleID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid TruancyRuleID
        {
            get
            {
                return this._TruancyRuleID;
            }
            set
            {
                if ((this._TruancyRuleID != value))
                {
                    this.SendPropertyChanging();
                    this._TruancyRuleID = value;
                    this.SendPropertyChanged("TruancyRuleID");
                }
            }
        }

        [Column(Storage="_AttendanceStatusID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid AttendanceStatusID
        {
            get
            {
                return this._AttendanceStatusID;
            }
            set
            {
                if ((this._AttendanceStatusID != value))
                {
                    if (this._tw_AttendanceStatus.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AttendanceStatusID = value;
                    this.SendPropertyChanged("AttendanceStatusID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_AttendanceStatus_tw_TruancyRuleJoinAttendanceStatus", Storage="_tw_AttendanceStatus", ThisKey="AttendanceStatusID", OtherKey="AttendanceStatusID", IsForeignKey=true)]
        public tw_AttendanceStatus tw_AttendanceStatus
        {
            get
            {
                return this._tw_AttendanceStatus.Entity;
            }
            set
            {
                tw_AttendanceStatus previousValue = this._tw_AttendanceStatus.Entity;
                if (((previousValue != value)
                            || (this._tw_AttendanceStatus.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_AttendanceStatus.Entity = null;
                        previousValue.tw_TruancyRuleJoinAttendanceStatus.Remove(this);
                    }
                    this._tw_AttendanceStatus.Entity = value;
                    if ((value != null))
                    {
                        value.tw_TruancyRuleJoinAttendanceStatus.Add(this);
                        this._AttendanceStatusID = value.AttendanceStatusID;
                    }
                    else
                    {
                        this._AttendanceStatusID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_AttendanceStatus");
                }
            }
        }
    }
}
