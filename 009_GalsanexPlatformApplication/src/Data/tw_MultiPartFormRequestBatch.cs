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
    /// Maps to dbo.tw_MultiPartFormRequestBatch, the row that MultiPartFormRequestBatch reads and writes; one column for each
    /// DataField property of MultiPartFormRequestBatch.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_MultiPartFormRequestBatch")]
    public partial class tw_MultiPartFormRequestBatch : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _MultiPartFormRequestBatchID;

        private System.Guid _MultiPartFormID;

        private System.Guid _MultiPartFormRequestBatchTypeID;

        private string _Title;

        private string _PublicDisplayTitle;

        private bool _IsRequired;

        private string _DueDate;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_MultiPartFormRequest> _tw_MultiPartFormRequests;

        private EntityRef<tw_MultiPartForm> _tw_MultiPartForm;

        public tw_MultiPartFormRequestBatch()
        {
            this._tw_MultiPartFormRequests = new EntitySet<tw_MultiPartFormRequest>(new Action<tw_MultiPartFormRequest>(this.attach_tw_MultiPartFormRequests), new Action<tw_MultiPartFormRequest>(this.detach_tw_MultiPartFormRequests));
            this._tw_MultiPartForm = default(EntityRef<tw_MultiPartForm>);
        }

        [Column(Storage="_MultiPartFormRequestBatchID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid MultiPartFormRequestBatchID
        {
            get
            {
                return this._MultiPartFormRequestBatchID;
            }
            set
            {
                if ((this._MultiPartFormRequestBatchID != value))
                {
                    this.SendPropertyChanging();
                    this._MultiPartFormRequestBatchID = value;
                    this.SendPropertyChanged("MultiPartFormRequestBatchID");
                }
            }
        }

        [Column(Storage="_MultiPartFormID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid MultiPartFormID
        {
            get
            {
                return this._MultiPartFormID;
            }
            set
            {
                if ((this._MultiPartFormID != value))
                {
                    if (this._tw_MultiPartForm.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._MultiPartFormID = value;
                    this.SendPropertyChanged("MultiPartFormID");
                }
            }
        }

        [Column(Storage="_MultiPartFormRequestBatchTypeID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid MultiPartFormRequestBatchTypeID
        {
            get
            {
                return this._MultiPartFormRequestBatchTypeID;
            }
            set
            {
                if ((this._MultiPartFormRequestBatchTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._MultiPartFormRequestBatchTypeID = value;
                    this.SendPropertyChanged("MultiPartFormRequestBatchTypeID");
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

        [Column(Storage="_PublicDisplayTitle", DbType="NVarChar(100)")]
        public string PublicDisplayTitle
        {
            get
            {
                return this._PublicDisplayTitle;
            }
            set
            {
                if ((this._PublicDisplayTitle != value))
                {
                    this.SendPropertyChanging();
                    this._PublicDisplayTitle = value;
                    this.SendPropertyChanged("PublicDisplayTitle");
                }
            }
        }

        [Column(Storage="_IsRequired", DbType="Bit NOT NULL")]
        public bool IsRequired
        {
            get
            {
                return this._IsRequired;
            }
            set
            {
                if ((this._IsRequired != value))
                {
                    this.SendPropertyChanging();
                    this._IsRequired = value;
                    this.SendPropertyChanged("IsRequired");
                }
            }
        }

        [Column(Storage="_DueDate", DbType="NVarChar(50)")]
        public string DueDate
        {
            get
            {
                return this._DueDate;
            }
            set
            {
                if ((this._DueDate != value))
                {
                    this.SendPropertyChanging();
                    this._DueDate = value;
                    this.SendPropertyChanged("DueDate");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartFormRequestBatch_tw_MultiPartFormRequest", Storage="_tw_MultiPartFormRequests", ThisKey="MultiPartFormRequestBatchID", OtherKey="MultiPartFormRequestBatchID")]
        public EntitySet<tw_MultiPartFormRequest> tw_MultiPartFormRequests
        {
            get
            {
                return this._tw_MultiPartFormRequests;
            }
            set
            {
                this._tw_MultiPartFormRequests.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartForm_tw_MultiPartFormRequestBatch", Storage="_tw_MultiPartForm", ThisKey="MultiPartFormID", OtherKey="MultiPartFormID", IsForeignKey=true)]
        public tw_MultiPartForm tw_MultiPartForm
        {
            get
            {
                return this._tw_MultiPartForm.Entity;
            }
            set
            {
                tw_MultiPartForm previousValue = this._tw_MultiPartForm.Entity;
                if (((previousValue != value)
                            || (this._tw_MultiPartForm.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_MultiPartForm.Entity = null;
                        previousValue.tw_MultiPartFormRequestBatches.Remove(this);
                    }
                    this._tw_MultiPartForm.Entity = value;
                    if ((value != null))
                    {
                        value.tw_MultiPartFormRequestBatches.Add(this);
                        this._MultiPartFormID = value.MultiPartFormID;
                    }
                    else
                    {
                        this._MultiPartFormID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_MultiPartForm");
                }
            }
        }

        private void attach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity)
        {
            this.SendPropertyChanging();
            entity.tw_MultiPartFormRequestBatch = this;
        }

        private void detach_tw_MultiPartFormRequests(tw_MultiPartFormRequest entity)
        {
            this.SendPropertyChanging();
            entity.tw_MultiPartFormRequestBatch = null;
        }
    }
}
