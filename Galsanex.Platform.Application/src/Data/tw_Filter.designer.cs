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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Filter")]
	public class tw_Filter : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _FilterID;
		
		private string _Title;
		
		private string _Description;
		
		private string _OperatingOnType;
		
		private System.Nullable<System.Guid> _UserID;
		
		private bool _IsPublic;
		
		private bool _IsPublished;
		
		private string _Quick;
		
		private System.Nullable<int> _LastCount;
		
		private bool _Active;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private bool _AllowRuntime;
		
		private System.Nullable<System.Guid> _FilterCategoryID;
		
		private EntitySet<tw_Workflow> _tw_Workflows;
		
		private EntitySet<tw_FilterCondition> _tw_FilterConditions;
		
		private EntitySet<tw_FilterCondition> _tw_FilterConditions1;
		
		private EntitySet<tw_RuntimeFilterParameterTemplate> _tw_RuntimeFilterParameterTemplates;
		
		private EntityRef<tw_FilterCategory> _tw_FilterCategory;

		public tw_Filter()
		{
			this._tw_Workflows = new EntitySet<tw_Workflow>(new Action<tw_Workflow>(this.attach_tw_Workflows), new Action<tw_Workflow>(this.detach_tw_Workflows));
			this._tw_FilterConditions = new EntitySet<tw_FilterCondition>(new Action<tw_FilterCondition>(this.attach_tw_FilterConditions), new Action<tw_FilterCondition>(this.detach_tw_FilterConditions));
			this._tw_FilterConditions1 = new EntitySet<tw_FilterCondition>(new Action<tw_FilterCondition>(this.attach_tw_FilterConditions1), new Action<tw_FilterCondition>(this.detach_tw_FilterConditions1));
			this._tw_RuntimeFilterParameterTemplates = new EntitySet<tw_RuntimeFilterParameterTemplate>(new Action<tw_RuntimeFilterParameterTemplate>(this.attach_tw_RuntimeFilterParameterTemplates), new Action<tw_RuntimeFilterParameterTemplate>(this.detach_tw_RuntimeFilterParameterTemplates));
			this._tw_FilterCategory = default(EntityRef<tw_FilterCategory>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FilterID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid FilterID
		{
			get
			{
				return this._FilterID;
			}
			set
			{
				if ((this._FilterID != value))
				{
					this.SendPropertyChanging();
					this._FilterID = value;
					this.SendPropertyChanged("FilterID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OperatingOnType", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string OperatingOnType
		{
			get
			{
				return this._OperatingOnType;
			}
			set
			{
				if ((this._OperatingOnType != value))
				{
					this.SendPropertyChanging();
					this._OperatingOnType = value;
					this.SendPropertyChanged("OperatingOnType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> UserID
		{
			get
			{
				return this._UserID;
			}
			set
			{
				if ((this._UserID != value))
				{
					this.SendPropertyChanging();
					this._UserID = value;
					this.SendPropertyChanged("UserID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPublic", DbType="Bit NOT NULL")]
		public bool IsPublic
		{
			get
			{
				return this._IsPublic;
			}
			set
			{
				if ((this._IsPublic != value))
				{
					this.SendPropertyChanging();
					this._IsPublic = value;
					this.SendPropertyChanged("IsPublic");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPublished", DbType="Bit NOT NULL")]
		public bool IsPublished
		{
			get
			{
				return this._IsPublished;
			}
			set
			{
				if ((this._IsPublished != value))
				{
					this.SendPropertyChanging();
					this._IsPublished = value;
					this.SendPropertyChanged("IsPublished");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Quick", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string Quick
		{
			get
			{
				return this._Quick;
			}
			set
			{
				if ((this._Quick != value))
				{
					this.SendPropertyChanging();
					this._Quick = value;
					this.SendPropertyChanged("Quick");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastCount", DbType="Int")]
		public System.Nullable<int> LastCount
		{
			get
			{
				return this._LastCount;
			}
			set
			{
				if ((this._LastCount != value))
				{
					this.SendPropertyChanging();
					this._LastCount = value;
					this.SendPropertyChanged("LastCount");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllowRuntime", DbType="Bit NOT NULL")]
		public bool AllowRuntime
		{
			get
			{
				return this._AllowRuntime;
			}
			set
			{
				if ((this._AllowRuntime != value))
				{
					this.SendPropertyChanging();
					this._AllowRuntime = value;
					this.SendPropertyChanged("AllowRuntime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FilterCategoryID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> FilterCategoryID
		{
			get
			{
				return this._FilterCategoryID;
			}
			set
			{
				if ((this._FilterCategoryID != value))
				{
					if (this._tw_FilterCategory.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._FilterCategoryID = value;
					this.SendPropertyChanged("FilterCategoryID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Filter_tw_Workflow", Storage="_tw_Workflows", ThisKey="FilterID", OtherKey="CheckpointFilterID")]
		public EntitySet<tw_Workflow> tw_Workflows
		{
			get
			{
				return this._tw_Workflows;
			}
			set
			{
				this._tw_Workflows.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Filter_tw_FilterCondition", Storage="_tw_FilterConditions", ThisKey="FilterID", OtherKey="ParentFilterID")]
		public EntitySet<tw_FilterCondition> tw_FilterConditions
		{
			get
			{
				return this._tw_FilterConditions;
			}
			set
			{
				this._tw_FilterConditions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Filter_tw_FilterCondition1", Storage="_tw_FilterConditions1", ThisKey="FilterID", OtherKey="FilterID")]
		public EntitySet<tw_FilterCondition> tw_FilterConditions1
		{
			get
			{
				return this._tw_FilterConditions1;
			}
			set
			{
				this._tw_FilterConditions1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Filter_tw_RuntimeFilterParameterTemplate", Storage="_tw_RuntimeFilterParameterTemplates", ThisKey="FilterID", OtherKey="FilterID")]
		public EntitySet<tw_RuntimeFilterParameterTemplate> tw_RuntimeFilterParameterTemplates
		{
			get
			{
				return this._tw_RuntimeFilterParameterTemplates;
			}
			set
			{
				this._tw_RuntimeFilterParameterTemplates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_FilterCategory_tw_Filter", Storage="_tw_FilterCategory", ThisKey="FilterCategoryID", OtherKey="FilterCategoryID", IsForeignKey=true)]
		public tw_FilterCategory tw_FilterCategory
		{
			get
			{
				return this._tw_FilterCategory.Entity;
			}
			set
			{
				tw_FilterCategory previousValue = this._tw_FilterCategory.Entity;
				if (((previousValue != value) 
							|| (this._tw_FilterCategory.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_FilterCategory.Entity = null;
						previousValue.tw_Filters.Remove(this);
					}
					this._tw_FilterCategory.Entity = value;
					if ((value != null))
					{
						value.tw_Filters.Add(this);
						this._FilterCategoryID = value.FilterCategoryID;
					}
					else
					{
						this._FilterCategoryID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_FilterCategory");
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

		private void attach_tw_Workflows(tw_Workflow entity)
		{
			this.SendPropertyChanging();
			entity.tw_Filter = this;
		}
		
		private void detach_tw_Workflows(tw_Workflow entity)
		{
			this.SendPropertyChanging();
			entity.tw_Filter = null;
		}
		
		private void attach_tw_FilterConditions(tw_FilterCondition entity)
		{
			this.SendPropertyChanging();
			entity.tw_Filter = this;
		}
		
		private void detach_tw_FilterConditions(tw_FilterCondition entity)
		{
			this.SendPropertyChanging();
			entity.tw_Filter = null;
		}
		
		private void attach_tw_FilterConditions1(tw_FilterCondition entity)
		{
			this.SendPropertyChanging();
			entity.tw_Filter1 = this;
		}
		
		private void detach_tw_FilterConditions1(tw_FilterCondition entity)
		{
			this.SendPropertyChanging();
			entity.tw_Filter1 = null;
		}
		
		private void attach_tw_RuntimeFilterParameterTemplates(tw_RuntimeFilterParameterTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Filter = this;
		}
		
		private void detach_tw_RuntimeFilterParameterTemplates(tw_RuntimeFilterParameterTemplate entity)
		{
			this.SendPropertyChanging();
			entity.tw_Filter = null;
		}
	}
}
#pragma warning restore 1591
