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
    /// Maps to dbo.tw_ExportMap, the row that ExportMap reads and writes; one column for each
    /// DataField property of ExportMap.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExportMap")]
    public partial class tw_ExportMap : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ExportMapID;

        private System.Guid _DatasourceID;

        private int _SystemClassID;

        private string _Title;

        private System.Nullable<System.Guid> _UserID;

        private bool _IsPublic;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_User> _tw_User;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_ExportMap()
        {
            this._tw_User = default(EntityRef<tw_User>);
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_ExportMapID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ExportMapID
        {
            get
            {
                return this._ExportMapID;
            }
            set
            {
                if ((this._ExportMapID != value))
                {
                    this.SendPropertyChanging();
                    this._ExportMapID = value;
                    this.SendPropertyChanged("ExportMapID");
                }
            }
        }

        [Column(Storage="_DatasourceID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DatasourceID
        {
            get
            {
                return this._DatasourceID;
            }
            set
            {
                if ((this._DatasourceID != value))
                {
                    this.SendPropertyChanging();
                    this._DatasourceID = value;
                    this.SendPropertyChanged("DatasourceID");
                }
            }
        }

        [Column(Storage="_SystemClassID", DbType="Int NOT NULL")]
        public int SystemClassID
        {
            get
            {
                return this._SystemClassID;
            }
            set
            {
                if ((this._SystemClassID != value))
                {
                    if (this._tw_SystemClass.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._SystemClassID = value;
                    this.SendPropertyChanged("SystemClassID");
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

        [Column(Storage="_UserID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> UserID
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_ExportMap", Storage="_tw_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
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
                        previousValue.tw_ExportMaps.Remove(this);
                    }
                    this._tw_User.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ExportMaps.Add(this);
                        this._UserID = value.UserID;
                    }
                    else
                    {
                        this._UserID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_User");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_ExportMap", Storage="_tw_SystemClass", ThisKey="SystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
        public tw_SystemClass tw_SystemClass
        {
            get
            {
                return this._tw_SystemClass.Entity;
            }
            set
            {
                tw_SystemClass previousValue = this._tw_SystemClass.Entity;
                if (((previousValue != value)
                            || (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_SystemClass.Entity = null;
                        previousValue.tw_ExportMaps.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ExportMaps.Add(this);
                        this._SystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        this._SystemClassID = default(int);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }
    }
}
