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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ChartBundleJoinChart")]
	public class tw_ChartBundleJoinChart : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ChartBundleJoinChartID;
		
		private System.Guid _ChartBundleID;
		
		private System.Guid _ChartID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntityRef<tw_Chart> _tw_Chart;
		
		private EntityRef<tw_ChartBundle> _tw_ChartBundle;
		
		public tw_ChartBundleJoinChart()
		{
			this._tw_Chart = default(EntityRef<tw_Chart>);
			this._tw_ChartBundle = default(EntityRef<tw_ChartBundle>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChartBundleJoinChartID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ChartBundleJoinChartID
		{
			get
			{
				return this._ChartBundleJoinChartID;
			}
			set
			{
				if ((this._ChartBundleJoinChartID != value))
				{
					this.SendPropertyChanging();
					this._ChartBundleJoinChartID = value;
					this.SendPropertyChanged("ChartBundleJoinChartID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChartBundleID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ChartBundleID
		{
			get
			{
				return this._ChartBundleID;
			}
			set
			{
				if ((this._ChartBundleID != value))
				{
					if (this._tw_ChartBundle.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ChartBundleID = value;
					this.SendPropertyChanged("ChartBundleID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChartID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ChartID
		{
			get
			{
				return this._ChartID;
			}
			set
			{
				if ((this._ChartID != value))
				{
					if (this._tw_Chart.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ChartID = value;
					this.SendPropertyChanged("ChartID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Chart_tw_ChartBundleJoinChart", Storage="_tw_Chart", ThisKey="ChartID", OtherKey="ChartID", IsForeignKey=true)]
		public tw_Chart tw_Chart
		{
			get
			{
				return this._tw_Chart.Entity;
			}
			set
			{
				tw_Chart previousValue = this._tw_Chart.Entity;
				if (((previousValue != value) 
							|| (this._tw_Chart.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Chart.Entity = null;
						previousValue.tw_ChartBundleJoinCharts.Remove(this);
					}
					this._tw_Chart.Entity = value;
					if ((value != null))
					{
						value.tw_ChartBundleJoinCharts.Add(this);
						this._ChartID = value.ChartID;
					}
					else
					{
						this._ChartID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_Chart");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ChartBundle_tw_ChartBundleJoinChart", Storage="_tw_ChartBundle", ThisKey="ChartBundleID", OtherKey="ChartBundleID", IsForeignKey=true)]
		public tw_ChartBundle tw_ChartBundle
		{
			get
			{
				return this._tw_ChartBundle.Entity;
			}
			set
			{
				tw_ChartBundle previousValue = this._tw_ChartBundle.Entity;
				if (((previousValue != value) 
							|| (this._tw_ChartBundle.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ChartBundle.Entity = null;
						previousValue.tw_ChartBundleJoinCharts.Remove(this);
					}
					this._tw_ChartBundle.Entity = value;
					if ((value != null))
					{
						value.tw_ChartBundleJoinCharts.Add(this);
						this._ChartBundleID = value.ChartBundleID;
					}
					else
					{
						this._ChartBundleID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_ChartBundle");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_Chart")]
	public class tw_Chart : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ChartID;
		
		private string _Title;
		
		private string _Type;
		
		private string _Orientation;
		
		private string _GroupBy;
		
		private System.Nullable<System.Guid> _StartProgramID;
		
		private System.Nullable<System.Guid> _EndProgramID;
		
		private System.Nullable<System.Guid> _ProgramGroupID;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_ChartBundleJoinChart> _tw_ChartBundleJoinCharts;
		
		private EntitySet<tw_ChartDataColumn> _tw_ChartDataColumns;
		
		private EntitySet<tw_ChartDateRange> _tw_ChartDateRanges;
		
		private EntityRef<tw_Program> _tw_Program;
		
		private EntityRef<tw_Program> _tw_Program1;
		
		private EntityRef<tw_ProgramGroup> _tw_ProgramGroup;
		
		public tw_Chart()
		{
			this._tw_ChartBundleJoinCharts = new EntitySet<tw_ChartBundleJoinChart>(new Action<tw_ChartBundleJoinChart>(this.attach_tw_ChartBundleJoinCharts), new Action<tw_ChartBundleJoinChart>(this.detach_tw_ChartBundleJoinCharts));
			this._tw_ChartDataColumns = new EntitySet<tw_ChartDataColumn>(new Action<tw_ChartDataColumn>(this.attach_tw_ChartDataColumns), new Action<tw_ChartDataColumn>(this.detach_tw_ChartDataColumns));
			this._tw_ChartDateRanges = new EntitySet<tw_ChartDateRange>(new Action<tw_ChartDateRange>(this.attach_tw_ChartDateRanges), new Action<tw_ChartDateRange>(this.detach_tw_ChartDateRanges));
			this._tw_Program = default(EntityRef<tw_Program>);
			this._tw_Program1 = default(EntityRef<tw_Program>);
			this._tw_ProgramGroup = default(EntityRef<tw_ProgramGroup>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChartID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ChartID
		{
			get
			{
				return this._ChartID;
			}
			set
			{
				if ((this._ChartID != value))
				{
					this.SendPropertyChanging();
					this._ChartID = value;
					this.SendPropertyChanged("ChartID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Orientation", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Orientation
		{
			get
			{
				return this._Orientation;
			}
			set
			{
				if ((this._Orientation != value))
				{
					this.SendPropertyChanging();
					this._Orientation = value;
					this.SendPropertyChanged("Orientation");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GroupBy", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string GroupBy
		{
			get
			{
				return this._GroupBy;
			}
			set
			{
				if ((this._GroupBy != value))
				{
					this.SendPropertyChanging();
					this._GroupBy = value;
					this.SendPropertyChanged("GroupBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartProgramID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> StartProgramID
		{
			get
			{
				return this._StartProgramID;
			}
			set
			{
				if ((this._StartProgramID != value))
				{
					if (this._tw_Program.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._StartProgramID = value;
					this.SendPropertyChanged("StartProgramID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndProgramID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> EndProgramID
		{
			get
			{
				return this._EndProgramID;
			}
			set
			{
				if ((this._EndProgramID != value))
				{
					if (this._tw_Program1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EndProgramID = value;
					this.SendPropertyChanged("EndProgramID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ProgramGroupID
		{
			get
			{
				return this._ProgramGroupID;
			}
			set
			{
				if ((this._ProgramGroupID != value))
				{
					if (this._tw_ProgramGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProgramGroupID = value;
					this.SendPropertyChanged("ProgramGroupID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Chart_tw_ChartBundleJoinChart", Storage="_tw_ChartBundleJoinCharts", ThisKey="ChartID", OtherKey="ChartID")]
		public EntitySet<tw_ChartBundleJoinChart> tw_ChartBundleJoinCharts
		{
			get
			{
				return this._tw_ChartBundleJoinCharts;
			}
			set
			{
				this._tw_ChartBundleJoinCharts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Chart_tw_ChartDataColumn", Storage="_tw_ChartDataColumns", ThisKey="ChartID", OtherKey="ChartID")]
		public EntitySet<tw_ChartDataColumn> tw_ChartDataColumns
		{
			get
			{
				return this._tw_ChartDataColumns;
			}
			set
			{
				this._tw_ChartDataColumns.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Chart_tw_ChartDateRange", Storage="_tw_ChartDateRanges", ThisKey="ChartID", OtherKey="ChartID")]
		public EntitySet<tw_ChartDateRange> tw_ChartDateRanges
		{
			get
			{
				return this._tw_ChartDateRanges;
			}
			set
			{
				this._tw_ChartDateRanges.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Chart", Storage="_tw_Program", ThisKey="StartProgramID", OtherKey="ProgramID", IsForeignKey=true)]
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
						previousValue.tw_Charts.Remove(this);
					}
					this._tw_Program.Entity = value;
					if ((value != null))
					{
						value.tw_Charts.Add(this);
						this._StartProgramID = value.ProgramID;
					}
					else
					{
						this._StartProgramID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Program");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_Program_tw_Chart1", Storage="_tw_Program1", ThisKey="EndProgramID", OtherKey="ProgramID", IsForeignKey=true)]
		public tw_Program tw_Program1
		{
			get
			{
				return this._tw_Program1.Entity;
			}
			set
			{
				tw_Program previousValue = this._tw_Program1.Entity;
				if (((previousValue != value) 
							|| (this._tw_Program1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_Program1.Entity = null;
						previousValue.tw_Charts1.Remove(this);
					}
					this._tw_Program1.Entity = value;
					if ((value != null))
					{
						value.tw_Charts1.Add(this);
						this._EndProgramID = value.ProgramID;
					}
					else
					{
						this._EndProgramID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_Program1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ProgramGroup_tw_Chart", Storage="_tw_ProgramGroup", ThisKey="ProgramGroupID", OtherKey="ProgramGroupID", IsForeignKey=true)]
		public tw_ProgramGroup tw_ProgramGroup
		{
			get
			{
				return this._tw_ProgramGroup.Entity;
			}
			set
			{
				tw_ProgramGroup previousValue = this._tw_ProgramGroup.Entity;
				if (((previousValue != value) 
							|| (this._tw_ProgramGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tw_ProgramGroup.Entity = null;
						previousValue.tw_Charts.Remove(this);
					}
					this._tw_ProgramGroup.Entity = value;
					if ((value != null))
					{
						value.tw_Charts.Add(this);
						this._ProgramGroupID = value.ProgramGroupID;
					}
					else
					{
						this._ProgramGroupID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("tw_ProgramGroup");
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
		
		private void attach_tw_ChartBundleJoinCharts(tw_ChartBundleJoinChart entity)
		{
			this.SendPropertyChanging();
			entity.tw_Chart = this;
		}
		
		private void detach_tw_ChartBundleJoinCharts(tw_ChartBundleJoinChart entity)
		{
			this.SendPropertyChanging();
			entity.tw_Chart = null;
		}
		
		private void attach_tw_ChartDataColumns(tw_ChartDataColumn entity)
		{
			this.SendPropertyChanging();
			entity.tw_Chart = this;
		}
		
		private void detach_tw_ChartDataColumns(tw_ChartDataColumn entity)
		{
			this.SendPropertyChanging();
			entity.tw_Chart = null;
		}
		
		private void attach_tw_ChartDateRanges(tw_ChartDateRange entity)
		{
			this.SendPropertyChanging();
			entity.tw_Chart = this;
		}
		
		private void detach_tw_ChartDateRanges(tw_ChartDateRange entity)
		{
			this.SendPropertyChanging();
			entity.tw_Chart = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tw_ChartBundle")]
	public class tw_ChartBundle : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ChartBundleID;
		
		private string _Title;
		
		private System.Guid _OwnerUserID;
		
		private bool _IsPublic;
		
		private System.DateTime _Created;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _Modified;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private EntitySet<tw_ChartBundleJoinChart> _tw_ChartBundleJoinCharts;
		
		private EntitySet<tw_ChartBundleJoinApplicationRoleType> _tw_ChartBundleJoinApplicationRoleTypes;
		
		private EntityRef<tw_User> _tw_User;
		
		public tw_ChartBundle()
		{
			this._tw_ChartBundleJoinCharts = new EntitySet<tw_ChartBundleJoinChart>(new Action<tw_ChartBundleJoinChart>(this.attach_tw_ChartBundleJoinCharts), new Action<tw_ChartBundleJoinChart>(this.detach_tw_ChartBundleJoinCharts));
			this._tw_ChartBundleJoinApplicationRoleTypes = new EntitySet<tw_ChartBundleJoinApplicationRoleType>(new Action<tw_ChartBundleJoinApplicationRoleType>(this.attach_tw_ChartBundleJoinApplicationRoleTypes), new Action<tw_ChartBundleJoinApplicationRoleType>(this.detach_tw_ChartBundleJoinApplicationRoleTypes));
			this._tw_User = default(EntityRef<tw_User>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChartBundleID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ChartBundleID
		{
			get
			{
				return this._ChartBundleID;
			}
			set
			{
				if ((this._ChartBundleID != value))
				{
					this.SendPropertyChanging();
					this._ChartBundleID = value;
					this.SendPropertyChanged("ChartBundleID");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OwnerUserID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid OwnerUserID
		{
			get
			{
				return this._OwnerUserID;
			}
			set
			{
				if ((this._OwnerUserID != value))
				{
					if (this._tw_User.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._OwnerUserID = value;
					this.SendPropertyChanged("OwnerUserID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ChartBundle_tw_ChartBundleJoinChart", Storage="_tw_ChartBundleJoinCharts", ThisKey="ChartBundleID", OtherKey="ChartBundleID")]
		public EntitySet<tw_ChartBundleJoinChart> tw_ChartBundleJoinCharts
		{
			get
			{
				return this._tw_ChartBundleJoinCharts;
			}
			set
			{
				this._tw_ChartBundleJoinCharts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_ChartBundle_tw_ChartBundleJoinApplicationRoleType", Storage="_tw_ChartBundleJoinApplicationRoleTypes", ThisKey="ChartBundleID", OtherKey="ChartBundleID")]
		public EntitySet<tw_ChartBundleJoinApplicationRoleType> tw_ChartBundleJoinApplicationRoleTypes
		{
			get
			{
				return this._tw_ChartBundleJoinApplicationRoleTypes;
			}
			set
			{
				this._tw_ChartBundleJoinApplicationRoleTypes.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tw_User_tw_ChartBundle", Storage="_tw_User", ThisKey="OwnerUserID", OtherKey="UserID", IsForeignKey=true)]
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
						previousValue.tw_ChartBundles.Remove(this);
					}
					this._tw_User.Entity = value;
					if ((value != null))
					{
						value.tw_ChartBundles.Add(this);
						this._OwnerUserID = value.UserID;
					}
					else
					{
						this._OwnerUserID = default(System.Guid);
					}
					this.SendPropertyChanged("tw_User");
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
		
		private void attach_tw_ChartBundleJoinCharts(tw_ChartBundleJoinChart entity)
		{
			this.SendPropertyChanging();
			entity.tw_ChartBundle = this;
		}
		
		private void detach_tw_ChartBundleJoinCharts(tw_ChartBundleJoinChart entity)
		{
			this.SendPropertyChanging();
			entity.tw_ChartBundle = null;
		}
		
		private void attach_tw_ChartBundleJoinApplicationRoleTypes(tw_ChartBundleJoinApplicationRoleType entity)
		{
			this.SendPropertyChanging();
			entity.tw_ChartBundle = this;
		}
		
		private void detach_tw_ChartBundleJoinApplicationRoleTypes(tw_ChartBundleJoinApplicationRoleType entity)
		{
			this.SendPropertyChanging();
			entity.tw_ChartBundle = null;
		}
	}
}
#pragma warning restore 1591
