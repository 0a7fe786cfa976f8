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
    /// Maps to dbo.tw_RuntimeFilterParameterTemplate, the row that RuntimeFilterParameterTemplate reads and writes; one column for each
    /// DataField property of RuntimeFilterParameterTemplate.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_RuntimeFilterParameterTemplate")]
    public partial class tw_RuntimeFilterParameterTemplate : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _RuntimeFilterParameterTemplateID;

        private System.Guid _FilterID;

        private string _Title;

        private string _Changes;

        private bool _IsPublic;

        private System.Guid _UserID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Filter> _tw_Filter;

        private EntityRef<tw_User> _tw_User;

        public tw_RuntimeFilterParameterTemplate()
        {
            this._tw_Filter = default(EntityRef<tw_Filter>);
            this._tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage="_RuntimeFilterParameterTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid RuntimeFilterParameterTemplateID
        {
            get
            {
                return this._RuntimeFilterParameterTemplateID;
            }
            set
            {
                if ((this._RuntimeFilterParameterTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._RuntimeFilterParameterTemplateID = value;
                    this.SendPropertyChanged("RuntimeFilterParameterTemplateID");
                }
            }
        }

        [Column(Storage="_FilterID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid FilterID
        {
            get
            {
                return this._FilterID;
            }
            set
            {
                if ((this._FilterID != value))
                {
                    if (this._tw_Filter.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._FilterID = value;
                    this.SendPropertyChanged("FilterID");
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

        [Column(Storage="_Changes", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Changes
        {
            get
            {
                return this._Changes;
            }
            set
            {
                if ((this._Changes != value))
                {
                    this.SendPropertyChanging();
                    this._Changes = value;
                    this.SendPropertyChanged("Changes");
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

        [Column(Storage="_UserID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    if (this._tw_User.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Filter_tw_RuntimeFilterParameterTemplate", Storage="_tw_Filter", ThisKey="FilterID", OtherKey="FilterID", IsForeignKey=true)]
        public tw_Filter tw_Filter
        {
            get
            {
                return this._tw_Filter.Entity;
            }
            set
            {
                tw_Filter previousValue = this._tw_Filter.Entity;
                if (((previousValue != value)
                            || (this._tw_Filter.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Filter.Entity = null;
                        previousValue.tw_RuntimeFilterParameterTemplates.Remove(this);
                    }
                    this._tw_Filter.Entity = value;
                    if ((value != null))
                    {
                        value.tw_RuntimeFilterParameterTemplates.Add(this);
                        this._FilterID = value.FilterID;
                    }
                    else
                    {
                        this._FilterID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Filter");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_RuntimeFilterParameterTemplate", Storage="_tw_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
        public tw_User tw_User
        {
            get
            {
                return this._tw_User.Entity;
            }
            set
            {
                tw_User previousValue = this._tw_User.Entity;
                if (((previousValue != value)
                            || (this._tw_User.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_User.Entity = null;
                        previousValue.tw_RuntimeFilterParameterTemplates.Remove(this);
                    }
                    this._tw_User.Entity = value;
                    if ((value != null))
                    {
                        value.tw_RuntimeFilterParameterTemplates.Add(this);
                        this._UserID = value.UserID;
                    }
                    else
                    {
                        this._UserID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_User");
                }
            }
        }
    }
}
