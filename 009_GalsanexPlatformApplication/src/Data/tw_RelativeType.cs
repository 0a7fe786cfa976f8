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
    /// Maps to dbo.tw_RelativeType, the row that RelativeType reads and writes; one column for each
    /// DataField property of RelativeType.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_RelativeType")]
    public partial class tw_RelativeType : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _RelativeTypeID;

        private string _Title;

        private string _FemaleTitle;

        private string _MaleTitle;

        private System.Guid _CounterpartRelativeTypeID;

        private int _Order;

        private bool _IsPublic;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_LeadJoinPerson> _tw_LeadJoinPersons;

        public tw_RelativeType()
        {
            this._tw_LeadJoinPersons = new EntitySet<tw_LeadJoinPerson>(new Action<tw_LeadJoinPerson>(this.attach_tw_LeadJoinPersons), new Action<tw_LeadJoinPerson>(this.detach_tw_LeadJoinPersons));
        }

        [Column(Storage="_RelativeTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid RelativeTypeID
        {
            get
            {
                return this._RelativeTypeID;
            }
            set
            {
                if ((this._RelativeTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._RelativeTypeID = value;
                    this.SendPropertyChanged("RelativeTypeID");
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

        [Column(Storage="_FemaleTitle", DbType="NVarChar(100)")]
        public string FemaleTitle
        {
            get
            {
                return this._FemaleTitle;
            }
            set
            {
                if ((this._FemaleTitle != value))
                {
                    this.SendPropertyChanging();
                    this._FemaleTitle = value;
                    this.SendPropertyChanged("FemaleTitle");
                }
            }
        }

        [Column(Storage="_MaleTitle", DbType="NVarChar(100)")]
        public string MaleTitle
        {
            get
            {
                return this._MaleTitle;
            }
            set
            {
                if ((this._MaleTitle != value))
                {
                    this.SendPropertyChanging();
                    this._MaleTitle = value;
                    this.SendPropertyChanged("MaleTitle");
                }
            }
        }

        [Column(Storage="_CounterpartRelativeTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid CounterpartRelativeTypeID
        {
            get
            {
                return this._CounterpartRelativeTypeID;
            }
            set
            {
                if ((this._CounterpartRelativeTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._CounterpartRelativeTypeID = value;
                    this.SendPropertyChanged("CounterpartRelativeTypeID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_RelativeType_tw_LeadJoinPerson", Storage="_tw_LeadJoinPersons", ThisKey="RelativeTypeID", OtherKey="RelativeTypeID")]
        public EntitySet<tw_LeadJoinPerson> tw_LeadJoinPersons
        {
            get
            {
                return this._tw_LeadJoinPersons;
            }
            set
            {
                this._tw_LeadJoinPersons.Assign(value);
            }
        }

        private void attach_tw_LeadJoinPersons(tw_LeadJoinPerson entity)
        {
            this.SendPropertyChanging();
            entity.tw_RelativeType = this;
        }

        private void detach_tw_LeadJoinPersons(tw_LeadJoinPerson entity)
        {
            this.SendPropertyChanging();
            entity.tw_RelativeType = null;
        }
    }
}
