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
    /// Maps to dbo.tw_CoreRequirement, the row that CoreRequirement reads and writes; one column for each
    /// DataField property of CoreRequirement.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_CoreRequirement")]
    public partial class tw_CoreRequirement : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _CoreRequirementID;

        private string _Title;

        private string _DisplayTitle;

        private int _Order;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_CoreRequirementJoin> _tw_CoreRequirementJoins;

        public tw_CoreRequirement()
        {
            this._tw_CoreRequirementJoins = new EntitySet<tw_CoreRequirementJoin>(new Action<tw_CoreRequirementJoin>(this.attach_tw_CoreRequirementJoins), new Action<tw_CoreRequirementJoin>(this.detach_tw_CoreRequirementJoins));
        }

        [Column(Storage="_CoreRequirementID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid CoreRequirementID
        {
            get
            {
                return this._CoreRequirementID;
            }
            set
            {
                if ((this._CoreRequirementID != value))
                {
                    this.SendPropertyChanging();
                    this._CoreRequirementID = value;
                    this.SendPropertyChanged("CoreRequirementID");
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

        [Column(Storage="_DisplayTitle", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string DisplayTitle
        {
            get
            {
                return this._DisplayTitle;
            }
            set
            {
                if ((this._DisplayTitle != value))
                {
                    this.SendPropertyChanging();
                    this._DisplayTitle = value;
                    this.SendPropertyChanged("DisplayTitle");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_CoreRequirement_tw_CoreRequirementJoin", Storage="_tw_CoreRequirementJoins", ThisKey="CoreRequirementID", OtherKey="CoreRequirementID")]
        public EntitySet<tw_CoreRequirementJoin> tw_CoreRequirementJoins
        {
            get
            {
                return this._tw_CoreRequirementJoins;
            }
            set
            {
                this._tw_CoreRequirementJoins.Assign(value);
            }
        }

        private void attach_tw_CoreRequirementJoins(tw_CoreRequirementJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_CoreRequirement = this;
        }

        private void detach_tw_CoreRequirementJoins(tw_CoreRequirementJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_CoreRequirement = null;
        }
    }
}
