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
    /// Maps to dbo.tw_Email, the row that Email reads and writes; one column for each
    /// DataField property of Email.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Email")]
    public partial class tw_Email : INotifyPropertyChanging, INotifyPropertyChanged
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

        private System.Guid _EmailID;

        private System.Guid _ParentID;

        private int _ParentSystemClassID;

        private System.Nullable<System.Guid> _CommunicationLogID;

        private System.Nullable<System.Guid> _TemplateID;

        private System.Nullable<System.Guid> _EmailAccountID;

        private System.Nullable<System.DateTime> _SentOn;

        private System.Nullable<System.DateTime> _LastRetryOn;

        private string _Subject;

        private string _FromEmailAddress;

        private string _ToEmailAddresses;

        private string _CC;

        private string _BCC;

        private bool _IsHtml;

        private string _Body;

        private System.DateTime _Created;

        private System.Nullable<System.Guid> _CreatedBy;

        private System.DateTime _Modified;

        private System.Nullable<System.Guid> _ModifiedBy;

        private EntityRef<tw_EmailAccount> _tw_EmailAccount;

        private EntityRef<tw_Template> _tw_Template;

        private EntityRef<tw_SystemClass> _tw_SystemClass;

        public tw_Email()
        {
            this._tw_EmailAccount = default(EntityRef<tw_EmailAccount>);
            this._tw_Template = default(EntityRef<tw_Template>);
            this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
        }

        [Column(Storage="_EmailID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid EmailID
        {
            get
            {
                return this._EmailID;
            }
            set
            {
                if ((this._EmailID != value))
                {
                    this.SendPropertyChanging();
                    this._EmailID = value;
                    this.SendPropertyChanged("EmailID");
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

        [Column(Storage="_CommunicationLogID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> CommunicationLogID
        {
            get
            {
                return this._CommunicationLogID;
            }
            set
            {
                if ((this._CommunicationLogID != value))
                {
                    this.SendPropertyChanging();
                    this._CommunicationLogID = value;
                    this.SendPropertyChanged("CommunicationLogID");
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

        [Column(Storage="_EmailAccountID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> EmailAccountID
        {
            get
            {
                return this._EmailAccountID;
            }
            set
            {
                if ((this._EmailAccountID != value))
                {
                    if (this._tw_EmailAccount.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._EmailAccountID = value;
                    this.SendPropertyChanged("EmailAccountID");
                }
            }
        }

        [Column(Storage="_SentOn", DbType="DateTime")]
        public System.Nullable<System.DateTime> SentOn
        {
            get
            {
                return this._SentOn;
            }
            set
            {
                if ((this._SentOn != value))
                {
                    this.SendPropertyChanging();
                    this._SentOn = value;
                    this.SendPropertyChanged("SentOn");
                }
            }
        }

        [Column(Storage="_LastRetryOn", DbType="DateTime")]
        public System.Nullable<System.DateTime> LastRetryOn
        {
            get
            {
                return this._LastRetryOn;
            }
            set
            {
                if ((this._LastRetryOn != value))
                {
                    this.SendPropertyChanging();
                    this._LastRetryOn = value;
                    this.SendPropertyChanged("LastRetryOn");
                }
            }
        }

        [Column(Storage="_Subject", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Subject
        {
            get
            {
                return this._Subject;
            }
            set
            {
                if ((this._Subject != value))
                {
                    this.SendPropertyChanging();
                    this._Subject = value;
                    this.SendPropertyChanged("Subject");
                }
            }
        }

        [Column(Storage="_FromEmailAddress", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string FromEmailAddress
        {
            get
            {
                return this._FromEmailAddress;
            }
            set
            {
                if ((this._FromEmailAddress != value))
                {
                    this.SendPropertyChanging();
                    this._FromEmailAddress = value;
                    this.SendPropertyChanged("FromEmailAddress");
                }
            }
        }

        [Column(Storage="_ToEmailAddresses", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string ToEmailAddresses
        {
            get
            {
                return this._ToEmailAddresses;
            }
            set
            {
                if ((this._ToEmailAddresses != value))
                {
                    this.SendPropertyChanging();
                    this._ToEmailAddresses = value;
                    this.SendPropertyChanged("ToEmailAddresses");
                }
            }
        }

        [Column(Storage="_CC", DbType="NVarChar(MAX)")]
        public string CC
        {
            get
            {
                return this._CC;
            }
            set
            {
                if ((this._CC != value))
                {
                    this.SendPropertyChanging();
                    this._CC = value;
                    this.SendPropertyChanged("CC");
                }
            }
        }

        [Column(Storage="_BCC", DbType="NVarChar(MAX)")]
        public string BCC
        {
            get
            {
                return this._BCC;
            }
            set
            {
                if ((this._BCC != value))
                {
                    this.SendPropertyChanging();
                    this._BCC = value;
                    this.SendPropertyChanged("BCC");
                }
            }
        }

        [Column(Storage="_IsHtml", DbType="Bit NOT NULL")]
        public bool IsHtml
        {
            get
            {
                return this._IsHtml;
            }
            set
            {
                if ((this._IsHtml != value))
                {
                    this.SendPropertyChanging();
                    this._IsHtml = value;
                    this.SendPropertyChanged("IsHtml");
                }
            }
        }

        [Column(Storage="_Body", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
        public string Body
        {
            get
            {
                return this._Body;
            }
            set
            {
                if ((this._Body != value))
                {
                    this.SendPropertyChanging();
                    this._Body = value;
                    this.SendPropertyChanged("Body");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_EmailAccount_tw_Email", Storage="_tw_EmailAccount", ThisKey="EmailAccountID", OtherKey="EmailAccountID", IsForeignKey=true)]
        public tw_EmailAccount tw_EmailAccount
        {
            get
            {
                return this._tw_EmailAccount.Entity;
            }
            set
            {
                tw_EmailAccount previousValue = this._tw_EmailAccount.Entity;
                if (((previousValue != value)
                            || (this._tw_EmailAccount.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._tw_EmailAccount.Entity = null;
                        previousValue.tw_Emails.Remove(this);
                    }
                    this._tw_EmailAccount.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Emails.Add(this);
                        this._EmailAccountID = value.EmailAccountID;
                    }
                    else
                    {
                        this._EmailAccountID = default(System.Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("tw_EmailAccount");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_Email", Storage="_tw_Template", ThisKey="TemplateID", OtherKey="TemplateID", IsForeignKey=true)]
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
                        previousValue.tw_Emails.Remove(this);
                    }
                    this._tw_Template.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Emails.Add(this);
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Email", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
                        previousValue.tw_Emails.Remove(this);
                    }
                    this._tw_SystemClass.Entity = value;
                    if ((value != null))
                    {
                        value.tw_Emails.Add(this);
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
    }
}
