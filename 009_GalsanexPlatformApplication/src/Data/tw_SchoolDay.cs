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
    /// Maps to dbo.tw_SchoolDay, the row that SchoolDay reads and writes; one column for each
    /// DataField property of SchoolDay.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_SchoolDay")]
    public partial class tw_SchoolDay : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _SchoolDayID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private string _Date;

        private System.Guid _SchoolDayTypeID;

        private string _Note;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_SchoolDayType> _tw_SchoolDayType;

        public tw_SchoolDay()
        {
            this._tw_SchoolDayType = default(EntityRef<tw_SchoolDayType>);
        }

        [Column(Storage="_SchoolDayID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid SchoolDayID
        {
            get
            {
                return this._SchoolDayID;
            }
            set
            {
                if ((this._SchoolDayID != value))
                {
                    this.SendPropertyChanging();
                    this._SchoolDayID = value;
                    this.SendPropertyChanged("SchoolDayID");
                }
            }
        }

        [Column(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ParentID
        {
            get
            {
                return this._ParentID;
            }
            set
            {
                if ((this._ParentID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentID = value;
                    this.SendPropertyChanged("ParentID");
                }
            }
        }

        [Column(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
        public int ParentSystemClassID
        {
            get
            {
                return this._ParentSystemClassID;
            }
            set
            {
                if ((this._ParentSystemClassID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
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

        [Column(Storage="_Note", DbType="NVarChar(MAX)")]
        public string Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                if ((this._Note != value))
                {
                    this.SendPropertyChanging();
                    this._Note = value;
                    this.SendPropertyChanged("Note");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SchoolDayType_tw_SchoolDay", Storage="_tw_SchoolDayType", ThisKey="SchoolDayTypeID", OtherKey="SchoolDayTypeID", IsForeignKey=true)]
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
                        previousValue.tw_SchoolDays.Remove(this);
                    }
                    this._tw_SchoolDayType.Entity = value;
                    if ((value != null))
                    {
                        value.tw_SchoolDays.Add(this);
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
