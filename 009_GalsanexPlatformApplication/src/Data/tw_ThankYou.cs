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
    /// Maps to dbo.tw_ThankYou, the row that ThankYou reads and writes; one column for each
    /// DataField property of ThankYou.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ThankYou")]
    public partial class tw_ThankYou : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ThankYouID;

        private string _Title;

        private string _DonationType;

        private string _ThankYouType;

        private string _CompletedOn;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Donation> _tw_Donations;

        private EntitySet<tw_Donation> _tw_Donations1;

        private EntitySet<tw_Donation> _tw_Donations2;

        private EntitySet<tw_Donation> _tw_Donations3;

        public tw_ThankYou()
        {
            this._tw_Donations = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations), new Action<tw_Donation>(this.detach_tw_Donations));
            this._tw_Donations1 = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations1), new Action<tw_Donation>(this.detach_tw_Donations1));
            this._tw_Donations2 = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations2), new Action<tw_Donation>(this.detach_tw_Donations2));
            this._tw_Donations3 = new EntitySet<tw_Donation>(new Action<tw_Donation>(this.attach_tw_Donations3), new Action<tw_Donation>(this.detach_tw_Donations3));
        }

        [Column(Storage="_ThankYouID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ThankYouID
        {
            get
            {
                return this._ThankYouID;
            }
            set
            {
                if ((this._ThankYouID != value))
                {
                    this.SendPropertyChanging();
                    this._ThankYouID = value;
                    this.SendPropertyChanged("ThankYouID");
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

        [Column(Storage="_DonationType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string DonationType
        {
            get
            {
                return this._DonationType;
            }
            set
            {
                if ((this._DonationType != value))
                {
                    this.SendPropertyChanging();
                    this._DonationType = value;
                    this.SendPropertyChanged("DonationType");
                }
            }
        }

        [Column(Storage="_ThankYouType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string ThankYouType
        {
            get
            {
                return this._ThankYouType;
            }
            set
            {
                if ((this._ThankYouType != value))
                {
                    this.SendPropertyChanging();
                    this._ThankYouType = value;
                    this.SendPropertyChanged("ThankYouType");
                }
            }
        }

        [Column(Storage="_CompletedOn", DbType="NVarChar(MAX)")]
        public string CompletedOn
        {
            get
            {
                return this._CompletedOn;
            }
            set
            {
                if ((this._CompletedOn != value))
                {
                    this.SendPropertyChanging();
                    this._CompletedOn = value;
                    this.SendPropertyChanged("CompletedOn");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ThankYou_tw_Donation", Storage="_tw_Donations", ThisKey="ThankYouID", OtherKey="InitialThankYouID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ThankYou_tw_Donation1", Storage="_tw_Donations1", ThisKey="ThankYouID", OtherKey="PledgeCompleteThankYouID")]
        public EntitySet<tw_Donation> tw_Donations1
        {
            get
            {
                return this._tw_Donations1;
            }
            set
            {
                this._tw_Donations1.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ThankYou_tw_Donation2", Storage="_tw_Donations2", ThisKey="ThankYouID", OtherKey="YearEndThankYouID")]
        public EntitySet<tw_Donation> tw_Donations2
        {
            get
            {
                return this._tw_Donations2;
            }
            set
            {
                this._tw_Donations2.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ThankYou_tw_Donation3", Storage="_tw_Donations3", ThisKey="ThankYouID", OtherKey="RecurringGiftThankYouID")]
        public EntitySet<tw_Donation> tw_Donations3
        {
            get
            {
                return this._tw_Donations3;
            }
            set
            {
                this._tw_Donations3.Assign(value);
            }
        }

        private void attach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_ThankYou = this;
        }

        private void detach_tw_Donations(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_ThankYou = null;
        }

        private void attach_tw_Donations1(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_ThankYou1 = this;
        }

        private void detach_tw_Donations1(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_ThankYou1 = null;
        }

        private void attach_tw_Donations2(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_ThankYou2 = this;
        }

        private void detach_tw_Donations2(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_ThankYou2 = null;
        }

        private void attach_tw_Donations3(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_ThankYou3 = this;
        }

        private void detach_tw_Donations3(tw_Donation entity)
        {
            this.SendPropertyChanging();
            entity.tw_ThankYou3 = null;
        }
    }
}
