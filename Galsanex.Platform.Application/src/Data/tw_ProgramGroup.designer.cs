namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ProgramGroup")]
	public partial class tw_ProgramGroup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ProgramGroupID;
		
		private string _Title;
		
		private string _Description;
		
		private string _Abbreviation;
		
		private int _Order;
		
		private System.Nullable<System.DateTime> _ReportDueDate;
		
		private int _ReportGracePeriod;
		
		private string _ReportMessage;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<bool> _ShowInAttendance;

		private EntitySet<tw_Chart> _tw_Charts;

		private EntitySet<tw_CoreRequirementJoin> _tw_CoreRequirementJoins;

		private EntitySet<tw_CourseTemplate> _tw_CourseTemplates;

		private EntitySet<tw_Course> _tw_Courses;

		private EntitySet<tw_ProgramGroupJoinProgram> _tw_ProgramGroupJoinPrograms;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnProgramGroupIDChanging(System.Guid value);
    partial void OnProgramGroupIDChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnAbbreviationChanging(string value);
    partial void OnAbbreviationChanged();
    partial void OnOrderChanging(int value);
    partial void OnOrderChanged();
    partial void OnReportDueDateChanging(System.Nullable<System.DateTime> value);
    partial void OnReportDueDateChanged();
    partial void OnReportGracePeriodChanging(int value);
    partial void OnReportGracePeriodChanged();
    partial void OnReportMessageChanging(string value);
    partial void OnReportMessageChanged();
    partial void OnCreatedChanging(System.DateTime value);
    partial void OnCreatedChanged();
    partial void OnCreatedByChanging(System.Nullable<System.Guid> value);
    partial void OnCreatedByChanged();
    partial void OnModifiedChanging(System.DateTime value);
    partial void OnModifiedChanged();
    partial void OnModifiedByChanging(System.Nullable<System.Guid> value);
    partial void OnModifiedByChanged();
    partial void OnShowInAttendanceChanging(System.Nullable<bool> value);
    partial void OnShowInAttendanceChanged();
    #endregion
		
		public tw_ProgramGroup()
		{
			this._tw_Charts = new EntitySet<tw_Chart>(new Action<tw_Chart>(this.attach_tw_Charts), new Action<tw_Chart>(this.detach_tw_Charts));
			this._tw_CoreRequirementJoins = new EntitySet<tw_CoreRequirementJoin>(new Action<tw_CoreRequirementJoin>(this.attach_tw_CoreRequirementJoins), new Action<tw_CoreRequirementJoin>(this.detach_tw_CoreRequirementJoins));
			this._tw_CourseTemplates = new EntitySet<tw_CourseTemplate>(new Action<tw_CourseTemplate>(this.attach_tw_CourseTemplates), new Action<tw_CourseTemplate>(this.detach_tw_CourseTemplates));
			this._tw_Courses = new EntitySet<tw_Course>(new Action<tw_Course>(this.attach_tw_Courses), new Action<tw_Course>(this.detach_tw_Courses));
			this._tw_ProgramGroupJoinPrograms = new EntitySet<tw_ProgramGroupJoinProgram>(new Action<tw_ProgramGroupJoinProgram>(this.attach_tw_ProgramGroupJoinPrograms), new Action<tw_ProgramGroupJoinProgram>(this.detach_tw_ProgramGroupJoinPrograms));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramGroupID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ProgramGroupID
		{
			get
			{
				return this._ProgramGroupID;
			}
			set
			{
				if ((this._ProgramGroupID != value))
				{
					this.OnProgramGroupIDChanging(value);
					this.SendPropertyChanging();
					this._ProgramGroupID = value;
					this.SendPropertyChanged("ProgramGroupID");
					this.OnProgramGroupIDChanged();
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
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abbreviation", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Order]", Storage="_Order", DbType="Int NOT NULL")]
		public int Order
		{
			get
			{
				return this._Order;
			}
			set
			{
				if ((this._Order != value))
				{
					this.OnOrderChanging(value);
					this.SendPropertyChanging();
					this._Order = value;
					this.SendPropertyChanged("Order");
					this.OnOrderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReportDueDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> ReportDueDate
		{
			get
			{
				return this._ReportDueDate;
			}
			set
			{
				if ((this._ReportDueDate != value))
				{
					this.OnReportDueDateChanging(value);
					this.SendPropertyChanging();
					this._ReportDueDate = value;
					this.SendPropertyChanged("ReportDueDate");
					this.OnReportDueDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReportGracePeriod", DbType="Int NOT NULL")]
		public int ReportGracePeriod
		{
			get
			{
				return this._ReportGracePeriod;
			}
			set
			{
				if ((this._ReportGracePeriod != value))
				{
					this.OnReportGracePeriodChanging(value);
					this.SendPropertyChanging();
					this._ReportGracePeriod = value;
					this.SendPropertyChanged("ReportGracePeriod");
					this.OnReportGracePeriodChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReportMessage", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		public string ReportMessage
		{
			get
			{
				return this._ReportMessage;
			}
			set
			{
				if ((this._ReportMessage != value))
				{
					this.OnReportMessageChanging(value);
					this.SendPropertyChanging();
					this._ReportMessage = value;
					this.SendPropertyChanged("ReportMessage");
					this.OnReportMessageChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowInAttendance", DbType="Bit")]
		public System.Nullable<bool> ShowInAttendance
		{
			get
			{
				return this._ShowInAttendance;
			}
			set
			{
				if ((this._ShowInAttendance != value))
				{
					this.OnShowInAttendanceChanging(value);
					this.SendPropertyChanging();
					this._ShowInAttendance = value;
					this.SendPropertyChanged("ShowInAttendance");
					this.OnShowInAttendanceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_Chart", Storage="_tw_Charts", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID")]
		public EntitySet<tw_Chart> tw_Charts
		{
			get
			{
				return this._tw_Charts;
			}
			set
			{
				this._tw_Charts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_CoreRequirementJoin", Storage="_tw_CoreRequirementJoins", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID")]
		public EntitySet<tw_CoreRequirementJoin> tw_CoreRequirementJoins
		{
			get
			{
				return this._tw_CoreRequirementJoins;
			}
			set
			{
				this._tw_CoreRequirementJoins.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_CourseTemplate", Storage="_tw_CourseTemplates", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID")]
		public EntitySet<tw_CourseTemplate> tw_CourseTemplates
		{
			get
			{
				return this._tw_CourseTemplates;
			}
			set
			{
				this._tw_CourseTemplates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_Course", Storage="_tw_Courses", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID")]
		public EntitySet<tw_Course> tw_Courses
		{
			get
			{
				return this._tw_Courses;
			}
			set
			{
				this._tw_Courses.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_ProgramGroupJoinProgram", Storage="_tw_ProgramGroupJoinPrograms", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID")]
		public EntitySet<tw_ProgramGroupJoinProgram> tw_ProgramGroupJoinPrograms
		{
			get
			{
				return this._tw_ProgramGroupJoinPrograms;
			}
			set
			{
				this._tw_ProgramGroupJoinPrograms.Assign(value);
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
		
		private void attach_tw_Charts(tw_Chart entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = this;
		}
		
		private void detach_tw_Charts(tw_Chart entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = null;
		}
		
		private void attach_tw_CoreRequirementJoins(tw_CoreRequirementJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = this;
		}
		
		private void detach_tw_CoreRequirementJoins(tw_CoreRequirementJoin entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = null;
		}
		
		private void attach_tw_CourseTemplates(tw_CourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = this;
		}
		
		private void detach_tw_CourseTemplates(tw_CourseTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = null;
		}
		
		private void attach_tw_Courses(tw_Course entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = this;
		}
		
		private void detach_tw_Courses(tw_Course entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = null;
		}
		
		private void attach_tw_ProgramGroupJoinPrograms(tw_ProgramGroupJoinProgram entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = this;
		}
		
		private void detach_tw_ProgramGroupJoinPrograms(tw_ProgramGroupJoinProgram entity)
		{
			this.SendPropertyChanging();
			entity.tw_ProgramGroup = null;
		}
	}
}
#pragma warning restore 1591
