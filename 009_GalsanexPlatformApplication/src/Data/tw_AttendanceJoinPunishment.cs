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
    /// Maps to dbo.tw_AttendanceJoinPunishment, the row that AttendanceJoinPunishment reads and writes; one column for each
    /// DataField property of AttendanceJoinPunishment.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AttendanceJoinPunishment")]
    public partial class tw_AttendanceJoinPunishment : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _AttendanceJoinPunishmentID;

        private System.Guid _AttendanceID;

        private System.Guid _PunishmentID;

        private bool _IsClosed;

        private bool _Mute;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Punishment> _tw_Punishment;

        private EntityRef<tw_Attendance> _tw_Attendance;

        public tw_AttendanceJoinPunishment()
        {
            this._tw_Punishment = default(EntityRef<tw_Punishment>);
            this._tw_Attendance = default(EntityRef<tw_Attendance>);
        }

        [Column(Storage="_AttendanceJoinPunishmentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid AttendanceJoinPunishmentID
        {
            get
            {
                return this._AttendanceJoinPunishmentID;
            }
            set
            {
                if ((this._AttendanceJoinPunishmentID != value))
                {
                    this.SendPropertyChanging();
                    this._AttendanceJoinPunishmentID = value;
                    this.SendPropertyChanged("AttendanceJoinPunishmentID");
                }
            }
        }

        [Column(Storage="_AttendanceID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid AttendanceID
        {
            get
            {
                return this._AttendanceID;
            }
            set
            {
                if ((this._AttendanceID != value))
                {
                    if (this._tw_Attendance.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AttendanceID = value;
                    this.SendPropertyChanged("AttendanceID");
                }
            }
        }

        [Column(Storage="_PunishmentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid PunishmentID
        {
            get
            {
                return this._PunishmentID;
            }
            set
            {
                if ((this._PunishmentID != value))
                {
                    if (this._tw_Punishment.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PunishmentID = value;
                    this.SendPropertyChanged("PunishmentID");
                }
            }
        }

        [Column(Storage="_IsClosed", DbType="Bit NOT NULL")]
        public bool IsClosed
        {
            get
            {
                return this._IsClosed;
            }
            set
            {
                if ((this._IsClosed != value))
                {
                    this.SendPropertyChanging();
                    this._IsClosed = value;
                    this.SendPropertyChanged("IsClosed");
                }
            }
        }

        [Column(Storage="_Mute", DbType="Bit NOT NULL")]
        public bool Mute
        {
            get
            {
                return this._Mute;
            }
            set
            {
                if ((this._Mute != value))
                {
                    this.SendPropertyChanging();
                    this._Mute = value;
                    this.SendPropertyChanged("Mute");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Punishment_tw_AttendanceJoinPunishment", Storage="_tw_Punishment", ThisKey="PunishmentID", OtherKey="PunishmentID", IsForeignKey=true)]
        public tw_Punishment tw_Punishment
        {
            get
            {
                return this._tw_Punishment.Entity;
            }
            set
            {
                tw_Punishment previousValue = this._tw_Punishment.Entity;
                if (((previousValue != value)
                            || (this._tw_Punishment.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Punishment.Entity = null;
                        previousValue.tw_AttendanceJoinPunishments.Remove(this);
                    }
                    this._tw_Punishment.Entity = value;
                    if ((value != null))
                    {
                        value.tw_AttendanceJoinPunishments.Add(this);
                        this._PunishmentID = value.PunishmentID;
                    }
                    else
                    {
                        this._PunishmentID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Punishment");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Attendance_tw_AttendanceJoinPunishment", Storage="_tw_Attendance", ThisKey="AttendanceID", OtherKey="AttendanceID", IsForeignKey=true)]
        public tw_Attendance tw_Attendance
        {
            get
            {
                return this._tw_Attendance.Entity;
            }
            set
            {
                tw_Attendance previousValue = this._tw_Attendance.Entity;
                if (((previousValue != value)
                            || (this._tw_Attendance.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Attendance.Entity = null;
                        previousValue.tw_AttendanceJoinPunishments.Remove(this);
                    }
                    this._tw_Attendance.Entity = value;
                    if ((value != null))
                    {
                        value.tw_AttendanceJoinPunishments.Add(this);
                        this._AttendanceID = value.AttendanceID;
                    }
                    else
                    {
                        this._AttendanceID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Attendance");
                }
            }
        }
    }
}
