namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_DonorProfileJoin")]
	public class tw_DonorProfileJoin : INotifyPropertyChanging, INotifyPropertyChanged, Galsanex.Common.Lib.IJoinType
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _DonorProfileJoinID;
		
		private System.Guid _DonorProfileID;
		
		private System.Guid _ParentID;
		
		private int _ParentSystemClassID;
		
		private System.Guid _ApplicationRoleTypeID;

		private bool _ReceiveCommunication;
		
		private bool _Default;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass;
		
		private EntityRef<tw_ApplicationRoleType> _tw_ApplicationRoleType;
		
		private EntityRef<tw_DonorProfile> _tw_DonorProfile;
		
		public tw_DonorProfileJoin()
		{
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_ApplicationRoleType = default(EntityRef<tw_ApplicationRoleType>);
			this._tw_DonorProfile = default(EntityRef<tw_DonorProfile>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonorProfileJoinID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid DonorProfileJoinID
		{
			get
			{
				return this._DonorProfileJoinID;
			}
			set
			{
				if ((this._DonorProfileJoinID != value))
				{
					this.SendPropertyChanging();
					this._DonorProfileJoinID = value;
					this.SendPropertyChanged("DonorProfileJoinID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DonorProfileID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid DonorProfileID
		{
			get
			{
				return this._DonorProfileID;
			}
			set
			{
				if ((this._DonorProfileID != value))
				{
					if (this._tw_DonorProfile.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DonorProfileID = value;
					this.SendPropertyChanged("DonorProfileID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="UniqueIdentifier NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSystemClassID", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationRoleTypeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ApplicationRoleTypeID
		{
			get
			{
				return this._ApplicationRoleTypeID;
			}
			set
			{
				if ((this._ApplicationRoleTypeID != value))
				{
					if (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ApplicationRoleTypeID = value;
					this.SendPropertyChanged("ApplicationRoleTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReceiveCommunication", DbType="Bit NOT NULL")]
		public bool ReceiveCommunication
		{
			get
			{
				return this._ReceiveCommunication;
			}
			set
			{
				if ((this._ReceiveCommunication != value))
				{
					this.SendPropertyChanging();
					this._ReceiveCommunication = value;
					this.SendPropertyChanged("ReceiveCommunication");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Default]", Storage="_Default", DbType="Bit NOT NULL")]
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
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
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
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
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
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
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
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_DonorProfileJoin", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
						previousValue.tw_DonorProfileJoins.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_DonorProfileJoins.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ApplicationRoleType_tw_DonorProfileJoin", Storage="_tw_ApplicationRoleType", ThisKey="ApplicationRoleTypeID", OtherKey="ApplicationRoleTypeID", IsForeignKey=true)]
		public tw_ApplicationRoleType tw_ApplicationRoleType
		{
			get
			{
				return this._tw_ApplicationRoleType.Entity;
			}
			set
			{
				tw_ApplicationRoleType previousValue = this._tw_ApplicationRoleType.Entity;
				if (((previousValue != value) 
							|| (this._tw_ApplicationRoleType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ApplicationRoleType.Entity = null;
						previousValue.tw_DonorProfileJoins.Remove(this);
					}
					this._tw_ApplicationRoleType.Entity = value;
					if ((value != null))
					{
						value.tw_DonorProfileJoins.Add(this);
						this._ApplicationRoleTypeID = value.ApplicationRoleTypeID;
					}
					else
					{
						this._ApplicationRoleTypeID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ApplicationRoleType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_DonorProfile_tw_DonorProfileJoin", Storage="_tw_DonorProfile", ThisKey="DonorProfileID", OtherKey="DonorProfileID", IsForeignKey=true)]
		public tw_DonorProfile tw_DonorProfile
		{
			get
			{
				return this._tw_DonorProfile.Entity;
			}
			set
			{
				tw_DonorProfile previousValue = this._tw_DonorProfile.Entity;
				if (((previousValue != value) 
							|| (this._tw_DonorProfile.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_DonorProfile.Entity = null;
						previousValue.tw_DonorProfileJoins.Remove(this);
					}
					this._tw_DonorProfile.Entity = value;
					if ((value != null))
					{
						value.tw_DonorProfileJoins.Add(this);
						this._DonorProfileID = value.DonorProfileID;
					}
					else
					{
						this._DonorProfileID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_DonorProfile");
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

        public string JoinToPropertyName
        {
            get
            {
                return "ParentID";
            }
        }

        public string JoinTypePropertyName
        {
            get
            {
                return "DonorProfileID";
            }
        }
    }
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_SettingValue")]
	public class tw_SettingValue : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _SettingValueID;
		
		private System.Guid _SettingID;
		
		private string _ParentID;
		
		private string _ParentType;
		
		private string _Value;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_Setting> _tw_Setting;
		
		public tw_SettingValue()
		{
			this._tw_Setting = default(EntityRef<tw_Setting>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SettingValueID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid SettingValueID
		{
			get
			{
				return this._SettingValueID;
			}
			set
			{
				if ((this._SettingValueID != value))
				{
					this.SendPropertyChanging();
					this._SettingValueID = value;
					this.SendPropertyChanged("SettingValueID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SettingID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid SettingID
		{
			get
			{
				return this._SettingID;
			}
			set
			{
				if ((this._SettingID != value))
				{
					if (this._tw_Setting.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SettingID = value;
					this.SendPropertyChanged("SettingID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ParentID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string ParentType
		{
			get
			{
				return this._ParentType;
			}
			set
			{
				if ((this._ParentType != value))
				{
					this.SendPropertyChanging();
					this._ParentType = value;
					this.SendPropertyChanged("ParentType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Value", DbType="NVarChar(255)")]
		public string Value
		{
			get
			{
				return this._Value;
			}
			set
			{
				if ((this._Value != value))
				{
					this.SendPropertyChanging();
					this._Value = value;
					this.SendPropertyChanged("Value");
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
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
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
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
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
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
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
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Setting_tw_SettingValue", Storage="_tw_Setting", ThisKey="SettingID", OtherKey="SettingID", IsForeignKey=true)]
		public tw_Setting tw_Setting
		{
			get
			{
				return this._tw_Setting.Entity;
			}
			set
			{
				tw_Setting previousValue = this._tw_Setting.Entity;
				if (((previousValue != value) 
							|| (this._tw_Setting.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Setting.Entity = null;
						previousValue.tw_SettingValues.Remove(this);
					}
					this._tw_Setting.Entity = value;
					if ((value != null))
					{
						value.tw_SettingValues.Add(this);
						this._SettingID = value.SettingID;
					}
					else
					{
						this._SettingID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Setting");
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
    }
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_VolunteerWorkRequirement")]
	public class tw_VolunteerWorkRequirement : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _VolunteerWorkRequirementID;
		
		private System.Guid _VolunteerID;
		
		private System.Guid _SuperTermID;
		
		private System.Nullable<System.Guid> _TermID;
		
		private decimal _HoursRequired;
		
		private decimal _HoursCompleted;
		
		private System.Nullable<System.DateTime> _CompletedOn;
		
		private System.Nullable<System.DateTime> _ExcusedOn;
		
		private string _Notes;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_VolunteerSignup> _tw_VolunteerSignups;
		
		private EntityRef<tw_SuperTerm> _tw_SuperTerm;
		
		private EntityRef<tw_Volunteer> _tw_Volunteer;
		
		public tw_VolunteerWorkRequirement()
		{
			this._tw_VolunteerSignups = new EntitySet<tw_VolunteerSignup>(new Action<tw_VolunteerSignup>(this.attach_tw_VolunteerSignups), new Action<tw_VolunteerSignup>(this.detach_tw_VolunteerSignups));
			this._tw_SuperTerm = default(EntityRef<tw_SuperTerm>);
			this._tw_Volunteer = default(EntityRef<tw_Volunteer>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VolunteerWorkRequirementID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid VolunteerWorkRequirementID
		{
			get
			{
				return this._VolunteerWorkRequirementID;
			}
			set
			{
				if ((this._VolunteerWorkRequirementID != value))
				{
					this.SendPropertyChanging();
					this._VolunteerWorkRequirementID = value;
					this.SendPropertyChanged("VolunteerWorkRequirementID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VolunteerID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid VolunteerID
		{
			get
			{
				return this._VolunteerID;
			}
			set
			{
				if ((this._VolunteerID != value))
				{
					if (this._tw_Volunteer.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._VolunteerID = value;
					this.SendPropertyChanged("VolunteerID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuperTermID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid SuperTermID
		{
			get
			{
				return this._SuperTermID;
			}
			set
			{
				if ((this._SuperTermID != value))
				{
					if (this._tw_SuperTerm.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SuperTermID = value;
					this.SendPropertyChanged("SuperTermID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> TermID
		{
			get
			{
				return this._TermID;
			}
			set
			{
				if ((this._TermID != value))
				{
					this.SendPropertyChanging();
					this._TermID = value;
					this.SendPropertyChanged("TermID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HoursRequired", DbType="Decimal(9,4) NOT NULL")]
		public decimal HoursRequired
		{
			get
			{
				return this._HoursRequired;
			}
			set
			{
				if ((this._HoursRequired != value))
				{
					this.SendPropertyChanging();
					this._HoursRequired = value;
					this.SendPropertyChanged("HoursRequired");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HoursCompleted", DbType="Decimal(9,4) NOT NULL")]
		public decimal HoursCompleted
		{
			get
			{
				return this._HoursCompleted;
			}
			set
			{
				if ((this._HoursCompleted != value))
				{
					this.SendPropertyChanging();
					this._HoursCompleted = value;
					this.SendPropertyChanged("HoursCompleted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompletedOn", DbType="DateTime")]
		public System.Nullable<System.DateTime> CompletedOn
		{
			get
			{
				return this._CompletedOn;
			}
			set
			{
				if ((this._CompletedOn != value))
				{
					this.SendPropertyChanging();
					this._CompletedOn = value;
					this.SendPropertyChanged("CompletedOn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExcusedOn", DbType="DateTime")]
		public System.Nullable<System.DateTime> ExcusedOn
		{
			get
			{
				return this._ExcusedOn;
			}
			set
			{
				if ((this._ExcusedOn != value))
				{
					this.SendPropertyChanging();
					this._ExcusedOn = value;
					this.SendPropertyChanged("ExcusedOn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Notes", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				if ((this._Notes != value))
				{
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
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
					this.SendPropertyChanging();
					this._Created = value;
					this.SendPropertyChanged("Created");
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
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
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
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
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
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_VolunteerWorkRequirement_tw_VolunteerSignup", Storage="_tw_VolunteerSignups", ThisKey="VolunteerWorkRequirementID", OtherKey="VolunteerWorkRequirementID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_VolunteerWorkRequirement", Storage="_tw_SuperTerm", ThisKey="SuperTermID", OtherKey="SuperTermID", IsForeignKey=true)]
		public tw_SuperTerm tw_SuperTerm
		{
			get
			{
				return this._tw_SuperTerm.Entity;
			}
			set
			{
				tw_SuperTerm previousValue = this._tw_SuperTerm.Entity;
				if (((previousValue != value) 
							|| (this._tw_SuperTerm.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_SuperTerm.Entity = null;
						previousValue.tw_VolunteerWorkRequirements.Remove(this);
					}
					this._tw_SuperTerm.Entity = value;
					if ((value != null))
					{
						value.tw_VolunteerWorkRequirements.Add(this);
						this._SuperTermID = value.SuperTermID;
					}
					else
					{
						this._SuperTermID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_SuperTerm");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Volunteer_tw_VolunteerWorkRequirement", Storage="_tw_Volunteer", ThisKey="VolunteerID", OtherKey="VolunteerID", IsForeignKey=true)]
		public tw_Volunteer tw_Volunteer
		{
			get
			{
				return this._tw_Volunteer.Entity;
			}
			set
			{
				tw_Volunteer previousValue = this._tw_Volunteer.Entity;
				if (((previousValue != value) 
							|| (this._tw_Volunteer.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Volunteer.Entity = null;
						previousValue.tw_VolunteerWorkRequirements.Remove(this);
					}
					this._tw_Volunteer.Entity = value;
					if ((value != null))
					{
						value.tw_VolunteerWorkRequirements.Add(this);
						this._VolunteerID = value.VolunteerID;
					}
					else
					{
						this._VolunteerID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Volunteer");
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
		
		private void attach_tw_VolunteerSignups(tw_VolunteerSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_VolunteerWorkRequirement = this;
		}
		
		private void detach_tw_VolunteerSignups(tw_VolunteerSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_VolunteerWorkRequirement = null;
		}
	}
}
#pragma warning restore 1591
