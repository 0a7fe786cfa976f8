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
    /// Maps to dbo.tw_DocumentType, the row that DocumentType reads and writes; one column for each
    /// DataField property of DocumentType.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DocumentType")]
    public partial class tw_DocumentType : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DocumentTypeID;

        private string _Title;

        private string _Code;

        private System.Nullable<bool> _SetPublic;

        private System.Nullable<bool> _SetPrivate;

        private System.Nullable<bool> _SetInternal;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Document> _tw_Documents;

        public tw_DocumentType()
        {
            this._tw_Documents = new EntitySet<tw_Document>(new Action<tw_Document>(this.attach_tw_Documents), new Action<tw_Document>(this.detach_tw_Documents));
        }

        [Column(Storage="_DocumentTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DocumentTypeID
        {
            get
            {
                return this._DocumentTypeID;
            }
            set
            {
                if ((this._DocumentTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._DocumentTypeID = value;
                    this.SendPropertyChanged("DocumentTypeID");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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

        [Column(Storage="_Code", DbType="NVarChar(255)")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                if ((this._Code != value))
                {
                    this.SendPropertyChanging();
                    this._Code = value;
                    this.SendPropertyChanged("Code");
                }
            }
        }

        [Column(Storage="_SetPublic", DbType="Bit")]
        public System.Nullable<bool> SetPublic
        {
            get
            {
                return this._SetPublic;
            }
            set
            {
                if ((this._SetPublic != value))
                {
                    this.SendPropertyChanging();
                    this._SetPublic = value;
                    this.SendPropertyChanged("SetPublic");
                }
            }
        }

        [Column(Storage="_SetPrivate", DbType="Bit")]
        public System.Nullable<bool> SetPrivate
        {
            get
            {
                return this._SetPrivate;
            }
            set
            {
                if ((this._SetPrivate != value))
                {
                    this.SendPropertyChanging();
                    this._SetPrivate = value;
                    this.SendPropertyChanged("SetPrivate");
                }
            }
        }

        [Column(Storage="_SetInternal", DbType="Bit")]
        public System.Nullable<bool> SetInternal
        {
            get
            {
                return this._SetInternal;
            }
            set
            {
                if ((this._SetInternal != value))
                {
                    this.SendPropertyChanging();
                    this._SetInternal = value;
                    this.SendPropertyChanged("SetInternal");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DocumentType_tw_Document", Storage="_tw_Documents", ThisKey="DocumentTypeID", OtherKey="DocumentTypeID")]
        public EntitySet<tw_Document> tw_Documents
        {
            get
            {
                return this._tw_Documents;
            }
            set
            {
                this._tw_Documents.Assign(value);
            }
        }

        private void attach_tw_Documents(tw_Document entity)
        {
            this.SendPropertyChanging();
            entity.tw_DocumentType = this;
        }

        private void detach_tw_Documents(tw_Document entity)
        {
            this.SendPropertyChanging();
            entity.tw_DocumentType = null;
        }
    }
}
