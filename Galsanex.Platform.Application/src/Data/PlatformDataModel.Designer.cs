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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadEnrollmentConfiguration")]
	public partial class tw_LeadEnrollmentConfiguration : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _LeadEnrollmentConfigurationID;
		
		private System.Guid _SuperTermID;
		
		private string _Title;
		
		private string _Description;
		
		private int _ClassSizeIdeal;
		
		private int _ClassSizeMax;
		
		private System.Nullable<bool> _NonCompetitive;
		
		private string _ApplicationDueDate;
		
		private string _EnrollmentContractDueDate;
		
		private string _ReenrollmentContractDueDate;
		
		private string _TuitionInsuranceDueDate;
		
		private string _BeginDate;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private bool _ReleaseToParents;
		
		private bool _ReleaseToParentsReenrollment;
		
		private EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> _tw_LeadEnrollmentConfigurationJoinPrograms;
		
		private EntityRef<tw_SuperTerm> _tw_SuperTerm;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnLeadEnrollmentConfigurationIDChanging(System.Guid value);
		partial void OnLeadEnrollmentConfigurationIDChanged();
		partial void OnSuperTermIDChanging(System.Guid value);
		partial void OnSuperTermIDChanged();
		partial void OnTitleChanging(string value);
		partial void OnTitleChanged();
		partial void OnDescriptionChanging(string value);
		partial void OnDescriptionChanged();
		partial void OnClassSizeIdealChanging(int value);
		partial void OnClassSizeIdealChanged();
		partial void OnClassSizeMaxChanging(int value);
		partial void OnClassSizeMaxChanged();
		partial void OnNonCompetitiveChanging(System.Nullable<bool> value);
		partial void OnNonCompetitiveChanged();
		partial void OnApplicationDueDateChanging(string value);
		partial void OnApplicationDueDateChanged();
		partial void OnEnrollmentContractDueDateChanging(string value);
		partial void OnEnrollmentContractDueDateChanged();
		partial void OnReenrollmentContractDueDateChanging(string value);
		partial void OnReenrollmentContractDueDateChanged();
		partial void OnTuitionInsuranceDueDateChanging(string value);
		partial void OnTuitionInsuranceDueDateChanged();
		partial void OnBeginDateChanging(string value);
		partial void OnBeginDateChanged();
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
		partial void OnReleaseToParentsChanging(bool value);
		partial void OnReleaseToParentsChanged();
		partial void OnReleaseToParentsReenrollmentChanging(bool value);
		partial void OnReleaseToParentsReenrollmentChanged();
		#endregion
		
		public tw_LeadEnrollmentConfiguration()
		{
			this._tw_LeadEnrollmentConfigurationJoinPrograms = new EntitySet<tw_LeadEnrollmentConfigurationJoinProgram>(new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.attach_tw_LeadEnrollmentConfigurationJoinPrograms), new Action<tw_LeadEnrollmentConfigurationJoinProgram>(this.detach_tw_LeadEnrollmentConfigurationJoinPrograms));
			this._tw_SuperTerm = default(EntityRef<tw_SuperTerm>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadEnrollmentConfigurationID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid LeadEnrollmentConfigurationID
		{
			get
			{
				return this._LeadEnrollmentConfigurationID;
			}
			set
			{
				if ((this._LeadEnrollmentConfigurationID != value))
				{
					this.OnLeadEnrollmentConfigurationIDChanging(value);
					this.SendPropertyChanging();
					this._LeadEnrollmentConfigurationID = value;
					this.SendPropertyChanged("LeadEnrollmentConfigurationID");
					this.OnLeadEnrollmentConfigurationIDChanged();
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
					this.OnSuperTermIDChanging(value);
					this.SendPropertyChanging();
					this._SuperTermID = value;
					this.SendPropertyChanged("SuperTermID");
					this.OnSuperTermIDChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(MAX)")]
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
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassSizeIdeal", DbType="Int NOT NULL")]
		public int ClassSizeIdeal
		{
			get
			{
				return this._ClassSizeIdeal;
			}
			set
			{
				if ((this._ClassSizeIdeal != value))
				{
					this.OnClassSizeIdealChanging(value);
					this.SendPropertyChanging();
					this._ClassSizeIdeal = value;
					this.SendPropertyChanged("ClassSizeIdeal");
					this.OnClassSizeIdealChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassSizeMax", DbType="Int NOT NULL")]
		public int ClassSizeMax
		{
			get
			{
				return this._ClassSizeMax;
			}
			set
			{
				if ((this._ClassSizeMax != value))
				{
					this.OnClassSizeMaxChanging(value);
					this.SendPropertyChanging();
					this._ClassSizeMax = value;
					this.SendPropertyChanged("ClassSizeMax");
					this.OnClassSizeMaxChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NonCompetitive", DbType="Bit")]
		public System.Nullable<bool> NonCompetitive
		{
			get
			{
				return this._NonCompetitive;
			}
			set
			{
				if ((this._NonCompetitive != value))
				{
					this.OnNonCompetitiveChanging(value);
					this.SendPropertyChanging();
					this._NonCompetitive = value;
					this.SendPropertyChanged("NonCompetitive");
					this.OnNonCompetitiveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationDueDate", DbType="VarChar(50)")]
		public string ApplicationDueDate
		{
			get
			{
				return this._ApplicationDueDate;
			}
			set
			{
				if ((this._ApplicationDueDate != value))
				{
					this.OnApplicationDueDateChanging(value);
					this.SendPropertyChanging();
					this._ApplicationDueDate = value;
					this.SendPropertyChanged("ApplicationDueDate");
					this.OnApplicationDueDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnrollmentContractDueDate", DbType="VarChar(50)")]
		public string EnrollmentContractDueDate
		{
			get
			{
				return this._EnrollmentContractDueDate;
			}
			set
			{
				if ((this._EnrollmentContractDueDate != value))
				{
					this.OnEnrollmentContractDueDateChanging(value);
					this.SendPropertyChanging();
					this._EnrollmentContractDueDate = value;
					this.SendPropertyChanged("EnrollmentContractDueDate");
					this.OnEnrollmentContractDueDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReenrollmentContractDueDate", DbType="VarChar(50)")]
		public string ReenrollmentContractDueDate
		{
			get
			{
				return this._ReenrollmentContractDueDate;
			}
			set
			{
				if ((this._ReenrollmentContractDueDate != value))
				{
					this.OnReenrollmentContractDueDateChanging(value);
					this.SendPropertyChanging();
					this._ReenrollmentContractDueDate = value;
					this.SendPropertyChanged("ReenrollmentContractDueDate");
					this.OnReenrollmentContractDueDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TuitionInsuranceDueDate", DbType="NVarChar(50)")]
		public string TuitionInsuranceDueDate
		{
			get
			{
				return this._TuitionInsuranceDueDate;
			}
			set
			{
				if ((this._TuitionInsuranceDueDate != value))
				{
					this.OnTuitionInsuranceDueDateChanging(value);
					this.SendPropertyChanging();
					this._TuitionInsuranceDueDate = value;
					this.SendPropertyChanged("TuitionInsuranceDueDate");
					this.OnTuitionInsuranceDueDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginDate", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReleaseToParents", DbType="Bit NOT NULL")]
		public bool ReleaseToParents
		{
			get
			{
				return this._ReleaseToParents;
			}
			set
			{
				if ((this._ReleaseToParents != value))
				{
					this.OnReleaseToParentsChanging(value);
					this.SendPropertyChanging();
					this._ReleaseToParents = value;
					this.SendPropertyChanged("ReleaseToParents");
					this.OnReleaseToParentsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReleaseToParentsReenrollment", DbType="Bit NOT NULL")]
		public bool ReleaseToParentsReenrollment
		{
			get
			{
				return this._ReleaseToParentsReenrollment;
			}
			set
			{
				if ((this._ReleaseToParentsReenrollment != value))
				{
					this.OnReleaseToParentsReenrollmentChanging(value);
					this.SendPropertyChanging();
					this._ReleaseToParentsReenrollment = value;
					this.SendPropertyChanged("ReleaseToParentsReenrollment");
					this.OnReleaseToParentsReenrollmentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadEnrollmentConfiguration_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_LeadEnrollmentConfigurationJoinPrograms", ThisKey="LeadEnrollmentConfigurationID", OtherKey="LeadEnrollmentConfigurationID")]
		public EntitySet<tw_LeadEnrollmentConfigurationJoinProgram> tw_LeadEnrollmentConfigurationJoinPrograms
		{
			get
			{
				return this._tw_LeadEnrollmentConfigurationJoinPrograms;
			}
			set
			{
				this._tw_LeadEnrollmentConfigurationJoinPrograms.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SuperTerm_tw_LeadEnrollmentConfiguration", Storage="_tw_SuperTerm", ThisKey="SuperTermID", OtherKey="SuperTermID", IsForeignKey=true)]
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
						previousValue.tw_LeadEnrollmentConfigurations.Remove(this);
					}
					this._tw_SuperTerm.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurations.Add(this);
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
		
		private void attach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity)
		{
			this.SendPropertyChanging();
			entity.tw_LeadEnrollmentConfiguration = this;
		}
		
		private void detach_tw_LeadEnrollmentConfigurationJoinPrograms(tw_LeadEnrollmentConfigurationJoinProgram entity)
		{
			this.SendPropertyChanging();
			entity.tw_LeadEnrollmentConfiguration = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_AdmissionDetail")]
	public partial class tw_AdmissionDetail : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AdmissionDetailID;
		
		private System.Guid _AdmissionID;
		
		private System.Guid _MatriculationStatusID;
		
		private string _Reason;
		
		private string _AdmittedDate;
		
		private System.Guid _AdmittedTermJoinProgramID;
		
		private string _LeftDate;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_MatriculationStatus> _tw_MatriculationStatus;
		
		private EntityRef<tw_TermJoinProgram> _tw_TermJoinProgram;
		
		private EntityRef<tw_Admission> _tw_Admission;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnAdmissionDetailIDChanging(System.Guid value);
		partial void OnAdmissionDetailIDChanged();
		partial void OnAdmissionIDChanging(System.Guid value);
		partial void OnAdmissionIDChanged();
		partial void OnMatriculationStatusIDChanging(System.Guid value);
		partial void OnMatriculationStatusIDChanged();
		partial void OnReasonChanging(string value);
		partial void OnReasonChanged();
		partial void OnAdmittedDateChanging(string value);
		partial void OnAdmittedDateChanged();
		partial void OnAdmittedTermJoinProgramIDChanging(System.Guid value);
		partial void OnAdmittedTermJoinProgramIDChanged();
		partial void OnLeftDateChanging(string value);
		partial void OnLeftDateChanged();
		partial void OnCreatedChanging(System.DateTime value);
		partial void OnCreatedChanged();
		partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
		partial void OnCreatedByChanged();
		partial void OnModifiedChanging(System.DateTime value);
		partial void OnModifiedChanged();
		partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
		partial void OnModifiedByChanged();
		#endregion
		
		public tw_AdmissionDetail()
		{
			this._tw_MatriculationStatus = default(EntityRef<tw_MatriculationStatus>);
			this._tw_TermJoinProgram = default(EntityRef<tw_TermJoinProgram>);
			this._tw_Admission = default(EntityRef<tw_Admission>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmissionDetailID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AdmissionDetailID
		{
			get
			{
				return this._AdmissionDetailID;
			}
			set
			{
				if ((this._AdmissionDetailID != value))
				{
					this.OnAdmissionDetailIDChanging(value);
					this.SendPropertyChanging();
					this._AdmissionDetailID = value;
					this.SendPropertyChanged("AdmissionDetailID");
					this.OnAdmissionDetailIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmissionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AdmissionID
		{
			get
			{
				return this._AdmissionID;
			}
			set
			{
				if ((this._AdmissionID != value))
				{
					if (this._tw_Admission.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAdmissionIDChanging(value);
					this.SendPropertyChanging();
					this._AdmissionID = value;
					this.SendPropertyChanged("AdmissionID");
					this.OnAdmissionIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MatriculationStatusID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid MatriculationStatusID
		{
			get
			{
				return this._MatriculationStatusID;
			}
			set
			{
				if ((this._MatriculationStatusID != value))
				{
					if (this._tw_MatriculationStatus.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnMatriculationStatusIDChanging(value);
					this.SendPropertyChanging();
					this._MatriculationStatusID = value;
					this.SendPropertyChanged("MatriculationStatusID");
					this.OnMatriculationStatusIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Reason", DbType="NVarChar(255)")]
		public string Reason
		{
			get
			{
				return this._Reason;
			}
			set
			{
				if ((this._Reason != value))
				{
					this.OnReasonChanging(value);
					this.SendPropertyChanging();
					this._Reason = value;
					this.SendPropertyChanged("Reason");
					this.OnReasonChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmittedDate", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string AdmittedDate
		{
			get
			{
				return this._AdmittedDate;
			}
			set
			{
				if ((this._AdmittedDate != value))
				{
					this.OnAdmittedDateChanging(value);
					this.SendPropertyChanging();
					this._AdmittedDate = value;
					this.SendPropertyChanged("AdmittedDate");
					this.OnAdmittedDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdmittedTermJoinProgramID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AdmittedTermJoinProgramID
		{
			get
			{
				return this._AdmittedTermJoinProgramID;
			}
			set
			{
				if ((this._AdmittedTermJoinProgramID != value))
				{
					if (this._tw_TermJoinProgram.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAdmittedTermJoinProgramIDChanging(value);
					this.SendPropertyChanging();
					this._AdmittedTermJoinProgramID = value;
					this.SendPropertyChanged("AdmittedTermJoinProgramID");
					this.OnAdmittedTermJoinProgramIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeftDate", DbType="VarChar(50)")]
		public string LeftDate
		{
			get
			{
				return this._LeftDate;
			}
			set
			{
				if ((this._LeftDate != value))
				{
					this.OnLeftDateChanging(value);
					this.SendPropertyChanging();
					this._LeftDate = value;
					this.SendPropertyChanged("LeftDate");
					this.OnLeftDateChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MatriculationStatus_tw_AdmissionDetail", Storage="_tw_MatriculationStatus", ThisKey="MatriculationStatusID", OtherKey="MatriculationStatusID", IsForeignKey=true)]
		public tw_MatriculationStatus tw_MatriculationStatus
		{
			get
			{
				return this._tw_MatriculationStatus.Entity;
			}
			set
			{
				tw_MatriculationStatus previousValue = this._tw_MatriculationStatus.Entity;
				if (((previousValue != value) 
							|| (this._tw_MatriculationStatus.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MatriculationStatus.Entity = null;
						previousValue.tw_AdmissionDetails.Remove(this);
					}
					this._tw_MatriculationStatus.Entity = value;
					if ((value != null))
					{
						value.tw_AdmissionDetails.Add(this);
						this._MatriculationStatusID = value.MatriculationStatusID;
					}
					else
					{
						this._MatriculationStatusID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_MatriculationStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TermJoinProgram_tw_AdmissionDetail", Storage="_tw_TermJoinProgram", ThisKey="AdmittedTermJoinProgramID", OtherKey="TermJoinProgramID", IsForeignKey=true)]
		public tw_TermJoinProgram tw_TermJoinProgram
		{
			get
			{
				return this._tw_TermJoinProgram.Entity;
			}
			set
			{
				tw_TermJoinProgram previousValue = this._tw_TermJoinProgram.Entity;
				if (((previousValue != value) 
							|| (this._tw_TermJoinProgram.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_TermJoinProgram.Entity = null;
						previousValue.tw_AdmissionDetails.Remove(this);
					}
					this._tw_TermJoinProgram.Entity = value;
					if ((value != null))
					{
						value.tw_AdmissionDetails.Add(this);
						this._AdmittedTermJoinProgramID = value.TermJoinProgramID;
					}
					else
					{
						this._AdmittedTermJoinProgramID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_TermJoinProgram");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Admission_tw_AdmissionDetail", Storage="_tw_Admission", ThisKey="AdmissionID", OtherKey="AdmissionID", IsForeignKey=true)]
		public tw_Admission tw_Admission
		{
			get
			{
				return this._tw_Admission.Entity;
			}
			set
			{
				tw_Admission previousValue = this._tw_Admission.Entity;
				if (((previousValue != value) 
							|| (this._tw_Admission.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Admission.Entity = null;
						previousValue.tw_AdmissionDetails.Remove(this);
					}
					this._tw_Admission.Entity = value;
					if ((value != null))
					{
						value.tw_AdmissionDetails.Add(this);
						this._AdmissionID = value.AdmissionID;
					}
					else
					{
						this._AdmissionID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Admission");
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
}
#pragma warning restore 1591
