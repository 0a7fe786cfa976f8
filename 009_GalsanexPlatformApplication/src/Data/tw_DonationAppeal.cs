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
    /// Maps to dbo.tw_DonationAppeal, the row that DonationAppeal reads and writes; one column for each
    /// DataField property of DonationAppeal.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DonationAppeal")]
    public partial class tw_DonationAppeal : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DonationAppealID;

        private string _Title;

        private string _Code;

        private decimal _GoalAmount;

        private bool _Active;

        private bool _IsPublic;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private System.Nullable<System.Guid> _DonationCampaignID;

        private EntitySet<tw_DonationRecurTemplate> _tw_DonationRecurTemplates;

        private EntitySet<tw_DonationTemplate> _tw_DonationTemplates;

        private EntitySet<tw_Donation> _tw_Donations;

        public tw_DonationAppeal()
        {
            this._tw_DonationRecurTemplates = new EntitySet<tw_DonationRecurTemplate>(new Action<tw_DonationRecurTemplate>(this.attach_tw_DonationRecurTemplates), new Action<tw_DonationRecurTemplate>(this.detach_tw_DonationRecurTemplates));
            this._tw_DonationTemplates = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates));
            this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
        }

        [Column(Storage="_DonationAppealID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DonationAppealID
        {
            get
            {
                return this._DonationAppealID;
            }
            set
            {
                if ((this._DonationAppealID != value))
                {
                    this.SendPropertyChanging();
                    this._DonationAppealID = value;
                    this.SendPropertyChanged("DonationAppealID");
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

        [Column(Storage="_Code", DbType="NVarChar(50)")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                if ((this._Code != value))
                {
                    this.SendPropertyChanging();
                    this._Code = value;
                    this.SendPropertyChanged("Code");
                }
            }
        }

        [Column(Storage="_GoalAmount", DbType="Money NOT NULL")]
        public decimal GoalAmount
        {
            get
            {
                return this._GoalAmount;
            }
            set
            {
                if ((this._GoalAmount != value))
                {
                    this.SendPropertyChanging();
                    this._GoalAmount = value;
                    this.SendPropertyChanged("GoalAmount");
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

        [Column(Storage="_IsPublic", DbType="Bit NOT NULL")]
        public bool IsPublic
        {
            get
            {
                return this._IsPublic;
            }
            set
            {
                if ((this._IsPublic != value))
                {
                    this.SendPropertyChanging();
                    this._IsPublic = value;
                    this.SendPropertyChanged("IsPublic");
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

        [Column(Storage="_DonationCampaignID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> DonationCampaignID
        {
            get
            {
                return this._DonationCampaignID;
            }
            set
            {
                if ((this._DonationCampaignID != value))
                {
                    this.SendPropertyChanging();
                    this._DonationCampaignID = value;
                    this.SendPropertyChanged("DonationCampaignID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationAppeal_tw_DonationRecurTemplate", Storage="_tw_DonationRecurTemplates", ThisKey="DonationAppealID", OtherKey="DonationAppealID")]
        public EntitySet<tw_DonationRecurTemplate> tw_DonationRecurTemplates
        {
            get
            {
                return this._tw_DonationRecurTemplates;
            }
            set
            {
                this._tw_DonationRecurTemplates.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationAppeal_tw_DonationTemplate", Storage="_tw_DonationTemplates", ThisKey="DonationAppealID", OtherKey="DonationAppealID")]
        public EntitySet<tw_DonationTemplate> tw_DonationTemplates
        {
            get
            {
                return this._tw_DonationTemplates;
            }
            set
            {
                this._tw_DonationTemplates.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationAppeal_tw_Donation", Storage="_tw_Donations", ThisKey="DonationAppealID", OtherKey="DonationAppealID")]
        public EntitySet<tw_Donation> tw_Donations
        {
            get
            {
                return this._tw_Donations;
            }
            set
            {
                this._tw_Donations.Assign(value);
            }
        }

        private void attach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationAppeal = this;
        }

        private void detach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationAppeal = null;
        }

        private void attach_tw_DonationTemplates(tw_DonationTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationAppeal = this;
        }

        private void detach_tw_DonationTemplates(tw_DonationTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationAppeal = null;
        }

        private void attach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationAppeal = this;
        }

        private void detach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationAppeal = null;
        }
    }
}
