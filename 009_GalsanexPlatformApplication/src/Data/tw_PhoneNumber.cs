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
    /// Maps to dbo.tw_PhoneNumber, the row that PhoneNumber reads and writes; one column for each
    /// DataField property of PhoneNumber.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PhoneNumber")]
    public partial class tw_PhoneNumber : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _PhoneNumberID;

        private string _Number;

        private string _Extension;

        private bool _DoNotPublish;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_DonorProfile> _tw_DonorProfiles;

        private EntitySet<tw_PhoneNumberJoin> _tw_PhoneNumberJoins;

        public tw_PhoneNumber()
        {
            this._tw_DonorProfiles = new EntitySet<tw_DonorProfile>(new Action<tw_DonorProfile>(this.attach_tw_DonorProfiles), new Action<tw_DonorProfile>(this.detach_tw_DonorProfiles));
            this._tw_PhoneNumberJoins = new EntitySet<tw_PhoneNumberJoin>(new Action<tw_PhoneNumberJoin>(this.attach_tw_PhoneNumberJoins), new Action<tw_PhoneNumberJoin>(this.detach_tw_PhoneNumberJoins));
        }

        [Column(Storage="_PhoneNumberID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PhoneNumberID
        {
            get
            {
                return this._PhoneNumberID;
            }
            set
            {
                if ((this._PhoneNumberID != value))
                {
                    this.SendPropertyChanging();
                    this._PhoneNumberID = value;
                    this.SendPropertyChanged("PhoneNumberID");
                }
            }
        }

        [Column(Storage="_Number", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string Number
        {
            get
            {
                return this._Number;
            }
            set
            {
                if ((this._Number != value))
                {
                    this.SendPropertyChanging();
                    this._Number = value;
                    this.SendPropertyChanged("Number");
                }
            }
        }

        [Column(Storage="_Extension", DbType="NVarChar(MAX)")]
        public string Extension
        {
            get
            {
                return this._Extension;
            }
            set
            {
                if ((this._Extension != value))
                {
                    this.SendPropertyChanging();
                    this._Extension = value;
                    this.SendPropertyChanged("Extension");
                }
            }
        }

        [Column(Storage="_DoNotPublish", DbType="Bit NOT NULL")]
        public bool DoNotPublish
        {
            get
            {
                return this._DoNotPublish;
            }
            set
            {
                if ((this._DoNotPublish != value))
                {
                    this.SendPropertyChanging();
                    this._DoNotPublish = value;
                    this.SendPropertyChanged("DoNotPublish");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PhoneNumber_tw_DonorProfile", Storage="_tw_DonorProfiles", ThisKey="PhoneNumberID", OtherKey="OverridePhoneNumberID")]
        public EntitySet<tw_DonorProfile> tw_DonorProfiles
        {
            get
            {
                return this._tw_DonorProfiles;
            }
            set
            {
                this._tw_DonorProfiles.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PhoneNumber_tw_PhoneNumberJoin", Storage="_tw_PhoneNumberJoins", ThisKey="PhoneNumberID", OtherKey="PhoneNumberID")]
        public EntitySet<tw_PhoneNumberJoin> tw_PhoneNumberJoins
        {
            get
            {
                return this._tw_PhoneNumberJoins;
            }
            set
            {
                this._tw_PhoneNumberJoins.Assign(value);
            }
        }

        private void attach_tw_DonorProfiles(tw_DonorProfile entity)
        {
            this.SendPropertyChanging();
            entity.tw_PhoneNumber = this;
        }

        private void detach_tw_DonorProfiles(tw_DonorProfile entity)
        {
            this.SendPropertyChanging();
            entity.tw_PhoneNumber = null;
        }

        private void attach_tw_PhoneNumberJoins(tw_PhoneNumberJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_PhoneNumber = this;
        }

        private void detach_tw_PhoneNumberJoins(tw_PhoneNumberJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_PhoneNumber = null;
        }
    }
}
