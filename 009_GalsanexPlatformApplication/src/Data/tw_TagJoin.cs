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
    /// Maps to dbo.tw_TagJoin, the row that TagJoin reads and writes; one column for each
    /// DataField property of TagJoin.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TagJoin")]
    public partial class tw_TagJoin : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _TagJoinID;

        private System.Guid _TagID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        private EntityRef<tw_Tag> _tw_Tag;

        public tw_TagJoin()
        {
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
            this._tw_Tag = default(EntityRef<tw_Tag>);
        }

        [Column(Storage="_TagJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid TagJoinID
        {
            get
            {
                return this._TagJoinID;
            }
            set
            {
                if ((this._TagJoinID != value))
                {
                    this.SendPropertyChanging();
                    this._TagJoinID = value;
                    this.SendPropertyChanged("TagJoinID");
                }
            }
        }

        [Column(Storage="_TagID", DbType="UniqueIdentifier NOT NULL")]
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
                    if (this._tw_Tag.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TagID = value;
                    this.SendPropertyChanged("TagID");
                }
            }
        }

        [Column(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ParentID
        {
            get
            {
                return this._ParentID;
            }
            set
            {
                if ((this._ParentID != value))
                {
                    this.SendPropertyChanging();
                    this._ParentID = value;
                    this.SendPropertyChanged("ParentID");
                }
            }
        }

        [Column(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
        public int ParentSystemClassID
        {
            get
            {
                return this._ParentSystemClassID;
            }
            set
            {
                if ((this._ParentSystemClassID != value))
                {
                    if (this._tw_SystemClass.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ParentSystemClassID = value;
                    this.SendPropertyChanged("ParentSystemClassID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_TagJoin", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
        public tw_SystemClass tw_SystemClass
        {
            get
            {
                return this._tw_SystemClass.Entity;
            }
            set
            {
                tw_SystemClass previousValue = this._tw_SystemClass.Entity;
                if (((previousValue != value)
                            || (this._tw_SystemClass.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_SystemClass.Entity = null;
                        previousValue.tw_TagJoins.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_TagJoins.Add(this);
                        this._ParentSystemClassID = value.SystemClassID;
                    }
                    else
                    {
                        this._ParentSystemClassID = default(int);
                    }
                    this.SendPropertyChanged("tw_SystemClass");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Tag_tw_TagJoin", Storage="_tw_Tag", ThisKey="TagID", OtherKey="TagID", IsForeignKey=true)]
        public tw_Tag tw_Tag
        {
            get
            {
                return this._tw_Tag.Entity;
            }
            set
            {
                tw_Tag previousValue = this._tw_Tag.Entity;
                if (((previousValue != value)
                            || (this._tw_Tag.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Tag.Entity = null;
                        previousValue.tw_TagJoins.Remove(this);
                    }
                    this._tw_Tag.Entity = value;
                    if ((value != null))
                    {
                        value.tw_TagJoins.Add(this);
                        this._TagID = value.TagID;
                    }
                    else
                    {
                        this._TagID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_Tag");
                }
            }
        }
    }
}
