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
    /// Maps to dbo.tw_HolidayList, the row that HolidayList reads and writes; one column for each
    /// DataField property of HolidayList.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_HolidayList")]
    public partial class tw_HolidayList : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _HolidayListID;

        private string _Title;

        private string _Description;

        private string _Date;

        private System.Guid _SchoolDayTypeID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_SchoolDayType> _tw_SchoolDayType;

        public tw_HolidayList()
        {
            this._tw_SchoolDayType = default(EntityRef<tw_SchoolDayType>);
        }

        [Column(Storage="_HolidayListID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid HolidayListID
        {
            get
            {
                return this._HolidayListID;
            }
            set
            {
                if ((this._HolidayListID != value))
                {
                    this.SendPropertyChanging();
                    this._HolidayListID = value;
                    this.SendPropertyChanged("HolidayListID");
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

        [Column(Storage="_Date", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Date
        {
            get
            {
                return this._Date;
            }
            set
            {
                if ((this._Date != value))
                {
                    this.SendPropertyChanging();
                    this._Date = value;
                    this.SendPropertyChanged("Date");
                }
            }
        }

        [Column(Storage="_SchoolDayTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid SchoolDayTypeID
        {
            get
            {
                return this._SchoolDayTypeID;
            }
            set
            {
                if ((this._SchoolDayTypeID != value))
                {
                    if (this._tw_SchoolDayType.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._SchoolDayTypeID = value;
                    this.SendPropertyChanged("SchoolDayTypeID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SchoolDayType_tw_HolidayList", Storage="_tw_SchoolDayType", ThisKey="SchoolDayTypeID", OtherKey="SchoolDayTypeID", IsForeignKey=true)]
        public tw_SchoolDayType tw_SchoolDayType
        {
            get
            {
                return this._tw_SchoolDayType.Entity;
            }
            set
            {
                tw_SchoolDayType previousValue = this._tw_SchoolDayType.Entity;
                if (((previousValue != value)
                            || (this._tw_SchoolDayType.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_SchoolDayType.Entity = null;
                        previousValue.tw_HolidayLists.Remove(this);
                    }
                    this._tw_SchoolDayType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_HolidayLists.Add(this);
                        this._SchoolDayTypeID = value.SchoolDayTypeID;
                    }
                    else
                    {
                        this._SchoolDayTypeID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_SchoolDayType");
                }
            }
        }
    }
}
