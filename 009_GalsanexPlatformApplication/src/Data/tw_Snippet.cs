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
    /// Maps to dbo.tw_Snippet, the row that Snippet reads and writes; one column for each
    /// DataField property of Snippet.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Snippet")]
    public partial class tw_Snippet : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _SnippetID;

        private string _UniqueCode;

        private string _Html;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions;

        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions1;

        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions2;

        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions3;

        private EntitySet<tw_ExtendedCareSession> _tw_ExtendedCareSessions4;

        public tw_Snippet()
        {
            this._tw_ExtendedCareSessions = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(this.attach_tw_ExtendedCareSessions), new Action<tw_ExtendedCareSession>(this.detach_tw_ExtendedCareSessions));
            this._tw_ExtendedCareSessions1 = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(this.attach_tw_ExtendedCareSessions1), new Action<tw_ExtendedCareSession>(this.detach_tw_ExtendedCareSessions1));
            this._tw_ExtendedCareSessions2 = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(this.attach_tw_ExtendedCareSessions2), new Action<tw_ExtendedCareSession>(this.detach_tw_ExtendedCareSessions2));
            this._tw_ExtendedCareSessions3 = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(this.attach_tw_ExtendedCareSessions3), new Action<tw_ExtendedCareSession>(this.detach_tw_ExtendedCareSessions3));
            this._tw_ExtendedCareSessions4 = new EntitySet<tw_ExtendedCareSession>(new Action<tw_ExtendedCareSession>(this.attach_tw_ExtendedCareSessions4), new Action<tw_ExtendedCareSession>(this.detach_tw_ExtendedCareSessions4));
        }

        [Column(Storage="_SnippetID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid SnippetID
        {
            get
            {
                return this._SnippetID;
            }
            set
            {
                if ((this._SnippetID != value))
                {
                    this.SendPropertyChanging();
                    this._SnippetID = value;
                    this.SendPropertyChanged("SnippetID");
                }
            }
        }

        [Column(Storage="_UniqueCode", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string UniqueCode
        {
            get
            {
                return this._UniqueCode;
            }
            set
            {
                if ((this._UniqueCode != value))
                {
                    this.SendPropertyChanging();
                    this._UniqueCode = value;
                    this.SendPropertyChanged("UniqueCode");
                }
            }
        }

        [Column(Storage="_Html", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Html
        {
            get
            {
                return this._Html;
            }
            set
            {
                if ((this._Html != value))
                {
                    this.SendPropertyChanging();
                    this._Html = value;
                    this.SendPropertyChanged("Html");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession", Storage="_tw_ExtendedCareSessions", ThisKey="SnippetID", OtherKey="SignupInstructionsSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions
        {
            get
            {
                return this._tw_ExtendedCareSessions;
            }
            set
            {
                this._tw_ExtendedCareSessions.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession1", Storage="_tw_ExtendedCareSessions1", ThisKey="SnippetID", OtherKey="CancellationInstructionsSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions1
        {
            get
            {
                return this._tw_ExtendedCareSessions1;
            }
            set
            {
                this._tw_ExtendedCareSessions1.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession2", Storage="_tw_ExtendedCareSessions2", ThisKey="SnippetID", OtherKey="DescriptionSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions2
        {
            get
            {
                return this._tw_ExtendedCareSessions2;
            }
            set
            {
                this._tw_ExtendedCareSessions2.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession3", Storage="_tw_ExtendedCareSessions3", ThisKey="SnippetID", OtherKey="CancellationInstructionsSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions3
        {
            get
            {
                return this._tw_ExtendedCareSessions3;
            }
            set
            {
                this._tw_ExtendedCareSessions3.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession4", Storage="_tw_ExtendedCareSessions4", ThisKey="SnippetID", OtherKey="SignupInstructionsSnippetID")]
        public EntitySet<tw_ExtendedCareSession> tw_ExtendedCareSessions4
        {
            get
            {
                return this._tw_ExtendedCareSessions4;
            }
            set
            {
                this._tw_ExtendedCareSessions4.Assign(value);
            }
        }

        private void attach_tw_ExtendedCareSessions(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet = this;
        }

        private void detach_tw_ExtendedCareSessions(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet = null;
        }

        private void attach_tw_ExtendedCareSessions1(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet1 = this;
        }

        private void detach_tw_ExtendedCareSessions1(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet1 = null;
        }

        private void attach_tw_ExtendedCareSessions2(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet2 = this;
        }

        private void detach_tw_ExtendedCareSessions2(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet2 = null;
        }

        private void attach_tw_ExtendedCareSessions3(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet3 = this;
        }

        private void detach_tw_ExtendedCareSessions3(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet3 = null;
        }

        private void attach_tw_ExtendedCareSessions4(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet4 = this;
        }

        private void detach_tw_ExtendedCareSessions4(tw_ExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_Snippet4 = null;
        }
    }
}
