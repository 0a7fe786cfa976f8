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
    /// Maps to dbo.tw_Occurrence, the row that Occurrence reads and writes; one column for each
    /// DataField property of Occurrence.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Occurrence")]
    public partial class tw_Occurrence : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _OccurrenceID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private System.Nullable<System.Guid> _RecurrenceRuleID;

        private bool _RecurrenceException;

        private string _Title;

        private string _Description;

        private System.DateTime _BeginDateTime;

        private System.DateTime _EndDateTime;

        private string _Status;

        private bool _Cancelled;

        private System.Nullable<System.Guid> _TemplateID;

        private System.Nullable<System.Guid> _ContentID;

        private bool _Active;

        private bool _AllDay;

        private System.Nullable<int> _Capacity;

        private string _RemoteID;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntitySet<tw_ResourceJoinOccurrence> _tw_ResourceJoinOccurrences;

        private EntitySet<tw_ExtendedCareSignup> _tw_ExtendedCareSignups;

        private EntitySet<tw_VolunteerSignup> _tw_VolunteerSignups;

        private EntityRef<tw_Template> _tw_Template;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_Occurrence()
        {
            this._tw_ResourceJoinOccurrences = new EntitySet<tw_ResourceJoinOccurrence>(new Action<tw_ResourceJoinOccurrence>(this.attach_tw_ResourceJoinOccurrences), new Action<tw_ResourceJoinOccurrence>(this.detach_tw_ResourceJoinOccurrences));
            this._tw_ExtendedCareSignups = new EntitySet<tw_ExtendedCareSignup>(new Action<tw_ExtendedCareSignup>(this.attach_tw_ExtendedCareSignups), new Action<tw_ExtendedCareSignup>(this.detach_tw_ExtendedCareSignups));
            this._tw_VolunteerSignups = new EntitySet<tw_VolunteerSignup>(new Action<tw_VolunteerSignup>(this.attach_tw_VolunteerSignups), new Action<tw_VolunteerSignup>(this.detach_tw_VolunteerSignups));
            this._tw_Template = default(EntityRef<tw_Template>);
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_OccurrenceID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid OccurrenceID
        {
            get
            {
                return this._OccurrenceID;
            }
            set
            {
                if ((this._OccurrenceID != value))
                {
                    this.SendPropertyChanging();
                    this._OccurrenceID = value;
                    this.SendPropertyChanged("OccurrenceID");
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

        [Column(Storage="_RecurrenceRuleID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> RecurrenceRuleID
        {
            get
            {
                return this._RecurrenceRuleID;
            }
            set
            {
                if ((this._RecurrenceRuleID != value))
                {
                    this.SendPropertyChanging();
                    this._RecurrenceRuleID = value;
                    this.SendPropertyChanged("RecurrenceRuleID");
                }
            }
        }

        [Column(Storage="_RecurrenceException", DbType="Bit NOT NULL")]
        public bool RecurrenceException
        {
            get
            {
                return this._RecurrenceException;
            }
            set
            {
                if ((this._RecurrenceException != value))
                {
                    this.SendPropertyChanging();
                    this._RecurrenceException = value;
                    this.SendPropertyChanged("RecurrenceException");
                }
            }
        }

        [Column(Storage="_Title", DbType="NVarChar(MAX)")]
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

        [Column(Storage="_Description", DbType="NVarChar(MAX)")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        [Column(Storage="_BeginDateTime", DbType="DateTime NOT NULL")]
        public System.DateTime BeginDateTime
        {
            get
            {
                return this._BeginDateTime;
            }
            set
            {
                if ((this._BeginDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._BeginDateTime = value;
                    this.SendPropertyChanged("BeginDateTime");
                }
            }
        }

        [Column(Storage="_EndDateTime", DbType="DateTime NOT NULL")]
        public System.DateTime EndDateTime
        {
            get
            {
                return this._EndDateTime;
            }
            set
            {
                if ((this._EndDateTime != value))
                {
                    this.SendPropertyChanging();
                    this._EndDateTime = value;
                    this.SendPropertyChanged("EndDateTime");
                }
            }
        }

        [Column(Storage="_Status", DbType="NVarChar(10)")]
        public string Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if ((this._Status != value))
                {
                    this.SendPropertyChanging();
                    this._Status = value;
                    this.SendPropertyChanged("Status");
                }
            }
        }

        [Column(Storage="_Cancelled", DbType="Bit NOT NULL")]
        public bool Cancelled
        {
            get
            {
                return this._Cancelled;
            }
            set
            {
                if ((this._Cancelled != value))
                {
                    this.SendPropertyChanging();
                    this._Cancelled = value;
                    this.SendPropertyChanged("Cancelled");
                }
            }
        }

        [Column(Storage="_TemplateID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> TemplateID
        {
            get
            {
                return this._TemplateID;
            }
            set
            {
                if ((this._TemplateID != value))
                {
                    if (this._tw_Template.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TemplateID = value;
                    this.SendPropertyChanged("TemplateID");
                }
            }
        }

        [Column(Storage="_ContentID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ContentID
        {
            get
            {
                return this._ContentID;
            }
            set
            {
                if ((this._ContentID != value))
                {
                    this.SendPropertyChanging();
                    this._ContentID = value;
                    this.SendPropertyChanged("ContentID");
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

        [Column(Storage="_AllDay", DbType="Bit NOT NULL")]
        public bool AllDay
        {
            get
            {
                return this._AllDay;
            }
            set
            {
                if ((this._AllDay != value))
                {
                    this.SendPropertyChanging();
                    this._AllDay = value;
                    this.SendPropertyChanged("AllDay");
                }
            }
        }

        [Column(Storage="_Capacity", DbType="Int")]
        public System.Nullable<int> Capacity
        {
            get
            {
                return this._Capacity;
            }
            set
            {
                if ((this._Capacity != value))
                {
                    this.SendPropertyChanging();
                    this._Capacity = value;
                    this.SendPropertyChanged("Capacity");
                }
            }
        }

        [Column(Storage="_RemoteID", DbType="NVarChar(MAX)")]
        public string RemoteID
        {
            get
            {
                return this._RemoteID;
            }
            set
            {
                if ((this._RemoteID != value))
                {
                    this.SendPropertyChanging();
                    this._RemoteID = value;
                    this.SendPropertyChanged("RemoteID");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Occurrence_tw_ResourceJoinOccurrence", Storage="_tw_ResourceJoinOccurrences", ThisKey="OccurrenceID", OtherKey="OccurrenceID")]
        public EntitySet<tw_ResourceJoinOccurrence> tw_ResourceJoinOccurrences
        {
            get
            {
                return this._tw_ResourceJoinOccurrences;
            }
            set
            {
                this._tw_ResourceJoinOccurrences.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Occurrence_tw_ExtendedCareSignup", Storage="_tw_ExtendedCareSignups", ThisKey="OccurrenceID", OtherKey="OccurrenceID")]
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Occurrence_tw_VolunteerSignup", Storage="_tw_VolunteerSignups", ThisKey="OccurrenceID", OtherKey="OccurrenceID")]
        public EntitySet<tw_VolunteerSignup> tw_VolunteerSignups
        {
            get
            {
                return this._tw_VolunteerSignups;
            }
            set
            {
                this._tw_VolunteerSignups.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Occurrence", Storage="_tw_Template", ThisKey="TemplateID", OtherKey="TemplateID", IsForeignKey=true)]
        public tw_Template tw_Template
        {
            get
            {
                return this._tw_Template.Entity;
            }
            set
            {
                tw_Template previousValue = this._tw_Template.Entity;
                if (((previousValue != value)
                            || (this._tw_Template.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_Template.Entity = null;
                        previousValue.tw_Occurrences.Remove(this);
                    }
                    this._tw_Template.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Occurrences.Add(this);
                        this._TemplateID = value.TemplateID;
                    }
                    else
                    {
                        this._TemplateID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_Template");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Occurrence", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
                        previousValue.tw_Occurrences.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Occurrences.Add(this);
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

        private void attach_tw_ResourceJoinOccurrences(tw_ResourceJoinOccurrence entity)
        {
            this.SendPropertyChanging();
            entity.tw_Occurrence = this;
        }

        private void detach_tw_ResourceJoinOccurrences(tw_ResourceJoinOccurrence entity)
        {
            this.SendPropertyChanging();
            entity.tw_Occurrence = null;
        }

        private void attach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
        {
            this.SendPropertyChanging();
            entity.tw_Occurrence = this;
        }

        private void detach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
        {
            this.SendPropertyChanging();
            entity.tw_Occurrence = null;
        }

        private void attach_tw_VolunteerSignups(tw_VolunteerSignup entity)
        {
            this.SendPropertyChanging();
            entity.tw_Occurrence = this;
        }

        private void detach_tw_VolunteerSignups(tw_VolunteerSignup entity)
        {
            this.SendPropertyChanging();
            entity.tw_Occurrence = null;
        }
    }
}
