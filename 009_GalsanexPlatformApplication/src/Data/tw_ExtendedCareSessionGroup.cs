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
    /// Maps to dbo.tw_ExtendedCareSessionGroup, the row that ExtendedCareSessionGroup reads and writes; one column for each
    /// DataField property of ExtendedCareSessionGroup.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExtendedCareSessionGroup")]
    public partial class tw_ExtendedCareSessionGroup : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _ExtendedCareSessionGroupID;

        private System.Guid _ExtendedCareSessionID;

        private string _Title;

        private int _DefaultCapacity;

        private bool _Active;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession> _tw_ExtendedCareParticipantJoinExtendedCareSessions;

        private EntitySet<tw_ExtendedCareSignup> _tw_ExtendedCareSignups;

        private EntityRef<tw_ExtendedCareSession> _tw_ExtendedCareSession;

        public tw_ExtendedCareSessionGroup()
        {
            this._tw_ExtendedCareParticipantJoinExtendedCareSessions = new EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession>(new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(this.attach_tw_ExtendedCareParticipantJoinExtendedCareSessions), new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(this.detach_tw_ExtendedCareParticipantJoinExtendedCareSessions));
            this._tw_ExtendedCareSignups = new EntitySet<tw_ExtendedCareSignup>(new Action<tw_ExtendedCareSignup>(this.attach_tw_ExtendedCareSignups), new Action<tw_ExtendedCareSignup>(this.detach_tw_ExtendedCareSignups));
            this._tw_ExtendedCareSession = default(EntityRef<tw_ExtendedCareSession>);
        }

        [Column(Storage="_ExtendedCareSessionGroupID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ExtendedCareSessionGroupID
        {
            get
            {
                return this._ExtendedCareSessionGroupID;
            }
            set
            {
                if ((this._ExtendedCareSessionGroupID != value))
                {
                    this.SendPropertyChanging();
                    this._ExtendedCareSessionGroupID = value;
                    this.SendPropertyChanged("ExtendedCareSessionGroupID");
                }
            }
        }

        [Column(Storage="_ExtendedCareSessionID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid ExtendedCareSessionID
        {
            get
            {
                return this._ExtendedCareSessionID;
            }
            set
            {
                if ((this._ExtendedCareSessionID != value))
                {
                    if (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ExtendedCareSessionID = value;
                    this.SendPropertyChanged("ExtendedCareSessionID");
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

        [Column(Storage="_DefaultCapacity", DbType="Int NOT NULL")]
        public int DefaultCapacity
        {
            get
            {
                return this._DefaultCapacity;
            }
            set
            {
                if ((this._DefaultCapacity != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultCapacity = value;
                    this.SendPropertyChanged("DefaultCapacity");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSessionGroup_tw_ExtendedCareParticipantJoinExtendedCareSession", Storage="_tw_ExtendedCareParticipantJoinExtendedCareSessions", ThisKey="ExtendedCareSessionGroupID", OtherKey="PreferredExtendedCareSessionGroupID")]
        public EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession> tw_ExtendedCareParticipantJoinExtendedCareSessions
        {
            get
            {
                return this._tw_ExtendedCareParticipantJoinExtendedCareSessions;
            }
            set
            {
                this._tw_ExtendedCareParticipantJoinExtendedCareSessions.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSessionGroup_tw_ExtendedCareSignup", Storage="_tw_ExtendedCareSignups", ThisKey="ExtendedCareSessionGroupID", OtherKey="ExtendedCareSessionGroupID")]
        public EntitySet<tw_ExtendedCareSignup> tw_ExtendedCareSignups
        {
            get
            {
                return this._tw_ExtendedCareSignups;
            }
            set
            {
                this._tw_ExtendedCareSignups.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareSessionGroup", Storage="_tw_ExtendedCareSession", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID", IsForeignKey=true)]
        public tw_ExtendedCareSession tw_ExtendedCareSession
        {
            get
            {
                return this._tw_ExtendedCareSession.Entity;
            }
            set
            {
                tw_ExtendedCareSession previousValue = this._tw_ExtendedCareSession.Entity;
                if (((previousValue != value)
                            || (this._tw_ExtendedCareSession.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_ExtendedCareSession.Entity = null;
                        previousValue.tw_ExtendedCareSessionGroups.Remove(this);
                    }
                    this._tw_ExtendedCareSession.Entity = value;
                    if ((value != null))
                    {
                        value.tw_ExtendedCareSessionGroups.Add(this);
                        this._ExtendedCareSessionID = value.ExtendedCareSessionID;
                    }
                    else
                    {
                        this._ExtendedCareSessionID = default(System.Guid);
                    }
                    this.SendPropertyChanged("tw_ExtendedCareSession");
                }
            }
        }

        private void attach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_ExtendedCareSessionGroup = this;
        }

        private void detach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity)
        {
            this.SendPropertyChanging();
            entity.tw_ExtendedCareSessionGroup = null;
        }

        private void attach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
        {
            this.SendPropertyChanging();
            entity.tw_ExtendedCareSessionGroup = this;
        }

        private void detach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
        {
            this.SendPropertyChanging();
            entity.tw_ExtendedCareSessionGroup = null;
        }
    }
}
