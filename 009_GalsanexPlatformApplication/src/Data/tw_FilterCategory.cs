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
    /// Maps to dbo.tw_FilterCategory, the row that FilterCategory reads and writes; one column for each
    /// DataField property of FilterCategory.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_FilterCategory")]
    public partial class tw_FilterCategory : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _FilterCategoryID;

        private string _Title;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Filter> _tw_Filters;

        public tw_FilterCategory()
        {
            this._tw_Filters = new EntitySet<tw_Filter>(new Action<tw_Filter>(this.attach_tw_Filters), new Action<tw_Filter>(this.detach_tw_Filters));
        }

        [Column(Storage="_FilterCategoryID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid FilterCategoryID
        {
            get
            {
                return this._FilterCategoryID;
            }
            set
            {
                if ((this._FilterCategoryID != value))
                {
                    this.SendPropertyChanging();
                    this._FilterCategoryID = value;
                    this.SendPropertyChanged("FilterCategoryID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_FilterCategory_tw_Filter", Storage="_tw_Filters", ThisKey="FilterCategoryID", OtherKey="FilterCategoryID")]
        public EntitySet<tw_Filter> tw_Filters
        {
            get
            {
                return this._tw_Filters;
            }
            set
            {
                this._tw_Filters.Assign(value);
            }
        }

        private void attach_tw_Filters(tw_Filter entity)
        {
            this.SendPropertyChanging();
            entity.tw_FilterCategory = this;
        }

        private void detach_tw_Filters(tw_Filter entity)
        {
            this.SendPropertyChanging();
            entity.tw_FilterCategory = null;
        }
    }
}
