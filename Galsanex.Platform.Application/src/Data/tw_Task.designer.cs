namespace Galsanex.Platform.Application.Data {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Task")]
	public class tw_Task : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TaskID;
		
		private System.Nullable<System.Guid> _ParentID;
		
		private System.Nullable<int> _ParentSystemClassID;
		
		private string _Title;
		
		private string _Description;
		
		private System.Nullable<System.Guid> _AssignedUserID;
		
		private System.Nullable<System.Guid> _CreatedFromTaskTemplateID;
		
		private System.Nullable<System.Guid> _TaskTypeID;
		
		private System.DateTime _DueDateTime;
		
		private int _PriorityLevel;
		
		private bool _IsPrivate;
		
		private int _MinutesTillDue;
		
		private bool _IsClosed;
		
		private System.Nullable<System.Guid> _ClosedBy;
		
		private System.Nullable<System.DateTime> _CompletedDateTime;
		
		private System.Nullable<System.DateTime> _CancelledDateTime;
		
		private System.Nullable<int> _EstimatedMinutes;
		
		private System.Nullable<int> _TotalMinutes;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_TaskJoin> _tw_TaskJoins;
		
		private EntityRef<tw_SystemClass> _tw_SystemClass;
		
		private EntityRef<tw_TaskType> _tw_TaskType;
		
		private EntityRef<tw_User> _tw_User;
		
		private EntityRef<tw_User> _tw_User1;
		
		private EntityRef<tw_TaskTemplate> _tw_TaskTemplate;
		
		public tw_Task()
		{
			this._tw_TaskJoins = new EntitySet<tw_TaskJoin>(new Action<tw_TaskJoin>(this.attach_tw_TaskJoins), new Action<tw_TaskJoin>(this.detach_tw_TaskJoins));
			this._tw_SystemClass = default(EntityRef<tw_SystemClass>);
			this._tw_TaskType = default(EntityRef<tw_TaskType>);
			this._tw_User = default(EntityRef<tw_User>);
			this._tw_User1 = default(EntityRef<tw_User>);
			this._tw_TaskTemplate = default(EntityRef<tw_TaskTemplate>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaskID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TaskID
		{
			get
			{
				return this._TaskID;
			}
			set
			{
				if ((this._TaskID != value))
				{
					this.SendPropertyChanging();
					this._TaskID = value;
					this.SendPropertyChanged("TaskID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSystemClassID", DbType="Int")]
		public System.Nullable<int> ParentSystemClassID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedFromTaskTemplateID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CreatedFromTaskTemplateID
		{
			get
			{
				return this._CreatedFromTaskTemplateID;
			}
			set
			{
				if ((this._CreatedFromTaskTemplateID != value))
				{
					if (this._tw_TaskTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CreatedFromTaskTemplateID = value;
					this.SendPropertyChanged("CreatedFromTaskTemplateID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DueDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime DueDateTime
		{
			get
			{
				return this._DueDateTime;
			}
			set
			{
				if ((this._DueDateTime != value))
				{
					this.SendPropertyChanging();
					this._DueDateTime = value;
					this.SendPropertyChanged("DueDateTime");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MinutesTillDue", DbType="Int NOT NULL")]
		public int MinutesTillDue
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsClosed", DbType="Bit NOT NULL")]
		public bool IsClosed
		{
			get
			{
				return this._IsClosed;
			}
			set
			{
				if ((this._IsClosed != value))
				{
					this.SendPropertyChanging();
					this._IsClosed = value;
					this.SendPropertyChanged("IsClosed");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClosedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ClosedBy
		{
			get
			{
				return this._ClosedBy;
			}
			set
			{
				if ((this._ClosedBy != value))
				{
					if (this._tw_User1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ClosedBy = value;
					this.SendPropertyChanged("ClosedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompletedDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> CompletedDateTime
		{
			get
			{
				return this._CompletedDateTime;
			}
			set
			{
				if ((this._CompletedDateTime != value))
				{
					this.SendPropertyChanging();
					this._CompletedDateTime = value;
					this.SendPropertyChanged("CompletedDateTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CancelledDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> CancelledDateTime
		{
			get
			{
				return this._CancelledDateTime;
			}
			set
			{
				if ((this._CancelledDateTime != value))
				{
					this.SendPropertyChanging();
					this._CancelledDateTime = value;
					this.SendPropertyChanged("CancelledDateTime");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalMinutes", DbType="Int")]
		public System.Nullable<int> TotalMinutes
		{
			get
			{
				return this._TotalMinutes;
			}
			set
			{
				if ((this._TotalMinutes != value))
				{
					this.SendPropertyChanging();
					this._TotalMinutes = value;
					this.SendPropertyChanged("TotalMinutes");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Task_tw_TaskJoin", Storage="_tw_TaskJoins", ThisKey="TaskID", OtherKey="TaskID")]
		public EntitySet<tw_TaskJoin> tw_TaskJoins
		{
			get
			{
				return this._tw_TaskJoins;
			}
			set
			{
				this._tw_TaskJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_SystemClass_tw_Task", Storage="_tw_SystemClass", ThisKey="ParentSystemClassID", OtherKey="SystemClassID", IsForeignKey=true)]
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
						previousValue.tw_Tasks.Remove(this);
					}
					this._tw_SystemClass.Entity = value;
					if ((value != null))
					{
						value.tw_Tasks.Add(this);
						this._ParentSystemClassID = value.SystemClassID;
					}
					else
					{
						this._ParentSystemClassID = default(Nullable<int>);
					}
					this.SendPropertyChanged("tw_SystemClass");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskType_tw_Task", Storage="_tw_TaskType", ThisKey="TaskTypeID", OtherKey="TaskTypeID", IsForeignKey=true)]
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
						previousValue.tw_Tasks.Remove(this);
					}
					this._tw_TaskType.Entity = value;
					if ((value != null))
					{
						value.tw_Tasks.Add(this);
						this._TaskTypeID = value.TaskTypeID;
					}
					else
					{
						this._TaskTypeID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_TaskType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_Task", Storage="_tw_User", ThisKey="AssignedUserID", OtherKey="UserID", IsForeignKey=true)]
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
						previousValue.tw_Tasks.Remove(this);
					}
					this._tw_User.Entity = value;
					if ((value != null))
					{
						value.tw_Tasks.Add(this);
						this._AssignedUserID = value.UserID;
					}
					else
					{
						this._AssignedUserID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_User");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_Task1", Storage="_tw_User1", ThisKey="ClosedBy", OtherKey="UserID", IsForeignKey=true)]
		public tw_User tw_User1
		{
			get
			{
				return this._tw_User1.Entity;
			}
			set
			{
				tw_User previousValue = this._tw_User1.Entity;
				if (((previousValue != value) 
							|| (this._tw_User1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_User1.Entity = null;
						previousValue.tw_Tasks1.Remove(this);
					}
					this._tw_User1.Entity = value;
					if ((value != null))
					{
						value.tw_Tasks1.Add(this);
						this._ClosedBy = value.UserID;
					}
					else
					{
						this._ClosedBy = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_User1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_TaskTemplate_tw_Task", Storage="_tw_TaskTemplate", ThisKey="CreatedFromTaskTemplateID", OtherKey="TaskTemplateID", IsForeignKey=true)]
		public tw_TaskTemplate tw_TaskTemplate
		{
			get
			{
				return this._tw_TaskTemplate.Entity;
			}
			set
			{
				tw_TaskTemplate previousValue = this._tw_TaskTemplate.Entity;
				if (((previousValue != value) 
							|| (this._tw_TaskTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_TaskTemplate.Entity = null;
						previousValue.tw_Tasks.Remove(this);
					}
					this._tw_TaskTemplate.Entity = value;
					if ((value != null))
					{
						value.tw_Tasks.Add(this);
						this._CreatedFromTaskTemplateID = value.TaskTemplateID;
					}
					else
					{
						this._CreatedFromTaskTemplateID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_TaskTemplate");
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
		
		private void attach_tw_TaskJoins(tw_TaskJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Task = this;
		}
		
		private void detach_tw_TaskJoins(tw_TaskJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_Task = null;
		}
	}
}
#pragma warning restore 1591
