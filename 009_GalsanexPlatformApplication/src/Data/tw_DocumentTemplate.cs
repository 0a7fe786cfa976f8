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
    /// Maps to dbo.tw_DocumentTemplate, the row that DocumentTemplate reads and writes; one column for each
    /// DataField property of DocumentTemplate.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DocumentTemplate")]
    public partial class tw_DocumentTemplate : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _DocumentTemplateID;

        private System.Guid _DocumentTypeID;

        private string _UploadPrompt;

        private string _DefaultTitle;

        private bool _TitleIsEditable;

        private string _FilenameOverride;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        public tw_DocumentTemplate()
        {
        }

        [Column(Storage="_DocumentTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid DocumentTemplateID
        {
            get
            {
                return this._DocumentTemplateID;
            }
            set
            {
                if ((this._DocumentTemplateID != value))
                {
                    this.SendPropertyChanging();
                    this._DocumentTemplateID = value;
                    this.SendPropertyChanged("DocumentTemplateID");
                }
            }
        }

        [Column(Storage="_DocumentTypeID", DbType="UniqueIdentifier NOT NULL")]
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

        [Column(Storage="_UploadPrompt", DbType="NVarChar(500)")]
        public string UploadPrompt
        {
            get
            {
                return this._UploadPrompt;
            }
            set
            {
                if ((this._UploadPrompt != value))
                {
                    this.SendPropertyChanging();
                    this._UploadPrompt = value;
                    this.SendPropertyChanged("UploadPrompt");
                }
            }
        }

        [Column(Storage="_DefaultTitle", DbType="NVarChar(1024) NOT NULL", CanBeNull=false)]
        public string DefaultTitle
        {
            get
            {
                return this._DefaultTitle;
            }
            set
            {
                if ((this._DefaultTitle != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultTitle = value;
                    this.SendPropertyChanged("DefaultTitle");
                }
            }
        }

        [Column(Storage="_TitleIsEditable", DbType="Bit NOT NULL")]
        public bool TitleIsEditable
        {
            get
            {
                return this._TitleIsEditable;
            }
            set
            {
                if ((this._TitleIsEditable != value))
                {
                    this.SendPropertyChanging();
                    this._TitleIsEditable = value;
                    this.SendPropertyChanged("TitleIsEditable");
                }
            }
        }

        [Column(Storage="_FilenameOverride", DbType="NVarChar(100)")]
        public string FilenameOverride
        {
            get
            {
                return this._FilenameOverride;
            }
            set
            {
                if ((this._FilenameOverride != value))
                {
                    this.SendPropertyChanging();
                    this._FilenameOverride = value;
                    this.SendPropertyChanged("FilenameOverride");
                }
            }
        }

        [Column(Storage="_Active", DbType="Bit NOT NULL")]
        public bool Active
        {
            get
            {
                return this._Active;
            }
            set
            {
                if ((this._Active != value))
                {
                    this.SendPropertyChanging();
                    this._Active = value;
                    this.SendPropertyChanged("Active");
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
    }
}
