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
    /// Maps to dbo.tw_DonationCampaign, the row that DonationCampaign reads and writes; one column for each
    /// DataField property of DonationCampaign.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DonationCampaign")]
    public partial class tw_DonationCampaign : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DonationCampaignID;

        private string _Title;

        private string _Code;

        private string _BeginDate;

        private string _EndDate;

        private decimal _GoalAmount;

        private bool _Active;

        private bool _IsPublic;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_DonationRecurTemplate> _tw_DonationRecurTemplates;

        private EntitySet<tw_Fund> _tw_Funds;

        private EntitySet<tw_DonationTemplate> _tw_DonationTemplates;

        private EntitySet<tw_Donation> _tw_Donations;

        public tw_DonationCampaign()
        {
            this._tw_DonationRecurTemplates = new EntitySet<tw_DonationRecurTemplate>(new Action<tw_DonationRecurTemplate>(this.attach_tw_DonationRecurTemplates), new Action<tw_DonationRecurTemplate>(this.detach_tw_DonationRecurTemplates));
            this._tw_Funds = new EntitySet<tw_Fund>(new Action<tw_Fund>(this.attach_tw_Funds), new Action<tw_Fund>(this.detach_tw_Funds));
            this._tw_DonationTemplates = new EntitySet<tw_DonationTemplate>(new Action<tw_DonationTemplate>(this.attach_tw_DonationTemplates), new Action<tw_DonationTemplate>(this.detach_tw_DonationTemplates));
            this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
        }

        [Column(Storage="_DonationCampaignID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DonationCampaignID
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

        [Column(Storage="_BeginDate", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_EndDate", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationCampaign_tw_DonationRecurTemplate", Storage="_tw_DonationRecurTemplates", ThisKey="DonationCampaignID", OtherKey="DonationCampaignID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationCampaign_tw_Fund", Storage="_tw_Funds", ThisKey="DonationCampaignID", OtherKey="DonationCampaignID")]
        public EntitySet<tw_Fund> tw_Funds
        {
            get
            {
                return this._tw_Funds;
            }
            set
            {
                this._tw_Funds.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationCampaign_tw_DonationTemplate", Storage="_tw_DonationTemplates", ThisKey="DonationCampaignID", OtherKey="DonationCampaignID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationCampaign_tw_Donation", Storage="_tw_Donations", ThisKey="DonationCampaignID", OtherKey="DonationCampaignID")]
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
            entity.tw_DonationCampaign = this;
        }

        private void detach_tw_DonationRecurTemplates(tw_DonationRecurTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationCampaign = null;
        }

        private void attach_tw_Funds(tw_Fund entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationCampaign = this;
        }

        private void detach_tw_Funds(tw_Fund entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationCampaign = null;
        }

        private void attach_tw_DonationTemplates(tw_DonationTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationCampaign = this;
        }

        private void detach_tw_DonationTemplates(tw_DonationTemplate entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationCampaign = null;
        }

        private void attach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationCampaign = this;
        }

        private void detach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationCampaign = null;
        }
    }
}
