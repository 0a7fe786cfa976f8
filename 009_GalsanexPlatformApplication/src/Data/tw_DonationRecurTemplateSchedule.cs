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
    /// Maps to dbo.tw_DonationRecurTemplateSchedule, the row that DonationRecurTemplateSchedule reads and writes; one column for each
    /// DataField property of DonationRecurTemplateSchedule.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DonationRecurTemplateSchedule")]
    public partial class tw_DonationRecurTemplateSchedule : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DonationRecurTemplateScheduleID;

        private System.Guid _DonationRecurTemplateID;

        private string _ScheduleDate;

        private System.Nullable<System.Guid> _DonationID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_DonationRecurTemplate> _tw_DonationRecurTemplate;

        private EntityRef<tw_Donation> _tw_Donation;

        public tw_DonationRecurTemplateSchedule()
        {
            this._tw_DonationRecurTemplate = default(EntityRef<tw_DonationRecurTemplate>);
            this._tw_Donation = default(EntityRef<tw_Donation>);
        }

        [Column(Storage="_DonationRecurTemplateScheduleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DonationRecurTemplateScheduleID
        {
            get
            {
                return this._DonationRecurTemplateScheduleID;
            }
            set
            {
                if ((this._DonationRecurTemplateScheduleID != value))
                {
                    this.SendPropertyChanging();
                    this._DonationRecurTemplateScheduleID = value;
                    this.SendPropertyChanged("DonationRecurTemplateScheduleID");
                }
            }
        }

        [Column(Storage="_DonationRecurTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DonationRecurTemplateID
        {
            get
            {
                return this._DonationRecurTemplateID;
            }
            set
            {
                if ((this._DonationRecurTemplateID != value))
                {
                    if (this._tw_DonationRecurTemplate.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._DonationRecurTemplateID = value;
                    this.SendPropertyChanged("DonationRecurTemplateID");
                }
            }
        }

        [Column(Storage="_ScheduleDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string ScheduleDate
        {
            get
            {
                return this._ScheduleDate;
            }
            set
            {
                if ((this._ScheduleDate != value))
                {
                    this.SendPropertyChanging();
                    this._ScheduleDate = value;
                    this.SendPropertyChanged("ScheduleDate");
                }
            }
        }

        [Column(Storage="_DonationID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> DonationID
        {
            get
            {
                return this._DonationID;
            }
            set
            {
                if ((this._DonationID != value))
                {
                    if (this._tw_Donation.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._DonationID = value;
                    this.SendPropertyChanged("DonationID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationRecurTemplate_tw_DonationRecurTemplateSchedule", Storage="_tw_DonationRecurTemplate", ThisKey="DonationRecurTemplateID", OtherKey="DonationRecurTemplateID", IsForeignKey=true)]
        public tw_DonationRecurTemplate tw_DonationRecurTemplate
        {
            get
            {
                return this._tw_DonationRecurTemplate.Entity;
            }
            set
            {
                tw_DonationRecurTemplate previousValue = this._tw_DonationRecurTemplate.Entity;
                if (((previousValue != value)
                            || (this._tw_DonationRecurTemplate.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_DonationRecurTemplate.Entity = null;
                        previousValue.tw_DonationRecurTemplateSchedules.Remove(this);
                    }
                    this._tw_DonationRecurTemplate.Entity = value;
                    if ((value != null))
                    {
                        value.tw_DonationRecurTemplateSchedules.Add(this);
                        this._DonationRecurTemplateID = value.DonationRecurTemplateID;
                    }
                    else
                    {
                        this._DonationRecurTemplateID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_DonationRecurTemplate");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Donation_tw_DonationRecurTemplateSchedule", Storage="_tw_Donation", ThisKey="DonationID", OtherKey="DonationID", IsForeignKey=true)]
        public tw_Donation tw_Donation
        {
            get
            {
                return this._tw_Donation.Entity;
            }
            set
            {
                tw_Donation previousValue = this._tw_Donation.Entity;
                if (((previousValue != value)
                            || (this._tw_Donation.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Donation.Entity = null;
                        previousValue.tw_DonationRecurTemplateSchedules.Remove(this);
                    }
                    this._tw_Donation.Entity = value;
                    if ((value != null))
                    {
                        value.tw_DonationRecurTemplateSchedules.Add(this);
                        this._DonationID = value.DonationID;
                    }
                    else
                    {
                        this._DonationID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Donation");
                }
            }
        }
    }
}
