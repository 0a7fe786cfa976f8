namespace Galsanex.Platform.Application.Data {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Represents the tw_TaskTemplate table.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_TaskTemplate")]
	public class tw_TaskTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{

		#region Fields

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _TaskTemplateID;

		private string _Title;

		private System.Nullable<System.Guid> _AssignedUserID;

		private string _Description;

		private int _PriorityLevel;

		private bool _IsPrivate;

		private System.Nullable<int> _MinutesTillDue;

		private System.Nullable<System.Guid> _TaskTypeID;

		private System.Nullable<int> _EstimatedMinutes;

		private bool _Active;

		private System.DateTime _Created;

		private System.Nullable<System.Guid> _CreatedBy;

		private System.DateTime _Modified;

		private System.Nullable<System.Guid> _ModifiedBy;

		private System.Nullable<bool> _NotifyAssignedUser;

		private EntitySet<tw_TaskGroupJoinTaskTemplate> _tw_TaskGroupJoinTaskTemplates;

		private EntitySet<tw_TaskTrigger> _tw_TaskTriggers;

		private EntitySet<tw_TaskTrigger> _tw_TaskTriggers1;

		private EntitySet<tw_WorkflowJoinTaskTemplate> _tw_WorkflowJoinTaskTemplates;

		private EntitySet<tw_InquiryTemplate> _tw_InquiryTemplates;

		private EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> _tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates;

		private EntitySet<tw_Task> _tw_Tasks;

		private EntityRef<tw_TaskType> _tw_TaskType;

		private EntityRef<tw_User> _tw_User;

		#endregion

		#region Constructor

		public tw_TaskTemplate()
		{
			this._tw_TaskGroupJoinTaskTemplates = new EntitySet<tw_TaskGroupJoinTaskTemplate>(new Action<tw_TaskGroupJoinTaskTemplate>(this.attach_tw_TaskGroupJoinTaskTemplates), new Action<tw_TaskGroupJoinTaskTemplate>(this.detach_tw_TaskGroupJoinTaskTemplates));
			this._tw_TaskTriggers = new EntitySet<tw_TaskTrigger>(new Action<tw_TaskTrigger>(this.attach_tw_TaskTriggers), new Action<tw_TaskTrigger>(this.detach_tw_TaskTriggers));
			this._tw_TaskTriggers1 = new EntitySet<tw_TaskTrigger>(new Action<tw_TaskTrigger>(this.attach_tw_TaskTriggers1), new Action<tw_TaskTrigger>(this.detach_tw_TaskTriggers1));
			this._tw_WorkflowJoinTaskTemplates = new EntitySet<tw_WorkflowJoinTaskTemplate>(new Action<tw_WorkflowJoinTaskTemplate>(this.attach_tw_WorkflowJoinTaskTemplates), new Action<tw_WorkflowJoinTaskTemplate>(this.detach_tw_WorkflowJoinTaskTemplates));
			this._tw_InquiryTemplates = new EntitySet<tw_InquiryTemplate>(new Action<tw_InquiryTemplate>(this.attach_tw_InquiryTemplates), new Action<tw_InquiryTemplate>(this.detach_tw_InquiryTemplates));
			this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates = new EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>(new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>(this.attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates), new Action<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>(this.detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates));
			this._tw_Tasks = new EntitySet<tw_Task>(new Action<tw_Task>(this.attach_tw_Tasks), new Action<tw_Task>(this.detach_tw_Tasks));
			this._tw_TaskType = default(EntityRef<tw_TaskType>);
			this._tw_User = default(EntityRef<tw_User>);
		}

		#endregion

		#region Properties

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaskTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TaskTemplateID
		{
			get
			{
				return this._TaskTemplateID;
			}
			set
			{
				if ((this._TaskTemplateID != value))
				{
					this.SendPropertyChanging();
					this._TaskTemplateID = value;
					this.SendPropertyChanged("TaskTemplateID");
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
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssignedUserID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> AssignedUserID
		{
			get
			{
				return this._AssignedUserID;
			}
			set
			{
				if ((this._AssignedUserID != value))
				{
					if (this._tw_User.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AssignedUserID = value;
					this.SendPropertyChanged("AssignedUserID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PriorityLevel", DbType="Int NOT NULL")]
		public int PriorityLevel
		{
			get
			{
				return this._PriorityLevel;
			}
			set
			{
				if ((this._PriorityLevel != value))
				{
					this.SendPropertyChanging();
					this._PriorityLevel = value;
					this.SendPropertyChanged("PriorityLevel");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPrivate", DbType="Bit NOT NULL")]
		public bool IsPrivate
		{
			get
			{
				return this._IsPrivate;
			}
			set
			{
				if ((this._IsPrivate != value))
				{
					this.SendPropertyChanging();
					this._IsPrivate = value;
					this.SendPropertyChanged("IsPrivate");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MinutesTillDue", DbType="Int")]
		public System.Nullable<int> MinutesTillDue
		{
			get
			{
				return this._MinutesTillDue;
			}
			set
			{
				if ((this._MinutesTillDue != value))
				{
					this.SendPropertyChanging();
					this._MinutesTillDue = value;
					this.SendPropertyChanged("MinutesTillDue");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaskTypeID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> TaskTypeID
		{
			get
			{
				return this._TaskTypeID;
			}
			set
			{
				if ((this._TaskTypeID != value))
				{
					if (this._tw_TaskType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TaskTypeID = value;
					this.SendPropertyChanged("TaskTypeID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EstimatedMinutes", DbType="Int")]
		public System.Nullable<int> EstimatedMinutes
		{
			get
			{
				return this._EstimatedMinutes;
			}
			set
			{
				if ((this._EstimatedMinutes != value))
				{
					this.SendPropertyChanging();
					this._EstimatedMinutes = value;
					this.SendPropertyChanged("EstimatedMinutes");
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotifyAssignedUser", DbType="Bit")]
		public System.Nullable<bool> NotifyAssignedUser
		{
            get
            {
                return this._NotifyAssignedUser;
            }
            set
            {
                if (this._NotifyAssignedUser != value)
                {
                    this.SendPropertyChanging();
                    this._NotifyAssignedUser = value;
                    this.SendPropertyChanged("NotifyAssignedUser");
                }
            }
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_TaskGroupJoinTaskTemplate", Storage="_tw_TaskGroupJoinTaskTemplates", ThisKey="TaskTemplateID", OtherKey="TaskTemplateID")]
		public EntitySet<tw_TaskGroupJoinTaskTemplate> tw_TaskGroupJoinTaskTemplates
		{
			get
			{
				return this._tw_TaskGroupJoinTaskTemplates;
			}
			set
			{
				this._tw_TaskGroupJoinTaskTemplates.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_TaskTrigger", Storage="_tw_TaskTriggers", ThisKey="TaskTemplateID", OtherKey="TriggeredTaskTemplateID")]
		public EntitySet<tw_TaskTrigger> tw_TaskTriggers
		{
			get
			{
				return this._tw_TaskTriggers;
			}
			set
			{
				this._tw_TaskTriggers.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_TaskTrigger1", Storage="_tw_TaskTriggers1", ThisKey="TaskTemplateID", OtherKey="FollowupTaskTemplateID")]
		public EntitySet<tw_TaskTrigger> tw_TaskTriggers1
		{
			get
			{
				return this._tw_TaskTriggers1;
			}
			set
			{
				this._tw_TaskTriggers1.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_WorkflowJoinTaskTemplate", Storage="_tw_WorkflowJoinTaskTemplates", ThisKey="TaskTemplateID", OtherKey="TaskTemplateID")]
		public EntitySet<tw_WorkflowJoinTaskTemplate> tw_WorkflowJoinTaskTemplates
		{
			get
			{
				return this._tw_WorkflowJoinTaskTemplates;
			}
			set
			{
				this._tw_WorkflowJoinTaskTemplates.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_InquiryTemplate", Storage="_tw_InquiryTemplates", ThisKey="TaskTemplateID", OtherKey="DefaultTaskTemplateID")]
		public EntitySet<tw_InquiryTemplate> tw_InquiryTemplates
		{
			get
			{
				return this._tw_InquiryTemplates;
			}
			set
			{
				this._tw_InquiryTemplates.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate", Storage="_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates", ThisKey="TaskTemplateID", OtherKey="TaskTemplateID")]
		public EntitySet<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates
		{
			get
			{
				return this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates;
			}
			set
			{
				this._tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_Task", Storage="_tw_Tasks", ThisKey="TaskTemplateID", OtherKey="CreatedFromTaskTemplateID")]
		public EntitySet<tw_Task> tw_Tasks
		{
			get
			{
				return this._tw_Tasks;
			}
			set
			{
				this._tw_Tasks.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskType_tw_TaskTemplate", Storage="_tw_TaskType", ThisKey="TaskTypeID", OtherKey="TaskTypeID", IsForeignKey=true)]
		public tw_TaskType tw_TaskType
		{
			get
			{
				return this._tw_TaskType.Entity;
			}
			set
			{
				tw_TaskType previousValue = this._tw_TaskType.Entity;
				if (((previousValue != value) 
							|| (this._tw_TaskType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_TaskType.Entity = null;
						previousValue.tw_TaskTemplates.Remove(this);
					}
					this._tw_TaskType.Entity = value;
					if ((value != null))
					{
						value.tw_TaskTemplates.Add(this);
						this._TaskTypeID = value.TaskTypeID;
					}
					else
					{
						this._TaskTypeID = default(System.Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_TaskType");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_TaskTemplate", Storage="_tw_User", ThisKey="AssignedUserID", OtherKey="UserID", IsForeignKey=true)]
		public tw_User tw_User
		{
			get
			{
				return this._tw_User.Entity;
			}
			set
			{
				tw_User previousValue = this._tw_User.Entity;
				if (((previousValue != value) 
							|| (this._tw_User.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_User.Entity = null;
						previousValue.tw_TaskTemplates.Remove(this);
					}
					this._tw_User.Entity = value;
					if ((value != null))
					{
						value.tw_TaskTemplates.Add(this);
						this._AssignedUserID = value.UserID;
					}
					else
					{
						this._AssignedUserID = default(System.Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_User");
				}
			}
		}

		#endregion

		#region PropertyChanging, PropertyChanged

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion;

		#region Methods

		private void attach_tw_TaskGroupJoinTaskTemplates(tw_TaskGroupJoinTaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = this;
		}

		private void detach_tw_TaskGroupJoinTaskTemplates(tw_TaskGroupJoinTaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = null;
		}

		private void attach_tw_TaskTriggers(tw_TaskTrigger entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = this;
		}

		private void detach_tw_TaskTriggers(tw_TaskTrigger entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = null;
		}

		private void attach_tw_TaskTriggers1(tw_TaskTrigger entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate1 = this;
		}

		private void detach_tw_TaskTriggers1(tw_TaskTrigger entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate1 = null;
		}

		private void attach_tw_WorkflowJoinTaskTemplates(tw_WorkflowJoinTaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = this;
		}

		private void detach_tw_WorkflowJoinTaskTemplates(tw_WorkflowJoinTaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = null;
		}

		private void attach_tw_InquiryTemplates(tw_InquiryTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = this;
		}

		private void detach_tw_InquiryTemplates(tw_InquiryTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = null;
		}

		private void attach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = this;
		}

		private void detach_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = null;
		}

		private void attach_tw_Tasks(tw_Task entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = this;
		}

		private void detach_tw_Tasks(tw_Task entity)
		{
			this.SendPropertyChanging();
			entity.tw_TaskTemplate = null;
		}

		#endregion;
	}

}
