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
    /// Maps to dbo.tw_Tag, the row that Tag reads and writes; one column for each
    /// DataField property of Tag.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Tag")]
    public partial class tw_Tag : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _TagID;

        private string _Name;

        private bool _Active;

        private bool _IsPublic;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_TagGroupJoinTag> _tw_TagGroupJoinTags;

        private EntitySet<tw_TagJoin> _tw_TagJoins;

        public tw_Tag()
        {
            this._tw_TagGroupJoinTags = new EntitySet<tw_TagGroupJoinTag>(new Action<tw_TagGroupJoinTag>(this.attach_tw_TagGroupJoinTags), new Action<tw_TagGroupJoinTag>(this.detach_tw_TagGroupJoinTags));
            this._tw_TagJoins = new EntitySet<tw_TagJoin>(new Action<tw_TagJoin>(this.attach_tw_TagJoins), new Action<tw_TagJoin>(this.detach_tw_TagJoins));
        }

        [Column(Storage="_TagID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TagID
        {
            get
            {
                return this._TagID;
            }
            set
            {
                if ((this._TagID != value))
                {
                    this.SendPropertyChanging();
                    this._TagID = value;
                    this.SendPropertyChanged("TagID");
                }
            }
        }

        [Column(Storage="_Name", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if ((this._Name != value))
                {
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Tag_tw_TagGroupJoinTag", Storage="_tw_TagGroupJoinTags", ThisKey="TagID", OtherKey="TagID")]
        public EntitySet<tw_TagGroupJoinTag> tw_TagGroupJoinTags
        {
            get
            {
                return this._tw_TagGroupJoinTags;
            }
            set
            {
                this._tw_TagGroupJoinTags.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Tag_tw_TagJoin", Storage="_tw_TagJoins", ThisKey="TagID", OtherKey="TagID")]
        public EntitySet<tw_TagJoin> tw_TagJoins
        {
            get
            {
                return this._tw_TagJoins;
            }
            set
            {
                this._tw_TagJoins.Assign(value);
            }
        }

        private void attach_tw_TagGroupJoinTags(tw_TagGroupJoinTag entity)
        {
            this.SendPropertyChanging();
            entity.tw_Tag = this;
        }

        private void detach_tw_TagGroupJoinTags(tw_TagGroupJoinTag entity)
        {
            this.SendPropertyChanging();
            entity.tw_Tag = null;
        }

        private void attach_tw_TagJoins(tw_TagJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_Tag = this;
        }

        private void detach_tw_TagJoins(tw_TagJoin entity)
        {
            this.SendPropertyChanging();
            entity.tw_Tag = null;
        }
    }
}
