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
    /// Maps to dbo.tw_DonationPledgeLog, the row that DonationPledgeLog reads and writes; one column for each
    /// DataField property of DonationPledgeLog.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DonationPledgeLog")]
    public partial class tw_DonationPledgeLog : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DonationPledgeLogID;

        private System.Guid _DonationID;

        private string _LogDate;

        private string _Message;

        private System.Nullable<decimal> _OldAmount;

        private System.Nullable<decimal> _NewAmount;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Donation> _tw_Donation;

        public tw_DonationPledgeLog()
        {
            this._tw_Donation = default(EntityRef<tw_Donation>);
        }

        [Column(Storage="_DonationPledgeLogID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DonationPledgeLogID
        {
            get
            {
                return this._DonationPledgeLogID;
            }
            set
            {
                if ((this._DonationPledgeLogID != value))
                {
                    this.SendPropertyChanging();
                    this._DonationPledgeLogID = value;
                    this.SendPropertyChanged("DonationPledgeLogID");
                }
            }
        }

        [Column(Storage="_DonationID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DonationID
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

        [Column(Storage="_LogDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string LogDate
        {
            get
            {
                return this._LogDate;
            }
            set
            {
                if ((this._LogDate != value))
                {
                    this.SendPropertyChanging();
                    this._LogDate = value;
                    this.SendPropertyChanged("LogDate");
                }
            }
        }

        [Column(Storage="_Message", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Message
        {
            get
            {
                return this._Message;
            }
            set
            {
                if ((this._Message != value))
                {
                    this.SendPropertyChanging();
                    this._Message = value;
                    this.SendPropertyChanged("Message");
                }
            }
        }

        [Column(Storage="_OldAmount", DbType="Money")]
        public System.Nullable<decimal> OldAmount
        {
            get
            {
                return this._OldAmount;
            }
            set
            {
                if ((this._OldAmount != value))
                {
                    this.SendPropertyChanging();
                    this._OldAmount = value;
                    this.SendPropertyChanged("OldAmount");
                }
            }
        }

        [Column(Storage="_NewAmount", DbType="Money")]
        public System.Nullable<decimal> NewAmount
        {
            get
            {
                return this._NewAmount;
            }
            set
            {
                if ((this._NewAmount != value))
                {
                    this.SendPropertyChanging();
                    this._NewAmount = value;
                    this.SendPropertyChanged("NewAmount");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Donation_tw_DonationPledgeLog", Storage="_tw_Donation", ThisKey="DonationID", OtherKey="DonationID", IsForeignKey=true)]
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
                        previousValue.tw_DonationPledgeLogs.Remove(this);
                    }
                    this._tw_Donation.Entity = value;
                    if ((value != null))
                    {
                        value.tw_DonationPledgeLogs.Add(this);
                        this._DonationID = value.DonationID;
                    }
                    else
                    {
                        this._DonationID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Donation");
                }
            }
        }
    }
}
