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
    /// Maps to dbo.tw_DonationTemplateGivingLevel, the row that DonationTemplateGivingLevel reads and writes; one column for each
    /// DataField property of DonationTemplateGivingLevel.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DonationTemplateGivingLevel")]
    public partial class tw_DonationTemplateGivingLevel : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DonationTemplateGivingLevelID;

        private System.Guid _DonationTemplateID;

        private string _Title;

        private string _Description;

        private string _Reward;

        private int _Order;

        private bool _Default;

        private decimal _Amount;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Donation> _tw_Donations;

        private EntityRef<tw_DonationTemplate> _tw_DonationTemplate;

        public tw_DonationTemplateGivingLevel()
        {
            this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
            this._tw_DonationTemplate = default(EntityRef<tw_DonationTemplate>);
        }

        [Column(Storage="_DonationTemplateGivingLevelID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DonationTemplateGivingLevelID
        {
            get
            {
                return this._DonationTemplateGivingLevelID;
            }
            set
            {
                if ((this._DonationTemplateGivingLevelID != value))
                {
                    this.SendPropertyChanging();
                    this._DonationTemplateGivingLevelID = value;
                    this.SendPropertyChanged("DonationTemplateGivingLevelID");
                }
            }
        }

        [Column(Storage="_DonationTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DonationTemplateID
        {
            get
            {
                return this._DonationTemplateID;
            }
            set
            {
                if ((this._DonationTemplateID != value))
                {
                    if (this._tw_DonationTemplate.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._DonationTemplateID = value;
                    this.SendPropertyChanged("DonationTemplateID");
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

        [Column(Storage="_Description", DbType="NVarChar(MAX)")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        [Column(Storage="_Reward", DbType="NVarChar(100)")]
        public string Reward
        {
            get
            {
                return this._Reward;
            }
            set
            {
                if ((this._Reward != value))
                {
                    this.SendPropertyChanging();
                    this._Reward = value;
                    this.SendPropertyChanged("Reward");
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

        [Column(Storage="_Default", Name="[Default]", DbType="Bit NOT NULL")]
        public bool Default
        {
            get
            {
                return this._Default;
            }
            set
            {
                if ((this._Default != value))
                {
                    this.SendPropertyChanging();
                    this._Default = value;
                    this.SendPropertyChanged("Default");
                }
            }
        }

        [Column(Storage="_Amount", DbType="Money NOT NULL")]
        public decimal Amount
        {
            get
            {
                return this._Amount;
            }
            set
            {
                if ((this._Amount != value))
                {
                    this.SendPropertyChanging();
                    this._Amount = value;
                    this.SendPropertyChanged("Amount");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationTemplateGivingLevel_tw_Donation", Storage="_tw_Donations", ThisKey="DonationTemplateGivingLevelID", OtherKey="DonationTemplateGivingLevelID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonationTemplate_tw_DonationTemplateGivingLevel", Storage="_tw_DonationTemplate", ThisKey="DonationTemplateID", OtherKey="DonationTemplateID", IsForeignKey=true)]
        public tw_DonationTemplate tw_DonationTemplate
        {
            get
            {
                return this._tw_DonationTemplate.Entity;
            }
            set
            {
                tw_DonationTemplate previousValue = this._tw_DonationTemplate.Entity;
                if (((previousValue != value)
                            || (this._tw_DonationTemplate.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_DonationTemplate.Entity = null;
                        previousValue.tw_DonationTemplateGivingLevels.Remove(this);
                    }
                    this._tw_DonationTemplate.Entity = value;
                    if ((value != null))
                    {
                        value.tw_DonationTemplateGivingLevels.Add(this);
                        this._DonationTemplateID = value.DonationTemplateID;
                    }
                    else
                    {
                        this._DonationTemplateID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_DonationTemplate");
                }
            }
        }

        private void attach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationTemplateGivingLevel = this;
        }

        private void detach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_DonationTemplateGivingLevel = null;
        }
    }
}
