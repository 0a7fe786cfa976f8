#pragma warning disable 1591

namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Family")]
	public partial class tw_Family : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _FamilyID;
		
		private string _FamilyNameCalculated;
		
		private string _FamilyGreetingPrimaryCalculated;
		
		private string _FamilyGreetingAllCalculated;
		
		private string _FamilyNameOverride;
		
		private string _FamilyGreetingPrimaryOverride;
		
		private string _FamilyGreetingAllOverride;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private string _AccountTitle;
		
		private bool _IsClient;
		
		private EntitySet<tw_FamilyMember> _tw_FamilyMembers;
		
		private EntitySet<tw_PaymentPlan> _tw_PaymentPlans;
		
		private EntitySet<tw_Invoice> _tw_Invoices;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnFamilyIDChanging(System.Guid value);
    partial void OnFamilyIDChanged();
    partial void OnFamilyNameCalculatedChanging(string value);
    partial void OnFamilyNameCalculatedChanged();
    partial void OnFamilyGreetingPrimaryCalculatedChanging(string value);
    partial void OnFamilyGreetingPrimaryCalculatedChanged();
    partial void OnFamilyGreetingAllCalculatedChanging(string value);
    partial void OnFamilyGreetingAllCalculatedChanged();
    partial void OnFamilyNameOverrideChanging(string value);
    partial void OnFamilyNameOverrideChanged();
    partial void OnFamilyGreetingPrimaryOverrideChanging(string value);
    partial void OnFamilyGreetingPrimaryOverrideChanged();
    partial void OnFamilyGreetingAllOverrideChanging(string value);
    partial void OnFamilyGreetingAllOverrideChanged();
    partial void OnActiveChanging(bool value);
    partial void OnActiveChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    partial void OnAccountTitleChanging(string value);
    partial void OnAccountTitleChanged();
    partial void OnIsClientChanging(bool value);
    partial void OnIsClientChanged();
    #endregion
		
		public tw_Family()
		{
			this._tw_FamilyMembers = new EntitySet<tw_FamilyMember>(new Action<tw_FamilyMember>(this.attach_tw_FamilyMembers), new Action<tw_FamilyMember>(this.detach_tw_FamilyMembers));
			this._tw_PaymentPlans = new EntitySet<tw_PaymentPlan>(new Action<tw_PaymentPlan>(this.attach_tw_PaymentPlans), new Action<tw_PaymentPlan>(this.detach_tw_PaymentPlans));
			this._tw_Invoices = new EntitySet<tw_Invoice>(new Action<tw_Invoice>(this.attach_tw_Invoices), new Action<tw_Invoice>(this.detach_tw_Invoices));
			OnCreated();
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public global::System.Guid FamilyID
        {
            get
            {
                return this._FamilyID;
            }
            set
            {
                if ((this._FamilyID != value))
                {
                    this.OnFamilyIDChanging(value);
                    this.SendPropertyChanging();
                    this._FamilyID = value;
                    this.SendPropertyChanged("FamilyID");
                    this.OnFamilyIDChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyNameCalculated", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string FamilyNameCalculated
        {
            get
            {
                return this._FamilyNameCalculated;
            }
            set
            {
                if ((this._FamilyNameCalculated != value))
                {
                    this.OnFamilyNameCalculatedChanging(value);
                    this.SendPropertyChanging();
                    this._FamilyNameCalculated = value;
                    this.SendPropertyChanged("FamilyNameCalculated");
                    this.OnFamilyNameCalculatedChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyGreetingPrimaryCalculated", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string FamilyGreetingPrimaryCalculated
        {
            get
            {
                return this._FamilyGreetingPrimaryCalculated;
            }
            set
            {
                if ((this._FamilyGreetingPrimaryCalculated != value))
                {
                    this.OnFamilyGreetingPrimaryCalculatedChanging(value);
                    this.SendPropertyChanging();
                    this._FamilyGreetingPrimaryCalculated = value;
                    this.SendPropertyChanged("FamilyGreetingPrimaryCalculated");
                    this.OnFamilyGreetingPrimaryCalculatedChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyGreetingAllCalculated", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        public string FamilyGreetingAllCalculated
        {
            get
            {
                return this._FamilyGreetingAllCalculated;
            }
            set
            {
                if ((this._FamilyGreetingAllCalculated != value))
                {
                    this.OnFamilyGreetingAllCalculatedChanging(value);
                    this.SendPropertyChanging();
                    this._FamilyGreetingAllCalculated = value;
                    this.SendPropertyChanged("FamilyGreetingAllCalculated");
                    this.OnFamilyGreetingAllCalculatedChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyNameOverride", DbType="NVarChar(255)")]
        public string FamilyNameOverride
        {
            get
            {
                return this._FamilyNameOverride;
            }
            set
            {
                if ((this._FamilyNameOverride != value))
                {
                    this.OnFamilyNameOverrideChanging(value);
                    this.SendPropertyChanging();
                    this._FamilyNameOverride = value;
                    this.SendPropertyChanged("FamilyNameOverride");
                    this.OnFamilyNameOverrideChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyGreetingPrimaryOverride", DbType="NVarChar(255)")]
        public string FamilyGreetingPrimaryOverride
        {
            get
            {
                return this._FamilyGreetingPrimaryOverride;
            }
            set
            {
                if ((this._FamilyGreetingPrimaryOverride != value))
                {
                    this.OnFamilyGreetingPrimaryOverrideChanging(value);
                    this.SendPropertyChanging();
                    this._FamilyGreetingPrimaryOverride = value;
                    this.SendPropertyChanged("FamilyGreetingPrimaryOverride");
                    this.OnFamilyGreetingPrimaryOverrideChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyGreetingAllOverride", DbType="NVarChar(255)")]
        public string FamilyGreetingAllOverride
        {
            get
            {
                return this._FamilyGreetingAllOverride;
            }
            set
            {
                if ((this._FamilyGreetingAllOverride != value))
                {
                    this.OnFamilyGreetingAllOverrideChanging(value);
                    this.SendPropertyChanging();
                    this._FamilyGreetingAllOverride = value;
                    this.SendPropertyChanged("FamilyGreetingAllOverride");
                    this.OnFamilyGreetingAllOverrideChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active", DbType="Bit NOT NULL")]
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
                    this.OnActiveChanging(value);
                    this.SendPropertyChanging();
                    this._Active = value;
                    this.SendPropertyChanged("Active");
                    this.OnActiveChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime NOT NULL")]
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
                    this.OnCreatedChanging(value);
                    this.SendPropertyChanging();
                    this._Created = value;
                    this.SendPropertyChanged("Created");
                    this.OnCreatedChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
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
                    this.OnCreatedByChanging(value);
                    this.SendPropertyChanging();
                    this._CreatedBy = value;
                    this.SendPropertyChanged("CreatedBy");
                    this.OnCreatedByChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Modified", DbType="DateTime NOT NULL")]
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
                    this.OnModifiedChanging(value);
                    this.SendPropertyChanging();
                    this._Modified = value;
                    this.SendPropertyChanged("Modified");
                    this.OnModifiedChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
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
                    this.OnModifiedByChanging(value);
                    this.SendPropertyChanging();
                    this._ModifiedBy = value;
                    this.SendPropertyChanged("ModifiedBy");
                    this.OnModifiedByChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountTitle", DbType="NVarChar(500) NOT NULL", CanBeNull=false)]
        public string AccountTitle
        {
            get
            {
                return this._AccountTitle;
            }
            set
            {
                if ((this._AccountTitle != value))
                {
                    this.OnAccountTitleChanging(value);
                    this.SendPropertyChanging();
                    this._AccountTitle = value;
                    this.SendPropertyChanged("AccountTitle");
                    this.OnAccountTitleChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsClient", DbType="Bit NOT NULL")]
        public bool IsClient
        {
            get
            {
                return this._IsClient;
            }
            set
            {
                if ((this._IsClient != value))
                {
                    this.OnIsClientChanging(value);
                    this.SendPropertyChanging();
                    this._IsClient = value;
                    this.SendPropertyChanged("IsClient");
                    this.OnIsClientChanged();
                }
            }
        }
        
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Family_tw_FamilyMember", Storage="_tw_FamilyMembers", ThisKey="FamilyID", OtherKey="FamilyID")]
		public EntitySet<tw_FamilyMember> tw_FamilyMembers
		{
			get
			{
				return this._tw_FamilyMembers;
			}
			set
			{
				this._tw_FamilyMembers.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Family_tw_PaymentPlan", Storage="_tw_PaymentPlans", ThisKey="FamilyID", OtherKey="FamilyID")]
		public EntitySet<tw_PaymentPlan> tw_PaymentPlans
		{
			get
			{
				return this._tw_PaymentPlans;
			}
			set
			{
				this._tw_PaymentPlans.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Family_tw_Invoice", Storage="_tw_Invoices", ThisKey="FamilyID", OtherKey="FamilyID")]
		public EntitySet<tw_Invoice> tw_Invoices
		{
			get
			{
				return this._tw_Invoices;
			}
			set
			{
				this._tw_Invoices.Assign(value);
			}
		}

        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
		
		private void attach_tw_FamilyMembers(tw_FamilyMember entity)
		{
			this.SendPropertyChanging();
			entity.tw_Family = this;
		}
		
		private void detach_tw_FamilyMembers(tw_FamilyMember entity)
		{
			this.SendPropertyChanging();
			entity.tw_Family = null;
		}
		
		private void attach_tw_PaymentPlans(tw_PaymentPlan entity)
		{
			this.SendPropertyChanging();
			entity.tw_Family = this;
		}
		
		private void detach_tw_PaymentPlans(tw_PaymentPlan entity)
		{
			this.SendPropertyChanging();
			entity.tw_Family = null;
		}
		
		private void attach_tw_Invoices(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_Family = this;
		}
		
		private void detach_tw_Invoices(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_Family = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_PaymentPlan")]
	public partial class tw_PaymentPlan : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _PaymentPlanID;
		
		private System.Guid _FamilyID;
		
		private System.Nullable<System.Guid> _ExternalPaymentProfileID;
		
		private string _PaymentPlanType;
		
		private string _Title;
		
		private string _Nickname;
		
		private int _NotifyDaysBefore;
		
		private bool _Hidden;
		
		private bool _Active;
		
		private bool _IsAutoPayPlan;
		
		private string _AutoPayBeginDate;
		
		private string _AutoPayEndDate;
		
		private string _AutoPayFrequency;
		
		private string _AutoPayLastPaymentDate;
		
		private string _AutoPayNextPaymentDate;
		
		private System.Nullable<System.Guid> _PaymentPlanTemplateID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.Guid> _BackupExternalPaymentProfileID;
		
		private System.Nullable<System.Guid> _PaymentPlanPolicyID;
		
		private bool _IsPaidOffline;
		
		private EntitySet<tw_Invoice> _tw_Invoices;
		
		private EntityRef<tw_ExternalPaymentProfile> _tw_ExternalPaymentProfile;
		
		private EntityRef<tw_Family> _tw_Family;
		
		private EntityRef<tw_PaymentPlanPolicy> _tw_PaymentPlanPolicy;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnPaymentPlanIDChanging(System.Guid value);
    partial void OnPaymentPlanIDChanged();
    partial void OnFamilyIDChanging(System.Guid value);
    partial void OnFamilyIDChanged();
    partial void OnExternalPaymentProfileIDChanging(System.Nullable<System.Guid> value);
    partial void OnExternalPaymentProfileIDChanged();
    partial void OnPaymentPlanTypeChanging(string value);
    partial void OnPaymentPlanTypeChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnNicknameChanging(string value);
    partial void OnNicknameChanged();
    partial void OnNotifyDaysBeforeChanging(int value);
    partial void OnNotifyDaysBeforeChanged();
    partial void OnHiddenChanging(bool value);
    partial void OnHiddenChanged();
    partial void OnActiveChanging(bool value);
    partial void OnActiveChanged();
    partial void OnIsAutoPayPlanChanging(bool value);
    partial void OnIsAutoPayPlanChanged();
    partial void OnAutoPayBeginDateChanging(string value);
    partial void OnAutoPayBeginDateChanged();
    partial void OnAutoPayEndDateChanging(string value);
    partial void OnAutoPayEndDateChanged();
    partial void OnAutoPayFrequencyChanging(string value);
    partial void OnAutoPayFrequencyChanged();
    partial void OnAutoPayLastPaymentDateChanging(string value);
    partial void OnAutoPayLastPaymentDateChanged();
    partial void OnAutoPayNextPaymentDateChanging(string value);
    partial void OnAutoPayNextPaymentDateChanged();
    partial void OnPaymentPlanTemplateIDChanging(System.Nullable<System.Guid> value);
    partial void OnPaymentPlanTemplateIDChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    partial void OnBackupExternalPaymentProfileIDChanging(System.Nullable<System.Guid> value);
    partial void OnBackupExternalPaymentProfileIDChanged();
    partial void OnPaymentPlanPolicyIDChanging(System.Nullable<System.Guid> value);
    partial void OnPaymentPlanPolicyIDChanged();
    partial void OnIsPaidOfflineChanging(bool value);
    partial void OnIsPaidOfflineChanged();
    #endregion
		
		public tw_PaymentPlan()
		{
			this._tw_Invoices = new EntitySet<tw_Invoice>(new Action<tw_Invoice>(this.attach_tw_Invoices), new Action<tw_Invoice>(this.detach_tw_Invoices));
			this._tw_ExternalPaymentProfile = default(EntityRef<tw_ExternalPaymentProfile>);
			this._tw_Family = default(EntityRef<tw_Family>);
			this._tw_PaymentPlanPolicy = default(EntityRef<tw_PaymentPlanPolicy>);
			OnCreated();
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentPlanID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid PaymentPlanID
        {
            get
            {
                return this._PaymentPlanID;
            }
            set
            {
                if ((this._PaymentPlanID != value))
                {
                    this.OnPaymentPlanIDChanging(value);
                    this.SendPropertyChanging();
                    this._PaymentPlanID = value;
                    this.SendPropertyChanged("PaymentPlanID");
                    this.OnPaymentPlanIDChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid FamilyID
        {
            get
            {
                return this._FamilyID;
            }
            set
            {
                if ((this._FamilyID != value))
                {
					if (this._tw_Family.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.OnFamilyIDChanging(value);
                    this.SendPropertyChanging();
                    this._FamilyID = value;
                    this.SendPropertyChanged("FamilyID");
                    this.OnFamilyIDChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExternalPaymentProfileID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> ExternalPaymentProfileID
        {
            get
            {
                return this._ExternalPaymentProfileID;
            }
            set
            {
                if ((this._ExternalPaymentProfileID != value))
                {
					if (this._tw_ExternalPaymentProfile.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.OnExternalPaymentProfileIDChanging(value);
                    this.SendPropertyChanging();
                    this._ExternalPaymentProfileID = value;
                    this.SendPropertyChanged("ExternalPaymentProfileID");
                    this.OnExternalPaymentProfileIDChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentPlanType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        public string PaymentPlanType
        {
            get
            {
                return this._PaymentPlanType;
            }
            set
            {
                if ((this._PaymentPlanType != value))
                {
                    this.OnPaymentPlanTypeChanging(value);
                    this.SendPropertyChanging();
                    this._PaymentPlanType = value;
                    this.SendPropertyChanged("PaymentPlanType");
                    this.OnPaymentPlanTypeChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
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
                    this.OnTitleChanging(value);
                    this.SendPropertyChanging();
                    this._Title = value;
                    this.SendPropertyChanged("Title");
                    this.OnTitleChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nickname", DbType="NVarChar(50)")]
        public string Nickname
        {
            get
            {
                return this._Nickname;
            }
            set
            {
                if ((this._Nickname != value))
                {
                    this.OnNicknameChanging(value);
                    this.SendPropertyChanging();
                    this._Nickname = value;
                    this.SendPropertyChanged("Nickname");
                    this.OnNicknameChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotifyDaysBefore", DbType="Int NOT NULL")]
        public int NotifyDaysBefore
        {
            get
            {
                return this._NotifyDaysBefore;
            }
            set
            {
                if ((this._NotifyDaysBefore != value))
                {
                    this.OnNotifyDaysBeforeChanging(value);
                    this.SendPropertyChanging();
                    this._NotifyDaysBefore = value;
                    this.SendPropertyChanged("NotifyDaysBefore");
                    this.OnNotifyDaysBeforeChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hidden", DbType="Bit NOT NULL")]
        public bool Hidden
        {
            get
            {
                return this._Hidden;
            }
            set
            {
                if ((this._Hidden != value))
                {
                    this.OnHiddenChanging(value);
                    this.SendPropertyChanging();
                    this._Hidden = value;
                    this.SendPropertyChanged("Hidden");
                    this.OnHiddenChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Active", DbType="Bit NOT NULL")]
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
                    this.OnActiveChanging(value);
                    this.SendPropertyChanging();
                    this._Active = value;
                    this.SendPropertyChanged("Active");
                    this.OnActiveChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsAutoPayPlan", DbType="Bit NOT NULL")]
        public bool IsAutoPayPlan
        {
            get
            {
                return this._IsAutoPayPlan;
            }
            set
            {
                if ((this._IsAutoPayPlan != value))
                {
                    this.OnIsAutoPayPlanChanging(value);
                    this.SendPropertyChanging();
                    this._IsAutoPayPlan = value;
                    this.SendPropertyChanged("IsAutoPayPlan");
                    this.OnIsAutoPayPlanChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoPayBeginDate", DbType="NVarChar(50)")]
        public string AutoPayBeginDate
        {
            get
            {
                return this._AutoPayBeginDate;
            }
            set
            {
                if ((this._AutoPayBeginDate != value))
                {
                    this.OnAutoPayBeginDateChanging(value);
                    this.SendPropertyChanging();
                    this._AutoPayBeginDate = value;
                    this.SendPropertyChanged("AutoPayBeginDate");
                    this.OnAutoPayBeginDateChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoPayEndDate", DbType="NVarChar(50)")]
        public string AutoPayEndDate
        {
            get
            {
                return this._AutoPayEndDate;
            }
            set
            {
                if ((this._AutoPayEndDate != value))
                {
                    this.OnAutoPayEndDateChanging(value);
                    this.SendPropertyChanging();
                    this._AutoPayEndDate = value;
                    this.SendPropertyChanged("AutoPayEndDate");
                    this.OnAutoPayEndDateChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoPayFrequency", DbType="NVarChar(50)")]
        public string AutoPayFrequency
        {
            get
            {
                return this._AutoPayFrequency;
            }
            set
            {
                if ((this._AutoPayFrequency != value))
                {
                    this.OnAutoPayFrequencyChanging(value);
                    this.SendPropertyChanging();
                    this._AutoPayFrequency = value;
                    this.SendPropertyChanged("AutoPayFrequency");
                    this.OnAutoPayFrequencyChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoPayLastPaymentDate", DbType="NVarChar(50)")]
        public string AutoPayLastPaymentDate
        {
            get
            {
                return this._AutoPayLastPaymentDate;
            }
            set
            {
                if ((this._AutoPayLastPaymentDate != value))
                {
                    this.OnAutoPayLastPaymentDateChanging(value);
                    this.SendPropertyChanging();
                    this._AutoPayLastPaymentDate = value;
                    this.SendPropertyChanged("AutoPayLastPaymentDate");
                    this.OnAutoPayLastPaymentDateChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoPayNextPaymentDate", DbType="NVarChar(50)")]
        public string AutoPayNextPaymentDate
        {
            get
            {
                return this._AutoPayNextPaymentDate;
            }
            set
            {
                if ((this._AutoPayNextPaymentDate != value))
                {
                    this.OnAutoPayNextPaymentDateChanging(value);
                    this.SendPropertyChanging();
                    this._AutoPayNextPaymentDate = value;
                    this.SendPropertyChanged("AutoPayNextPaymentDate");
                    this.OnAutoPayNextPaymentDateChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentPlanTemplateID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> PaymentPlanTemplateID
        {
            get
            {
                return this._PaymentPlanTemplateID;
            }
            set
            {
                if ((this._PaymentPlanTemplateID != value))
                {
                    this.OnPaymentPlanTemplateIDChanging(value);
                    this.SendPropertyChanging();
                    this._PaymentPlanTemplateID = value;
                    this.SendPropertyChanged("PaymentPlanTemplateID");
                    this.OnPaymentPlanTemplateIDChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created", DbType="DateTime NOT NULL")]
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
                    this.OnCreatedChanging(value);
                    this.SendPropertyChanging();
                    this._Created = value;
                    this.SendPropertyChanged("Created");
                    this.OnCreatedChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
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
                    this.OnCreatedByChanging(value);
                    this.SendPropertyChanging();
                    this._CreatedBy = value;
                    this.SendPropertyChanged("CreatedBy");
                    this.OnCreatedByChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Modified", DbType="DateTime NOT NULL")]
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
                    this.OnModifiedChanging(value);
                    this.SendPropertyChanging();
                    this._Modified = value;
                    this.SendPropertyChanged("Modified");
                    this.OnModifiedChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier")]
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
                    this.OnModifiedByChanging(value);
                    this.SendPropertyChanging();
                    this._ModifiedBy = value;
                    this.SendPropertyChanged("ModifiedBy");
                    this.OnModifiedByChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BackupExternalPaymentProfileID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> BackupExternalPaymentProfileID
        {
            get
            {
                return this._BackupExternalPaymentProfileID;
            }
            set
            {
                if ((this._BackupExternalPaymentProfileID != value))
                {
                    this.OnBackupExternalPaymentProfileIDChanging(value);
                    this.SendPropertyChanging();
                    this._BackupExternalPaymentProfileID = value;
                    this.SendPropertyChanged("BackupExternalPaymentProfileID");
                    this.OnBackupExternalPaymentProfileIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentPlanPolicyID", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> PaymentPlanPolicyID
        {
            get
            {
                return this._PaymentPlanPolicyID;
            }
            set
            {
                if ((this._PaymentPlanPolicyID != value))
                {
					if (this._tw_PaymentPlanPolicy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.OnPaymentPlanPolicyIDChanging(value);
                    this.SendPropertyChanging();
                    this._PaymentPlanPolicyID = value;
                    this.SendPropertyChanged("PaymentPlanPolicyID");
                    this.OnPaymentPlanPolicyIDChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPaidOffline", DbType="Bit NOT NULL")]
        public bool IsPaidOffline
        {
            get
            {
                return this._IsPaidOffline;
            }
            set
            {
                if ((this._IsPaidOffline != value))
                {
                    this.OnIsPaidOfflineChanging(value);
                    this.SendPropertyChanging();
                    this._IsPaidOffline = value;
                    this.SendPropertyChanged("IsPaidOffline");
                    this.OnIsPaidOfflineChanged();
                }
            }
        }
        
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PaymentPlan_tw_Invoice", Storage="_tw_Invoices", ThisKey="PaymentPlanID", OtherKey="PaymentPlanID")]
		public EntitySet<tw_Invoice> tw_Invoices
		{
			get
			{
				return this._tw_Invoices;
			}
			set
			{
				this._tw_Invoices.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExternalPaymentProfile_tw_PaymentPlan", Storage="_tw_ExternalPaymentProfile", ThisKey="ExternalPaymentProfileID", OtherKey="ExternalPaymentProfileID", IsForeignKey=true)]
		public tw_ExternalPaymentProfile tw_ExternalPaymentProfile
		{
			get
			{
				return this._tw_ExternalPaymentProfile.Entity;
			}
			set
			{
				tw_ExternalPaymentProfile previousValue = this._tw_ExternalPaymentProfile.Entity;
				if (((previousValue != value) 
							|| (this._tw_ExternalPaymentProfile.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ExternalPaymentProfile.Entity = null;
						previousValue.tw_PaymentPlans.Remove(this);
					}
					this._tw_ExternalPaymentProfile.Entity = value;
					if ((value != null))
					{
						value.tw_PaymentPlans.Add(this);
						this._ExternalPaymentProfileID = value.ExternalPaymentProfileID;
					}
					else
					{
						this._ExternalPaymentProfileID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ExternalPaymentProfile");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Family_tw_PaymentPlan", Storage="_tw_Family", ThisKey="FamilyID", OtherKey="FamilyID", IsForeignKey=true)]
		public tw_Family tw_Family
		{
			get
			{
				return this._tw_Family.Entity;
			}
			set
			{
				tw_Family previousValue = this._tw_Family.Entity;
				if (((previousValue != value) 
							|| (this._tw_Family.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Family.Entity = null;
						previousValue.tw_PaymentPlans.Remove(this);
					}
					this._tw_Family.Entity = value;
					if ((value != null))
					{
						value.tw_PaymentPlans.Add(this);
						this._FamilyID = value.FamilyID;
					}
					else
					{
						this._FamilyID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Family");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_PaymentPlanPolicy_tw_PaymentPlan", Storage="_tw_PaymentPlanPolicy", ThisKey="PaymentPlanPolicyID", OtherKey="PaymentPlanPolicyID", IsForeignKey=true)]
		public tw_PaymentPlanPolicy tw_PaymentPlanPolicy
		{
			get
			{
				return this._tw_PaymentPlanPolicy.Entity;
			}
			set
			{
				tw_PaymentPlanPolicy previousValue = this._tw_PaymentPlanPolicy.Entity;
				if (((previousValue != value) 
							|| (this._tw_PaymentPlanPolicy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_PaymentPlanPolicy.Entity = null;
						previousValue.tw_PaymentPlans.Remove(this);
					}
					this._tw_PaymentPlanPolicy.Entity = value;
					if ((value != null))
					{
						value.tw_PaymentPlans.Add(this);
						this._PaymentPlanPolicyID = value.PaymentPlanPolicyID;
					}
					else
					{
						this._PaymentPlanPolicyID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_PaymentPlanPolicy");
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
		
		private void attach_tw_Invoices(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_PaymentPlan = this;
		}
		
		private void detach_tw_Invoices(tw_Invoice entity)
		{
			this.SendPropertyChanging();
			entity.tw_PaymentPlan = null;
		}
	}
}
#pragma warning restore 1591
