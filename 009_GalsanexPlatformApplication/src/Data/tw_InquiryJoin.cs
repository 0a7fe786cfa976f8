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
    /// Maps to dbo.tw_InquiryJoin, the row that InquiryJoin reads and writes; one column for each
    /// DataField property of InquiryJoin.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_InquiryJoin")]
    public partial class tw_InquiryJoin : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _InquiryJoinID;

        private System.Guid _InquiryID;

        private System.Guid _PersonID;

        private System.Nullable<System.Guid> _RelativeTypeID;

        private bool _ReceiveCommunication;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Person> _tw_Person;

        private EntityRef<tw_Inquiry> _tw_Inquiry;

        public tw_InquiryJoin()
        {
            this._tw_Person = default(EntityRef<tw_Person>);
            this._tw_Inquiry = default(EntityRef<tw_Inquiry>);
        }

        [Column(Storage="_InquiryJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid InquiryJoinID
        {
            get
            {
                return this._InquiryJoinID;
            }
            set
            {
                if ((this._InquiryJoinID != value))
                {
                    this.SendPropertyChanging();
                    this._InquiryJoinID = value;
                    this.SendPropertyChanged("InquiryJoinID");
                }
            }
        }

        [Column(Storage="_InquiryID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid InquiryID
        {
            get
            {
                return this._InquiryID;
            }
            set
            {
                if ((this._InquiryID != value))
                {
                    if (this._tw_Inquiry.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._InquiryID = value;
                    this.SendPropertyChanged("InquiryID");
                }
            }
        }

        [Column(Storage="_PersonID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid PersonID
        {
            get
            {
                return this._PersonID;
            }
            set
            {
                if ((this._PersonID != value))
                {
                    if (this._tw_Person.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PersonID = value;
                    this.SendPropertyChanged("PersonID");
                }
            }
        }

        [Column(Storage="_RelativeTypeID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> RelativeTypeID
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

        [Column(Storage="_ReceiveCommunication", DbType="Bit NOT NULL")]
        public bool ReceiveCommunication
        {
            get
            {
                return this._ReceiveCommunication;
            }
            set
            {
                if ((this._ReceiveCommunication != value))
                {
                    this.SendPropertyChanging();
                    this._ReceiveCommunication = value;
                    this.SendPropertyChanged("ReceiveCommunication");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Person_tw_InquiryJoin", Storage="_tw_Person", ThisKey="PersonID", OtherKey="PersonID", IsForeignKey=true)]
        public tw_Person tw_Person
        {
            get
            {
                return this._tw_Person.Entity;
            }
            set
            {
                tw_Person previousValue = this._tw_Person.Entity;
                if (((previousValue != value)
                            || (this._tw_Person.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Person.Entity = null;
                        previousValue.tw_InquiryJoins.Remove(this);
                    }
                    this._tw_Person.Entity = value;
                    if ((value != null))
                    {
                        value.tw_InquiryJoins.Add(this);
                        this._PersonID = value.PersonID;
                    }
                    else
                    {
                        this._PersonID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Person");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Inquiry_tw_InquiryJoin", Storage="_tw_Inquiry", ThisKey="InquiryID", OtherKey="InquiryID", IsForeignKey=true)]
        public tw_Inquiry tw_Inquiry
        {
            get
            {
                return this._tw_Inquiry.Entity;
            }
            set
            {
                tw_Inquiry previousValue = this._tw_Inquiry.Entity;
                if (((previousValue != value)
                            || (this._tw_Inquiry.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Inquiry.Entity = null;
                        previousValue.tw_InquiryJoins.Remove(this);
                    }
                    this._tw_Inquiry.Entity = value;
                    if ((value != null))
                    {
                        value.tw_InquiryJoins.Add(this);
                        this._InquiryID = value.InquiryID;
                    }
                    else
                    {
                        this._InquiryID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Inquiry");
                }
            }
        }
    }
}
