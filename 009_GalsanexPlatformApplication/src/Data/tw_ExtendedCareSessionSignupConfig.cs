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
    /// Maps to dbo.tw_ExtendedCareSessionSignupConfig, the row that ExtendedCareSessionSignupConfig reads and writes; one column for each
    /// DataField property of ExtendedCareSessionSignupConfig.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExtendedCareSessionSignupConfig")]
    public partial class tw_ExtendedCareSessionSignupConfig : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ExtendedCareSessionSignupConfigID;

        private string _Title;

        private string _Description;

        private System.Guid _ExtendedCareSessionID;

        private string _SignupModelCode;

        private int _Order;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ExtendedCareSignup> _tw_ExtendedCareSignups;

        private EntityRef<tw_ExtendedCareSession> _tw_ExtendedCareSession;

        public tw_ExtendedCareSessionSignupConfig()
        {
            this._tw_ExtendedCareSignups = new EntitySet<tw_ExtendedCareSignup>(new Action<tw_ExtendedCareSignup>(this.attach_tw_ExtendedCareSignups), new Action<tw_ExtendedCareSignup>(this.detach_tw_ExtendedCareSignups));
            this._tw_ExtendedCareSession = default(EntityRef<tw_ExtendedCareSession>);
        }

        [Column(Storage="_ExtendedCareSessionSignupConfigID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ExtendedCareSessionSignupConfigID
        {
            get
            {
                return this._ExtendedCareSessionSignupConfigID;
            }
            set
            {
                if ((this._ExtendedCareSessionSignupConfigID != value))
                {
                    this.SendPropertyChanging();
                    this._ExtendedCareSessionSignupConfigID = value;
                    this.SendPropertyChanged("ExtendedCareSessionSignupConfigID");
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

        [Column(Storage="_Description", DbType="NVarChar(2000)")]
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

        [Column(Storage="_ExtendedCareSessionID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ExtendedCareSessionID
        {
            get
            {
                return this._ExtendedCareSessionID;
            }
            set
            {
                if ((this._ExtendedCareSessionID != value))
                {
                    if (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ExtendedCareSessionID = value;
                    this.SendPropertyChanged("ExtendedCareSessionID");
                }
            }
        }

        [Column(Storage="_SignupModelCode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string SignupModelCode
        {
            get
            {
                return this._SignupModelCode;
            }
            set
            {
                if ((this._SignupModelCode != value))
                {
                    this.SendPropertyChanging();
                    this._SignupModelCode = value;
                    this.SendPropertyChanged("SignupModelCode");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSessionSignupConfig_tw_ExtendedCareSignup", Storage="_tw_ExtendedCareSignups", ThisKey="ExtendedCareSessionSignupConfigID", OtherKey="ExtendedCareSessionSignupConfigID")]
        public EntitySet<tw_ExtendedCareSignup> tw_ExtendedCareSignups
        {
            get
            {
                return this._tw_ExtendedCareSignups;
            }
            set
            {
                this._tw_ExtendedCareSignups.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareSessionSignupConfig", Storage="_tw_ExtendedCareSession", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID", IsForeignKey=true)]
        public tw_ExtendedCareSession tw_ExtendedCareSession
        {
            get
            {
                return this._tw_ExtendedCareSession.Entity;
            }
            set
            {
                tw_ExtendedCareSession previousValue = this._tw_ExtendedCareSession.Entity;
                if (((previousValue != value)
                            || (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ExtendedCareSession.Entity = null;
                        previousValue.tw_ExtendedCareSessionSignupConfigs.Remove(this);
                    }
                    this._tw_ExtendedCareSession.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ExtendedCareSessionSignupConfigs.Add(this);
                        this._ExtendedCareSessionID = value.ExtendedCareSessionID;
                    }
                    else
                    {
                        this._ExtendedCareSessionID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ExtendedCareSession");
                }
            }
        }

        private void attach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
        {
            this.SendPropertyChanging();
            entity.tw_ExtendedCareSessionSignupConfig = this;
        }

        private void detach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
        {
            this.SendPropertyChanging();
            entity.tw_ExtendedCareSessionSignupConfig = null;
        }
    }
}
