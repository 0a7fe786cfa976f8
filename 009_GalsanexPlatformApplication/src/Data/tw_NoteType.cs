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
    /// Maps to dbo.tw_NoteType, the row that NoteType reads and writes; one column for each
    /// DataField property of NoteType.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_NoteType")]
    public partial class tw_NoteType : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _NoteTypeID;

        private string _Title;

        private bool _Default;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_Note> _tw_Notes;

        public tw_NoteType()
        {
            this._tw_Notes = new EntitySet<tw_Note>(new Action<tw_Note>(this.attach_tw_Notes), new Action<tw_Note>(this.detach_tw_Notes));
        }

        [Column(Storage="_NoteTypeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid NoteTypeID
        {
            get
            {
                return this._NoteTypeID;
            }
            set
            {
                if ((this._NoteTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._NoteTypeID = value;
                    this.SendPropertyChanged("NoteTypeID");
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

        [Column(Storage="_Default", Name="[Default]", DbType="Bit NOT NULL")]
        public bool Default
        {
            get
            {
                return this._Default;
            }
            set
            {
                if ((this._Default != value))
                {
                    this.SendPropertyChanging();
                    this._Default = value;
                    this.SendPropertyChanged("Default");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_NoteType_tw_Note", Storage="_tw_Notes", ThisKey="NoteTypeID", OtherKey="NoteTypeID")]
        public EntitySet<tw_Note> tw_Notes
        {
            get
            {
                return this._tw_Notes;
            }
            set
            {
                this._tw_Notes.Assign(value);
            }
        }

        private void attach_tw_Notes(tw_Note entity)
        {
            this.SendPropertyChanging();
            entity.tw_NoteType = this;
        }

        private void detach_tw_Notes(tw_Note entity)
        {
            this.SendPropertyChanging();
            entity.tw_NoteType = null;
        }
    }
}
