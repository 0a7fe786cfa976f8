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
    /// Maps to dbo.tw_ReferenceRequest, the row that ReferenceRequest reads and writes; one column for each
    /// DataField property of ReferenceRequest.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ReferenceRequest")]
    public partial class tw_ReferenceRequest : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ReferenceRequestID;

        private System.Guid _ReferenceRequestTemplateID;

        private string _EmailAddress;

        private System.Guid _LeadID;

        private string _TextEntry;

        private System.Nullable<System.Guid> _DocumentID;

        private string _Firstname;

        private string _Lastname;

        private string _Institution;

        private string _Position;

        private System.Nullable<System.DateTime> _FirstAccessedDateTime;

        private System.DateTime _ExpirationDateTime;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_ReferenceRequestTemplate> _tw_ReferenceRequestTemplate;

        public tw_ReferenceRequest()
        {
            this._tw_ReferenceRequestTemplate = default(EntityRef<tw_ReferenceRequestTemplate>);
        }

        [Column(Storage="_ReferenceRequestID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ReferenceRequestID
        {
            get
            {
                return this._ReferenceRequestID;
            }
            set
            {
                if ((this._ReferenceRequestID != value))
                {
                    this.SendPropertyChanging();
                    this._ReferenceRequestID = value;
                    this.SendPropertyChanged("ReferenceRequestID");
                }
            }
        }

        [Column(Storage="_ReferenceRequestTemplateID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ReferenceRequestTemplateID
        {
            get
            {
                return this._ReferenceRequestTemplateID;
            }
            set
            {
                if ((this._ReferenceRequestTemplateID != value))
                {
                    if (this._tw_ReferenceRequestTemplate.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ReferenceRequestTemplateID = value;
                    this.SendPropertyChanged("ReferenceRequestTemplateID");
                }
            }
        }

        [Column(Storage="_EmailAddress", DbType="NVarChar(250) NOT NULL", CanBeNull=false)]
        public string EmailAddress
        {
            get
            {
                return this._EmailAddress;
            }
            set
            {
                if ((this._EmailAddress != value))
                {
                    this.SendPropertyChanging();
                    this._EmailAddress = value;
                    this.SendPropertyChanged("EmailAddress");
                }
            }
        }

        [Column(Storage="_LeadID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid LeadID
        {
            get
            {
                return this._LeadID;
            }
            set
            {
                if ((this._LeadID != value))
                {
                    this.SendPropertyChanging();
                    this._LeadID = value;
                    this.SendPropertyChanged("LeadID");
                }
            }
        }

        [Column(Storage="_TextEntry", DbType="NVarChar(MAX)")]
        public string TextEntry
        {
            get
            {
                return this._TextEntry;
            }
            set
            {
                if ((this._TextEntry != value))
                {
                    this.SendPropertyChanging();
                    this._TextEntry = value;
                    this.SendPropertyChanged("TextEntry");
                }
            }
        }

        [Column(Storage="_DocumentID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> DocumentID
        {
            get
            {
                return this._DocumentID;
            }
            set
            {
                if ((this._DocumentID != value))
                {
                    this.SendPropertyChanging();
                    this._DocumentID = value;
                    this.SendPropertyChanged("DocumentID");
                }
            }
        }

        [Column(Storage="_Firstname", DbType="NVarChar(100)")]
        public string Firstname
        {
            get
            {
                return this._Firstname;
            }
            set
            {
                if ((this._Firstname != value))
                {
                    this.SendPropertyChanging();
                    this._Firstname = value;
                    this.SendPropertyChanged("Firstname");
                }
            }
        }

        [Column(Storage="_Lastname", DbType="NVarChar(100)")]
        public string Lastname
        {
            get
            {
                return this._Lastname;
            }
            set
            {
                if ((this._Lastname != value))
                {
                    this.SendPropertyChanging();
                    this._Lastname = value;
                    this.SendPropertyChanged("Lastname");
                }
            }
        }

        [Column(Storage="_Institution", DbType="NVarChar(100)")]
        public string Institution
        {
            get
            {
                return this._Institution;
            }
            set
            {
                if ((this._Institution != value))
                {
                    this.SendPropertyChanging();
                    this._Institution = value;
                    this.SendPropertyChanged("Institution");
                }
            }
        }

        [Column(Storage="_Position", DbType="NVarChar(100)")]
        public string Position
        {
            get
            {
                return this._Position;
            }
            set
            {
                if ((this._Position != value))
                {
                    this.SendPropertyChanging();
                    this._Position = value;
                    this.SendPropertyChanged("Position");
                }
            }
        }

        [Column(Storage="_FirstAccessedDateTime", DbType="DateTime")]
        public System.Nullable<System.DateTime> FirstAccessedDateTime
        {
            get
            {
                return this._FirstAccessedDateTime;
            }
            set
            {
                if ((this._FirstAccessedDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._FirstAccessedDateTime = value;
                    this.SendPropertyChanged("FirstAccessedDateTime");
                }
            }
        }

        [Column(Storage="_ExpirationDateTime", DbType="DateTime NOT NULL")]
        public System.DateTime ExpirationDateTime
        {
            get
            {
                return this._ExpirationDateTime;
            }
            set
            {
                if ((this._ExpirationDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._ExpirationDateTime = value;
                    this.SendPropertyChanged("ExpirationDateTime");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ReferenceRequestTemplate_tw_ReferenceRequest", Storage="_tw_ReferenceRequestTemplate", ThisKey="ReferenceRequestTemplateID", OtherKey="ReferenceRequestTemplateID", IsForeignKey=true)]
        public tw_ReferenceRequestTemplate tw_ReferenceRequestTemplate
        {
            get
            {
                return this._tw_ReferenceRequestTemplate.Entity;
            }
            set
            {
                tw_ReferenceRequestTemplate previousValue = this._tw_ReferenceRequestTemplate.Entity;
                if (((previousValue != value)
                            || (this._tw_ReferenceRequestTemplate.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ReferenceRequestTemplate.Entity = null;
                        previousValue.tw_ReferenceRequests.Remove(this);
                    }
                    this._tw_ReferenceRequestTemplate.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ReferenceRequests.Add(this);
                        this._ReferenceRequestTemplateID = value.ReferenceRequestTemplateID;
                    }
                    else
                    {
                        this._ReferenceRequestTemplateID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ReferenceRequestTemplate");
                }
            }
        }
    }
}
