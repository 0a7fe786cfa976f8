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
    /// Maps to dbo.tw_DocumentMetaData, the row that DocumentMetaData reads and writes; one column for each
    /// DataField property of DocumentMetaData.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DocumentMetaData")]
    public partial class tw_DocumentMetaData : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DocumentMetaDataID;

        private string _Key;

        private string _Value;

        private System.Guid _DocumentID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_Document> _tw_Document;

        public tw_DocumentMetaData()
        {
            this._tw_Document = default(EntityRef<tw_Document>);
        }

        [Column(Storage="_DocumentMetaDataID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DocumentMetaDataID
        {
            get
            {
                return this._DocumentMetaDataID;
            }
            set
            {
                if ((this._DocumentMetaDataID != value))
                {
                    this.SendPropertyChanging();
                    this._DocumentMetaDataID = value;
                    this.SendPropertyChanged("DocumentMetaDataID");
                }
            }
        }

        [Column(Storage="_Key", Name="[Key]", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                if ((this._Key != value))
                {
                    this.SendPropertyChanging();
                    this._Key = value;
                    this.SendPropertyChanged("Key");
                }
            }
        }

        [Column(Storage="_Value", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                if ((this._Value != value))
                {
                    this.SendPropertyChanging();
                    this._Value = value;
                    this.SendPropertyChanged("Value");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Document_tw_DocumentMetaData", Storage="_tw_Document", ThisKey="DocumentID", OtherKey="DocumentID", IsForeignKey=true)]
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
                        previousValue.tw_DocumentMetaDatas.Remove(this);
                    }
                    this._tw_Document.Entity = value;
                    if ((value != null))
                    {
                        value.tw_DocumentMetaDatas.Add(this);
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
