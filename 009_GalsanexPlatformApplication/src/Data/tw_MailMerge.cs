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
    /// Maps to dbo.tw_MailMerge, the row that MailMerge reads and writes; one column for each
    /// DataField property of MailMerge.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MailMerge")]
    public partial class tw_MailMerge : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _MailMergeID;

        private string _MailMergeBaseID;

        private string _Title;

        private string _FilenameTemplate;

        private string _DocType;

        private string _Text;

        private bool _IsPublic;

        private System.Guid _OwnerUserID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_User> _tw_User;

        public tw_MailMerge()
        {
            this._tw_User = default(EntityRef<tw_User>);
        }

        [Column(Storage="_MailMergeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid MailMergeID
        {
            get
            {
                return this._MailMergeID;
            }
            set
            {
                if ((this._MailMergeID != value))
                {
                    this.SendPropertyChanging();
                    this._MailMergeID = value;
                    this.SendPropertyChanged("MailMergeID");
                }
            }
        }

        [Column(Storage="_MailMergeBaseID", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
        public string MailMergeBaseID
        {
            get
            {
                return this._MailMergeBaseID;
            }
            set
            {
                if ((this._MailMergeBaseID != value))
                {
                    this.SendPropertyChanging();
                    this._MailMergeBaseID = value;
                    this.SendPropertyChanged("MailMergeBaseID");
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

        [Column(Storage="_FilenameTemplate", DbType="NVarChar(1000)")]
        public string FilenameTemplate
        {
            get
            {
                return this._FilenameTemplate;
            }
            set
            {
                if ((this._FilenameTemplate != value))
                {
                    this.SendPropertyChanging();
                    this._FilenameTemplate = value;
                    this.SendPropertyChanged("FilenameTemplate");
                }
            }
        }

        [Column(Storage="_DocType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string DocType
        {
            get
            {
                return this._DocType;
            }
            set
            {
                if ((this._DocType != value))
                {
                    this.SendPropertyChanging();
                    this._DocType = value;
                    this.SendPropertyChanged("DocType");
                }
            }
        }

        [Column(Storage="_Text", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                if ((this._Text != value))
                {
                    this.SendPropertyChanging();
                    this._Text = value;
                    this.SendPropertyChanged("Text");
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

        [Column(Storage="_OwnerUserID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid OwnerUserID
        {
            get
            {
                return this._OwnerUserID;
            }
            set
            {
                if ((this._OwnerUserID != value))
                {
                    if (this._tw_User.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._OwnerUserID = value;
                    this.SendPropertyChanged("OwnerUserID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_MailMerge", Storage="_tw_User", ThisKey="OwnerUserID", OtherKey="UserID", IsForeignKey=true)]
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
                        previousValue.tw_MailMerges.Remove(this);
                    }
                    this._tw_User.Entity = value;
                    if ((value != null))
                    {
                        value.tw_MailMerges.Add(this);
                        this._OwnerUserID = value.UserID;
                    }
                    else
                    {
                        this._OwnerUserID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_User");
                }
            }
        }
    }
}
