namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ExtendedCareSession")]
	public partial class tw_ExtendedCareSession : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ExtendedCareSessionID;
		
		private string _Title;
		
		private string _Abbreviation;
		
		private System.Nullable<System.Guid> _DescriptionSnippetID;
		
		private string _BeginDate;
		
		private string _EndDate;
		
		private System.Nullable<System.Guid> _SuperTermID;
		
		private System.Nullable<System.Guid> _SignupInstructionsSnippetID;
		
		private System.Nullable<System.Guid> _CancellationInstructionsSnippetID;
		
		private bool _SignupsEnabled;
		
		private bool _AllowNonEnrolledStudents;
		
		private bool _AllowNotOnListCheckouts;
		
		private System.Nullable<System.Guid> _MultiPartFormID;
		
		private bool _AutoApproveSignups;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_ExtendedCareSessionGroup> _tw_ExtendedCareSessionGroups;
		
		private EntitySet<tw_ExtendedCareSessionSignupConfig> _tw_ExtendedCareSessionSignupConfigs;
		
		private EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession> _tw_ExtendedCareParticipantJoinExtendedCareSessions;
		
		private EntitySet<tw_ExtendedCareSessionJoinPerson> _tw_ExtendedCareSessionJoinPersons;
		
		private EntitySet<tw_ExtendedCareSignup> _tw_ExtendedCareSignups;
		
		private EntityRef<tw_MultiPartForm> _tw_MultiPartForm;
		
		private EntityRef<tw_Snippet> _tw_Snippet;
		
		private EntityRef<tw_Snippet> _tw_Snippet1;
		
		private EntityRef<tw_Snippet> _tw_Snippet2;
		
		private EntityRef<tw_Snippet> _tw_Snippet3;
		
		private EntityRef<tw_Snippet> _tw_Snippet4;
		
		private EntityRef<tw_SuperTerm> _tw_SuperTerm;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnExtendedCareSessionIDChanging(System.Guid value);
    partial void OnExtendedCareSessionIDChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnAbbreviationChanging(string value);
    partial void OnAbbreviationChanged();
    partial void OnDescriptionSnippetIDChanging(System.Nullable<System.Guid> value);
    partial void OnDescriptionSnippetIDChanged();
    partial void OnBeginDateChanging(string value);
    partial void OnBeginDateChanged();
    partial void OnEndDateChanging(string value);
    partial void OnEndDateChanged();
    partial void OnSuperTermIDChanging(System.Nullable<System.Guid> value);
    partial void OnSuperTermIDChanged();
    partial void OnSignupInstructionsSnippetIDChanging(System.Nullable<System.Guid> value);
    partial void OnSignupInstructionsSnippetIDChanged();
    partial void OnCancellationInstructionsSnippetIDChanging(System.Nullable<System.Guid> value);
    partial void OnCancellationInstructionsSnippetIDChanged();
    partial void OnSignupsEnabledChanging(bool value);
    partial void OnSignupsEnabledChanged();
    partial void OnAllowNonEnrolledStudentsChanging(bool value);
    partial void OnAllowNonEnrolledStudentsChanged();
    partial void OnAllowNotOnListCheckoutsChanging(bool value);
    partial void OnAllowNotOnListCheckoutsChanged();
    partial void OnMultiPartFormIDChanging(System.Nullable<System.Guid> value);
    partial void OnMultiPartFormIDChanged();
    partial void OnAutoApproveSignupsChanging(bool value);
    partial void OnAutoApproveSignupsChanged();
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
    #endregion

		
		public tw_ExtendedCareSession()
		{
			this._tw_ExtendedCareSessionGroups = new EntitySet<tw_ExtendedCareSessionGroup>(new Action<tw_ExtendedCareSessionGroup>(this.attach_tw_ExtendedCareSessionGroups), new Action<tw_ExtendedCareSessionGroup>(this.detach_tw_ExtendedCareSessionGroups));
			this._tw_ExtendedCareSessionSignupConfigs = new EntitySet<tw_ExtendedCareSessionSignupConfig>(new Action<tw_ExtendedCareSessionSignupConfig>(this.attach_tw_ExtendedCareSessionSignupConfigs), new Action<tw_ExtendedCareSessionSignupConfig>(this.detach_tw_ExtendedCareSessionSignupConfigs));
			this._tw_ExtendedCareParticipantJoinExtendedCareSessions = new EntitySet<tw_ExtendedCareParticipantJoinExtendedCareSession>(new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(this.attach_tw_ExtendedCareParticipantJoinExtendedCareSessions), new Action<tw_ExtendedCareParticipantJoinExtendedCareSession>(this.detach_tw_ExtendedCareParticipantJoinExtendedCareSessions));
			this._tw_ExtendedCareSessionJoinPersons = new EntitySet<tw_ExtendedCareSessionJoinPerson>(new Action<tw_ExtendedCareSessionJoinPerson>(this.attach_tw_ExtendedCareSessionJoinPersons), new Action<tw_ExtendedCareSessionJoinPerson>(this.detach_tw_ExtendedCareSessionJoinPersons));
			this._tw_ExtendedCareSignups = new EntitySet<tw_ExtendedCareSignup>(new Action<tw_ExtendedCareSignup>(this.attach_tw_ExtendedCareSignups), new Action<tw_ExtendedCareSignup>(this.detach_tw_ExtendedCareSignups));
			this._tw_MultiPartForm = default(EntityRef<tw_MultiPartForm>);
			this._tw_Snippet = default(EntityRef<tw_Snippet>);
			this._tw_Snippet1 = default(EntityRef<tw_Snippet>);
			this._tw_Snippet2 = default(EntityRef<tw_Snippet>);
			this._tw_Snippet3 = default(EntityRef<tw_Snippet>);
			this._tw_Snippet4 = default(EntityRef<tw_Snippet>);
			this._tw_SuperTerm = default(EntityRef<tw_SuperTerm>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtendedCareSessionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.OnExtendedCareSessionIDChanging(value);
					this.SendPropertyChanging();
					this._ExtendedCareSessionID = value;
					this.SendPropertyChanged("ExtendedCareSessionID");
					this.OnExtendedCareSessionIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abbreviation", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		public string Abbreviation
		{
			get
			{
				return this._Abbreviation;
			}
			set
			{
				if ((this._Abbreviation != value))
				{
					this.OnAbbreviationChanging(value);
					this.SendPropertyChanging();
					this._Abbreviation = value;
					this.SendPropertyChanged("Abbreviation");
					this.OnAbbreviationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescriptionSnippetID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> DescriptionSnippetID
		{
			get
			{
				return this._DescriptionSnippetID;
			}
			set
			{
				if ((this._DescriptionSnippetID != value))
				{
					if (this._tw_Snippet2.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDescriptionSnippetIDChanging(value);
					this.SendPropertyChanging();
					this._DescriptionSnippetID = value;
					this.SendPropertyChanged("DescriptionSnippetID");
					this.OnDescriptionSnippetIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string BeginDate
		{
			get
			{
				return this._BeginDate;
			}
			set
			{
				if ((this._BeginDate != value))
				{
					this.OnBeginDateChanging(value);
					this.SendPropertyChanging();
					this._BeginDate = value;
					this.SendPropertyChanged("BeginDate");
					this.OnBeginDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndDate", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string EndDate
		{
			get
			{
				return this._EndDate;
			}
			set
			{
				if ((this._EndDate != value))
				{
					this.OnEndDateChanging(value);
					this.SendPropertyChanging();
					this._EndDate = value;
					this.SendPropertyChanged("EndDate");
					this.OnEndDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuperTermID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> SuperTermID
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
					this.OnSuperTermIDChanging(value);
					this.SendPropertyChanging();
					this._SuperTermID = value;
					this.SendPropertyChanged("SuperTermID");
					this.OnSuperTermIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SignupInstructionsSnippetID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> SignupInstructionsSnippetID
		{
			get
			{
				return this._SignupInstructionsSnippetID;
			}
			set
			{
				if ((this._SignupInstructionsSnippetID != value))
				{
					if ((this._tw_Snippet.HasLoadedOrAssignedValue || this._tw_Snippet4.HasLoadedOrAssignedValue))
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnSignupInstructionsSnippetIDChanging(value);
					this.SendPropertyChanging();
					this._SignupInstructionsSnippetID = value;
					this.SendPropertyChanged("SignupInstructionsSnippetID");
					this.OnSignupInstructionsSnippetIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CancellationInstructionsSnippetID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CancellationInstructionsSnippetID
		{
			get
			{
				return this._CancellationInstructionsSnippetID;
			}
			set
			{
				if ((this._CancellationInstructionsSnippetID != value))
				{
					if ((this._tw_Snippet1.HasLoadedOrAssignedValue || this._tw_Snippet3.HasLoadedOrAssignedValue))
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCancellationInstructionsSnippetIDChanging(value);
					this.SendPropertyChanging();
					this._CancellationInstructionsSnippetID = value;
					this.SendPropertyChanged("CancellationInstructionsSnippetID");
					this.OnCancellationInstructionsSnippetIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SignupsEnabled", DbType="Bit NOT NULL")]
		public bool SignupsEnabled
		{
			get
			{
				return this._SignupsEnabled;
			}
			set
			{
				if ((this._SignupsEnabled != value))
				{
					this.OnSignupsEnabledChanging(value);
					this.SendPropertyChanging();
					this._SignupsEnabled = value;
					this.SendPropertyChanged("SignupsEnabled");
					this.OnSignupsEnabledChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllowNonEnrolledStudents", DbType="Bit NOT NULL")]
		public bool AllowNonEnrolledStudents
		{
			get
			{
				return this._AllowNonEnrolledStudents;
			}
			set
			{
				if ((this._AllowNonEnrolledStudents != value))
				{
					this.OnAllowNonEnrolledStudentsChanging(value);
					this.SendPropertyChanging();
					this._AllowNonEnrolledStudents = value;
					this.SendPropertyChanged("AllowNonEnrolledStudents");
					this.OnAllowNonEnrolledStudentsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllowNotOnListCheckouts", DbType="Bit NOT NULL")]
		public bool AllowNotOnListCheckouts
		{
			get
			{
				return this._AllowNotOnListCheckouts;
			}
			set
			{
				if ((this._AllowNotOnListCheckouts != value))
				{
					this.OnAllowNotOnListCheckoutsChanging(value);
					this.SendPropertyChanging();
					this._AllowNotOnListCheckouts = value;
					this.SendPropertyChanged("AllowNotOnListCheckouts");
					this.OnAllowNotOnListCheckoutsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPartFormID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> MultiPartFormID
		{
			get
			{
				return this._MultiPartFormID;
			}
			set
			{
				if ((this._MultiPartFormID != value))
				{
					if (this._tw_MultiPartForm.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnMultiPartFormIDChanging(value);
					this.SendPropertyChanging();
					this._MultiPartFormID = value;
					this.SendPropertyChanged("MultiPartFormID");
					this.OnMultiPartFormIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoApproveSignups", DbType="Bit NOT NULL")]
		public bool AutoApproveSignups
		{
			get
			{
				return this._AutoApproveSignups;
			}
			set
			{
				if ((this._AutoApproveSignups != value))
				{
					this.OnAutoApproveSignupsChanging(value);
					this.SendPropertyChanging();
					this._AutoApproveSignups = value;
					this.SendPropertyChanged("AutoApproveSignups");
					this.OnAutoApproveSignupsChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareSessionGroup", Storage="_tw_ExtendedCareSessionGroups", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID")]
		public EntitySet<tw_ExtendedCareSessionGroup> tw_ExtendedCareSessionGroups
		{
			get
			{
				return this._tw_ExtendedCareSessionGroups;
			}
			set
			{
				this._tw_ExtendedCareSessionGroups.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareSessionSignupConfig", Storage="_tw_ExtendedCareSessionSignupConfigs", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID")]
		public EntitySet<tw_ExtendedCareSessionSignupConfig> tw_ExtendedCareSessionSignupConfigs
		{
			get
			{
				return this._tw_ExtendedCareSessionSignupConfigs;
			}
			set
			{
				this._tw_ExtendedCareSessionSignupConfigs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareParticipantJoinExtendedCareSession", Storage="_tw_ExtendedCareParticipantJoinExtendedCareSessions", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareSessionJoinPerson", Storage="_tw_ExtendedCareSessionJoinPersons", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID")]
		public EntitySet<tw_ExtendedCareSessionJoinPerson> tw_ExtendedCareSessionJoinPersons
		{
			get
			{
				return this._tw_ExtendedCareSessionJoinPersons;
			}
			set
			{
				this._tw_ExtendedCareSessionJoinPersons.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ExtendedCareSession_tw_ExtendedCareSignup", Storage="_tw_ExtendedCareSignups", ThisKey="ExtendedCareSessionID", OtherKey="ExtendedCareSessionID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartForm_tw_ExtendedCareSession", Storage="_tw_MultiPartForm", ThisKey="MultiPartFormID", OtherKey="MultiPartFormID", IsForeignKey=true)]
		public tw_MultiPartForm tw_MultiPartForm
		{
			get
			{
				return this._tw_MultiPartForm.Entity;
			}
			set
			{
				tw_MultiPartForm previousValue = this._tw_MultiPartForm.Entity;
				if (((previousValue != value) 
							|| (this._tw_MultiPartForm.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MultiPartForm.Entity = null;
						previousValue.tw_ExtendedCareSessions.Remove(this);
					}
					this._tw_MultiPartForm.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSessions.Add(this);
						this._MultiPartFormID = value.MultiPartFormID;
					}
					else
					{
						this._MultiPartFormID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MultiPartForm");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession", Storage="_tw_Snippet", ThisKey="SignupInstructionsSnippetID", OtherKey="SnippetID", IsForeignKey=true)]
		public tw_Snippet tw_Snippet
		{
			get
			{
				return this._tw_Snippet.Entity;
			}
			set
			{
				tw_Snippet previousValue = this._tw_Snippet.Entity;
				if (((previousValue != value) 
							|| (this._tw_Snippet.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Snippet.Entity = null;
						previousValue.tw_ExtendedCareSessions.Remove(this);
					}
					this._tw_Snippet.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSessions.Add(this);
						this._SignupInstructionsSnippetID = value.SnippetID;
					}
					else
					{
						this._SignupInstructionsSnippetID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Snippet");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession1", Storage="_tw_Snippet1", ThisKey="CancellationInstructionsSnippetID", OtherKey="SnippetID", IsForeignKey=true)]
		public tw_Snippet tw_Snippet1
		{
			get
			{
				return this._tw_Snippet1.Entity;
			}
			set
			{
				tw_Snippet previousValue = this._tw_Snippet1.Entity;
				if (((previousValue != value) 
							|| (this._tw_Snippet1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Snippet1.Entity = null;
						previousValue.tw_ExtendedCareSessions1.Remove(this);
					}
					this._tw_Snippet1.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSessions1.Add(this);
						this._CancellationInstructionsSnippetID = value.SnippetID;
					}
					else
					{
						this._CancellationInstructionsSnippetID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Snippet1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession2", Storage="_tw_Snippet2", ThisKey="DescriptionSnippetID", OtherKey="SnippetID", IsForeignKey=true)]
		public tw_Snippet tw_Snippet2
		{
			get
			{
				return this._tw_Snippet2.Entity;
			}
			set
			{
				tw_Snippet previousValue = this._tw_Snippet2.Entity;
				if (((previousValue != value) 
							|| (this._tw_Snippet2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Snippet2.Entity = null;
						previousValue.tw_ExtendedCareSessions2.Remove(this);
					}
					this._tw_Snippet2.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSessions2.Add(this);
						this._DescriptionSnippetID = value.SnippetID;
					}
					else
					{
						this._DescriptionSnippetID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Snippet2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession3", Storage="_tw_Snippet3", ThisKey="CancellationInstructionsSnippetID", OtherKey="SnippetID", IsForeignKey=true)]
		public tw_Snippet tw_Snippet3
		{
			get
			{
				return this._tw_Snippet3.Entity;
			}
			set
			{
				tw_Snippet previousValue = this._tw_Snippet3.Entity;
				if (((previousValue != value) 
							|| (this._tw_Snippet3.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Snippet3.Entity = null;
						previousValue.tw_ExtendedCareSessions3.Remove(this);
					}
					this._tw_Snippet3.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSessions3.Add(this);
						this._CancellationInstructionsSnippetID = value.SnippetID;
					}
					else
					{
						this._CancellationInstructionsSnippetID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Snippet3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Snippet_tw_ExtendedCareSession4", Storage="_tw_Snippet4", ThisKey="SignupInstructionsSnippetID", OtherKey="SnippetID", IsForeignKey=true)]
		public tw_Snippet tw_Snippet4
		{
			get
			{
				return this._tw_Snippet4.Entity;
			}
			set
			{
				tw_Snippet previousValue = this._tw_Snippet4.Entity;
				if (((previousValue != value) 
							|| (this._tw_Snippet4.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Snippet4.Entity = null;
						previousValue.tw_ExtendedCareSessions4.Remove(this);
					}
					this._tw_Snippet4.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSessions4.Add(this);
						this._SignupInstructionsSnippetID = value.SnippetID;
					}
					else
					{
						this._SignupInstructionsSnippetID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Snippet4");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_ExtendedCareSession", Storage="_tw_SuperTerm", ThisKey="SuperTermID", OtherKey="SuperTermID", IsForeignKey=true)]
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
						previousValue.tw_ExtendedCareSessions.Remove(this);
					}
					this._tw_SuperTerm.Entity = value;
					if ((value != null))
					{
						value.tw_ExtendedCareSessions.Add(this);
						this._SuperTermID = value.SuperTermID;
					}
					else
					{
						this._SuperTermID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_SuperTerm");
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
		
		private void attach_tw_ExtendedCareSessionGroups(tw_ExtendedCareSessionGroup entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = this;
		}
		
		private void detach_tw_ExtendedCareSessionGroups(tw_ExtendedCareSessionGroup entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = null;
		}
		
		private void attach_tw_ExtendedCareSessionSignupConfigs(tw_ExtendedCareSessionSignupConfig entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = this;
		}
		
		private void detach_tw_ExtendedCareSessionSignupConfigs(tw_ExtendedCareSessionSignupConfig entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = null;
		}
		
		private void attach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = this;
		}
		
		private void detach_tw_ExtendedCareParticipantJoinExtendedCareSessions(tw_ExtendedCareParticipantJoinExtendedCareSession entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = null;
		}
		
		private void attach_tw_ExtendedCareSessionJoinPersons(tw_ExtendedCareSessionJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = this;
		}
		
		private void detach_tw_ExtendedCareSessionJoinPersons(tw_ExtendedCareSessionJoinPerson entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = null;
		}
		
		private void attach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = this;
		}
		
		private void detach_tw_ExtendedCareSignups(tw_ExtendedCareSignup entity)
		{
			this.SendPropertyChanging();
			entity.tw_ExtendedCareSession = null;
		}
	}
}
#pragma warning restore 1591
