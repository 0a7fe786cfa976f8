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
    /// Maps to dbo.tw_DocumentVersion, the row that DocumentVersion reads and writes; one column for each
    /// DataField property of DocumentVersion.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DocumentVersion")]
    public partial class tw_DocumentVersion : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DocumentVersionID;

        private System.Guid _DocumentID;

        private int _Version;

        private System.Data.Linq.Binary _DocumentData;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Document> _tw_Document;

        public tw_DocumentVersion()
        {
            this._tw_Document = default(EntityRef<tw_Document>);
        }

        [Column(Storage="_DocumentVersionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DocumentVersionID
        {
            get
            {
                return this._DocumentVersionID;
            }
            set
            {
                if ((this._DocumentVersionID != value))
                {
                    this.SendPropertyChanging();
                    this._DocumentVersionID = value;
                    this.SendPropertyChanged("DocumentVersionID");
                }
            }
        }

        [Column(Storage="_DocumentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid DocumentID
        {
            get
            {
                return this._DocumentID;
            }
            set
            {
                if ((this._DocumentID != value))
                {
                    if (this._tw_Document.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._DocumentID = value;
                    this.SendPropertyChanged("DocumentID");
                }
            }
        }

        [Column(Storage="_Version", DbType="Int NOT NULL")]
        public int Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                if ((this._Version != value))
                {
                    this.SendPropertyChanging();
                    this._Version = value;
                    this.SendPropertyChanged("Version");
                }
            }
        }

        [Column(Storage="_DocumentData", DbType="VarBinary(MAX)")]
        public System.Data.Linq.Binary DocumentData
        {
            get
            {
                return this._DocumentData;
            }
            set
            {
                if ((this._DocumentData != value))
                {
                    this.SendPropertyChanging();
                    this._DocumentData = value;
                    this.SendPropertyChanged("DocumentData");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Document_tw_DocumentVersion", Storage="_tw_Document", ThisKey="DocumentID", OtherKey="DocumentID", IsForeignKey=true)]
        public tw_Document tw_Document
        {
            get
            {
                return this._tw_Document.Entity;
            }
            set
            {
                tw_Document previousValue = this._tw_Document.Entity;
                if (((previousValue != value)
                            || (this._tw_Document.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Document.Entity = null;
                        previousValue.tw_DocumentVersions.Remove(this);
                    }
                    this._tw_Document.Entity = value;
                    if ((value != null))
                    {
                        value.tw_DocumentVersions.Add(this);
                        this._DocumentID = value.DocumentID;
                    }
                    else
                    {
                        this._DocumentID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Document");
                }
            }
        }
    }
}
