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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_LeadEnrollmentConfigurationJoinProgram")]
	public class tw_LeadEnrollmentConfigurationJoinProgram : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Starting values of a new row, which the view names in its [NewValue(...)] attributes.
		/// </summary>
		public const global::Galsanex.Common.Lib.Application.NewValue.SpecialValue LeadEnrollmentConfigurationJoinProgramID_newValue = global::Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid;
		
		public const global::Galsanex.Common.Lib.Application.NewValue.SpecialValue Created_newValue = global::Galsanex.Common.Lib.Application.NewValue.SpecialValue.DateTimeNow;
		
		public const global::Galsanex.Common.Lib.Application.NewValue.SpecialValue Modified_newValue = global::Galsanex.Common.Lib.Application.NewValue.SpecialValue.DateTimeNow;
		
		private System.Guid _LeadEnrollmentConfigurationJoinProgramID;
		
		private System.Guid _LeadEnrollmentConfigurationID;
		
		private System.Guid _ProgramID;
		
		private System.Guid _LeadWorkflowConfigurationID;
		
		private System.Nullable<System.Guid> _InquiryMetaDataGroupID;
		
		private System.Nullable<System.Guid> _ApplicationMetaDataGroupID;
		
		private System.Nullable<System.Guid> _ApplicationMultiPartFormID;
		
		private System.Nullable<System.Guid> _ContractMultiPartFormID;
		
		private System.Nullable<int> _ClassSizeGuestimate;
		
		private System.Nullable<int> _ClassSizeIdealOverride;
		
		private System.Nullable<int> _ClassSizeMaxOverride;
		
		private System.Nullable<bool> _NonCompetitiveOverride;
		
		private string _ApplicationDueDateOverride;
		
		private string _EnrollmentContractDueDateOverride;
		
		private string _ReenrollmentContractDueDateOverride;
		
		private string _TuitionInsuranceDueDateOverride;
		
		private System.Nullable<System.Guid> _SuccessTemplateID;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.Guid> _LeadMetaDataGroupID;
		
		private EntityRef<tw_Template> _tw_Template;
		
		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup;
		
		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup1;
		
		private EntityRef<tw_MetaDataGroup> _tw_MetaDataGroup2;
		
		private EntityRef<tw_LeadEnrollmentConfiguration> _tw_LeadEnrollmentConfiguration;
		
		private EntityRef<tw_LeadWorkflowConfiguration> _tw_LeadWorkflowConfiguration;
		
		private EntityRef<tw_Program> _tw_Program;
		
		private EntityRef<tw_MultiPartForm> _tw_MultiPartForm;
		
		private EntityRef<tw_MultiPartForm> _tw_MultiPartForm1;

		public tw_LeadEnrollmentConfigurationJoinProgram()
		{
			this._tw_Template = default(EntityRef<tw_Template>);
			this._tw_MetaDataGroup = default(EntityRef<tw_MetaDataGroup>);
			this._tw_MetaDataGroup1 = default(EntityRef<tw_MetaDataGroup>);
			this._tw_MetaDataGroup2 = default(EntityRef<tw_MetaDataGroup>);
			this._tw_LeadEnrollmentConfiguration = default(EntityRef<tw_LeadEnrollmentConfiguration>);
			this._tw_LeadWorkflowConfiguration = default(EntityRef<tw_LeadWorkflowConfiguration>);
			this._tw_Program = default(EntityRef<tw_Program>);
			this._tw_MultiPartForm = default(EntityRef<tw_MultiPartForm>);
			this._tw_MultiPartForm1 = default(EntityRef<tw_MultiPartForm>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadEnrollmentConfigurationJoinProgramID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid LeadEnrollmentConfigurationJoinProgramID
		{
			get
			{
				return this._LeadEnrollmentConfigurationJoinProgramID;
			}
			set
			{
				if ((this._LeadEnrollmentConfigurationJoinProgramID != value))
				{
					this.SendPropertyChanging();
					this._LeadEnrollmentConfigurationJoinProgramID = value;
					this.SendPropertyChanged("LeadEnrollmentConfigurationJoinProgramID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadEnrollmentConfigurationID", DbType="UniqueIdentifier NOT NULL")]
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
					if (this._tw_LeadEnrollmentConfiguration.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LeadEnrollmentConfigurationID = value;
					this.SendPropertyChanged("LeadEnrollmentConfigurationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ProgramID
		{
			get
			{
				return this._ProgramID;
			}
			set
			{
				if ((this._ProgramID != value))
				{
					if (this._tw_Program.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProgramID = value;
					this.SendPropertyChanged("ProgramID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadWorkflowConfigurationID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid LeadWorkflowConfigurationID
		{
			get
			{
				return this._LeadWorkflowConfigurationID;
			}
			set
			{
				if ((this._LeadWorkflowConfigurationID != value))
				{
					if (this._tw_LeadWorkflowConfiguration.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LeadWorkflowConfigurationID = value;
					this.SendPropertyChanged("LeadWorkflowConfigurationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InquiryMetaDataGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> InquiryMetaDataGroupID
		{
			get
			{
				return this._InquiryMetaDataGroupID;
			}
			set
			{
				if ((this._InquiryMetaDataGroupID != value))
				{
					if (this._tw_MetaDataGroup1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._InquiryMetaDataGroupID = value;
					this.SendPropertyChanged("InquiryMetaDataGroupID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationMetaDataGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ApplicationMetaDataGroupID
		{
			get
			{
				return this._ApplicationMetaDataGroupID;
			}
			set
			{
				if ((this._ApplicationMetaDataGroupID != value))
				{
					if (this._tw_MetaDataGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ApplicationMetaDataGroupID = value;
					this.SendPropertyChanged("ApplicationMetaDataGroupID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationMultiPartFormID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ApplicationMultiPartFormID
		{
			get
			{
				return this._ApplicationMultiPartFormID;
			}
			set
			{
				if ((this._ApplicationMultiPartFormID != value))
				{
					if (this._tw_MultiPartForm.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ApplicationMultiPartFormID = value;
					this.SendPropertyChanged("ApplicationMultiPartFormID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContractMultiPartFormID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ContractMultiPartFormID
		{
			get
			{
				return this._ContractMultiPartFormID;
			}
			set
			{
				if ((this._ContractMultiPartFormID != value))
				{
					if (this._tw_MultiPartForm1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ContractMultiPartFormID = value;
					this.SendPropertyChanged("ContractMultiPartFormID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassSizeGuestimate", DbType="Int")]
		public System.Nullable<int> ClassSizeGuestimate
		{
			get
			{
				return this._ClassSizeGuestimate;
			}
			set
			{
				if ((this._ClassSizeGuestimate != value))
				{
					this.SendPropertyChanging();
					this._ClassSizeGuestimate = value;
					this.SendPropertyChanged("ClassSizeGuestimate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassSizeIdealOverride", DbType="Int")]
		public System.Nullable<int> ClassSizeIdealOverride
		{
			get
			{
				return this._ClassSizeIdealOverride;
			}
			set
			{
				if ((this._ClassSizeIdealOverride != value))
				{
					this.SendPropertyChanging();
					this._ClassSizeIdealOverride = value;
					this.SendPropertyChanged("ClassSizeIdealOverride");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClassSizeMaxOverride", DbType="Int")]
		public System.Nullable<int> ClassSizeMaxOverride
		{
			get
			{
				return this._ClassSizeMaxOverride;
			}
			set
			{
				if ((this._ClassSizeMaxOverride != value))
				{
					this.SendPropertyChanging();
					this._ClassSizeMaxOverride = value;
					this.SendPropertyChanged("ClassSizeMaxOverride");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NonCompetitiveOverride", DbType="Bit")]
		public System.Nullable<bool> NonCompetitiveOverride
		{
			get
			{
				return this._NonCompetitiveOverride;
			}
			set
			{
				if ((this._NonCompetitiveOverride != value))
				{
					this.SendPropertyChanging();
					this._NonCompetitiveOverride = value;
					this.SendPropertyChanged("NonCompetitiveOverride");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationDueDateOverride", DbType="VarChar(50)")]
		public string ApplicationDueDateOverride
		{
			get
			{
				return this._ApplicationDueDateOverride;
			}
			set
			{
				if ((this._ApplicationDueDateOverride != value))
				{
					this.SendPropertyChanging();
					this._ApplicationDueDateOverride = value;
					this.SendPropertyChanged("ApplicationDueDateOverride");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnrollmentContractDueDateOverride", DbType="VarChar(50)")]
		public string EnrollmentContractDueDateOverride
		{
			get
			{
				return this._EnrollmentContractDueDateOverride;
			}
			set
			{
				if ((this._EnrollmentContractDueDateOverride != value))
				{
					this.SendPropertyChanging();
					this._EnrollmentContractDueDateOverride = value;
					this.SendPropertyChanged("EnrollmentContractDueDateOverride");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReenrollmentContractDueDateOverride", DbType="VarChar(50)")]
		public string ReenrollmentContractDueDateOverride
		{
			get
			{
				return this._ReenrollmentContractDueDateOverride;
			}
			set
			{
				if ((this._ReenrollmentContractDueDateOverride != value))
				{
					this.SendPropertyChanging();
					this._ReenrollmentContractDueDateOverride = value;
					this.SendPropertyChanged("ReenrollmentContractDueDateOverride");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TuitionInsuranceDueDateOverride", DbType="NVarChar(50)")]
		public string TuitionInsuranceDueDateOverride
		{
			get
			{
				return this._TuitionInsuranceDueDateOverride;
			}
			set
			{
				if ((this._TuitionInsuranceDueDateOverride != value))
				{
					this.SendPropertyChanging();
					this._TuitionInsuranceDueDateOverride = value;
					this.SendPropertyChanged("TuitionInsuranceDueDateOverride");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SuccessTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> SuccessTemplateID
		{
			get
			{
				return this._SuccessTemplateID;
			}
			set
			{
				if ((this._SuccessTemplateID != value))
				{
					if (this._tw_Template.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SuccessTemplateID = value;
					this.SendPropertyChanged("SuccessTemplateID");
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
					this.SendPropertyChanging();
					this._Active = value;
					this.SendPropertyChanged("Active");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LeadMetaDataGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> LeadMetaDataGroupID
		{
			get
			{
				return this._LeadMetaDataGroupID;
			}
			set
			{
				if ((this._LeadMetaDataGroupID != value))
				{
					if (this._tw_MetaDataGroup2.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LeadMetaDataGroupID = value;
					this.SendPropertyChanged("LeadMetaDataGroupID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Template_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_Template", ThisKey="SuccessTemplateID", OtherKey="TemplateID", IsForeignKey=true)]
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
						previousValue.tw_LeadEnrollmentConfigurationJoinPrograms.Remove(this);
					}
					this._tw_Template.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurationJoinPrograms.Add(this);
						this._SuccessTemplateID = value.TemplateID;
					}
					else
					{
						this._SuccessTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Template");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_MetaDataGroup", ThisKey="ApplicationMetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
		public tw_MetaDataGroup tw_MetaDataGroup
		{
			get
			{
				return this._tw_MetaDataGroup.Entity;
			}
			set
			{
				tw_MetaDataGroup previousValue = this._tw_MetaDataGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_MetaDataGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MetaDataGroup.Entity = null;
						previousValue.tw_LeadEnrollmentConfigurationJoinPrograms.Remove(this);
					}
					this._tw_MetaDataGroup.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurationJoinPrograms.Add(this);
						this._ApplicationMetaDataGroupID = value.MetaDataGroupID;
					}
					else
					{
						this._ApplicationMetaDataGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MetaDataGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_LeadEnrollmentConfigurationJoinProgram1", Storage="_tw_MetaDataGroup1", ThisKey="InquiryMetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
		public tw_MetaDataGroup tw_MetaDataGroup1
		{
			get
			{
				return this._tw_MetaDataGroup1.Entity;
			}
			set
			{
				tw_MetaDataGroup previousValue = this._tw_MetaDataGroup1.Entity;
				if (((previousValue != value) 
							|| (this._tw_MetaDataGroup1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MetaDataGroup1.Entity = null;
						previousValue.tw_LeadEnrollmentConfigurationJoinPrograms1.Remove(this);
					}
					this._tw_MetaDataGroup1.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurationJoinPrograms1.Add(this);
						this._InquiryMetaDataGroupID = value.MetaDataGroupID;
					}
					else
					{
						this._InquiryMetaDataGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MetaDataGroup1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MetaDataGroup_tw_LeadEnrollmentConfigurationJoinProgram2", Storage="_tw_MetaDataGroup2", ThisKey="LeadMetaDataGroupID", OtherKey="MetaDataGroupID", IsForeignKey=true)]
		public tw_MetaDataGroup tw_MetaDataGroup2
		{
			get
			{
				return this._tw_MetaDataGroup2.Entity;
			}
			set
			{
				tw_MetaDataGroup previousValue = this._tw_MetaDataGroup2.Entity;
				if (((previousValue != value) 
							|| (this._tw_MetaDataGroup2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MetaDataGroup2.Entity = null;
						previousValue.tw_LeadEnrollmentConfigurationJoinPrograms2.Remove(this);
					}
					this._tw_MetaDataGroup2.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurationJoinPrograms2.Add(this);
						this._LeadMetaDataGroupID = value.MetaDataGroupID;
					}
					else
					{
						this._LeadMetaDataGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MetaDataGroup2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadEnrollmentConfiguration_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_LeadEnrollmentConfiguration", ThisKey="LeadEnrollmentConfigurationID", OtherKey="LeadEnrollmentConfigurationID", IsForeignKey=true)]
		public tw_LeadEnrollmentConfiguration tw_LeadEnrollmentConfiguration
		{
			get
			{
				return this._tw_LeadEnrollmentConfiguration.Entity;
			}
			set
			{
				tw_LeadEnrollmentConfiguration previousValue = this._tw_LeadEnrollmentConfiguration.Entity;
				if (((previousValue != value) 
							|| (this._tw_LeadEnrollmentConfiguration.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_LeadEnrollmentConfiguration.Entity = null;
						previousValue.tw_LeadEnrollmentConfigurationJoinPrograms.Remove(this);
					}
					this._tw_LeadEnrollmentConfiguration.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurationJoinPrograms.Add(this);
						this._LeadEnrollmentConfigurationID = value.LeadEnrollmentConfigurationID;
					}
					else
					{
						this._LeadEnrollmentConfigurationID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_LeadEnrollmentConfiguration");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_LeadWorkflowConfiguration_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_LeadWorkflowConfiguration", ThisKey="LeadWorkflowConfigurationID", OtherKey="LeadWorkflowConfigurationID", IsForeignKey=true)]
		public tw_LeadWorkflowConfiguration tw_LeadWorkflowConfiguration
		{
			get
			{
				return this._tw_LeadWorkflowConfiguration.Entity;
			}
			set
			{
				tw_LeadWorkflowConfiguration previousValue = this._tw_LeadWorkflowConfiguration.Entity;
				if (((previousValue != value) 
							|| (this._tw_LeadWorkflowConfiguration.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_LeadWorkflowConfiguration.Entity = null;
						previousValue.tw_LeadEnrollmentConfigurationJoinPrograms.Remove(this);
					}
					this._tw_LeadWorkflowConfiguration.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurationJoinPrograms.Add(this);
						this._LeadWorkflowConfigurationID = value.LeadWorkflowConfigurationID;
					}
					else
					{
						this._LeadWorkflowConfigurationID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_LeadWorkflowConfiguration");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_Program", ThisKey="ProgramID", OtherKey="ProgramID", IsForeignKey=true)]
		public tw_Program tw_Program
		{
			get
			{
				return this._tw_Program.Entity;
			}
			set
			{
				tw_Program previousValue = this._tw_Program.Entity;
				if (((previousValue != value) 
							|| (this._tw_Program.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Program.Entity = null;
						previousValue.tw_LeadEnrollmentConfigurationJoinPrograms.Remove(this);
					}
					this._tw_Program.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurationJoinPrograms.Add(this);
						this._ProgramID = value.ProgramID;
					}
					else
					{
						this._ProgramID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Program");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartForm_tw_LeadEnrollmentConfigurationJoinProgram", Storage="_tw_MultiPartForm", ThisKey="ApplicationMultiPartFormID", OtherKey="MultiPartFormID", IsForeignKey=true)]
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
						previousValue.tw_LeadEnrollmentConfigurationJoinPrograms.Remove(this);
					}
					this._tw_MultiPartForm.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurationJoinPrograms.Add(this);
						this._ApplicationMultiPartFormID = value.MultiPartFormID;
					}
					else
					{
						this._ApplicationMultiPartFormID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MultiPartForm");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_MultiPartForm_tw_LeadEnrollmentConfigurationJoinProgram1", Storage="_tw_MultiPartForm1", ThisKey="ContractMultiPartFormID", OtherKey="MultiPartFormID", IsForeignKey=true)]
		public tw_MultiPartForm tw_MultiPartForm1
		{
			get
			{
				return this._tw_MultiPartForm1.Entity;
			}
			set
			{
				tw_MultiPartForm previousValue = this._tw_MultiPartForm1.Entity;
				if (((previousValue != value) 
							|| (this._tw_MultiPartForm1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_MultiPartForm1.Entity = null;
						previousValue.tw_LeadEnrollmentConfigurationJoinPrograms1.Remove(this);
					}
					this._tw_MultiPartForm1.Entity = value;
					if ((value != null))
					{
						value.tw_LeadEnrollmentConfigurationJoinPrograms1.Add(this);
						this._ContractMultiPartFormID = value.MultiPartFormID;
					}
					else
					{
						this._ContractMultiPartFormID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_MultiPartForm1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
